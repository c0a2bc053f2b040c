// Stand-in for the analysis host (its KernelOM structure): nodes, bars, finite elements, objects,
// labels and cases kept as the project sets them. Numbers are the ones the project gives; lists
// and selections are 1-based, as the host's are.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json.Serialization;

namespace KernelOM
{
    public class IRobotStructure
    {
        public IRobotStructure(IRobotProjectType type, ProjectPreferences preferences)
        {
            ProjectType = type;
            Labels = new LabelServer(preferences);
            Selections = new SelectionFactory(this);
            Objects = new ObjectServer(FiniteElems);
            Results = new StructureResults(Nodes);
        }

        public IRobotProjectType ProjectType { get; }
        public NodeServer Nodes { get; } = new NodeServer();
        public BarServer Bars { get; } = new BarServer();
        public LabelServer Labels { get; }
        public FiniteElementServer FiniteElems { get; } = new FiniteElementServer();
        public ObjectServer Objects { get; }
        public List<RigidLink> RigidLinks => Nodes.RigidLinks.Links;
        public CaseServer Cases { get; } = new CaseServer();
        [JsonIgnore] public SelectionFactory Selections { get; }
        [JsonIgnore] public StructureResults Results { get; }

        public RobotStructureCache CreateCache()
        {
            return new RobotStructureCache();
        }

        public void ApplyCache(RobotStructureCache cache)
        {
            foreach (var node in cache.Nodes)
            {
                Nodes[node.Number] = node;
            }
            foreach (var bar in cache.Bars)
            {
                Bars[bar.Number] = bar;
            }
        }
    }

    /// <summary>
    /// What the structure hands out through Get; the project casts it to IRobotBar or
    /// IRobotObjObject.
    /// </summary>
    public interface IRobotDataObject
    {
    }

    public class RobotStructureCache : IRobotStructureCache
    {
        internal readonly List<StructureNode> Nodes = new List<StructureNode>();
        internal readonly List<StructureBar> Bars = new List<StructureBar>();

        public void AddNode(int _number, double _x, double _y, double _z)
        {
            Nodes.Add(new StructureNode { Number = _number, X = _x, Y = _y, Z = _z });
        }

        public void AddBar(int _number, int _start_node, int _end_node, string _sect_name, string _mater_name, double _gamma = 0)
        {
            Bars.Add(new StructureBar { Number = _number, StartNode = _start_node, EndNode = _end_node, SectionName = _sect_name, MaterialName = _mater_name, Gamma = _gamma });
        }
    }

    /// <summary>
    /// A numbered node, bar or object with the labels set on it by type.
    /// </summary>
    public class LabelledObject : IRobotDataObject
    {
        public int Number { get; set; }
        public Dictionary<IRobotLabelType, string> Labels { get; } = new Dictionary<IRobotLabelType, string>();

        public void SetLabel(IRobotLabelType lab_type, string lab_name)
        {
            Labels[lab_type] = lab_name;
        }
    }

    public class StructureNode : LabelledObject
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    /// <summary>
    /// A new bar is standard, not a truss bar and active.
    /// </summary>
    public class StructureBar : LabelledObject, IRobotBar
    {
        public int StartNode { get; set; }
        public int EndNode { get; set; }
        public string SectionName { get; set; }
        public string MaterialName { get; set; }
        public double Gamma { get; set; }
        public IRobotBarTensionCompression TensionCompression { get; set; }
        public bool TrussBar { get; set; }
        public bool InactiveBar { get; set; }

        public void _VtblGap1_1()
        {
        }

        public void _VtblGap2_14()
        {
        }

        public void _VtblGap3_8()
        {
        }

        public void _VtblGap4_8()
        {
        }
    }

    public class NodeServer : SortedDictionary<int, StructureNode>
    {
        public RigidLinkServer RigidLinks { get; } = new RigidLinkServer();

        public StructureNode Get(int number)
        {
            return TryGetValue(number, out var node) ? node : null;
        }
    }

    public class RigidLink
    {
        public int Master { get; set; }
        public string Slaves { get; set; }
        public string Label { get; set; }
    }

    public class RigidLinkServer
    {
        internal readonly List<RigidLink> Links = new List<RigidLink>();

        public void Set(int master, string slaves, string label)
        {
            Links.Add(new RigidLink { Master = master, Slaves = slaves, Label = label });
        }
    }

    public class BarServer : SortedDictionary<int, StructureBar>
    {
        public IRobotCollection GetAll()
        {
            return new IRobotCollection(Values);
        }

        public IRobotDataObject Get(int number)
        {
            return TryGetValue(number, out var bar) ? bar : null;
        }
    }

    public class IRobotFiniteElement
    {
        public int Number { get; set; }
        public List<int> Nodes { get; set; }
    }

    public class FiniteElementServer : SortedDictionary<int, IRobotFiniteElement>
    {
        /// <summary>
        /// Keeps the element with its node numbers in the order given.
        /// </summary>
        public void Create(int number, RobotNumbersArray nodes, bool option)
        {
            this[number] = new IRobotFiniteElement { Number = number, Nodes = new List<int>(nodes) };
        }

        public void Update()
        {
        }

        public IRobotFiniteElement Get(int number)
        {
            return TryGetValue(number, out var element) ? element : null;
        }
    }

