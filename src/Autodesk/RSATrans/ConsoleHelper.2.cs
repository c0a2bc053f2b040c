using System;

namespace Autodesk.RSATrans
{
    internal static class ConsoleHelper
    {
        /// <summary>
        /// The plural adds "s", so 2 and "bar" print "Found 2 bars"; zero also takes the plural.
        /// </summary>
        public static void WriteCount(string message, int count)
        {
            if (count == 1) {
                Console.WriteLine("Found 1 {0}", message);
            }
            else {
                Console.WriteLine("Found {0} {1}s", count, message);
            }
        }
    }
}
