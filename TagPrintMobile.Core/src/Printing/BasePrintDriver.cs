using TagPrintMobile.Core.Interfaces;
using TagPrintMobile.Core.Model;

namespace TagPrintMobile.Core.Printing
{
    /// <summary>
    /// Shared part of the print drivers: the job opens and closes the connection, pages are drawn
    /// by the render engine at the driver's dpi, and EndPage keeps the page as PNG and as a 1-bit
    /// bitmap for Print to send.
    /// </summary>
    public abstract class BasePrintDriver : IPrintDriver
    {
        protected BasePrintDriver(Driver driver, IRenderEngine renderEngine, IConnection connection)
        {
            Driver = driver;
            RenderEngine = renderEngine;
            Connection = connection;
        }

        protected Driver Driver { get; private set; }

        protected IRenderEngine RenderEngine { get; private set; }

        protected IConnection Connection { get; private set; }

        protected byte[] PngData { get; private set; }

        protected TscBitmap Bitmap { get; private set; }

        public string Name
        {
            get { return Driver.Name; }
        }

        public double PrintHeadWidth
        {
            get { return Driver.PrintWidth; }
        }

        public double DPI
        {
            get { return Driver.Dpi; }
        }

        public virtual bool Qualify()
        {
            return Connection.Qualify();
        }

        public virtual void Begin()
        {
            Connection.Open();
        }

        public virtual void End()
        {
            Connection.Close();
        }

        public virtual void BeginPage(Size size, bool rotate)
        {
            RenderEngine.Dpi = Driver.Dpi;
            RenderEngine.BeginPage(size, rotate);
        }

        public virtual void EndPage()
        {
            PngData = RenderEngine.EndPage();
            Bitmap = RenderEngine.ToBitmap(PngData);
        }

        public virtual void DrawResourceImage(string printImageUrl)
        {
            RenderEngine.DrawResourceImage(printImageUrl);
        }

        public virtual void DrawString(string text, Alignment alignment, string fontFamily, int fontSize,
                                       Point origin, Size bounds, bool invert, bool debug)
        {
            RenderEngine.DrawString(text, alignment, fontFamily, fontSize, origin, bounds, invert, debug);
        }

        public virtual void Print(PrintOptions options)
        {
        }
    }
}
