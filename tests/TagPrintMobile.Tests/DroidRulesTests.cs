using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Views;
using Cirrious.CrossCore.Converters;
using SkiaSharp;
using TagPrintMobile.Core;
using TagPrintMobile.Core.Printing;
using TagPrintMobile.Core.Sequence;
using TagPrintMobile.Droid;
using TagPrintMobile.Droid.Converters;
using TagPrintMobile.Droid.Services;
using Xunit;

namespace TagPrintMobile.Tests
{
    /// <summary>
    /// The converters as the bindings call them, through IMvxValueConverter.
    /// </summary>
    public class ConverterDroidRulesTests
    {
        private static object Convert(IMvxValueConverter converter, object value)
        {
            return converter.Convert(value, typeof(object), null, CultureInfo.InvariantCulture);
        }

        private static object ConvertBack(IMvxValueConverter converter, object value)
        {
            return converter.ConvertBack(value, typeof(object), null, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void AlignmentGivesHorizontalGravityAndJustifiedThrows()
        {
            var converter = new AlignmentToGravityValueConverter();

            Assert.Equal(GravityFlags.Left, Convert(converter, Alignment.Left));
            Assert.Equal(GravityFlags.CenterHorizontal, Convert(converter, Alignment.Center));
            Assert.Equal(GravityFlags.Right, Convert(converter, Alignment.Right));
            Assert.Throws<ArgumentOutOfRangeException>(() => Convert(converter, Alignment.Justified));
        }

        [Fact]
        public void EveryContinuousModeComesBackFromItsNameAndOtherTextIsUserEntered()
        {
            var converter = new ContinuousModeToStringConverter();

            foreach (ContinuousMode mode in Enum.GetValues(typeof(ContinuousMode)))
            {
                Assert.Equal(mode, ConvertBack(converter, Convert(converter, mode)));
            }
            Assert.Equal("Die-Cut", Convert(converter, ContinuousMode.DieCut));
            Assert.Equal(ContinuousMode.UserEntered, ConvertBack(converter, "die-cut"));
            Assert.Throws<ArgumentOutOfRangeException>(() => Convert(converter, (ContinuousMode)99));
        }

        [Fact]
        public void EverySequenceModeComesBackFromItsNameAndOtherTextThrows()
        {
            var converter = new SequenceModeToStringConverter();

            foreach (SequenceMode mode in Enum.GetValues(typeof(SequenceMode)))
            {
                Assert.Equal(mode, ConvertBack(converter, Convert(converter, mode)));
            }
            Assert.Equal("Base16 (0-9, A-F)", Convert(converter, SequenceMode.Base16));
            Assert.Throws<ArgumentOutOfRangeException>(() => ConvertBack(converter, "Hex"));
            Assert.Throws<ArgumentOutOfRangeException>(() => Convert(converter, (SequenceMode)99));
        }

        [Fact]
        public void UnknownPrinterStateHasNoGlyphAndThrows()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => Convert(new PrinterStateToImageValueConverter(), (PrinterState)99));
        }

        [Fact]
        public void ScaledSettingIsAPercentRoundedHalfToEven()
        {
            var converter = new ScaledSettingValueConverter();

            Assert.Equal(25, Convert(converter, 0.25f));
            Assert.Equal(0.25f, ConvertBack(converter, 25));
            Assert.Equal(12, Convert(converter, 0.125f));
            Assert.Equal(38, Convert(converter, 0.375f));
        }

        [Fact]
        public void VisibilityHidesFalseAndCountsBelowOne()
        {
            Assert.Equal(ViewStates.Visible, Convert(new BooleanToViewStatesValueConverter(), true));
            Assert.Equal(ViewStates.Gone, Convert(new BooleanToViewStatesValueConverter(), false));
            Assert.Equal(ViewStates.Visible, Convert(new IntegerToViewStatesValueConverter(), 1));
            Assert.Equal(ViewStates.Gone, Convert(new IntegerToViewStatesValueConverter(), 0));
            Assert.Equal(ViewStates.Gone, Convert(new IntegerToViewStatesValueConverter(), -1));
        }

        [Fact]
        public void TextConvertersEndLinesWithCrLfAndDropTheResFolder()
        {
            Assert.Equal("one\r\ntwo\r\n", Convert(new UnixToWindowsValueConverter(), "one\rtwo\r"));
            Assert.Equal("Images/logo.png", Convert(new ResourceToAssetPathValueConverter(), "res/Images/logo.png"));
        }
    }

