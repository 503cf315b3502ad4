/*
 * Plays the rim sound when a Tag1 object hits the ring. The pitch is the magnitude of the hinge
 * joint's reaction force.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
	public class RingController : MonoBehaviour
	{
		HingeJoint2D joint;

		void Start ()
		{
			joint = GetComponent<HingeJoint2D> ();
		}
		void OnCollisionEnter2D(Collision2D coll) {
			if(coll.gameObject.CompareTag("Tag1")){
				// PlayRimBounce raises any force below 0.5 to 0.5 before using it as the pitch.
				SoundsController.Instance.PlayRimBounce( joint.GetReactionForce(Time.fixedDeltaTime).magnitude );
			}
		}

	}
}
