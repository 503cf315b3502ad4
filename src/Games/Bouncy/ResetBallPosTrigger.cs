/*
 * Raises ResetBallPos when an object tagged Tag1 enters this 2D trigger.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
	public class ResetBallPosTrigger : MonoBehaviour
	{

		void OnTriggerEnter2D(Collider2D other)
		{
			if(other.CompareTag("Tag1"))
			{
				EventManager.TriggerEvent("ResetBallPos");
			}
		}	
	}	
}
