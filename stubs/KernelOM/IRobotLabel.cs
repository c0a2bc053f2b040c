// Stand-in for the analysis host (its KernelOM labels): a label is a named set of data of one type,
// kept as the project fills it. Database loads record the database and the name only.
using System.Collections.Generic;

namespace KernelOM
{
    public enum IRobotLabelType
    {
        I_LT_BAR_RELEASE, I_LT_BAR_OFFSET, I_LT_NODE_RIGID_LINK, I_LT_NODE_SUPPORT,
        I_LT_BAR_SECTION, I_LT_PANEL_THICKNESS, I_LT_BAR_MATERIAL
    }

    public class IRobotLabel
    {
        public IRobotLabelType Type { get; set; }
        public string Name { get; set; }
        public object Data { get; set; }
    }

    /// <summary>
    /// The stored labels; storing one replaces a stored label of the same type and name.
    /// </summary>
    public class LabelServer : List<IRobotLabel>
    {
        private readonly ProjectPreferences preferences;

        public LabelServer(ProjectPreferences preferences)
        {
            this.preferences = preferences;
        }

        public IRobotLabel Create(IRobotLabelType type, string name)
        {
            return new IRobotLabel { Type = type, Name = name, Data = NewData(type) };
        }

        public void Store(IRobotLabel label)
        {
            StoreWithName(label, label.Name);
        }

        public void StoreWithName(IRobotLabel label, string name)
        {
            label.Name = name;
            RemoveAll(l => l.Type == label.Type && l.Name == name);
            Add(label);
        }

        private object NewData(IRobotLabelType type)
        {
            switch (type)
            {
                case IRobotLabelType.I_LT_BAR_RELEASE: return new BarReleaseData();
                case IRobotLabelType.I_LT_BAR_OFFSET: return new BarOffsetData();
                case IRobotLabelType.I_LT_NODE_RIGID_LINK: return new IRobotNodeRigidLinkData();
                case IRobotLabelType.I_LT_NODE_SUPPORT: return new NodeSupportData();
                case IRobotLabelType.I_LT_BAR_SECTION: return new BarSectionData(preferences);
                case IRobotLabelType.I_LT_PANEL_THICKNESS: return new RobotThicknessData();
                default: return new IRobotMaterialData(preferences);
            }
        }
    }

    public class RobotBarEndReleaseData : IRobotBarEndReleaseData
    {
        public IRobotBarEndReleaseValue UX { get; set; }
        public IRobotBarEndReleaseValue UY { get; set; }
        public IRobotBarEndReleaseValue UZ { get; set; }
        public IRobotBarEndReleaseValue RX { get; set; }
        public IRobotBarEndReleaseValue RY { get; set; }
        public IRobotBarEndReleaseValue RZ { get; set; }
        public double KX { get; set; }
        public double KY { get; set; }
        public double KZ { get; set; }
        public double HX { get; set; }
        public double HY { get; set; }
        public double HZ { get; set; }
    }

    public class BarReleaseData : IRobotBarReleaseData
    {
        public RobotBarEndReleaseData StartNode { get; set; } = new RobotBarEndReleaseData();
        public RobotBarEndReleaseData EndNode { get; set; } = new RobotBarEndReleaseData();
    }

    public enum IRobotGeoCoordinateSystem { I_GCS_GLOBAL, I_GCS_LOCAL_ORIGINAL }

    public class RobotBarEndOffsetData
    {
        public double UX { get; set; }
        public double UY { get; set; }
        public double UZ { get; set; }
    }

    public class BarOffsetData : IRobotBarOffsetData
    {
        public IRobotGeoCoordinateSystem CoordinateSystem { get; set; }
        public RobotBarEndOffsetData Start { get; } = new RobotBarEndOffsetData();
        public RobotBarEndOffsetData End { get; } = new RobotBarEndOffsetData();
    }

    public class IRobotNodeRigidLinkData
    {
        public bool UX { get; set; }
        public bool UY { get; set; }
        public bool UZ { get; set; }
        public bool RX { get; set; }
        public bool RY { get; set; }
        public bool RZ { get; set; }
    }

