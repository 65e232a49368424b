using System.Collections;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Captures the screen once the frame is drawn and raises ScreenshotTaken with the picture; the
    /// callback given to TakeScreenshot joins ScreenshotTaken.
    /// </summary>
    public class ScreenshotTaker : MonoBehaviour
    {
        public delegate void OnScreenshotTaken(Texture2D screenshot);

        public event OnScreenshotTaken ScreenshotTaken;

        public void TakeScreenshot(OnScreenshotTaken callback)
        {
            ScreenshotTaken += callback;
            StartCoroutine(CaptureAtEndOfFrame());
        }

        private IEnumerator CaptureAtEndOfFrame()
        {
            yield return new WaitForEndOfFrame();
            Texture2D screenshot = ScreenCapture.CaptureScreenshotAsTexture();
            if (ScreenshotTaken != null)
            {
                ScreenshotTaken(screenshot);
            }
        }
    }
}
