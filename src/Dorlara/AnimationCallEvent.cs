/*
 * Declares a subclass of USSetAnimatorState that adds no members.
 */
using UnityEngine;

namespace Dorlara {
    public class AnimationCallEvent : USSetAnimatorState {
    }
}
