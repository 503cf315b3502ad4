/*
 * Places two spawn markers just outside the left and right screen edges at mid height. On each
 * BasketMarkersRandom event, both markers move to one shared random height. The height range grows
 * by 1.5 world units per point scored, up to a share of the top screen edge's y set by
 * verticalLimit.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
	public class SpawnMarkersController : MonoBehaviour
	{
		private UnityEngine.Events.UnityAction randomizeNewMarkersPos;

		public Camera mainCamera;
		public Transform L_startPos;
		public Transform R_startPos;
		public float xOffset; //the x-axis offset for spawn posistion from edge of cam
		[Range (0.0f, 1.0f)]
		public float verticalLimit;

		private Vector2 leftEdgePosition;
		private Vector2 rightEdgePosition;

		void Awake()
		{
			randomizeNewMarkersPos = RandomizePosition;

			// Start is called from Awake so the markers are placed before other components' Start.
			// Unity still calls Start itself later, which repeats the same placement.
			Start ();
		}

		private void OnEnable ()
		{
			EventManager.StartListening ("BasketMarkersRandom", randomizeNewMarkersPos);
		}

		private void OnDisable ()
		{
			EventManager.StopListening ("BasketMarkersRandom", randomizeNewMarkersPos);
		}

		void Start()
		{


			// Fetches the Camera on the object assigned in the Inspector, so that field must be
			// set.
			mainCamera = mainCamera.GetComponent<Camera> ();

			CalculateEdges ();

			SetStartPositions ();

		}

		void CalculateEdges()
		{
			
			leftEdgePosition = mainCamera.ScreenToWorldPoint(new Vector2(0,Screen.height/2));
			rightEdgePosition = mainCamera.ScreenToWorldPoint(new Vector2(Screen.width,Screen.height/2));
		}

		void SetStartPositions()
		{
			// xOffset pushes each marker outward past its edge; for example, a left edge at x = -5
			// with an offset of 1 puts the left marker at -6.
			L_startPos.position = new Vector2(leftEdgePosition.x - xOffset, leftEdgePosition.y);	
			R_startPos.position = new Vector2(rightEdgePosition.x + xOffset, rightEdgePosition.y) ;
		}

		void RandomizePosition()
		{
			float randomY = 0f;
			int points = PointsController.Instance.CurrentPoints;
			
			float scoreRange = points * 1.5f;
			
			Vector2 topEdgePosition = mainCamera.ScreenToWorldPoint(new Vector2(0,Screen.height));
			
			// Example: with the top edge at y = 5 and verticalLimit 0.8 the cap is 4. With 2
			// points the range is 3, so randomY falls in [-3, 3]; with 3 points it would be 4.5,
			// so [-4, 4] is used. With 0 points randomY is 0.
			if(scoreRange < topEdgePosition.y * verticalLimit)
			{
				randomY = Random.Range(-scoreRange, scoreRange);
			}
			else
			{
				randomY = Random.Range(-topEdgePosition.y * verticalLimit, topEdgePosition.y * verticalLimit);
			}
			
			// Both markers share one height, and their x stays where SetStartPositions put it.
			L_startPos.position = new Vector2(L_startPos.position.x, randomY);	
			R_startPos.position = new Vector2(R_startPos.position.x, randomY);
		}
	}
}
