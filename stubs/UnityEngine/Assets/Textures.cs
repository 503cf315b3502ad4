// Stand-in for UnityEngine.Texture, Texture2D, TextureFormat, ImageConversion and Sprite (Unity
// can't be had here): a texture keeps its size and the encoded image it was loaded from;
// pixels are never decoded. Encoding returns that image when it is already in the asked format,
// otherwise a plain image file of the texture's size. Also ScreenCapture, whose screenshot is a
// blank texture of the screen's size, as nothing is drawn.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public class Texture : Object
    {
        internal Texture()
        {
        }
    }

    public class Texture2D : Texture
    {
        private int pixelWidth;
        private int pixelHeight;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.pixelWidth = width;
            this.pixelHeight = height;
        }

        /// <summary>The PNG or JPEG file last loaded, or null.</summary>
        internal byte[] encodedImage { get; private set; }

        internal ImageFile.Kind encodedKind { get; private set; }

        public int width
        {
            get { return this.pixelWidth; }
        }

        public int height
        {
            get { return this.pixelHeight; }
        }

        /// <summary>Takes the size of a decoded image, as LoadImage does in Unity.</summary>
        internal void TakeImage(byte[] file, ImageFile.Kind kind, int width, int height)
        {
            this.pixelWidth = width;
            this.pixelHeight = height;
            this.encodedImage = file;
            this.encodedKind = kind;
        }

        /// <summary>Unity's stand-in for data that is not an image: an 8x8 question mark.</summary>
        internal void TakeQuestionMark()
        {
            this.pixelWidth = 8;
            this.pixelHeight = 8;
            this.encodedImage = null;
            this.encodedKind = ImageFile.Kind.None;
        }
    }

    public static class ImageConversion
    {
        /// <summary>
        /// Reads the size of a PNG or JPEG file into the texture and keeps the file; false, with the
        /// texture unchanged, if the data is neither.
        /// </summary>
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            ImageFile.Kind kind;
            int width;
            int height;
            if (!ImageFile.TryReadSize(data, out kind, out width, out height))
            {
                return false;
            }

            tex.TakeImage((byte[])data.Clone(), kind, width, height);
            return true;
        }

        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            if (tex.encodedKind == ImageFile.Kind.Png)
            {
                return (byte[])tex.encodedImage.Clone();
            }

            return ImageFile.BlankPng(tex.width, tex.height);
        }

        public static byte[] EncodeToJPG(this Texture2D tex)
        {
            if (tex.encodedKind == ImageFile.Kind.Jpeg)
            {
                return (byte[])tex.encodedImage.Clone();
            }

            return ImageFile.BlankJpeg(tex.width, tex.height);
        }
    }

    public static class ScreenCapture
    {
        public static Texture2D CaptureScreenshotAsTexture()
        {
            return new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        }
    }

    public class Sprite : Object
    {
        private Sprite()
        {
        }

        internal Texture2D texture { get; private set; }

        /// <summary>The part of the texture, in pixels.</summary>
        internal Rect rect { get; private set; }

        /// <summary>The pivot as a fraction of the rect (0.5, 0.5 is the centre).</summary>
        internal Vector2 pivot { get; private set; }

        internal float pixelsPerUnit { get; private set; }

        /// <summary>With Unity's default of 100 pixels per world unit.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        internal static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            if (texture == null)
            {
                Debug.LogError("Sprite.Create: the texture is null.");
                return null;
            }

            if (rect.x < 0f || rect.y < 0f || rect.width <= 0f || rect.height <= 0f
                || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
            {
                Debug.LogError("Could not create a sprite of " + rect + " from a " + texture.width + "x" + texture.height + " texture.");
                return null;
            }

            Sprite sprite = new Sprite();
            sprite.texture = texture;
            sprite.rect = rect;
            sprite.pivot = pivot;
            sprite.pixelsPerUnit = pixelsPerUnit;
            return sprite;
        }

        /// <summary>The sprite's box in its own space, in world units around the pivot.</summary>
        public Bounds bounds
        {
            get
            {
                float w = this.rect.width / this.pixelsPerUnit;
                float h = this.rect.height / this.pixelsPerUnit;
                Vector3 center = new Vector3((0.5f - this.pivot.x) * w, (0.5f - this.pivot.y) * h, 0f);
                return new Bounds(center, new Vector3(w, h, 0f));
            }
        }
    }
}
