/*
 * Looks up the width and height of an image by its name.
 */
namespace TagPrintMobile.Core.Interfaces
{
    public interface IImageHelper
    {
        Size SizeForImage(string name);
    }
}
