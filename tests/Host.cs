using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part: builds a hierarchy and sets the fields that a scene would have held, as the
/// engine's serialiser does.
/// </summary>
static class Host {
	public static GameObject Child(GameObject parent, string name) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	public static void SetField(object component, string field, object value) {
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.SetValue(component, value);
	}
}
