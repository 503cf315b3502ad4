/*
 * At Start, gives this object's Cloth a single capsule collider, taken from the scene object at
 * Game/Ball/NetCollider. This replaces any capsule colliders set before.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
	public class NetCollideSetter : MonoBehaviour
	{
		Cloth cloth;
		CapsuleCollider netCollider;
		
		void Start()
		{
			cloth = gameObject.GetComponent<Cloth> ();
			cloth.capsuleColliders = new CapsuleCollider[]{GameObject.Find("Game/Ball/NetCollider").GetComponent<CapsuleCollider> ()};

		
		}
		
	}
}
