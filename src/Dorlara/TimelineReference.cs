/*
 * Keeps a global registry of live TimelineReference components. Each one registers on Awake and
 * unregisters on OnDestroy, and the static manager finds them by object name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Dorlara;

namespace Dorlara{
	public class TimelineReference : MonoBehaviour {
		
		private void Awake(){
			TimelineReferenceManager.AddReference(this);
		}
		
		private void OnDestroy(){
			TimelineReferenceManager.RemoveReference(this);
		}
	}
}

	
public static class TimelineReferenceManager{
	
	private static List<TimelineReference> references= new List<TimelineReference>();
	
	public static void AddReference( TimelineReference reference ){
		// The Contains check stops a reference from being listed twice.
		if ( !references.Contains(reference) ){
			references.Add(reference);
		}
	}
	
	public static void RemoveReference( TimelineReference reference){
		if ( references.Contains(reference) ){
			references.Remove(reference);
		}
	}
	
	public static ICollection<TimelineReference> GetReferences(){
		return references;
	}

	/// <summary>
	/// Returns the first listed non-null reference whose object name matches, or null if none does.
	/// </summary>
	public static TimelineReference GetReference( string name ){
		for (int i = 0; i < references.Count; i++) {
			if ( references[i] != null && references[i].name == name){
				return references[i];
			}
		}
		return null;
	}
}
