using System.IO;
using ConsolePaint;

namespace Example
{
    class Program
    {
        /// <summary>
        /// Paints the script file named by the first argument.
        /// </summary>
        static void Main(string[] args)
        {
            Painter.Paint(File.OpenRead(args[0]));
        }
    }
}
