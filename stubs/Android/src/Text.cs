// Plain stand-in for the Android.Text and Android.Text.Style parts of Mono.Android (spanned text,
// Html and StaticLayout), drawing for real through SkiaSharp.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Android.Graphics;
using Android.Text.Style;
using SkiaSharp;
using Class = Java.Lang.Class;
using ICharSequence = Java.Lang.ICharSequence;

namespace Android.Text
{
    public enum SpanTypes
    {
        InclusiveExclusive = 17,
        InclusiveInclusive = 18,
        ExclusiveExclusive = 33,
        ExclusiveInclusive = 34
    }

    public interface ISpanned : ICharSequence
    {
        Java.Lang.Object[] GetSpans(int start, int end, Class type);

        int GetSpanStart(Java.Lang.Object tag);

        int GetSpanEnd(Java.Lang.Object tag);

        SpanTypes GetSpanFlags(Java.Lang.Object tag);
    }

    public interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);

        void RemoveSpan(Java.Lang.Object what);
    }

    /// <summary>
    /// Text with spans kept in the order they were set; the shared base of SpannedString,
    /// SpannableString and SpannableStringBuilder (only this assembly derives from it).
    /// </summary>
    public abstract class SpannableStringInternal : Java.Lang.Object, ISpanned
    {
        internal readonly StringBuilder Text;

        internal readonly List<Span> Spans = new List<Span>();

        /// <summary>
        /// The text, with the spans of spansFrom when that is spanned.
        /// </summary>
        internal SpannableStringInternal(string text, ICharSequence spansFrom)
        {
            Text = new StringBuilder(text);
            CopySpans(spansFrom, 0);
        }

        public char CharAt(int index)
        {
            return Text[index];
        }

        public int Length()
        {
            return Text.Length;
        }

        public override string ToString()
        {
            return Text.ToString();
        }

        /// <summary>
        /// A span is returned when it overlaps or touches the range, except that a non-empty span
        /// only touching a non-empty range is left out.
        /// </summary>
        public Java.Lang.Object[] GetSpans(int start, int end, Class type)
        {
            return Spans.Where(s => s.Start <= end && s.End >= start && type.Type.IsInstanceOfType(s.What)
                    && (s.Start == s.End || start == end || (s.Start != end && s.End != start)))
                .Select(s => s.What).ToArray();
        }

        public int GetSpanStart(Java.Lang.Object tag)
        {
            var span = Find(tag);
            return span == null ? -1 : span.Start;
        }

        public int GetSpanEnd(Java.Lang.Object tag)
        {
            var span = Find(tag);
            return span == null ? -1 : span.End;
        }

        public SpanTypes GetSpanFlags(Java.Lang.Object tag)
        {
            var span = Find(tag);
            return span == null ? 0 : span.Flags;
        }

        /// <summary>
        /// Setting a span that is already there moves it and keeps its place in the order.
        /// </summary>
        internal virtual void SetSpanCore(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            if (start < 0 || end > Text.Length || start > end)
            {
                throw new ArgumentOutOfRangeException("start", string.Format("span {0}..{1} outside 0..{2}", start, end, Text.Length));
            }
            var span = Find(what);
            if (span == null)
            {
                span = new Span { What = what };
                Spans.Add(span);
            }
            span.Start = start;
            span.End = end;
            span.Flags = flags;
        }

        internal void RemoveSpanCore(Java.Lang.Object what)
        {
            Spans.Remove(Find(what));
        }

        /// <summary>
        /// Copies the spans of a spanned source, shifted by offset.
        /// </summary>
        internal void CopySpans(ICharSequence source, int offset)
        {
            var spanned = source as ISpanned;
            if (spanned == null)
            {
                return;
            }
            foreach (var what in spanned.GetSpans(0, source.Length(), Class.FromType(typeof(Java.Lang.Object))))
            {
                SetSpanCore(what, spanned.GetSpanStart(what) + offset, spanned.GetSpanEnd(what) + offset, spanned.GetSpanFlags(what));
            }
        }

        private Span Find(Java.Lang.Object what)
        {
            return Spans.FirstOrDefault(s => s.What == what);
        }

        internal sealed class Span
        {
            public Java.Lang.Object What;
            public int Start;
            public int End;
            public SpanTypes Flags;
        }
    }

    /// <summary>
    /// Immutable text and spans.
    /// </summary>
    public class SpannedString : SpannableStringInternal
    {
        public SpannedString(ICharSequence source) : base(source.ToString(), source)
        {
        }
    }

    /// <summary>
    /// Fixed text, editable spans.
    /// </summary>
    public class SpannableString : SpannableStringInternal, ISpannable
    {
        public SpannableString(ICharSequence source) : base(source.ToString(), source)
        {
        }

        public SpannableString(string source) : base(source, null)
        {
        }

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            SetSpanCore(what, start, end, flags);
        }

        public void RemoveSpan(Java.Lang.Object what)
        {
            RemoveSpanCore(what);
        }
    }

    /// <summary>
    /// Editable text and spans. As on Android, an empty ExclusiveExclusive span is silently not
    /// set.
    /// </summary>
    public class SpannableStringBuilder : SpannableStringInternal, ISpannable
    {
        public SpannableStringBuilder() : base(string.Empty, null)
        {
        }

        public SpannableStringBuilder(ICharSequence text) : base(text.ToString(), text)
        {
        }

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            SetSpanCore(what, start, end, flags);
        }

        public void RemoveSpan(Java.Lang.Object what)
        {
            RemoveSpanCore(what);
        }

        /// <summary>
        /// A span start moves when the text goes in before it, or at it and the start is
        /// exclusive; a span end moves when the text goes in before it, or at it and the end is
        /// inclusive. The inserted text brings its own spans.
        /// </summary>
        public SpannableStringBuilder Insert(int where, ICharSequence text)
        {
            var added = text.ToString();
            Text.Insert(where, added);
            foreach (var span in Spans)
            {
                if (span.Start > where || (span.Start == where && ((int)span.Flags & 0xF0) == 0x20))
                {
                    span.Start += added.Length;
                }
                if (span.End > where || (span.End == where && ((int)span.Flags & 0x0F) == 0x02))
                {
                    span.End += added.Length;
                }
            }
            CopySpans(text, where);
            return this;
        }

        internal override void SetSpanCore(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            if (start != end || flags != SpanTypes.ExclusiveExclusive)
            {
                base.SetSpanCore(what, start, end, flags);
            }
        }
    }

    /// <summary>
    /// Converts between spanned text and the small HTML subset the editor stores: b, i and u runs,
    /// paragraphs and line breaks. ToHtml followed by FromHtml gives the same text and styles back.
    /// </summary>
    public static class Html
    {
        public static ISpanned FromHtml(string source)
        {
            var text = new StringBuilder();
            var styles = new List<KeyValuePair<char, int[]>>();
            var lastSpace = -1;
            var i = 0;
            while (i < source.Length)
            {
                var c = source[i];
                var close = c == '<' ? source.IndexOf('>', i) : -1;
                var semicolon = c == '&' ? source.IndexOf(';', i) : -1;
                var entity = semicolon > i && semicolon - i <= 10 ? Entity(source.Substring(i + 1, semicolon - i - 1)) : null;
                if (close > i)
                {
                    var tag = source.Substring(i + 1, close - i - 1);
                    var end = tag.StartsWith("/");
                    var name = new string(tag.TrimStart('/').TakeWhile(char.IsLetterOrDigit).ToArray()).ToLowerInvariant();
                    var kind = name == "b" || name == "i" || name == "u" ? name[0] : ' ';
                    if (name == "br" && !end)
                    {
                        text.Append('\n');
                    }
                    else if (name == "p" && (end || (text.Length > 0 && text[text.Length - 1] != '\n')))
                    {
                        text.Append('\n');
                    }
                    else if (kind != ' ' && !end)
                    {
                        styles.Add(new KeyValuePair<char, int[]>(kind, new[] { text.Length, -1 }));
                    }
                    else if (kind != ' ')
                    {
                        var open = styles.LastOrDefault(s => s.Key == kind && s.Value[1] < 0);
                        if (open.Value != null)
                        {
                            open.Value[1] = text.Length;
                        }
                    }
                    i = close + 1;
                }
                else if (entity != null)
                {
                    text.Append(entity);
                    i = semicolon + 1;
                }
                else if (c == ' ' || c == '\t' || c == '\r' || c == '\n')
                {
                    if (text.Length > 0 && text[text.Length - 1] != '\n' && lastSpace != text.Length)
                    {
                        text.Append(' ');
                        lastSpace = text.Length;
                    }
                    i++;
                }
                else
                {
                    text.Append(c);
                    i++;
                }
            }
            while (text.Length > 0 && text[text.Length - 1] == '\n')
            {
                text.Length--;
            }

            // Spans are set in the order their tags opened, so ToHtml nests them the same way.
            var result = new SpannableStringBuilder(new SpannableString(text.ToString()));
            foreach (var style in styles.Where(s => s.Value[1] > s.Value[0]))
            {
                Java.Lang.Object what = style.Key == 'u' ? (Java.Lang.Object)new UnderlineSpan() : new StyleSpan(style.Key == 'b' ? TypefaceStyle.Bold : TypefaceStyle.Italic);
                result.SetSpan(what, System.Math.Min(style.Value[0], text.Length), System.Math.Min(style.Value[1], text.Length), SpanTypes.ExclusiveExclusive);
            }
            return result;
        }

        /// <summary>
        /// Besides a space after a space, a space at the start of the text or of a line is also
        /// written as &amp;nbsp;, as FromHtml would drop it otherwise.
        /// </summary>
        public static string ToHtml(ISpanned text)
        {
            var plain = text.ToString();
            if (plain.Length == 0)
            {
                return string.Empty;
            }
            var spans = text.GetSpans(0, plain.Length, Class.FromType(typeof(Java.Lang.Object))).Where(s => s is StyleSpan || s is UnderlineSpan).ToList();
            var cuts = new SortedSet<int>(spans.SelectMany(s => new[] { text.GetSpanStart(s), text.GetSpanEnd(s) }));
            cuts.Add(plain.Length);
            var html = new StringBuilder("<p dir=\"ltr\">");
            var from = 0;
            foreach (var to in cuts.Where(c => c > 0))
            {
                var covering = spans.Where(s => text.GetSpanStart(s) <= from && text.GetSpanEnd(s) >= to).ToList();
                covering.ForEach(s => html.Append(Tags(s, false)));
                for (var i = from; i < to; i++)
                {
                    var c = plain[i];
                    if (c == '\n')
                    {
                        html.Append("<br>\n");
                    }
                    else if (c == ' ')
                    {
                        html.Append(i == 0 || plain[i - 1] == ' ' || plain[i - 1] == '\n' ? "&nbsp;" : " ");
                    }
                    else if (c == '<' || c == '>' || c == '&')
                    {
                        html.Append(c == '<' ? "&lt;" : c == '>' ? "&gt;" : "&amp;");
                    }
                    else if (c > 0x7E)
                    {
                        var code = char.IsHighSurrogate(c) && i + 1 < to && char.IsLowSurrogate(plain[i + 1]) ? char.ConvertToUtf32(c, plain[++i]) : c;
                        html.Append("&#").Append(code).Append(';');
                    }
                    else
                    {
                        html.Append(c);
                    }
                }
                covering.Reverse();
                covering.ForEach(s => html.Append(Tags(s, true)));
                from = to;
            }
            return html.Append("</p>\n").ToString();
        }

        private static string Tags(Java.Lang.Object span, bool close)
        {
            var style = span as StyleSpan;
            var names = style == null ? "u" : style.Style == TypefaceStyle.BoldItalic ? "bi" : style.Style == TypefaceStyle.Bold ? "b" : style.Style == TypefaceStyle.Italic ? "i" : string.Empty;
            var tags = new StringBuilder();
            for (var k = 0; k < names.Length; k++)
            {
                tags.Append(close ? "</" : "<").Append(names[close ? names.Length - 1 - k : k]).Append('>');
            }
            return tags.ToString();
        }

        private static string Entity(string name)
        {
            int code;
            switch (name)
            {
                case "lt": return "<";
                case "gt": return ">";
                case "amp": return "&";
                case "nbsp": return " ";
            }
            if (!name.StartsWith("#") || !int.TryParse(name.Substring(1), NumberStyles.None, CultureInfo.InvariantCulture, out code) || code > 0x10FFFF)
            {
                return null;
            }
            return code <= 0xFFFF ? ((char)code).ToString() : char.ConvertFromUtf32(code);
        }
    }

    public class TextPaint : Paint
    {
        public TextPaint()
        {
        }

        public TextPaint(PaintFlags flags) : base(flags)
        {
        }
    }

    public abstract class Layout : Java.Lang.Object
    {
        protected Layout(int width)
        {
            Width = width;
        }

        public enum Alignment
        {
            AlignNormal,
            AlignOpposite,
            AlignCenter
        }

        public int Width { get; private set; }

        public abstract int Height { get; }

        public abstract int LineCount { get; }

        public abstract float GetLineWidth(int line);

        public abstract void Draw(Canvas canvas);
    }

    /// <summary>
    /// Lines end at each "\n" and wrap at spaces (a word wider than the layout is broken); every
    /// line is as high as the paint's font. Fonts and breaks are fixed when built; colour and
    /// antialias are read from the paint when drawn.
    /// </summary>
    public class StaticLayout : Layout
    {
        private readonly string text;

        // Per character: 1 bold, 2 italic (as TypefaceStyle), 4 underline.
        private readonly int[] styles;

        private readonly SKFont[] fonts = new SKFont[4];

        private readonly List<int> starts = new List<int>();

        private readonly List<int> ends = new List<int>();

        private readonly TextPaint paint;

        private readonly Alignment align;

        private readonly int lineHeight;

        private readonly int baseline;

        private readonly int padding;

        public StaticLayout(ICharSequence source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad) : base(width)
        {
            this.paint = paint;
            this.align = align;
            text = source.ToString();
            styles = new int[text.Length];
            var spanned = source as ISpanned;
            var spans = spanned == null ? new Java.Lang.Object[0] : spanned.GetSpans(0, text.Length, Class.FromType(typeof(Java.Lang.Object)));
            foreach (var span in spans)
            {
                var bits = span is StyleSpan ? (int)((StyleSpan)span).Style : span is UnderlineSpan ? 4 : 0;
                for (var k = spanned.GetSpanStart(span); k < spanned.GetSpanEnd(span); k++)
                {
                    styles[k] |= bits;
                }
            }

            var typeface = paint.Typeface ?? Typeface.Default;
            for (var k = 0; k < fonts.Length; k++)
            {
                var sk = typeface.ToSKTypeface((TypefaceStyle)k);
                var wanted = typeface.Style | (TypefaceStyle)k;
                fonts[k] = new SKFont(sk, paint.TextSize)
                {
                    Embolden = (wanted & TypefaceStyle.Bold) != 0 && !sk.IsBold,
                    SkewX = (wanted & TypefaceStyle.Italic) != 0 && !sk.IsItalic ? -0.25f : 0
                };
            }
            var metrics = fonts[0].Metrics;
            var above = (int)System.Math.Floor(metrics.Ascent);
            var below = (int)System.Math.Ceiling(metrics.Descent);
            lineHeight = below - above + (int)System.Math.Round((below - above) * (spacingmult - 1) + spacingadd);
            baseline = -above;
            if (includepad)
            {
                padding = (above - (int)System.Math.Floor(metrics.Top)) + ((int)System.Math.Ceiling(metrics.Bottom) - below);
                baseline += above - (int)System.Math.Floor(metrics.Top);
            }

            for (var paragraph = 0; paragraph <= text.Length; paragraph++)
            {
                var newline = text.IndexOf('\n', paragraph);
                var end = newline < 0 ? text.Length : newline;
                var start = paragraph;
                do
                {
                    starts.Add(start);
                    start = Break(start, end);
                    ends.Add(start);
                }
                while (start < end);
                paragraph = end;
            }
        }

        public override int Height { get { return (lineHeight * starts.Count) + padding; } }

        public override int LineCount { get { return starts.Count; } }

        /// <summary>
        /// The width of the line's styled runs, trailing spaces included.
        /// </summary>
        public override float GetLineWidth(int line)
        {
            return Measure(starts[line], ends[line]);
        }

        public override void Draw(Canvas canvas)
        {
            using (var sk = new SKPaint { Color = paint.Color.ToSKColor(), IsAntialias = paint.AntiAlias })
            {
                for (var line = 0; line < starts.Count; line++)
                {
                    var width = Measure(starts[line], TrimEnd(starts[line], ends[line]));
                    var x = align == Alignment.AlignCenter ? (Width - width) / 2 : align == Alignment.AlignOpposite ? Width - width : 0;
                    var y = baseline + (line * lineHeight);
                    for (int run = starts[line], next; run < ends[line]; run = next)
                    {
                        next = RunEnd(run, ends[line]);
                        var font = fonts[styles[run] & 3];
                        var piece = text.Substring(run, next - run);
                        font.Edging = paint.AntiAlias ? SKFontEdging.Antialias : SKFontEdging.Alias;
                        canvas.Sk.DrawText(piece, x, y, font, sk);
                        var advance = font.MeasureText(piece);
                        if ((styles[run] & 4) != 0)
                        {
                            var metrics = font.Metrics;
                            var thickness = System.Math.Max(1, metrics.UnderlineThickness ?? font.Size / 18);
                            canvas.Sk.DrawRect(x, y + (metrics.UnderlinePosition ?? font.Size / 9), advance, thickness, sk);
                        }
                        x += advance;
                    }
                }
            }
        }

        /// <summary>
        /// Where the line starting at start ends: the whole rest of the paragraph when it fits,
        /// else after the last space that lets the words before it fit, else inside the first word.
        /// </summary>
        private int Break(int start, int end)
        {
            if (Measure(start, TrimEnd(start, end)) <= Width)
            {
                return end;
            }
            var best = -1;
            for (var k = start + 1; k < end; k++)
            {
                if (text[k - 1] != ' ' || text[k] == ' ' || TrimEnd(start, k) == start)
                {
                    continue;
                }
                if (Measure(start, TrimEnd(start, k)) > Width)
                {
                    break;
                }
                best = k;
            }
            if (best > start)
            {
                return best;
            }
            var split = start + 1;
            while (split < end && Measure(start, split + 1) <= Width)
            {
                split++;
            }
            return split;
        }

        private int TrimEnd(int start, int end)
        {
            while (end > start && text[end - 1] == ' ')
            {
                end--;
            }
            return end;
        }

        private int RunEnd(int start, int end)
        {
            var next = start + 1;
            while (next < end && styles[next] == styles[start])
            {
                next++;
            }
            return next;
        }

        private float Measure(int start, int end)
        {
            var width = 0f;
            for (int run = start, next; run < end; run = next)
            {
                next = RunEnd(run, end);
                width += fonts[styles[run] & 3].MeasureText(text.Substring(run, next - run));
            }
            return width;
        }
    }
}

namespace Android.Text.Style
{
    public class StyleSpan : Java.Lang.Object
    {
        public StyleSpan(TypefaceStyle style)
        {
            Style = style;
        }

        public TypefaceStyle Style { get; private set; }
    }

    public class UnderlineSpan : Java.Lang.Object
    {
    }
}
