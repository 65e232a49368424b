// Stand-in for Texture2D and ScreenCapture: the renderer draws nothing, so a captured screen is a
// blank texture of the screen's size; EncodeToJPG gives its pixels' bytes (three a pixel) uncompressed.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }

        public int height { get; }

        public byte[] EncodeToJPG(int quality) => new byte[width * height * 3];
    }

    public static class ScreenCapture
    {
        public static Texture2D CaptureScreenshotAsTexture() => new Texture2D(Screen.width, Screen.height);
    }
}
