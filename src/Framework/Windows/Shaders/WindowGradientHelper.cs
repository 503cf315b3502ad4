/*
 * Extends the UI image so each mesh rebuild measures the bounding box of the vertices' first UV
 * channel and hands it to the image's own material as _UVRanges, holding min x, min y, width and
 * height.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


namespace H.Framework.Windows.Shaders
{
	public class WindowGradientHelper : Image {
		public bool shouldRecalculateInEditMode = false;
		
		protected override void Awake()
		{
			base.Awake();
			// A copy of its own, as images sharing a material may have other sprites or UVs.
			this.material = new Material(this.material);
		}

		protected override void OnPopulateMesh(VertexHelper toFill)
		{
			base.OnPopulateMesh(toFill);

			CalculateUVRanges(toFill);
		}

		void CalculateUVRanges(VertexHelper vertexHelper)
		{
			var vertexList = new List<UIVertex>();
			vertexHelper.GetUIVertexStream(vertexList);

			// Bounds start inverted so the first vertex sets each of them.
			var uvRanges = new Vector4(float.MaxValue, float.MaxValue, float.MinValue, float.MinValue);
			foreach(var vert in vertexList)
			{
				var uv = vert.uv0;
				if(uv.x < uvRanges.x)
					uvRanges.x = uv.x;
				if(uv.x > uvRanges.z)
					uvRanges.z = uv.x;

				if(uv.y < uvRanges.y)
					uvRanges.y = uv.y;
				if(uv.y > uvRanges.w)
					uvRanges.w = uv.y;
			}
			// Turns maxima into sizes: UVs spanning 0.25 to 0.75 give x 0.25 and z 0.5.
			uvRanges.z = uvRanges.z - uvRanges.x;
			uvRanges.w = uvRanges.w - uvRanges.y;
			
			this.material.SetVector("_UVRanges", uvRanges);
		}
	}
}
