using System;

namespace Autodesk.RSATrans
{
    internal class RSATrans
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // Any exception ends the run with its message printed and a failure exit code.
            try
            {
                JsonToRSA jsonToRSA     = new JsonToRSA();
                jsonToRSA.Run(args);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Environment.ExitCode = 1;
            }
        }
    } // class RSATrans
} // namespace Autodesk.RSATrans
