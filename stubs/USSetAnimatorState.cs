// Plain stand-in for the timeline sequencer plug-in's "set animator state" event, the base of
// AnimationCallEvent. The plug-in is not part of this project; AnimationCallEvent calls nothing on it.
using UnityEngine;

public class USSetAnimatorState : MonoBehaviour {
}
