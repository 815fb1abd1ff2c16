using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

// The console is global, so no two tests may use it at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConsolePaint.Tests
{
    /// <summary>
    /// Stands in for Console.Out and keeps each character written with the console colours at
    /// that moment; on Linux those colours are kept even when the output is redirected.
    /// </summary>
    public class ColorWriter : TextWriter
    {
        public string Text = string.Empty;
        List<(ConsoleColor Back, ConsoleColor Fore)> Colors = new List<(ConsoleColor, ConsoleColor)>();

        public ColorWriter()
        {
            this.NewLine = "\n";
        }

        public override Encoding Encoding => Encoding.UTF8;

        public override void Write(char Value)
        {
            this.Text += Value;
            this.Colors.Add((Console.BackgroundColor, Console.ForegroundColor));
        }

        public (ConsoleColor Back, ConsoleColor Fore) ColorsAt(int Index)
        {
            return this.Colors[Index];
        }
    }

    public abstract class ConsoleTest : IDisposable
    {
        readonly TextWriter Original = Console.Out;
        protected readonly ColorWriter Out = new ColorWriter();
        protected readonly ConsoleColor Back;
        protected readonly ConsoleColor Fore;

        protected ConsoleTest()
        {
            Console.ResetColor();
            this.Back = Console.BackgroundColor;
            this.Fore = Console.ForegroundColor;
            Console.SetOut(this.Out);
        }

        public void Dispose()
        {
            Console.SetOut(this.Original);
            Console.ResetColor();
        }
    }
}