    /// <summary>
    /// The render engine at 300 dpi: sizes in thousandths of a millimetre, 25400 to the inch, so
    /// an inch is 300 dots.
    /// </summary>
    public class RenderEngineDroidRulesTests
    {
        /// <summary>
        /// A PNG from rows of W white, K black, r red 128 and c cyan with red 127.
        /// </summary>
        private static byte[] Png(params string[] rows)
        {
            var colors = new Dictionary<char, SKColor>
            {
                { 'W', SKColors.White }, { 'K', SKColors.Black }, { 'r', new SKColor(128, 0, 0) }, { 'c', new SKColor(127, 255, 255) }
            };
            using (var bitmap = new SKBitmap(rows[0].Length, rows.Length))
            {
                for (int y = 0; y < rows.Length; y++)
                {
                    for (int x = 0; x < rows[y].Length; x++)
                    {
                        bitmap.SetPixel(x, y, colors[rows[y][x]]);
                    }
                }
                using (var data = bitmap.Encode(SKEncodedImageFormat.Png, 100))
                {
                    return data.ToArray();
                }
            }
        }

        /// <summary>
        /// Renders one page with the text and decodes it.
        /// </summary>
        private static SKBitmap Page(Size page, bool rotate, string text, Point origin, Size bounds)
        {
            var engine = new RenderEngine { Dpi = 300 };
            engine.BeginPage(page, rotate);
            engine.DrawString(text, Alignment.Center, "Helvetica", 20, origin, bounds, false, false);
            return SKBitmap.Decode(engine.EndPage());
        }

        /// <summary>
        /// Whether any pixel from left, top up to right, bottom is not white.
        /// </summary>
        private static bool Ink(SKBitmap page, int left, int top, int right, int bottom)
        {
            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    if (page.GetPixel(x, y) != SKColors.White)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        [Fact]
        public void ToBitmapPacksRowsMostSignificantBitFirstWithWhiteAsOnesPaddedWithOnes()
        {
            TscBitmap bitmap = new RenderEngine().ToBitmap(Png("WKKWKKKWKW", "rcKKKKKKKK"));

            Assert.Equal(2, bitmap.Width);
            Assert.Equal(2, bitmap.Height);
            // 10010001, then 01 and six padding ones; 10000000, then 00 and six padding ones.
            Assert.Equal(new byte[] { 0x91, 0x7F, 0x80, 0x3F }, bitmap.Data);
        }

        [Fact]
        public void TextLandsInItsBoundsCountedFromTheBottomLeft()
        {
            // A 2 x 1 inch page; a 1 x 0.5 inch box 1 inch from the left at the bottom: dots 300 to
            // 600 across, 150 to 300 down.
            using (var page = Page(new Size(50800, 25400), false, "AB", new Point(25400, 0), new Size(25400, 12700)))
            {
                Assert.Equal(600, page.Width);
                Assert.Equal(300, page.Height);
                Assert.True(Ink(page, 300, 150, 600, 300));
                Assert.False(Ink(page, 0, 0, 600, 150));
                Assert.False(Ink(page, 0, 150, 300, 300));
            }
        }

        [Fact]
        public void RotatedPageTurnsCounterClockwise()
        {
            // The same page turned: 300 x 600 dots, its bottom right quarter now the top right one.
            using (var page = Page(new Size(50800, 25400), true, "AB", new Point(25400, 0), new Size(25400, 12700)))
            {
                Assert.Equal(300, page.Width);
                Assert.Equal(600, page.Height);
                Assert.True(Ink(page, 150, 0, 300, 300));
                Assert.False(Ink(page, 0, 0, 150, 600));
                Assert.False(Ink(page, 150, 300, 300, 600));
            }
        }

        [Fact]
        public void PageWithoutSizeTakesTheTextImagesSize()
        {
            using (var page = Page(new Size(0, 0), false, "AB", new Point(0, 0), new Size(25400, 12700)))
            {
                Assert.Equal(300, page.Width);
                Assert.Equal(150, page.Height);
            }

            // Without a width, as on continuous tape, the page is as long as its text.
            using (var shorter = Page(new Size(0, 0), false, "AB", new Point(0, 0), new Size(0, 12700)))
            using (var longer = Page(new Size(0, 0), false, "ABABAB", new Point(0, 0), new Size(0, 12700)))
            {
                Assert.Equal(150, shorter.Height);
                Assert.InRange(shorter.Width, 1, 299);
                Assert.True(longer.Width > 2 * shorter.Width);
            }

            // An empty text still makes a page, one dot long.
            using (var empty = Page(new Size(0, 0), false, "", new Point(0, 0), new Size(0, 0)))
            {
                Assert.Equal(1, empty.Width);
            }
        }
    }
}
