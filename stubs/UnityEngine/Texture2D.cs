// Stand-ins for UnityEngine's Texture2D, Sprite and Rect. A texture keeps its pixels in memory; a
// sprite is a rectangle of a texture. Nothing is rendered.
using System;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
    }

    [Serializable]
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public class Texture2D : Object
    {
        private Color[] pixels;

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
        {
        }

        public int width { get; private set; }

        public int height { get; private set; }

        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }

        /// <summary>The pixels of a block, row by row from its bottom-left corner.</summary>
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            if (x < 0 || y < 0 || x + blockWidth > width || y + blockHeight > height) throw new ArgumentException("Texture2D.GetPixels: the block lies outside the texture");
            var block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
            {
                Array.Copy(pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
            }
            return block;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != pixels.Length) throw new ArgumentException("Texture2D.SetPixels: size of data to be filled was larger than the size of the texture");
            pixels = (Color[])colors.Clone();
        }

        /// <summary>Gives the texture a new size; its pixels are undefined (blank) after it.</summary>
        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            return true;
        }

        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }
}
