/*
 * Label orientation, either portrait or landscape.
 */
namespace TagPrintMobile.Core.Label
{
    public enum LabelOrientation
    {
        Portrait, Landscape,
    }
}
