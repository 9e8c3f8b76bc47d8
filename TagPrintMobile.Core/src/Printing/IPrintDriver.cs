/*
 * A print driver that checks a device with Qualify and reports its name, print head width and DPI.
 * It draws images and text onto pages and prints with given options. The paired Begin/End and
 * BeginPage/EndPage calls mark out a job and each page within it.
 */
namespace TagPrintMobile.Core.Printing
{
    public interface IPrintDriver
    {
        bool Qualify();

        string Name { get; }

        double PrintHeadWidth { get; }

        double DPI { get; }

        void Begin();

        void BeginPage(Size size, bool rotate);

        void EndPage();

        void End();

        void DrawResourceImage(string printImageUrl);

        void DrawString(string text, Alignment alignment,
                        string fontFamily, int fontSize,
                        Point origin, Size bounds,
                        bool invert, bool debug);

        void Print(PrintOptions options);
    }
}
