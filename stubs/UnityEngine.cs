// Plain stand-in for the Unity engine (namespace UnityEngine), so that the project's scripts build
// and run outside it. It holds only the members that the scripts and the host's part call: a scene
// of GameObjects, components, transforms and resources loaded from disk. No rendering, physics or
// editor. The host's part (a test or the example) sets the fields a scene would hold and sends
// Awake, Update and OnDestroy itself, with SendMessage and Object.Destroy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		public static implicit operator bool(Object obj) {
			return obj != null;
		}

		/// <summary>
		/// The components of that type on every GameObject in the scene that is active in the hierarchy.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type) {
			return GameObject.scene.Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
		}

		/// <summary>
		/// Sends OnDestroy to the GameObject's components and its children's, and takes them out of the scene.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject gameObject = (GameObject)obj;
			foreach(Transform child in gameObject.transform.children.ToArray()) {
				Destroy(child.gameObject);
			}
			gameObject.SendMessage("OnDestroy");
			GameObject.scene.Remove(gameObject);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		/// <summary>
		/// The matching components of this object and of every descendant, inactive ones only when asked.
		/// </summary>
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) {
			List<Component> found = new List<Component>();
			if(includeInactive || gameObject.activeInHierarchy) {
				found.AddRange(gameObject.components.Where(type.IsInstanceOfType));
			}
			foreach(Transform child in transform.children) {
				found.AddRange(child.GetComponentsInChildren(type, includeInactive));
			}
			return found.ToArray();
		}
	}

	public class MonoBehaviour : Component {
	}

	public class TextMesh : Component {
		public string text { get; set; }
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position { get; set; }
		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				if(parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if(value != null) {
					value.children.Add(this);
				}
			}
		}

		Vector3 local;
		/// <summary>
		/// As in the engine, the angle getters give 0..360.
		/// </summary>
		public Vector3 localEulerAngles {
			get { return new Vector3(Wrap(local.x), Wrap(local.y), Wrap(local.z)); }
			set { local = value; }
		}

		public Vector3 eulerAngles {
			get {
				Vector3 above = parent != null ? parent.eulerAngles : Vector3.zero;
				return new Vector3(Wrap(above.x + local.x), Wrap(above.y + local.y), Wrap(above.z + local.z));
			}
			set {
				Vector3 above = parent != null ? parent.eulerAngles : Vector3.zero;
				local = new Vector3(value.x - above.x, value.y - above.y, value.z - above.z);
			}
		}

		static float Wrap(float angle) {
			angle %= 360.0f;
			return angle < 0.0f ? angle + 360.0f : angle;
		}
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Calls the method of that name, whatever its access, on each of the components.
		/// </summary>
		public void SendMessage(string methodName) {
			foreach(Component component in components.ToArray()) {
				MethodInfo method = component.GetType().GetMethod(methodName,
					BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if(method != null) {
					method.Invoke(component, null);
				}
			}
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3(0.0f, 0.0f, 0.0f); }
		}
	}

	public class SerializeField : Attribute {
	}

	public class ExecuteInEditMode : Attribute {
	}

	public enum RuntimePlatform {
		OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android, WP8Player, BB10Player,
		MetroPlayerX86, MetroPlayerX64, MetroPlayerARM
	}

	public static class Application {
		public static RuntimePlatform platform { get; set; } = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
			: OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		public static bool isEditor { get; set; }
	}

	public class TextAsset : Object {
		internal TextAsset(string text) {
			this.text = text;
		}

		public string text { get; private set; }
	}

	public static class Resources {
		/// <summary>
		/// The first file Resources/path.* beside the running program, as a TextAsset, or null.
		/// </summary>
		public static Object Load(string path) {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if(!Directory.Exists(folder)) {
				return null;
			}
			string file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault();
			return file == null ? null : new TextAsset(File.ReadAllText(file));
		}
	}
}
