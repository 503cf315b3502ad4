using H.Framework.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace H.Common.Utils
{
    public class CachedSpritesController : Singleton<CachedSpritesController>
    {
        private Dictionary<string, Sprite> quickAccessSprites = new Dictionary<string, Sprite>();

        public void GetSprite(string url, UnityAction<Sprite> onSpriteFetched, bool useCache)
        {
            StartCoroutine(FetchSpriteFromUrl(url, onSpriteFetched, useCache));
        }

        public bool TryGetMemoryCacheSprite(string url, out Sprite sprite)
        {
            if (quickAccessSprites.ContainsKey(url))
                sprite = quickAccessSprites[url];
            else
                sprite = null;
            return sprite != null;
        }

        public void MemoryCacheSprite(string url, UnityAction<Sprite> onSpriteFetched = null)
        {            
            // The map is read only when a callback is given; with no callback the sprite is
            // fetched again, through the disk cache, and stored.
            if (onSpriteFetched != null && quickAccessSprites.ContainsKey(url))
            {
                onSpriteFetched(quickAccessSprites[url]);
            }
            else
            {
                GetSprite(url, (Sprite sprite) => 
                {
                    // The map entry is overwritten after each fetch, so later lookups find the
                    // newest sprite.
                    quickAccessSprites[url] = sprite;
                    if (onSpriteFetched != null)
                        onSpriteFetched(sprite);
                }, true);
            }
        }

        private IEnumerator FetchSpriteFromUrl(string url, UnityAction<Sprite> onSpriteFetched, bool useCache)
        {
            // Only http and https URLs go on; anything else is logged and no callback runs.
            if(!url.StartsWith("http") && !url.StartsWith("https"))
            {
                Debug.LogWarning("Wrong sprite url: " + url);
                yield break;
            }

            Texture2D tex = null;
            // With caching off, the URL itself is checked as a path, and the useCache test below
            // skips the local branch anyway.
            string filePath = useCache ? PrepareLocalPath(url) : url;
            bool fileExists = File.Exists(filePath);

            if (useCache && fileExists)
            {
                LoadLocalTexture(filePath, onSpriteFetched, (Texture2D output) => { tex = output; });                
            }
            // LoadLocalTexture runs synchronously, so tex is already set here when the cached file
            // decoded. When decoding fails, tex stays null and the image is downloaded instead.
            if (tex != null)
                yield break;

            yield return DownloadTexture2DAndFetchSprite(url, onSpriteFetched, (Texture2D output) => { tex = output; });

            // Only a successful download is written back; a texture loaded from disk returns
            // earlier and is not rewritten.
            if (tex != null && useCache)
            {
                SaveTextureInLocalData(tex, filePath);
            }
        }

        private void LoadLocalTexture(string path, UnityAction<Sprite> onSpriteFetched, UnityAction<Texture2D> output)
        {
            byte[] data = File.ReadAllBytes(path);
            // LoadImage resizes the texture to the decoded image, so the starting 4 by 4 size does
            // not limit it.
            Texture2D tex = new Texture2D(4, 4, TextureFormat.RGBA32, false);
            if (tex.LoadImage(data))
            {
                Sprite sprite = CreateSpriteFromTexture(tex);
                onSpriteFetched(sprite);
                output(tex);
            }
            else
                Debug.LogWarning("Sprite local cache: load problem, path: " + path);
        }

        private IEnumerator DownloadTexture2DAndFetchSprite(string url, UnityAction<Sprite> onSpriteFetched, UnityAction<Texture2D> output)
        {
            using (WWW www = new WWW(url))
            {
                yield return www;
                // Success needs both an empty error and a texture; otherwise neither callback
                // runs, tex stays null in the caller, and nothing is logged.
                if (string.IsNullOrEmpty(www.error) && www.texture != null)
                {
                    Texture2D tex = new Texture2D(4, 4, TextureFormat.RGBA32, false);
                    www.LoadImageIntoTexture(tex);
                    Sprite sprite = CreateSpriteFromTexture(tex);
                    onSpriteFetched(sprite);
                    output(tex);
                }
            }
        }

        private string PrepareLocalPath(string url)
        {
            // Removes every "https", "http", colon and double slash anywhere in the URL. For
            // example, https followed by ://h/a/b.png?v=2 becomes h/a/b.png?v=2.
            var urlStripedScheme = url.Replace("https", string.Empty).Replace("http", string.Empty).Replace(":", string.Empty).Replace("//", string.Empty);
            var startLocationOfQuestionMark = urlStripedScheme.LastIndexOf("?");
            // Drops the query after the last question mark, giving h/a/b.png, but only when that
            // mark is not the first character.
            if (startLocationOfQuestionMark > 0)
            {
                urlStripedScheme = urlStripedScheme.Substring(0, startLocationOfQuestionMark);
            }

            urlStripedScheme = Application.persistentDataPath + "/DorraniaCache/" + urlStripedScheme;
            return urlStripedScheme;
        }

        private Sprite CreateSpriteFromTexture(Texture2D texture)
        {
            // The sprite covers the whole texture with its pivot at the centre.
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }

        private void SaveTextureInLocalData(Texture2D texture, string path)
        {
            string[] pathArray = path.Split('/');

            string currentPath = pathArray[0];
            // Creates each parent directory in turn, skipping the first segment and the file name;
            // for a path ending in DorraniaCache/h/a/b.png, it creates the folders up to h/a.
            for(int i = 1; i < pathArray.Length - 1; i++)
            {
                currentPath = currentPath + "/" + pathArray[i];
                if(!Directory.Exists(currentPath))
                {
                    Directory.CreateDirectory(currentPath);
                }
            }

            byte[] bytes;
            // Encodes as JPG when ".jpg" or "jpeg" appears anywhere in the path, otherwise as PNG;
            // either way the bytes go to the same file name.
            if (path.Contains(".jpg") || path.Contains("jpeg"))
            {
                bytes = texture.EncodeToJPG();
            }
            else
            {
                bytes = texture.EncodeToPNG();
            }
            File.WriteAllBytes(path, bytes);
        }
    }
}
