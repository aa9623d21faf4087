// Stand-in for the Unity engine's camera, textures and sprites (namespace UnityEngine). There is
// no renderer: a camera's Render leaves its target's pixels as they are. PNG bytes are real,
// written and read through the BigGustave package.
using BigGustave;

namespace UnityEngine
{
    public class Camera : Component
    {
        public RenderTexture targetTexture;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>x and y as given, z the camera's.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x, position.y, transform.position.z);

        public void Render() { }
    }

    public enum TextureFormat { RGB24, RGBAFloat }

    public class Texture : Object
    {
        public int width, height;
        internal Pixel[] pixels;

        internal Texture(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Pixel[width * height];
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth) : base(width, height) { }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : base(width, height) { }

        /// <summary>Copies the source rectangle of RenderTexture.active to destX, destY.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < source.height; y++)
            {
                for (int x = 0; x < source.width; x++)
                {
                    pixels[(destY + y) * width + destX + x] = RenderTexture.active.pixels[((int)source.y + y) * RenderTexture.active.width + (int)source.x + x];
                }
            }
        }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            PngBuilder png = PngBuilder.Create(width, height, true);
            for (int i = 0; i < pixels.Length; i++)
            {
                png.SetPixel(pixels[i], i % width, height - 1 - i / width);
            }
            return png.Save();
        }

        /// <summary>Takes the PNG's size and pixels.</summary>
        public bool LoadImage(byte[] data)
        {
            Png png = Png.Open(data);
            width = png.Width;
            height = png.Height;
            pixels = new Pixel[width * height];
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = png.GetPixel(i % width, height - 1 - i / width);
            }
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture };
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }
}
