// Plain stand-in for the Android.Graphics part of Mono.Android (colours, paints, typefaces,
// bitmaps, matrices and canvases), drawing for real through SkiaSharp.
using System;
using System.Collections.Generic;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public enum PaintFlags
    {
        AntiAlias = 1
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3
    }

    /// <summary>
    /// A colour as one ARGB int, as Android keeps it.
    /// </summary>
    public struct Color
    {
        private readonly int argb;

        internal Color(uint argb)
        {
            this.argb = unchecked((int)argb);
        }

        public static Color White { get { return new Color(0xFFFFFFFF); } }
        public static Color Black { get { return new Color(0xFF000000); } }
        public static Color WhiteSmoke { get { return new Color(0xFFF5F5F5); } }
        public static Color LightGray { get { return new Color(0xFFD3D3D3); } }

        public static implicit operator int(Color color)
        {
            return color.argb;
        }

        public static int GetRedComponent(int color)
        {
            return (color >> 16) & 0xFF;
        }

        internal SKColor ToSKColor()
        {
            return new SKColor(unchecked((uint)argb));
        }
    }

    /// <summary>
    /// Android's families map to DejaVu: sans-serif, serif and monospace; any other name gets the
    /// default sans font, as Android does for a family it does not know.
    /// </summary>
    public class Typeface : Java.Lang.Object
    {
        private static readonly Dictionary<string, SKTypeface> Cache = new Dictionary<string, SKTypeface>();

        private readonly string family;

        private Typeface(string family, TypefaceStyle style)
        {
            this.family = family;
            Style = style;
        }

        public TypefaceStyle Style { get; private set; }

        internal static Typeface Default
        {
            get { return Create(null, TypefaceStyle.Normal); }
        }

        public static Typeface Create(string familyName, TypefaceStyle style)
        {
            switch ((familyName ?? string.Empty).ToLowerInvariant())
            {
                case "serif":
                    return new Typeface("DejaVu Serif", style);
                case "monospace":
                    return new Typeface("DejaVu Sans Mono", style);
                default:
                    return new Typeface("DejaVu Sans", style);
            }
        }

        /// <summary>
        /// The font for this typeface with the extra style of a span added to its own style.
        /// </summary>
        internal SKTypeface ToSKTypeface(TypefaceStyle extra)
        {
            var style = Style | extra;
            var key = family + "|" + style;
            lock (Cache)
            {
                SKTypeface typeface;
                if (!Cache.TryGetValue(key, out typeface))
                {
                    typeface = SKTypeface.FromFamilyName(
                        family,
                        (style & TypefaceStyle.Bold) != 0 ? SKFontStyleWeight.Bold : SKFontStyleWeight.Normal,
                        SKFontStyleWidth.Normal,
                        (style & TypefaceStyle.Italic) != 0 ? SKFontStyleSlant.Italic : SKFontStyleSlant.Upright);
                    Cache[key] = typeface;
                }
                return typeface;
            }
        }
    }

    public class Paint : Java.Lang.Object
    {
        public Paint() : this(0)
        {
        }

        public Paint(PaintFlags flags)
        {
            Flags = flags;
            Color = Color.Black;
            TextSize = 12;
        }

        public float StrokeWidth { get; set; }

        public Color Color { get; set; }

        public float TextSize { get; set; }

        internal PaintFlags Flags { get; private set; }

        internal Typeface Typeface { get; private set; }

        internal bool AntiAlias { get { return (Flags & PaintFlags.AntiAlias) != 0; } }

        public Typeface SetTypeface(Typeface typeface)
        {
            Typeface = typeface;
            return typeface;
        }
    }

    public class PointF
    {
        public float X;

        public float Y;

        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// Rgb565 bitmaps keep Skia's 16-bit pixels (opaque, and black when new); Argb8888 ones are
    /// premultiplied 32-bit pixels, transparent when new.
    /// </summary>
    public sealed class Bitmap : Java.Lang.Object
    {
        internal Bitmap(SKBitmap bitmap)
        {
            Sk = bitmap;
        }

        public enum Config
        {
            Rgb565,
            Argb8888
        }

        public enum CompressFormat
        {
            Png
        }

        public int Width { get { return Sk.Width; } }

        public int Height { get { return Sk.Height; } }

        internal SKBitmap Sk { get; private set; }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            if (width <= 0 || height <= 0)
            {
                throw new ArgumentException("width and height must be > 0");
            }
            var info = config == Config.Rgb565
                ? new SKImageInfo(width, height, SKColorType.Rgb565, SKAlphaType.Opaque)
                : new SKImageInfo(width, height, SKImageInfo.PlatformColorType, SKAlphaType.Premul);
            var bitmap = new SKBitmap(info);
            bitmap.Erase(config == Config.Rgb565 ? SKColors.Black : SKColors.Transparent);
            return new Bitmap(bitmap);
        }

        /// <summary>
        /// The source rectangle is drawn through the matrix and the result is moved so its bounds
        /// start at 0,0. Rotations by right angles keep the source config; others give Argb8888.
        /// </summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var matrix = m == null ? SKMatrix.Identity : m.Sk;
            var target = SKRect.Create(0, 0, width, height);
            var bounds = matrix.MapRect(target);
            var keepsRects = (matrix.SkewX == 0 && matrix.SkewY == 0) || (matrix.ScaleX == 0 && matrix.ScaleY == 0);
            var config = keepsRects && source.Sk.ColorType == SKColorType.Rgb565 ? Config.Rgb565 : Config.Argb8888;
            var result = CreateBitmap((int)Math.Round(bounds.Width), (int)Math.Round(bounds.Height), config);
            using (var canvas = new SKCanvas(result.Sk))
            using (var image = SKImage.FromBitmap(source.Sk))
            using (var paint = new SKPaint { IsAntialias = !keepsRects })
            {
                canvas.SetMatrix(matrix.PostConcat(SKMatrix.CreateTranslation(-bounds.Left, -bounds.Top)));
                var sampling = new SKSamplingOptions(filter ? SKFilterMode.Linear : SKFilterMode.Nearest);
                canvas.DrawImage(image, SKRect.Create(x, y, width, height), target, sampling, paint);
            }
            return result;
        }

        public int GetPixel(int x, int y)
        {
            return unchecked((int)(uint)Sk.GetPixel(x, y));
        }

        /// <summary>
        /// Writes a PNG; the quality is ignored, as PNG is lossless.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using (var copy = Sk.ColorType == SKColorType.Rgb565 ? Sk.Copy(SKImageInfo.PlatformColorType) : null)
            using (var data = (copy ?? Sk).Encode(SKEncodedImageFormat.Png, quality))
            {
                if (data == null)
                {
                    return false;
                }
                data.SaveTo(stream);
                return true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            Sk.Dispose();
            base.Dispose(disposing);
        }
    }

    public class Matrix : Java.Lang.Object
    {
        public Matrix()
        {
            Sk = SKMatrix.Identity;
        }

        internal SKMatrix Sk { get; private set; }

        /// <summary>
        /// Rotates about 0,0 after the current transform; positive degrees turn clockwise on screen.
        /// </summary>
        public bool PostRotate(float degrees)
        {
            Sk = Sk.PostConcat(SKMatrix.CreateRotationDegrees(degrees));
            return true;
        }
    }

    public class Canvas : Java.Lang.Object
    {
        private readonly Bitmap bitmap;

        public Canvas(Bitmap bitmap)
        {
            this.bitmap = bitmap;
            Sk = new SKCanvas(bitmap.Sk);
        }

        public int Height { get { return bitmap.Height; } }

        internal SKCanvas Sk { get; private set; }

        public void DrawColor(Color color)
        {
            Sk.DrawColor(color.ToSKColor(), SKBlendMode.SrcOver);
        }

        /// <summary>
        /// A paint, when given, only lends its alpha.
        /// </summary>
        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
            using (var sk = new SKPaint { Color = SKColors.Black.WithAlpha(paint == null ? (byte)255 : paint.Color.ToSKColor().Alpha) })
            {
                Sk.DrawBitmap(bitmap.Sk, left, top, sk);
            }
        }

        public int Save()
        {
            return Sk.Save();
        }

        public void Restore()
        {
            Sk.Restore();
        }

        public void Translate(float dx, float dy)
        {
            Sk.Translate(dx, dy);
        }

        /// <summary>
        /// Every 4 values are one separate segment x0, y0, x1, y1; a trailing partial group is
        /// ignored.
        /// </summary>
        public void DrawLines(float[] pts, Paint paint)
        {
            using (var sk = new SKPaint { Color = paint.Color.ToSKColor(), StrokeWidth = paint.StrokeWidth, IsAntialias = paint.AntiAlias, Style = SKPaintStyle.Stroke })
            {
                for (var i = 0; i + 3 < pts.Length; i += 4)
                {
                    Sk.DrawLine(pts[i], pts[i + 1], pts[i + 2], pts[i + 3], sk);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            Sk.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Decodes to 32-bit pixels as Android's default Argb8888; null when the data is no image.
    /// </summary>
    public static class BitmapFactory
    {
        public static Bitmap DecodeStream(Stream stream)
        {
            return Decode(SKCodec.Create(stream));
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            using (var sk = SKData.CreateCopy(new ReadOnlySpan<byte>(data, offset, length)))
            {
                return Decode(SKCodec.Create(sk));
            }
        }

        private static Bitmap Decode(SKCodec codec)
        {
            if (codec == null)
            {
                return null;
            }
            using (codec)
            {
                var alpha = codec.Info.AlphaType == SKAlphaType.Opaque ? SKAlphaType.Opaque : SKAlphaType.Premul;
                var bitmap = SKBitmap.Decode(codec, codec.Info.WithColorType(SKImageInfo.PlatformColorType).WithAlphaType(alpha));
                return bitmap == null ? null : new Bitmap(bitmap);
            }
        }
    }
}
