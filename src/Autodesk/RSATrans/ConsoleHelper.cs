/*
 * Writes console messages: WriteCount prints nothing unless count is positive, and adds an "s" to
 * the text when count exceeds one.
 */
using System;

namespace Autodesk.RSATrans
{
  public static class ConsoleHelper
  {
    public static void WriteCount(string text, int count)
    {
      if (count > 0)
      {
        Console.WriteLine("Create {0} {1}", count, count > 1 ? text + "s" : text);
      }
    }

    public static void WriteError(string text)
    {
      Console.WriteLine("Error: {0}", text);
    }
  }
}
