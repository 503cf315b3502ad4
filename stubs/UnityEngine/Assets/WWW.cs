// Stand-in for UnityEngine.WWW (Unity can't be had here): there is no network, so file:// URLs and
// local paths are read from disk, a web server on this machine (http://localhost/PATH) serves the
// files beside the program, the Facebook stand-in serves its picture URL, and any other URL
// fails with a no-network error. The request is done when it is made; a coroutine that yields it
// goes on at its next step.
namespace UnityEngine
{
    using System;
    using System.IO;

    public class WWW : CustomYieldInstruction, IDisposable
    {
        private byte[] data;
        private string failure;

        public WWW(string url)
        {
            this.url = url;
            this.Load();
        }

        internal string url { get; private set; }

        internal bool isDone
        {
            get { return true; }
        }

        public override bool keepWaiting
        {
            get { return !this.isDone; }
        }

        /// <summary>Null on success.</summary>
        public string error
        {
            get { return this.failure; }
        }

        /// <summary>Empty after an error.</summary>
        internal byte[] bytes
        {
            get { return this.data ?? new byte[0]; }
        }

        /// <summary>
        /// A new texture of the downloaded image each time; data that is not an image gives Unity's
        /// 8x8 question mark; null after an error.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                if (this.failure != null)
                {
                    return null;
                }

                Texture2D tex = new Texture2D(2, 2, TextureFormat.RGBA32, true);
                this.LoadImageIntoTexture(tex);
                return tex;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            if (this.failure != null)
            {
                Debug.LogError("You are trying to load data from a www stream which had the following error when downloading.\n" + this.failure);
                return;
            }

            if (!tex.LoadImage(this.bytes))
            {
                tex.TakeQuestionMark();
            }
        }

        public void Dispose()
        {
            this.data = null;
        }

        private void Load()
        {
            string path = null;
            Uri uri;
            if (this.url != null && this.url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) && Uri.TryCreate(this.url, UriKind.Absolute, out uri))
            {
                path = uri.LocalPath;
            }
            else if (this.url != null && Path.IsPathRooted(this.url) && !this.url.Contains("://"))
            {
                path = this.url;
            }
            else if (this.url != null && this.url.StartsWith("http", StringComparison.OrdinalIgnoreCase) && Uri.TryCreate(this.url, UriKind.Absolute, out uri) && uri.IsLoopback)
            {
                path = Path.Combine(AppContext.BaseDirectory, uri.AbsolutePath.TrimStart('/'));
            }

            if (path == null && (this.data = Facebook.Unity.FacebookStandIn.PictureFile(this.url)) != null)
            {
                return;
            }

            if (path == null)
            {
                this.failure = "Cannot resolve destination host";
                return;
            }

            try
            {
                this.data = File.ReadAllBytes(path);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                this.failure = "Couldn't open file " + path;
            }
        }
    }
}
