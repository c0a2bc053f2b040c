// Stand-in for the analysis host (its KernelOM load cases and structural objects): cases with their
// load records, the moving case's route, and polyline objects with their segments, kept as the
// project sets them.
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace KernelOM
{
    public enum IRobotCaseNature { I_CN_ACCIDENTAL }
    public enum IRobotCaseAnalizeType { I_CAT_STATIC_LINEAR }
    public enum IRobotLoadRecordType { I_LRT_BAR_UNIFORM, I_LRT_UNIFORM }

    /// <summary>
    /// Cases by number; GetAll lists them in number order.
    /// </summary>
    public class CaseServer : SortedDictionary<int, object>
    {
        public int FreeNumber => ObjectServer.FirstFree(Keys);

        public RobotSimpleCase CreateSimple(int number, string name, IRobotCaseNature nature, IRobotCaseAnalizeType analizeType)
        {
            var simpleCase = new RobotSimpleCase { Number = number, Name = name, Nature = nature, AnalizeType = analizeType };
            this[number] = simpleCase;
            return simpleCase;
        }

        public RobotMobileCase CreateMobile(int number, string name, IRobotCaseNature nature)
        {
            var mobileCase = new RobotMobileCase { Number = number, Name = name, Nature = nature };
            this[number] = mobileCase;
            return mobileCase;
        }

        public IRobotCollection GetAll()
        {
            return new IRobotCollection(Values);
        }
    }

    /// <summary>
    /// The nature is written as the number the project gives.
    /// </summary>
    public class RobotSimpleCase : IRobotCase
    {
        public int Number { get; set; }
        public string Name { get; set; }
        [JsonConverter(typeof(JsonNumberEnumConverter<IRobotCaseNature>))]
        public IRobotCaseNature Nature { get; set; }
        public IRobotCaseAnalizeType AnalizeType { get; set; }
        public LoadRecordServer Records { get; } = new LoadRecordServer();
    }

    public class LoadRecordServer : List<IRobotLoadRecord>
    {
        public int New(IRobotLoadRecordType type)
        {
            Add(new IRobotLoadRecord { Type = type });
            return Count;
        }

        public IRobotLoadRecord Get(int id)
        {
            return this[id - 1];
        }
    }

    public class IRobotLoadRecord
    {
        public IRobotLoadRecordType Type { get; set; }
        public SortedDictionary<int, double> Values { get; } = new SortedDictionary<int, double>();
        public RobotSelection Objects { get; } = new RobotSelection();

        public void SetValue(int index, double value)
        {
            Values[index] = value;
        }
    }

    public class RobotMobileCase : IRobotCase
    {
        public int Number { get; set; }
        public string Name { get; set; }
        [JsonConverter(typeof(JsonNumberEnumConverter<IRobotCaseNature>))]
        public IRobotCaseNature Nature { get; set; }
        public RobotMobileCaseRoute Route { get; private set; } = new RobotMobileCaseRoute();

        public RobotMobileCaseRoute GetRoute()
        {
            return Route;
        }

        public void SetRoute(RobotMobileCaseRoute route)
        {
            Route = route;
        }
    }

    /// <summary>
    /// Geometry is the number of the object that the route follows.
    /// </summary>
    public class RobotMobileCaseRoute
    {
        public int Geometry { get; set; }
        public double Step { get; set; }
        public GeoPoint LoadDirection { get; } = new GeoPoint();
        public Dictionary<int, RobotMobileCaseSegmentFactors> Factors { get; } = new Dictionary<int, RobotMobileCaseSegmentFactors>();

        public RobotMobileCaseSegmentFactors GetFactors(int segment)
        {
            return Factors.TryGetValue(segment, out var factors) ? factors : new RobotMobileCaseSegmentFactors();
        }

        public void SetFactors(int segment, RobotMobileCaseSegmentFactors factors)
        {
            Factors[segment] = factors;
        }
    }

    public class RobotMobileCaseSegmentFactors
    {
        public double VL { get; set; }
        public double VR { get; set; }
    }

    public class GeoPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public void Set(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    [JsonDerivedType(typeof(RobotGeoPolyline), "Polyline")]
    public class RobotGeoObject
    {
    }

    public class RobotGeoPolyline : RobotGeoObject
    {
        public List<RobotGeoSegment> Segments { get; } = new List<RobotGeoSegment>();

        public void Add(RobotGeoSegment segment)
        {
            Segments.Add(segment);
        }

        public void Initialize()
        {
        }
    }

    /// <summary>
    /// A line segment gives its start point only; the next segment's start ends it.
    /// </summary>
    [JsonDerivedType(typeof(RobotGeoSegment), "Line")]
    [JsonDerivedType(typeof(RobotGeoSegmentArc), "Arc")]
    public class RobotGeoSegment
    {
        public GeoPoint P1 { get; } = new GeoPoint();
    }

    public class RobotGeoSegmentArc : RobotGeoSegment
    {
        public GeoPoint P2 { get; } = new GeoPoint();
        public SegmentDivision Div { get; } = new SegmentDivision();
    }

    public class SegmentDivision
    {
        public int Mode { get; set; }
        public double Length { get; set; }
    }

    /// <summary>
    /// A structural object: a panel over finite elements, or an object whose Main part holds a
    /// geometry.
    /// </summary>
    public class RobotObjObject : LabelledObject, IRobotObjObject
    {
        public string NameTemplate { get; set; }
        public string FiniteElems { get; set; }
        public RobotObjPartMain Main { get; } = new RobotObjPartMain();

        /// <summary>
        /// Empty here: the object is held from Create on, with whatever Main.Geometry holds. In the
        /// host, Initialize and then Update are what build it in the model.
        /// </summary>
        public void Initialize()
        {
        }

        public void Update()
        {
        }

        public void _VtblGap1_5()
        {
        }

        public void _VtblGap2_3()
        {
        }

        public void _VtblGap3_2()
        {
        }

        public void _VtblGap4_8()
        {
        }
    }

    public class RobotObjPartMain
    {
        public RobotGeoObject Geometry { get; set; }
    }
}
