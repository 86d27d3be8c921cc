/*
 * Declares a caption display element that exposes its Unity GameObject for reading and assignment.
 */
using UnityEngine;

namespace Dorlara
{
	public interface ICaptionsDisplayElement
	{
		GameObject gameObject
		{
			get;
			set;
		}
	}
}
