using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

// The program writes to the one Console and reads the working folder, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Autodesk.RSATrans.Tests
{
    /// <summary>
    /// Runs the program from RSATrans.Main, as its users start it, on a model in a fresh folder, and
    /// reads what it prints and the project file that the kernel stand-in saves.
    /// </summary>
    internal sealed class ProgramRun
    {
        public string Folder { get; } = Directory.CreateTempSubdirectory("rsatrans").FullName;
        public string ConfigFile => Path.Combine(Folder, "config.json");
        public string OutputFile => Path.Combine(Folder, "model.rtd");
        public string Printed { get; private set; }
        private JsonElement? project;

        public static ProgramRun Start(string model, string results = null)
        {
            var run = new ProgramRun();
            run.WriteConfig(model, results);
            run.Main(run.ConfigFile);
            return run;
        }

        public void WriteConfig(string model, string results = null)
        {
            string input = Path.Combine(Folder, "model.json");
            File.WriteAllText(input, model);
            File.WriteAllText(ConfigFile, JsonSerializer.Serialize(new { config = new { input, output = OutputFile, results } }));
        }

        public string Main(params string[] args)
        {
            project = null;
            var printed = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(printed);
            try
            {
                RSATrans.Main(args);
            }
            finally
            {
                Console.SetOut(console);
            }
            return Printed = printed.ToString();
        }

        public JsonElement Project => project ??= JsonDocument.Parse(File.ReadAllText(OutputFile)).RootElement;
        public JsonElement Structure => Project.GetProperty("Structure");

        public JsonElement Label(string name)
        {
            return Structure.GetProperty("Labels").EnumerateArray().Single(l => l.GetProperty("Name").GetString() == name).GetProperty("Data");
        }

        public static double Number(JsonElement element, string name) => element.GetProperty(name).GetDouble();
        public static string Text(JsonElement element, string name) => element.GetProperty(name).ToString();

        public static int[] Numbers(JsonElement array)
        {
            return array.EnumerateArray().Select(n => n.GetInt32()).ToArray();
        }

        public JsonElement Item(string list, int number)
        {
            return Structure.GetProperty(list).GetProperty(number.ToString());
        }
    }
}
