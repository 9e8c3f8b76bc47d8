namespace TagPrintMobile.Droid.Services
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using Android.Content.Res;
    using Android.Graphics;
    using Android.Text;
    using TagPrintMobile.Core;
    using TagPrintMobile.Core.Interfaces;
    using Path = System.IO.Path;
    using Point = TagPrintMobile.Core.Point;
    using SizeF = System.Drawing.SizeF;

    /// <summary>
    /// Renders label pages into PNG bytes and packs decoded PNGs into 1-bit rows; keeps one page
    /// open at a time in bitmap and canvas.
    /// </summary>
    internal class RenderEngine : IRenderEngine
    {
        private Bitmap bitmap;       

        private Canvas canvas;

        private bool rotate;

        private double scale;

        private float adjust;

        private static int fileCount;

        public RenderEngine()
        {
            // Printer resolution in dots per inch; sizes are converted to dots with it, and font
            // sizes are scaled by Dpi/72.
            this.Dpi = 300;
        }

        public double Dpi { get; set; }

        /// <summary>
        /// A zero or negative page width or height leaves no canvas, so the first DrawString sizes
        /// the page to its own text image instead.
        /// </summary>
        public void BeginPage(Size pageSize, bool shouldRotate)
        {
            if (this.canvas != null)
            {
                // Pages cannot nest; EndPage must run before the next BeginPage.
                throw new InvalidOperationException("BeginPage called with existing canvas");
            }

            this.rotate = shouldRotate;

            // Font sizes are given in points (1/72 inch), so at 300 dpi a 10 pt font becomes 41.67
            // dots.
            this.scale = this.Dpi / 72; // Scale so we can assume points
            if (pageSize.Width > 0 && pageSize.Height > 0)
            {
                this.bitmap = Bitmap.CreateBitmap(pageSize.Width.UomToDots(this.Dpi), pageSize.Height.UomToDots(this.Dpi), Bitmap.Config.Rgb565);
                this.canvas = new Canvas(this.bitmap);
               
                // Rgb565 has no alpha, so the page is filled white to give a known background.
                this.canvas.DrawColor(Color.White);
            }
            else
            {
                this.bitmap = null;
                this.canvas = null;
            }
        }

        /// <summary>
        /// Rotation happens here rather than while drawing, so all coordinates stay in the
        /// unrotated page space.
        /// </summary>
        public byte[] EndPage()
        {
            if (this.canvas == null)
            {
                throw new InvalidOperationException("EndPage called on invalid context");
            }

            if (this.rotate)
            {
                var matrix = new Matrix();
                matrix.PostRotate(-90);
                var bitmap = Bitmap.CreateBitmap(this.bitmap, 0, 0, this.bitmap.Width, this.bitmap.Height, matrix, true);

                this.bitmap.Dispose();
                this.bitmap = bitmap;
            }

            byte[] bytes;
            using (var stream = new MemoryStream())
            {
                // PNG is lossless, so the quality argument of 0 has no effect on the pixels.
                this.bitmap.Compress(Bitmap.CompressFormat.Png, 0, stream);
                bytes = stream.ToArray();
            }

            // The engine is reset to no page, so EndPage without a new BeginPage throws.
            this.canvas.Dispose();
           
            this.bitmap.Dispose();

            this.canvas = null;
            this.bitmap = null;

            return bytes;
        }

        public Size SizeForText(string text, string fontFamily, int fontSize)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Draws the asset at the top-left corner at its native pixel size; needs an open page.
        /// </summary>
        public void DrawResourceImage(string name)
        {
            var assets = Android.App.Application.Context.Assets;
            using (var stream = assets.Open(name))
            using (var androidBitmap = BitmapFactory.DecodeStream(stream))
            {
                this.canvas.DrawBitmap(androidBitmap, 0.0f, 0.0f, null);
            }
        }

        /// <summary>
        /// Origin is measured from the bottom edge: y is flipped so a larger origin.Y moves the
        /// text up the page.
        /// </summary>
        public void DrawString(string text, Alignment alignment, string fontFamily, int fontSize, Point origin, Size bounds, bool invert, bool debug = false)
        {
            var dotPoint = new PointF(origin.X.UomToDots(this.Dpi), origin.Y.UomToDots(this.Dpi));
            var bmp = this.DrawStringImage(text, alignment, fontFamily, fontSize, bounds, invert, debug);

            // Autosize page case from BeginPage: the page takes exactly the size of this text
            // image.
            if (this.canvas == null)
            {
                this.bitmap = Bitmap.CreateBitmap(bmp.Width, bmp.Height, Bitmap.Config.Rgb565);
                this.canvas = new Canvas(this.bitmap);
            }

            var y = this.canvas.Height - (dotPoint.Y + bmp.Height);
            this.canvas.DrawBitmap(bmp, dotPoint.X, y, null);
            bmp.Dispose();
        }

        /// <summary>
        /// Renders one text block into its own bitmap sized to bounds, shrinking the font until it
        /// fits; a zero bound dimension means autosize in that dimension.
        /// </summary>
        private Bitmap DrawStringImage(string markdown, Alignment alignment, string fontFamily, int fontSize, Size bounds, bool invert, bool debug)
        {
            // Helvetica is mapped to the Android sans family.
            fontFamily = fontFamily == "Helvetica" ? "Sans" : fontFamily;

            // Replace <p> tags with <br> for better Android Html parsing
            var nopstr = StripPTags(markdown);

            // See if we have Markdown
            var parsedmarkdown = ParseMarkdown(nopstr);

            // We must have Markup if it changed
            bool isMarkup = !nopstr.Equals(parsedmarkdown);

            // Markup detection only selects bold for the whole block; the Html parse handles any
            // remaining tags.
            var spannedString = new SpannedString(Html.FromHtml(parsedmarkdown));

            // Scale font to printer DPI
            var targetFontSize = fontSize * (float)scale;

            var fg = invert ? Color.White : Color.Black;
            var bg = invert ? Color.Black : Color.White;
            // Bounds are converted to whole dots so the bitmap size is an exact integer.
            var fixedBounds = new SizeF((float)Math.Ceiling((double)bounds.Width.UomToDots(this.Dpi)), (float)Math.Ceiling((double)bounds.Height.UomToDots(this.Dpi)));
            var textPaint = new TextPaint(PaintFlags.AntiAlias) { TextSize = targetFontSize };
            var style = isMarkup ? TypefaceStyle.Bold : TypefaceStyle.Normal;
            var typeface = Typeface.Create(fontFamily,style);
            textPaint.TextSize = targetFontSize;
            textPaint.SetTypeface(typeface);
            textPaint.Color = fg;

            // A very wide layout measures each line unwrapped, so width comes from the longest
            // line rather than a wrap width.
            var myStaticLayout = new StaticLayout(spannedString, textPaint, 100000, Layout.Alignment.AlignNormal, 1.0f, 0.0f, false);

            // Calculate size need to support text
            var lineCount = myStaticLayout.LineCount;
            var measuredWidth = 0.0f;
            for (var n = 0; n < lineCount; n++)
            {
                var lineWidth = myStaticLayout.GetLineWidth(n);
                measuredWidth = Math.Max(lineWidth, measuredWidth);
            }

            var measuredSize = new SizeF(measuredWidth, myStaticLayout.Height);
            var bestSize = measuredSize;
            var widthAdjust = 1f;
            var heightAdjust = 1f;

            // Calculate a scale ratio
            // Using 92% to make sure it fits... may need to make this adjustable
            if (bounds.Width > 0)
                widthAdjust = measuredSize.Width > fixedBounds.Width ? (fixedBounds.Width / measuredSize.Width) * 0.92f : 1f;

            // Example: text 1000 dots wide in a 500-dot box gives 500/1000 * 0.92 = 0.46.
            if (bounds.Height > 0)
                heightAdjust = measuredSize.Height > fixedBounds.Height ? (fixedBounds.Height / measuredSize.Height) * 0.92f : 1f;

            // Pick the smallest adjustment to make sure i fits in both dimensions
            adjust = Math.Min(widthAdjust, heightAdjust);

            // We treat 0 as autosize, we will override bestsize if we are not autosizing
            if (bounds.Width > 0)
                bestSize.Width = fixedBounds.Width;
            else
                bestSize.Width = (float)Math.Ceiling(bestSize.Width * adjust);

            // Autosized dimensions follow the shrunk text; fixed ones keep the requested bounds
            // even when the text is smaller.
            if (bounds.Height > 0)
                bestSize.Height = fixedBounds.Height;
            else
                bestSize.Height = (float)Math.Ceiling(bestSize.Height * adjust);

            // The font is shrunk by the same factor used for autosized dimensions, so the text
            // fits the bitmap.
            textPaint.TextSize = textPaint.TextSize * adjust;
            // An empty autosized text still gets a bitmap of at least one dot each way.
            var bm = Bitmap.CreateBitmap(Math.Max(1, (int)bestSize.Width), Math.Max(1, (int)bestSize.Height), Bitmap.Config.Rgb565);
            var canvas = new Canvas(bm);

            // Finished scaling -- draw the test!
            canvas.DrawColor(bg);
            // The layout width matches the bitmap, so left, center and right alignment are applied
            // within the full label width.
            var staticLayout = new StaticLayout(spannedString, textPaint, bm.Width,LayoutAlignment(alignment), 1.0f, 0.0f, false);

            // Find offset based on text alignment
            var x = bm.Width - staticLayout.Width;

            // Vertical centering
            var y = (bm.Height - staticLayout.Height)/2;
               
            // Save and Restore keep the translation from affecting the debug box drawn afterwards.
            canvas.Save();
            canvas.Translate(x, y);
            staticLayout.Draw(canvas);
            canvas.Restore();

            if (debug)
            {
                DrawDebugBox(bestSize, canvas, textPaint);
            }

            return bm;
        }

        /// <summary>
        /// Turns paragraph markup into line breaks; only the first matched opening and closing tag
        /// strings are replaced, wherever they occur.
        /// </summary>
        private static string StripPTags(string text)
        {
            var tempstr = text;

            // Blank out the beginning of paragraphs
            tempstr = tempstr.Replace("</p>\n", "</p><br>");

            var regex = new Regex(@"(<p.*?>)(.+?)(</p>)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            var match = regex.Match(tempstr);
            if (match.Success)
            {
                // Remove beginning paragraph tag
                tempstr = tempstr.Replace(match.Groups[1].Value, string.Empty);

                // Replace ending paragraph tag with <br>
                tempstr = tempstr.Replace(match.Groups[3].Value, "<br>");
            }

            // Remove \n
             tempstr = tempstr.Replace("\n", string.Empty);

            // Remove trailing break
            if (tempstr.EndsWith("<br>"))
            {
                tempstr = tempstr.Substring(0, tempstr.Length - "<br>".Length);
            }

            return tempstr;
        }
        /// <summary>
        /// Drops the double asterisks around marked text and keeps the text around them.
        /// </summary>
        private static string ParseMarkdown(string text)
        {
            var regex = new Regex(@"(\*{2})(.+)(\*{2})", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            return regex.Replace(text, "$2");
        }

        /// <summary>
        /// Outline, both diagonals and centre lines, drawn with the text paint so they use the text
        /// colour.
        /// </summary>
        private static void DrawDebugBox(SizeF frame, Canvas canvas, Paint paint)
        {
            paint.StrokeWidth = 3; //hack to get the text a little more visible
            float[] pts = { 0, 0, frame.Width, 0, frame.Width, frame.Height, 0, frame.Height };
            canvas.DrawLines(pts, paint);

            pts = new float[] { 0, 0, frame.Width, frame.Height };
            canvas.DrawLines(pts, paint);

            pts = new float[] { 0, frame.Height, frame.Width, 0 };
            canvas.DrawLines(pts, paint);

            pts = new float[] { frame.Width / 2, 0, frame.Width / 2, frame.Height };
            canvas.DrawLines(pts, paint);

            pts = new float[] { 0, frame.Height / 2, frame.Width, frame.Height / 2 };
            canvas.DrawLines(pts, paint);
        }

        private Layout.Alignment LayoutAlignment(Alignment alignment)
        {
            switch (alignment)
            {
                case Alignment.Left: return Layout.Alignment.AlignNormal;
                case Alignment.Center: return Layout.Alignment.AlignCenter;
                case Alignment.Right: return Layout.Alignment.AlignOpposite;
                default:
                    throw new ArgumentOutOfRangeException("alignment");
            }
        }

        /// <summary>
        /// Packs pixels into 1 bit each, most significant bit first; red above 127 counts as white
        /// and sets the bit.
        /// </summary>
        public TscBitmap ToBitmap(byte[] bytes)
        {
            var bm = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
            var bitsPerByte = 8.0;
            // Each row is padded to whole bytes, e.g. a 203-pixel row needs 26 bytes.
            var outWidth = (int)Math.Ceiling(bm.Width / bitsPerByte);

            var width = bm.Width;
            var height = bm.Height;

            var bytelist = new List<byte>();
            byte binary = 0;
            var position = 7;

            for (var row = 0; row < height; row++)
            {
                for (var column = 0; column < width; column++)
                {
                    int pixel = bm.GetPixel(column, row);
                    int red = Color.GetRedComponent(pixel);
                    if (red > 127)
                    {
                        binary += (byte)(1 << position);
                    }

                    if (position == 0)
                    {
                        bytelist.Add(binary);
                        binary = 0;
                        // Set to 8 because the decrement below brings it to 7 for the next byte.
                        position = 8;
                    }

                    position--;
                }

                // Pads the rest of a partial final byte with set bits (white) so each row starts
                // on a fresh byte.
                if (position != 7 && position >= 0)
                {
                    for (; position >= 0; position--)
                    {
                        binary += (byte)(1 << position);
                    }

                    bytelist.Add(binary);
                    binary = 0;
                    position = 7;
                }
            }

            bm.Dispose();
            return new TscBitmap(outWidth, height, bytelist.ToArray());
        }

        public void Write(byte[] bytes)
        {
            var path = Android.OS.Environment.ExternalStorageDirectory.Path;
            // Timestamped and numbered, so the labels of one job never overwrite each other.
            var filename = Path.Combine(path, "output" + DateTime.Now.ToString("yyyyMMddHHmmss") + "-" + Interlocked.Increment(ref fileCount) + ".png");
            File.WriteAllBytes(filename, bytes);
        }
    }
}
