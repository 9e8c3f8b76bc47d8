namespace TagPrintMobile.Core.Label
{
    /// <summary>
    /// The size of one label, in thousandths of a millimetre.
    /// </summary>
    public class LabelData
    {
        public double Width { get; set; }

        public double Height { get; set; }

        public Size LabelSize
        {
            get { return new Size(Width, Height); }
        }
    }
}
