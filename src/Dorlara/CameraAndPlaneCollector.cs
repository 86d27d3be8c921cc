/*
 * Pairs camera locators with background planes under a model by matching the name segments that
 * follow the prefixes loc_cam_Angle_ and plane_Angle_. StartTheProcess builds the Scenes array
 * from the model's direct children. At runtime Awake registers the component with
 * CameraAndPlaneCollectorManager and restores any missing camera or plane reference by rebuilding
 * the expected name from the stored segments. Awake also collects Locators, and OnDestroy
 * unregisters the component.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dorlara {
	public class CameraAndPlaneCollector : MonoBehaviour {
		public Scene[] Scenes;
		public Transform[] Locators;
		public GameObject Model;
		
		public void Awake() {
			CameraAndPlaneCollectorManager.AddReference(this);
			if(Scenes != null && Model != null) {
				FixSceneReferences();
			}
            FindLocators();
		}

		void OnDestroy() {
			CameraAndPlaneCollectorManager.RemoveReference(this);
		}

        /// <summary>
        /// Scans only direct children whose names contain loc_char_, and replaces the whole
        /// Locators array, so values assigned before Awake are lost.
        /// </summary>
        void FindLocators() {
            List<Transform> locators = new List<Transform>();
            Transform trans = transform;
            for (int i = 0; i < trans.childCount; ++i) {
                Transform child = trans.GetChild(i);
                if (child.name.Contains("loc_char_")) {
                    locators.Add(child);
                }
            }
            Locators = locators.ToArray();
        }

		/// <summary>
		/// Joins the non-null segments with underscores to rebuild the expected name; for example,
		/// segments {"1","2"} give loc_cam_Angle_1_2. It searches every descendant of Model,
		/// inactive ones included, and takes the first exact match; if nothing matches, the
		/// reference stays null. Every scene's ModelName is overwritten with this GameObject's
		/// name.
		/// </summary>
		void FixSceneReferences() {
			foreach(Scene scene in Scenes) {
				scene.ModelName = gameObject.name;
				if(scene.CameraPosition != null 
				   && scene.CameraPosition.camera == null
				   && scene.CameraPosition.metaData != null) {
					string cameraName = "loc_cam_Angle_";
					
					for(int i = 0; i < scene.CameraPosition.metaData.Length; ++i) {
						if(scene.CameraPosition.metaData[i] != null) {
							cameraName += scene.CameraPosition.metaData[i];
							if(i < scene.CameraPosition.metaData.Length - 1) {
								cameraName += "_";
							}
						}
					}
					
					Component[] children = Model.transform.GetComponentsInChildren(typeof(Component), true);
					foreach(Component o in children) {
						if(o.name == cameraName) {
							scene.CameraPosition.camera = o.transform;
							break;
						}
					}
				}
				
				if(scene.Plane != null 
				   && scene.Plane.background == null
				   && scene.Plane.metaData != null) {
					string planeName = "plane_Angle_";
					
					for(int i = 0; i < scene.Plane.metaData.Length; ++i) {
						if(scene.Plane.metaData[i] != null) {
							planeName += scene.Plane.metaData[i];
							if(i < scene.Plane.metaData.Length - 1) {
								planeName += "_";
							}
						}
					}
					
					Component[] children = Model.transform.GetComponentsInChildren(typeof(Component), true);
					foreach(Component o in children) {
						if(o.name == planeName) {
							scene.Plane.background = o.gameObject;
							break;
						}
					}
				}
				
			}
		}
		
		/// <summary>
		/// Falls back to this GameObject when no Model is set, then replaces Scenes entirely.
		/// </summary>
		public void StartTheProcess() {
			if(Model == null) {
				Model = gameObject;
			}
			GenerateScenes();
		}

		void GenerateScenes() {
			Transform model = Model.transform;
			List<CameraImporter> cameras = new List<CameraImporter>();
			List<BackgroundImporter> backgrounds = new List<BackgroundImporter>();
			string modelName = Model.name;
			// Each Scene records the model name with every $ removed.
			modelName = modelName.Replace("$", string.Empty);
			
			for(int i = 0; i < model.childCount; ++i) {
				Transform child = model.GetChild(i);
				string name = child.name;
				// A name matches if it contains the prefix anywhere; the prefix is stripped and
				// the rest is split on underscores, so loc_cam_Angle_2_a yields {"2","a"}. The
				// camera test runs first, so a name that holds both prefixes counts as a camera.
				// Building a CameraImporter also rotates the child's transform.
				if(name.Contains("loc_cam_Angle_")) {
					name = name.Replace("loc_cam_Angle_", string.Empty);
					cameras.Add(new CameraImporter(child, name.Split(new char[] {'_'})));
				} else if(name.Contains("plane_Angle_")) {
					name = name.Replace("plane_Angle_", string.Empty);
					backgrounds.Add(new BackgroundImporter(child.gameObject, name.Split(new char[] {'_'})));
				}
			}
			
			// Both lists are sorted by segment count, ascending and with nulls first, so entries
			// with fewer segments are matched earlier and take the lower Scenes indexes.
			cameras.Sort( delegate(CameraImporter x, CameraImporter y) {
				if(x == null && y == null) {
					return 0;
				} else if(x == null) {
					return -1;
				} else if(y == null) {
					return 1;
				}
				
				return x.metaData.Length.CompareTo(y.metaData.Length);
			});
			
			backgrounds.Sort(delegate(BackgroundImporter x, BackgroundImporter y){
				if(x == null && y == null) {
					return 0;
				} else if(x == null) {
					return -1;
				} else if(y == null) {
					return 1;
				}
				
				return x.metaData.Length.CompareTo(y.metaData.Length);
			});
			
			// Holds one slot per camera; a camera with no matching plane leaves its slot null.
			Scenes = new Scene[cameras.Count];
			for(int i = 0; i < cameras.Count; ++i) {
				for(int j = 0; j < backgrounds.Count; ++j) {
					// Segment 0 must be equal. When the plane has a second segment, it must
					// contain the camera's second segment, so a camera without one is not paired.
					if(cameras[i].metaData[0] == backgrounds[j].metaData[0]) {
						if(backgrounds[j].metaData.Length > 1) {
							if(cameras[i].metaData.Length > 1 && backgrounds[j].metaData[1].Contains(cameras[i].metaData[1])) {
								Scenes[i] = new Scene(backgrounds[j], cameras[i], modelName);
								break; //find the first instance of the background
							}
						} else {
							// There is no break here, so a later matching plane replaces this one.
							// With camera {"2","a"} and planes {"2"} then {"2","ab"}, the second
							// plane wins because "ab" contains "a".
							Scenes[i] = new Scene(backgrounds[j], cameras[i], modelName);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Holds a camera locator and its name segments; constructing one changes the locator's
	/// rotation in place.
	/// </summary>
	[Serializable]
	public class CameraImporter {
		[SerializeField]
		public Transform camera;
		[SerializeField]
		public string[] metaData;
		
		public CameraImporter(Transform trans, string[] data) {
			camera = trans;
			metaData = data;
			FixCameraRotation();
		}
		
		/// <summary>
		/// Negates the X angle and moves Y by half a turn. Because eulerAngles reads back between 0
		/// and 360, a Y of 30 becomes -150 and 200 becomes 20, while an X of 30 becomes -30.
		/// </summary>
		void FixCameraRotation() {
			Vector3 temp = camera.eulerAngles;
			temp.x = temp.x * -1.0f;
			temp.y = invertRotation(temp.y);
			camera.eulerAngles = temp;
		}
		
		float invertRotation(float rot) {
			if(rot < 0.0f) {
				rot = rot + 180.0f;				
			} else {
				rot = rot - 180.0f;
			}
			return rot;
		}
	}
	
	[Serializable]
	public class BackgroundImporter {		
		[SerializeField]
		public GameObject background;
		
		[SerializeField]
		public string[] metaData;
		
		public BackgroundImporter(GameObject go, string[] data) {
			background = go;
			metaData = data;
		}
	}
	
	/// <summary>
	/// Links one plane with one camera and the model name they came from; the stored segments let
	/// FixSceneReferences rebuild missing references.
	/// </summary>
	[Serializable]
	public class Scene {
		[SerializeField]
		public BackgroundImporter Plane;
		
		[SerializeField]
		public CameraImporter CameraPosition;
		
		[SerializeField]
		public string ModelName = string.Empty;
		
		public Scene(BackgroundImporter newPlane, CameraImporter camera, string model) {
			Plane = newPlane;
			CameraPosition = camera;
			ModelName = model;
		}
	}
}
