// A small stand-in for the Windows library RichTextBoxPrintCtrl (a RichTextBox printed through
// EM_FORMATRANGE), written for this program's callers. It is not the real library: it prints
// the plain text in the control's Font, without the RTF formatting.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace RichTextBoxPrintCtrl
{
	public class RichTextBoxPrintCtrl : RichTextBox
	{
		/// <summary>
		/// Draws the text from charFrom up to charTo, word-wrapped, as far as it fits in
		/// e.MarginBounds, and returns the index of the first character not printed (charTo, at
		/// most TextLength, when all of it fits).
		/// </summary>
		public int Print(int charFrom, int charTo, PrintPageEventArgs e)
		{
			string text = Text.Substring(charFrom, Math.Min(charTo, Text.Length) - charFrom);
			int chars, lines;
			using (StringFormat format = new StringFormat(StringFormatFlags.LineLimit))
			{
				e.Graphics.MeasureString(text, Font, e.MarginBounds.Size, format, out chars, out lines);
				e.Graphics.DrawString(text.Substring(0, chars), Font, Brushes.Black, e.MarginBounds, format);
			}
			return charFrom + chars;
		}
	}
}
