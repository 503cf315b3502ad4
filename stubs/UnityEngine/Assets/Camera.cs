// Stand-in for UnityEngine.Camera and RectTransformUtility (Unity can't be had here): an
// orthographic camera looking down +z from its transform, mapping screen pixels (Screen.width x
// Screen.height, origin bottom left) to world units; nothing is rendered.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>Half the height of the view in world units (Unity's default is 5).</summary>
        internal float orthographicSize = 5f;

        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

        /// <summary>The first enabled camera on an active object, or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.enabled)
                    {
                        return camera;
                    }
                }

                return null;
            }
        }

        /// <summary>World units per screen pixel.</summary>
        private float UnitsPerPixel
        {
            get { return Screen.height > 0 ? 2f * this.orthographicSize / Screen.height : 0f; }
        }

        /// <summary>The z of the point is its distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = this.transform.position;
            float unit = this.UnitsPerPixel;
            return new Vector3(
                eye.x + (position.x - Screen.width / 2f) * unit,
                eye.y + (position.y - Screen.height / 2f) * unit,
                eye.z + position.z);
        }

        /// <summary>The z of the result is the point's distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = this.transform.position;
            float unit = this.UnitsPerPixel;
            if (unit == 0f)
            {
                return new Vector3(Screen.width / 2f, Screen.height / 2f, position.z - eye.z);
            }

            return new Vector3(
                (position.x - eye.x) / unit + Screen.width / 2f,
                (position.y - eye.y) / unit + Screen.height / 2f,
                position.z - eye.z);
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The point relative to the rectangle's pivot (its centre). With no camera the canvas is a
        /// screen-space overlay, so world positions are screen pixels; with a camera the point is
        /// first taken into the world on the rectangle's plane. The rectangle's rotation and scale
        /// are not applied.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 origin = rect.position;
            Vector3 point = screenPoint;
            if (cam != null)
            {
                point = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, origin.z - cam.transform.position.z));
            }

            localPoint = new Vector2(point.x - origin.x, point.y - origin.y);
            return true;
        }
    }
}
