/*
 * Spawns NumberOfNPC yellow "@" glyphs at the origin in Start, as TextMeshPro objects when
 * SpawnType is 0 and as legacy TextMesh objects using TheFont for any other value.
 */
using UnityEngine;

namespace TMPro.Examples
{
	public class Benchmark03 : MonoBehaviour
	{
		public int SpawnType = 0;
		public int NumberOfNPC = 12;
		public Font TheFont;

		private void Awake()
		{


		}

		// Use this for initialization
		void Start() {
			// Spawn objects
			for (int i = 0; i < NumberOfNPC; i++)
			{
				if (SpawnType == 0)
				{
					GameObject go = new GameObject();
					go.transform.position = new Vector3(0, 0, 0);
					TextMeshPro text = go.AddComponent<TextMeshPro>();
					text.alignment = TextAlignmentOptions.Center;
					text.fontSize = 96;
					text.text = "@";
					text.color = new Color32(255, 255, 0, 255);
				}
				else
				{
					GameObject go = new GameObject();
					go.transform.position = new Vector3(0, 0, 0);
					TextMesh textMesh = go.AddComponent<TextMesh>();
					// Gives the renderer the font's material so it draws from TheFont's glyph
					// texture; TheFont must be set whenever SpawnType is not 0.
					textMesh.GetComponent<Renderer>().sharedMaterial = TheFont.material;
					textMesh.font = TheFont;
					textMesh.anchor = TextAnchor.MiddleCenter;
					textMesh.fontSize = 96;
					textMesh.color = new Color32(255, 255, 0, 255);
					textMesh.text = "@";
				}


			}

		}

	}
}
