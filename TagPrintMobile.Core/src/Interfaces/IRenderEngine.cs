/*
 * Draws pages of text and named images at a settable DPI and turns them into bytes. BeginPage
 * takes the page size and a rotate flag, and EndPage returns the page as a byte array. SizeForText
 * measures text in a given font before it is placed.
 */
namespace TagPrintMobile.Core.Interfaces
{
    public interface IRenderEngine
    {
        void BeginPage(Size pageSize, bool rotate);

        byte[] EndPage();

        Size SizeForText(string text, string fontFamily, int fontSize);

        double Dpi { get; set; }

        void DrawResourceImage(string name);

        void DrawString(string text, Alignment alignment,
                        string fontFamily, int fontSize,
                        Point origin, Size size,
                        bool invert, bool debug);

        TscBitmap ToBitmap(byte[] bytes);

        void Write(byte[] bytes);
    }
}
