/*
 * Makes an object copy a target's position every frame, in the editor too, and rebuilds its
 * rotation from the target's angles by locator type.
 */
using UnityEngine;

namespace Dorlara{
	[ExecuteInEditMode]
	public class ParentConstraint : MonoBehaviour {

		public Transform target;
		public LocatorType locatorType;

		private void Update(){

			if ( target ){
				transform.position = target.position;
				transform.eulerAngles = Vector3.zero;

				float x = 0; float y = 0; float z = 0;

				if ( locatorType == LocatorType.Camera ){

					x = target.eulerAngles.x * -1;
				
					y = invertRotation( target.localEulerAngles.y );
	
					z = target.eulerAngles.z;

				}else if ( locatorType == LocatorType.Other ){

					x = 0;

					y = target.eulerAngles.y;

					z = 0;

				}else{

					x = target.eulerAngles.x;

					y = target.eulerAngles.y;

					z = target.eulerAngles.z;
				}
				
				transform.eulerAngles = new Vector3(x,y,z);

			}

		}

		/// <summary>
		/// Moves an angle by 180 degrees toward the opposite sign, e.g. 30 becomes -150 and -30
		/// becomes 150.
		/// </summary>
		private float invertRotation( float rot ){

			if ( rot < 0 ){

				rot += 180;

			}else{

				rot -= 180;

			}

			return rot;

		}

	}

}
