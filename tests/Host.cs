using System.Reflection;

/// <summary>
/// The engine's part: sets a field that a scene would have held, as the engine's serialiser does.
/// </summary>
static class Host {
	public static void SetField(object component, string field, object value) {
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.SetValue(component, value);
	}
}
