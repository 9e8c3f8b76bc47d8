/*
 * The kind of label stock: continuous, gapped, or marked with black marks.
 */
namespace TagPrintMobile.Core.Label
{
	public enum LabelMedia
	{
		Continuous, Gap, BlackMark
	}
}
