/*
 * Declares MarkdownHelper with no members, state or behavior.
 */
using Android.Content.Res;
using Cirrious.CrossCore;
using TagPrintMobile.Core.Interfaces;

namespace TagPrintMobile.Droid.Helpers
{
	public class MarkdownHelper
	{
	}
}
