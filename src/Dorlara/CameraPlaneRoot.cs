/*
 * Fills AllScenes in Awake. When nothing is assigned, it collects every active
 * CameraAndPlaneCollector that Unity can find. Otherwise it keeps the assigned entries and drops
 * the null ones.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Dorlara {
	public class CameraPlaneRoot : MonoBehaviour {
		public CameraAndPlaneCollector[] AllScenes;
		
		void Awake() {
            if (AllScenes == null || AllScenes.Length == 0) {
                UnityEngine.Object[] allScenes = UnityEngine.Object.FindObjectsOfType(typeof(CameraAndPlaneCollector));
                AllScenes = new CameraAndPlaneCollector[allScenes.Length];
                for (int i = 0; i < allScenes.Length; ++i) {
                    AllScenes[i] = (CameraAndPlaneCollector)allScenes[i];
                }
            }
            else {
                // Destroyed collectors also compare equal to null under Unity's object equality,
                // so they are dropped here as well.
                List<CameraAndPlaneCollector> hold = new List<CameraAndPlaneCollector>();
                for (int i = 0; i < AllScenes.Length; ++i) {
                    if (AllScenes[i] != null) {
                        hold.Add(AllScenes[i]);
                    }
                }
                AllScenes = hold.ToArray();
            }
		}
	}
}
