/*
 * The outline shape of a label, either a rectangle or an ellipse.
 */
namespace TagPrintMobile.Core.Label
{
    public enum LabelShape
    {
        Rectangle,
        Ellipse,
    }
}
