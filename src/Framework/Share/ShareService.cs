using System.Collections;
using System.IO;
using UnityEngine;

namespace H.Framework.Share
{
    /// <summary>
    /// Shares a text with a screenshot through the device's share sheet. The screenshot is taken
    /// at the end of the frame, once the screen has been drawn, and handed over as a file.
    /// </summary>
    public class ShareService : MonoBehaviour
    {
        public void Share(string text)
        {
            this.StartCoroutine(this.ShareScreenshot(text));
        }

        private IEnumerator ShareScreenshot(string text)
        {
            yield return new WaitForEndOfFrame();
            Texture2D screenshot = ScreenCapture.CaptureScreenshotAsTexture();
            string path = Path.Combine(Application.persistentDataPath, "share.png");
            File.WriteAllBytes(path, screenshot.EncodeToPNG());
            Destroy(screenshot);
            new NativeShare().AddFile(path).SetText(text).Share();
        }
    }
}
