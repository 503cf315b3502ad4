/*
 * Raises EnviTouched whenever an object tagged Tag3 or Tag5 collides with this object's 2D
 * collider.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
	public class CollisionTrigger : MonoBehaviour
	{
	    void OnCollisionEnter2D(Collision2D coll)
	    {
	        if (coll.gameObject.CompareTag("Tag3") || coll.gameObject.CompareTag("Tag5"))
	        {
	            EventManager.TriggerEvent("EnviTouched");
	        }
	    }
	}
}