    public class ObjectServer : SortedDictionary<int, RobotObjObject>
    {
        private readonly FiniteElementServer finiteElems;

        public ObjectServer(FiniteElementServer finiteElems)
        {
            this.finiteElems = finiteElems;
        }

        public int FreeNumber => FirstFree(Keys);

        public RobotObjObject Create(int number)
        {
            return this[number] = new RobotObjObject { Number = number };
        }

        /// <summary>
        /// Makes one panel over those of the given elements that exist, and returns its number, or
        /// nothing when none exists.
        /// </summary>
        public RobotNumbersCollection CreateOnFiniteElems(string elements, int number)
        {
            var existing = new RobotSelection();
            existing.FromText(elements);
            existing.RemoveAll(n => !finiteElems.ContainsKey(n));
            var created = new RobotNumbersCollection();
            if (existing.Count > 0)
            {
                this[number] = new RobotObjObject { Number = number, FiniteElems = string.Join(" ", existing) };
                created.Add(number);
            }
            return created;
        }

        public void SetNameTemplate(int number, string name)
        {
            this[number].NameTemplate = name;
        }

        public IRobotDataObject Get(int number)
        {
            return TryGetValue(number, out var obj) ? obj : null;
        }

        public IRobotCollection GetMany(RobotSelection selection)
        {
            return new IRobotCollection(selection.Where(ContainsKey).Select(n => this[n]));
        }

        internal static int FirstFree(IEnumerable<int> used)
        {
            int number = 1;
            while (used.Contains(number))
            {
                ++number;
            }
            return number;
        }
    }

    public class IRobotCollection : List<object>
    {
        public IRobotCollection(IEnumerable<object> items) : base(items)
        {
        }

        public object Get(int index)
        {
            return this[index - 1];
        }
    }

    public class RobotNumbersCollection : List<int>
    {
        public int Get(int index)
        {
            return this[index - 1];
        }
    }

    /// <summary>
    /// Carries the numbers array's class id, so the program finds this class where no COM
    /// registry answers for it.
    /// </summary>
    [Guid("0E2B6D68-A3D8-46DC-98A7-F17B0BB5C55C")]
    public class RobotNumbersArray : List<int>, IRobotNumbersArray
    {
        public void _VtblGap1_1()
        {
        }

        public void SetSize(int Count)
        {
            Clear();
            AddRange(new int[Count]);
        }

        public void _VtblGap2_1()
        {
        }

        public void Set(int idx, int val)
        {
            this[idx - 1] = val;
        }
    }

    /// <summary>
    /// Object numbers read from text such as "1 2 5"; a number is held once.
    /// </summary>
    public class RobotSelection : List<int>
    {
        public void FromText(string text)
        {
            Clear();
            AddText(text);
        }

        public void AddText(string text)
        {
            foreach (string number in text.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                int value = int.Parse(number);
                if (!Contains(value))
                {
                    Add(value);
                }
            }
        }

        public int Get(int index)
        {
            return this[index - 1];
        }
    }

    public class SelectionFactory
    {
        private readonly IRobotStructure structure;

        public SelectionFactory(IRobotStructure structure)
        {
            this.structure = structure;
        }

        /// <summary>
        /// Ignores the object type and always gives an empty selection, whereas the host returns
        /// the objects currently selected in its model.
        /// </summary>
        public RobotSelection Get(IRobotObjectType type)
        {
            return new RobotSelection();
        }

        /// <summary>
        /// Selects every node, bar, finite element or panel; other objects for any other type.
        /// </summary>
        public RobotSelection CreateFull(IRobotObjectType type)
        {
            var selection = new RobotSelection();
            switch (type)
            {
                case IRobotObjectType.I_OT_NODE: selection.AddRange(structure.Nodes.Keys); break;
                case IRobotObjectType.I_OT_BAR: selection.AddRange(structure.Bars.Keys); break;
                case IRobotObjectType.I_OT_FINITE_ELEMENT: selection.AddRange(structure.FiniteElems.Keys); break;
                default:
                    bool panels = type == IRobotObjectType.I_OT_PANEL;
                    selection.AddRange(structure.Objects.Values.Where(o => (o.FiniteElems != null) == panels).Select(o => o.Number));
                    break;
            }
            return selection;
        }
    }

    /// <summary>
    /// The stand-in does not analyse, so every displacement is zero; a node that the structure
    /// does not hold has no results, and reading them fails.
    /// </summary>
    public class StructureResults
    {
        public StructureResults(NodeServer nodes)
        {
            Nodes = new NodeResults { Displacements = new DisplacementResults(nodes) };
        }

        public int Available { get; set; }
        public NodeResults Nodes { get; }
    }

    public class NodeResults
    {
        public DisplacementResults Displacements { get; init; }
    }

    public class DisplacementResults
    {
        private readonly NodeServer nodes;

        public DisplacementResults(NodeServer nodes)
        {
            this.nodes = nodes;
        }

        public IRobotDisplacementData Value(int node, int loadCase)
        {
            if (!nodes.ContainsKey(node))
            {
                throw new COMException("No results for node " + node);
            }
            return new IRobotDisplacementData();
        }
    }

    public class IRobotDisplacementData
    {
        public double UX { get; set; }
        public double UY { get; set; }
        public double UZ { get; set; }
    }
}
