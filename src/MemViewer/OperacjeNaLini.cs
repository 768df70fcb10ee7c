/*
 * Lays out fixed-width text lines and writes them into a RichTextBox. It can also turn the box's
 * contents back into plain lines that carry inline codes for alignment, bold, underline, reverse,
 * gray and size. The string helpers for padding, centering, left/right and three-column layout all
 * measure against one shared width, MaxDlugoscLini, which is 64 unless changed, and they return
 * strings. The Line, MultiLine and HtmlLine methods push those strings into the box. Writers check
 * InvokeRequired and run their work through Invoke; the ThreadUnsafe_ helpers, SetOutputDefaults
 * and the getters touch the box directly. Bold, size and red are applied by setting the selection
 * font or color before AppendText, so they affect the text appended next.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MemViewer
{
    public class OperacjeNaLini
    {
        /// <summary>
        /// The box that every Line, MultiLine, colour and conversion method reads or writes; it is
        /// either supplied by the caller or created by the parameterless constructor.
        /// </summary>
        private RichTextBox output;

        /// <summary>
        /// Target line width in characters, shared by all padding, centering, splitting and
        /// break-line methods.
        /// </summary>
        private int _maxDlLn = 64;

        /// <summary>
        /// Uses the caller's box as it is, so its existing font and text are kept;
        /// SetOutputDefaults is not applied here.
        /// </summary>
        public OperacjeNaLini(RichTextBox outputBox)
        {
            output = outputBox;
        }
        /// <summary>
        /// Creates its own box and gives it the default font through SetOutputDefaults.
        /// </summary>
        public OperacjeNaLini()
        {
            output = new RichTextBox();

            SetOutputDefaults();
        }
        /// <summary>
        /// No range check is made. A width shorter than a padded string leaves that string
        /// unchanged in PadLeft, while a negative width makes PadLeft throw.
        /// </summary>
        public int MaxDlugoscLini
        {
            get
            {
                return _maxDlLn;
            }
            set
            {
                _maxDlLn = value;
            }
        }
        /// <summary>
        /// Right-aligns by adding spaces on the left up to the width; a line already that long or
        /// longer comes back unchanged. For example, width 64 and "12.00" gives 59 spaces, then the
        /// text.
        /// </summary>
        public string DoPrawa(string linia)
        {
            return linia.PadLeft(_maxDlLn, ' ');
        }
        /// <summary>
        /// Right-aligns to the width minus zwezenie, leaving that many columns free on the right. A
        /// zwezenie above the width gives a negative length, which PadLeft rejects with an
        /// exception.
        /// </summary>
        public string DoPrawa(string linia, int zwezenie)
        {
            return linia.PadLeft(_maxDlLn - zwezenie, ' ');
        }
        /// <summary>
        /// Adds floor((width - length) / 2) spaces in front and none after, e.g. width 64 and a
        /// 25-character line gives 19 spaces. A line wider than the width gives a negative count
        /// and is returned unchanged.
        /// </summary>
        public string DoSrodka(string linia)
        {
            string spacje = "";
            for (int i = 0; i < (_maxDlLn - linia.Length) / 2; i++)
            {
                spacje = spacje.Insert(0, " ");
            }
            return spacje + linia;
        }
        /// <summary>
        /// Same centering as the one-argument form, but measured against the given width instead of
        /// MaxDlugoscLini.
        /// </summary>
        public string DoSrodka(string linia, int MaxSzerokoscLini)
        {
            string spacje = "";
            for (int i = 0; i < (MaxSzerokoscLini - linia.Length) / 2; i++)
            {
                spacje = spacje.Insert(0, " ");
            }
            return spacje + linia;
        }
        /// <summary>
        /// Overwrites the start of linia with poLewej instead of inserting, so the length stays the
        /// same: "     12.00" with "Suma" gives "Suma 12.00". A poLewej longer than linia makes
        /// Remove throw.
        /// </summary>
        public string WstawNaLewo(string linia, string poLewej)
        {
            linia = linia.Remove(0, poLewej.Length);
            linia = poLewej + linia;
            return linia;
        }
        /// <summary>
        /// Joins two texts with enough spaces to fill the width exactly, e.g. 4 and 5 characters at
        /// width 64 get 55 spaces between them. When the combined length reaches or passes the
        /// width, lewo stays alone and prawo goes on a new line, right-aligned.
        /// </summary>
        public string LewoPrawo(string lewo, string prawo)
        {
            string result = string.Empty;

            if ((lewo + prawo).Length < _maxDlLn)
            {
                int odleglosc = _maxDlLn - lewo.Length - prawo.Length;

                result = lewo + new string(' ', odleglosc) + prawo;
            }
            else
            {
                result = lewo + Environment.NewLine + prawo.PadLeft(_maxDlLn, ' ');
            }

            return result;
        }
        /// <summary>
        /// Right-aligns prawo to the full width and lays lewo over its leading columns through
        /// WstawNaLewo. With limitLewo set, lewo is first cut to 33 characters. Any characters of
        /// prawo that fall under lewo are replaced.
        /// </summary>
        public string LewoPrawo(string lewo, string prawo, bool limitLewo)
        {
            prawo = DoPrawa(prawo);
            if (lewo.Length > 33 & limitLewo)
                lewo = lewo.Remove(33);
            lewo = WstawNaLewo(prawo, lewo);
            return lewo;
        }
        /// <summary>
        /// Like the limitLewo form, but prawo stops zwezenie columns short of the right edge and
        /// lewo is always cut to 33 characters.
        /// </summary>
        public string LewoPrawo(string lewo, string prawo, int zwezenie)
        {
            prawo = DoPrawa(prawo, zwezenie);
            if (lewo.Length > 33)
                lewo = lewo.Remove(33);
            lewo = WstawNaLewo(prawo, lewo);
            return lewo;
        }
        public string NaTrzy(string lewo, string srodek, string prawo)
        {
            // The left and middle columns are each a third of the width, rounded down, e.g. 21 at
            // width 64. Both texts are right-aligned within their column, and the 42-character
            // pair is laid over the right-aligned prawo without the 33-character cut.
            int lewoPrawoDL = _maxDlLn / 3;
            prawo = DoPrawa(prawo);
            srodek = srodek.PadLeft(lewoPrawoDL, ' '); ;
            lewo = lewo.PadLeft(lewoPrawoDL, ' ');
            return LewoPrawo(lewo + srodek, prawo, false);
        }
        /// <summary>
        /// Divides by 100 and formats two decimals, e.g. 1234 gives "12.34". The decimal separator
        /// comes from the current culture, because '.' in a custom format string is
        /// culture-dependent.
        /// </summary>
        public string Zlote(ulong KwotaWGroszach)
        {
            return Math.Round(((decimal)KwotaWGroszach / 100), 2).ToString("0.00");
        }
        /// <summary>
        /// The negative flag only prepends a minus sign; it does not look at the sign of the
        /// amount, which the decimal conversion already keeps.
        /// </summary>
        public string Zlote(long KwotaWGroszach, bool negative = false)
        {
            decimal zl = Math.Round((decimal)KwotaWGroszach / 100, 2);
            string zlStr = zl.ToString("0.00");
            if (negative)
                zlStr = "-" + zlStr;
            return zlStr;
        }

        /// <summary>
        /// Text that does not parse as a long, null included, is returned unchanged.
        /// </summary>
        public string Zlote(string KwotaWGroszach)
        {
            if (long.TryParse(KwotaWGroszach, out long result))
                return Math.Round((decimal)result / 100, 2).ToString("0.00");
            return KwotaWGroszach;
        }
        /// <summary>
        /// Adds a single padChar in front only when the formatted result is under five characters.
        /// For example, "5" becomes "0.05" (four characters) and gets one pad character; longer
        /// results are left alone.
        /// </summary>
        public string Zlote(string KwotaWGroszach, char padChar)
        {
            string result = Zlote(KwotaWGroszach);

            if (result.Length < 5)
                result = padChar.ToString() + result;
            return result;
        }
        /// <summary>
        /// Empty input returns empty at once. Valid Base64 comes back as the hexadecimal text of
        /// its bytes, not as decoded text. Input that Convert.FromBase64String rejects is returned
        /// unchanged, because the catch swallows the exception.
        /// </summary>
        public string Base64Decode(string base64Encoded)
        {
            if (base64Encoded == "")
                return "";
            try
            {
                var base64EncodedBytes = Convert.FromBase64String(base64Encoded);

                return GetBinaryString(base64EncodedBytes, 0, base64EncodedBytes.Length);
            }
            catch
            {
                return base64Encoded;
            }
        }
        /// <summary>
        /// Writes each byte in the given range as two upper-case hex digits, e.g. bytes 0x0A and
        /// 0xFF give "0AFF". An empty range yields an empty string.
        /// </summary>
        public static string GetBinaryString(byte[] array, int index, int length)
        {
            String rc = "";

            array = array.SubArray(index, length);

            for (int j = 0; j < array.Length; j++)
            {
                rc += array[j].ToString("X2");
            }

            return rc;
        }

        /// <summary>
        /// Produces one string per box line. Inline codes are emitted only where bold, underline,
        /// reverse, gray or size change between consecutive characters.
        /// </summary>
        public List<string> ConvertRichTextBoxToPrinterLines()
        {
            string[] lines = new string[] { };
            // Per-character style lists plus one alignment per line, all filled while reading the
            // box. The conversion below reads only these lists and does not touch the control.
            List<HorizontalAlignment> alignments = new List<HorizontalAlignment>();
            List<Font> fonts = new List<Font>();
            List<Color> colors = new List<Color>();
            List<Color> backColors = new List<Color>();

            // Both branches read the box the same way. Off the UI thread the reading runs inside
            // Invoke, which blocks until done, so the lists are full before the conversion reads
            // them.
            if (output.InvokeRequired)
            {
                output.Invoke(new MethodInvoker(() =>
                {
                    lines = output.Lines;

                    int ilEl = 0;
                    foreach (var l in lines)
                    {
                        ilEl += l.Length + 1;
                    }

                    // ilEl counts each line plus one separator. Stopping at ilEl - 1 records an
                    // entry for every character and every line break except after the last line:
                    // "ab" and "c" give entries for a, b, the break and c.
                    for (int i = 0; i < ilEl - 1; i++)
                    {
                        output.Select(i, 1);
                        // SelectionFont can be null, in which case the box's own font stands in.
                        fonts.Add(output.SelectionFont ?? output.Font);
                        colors.Add(output.SelectionColor);
                        backColors.Add(output.SelectionBackColor);
                    }

                    int ba = 0;
                    foreach (var l in lines)
                    {
                        // Alignment is read per line by selecting that line's characters; ba steps
                        // over the line and its one separator.
                        output.Select(ba, l.Length);
                        alignments.Add(output.SelectionAlignment);
                        ba += l.Length + 1;
                    }
                }));
            }
            else
            {
                lines = output.Lines;

                int ilEl = 0;
                foreach (var l in lines)
                {
                    ilEl += l.Length + 1;
                }

                // Same per-character capture as in the Invoke branch. Selecting characters moves
                // the box's selection, which is left on the last line afterwards.
                for (int i = 0; i < ilEl - 1; i++)
                {
                    output.Select(i, 1);
                    fonts.Add(output.SelectionFont ?? output.Font);
                    colors.Add(output.SelectionColor);
                    backColors.Add(output.SelectionBackColor);
                }

                int ba = 0;
                foreach (var l in lines)
                {
                    output.Select(ba, l.Length);
                    alignments.Add(output.SelectionAlignment);
                    ba += l.Length + 1;
                }
            }

            List<string> result = new List<string>();

            // c is the running index into the per-character lists. It advances once per character
            // consumed and once more after each row, to step over the line break.
            int c = 0;
            for(int lIndex=0; lIndex<lines.Length; lIndex++)
            {
                string row = lines[lIndex];
                string printerLine = "";

                // Left alignment writes no code; centre and right put \J1 or \J2 at the start of
                // the row.
                switch(alignments[lIndex])
                {
                    case HorizontalAlignment.Left:
                        {
                            break;
                        }
                    case HorizontalAlignment.Center:
                        {
                            printerLine += "\\J1";
                            break;
                        }
                    case HorizontalAlignment.Right:
                        {
                            printerLine += "\\J2";
                            break;
                        }
                }

                // Style state restarts as plain for every row, because every code switched on is
                // switched off again at the row's end.
                bool bold = false;
                int up = 0;
                bool reversed = false;
                bool sub = false;
                int m, n;
                m = n = 1;
                for (int charIndex = 0; charIndex < row.Length; charIndex++)
                {
                    var font = fonts[c];
                    var color = colors[c];
                    var backColor = backColors[c];

                    if (font.Bold != bold)
                    {
                        printerLine += font.Bold ? "\\B1" : "\\B0";
                        bold = font.Bold;
                    }

                    if ((font.Underline ? 1 : 0) != up)
                    {
                        printerLine += font.Underline ? "\\U1" : "\\U0";
                        up = font.Underline ? 1 : 0;
                    }

                    // Reverse is recognised only for exactly white text on a black background, and
                    // gray is the only text color mapped to the \* code.
                    bool rev = backColor == Color.Black && color == Color.White;
                    if (rev != reversed)
                    {
                        printerLine += rev ? "\\R1" : "\\R0";
                        reversed = rev;
                    }

                    bool subb = color == Color.Gray;
                    if (subb != sub)
                    {
                        printerLine += subb ? "\\*1" : "\\*0";
                        sub = subb;
                    }

                    // The size code is the font size divided by ten, rounded and held to 1..8. For
                    // example, 8.25 pt gives 1, so no code is needed, while 16 pt gives \M2. Width
                    // and height are equal here, so the code is \M followed by one digit.
                    int nn = Clamp((int)Math.Round(font.Size / 10f), 1, 8);
                    int mm = nn;
                    if (nn != n | mm != m)
                    {
                        printerLine += nn == mm ? "\\M" + nn : "\\M" + nn + mm;
                        n = nn; m = mm;
                    }

                    // The letter runs LF and NUL are written with an apostrophe inside them. All
                    // their letters are consumed here, and c moves past the extra ones so it stays
                    // in step with charIndex.
                    if(row[charIndex] == 'L' && charIndex+1 < row.Length && row[charIndex+1] == 'F')
                    {
                        printerLine += "L\'F";
                        charIndex += 1;
                        c += 1;
                    }
                    else if (row[charIndex] == 'N' && charIndex + 2 < row.Length && row[charIndex + 1] == 'U' && row[charIndex + 2] == 'L')
                    {
                        printerLine += "NU\'L";
                        charIndex += 2;
                        c += 2;
                    }
                    else if (row[charIndex] == '─')
                    {
                        // Box-drawing horizontal line characters become plain hyphens.
                        printerLine += "-";
                    }
                    else
                    {
                        // Spaces are written as tildes.
                        printerLine += row[charIndex] == ' ' ? "~" : row[charIndex].ToString();
                    }

                    c++;
                }

                // Only an empty left-aligned row produces nothing, and it becomes a single tilde.
                if (printerLine.Length == 0)
                    printerLine += "~";

                // Each style still on at the row's end is switched off, so the next row starts
                // from the plain state assumed above.
                if (bold)
                    printerLine += "\\B0";

                if (up > 0)
                    printerLine += "\\U0";

                if (reversed)
                    printerLine += "\\R0";

                if (sub)
                    printerLine += "\\*0";

                if (n != 1 || m != 1)
                    printerLine += "\\M1";

                result.Add(printerLine);
                // Skips the line-break entry that follows each row in the per-character lists.
                c++;
            }


            return result;
        }

        /// <summary>
        /// Bounds are inclusive: values below min return min and values above max return max, with
        /// min tested first.
        /// </summary>
        public static int Clamp(int value, int min, int max)
        {
            if (value < min)
                return min;
            if (value > max)
                return max;

            return value;
        }
        /// <summary>
        /// Same as the int form, for doubles; a NaN value fails both comparisons and is returned as
        /// it is.
        /// </summary>
        public static double Clamp(double value, double min, double max)
        {
            if (value < min)
                return min;
            if (value > max)
                return max;

            return value;
        }

        /// <summary>
        /// Invoke blocks until the UI thread has appended the line, so lines sent from a worker
        /// thread arrive in call order.
        /// </summary>
        public void Line(string linia)
        {
            if (output.InvokeRequired)
            {
                output.Invoke(new MethodInvoker(() => { output.AppendText(linia + Environment.NewLine); }));
                return;
            }

            output.AppendText(linia + Environment.NewLine);
        }
        public void Line(string linia, bool bold)
        {
            if (output.InvokeRequired)
            {
                output.Invoke(new MethodInvoker(() => { ThreadUnsafe_LineBold(linia, bold); }));
                return;
            }
            ThreadUnsafe_LineBold(linia, bold);
        }
        /// <summary>
        /// Setting SelectionFont before AppendText makes the appended text take that font, and it
        /// is set back to regular afterwards. This method has no Invoke check of its own; the Line
        /// wrapper provides it.
        /// </summary>
        public void ThreadUnsafe_LineBold(string linia, bool bold)
        {
            if (bold)
            {
                output.SelectionFont = new Font(output.Font, FontStyle.Bold);
                output.AppendText(linia + Environment.NewLine);
                output.SelectionFont = new Font(output.Font, FontStyle.Regular);
            }
            else
            {
                output.AppendText(linia + Environment.NewLine);
            }
        }
        public void Line(string linia, bool bold, float fontSize)
        {
            if (output.InvokeRequired)
            {
                output.Invoke(new MethodInvoker(() => { ThreadUnsafe_LineBoldFont(linia, bold, fontSize); }));
                return;
            }
            ThreadUnsafe_LineBoldFont(linia, bold, fontSize);
        }
        /// <summary>
        /// fontSize is used only when bold is set; the plain branch appends in whatever selection
        /// font is current. After a bold line, the selection font goes back to the box font's
        /// family and size, in regular style.
        /// </summary>
        public void ThreadUnsafe_LineBoldFont(string linia, bool bold, float fontSize)
        {
            if (bold)
            {
                var outFont = output.Font;
                var sizedFont = new Font(outFont.FontFamily, fontSize);
                output.SelectionFont = new Font(sizedFont, FontStyle.Bold);
                output.AppendText(linia + Environment.NewLine);
                output.SelectionFont = new Font(outFont, FontStyle.Regular);
            }
            else
            {
                output.AppendText(linia + Environment.NewLine);
            }
        }
        public void Line(string lewo, string prawo, bool boldLewo, bool boldPrawo)
        {
            if (output.InvokeRequired)
            {
                output.Invoke(new MethodInvoker(() => { ThreadUnsafe_LineLewoPrawoBoldBold(lewo, prawo, boldLewo, boldPrawo); }));
                return;
            }
            ThreadUnsafe_LineLewoPrawoBoldBold(lewo, prawo, boldLewo, boldPrawo);
        }

        /// <summary>
        /// prawo is right-aligned to the full width, then loses as many leading characters as lewo
        /// has, so lewo plus the remainder fills the width exactly. A lewo longer than the padded
        /// prawo makes Remove throw.
        /// </summary>
        public void ThreadUnsafe_LineLewoPrawoBoldBold(string lewo, string prawo, bool boldLewo, bool boldPrawo)
        {
            prawo = DoPrawa(prawo);
            prawo = prawo.Remove(0, lewo.Length);
            if (boldLewo)
            {
                output.SelectionFont = new Font(output.Font, FontStyle.Bold);
                output.AppendText(lewo);
                output.SelectionFont = new Font(output.Font, FontStyle.Regular);
            }
            else
            {
                output.AppendText(lewo);
            }
            if (boldPrawo)
            {
                output.SelectionFont = new Font(output.Font, FontStyle.Bold);
                output.AppendText(prawo);
                output.SelectionFont = new Font(output.Font, FontStyle.Regular);
            }
            else
            {
                output.AppendText(prawo);
            }

            output.AppendText(Environment.NewLine);
        }

        /// <summary>
        /// Splits text into chunks of maxLineLength characters by grouping on index /
        /// maxLineLength, e.g. 10 characters at 4 give chunks of 4, 4 and 2. Empty text writes
        /// nothing, and a length of zero throws DivideByZeroException.
        /// </summary>
        public void MultiLine(string text, int maxLineLength)
        {
            List<string> lines = text.Select((c, i) => new { Char = c, Index = i })
                         .GroupBy(o => o.Index / maxLineLength)
                         .Select(g => new string(g.Select(o => o.Char).ToArray()))
                         .ToList();
            foreach (string line in lines)
                Line(line);
        }
        /// <summary>
        /// Same splitting as above; with doPrawa set, each chunk is right-aligned to the width.
        /// </summary>
        public void MultiLine(string text, int maxLineLength, bool doPrawa)
        {
            List<string> lines = text.Select((c, i) => new { Char = c, Index = i })
                         .GroupBy(o => o.Index / maxLineLength)
                         .Select(g => new string(g.Select(o => o.Char).ToArray()))
                         .ToList();
            foreach (string line in lines)
            {
                if (doPrawa)
                    Line(DoPrawa(line));
                else
                    Line(line);
            }
        }

        /// <summary>
        /// The first chunk shares a line with doLewa through LewoPrawo, so it drops to its own
        /// right-aligned line when the two don't fit. Later chunks are right-aligned alone.
        /// </summary>
        public void MultiLine(string doLewa, string text, int maxLineLength)
        {
            List<string> lines = text.Select((c, i) => new { Char = c, Index = i })
                                     .GroupBy(o => o.Index / maxLineLength)
                                     .Select(g => new string(g.Select(o => o.Char).ToArray()))
                                     .ToList();
            for(int i=0; i<lines.Count; i++)
            {
                if (i == 0)
                    Line(LewoPrawo(doLewa, lines[i]));
                else
                    Line(DoPrawa(lines[i]));
            }
        }
        /// <summary>
        /// With red set, the selection color is made dark red before each line is written, so the
        /// appended text takes that color. Nothing here sets it back to black.
        /// </summary>
        public void MultiLine(string doLewa, string text, int maxLineLength, bool red)
        {
            List<string> lines = text.Select((c, i) => new { Char = c, Index = i })
                                     .GroupBy(o => o.Index / maxLineLength)
                                     .Select(g => new string(g.Select(o => o.Char).ToArray()))
                                     .ToList();
            for (int i = 0; i < lines.Count; i++)
            {
                if (i == 0)
                {
                    if (red)
                        SetColorRed();
                    Line(LewoPrawo(doLewa, lines[i]));
                }
                else
                {
                    if (red)
                        SetColorRed();
                    Line(DoPrawa(lines[i]));
                }
            }
        }
        /// <summary>
        /// Writes one line made of spacerChar repeated to the full width.
        /// </summary>
        public void BreakLine(char spacerChar)
        {
            string spacer = "";
            for (int i = 0; i < _maxDlLn; i++)
                spacer = spacer + spacerChar;
            Line(spacer);
        }
        /// <summary>
        /// Writes linesToSkip empty lines; zero or a negative count writes none.
        /// </summary>
        public void SkipLines(int linesToSkip)
        {
            for (int i = 0; i < linesToSkip; i++)
                Line("");
        }
        public void Clear()
        {
            if (output.InvokeRequired)
            {
                output.Invoke(new MethodInvoker(() => { output.Clear(); }));
                return;
            }

            output.Clear();
        }
        /// <summary>
        /// Invoke runs synchronously, so result is set on the UI thread before it is returned.
        /// </summary>
        public string GetFullString()
        {
            string result = string.Empty;

            if (output.InvokeRequired)
            {
                output.Invoke(new MethodInvoker(() => { result = output.Text; }));
            }
            else
            {
                result = output.Text;
            }

            return result;
        }
        /// <summary>
        /// Writes a dashed rule and a centered notice only when failed is true; otherwise nothing
        /// is written.
        /// </summary>
        public void DocVerFlag(bool failed)
        {
            if (failed)
            {
                BreakLine('-');
                Line(DoSrodka("DOKUMENT NIEZWERYFIKOWANY"));
            }
        }
        public void SetText(string text)
        {
            if (output.InvokeRequired)
            {
                output.Invoke(new MethodInvoker(() => { output.Text = text; }));
                return;
            }

            output.Text = text;
        }
        /// <summary>
        /// Changes only the selection color, which applies to text appended after it.
        /// </summary>
        public void SetColorRed()
        {
            if (output.InvokeRequired)
            {
                output.Invoke(new MethodInvoker(() => { output.SelectionColor = Color.DarkRed; }));
                return;
            }

            output.SelectionColor = Color.DarkRed;
        }
        public void SetColorBlack()
        {
            if (output.InvokeRequired)
            {
                output.Invoke(new MethodInvoker(() => { output.SelectionColor = Color.Black; }));
                return;
            }

            output.SelectionColor = Color.Black;
        }
        /// <summary>
        /// Called by the parameterless constructor; a box passed to the other constructor keeps its
        /// own font.
        /// </summary>
        public void SetOutputDefaults()
        {
            output.Font = new Font("Consolas", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        }

        /// <summary>
        /// Returns the same box instance that every method here works on, so changes made through
        /// it are seen by all of them.
        /// </summary>
        public RichTextBox GetOutput()
        {
            return output;
        }
        public Font GetFont()
        {
            return output.Font;
        }
        /// <summary>
        /// Reads Lines without Invoke, unlike the writing methods, so it runs on the caller's
        /// thread.
        /// </summary>
        public int GetLineCount()
        {
            return output.Lines.Length;
        }
        /// <summary>
        /// Zero-pads each field and uses the 24-hour Hour value. The default order is year, month,
        /// day; invert puts the day first and the year last. The time part always uses a colon,
        /// whatever spacerChar is.
        /// </summary>
        public string DataIGodzina(DateTime data, char spacerChar, bool invert = false)
        {
            if (invert)
                return data.Day.ToString("D2") + spacerChar + data.Month.ToString("D2") + spacerChar + data.Year.ToString("D4") + " " + data.Hour.ToString("D2") + ":" + data.Minute.ToString("D2");
            else
                return data.Year.ToString("D4") + spacerChar + data.Month.ToString("D2") + spacerChar + data.Day.ToString("D2") + " " + data.Hour.ToString("D2") + ":" + data.Minute.ToString("D2");
        }
        /// <summary>
        /// Defaults the separator to a hyphen, giving year-month-day, then hours:minutes.
        /// </summary>
        public string DataIGodzina(DateTime data)
        {
            return DataIGodzina(data, '-');
        }
        public string Data(DateTime data, char spacerChar)
        {
            return data.Year.ToString("D4") + spacerChar + data.Month.ToString("D2") + spacerChar + data.Day.ToString("D2");
        }
        public string Godzina(DateTime data, char spacerChar)
        {
            return data.Hour.ToString("D2") + spacerChar + data.Minute.ToString("D2");
        }
        public string Godzina(DateTime data)
        {
            return Godzina(data, ':');
        }
        public string Data(DateTime data)
        {
            return Data(data, '-');
        }
        /// <summary>
        /// ToLocalTime treats an Unspecified value as UTC and leaves a Local value unchanged before
        /// formatting.
        /// </summary>
        public string DataIGodzinaLocal(DateTime data, bool invert = false)
        {
            return DataIGodzina(data.ToLocalTime(), '-', invert);
        }

        /// <summary>
        /// Splits the line at closing tags and keeps the last text seen for each of left, center
        /// and right, plus the last unaligned text. Unaligned text is written, wrapped at the
        /// width, only when no aligned text exists.
        /// </summary>
        public void HtmlLine(string line)
        {
            if (string.IsNullOrWhiteSpace(line))
                return;

            var partsToAligment = splitByHtml(line);

            string left = string.Empty;
            string center = string.Empty;
            string right = string.Empty;
            string widthAutoAlign = string.Empty;

            foreach (string part in partsToAligment)
            {
                var aligment = TextAndAligment(part, out string text);
                switch (aligment)
                {
                    case HtmlAlign.Left: left = text; break;
                    case HtmlAlign.Center: center = text; break;
                    case HtmlAlign.Right: right = text; break;
                    default: widthAutoAlign = text; break;
                }
            }

            if (string.IsNullOrWhiteSpace(left + center + right))
            {
                if (!string.IsNullOrWhiteSpace(widthAutoAlign))
                    MultiLine(widthAutoAlign, _maxDlLn);
                return;
            }

            // When the three parts fit, the free space is split between the two gaps, with any odd
            // space going to the left gap. For example, width 64 with parts of 4, 6 and 5
            // characters leaves 49: 25 spaces, then 24. Otherwise each non-blank part gets its own
            // wrapped lines, and the right part is right-aligned.
            if ((left + center + right).Length < _maxDlLn)
            {
                int odleglosc = _maxDlLn - left.Length - center.Length - right.Length;
                int extra = odleglosc % 2;
                Line(left + new string(' ', (odleglosc / 2) + extra) + center + new string(' ', odleglosc / 2) + right);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(left))
                    MultiLine(left, _maxDlLn);
                if (!string.IsNullOrWhiteSpace(center))
                    MultiLine(center, _maxDlLn);
                if (!string.IsNullOrWhiteSpace(right))
                    MultiLine(right, _maxDlLn, true);
            }
        }

        /// <summary>
        /// Cuts the line into pieces that each end just after a closing tag, plus any trailing
        /// text. For example, "&lt;p&gt;A&lt;/p&gt;&lt;p&gt;B&lt;/p&gt;x" gives
        /// "&lt;p&gt;A&lt;/p&gt;", "&lt;p&gt;B&lt;/p&gt;" and "x"; a line with no closing tag is
        /// one piece.
        /// </summary>
        private List<string> splitByHtml(string line)
        {
            List<string> result = new List<string>();

            int lastIndex = 0;
            int nextIndex = 0;
            while (nextIndex < line.Length)
            {
                nextIndex = getIndexOfHtmlEnd(line, lastIndex);

                if (nextIndex == -1)
                    break;

                result.Add(line.Substring(lastIndex, nextIndex-lastIndex));
                lastIndex = nextIndex;
            }

            // A break on -1 leaves nextIndex below the length, so the rest from lastIndex is kept.
            // When the last piece ends exactly at the line's end, nothing more is added.
            if (nextIndex < line.Length )
            {
                result.Add(line.Substring(lastIndex));
            }

            return result;
        }
        /// <summary>
        /// Returns the index just past the '&gt;' of the first closing tag at or after startIndex,
        /// stepping past other '&lt;' characters by recursion. Returns -1 when there is no closing
        /// tag or its '&gt;' is missing.
        /// </summary>
        private int getIndexOfHtmlEnd(string line, int startIndex = 0)
        {
            int index = line.IndexOf('<', startIndex);
            if (index == -1)
                return index;

            if (line.Length > index+1 && line[index + 1] == '/')
            {
                index = line.IndexOf('>', index);
                if (index == -1)
                    return index;

                return index + 1;
            }

            return getIndexOfHtmlEnd(line, index + 1);
        }
        /// <summary>
        /// text starts as the whole segment, so untagged or malformed segments keep their raw text.
        /// A tagged segment gets the trimmed text between its first '&gt;' and the next "&lt;/",
        /// even when no alignment is found.
        /// </summary>
        private HtmlAlign TextAndAligment(string html, out string text)
        {
            text = html;
            if (string.IsNullOrWhiteSpace(html))
                return HtmlAlign.Unknown;

            if(html[0] != '<')
                return HtmlAlign.Unknown;

            int tIndex = html.IndexOf('>');
            if(tIndex == -1)
                return HtmlAlign.Unknown;

            tIndex += 1;

            int endTextIndex = html.IndexOf("</", tIndex);

            text = (endTextIndex != -1 ? 
                html.Substring(tIndex, endTextIndex-tIndex) :
                html.Substring(tIndex))
                .Trim();

            // Only the part between "text-align" and the end of the opening tag is checked,
            // lower-cased, for left, then center, then right; the first match wins.
            int alignIndex = html.IndexOf("text-align", 0, tIndex);
            if (alignIndex != -1)
            {
                alignIndex += "text-align".Length;
                string algn = html.Substring(alignIndex, tIndex - alignIndex).ToLower();

                if (algn.Contains("left"))
                    return HtmlAlign.Left;
                if (algn.Contains("center"))
                    return HtmlAlign.Center;
                if (algn.Contains("right"))
                    return HtmlAlign.Right;
            }

            return HtmlAlign.Unknown;
        }

        /// <summary>
        /// Unknown covers segments with no tag, no text-align, or a value other than left, center
        /// or right.
        /// </summary>
        private enum HtmlAlign
        {
            Unknown,
            Left,
            Center,
            Right
        }
    }
}
