/*
 * Checks ImageReader, which takes a script one line at a time. "width" and "hight" lines set its
 * size, colour lines change the live console colours, and any other line is drawn at once. Set and
 * UnSet map characters to background colours. Each test runs under ConsoleTest, which routes
 * Console.Out into a ColorWriter that records the console colours of every written character, so
 * the assertions check both text and colour.
 */
using System;
using Xunit;

namespace ConsolePaint.Tests
{
    public class ImageReaderTests : ConsoleTest
    {
        [Fact]
        public void WidthAndHightSetTheSize()
        {
            ImageReader Reader = new ImageReader();
            Reader.ReadLine("width 12");
            Assert.Equal(12, Reader.Width);
            // A picture as high as the window starts on its top row, so the cursor stays in it
            // whatever the window (0 rows when no terminal is known).
            Reader.ReadLine("hight " + Console.WindowHeight);
            Assert.Equal(Console.WindowHeight, Reader.Hight);
            Reader.ReadLine("width x");
            // A value that is not a number sets the width to 0 rather than keeping the earlier 12.
            Assert.Equal(0, Reader.Width);
        }

        [Fact]
        public void WindowColourCommandsChangeTheConsoleColours()
        {
            ImageReader Reader = new ImageReader();
            Reader.ReadLine("backgroundcolor darkblue");
            Reader.ReadLine("foregroundcolor 14");
            Assert.Equal((ConsoleColor.DarkBlue, ConsoleColor.Yellow), (Console.BackgroundColor, Console.ForegroundColor));
            // The first picture line after the change draws its plain characters in the new colours.
            Reader.ReadLine("x");
            Assert.Equal((ConsoleColor.DarkBlue, ConsoleColor.Yellow), this.Out.ColorsAt(0));
            // Colour 0 and an unknown name such as "pink" are both ignored, so the colours stay
            // DarkBlue on Yellow.
            Reader.ReadLine("backgroundcolor 0");
            Reader.ReadLine("foregroundcolor 0");
            Reader.ReadLine("backgroundcolor pink");
            Reader.ReadLine("foregroundcolor pink");
            Assert.Equal((ConsoleColor.DarkBlue, ConsoleColor.Yellow), (Console.BackgroundColor, Console.ForegroundColor));
            // Numbers map to the ConsoleColor of that value (4 is DarkRed, 14 is Yellow), and
            // names match regardless of case.
            Reader.ReadLine("backgroundcolor 4");
            Reader.ReadLine("foregroundcolor White");
            Assert.Equal((ConsoleColor.DarkRed, ConsoleColor.White), (Console.BackgroundColor, Console.ForegroundColor));
            Reader.ReadLine("y");
            Assert.Equal((ConsoleColor.DarkRed, ConsoleColor.White), this.Out.ColorsAt(this.Out.Text.IndexOf('y')));
        }

        [Fact]
        public void SetUnSetAndWindowColourMethodsColourTheDrawing()
        {
            ImageReader Reader = new ImageReader();
            Reader.Set('a', ConsoleColor.Red);
            Reader.Set('b', ConsoleColor.Blue);
            Reader.Set('c', ConsoleColor.Green);
            Reader.UnSet('b');
            Reader.ReadLine("abc");
            // Mapped 'a' and 'c' become spaces, while 'b' prints as itself once unmapped; each
            // picture line ends with the writer's "\n".
            Assert.Equal(" b \n", this.Out.Text);
            // A mapping sets only the background, so the foreground stays at the reset default.
            Assert.Equal((ConsoleColor.Red, this.Fore), this.Out.ColorsAt(0));
            Assert.Equal((this.Back, this.Fore), this.Out.ColorsAt(1));
            Assert.Equal((ConsoleColor.Green, this.Fore), this.Out.ColorsAt(2));
            Reader.SetBackgroundColor(ConsoleColor.DarkBlue);
            Reader.SetForegroundColor(ConsoleColor.Yellow);
            Assert.Equal((ConsoleColor.DarkBlue, ConsoleColor.Yellow), (Console.BackgroundColor, Console.ForegroundColor));
            Reader.ReadLine("x");
            Assert.Equal((ConsoleColor.DarkBlue, ConsoleColor.Yellow), this.Out.ColorsAt(this.Out.Text.IndexOf('x')));
        }
    }
}
