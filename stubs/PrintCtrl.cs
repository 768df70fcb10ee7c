// Stand-in for RichTextBoxPrintCtrl.PrintCtrl, an outside RichTextBox that prints a range of its
// text. The original sends Win32 messages, which Mono lacks; this one draws the range's lines
// with e.Graphics, in points, inside the page margins. Only Print is called by MemViewer.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace RichTextBoxPrintCtrl
{
    public class PrintCtrl : RichTextBox
    {
        /// <summary>
        /// Draws the text from charFrom up to charTo on the page and returns the index of the first
        /// character that did not fit (charTo when all of it did).
        /// </summary>
        public int Print(int charFrom, int charTo, PrintPageEventArgs e)
        {
            string text = Text.Substring(0, Math.Min(charTo, Text.Length));
            // The margins come in hundredths of an inch; the page is drawn in points, a unit that a
            // printer's Graphics honours on Mono as on Windows.
            e.Graphics.PageUnit = GraphicsUnit.Point;
            Rectangle margins = e.MarginBounds;
            RectangleF area = new RectangleF(margins.X * 0.72f, margins.Y * 0.72f, margins.Width * 0.72f, margins.Height * 0.72f);
            float lineHeight = Font.GetHeight(e.Graphics);
            float y = area.Top;
            int pos = charFrom;
            while (pos < text.Length && y + lineHeight <= area.Bottom)
            {
                int end = text.IndexOf('\n', pos);
                int next = end < 0 ? text.Length : end + 1;
                string line = text.Substring(pos, (end < 0 ? text.Length : end) - pos);
                e.Graphics.DrawString(line, Font, Brushes.Black, area.Left, y, StringFormat.GenericTypographic);
                y += lineHeight;
                pos = next;
            }
            return pos;
        }
    }
}
