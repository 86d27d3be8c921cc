/*
 * Base component that never asks to save and saves nothing unless overridden.
 */
using UnityEngine;

namespace Dorlara{
	public class PrefabSaverBase : MonoBehaviour {
	
		virtual public bool ShouldSave{
			get{
				return false;
			}
		}
	
		virtual public void SavePrefab(){
		}
	}
}
