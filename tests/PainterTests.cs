/*
 * Checks the Painter.Paint overloads for a stream, a single string and a list of lines, along with
 * the set, unset and write commands and the tags inside picture lines. Every expected string is
 * built from the "\n" that ColorWriter uses, so the output can be compared whole.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace ConsolePaint.Tests
{
    public class PainterTests : ConsoleTest
    {
        [Fact]
        public void PaintFileStreamSkipsRemAndEmptyLines()
        {
            string Path = System.IO.Path.GetTempFileName();
            File.WriteAllText(Path, "REM a house\r\nab\r\n\r\n  Rem b\r\ncd\r\n");
            Painter.Paint(File.OpenRead(Path));
            File.Delete(Path);
            // "REM" lines are skipped whatever their case or leading spaces, and the stream's
            // empty lines print nothing.
            Assert.Equal("ab\ncd\n", this.Out.Text);
        }

        [Fact]
        public void PaintStringDrawsToTheEndAndStopsQuietlyAtAFailingLine()
        {
            Painter.Paint("ab\ncd");
            // The oversized height fails, so this call prints nothing, not even "ef", and Paint
            // must not throw.
            Painter.Paint("hight 1000\nef");
            Assert.Equal("ab\ncd\n", this.Out.Text);
        }

        [Fact]
        public void PaintLinesSkipsRemAndDrawsEmptyLinesAsBlankRows()
        {
            string[] Lines = { "ab", "rem x", "", "cd" };
            Painter.Paint(Lines);
            Painter.Paint(new List<string>(Lines));
            Assert.Equal("ab\n\ncd\nab\n\ncd\n", this.Out.Text);
        }

        [Fact]
        public void SetAndUnsetMapCharactersToColours()
        {
            // Numbers 0 and 16, the name "pink", the characters '<' and '>' and an empty unset are
            // all ignored, so 'c', 'd', 'e' and '>' print plainly.
            Painter.Paint(new[] { "set a red", "set b 9", "set c 0", "set d 16", "set e pink", "set < red", "set > red", "abcde>", "set a green", "unset b", "unset ", "ab" });
            // A mapped character is drawn as a space in its colour, the others as they are.
            Assert.Equal("  cde>\n b\n", this.Out.Text);
            Assert.Equal((ConsoleColor.Red, this.Fore), this.Out.ColorsAt(0));
            Assert.Equal((ConsoleColor.Blue, this.Fore), this.Out.ColorsAt(1));
            for (int i = 2; i < 6; i++)
                Assert.Equal((this.Back, this.Fore), this.Out.ColorsAt(i));
            // Index 7 is the first character of the second row, since "  cde>\n" takes indices 0
            // to 6.
            Assert.Equal((ConsoleColor.Green, this.Fore), this.Out.ColorsAt(7));
            Assert.Equal((this.Back, this.Fore), this.Out.ColorsAt(8));
        }

        [Fact]
        public void WriteAndTextTagPrintTextAndColourTagsLastOneLine()
        {
            // "write" prints the rest of its line as is, tags included. Inside a text tag, a
            // quoted '>' stays part of the text.
            Painter.Paint(new[] { "write  a <b>", "x<text a'>'b>", "p<backgroundcolor=red>q<foregroundcolor=2>r", "s", "<text 'c'>", "<text d" });
            // A tag with no closing '>' runs to the end of its line.
            Assert.Equal(" a <b>\nxa>b\npqr\ns\n'c'\nd\n", this.Out.Text);
            string Text = this.Out.Text;
            Assert.Equal((this.Back, this.Fore), this.Out.ColorsAt(Text.IndexOf('p')));
            Assert.Equal((ConsoleColor.Red, this.Fore), this.Out.ColorsAt(Text.IndexOf('q')));
            Assert.Equal((ConsoleColor.Red, ConsoleColor.DarkGreen), this.Out.ColorsAt(Text.IndexOf('r')));
            // Tag colours last only to the end of their line, so 's' on the next line is back in
            // the default colours.
            Assert.Equal((this.Back, this.Fore), this.Out.ColorsAt(Text.IndexOf('s')));
        }
    }
}