    public class NodeSupportData : IRobotNodeSupportData
    {
        public void _VtblGap1_12()
        {
        }

        public double KX { get; set; }
        public double KY { get; set; }
        public double KZ { get; set; }
        public double HX { get; set; }
        public double HY { get; set; }
        public double HZ { get; set; }
        public double Alpha { get; set; }
        public Dictionary<IRobotNodeSupportFixingDirection, bool> Fixed { get; } = new Dictionary<IRobotNodeSupportFixingDirection, bool>();

        public void _VtblGap2_23()
        {
        }

        public void SetFixed(IRobotNodeSupportFixingDirection _direction, int @fixed)
        {
            Fixed[_direction] = @fixed != 0;
        }
    }

    public class BarSectionData : IRobotBarSectionData
    {
        private readonly ProjectPreferences preferences;

        public BarSectionData(ProjectPreferences preferences)
        {
            this.preferences = preferences;
        }

        public IRobotBarSectionType Type { get; set; }
        public IRobotBarSectionShapeType ShapeType { get; set; }
        public string Database { get; private set; }
        public string DatabaseName { get; private set; }
        public SortedDictionary<IRobotBarSectionDataValue, double> Values { get; } = new SortedDictionary<IRobotBarSectionDataValue, double>();
        public string MaterialName { get; set; }

        /// <summary>
        /// Always returns 1 and records the current sections database and the name without looking
        /// the section up, whereas the host returns 0 when that database holds no section of the
        /// given name.
        /// </summary>
        public int LoadFromDBase(string section_name)
        {
            preferences.CurrentDatabases.TryGetValue(IRobotDatabaseType.I_DT_SECTIONS, out var database);
            Database = database;
            DatabaseName = section_name;
            return 1;
        }

        public void SetValue(IRobotBarSectionDataValue _attribute, double _value)
        {
            Values[_attribute] = _value;
        }

        /// <summary>
        /// An empty body in this stub, whereas the host works out the section's properties from the
        /// dimensions set through SetValue.
        /// </summary>
        public void CalcNonstdGeometry()
        {
        }

        public void _VtblGap1_3()
        {
        }

        public void _VtblGap2_1()
        {
        }

        public void _VtblGap3_4()
        {
        }

        public void _VtblGap4_2()
        {
        }
    }

    /// <summary>
    /// Setting ThicknessType gives Data of that type.
    /// </summary>
    public class RobotThicknessData
    {
        private IRobotThicknessType thicknessType;

        public string MaterialName { get; set; }
        public object Data { get; private set; } = new RobotThicknessHomoData();

        public IRobotThicknessType ThicknessType
        {
            get => thicknessType;
            set
            {
                thicknessType = value;
                Data = value == IRobotThicknessType.I_TT_ORTHOTROPIC ? new RobotThicknessOrthoData() : new RobotThicknessHomoData();
            }
        }
    }

    public class RobotThicknessHomoData
    {
        public double ThickConst { get; set; }
    }

    public class RobotThicknessOrthoData
    {
        public IRobotThicknessOrthoType Type { get; set; }
        public double H { get; set; }
        public double N1 { get; set; }
        public double N2 { get; set; }
        public IRobotThicknessOrthoDirType DirType { get; set; }
    }

    public enum IRobotMaterialType { I_MT_STEEL, I_MT_CONCRETE }

    public class IRobotMaterialData
    {
        private readonly ProjectPreferences preferences;

        public IRobotMaterialData(ProjectPreferences preferences)
        {
            this.preferences = preferences;
        }

        public IRobotMaterialType Type { get; set; }
        public double E { get; set; }
        public double NU { get; set; }
        public double RO { get; set; }
        public double LX { get; set; }
        public double Kirchoff { get; set; }
        public string Database { get; private set; }
        public string DatabaseName { get; private set; }

        public void LoadFromDBase(string name)
        {
            Database = preferences.Materials.Loaded;
            DatabaseName = name;
        }
    }
}
