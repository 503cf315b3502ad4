/*
 * When an object tagged Tag1 enters this trigger, SwitchBallPosition and then EnviTouched are
 * raised, in that order.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
	public class BoundTrigger : MonoBehaviour
	{

		void OnTriggerEnter2D(Collider2D other)
		{
			if(other.CompareTag("Tag1"))
			{
				EventManager.TriggerEvent("SwitchBallPosition");	
				EventManager.TriggerEvent("EnviTouched");
			}
		}
	}
}
