/*
 * The direction label stock feeds in, either normal or reverse.
 */
namespace TagPrintMobile.Core.Label
{
	public enum LabelFeed
	{
		Normal, Reverse,
	}
}
