/*
 * Keeps a static registry of CameraAndPlaneCollector components, which add themselves in Awake and
 * remove themselves in OnDestroy. Adding an entry that is already present does nothing, and
 * GetReferences returns a new array, so callers can't change the registry through it.
 */
using System;
using System.Collections.Generic;
using Dorlara;

public static class CameraAndPlaneCollectorManager {
	private static List<CameraAndPlaneCollector> references = new List<CameraAndPlaneCollector>();
	public static void AddReference(CameraAndPlaneCollector reference) {
		if(!references.Contains(reference)) {
			references.Add(reference);
		}
	}
	
	public static void RemoveReference(CameraAndPlaneCollector reference) {
		if(references.Contains(reference)) {
			references.Remove(reference);
		}
	}
	
	public static CameraAndPlaneCollector[] GetReferences() {
		CameraAndPlaneCollector[] array = new CameraAndPlaneCollector[references.Count];
		for(int i = 0; i < array.Length; ++i) {
			array[i] = references[i];
		}
		return array;
	}
	
	/// <summary>
	/// Returns the first registered entry whose name matches exactly, skipping null entries, and
	/// returns null when none matches.
	/// </summary>
	public static CameraAndPlaneCollector GetReference(string name) {
		for(int i = 0; i < references.Count; ++i) {
			if(references[i] != null && references[i].name == name) {
				return references[i];
			}
		}
		return null;
	}
}
