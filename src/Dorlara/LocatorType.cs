/*
 * Lists the locator kinds that choose how ParentConstraint copies a target's rotation.
 */
using UnityEngine;

namespace Dorlara
{
	public enum LocatorType
	{
		Camera = 0,
		Other,
		None,
	};

}
