namespace TagPrintMobile.Core.Label
{
	/// <summary>
	/// The kinds of label: a single label, a top label or a bottom label.
	/// </summary>
	public enum LabelType
	{
		Single, Top, Bottom
	}
}
