/*
 * Lists the number bases a sequence can count in.
 */
namespace TagPrintMobile.Core.Sequence
{
	public enum SequenceMode
	{
		Base8,
		Base10,
		Base16,
		Base26,
		Base36
	}
}
