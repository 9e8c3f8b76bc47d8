/*
 * Renders labels without a printer. Qualify accepts any connection, and Begin and End do nothing.
 * Text drawing passes straight to the render engine, and Print hands the rendered PNG bytes to the
 * render engine's Write instead of sending them over the connection.
 */
using TagPrintMobile.Core.Model;
using TagPrintMobile.Core.Interfaces;

namespace TagPrintMobile.Core.Printing
{
    public class FilePrintDriver : BasePrintDriver
    {
        public FilePrintDriver(Driver driver, IRenderEngine renderEngine, IConnection connection)
            : base(driver, renderEngine, connection)
        {
        }
        
        public override bool Qualify()
        {
            return true; // works with any connection
        }
        
        public override void Begin()
        {
            return;
        }
        
        public override void End()
        {
            return;
        }
        
        public override void DrawString(string text, Alignment alignment, string fontFamily, int fontSize,
                                        Point origin, Size bounds, bool invert, bool debug)
        {
            RenderEngine.DrawString(text, alignment, fontFamily, fontSize, origin, bounds, invert, debug);
        }
        
        public override void Print(PrintOptions options)
        {
            // All print options are ignored; only the image is written.
            RenderEngine.Write(PngData);
        }
        
    }
    
}
