// Stand-in for the phone itself: boots the app's launcher activity on the stand-in OS and runs the screen on standard input and output.
using System;
using Android.Screen;
using PelmeRex.Droid;

namespace Device
{
    /// <summary>
    /// Prints the page, then reads one command per line and prints the page after each, until quit
    /// or the end of the input. Errors of the app also go to standard error, with their stack.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var screen = Screen.Start(typeof(MainActivity).Assembly);
            Print(screen, screen.Render());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (Console.IsInputRedirected)
                    Console.WriteLine("> " + line);
                Print(screen, screen.Run(line));
                if (line.Trim().Equals("quit", StringComparison.OrdinalIgnoreCase))
                    break;
            }
        }

        private static void Print(Screen screen, string page)
        {
            foreach (var error in screen.Errors)
                Console.Error.WriteLine(error);
            Console.WriteLine(page);
            Console.WriteLine();
        }
    }
}
