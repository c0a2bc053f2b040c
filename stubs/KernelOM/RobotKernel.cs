// Stand-in for the analysis host (its KernelOM kernel), which cannot be had on these machines. It is
// no analysis program: it keeps what the project sets and writes it out on ProjectSaveAs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace KernelOM
{
    /// <summary>
    /// Carries the kernel's class id, so the program finds this class where no COM registry
    /// answers for it.
    /// </summary>
    [Guid("1BA3336B-9F38-4F06-B832-5961741C4F33")]
    public class RobotKernel
    {
        public string ProgramName => "KernelOM stand-in";
        public string Version => "1.0";
        public string ProgramVersion => "stand-in, no analysis";

        public KernelAuthenticateService AuthenticateService { get; } = new KernelAuthenticateService();
        public KernelPreferences Preferences { get; } = new KernelPreferences();
        public ProjectPreferences ProjectPreferences { get; } = new ProjectPreferences();
        public ComponentFactory CmpntFactory { get; } = new ComponentFactory();
        public CalcEngine CalcEngine { get; }
        public IRobotStructure Structure { get; private set; }

        public RobotKernel()
        {
            CalcEngine = new CalcEngine(this);
        }

        public void ProjectNew(IRobotProjectType type)
        {
            Structure = new IRobotStructure(type, ProjectPreferences);
        }

        /// <summary>
        /// Writes the project as indented JSON, enums by name.
        /// </summary>
        public void ProjectSaveAs(string path)
        {
            var options = new JsonSerializerOptions { WriteIndented = true, Converters = { new JsonStringEnumConverter() } };
            File.WriteAllText(path, JsonSerializer.Serialize(new { ProjectPreferences, Structure }, options));
        }
    }

    /// <summary>
    /// Sign-in stand-in: Hello hands out a session id, a tick count and a text; a session opens for
    /// any id that Hello gave.
    /// </summary>
    public class KernelAuthenticateService
    {
        private readonly HashSet<int> given = new HashSet<int>();
        private readonly HashSet<int> open = new HashSet<int>();

        public void Hello(string name, out int id, out int ticks, out string text)
        {
            id = given.Count + 1;
            given.Add(id);
            ticks = Environment.TickCount & int.MaxValue;
            text = Guid.NewGuid().ToString("N");
        }

        public void OpenSession(int id, string hash)
        {
            if (!given.Contains(id))
            {
                throw new COMException("Unknown session " + id);
            }
            open.Add(id);
        }

        public void CloseSession(int id)
        {
            open.Remove(id);
        }
    }

    public class KernelPreferences
    {
        /// <summary>
        /// An empty body in this stub, so the language setting is ignored, whereas the host
        /// switches the named language to the given value.
        /// </summary>
        public void SetLanguage(IRobotLanguage language, int value)
        {
        }

        /// <summary>
        /// Ignores which directory is asked for and always gives the program's own base folder,
        /// whereas the host gives the folder it keeps for that kind of file.
        /// </summary>
        public string GetDirectory(IRobotDirectory directory)
        {
            return AppContext.BaseDirectory;
        }
    }

    public class ProjectPreferences
    {
        public RobotUnitMngr Units { get; } = new RobotUnitMngr();
        public MaterialDatabases Materials { get; } = new MaterialDatabases();
        public Dictionary<IRobotDatabaseType, string> CurrentDatabases { get; } = new Dictionary<IRobotDatabaseType, string>();

        public void SetCurrentDatabase(IRobotDatabaseType type, string name)
        {
            CurrentDatabases[type] = name;
        }
    }

    public class MaterialDatabases
    {
        public string Loaded { get; private set; }

        public void Load(string name)
        {
            Loaded = name;
        }
    }

    public class RobotUnitMngr
    {
        public bool UseMetricAsDefault { get; set; }
        public Dictionary<IRobotUnitType, RobotUnitData> Data { get; } = new Dictionary<IRobotUnitType, RobotUnitData>();

        public RobotUnitData Get(IRobotUnitType type)
        {
            return Data.TryGetValue(type, out var data) ? data : new RobotUnitData();
        }

        public void Set(IRobotUnitType type, RobotUnitData data)
        {
            Data[type] = data;
        }

        public void Refresh()
        {
        }
    }

    public class RobotUnitData
    {
        public bool E { get; set; }
    }

    /// <summary>
    /// Calculate does not analyse: it makes results available, all of them zero.
    /// </summary>
    public class CalcEngine
    {
        private readonly RobotKernel kernel;

        public CalcEngine(RobotKernel kernel)
        {
            this.kernel = kernel;
        }

        public bool SaveResultsInExternalFile { get; set; }
        public bool AutoGenerateModel { get; set; }
        public AnalysisParams AnalysisParams { get; } = new AnalysisParams();

        public int Calculate()
        {
            kernel.Structure.Results.Available = 1;
            return 1;
        }
    }

    public class AnalysisParams
    {
        public bool IgnoreWarnings { get; set; }
    }

    public class ComponentFactory
    {
        public object Create(IRobotComponentType type)
        {
            switch (type)
            {
                case IRobotComponentType.I_CT_GEO_POLYLINE: return new RobotGeoPolyline();
                case IRobotComponentType.I_CT_GEO_SEGMENT_ARC: return new RobotGeoSegmentArc();
                case IRobotComponentType.I_CT_GEO_SEGMENT_LINE: return new RobotGeoSegment();
                default: return null;
            }
        }
    }

    public enum IRobotLanguage { I_L_WORK }
    public enum IRobotDirectory { I_D_TEMPLATE }
    public enum IRobotDatabaseType { I_DT_SECTIONS }
    public enum IRobotComponentType { I_CT_GEO_POLYLINE, I_CT_GEO_SEGMENT_ARC, I_CT_GEO_SEGMENT_LINE }
}
