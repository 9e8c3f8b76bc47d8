/*
 * Declares what a label printer driver exposes: a qualification check, read-only settings (head
 * width, DPI, heat, speed, offsets, cutting), job and page bracketing calls, and drawing of text
 * and resource images.
 */
using TagPrintMobile.Core.Label;

namespace TagPrintMobile.Core.Printing
{
	public interface IPrinter
	{
		bool Qualify();

		string DriverName { get; }

		double PrintHeadWidth { get; }

		double DPI { get; }

		double Heat { get; }

		double Speed { get; }

		double XOffset { get; }

		double YOffset { get; }

		bool CutEnabled { get; }

		void BeginPrinting();

		void BeginPage(PrintOptions options, LabelTemplate template);

		void EndPage(PrintOptions options);

		/// <summary>
		/// Overload without options; implementers must supply both EndPage forms.
		/// </summary>
		void EndPage();

		void EndPrinting();

		void DrawString(string text, Alignment alignment, string fontFamily, int fontSize, Point origin, Size bounds, bool invert, bool debug);

		void DrawResourceImage(string printImageUrl); 
	}
}
