// Stand-in renderer for Android.Graphics: a bitmap keeps the texts drawn on it, in order, and
// Compress writes them one a line, so a written image shows what it holds.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;
        Color(int argb) { this.argb = argb; }

        public static Color Rgb(int red, int green, int blue) { return new Color(unchecked((int)0xff000000) | red << 16 | green << 8 | blue); }
        public static Color White { get { return Rgb(255, 255, 255); } }
        public static Color Black { get { return Rgb(0, 0, 0); } }
        public static Color DarkBlue { get { return Rgb(0, 0, 139); } }
        public static Color WhiteSmoke { get { return Rgb(245, 245, 245); } }
    }

    public class Bitmap : Java.Lang.Object
    {
        internal readonly List<string> Texts = new List<string>();
        Bitmap(int width, int height) { Width = width; Height = height; }

        public int Width { get; }
        public int Height { get; }

        public static Bitmap CreateBitmap(int width, int height, Config config) { return new Bitmap(width, height); }

        /// <summary>
        /// Format and quality are ignored, and the stream gets UTF-8 text rather than image data,
        /// unlike Android.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            var bytes = Encoding.UTF8.GetBytes(string.Join("\n", Texts) + "\n");
            stream.Write(bytes, 0, bytes.Length);
            return true;
        }

        public void Recycle() { }

        public enum Config { Argb8888 }
        public enum CompressFormat { Jpeg, Png }
    }

    public class Canvas
    {
        readonly Bitmap bitmap;
        public Canvas(Bitmap bitmap) { this.bitmap = bitmap; }

        public void DrawPaint(Paint paint) { }
        /// <summary>
        /// Only the text is kept: position and paint are ignored, and DrawPaint and DrawLine draw
        /// nothing.
        /// </summary>
        public void DrawText(string text, float x, float y, Paint paint) { bitmap.Texts.Add(text); }
        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint) { this.bitmap.Texts.AddRange(bitmap.Texts); }
        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint) { }
    }

    public class Paint
    {
        public Color Color { get; set; }
        public bool AntiAlias { get; set; }
        public float TextSize { get; set; }
        public float StrokeWidth { get; set; }
        public Align TextAlign { get; set; }
        public void SetStyle(Style style) { }

        public enum Style { Fill, Stroke }
        public enum Align { Left, Center, Right }
    }
}
