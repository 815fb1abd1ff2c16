/*
 * Draws pictures described in text onto the console. Painter drops comment lines starting with
 * "rem " and passes every other line of a string, file, array or list to a single ImageReader.
 * That reader keeps state from line to line: a table from characters to console colors, base and
 * per-row colors, and a width and height used for centering. Each line is either a directive (set,
 * unset, width, hight, backgroundcolor, foregroundcolor, write) that changes this state or writes
 * text, or a row to draw. In a row, mapped characters become colored blocks and <...> tags change
 * colors or insert text. Rows are drawn with whatever state the earlier lines set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace ConsolePaint
{
    public class Painter
    {
        public static void Paint(string PaintMap)
        {
            ImageReader Reader = new ImageReader();
            using (StringReader SReander = new StringReader(PaintMap))
            {
                try
                {
                    // The loop has no exit test. At the end of the text ReadLine returns null,
                    // s.ToLower() throws, and the catch below ends drawing; an exception raised
                    // while drawing a line also stops it there.
                    while (true)
                    {
                        string s = SReander.ReadLine();
                        // Because the line is trimmed before testing for "rem ", a comment needs
                        // something after the keyword; a bare "rem" line is drawn as a row. Empty
                        // lines are not skipped, so each one prints a blank row.
                        if (s.ToLower().Trim().StartsWith("rem "))
                        {
                            continue;
                        }
                        Reader.ReadLine(s);
                    }
                }
                catch
                {
                    Reader = null;
                }
            }
        }

        public static void Paint(FileStream File)
        {
            ImageReader Reader = new ImageReader();
            using (StreamReader SReander = new StreamReader(File))
            {
                // The null check handles an empty stream, since the do loop runs its body once
                // before EndOfStream is tested.
                do
                {

                    string s = SReander.ReadLine();
                    if (s == null)
                    {
                        break;
                    }
                    // Removes carriage returns at either end so they are not drawn as characters.
                    // Blank lines are skipped here, unlike in the other overloads.
                    s = s.Trim('\r');
                    if (s.ToLower().Trim().StartsWith("rem ") || s == string.Empty)
                    {
                        continue;
                    }
                    Reader.ReadLine(s);
                } while (!SReander.EndOfStream);
            }
        }

        /// <summary>
        /// Empty elements are drawn as blank rows; a null element throws on ToLower.
        /// </summary>
        public static void Paint(string[] Lines)
        {
            ImageReader Reader = new ImageReader();
            foreach (string s in Lines)
            {
                if (s.ToLower().Trim().StartsWith("rem "))
                {
                    continue;
                }
                Reader.ReadLine(s);
            }
        }

        public static void Paint(List<string> Lines)
        {
            ImageReader Reader = new ImageReader();
            foreach (string s in Lines)
            {
                if (s.ToLower().Trim().StartsWith("rem "))
                {
                    continue;
                }
                Reader.ReadLine(s);
            }
        }
    }

    public class ImageReader
    {
        /// <summary>
        /// Names are in ConsoleColor order, so a name's index in ColorNames is its enum value:
        /// "red" is index 12, ConsoleColor.Red.
        /// </summary>
        string[] Colors = { "black", "darkblue", "darkgreen", "darkcyan", "darkred", "darkmagenta", "darkyellow", "gray", "darkgray", "blue", "green", "cyan", "red", "magenta", "yellow", "white" };
        List<string> ColorNames = new List<string>();
        /// <summary>
        /// Base colors, taken from the console when the reader is created; every drawn row ends by
        /// resetting to them.
        /// </summary>
        ConsoleColor BackgroundColor = Console.BackgroundColor;
        ConsoleColor ForegroundColor = Console.ForegroundColor;
        /// <summary>
        /// Colors for the row being drawn. Tags in a row change only these, and they fall back to
        /// the base colors after the row.
        /// </summary>
        ConsoleColor LineBackgroundColor = Console.BackgroundColor;
        ConsoleColor LineForegroundColor = Console.ForegroundColor;
        /// <summary>
        /// Parallel lists: the character at an index in CharsList is drawn with the ConsoleColor
        /// value at the same index in CharsColor, so every add and remove changes both.
        /// </summary>
        List<Char> CharsList = new List<Char>();
        List<Int32> CharsColor = new List<int>();

        /// <summary>
        /// Picture width in columns, used only to center each drawn row.
        /// </summary>
        public int Width = 0;
        public int Hight = 0;

        public ImageReader()
        {
            ColorNames.AddRange(this.Colors);
            Colors = null;

        }

        /// <summary>
        /// '&lt;' and '&gt;' are refused because they delimit tags in rows. A character that is
        /// already mapped gets its color replaced rather than a second entry.
        /// </summary>
        public void Set(Char Character, ConsoleColor Color)
        {
            if (Character != '<' && Character != '>')
            {
                if (this.CharsList.Contains(Character))
                    this.CharsColor[this.CharsList.IndexOf(Character)] = (int)Color;
                else
                {
                    this.CharsList.Add(Character);
                    this.CharsColor.Add((int)Color);
                }
            }
        }

        /// <summary>
        /// The index is looked up before CharsList changes, so both lists lose the same position.
        /// </summary>
        public void UnSet(Char Character)
        {
            if (this.CharsList.Contains(Character))
            {
                this.CharsColor.RemoveAt(this.CharsList.IndexOf(Character));
                this.CharsList.Remove(Character);
            }
        }

        /// <summary>
        /// Unlike the backgroundcolor directive, this changes the colors without clearing the
        /// console.
        /// </summary>
        public void SetBackgroundColor(ConsoleColor Color)
        {
            Console.BackgroundColor = Color;
            LineBackgroundColor = BackgroundColor = Color;
        }

        public void SetForegroundColor(ConsoleColor Color)
        {
            Console.ForegroundColor = Color;
            LineForegroundColor = ForegroundColor = Color;
        }

        /// <summary>
        /// Directive prefixes are matched case-insensitively but without trimming, so a line with
        /// leading spaces, or one matching no prefix, is drawn as a row.
        /// </summary>
        public void ReadLine(string Line)
        {
            // In "set #12", Line[4] is '#' and Substring(5) is "12", which maps '#' to
            // ConsoleColor 12 (Red). The length check ensures a color follows the character.
            if (Line.ToLower().StartsWith("set ") && Line.Length > 5)
            {
                if (Line[4] != '<' && Line[4] != '>')
                {
                    int i = 0;
                    if (!CharsList.Contains(Line[4]))
                    {
                        // A number must be 1 to 15, while a name is looked up in ColorNames, which
                        // also accepts "black" at index 0. An unknown color leaves the character
                        // unmapped.
                        if (int.TryParse(Line.Substring(5), out i))
                        {
                            if (0 < i && i < 16)
                            {
                                this.CharsList.Add(Line[4]);
                                this.CharsColor.Add(i);
                            }
                        }
                        else if (this.ColorNames.Contains(Line.Substring(5).ToLower().Trim()))
                        {
                            this.CharsList.Add(Line[4]);
                            this.CharsColor.Add(this.ColorNames.IndexOf(Line.Substring(5).ToLower().Trim()));
                        }
                    }
                    else
                    {
                        // For a character that is already mapped, an invalid color keeps the old
                        // one.
                        if (int.TryParse(Line.Substring(5), out i))
                        {
                            if (0 < i && i < 16)
                                this.CharsColor[this.CharsList.IndexOf(Line[4])] = i;
                        }
                        else if (this.ColorNames.Contains(Line.Substring(5).ToLower().Trim()))
                            this.CharsColor[this.CharsList.IndexOf(Line[4])] = this.ColorNames.IndexOf(Line.Substring(5).ToLower().Trim());
                    }
                }
            }
            else if (Line.ToLower().StartsWith("unset "))
            {
                // Line[6] is the character after "unset "; once removed, it is drawn later as
                // itself.
                if (Line.Length > 6 && this.CharsList.Contains(Line[6]))
                {
                    this.CharsColor.RemoveAt(this.CharsList.IndexOf(Line[6]));
                    this.CharsList.Remove(Line[6]);
                }
            }
            else if (Line.ToLower().StartsWith("width "))
            {
                // Substring(5) starts at the space after "width", which int.TryParse skips. A
                // value that fails to parse sets Width to 0.
                int.TryParse(Line.Substring(5), out this.Width);
            }
            else if (Line.ToLower().StartsWith("hight "))
            {
                // Puts the top of a Hight-row picture at the vertical center: a 25-row window and
                // "hight 10" give (25-10-1)/2 = 7. A bad value sets Hight to 0 and leaves the
                // cursor where it is.
                if (int.TryParse(Line.Substring(5), out this.Hight))
                    Console.CursorTop = (Console.WindowHeight - this.Hight - 1) / 2;
            }
            else if (Line.ToLower().StartsWith("backgroundcolor "))
            {
                // Console.Clear repaints the window in the new color and moves the cursor to the
                // top. The row is saved and restored to keep the offset set by hight.
                int CursorTopBackup = Console.CursorTop;
                int i = 0;
                if (int.TryParse(Line.Substring(16), out i))
                {
                    if (0 < i && i < 16)
                    {
                        this.LineBackgroundColor = this.BackgroundColor = Console.BackgroundColor = (ConsoleColor)i;
                        Console.Clear();
                    }
                }
                else if (this.ColorNames.Contains(Line.Substring(16).ToLower().Trim()))
                {
                    this.LineBackgroundColor = this.BackgroundColor = Console.BackgroundColor = (ConsoleColor)this.ColorNames.IndexOf(Line.Substring(16).ToLower().Trim());
                    Console.Clear();
                }
                Console.CursorTop = CursorTopBackup;
            }
            else if (Line.ToLower().StartsWith("foregroundcolor "))
            {
                // The same steps as the background directive, applied to the text color.
                int CursorTopBackup = Console.CursorTop;
                int i = 0;
                if (int.TryParse(Line.Substring(16), out i))
                {
                    if (0 < i && i < 16)
                    {
                        this.LineForegroundColor = this.ForegroundColor = Console.ForegroundColor = (ConsoleColor)i;
                        Console.Clear();
                    }
                }
                else if (this.ColorNames.Contains(Line.Substring(16).ToLower().Trim()))
                {
                    this.LineForegroundColor = this.ForegroundColor = Console.ForegroundColor = (ConsoleColor)this.ColorNames.IndexOf(Line.Substring(16).ToLower().Trim());
                    Console.Clear();
                }
                Console.CursorTop = CursorTopBackup;
            }
            else if (Line.ToLower().StartsWith("write "))
            {
                // Writes the text in the current console colors without centering, then ends the
                // line.
                Console.WriteLine(Line.Substring(6));
            }
            else
            {
                // Any other line is a row, started at the column that centers Width characters: an
                // 80-column window and width 20 give (80-20-1)/2 = 29.
                Console.CursorLeft = (Console.WindowWidth - Width - 1) / 2;
                for (int i = 0; i < Line.Length; i++)
                {
                    Char Ch = Line[i];
                    if (Ch == '<')
                    {
                        // Start is the first character inside the tag. After the search, i rests
                        // on the closing '>' or at the end of the line, so the for loop resumes
                        // after the tag.
                        int Start = i + 1;
                        do
                        {
                            // Looks for the '>' that closes the tag, passing over any '>' written
                            // as '>' between single quotes, so tag text can hold that character.
                            // A tag with no closing '>' runs to the end of the line.
                            i = Line.IndexOf('>', i + 1);
                            if (i < 0)
                                i = Line.Length;
                        } while (i < Line.Length - 1 && Line[i - 1] == '\'' && Line[i + 1] == '\'');
                        // Trace: in "<text a'>'b>" the '>' at index 8 is skipped as quoted, the
                        // search stops at 11, Control is "text a'>'b", and the replace turns it
                        // into "text a>b".
                        string Control = Line.Substring(Start, i - Start);
                        Control = Control.Replace("'>'", ">");
                        // Color tags are lowercased and trimmed, so Substring(16) is the value
                        // after "backgroundcolor=". The same rules apply, numbers 1 to 15 or a
                        // name, and an invalid value is ignored.
                        if (Control.ToLower().Trim().StartsWith("backgroundcolor="))
                        {
                            Control = Control.ToLower().Trim();
                            int C = 0;
                            if (int.TryParse(Control.Substring(16), out C))
                            {
                                if (0 < C && C < 16)
                                {
                                    this.LineBackgroundColor = (ConsoleColor)C;
                                }
                            }
                            else if (this.ColorNames.Contains(Control.Substring(16)))
                            {
                                this.LineBackgroundColor = (ConsoleColor)this.ColorNames.IndexOf(Control.Substring(16));
                            }
                        }
                        else if (Control.ToLower().Trim().StartsWith("foregroundcolor="))
                        {
                            Control = Control.ToLower().Trim();
                            int C = 0;
                            if (int.TryParse(Control.Substring(16), out C))
                            {
                                if (0 < C && C < 16)
                                {
                                    this.LineForegroundColor = (ConsoleColor)C;
                                }
                            }
                            else if (this.ColorNames.Contains(Control.Substring(16)))
                            {
                                this.LineForegroundColor = (ConsoleColor)this.ColorNames.IndexOf(Control.Substring(16));
                            }
                        }
                        else if (Control.ToLower().Trim().StartsWith("text "))
                        {
                            // Writes everything after "text " literally in the row colors, so it
                            // can include mapped characters without drawing blocks. A tag of any
                            // other kind draws nothing.
                            Console.BackgroundColor = LineBackgroundColor;
                            Console.ForegroundColor = LineForegroundColor;
                            Console.Write(Control.Substring(5));
                        }
                    }
                    else if (this.CharsList.Contains(Ch))
                    {
                        // A mapped character prints a space on its mapped background, giving one
                        // colored block per character.
                        Console.BackgroundColor = (ConsoleColor)this.CharsColor[this.CharsList.IndexOf(Ch)];
                        Console.Write(' ');
                    }
                    else
                    {
                        // Unmapped characters, spaces included, print as themselves in the row
                        // colors.
                        Console.BackgroundColor = LineBackgroundColor;
                        Console.ForegroundColor = LineForegroundColor;
                        Console.Write(Ch);
                    }
                }
                // Resetting before the newline limits tag colors to this row and writes the
                // newline in the base colors.
                LineBackgroundColor = Console.BackgroundColor = BackgroundColor;
                LineForegroundColor = Console.ForegroundColor = ForegroundColor;
                Console.WriteLine();
            }
        }
    }
}
