/*
 * Defines the shapes that System.Text.Json fills from the model and config JSON, and the steps
 * that turn the model's string-encoded parts into typed objects. After deserialization,
 * JsonModel.Convert parses node strings into StructuralNode objects. It then groups bars by their
 * start and end release ids into numbered BarRelease entries built from ReleaseEnd, and parses
 * structure-line point strings. Last, it has each load case parse its numeric strings. Each input
 * list that Convert reads is emptied afterwards. Helper holds small shared utilities, and
 * CipherGen derives a decimal string from an index and a text.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Autodesk.RSATrans
{
  /// <summary>
  /// Mixes the digits of an index with characters picked from a text into a decimal string; since
  /// nums is fixed, equal inputs always give equal output.
  /// </summary>
  class CipherGen
  {
    /// <summary>
    /// Indexed by single decimal digits, so exactly ten entries are needed; each has four digits,
    /// which sets the key length below.
    /// </summary>
    private readonly long[] nums;
    public CipherGen()
    {
      nums = new long[] { 1243, 3417, 5661, 7839, 9952
                        , 9825, 7681, 5434, 3272, 1168 };
    }

    public string Hash(long key_idx, string txt)
    {
      // Each decimal digit of key_idx selects one entry of nums, and their digit strings are
      // joined: key_idx 12 gives "3417" then "5661", so key_str is "34175661". A negative key_idx
      // starts with "-", which Int32.Parse rejects with a FormatException.
      string idx_str = key_idx.ToString();
      string key_str = null;
      for (int i = 0; i < idx_str.Length; i++)
      {
        int digit = Int32.Parse(idx_str.Substring(i, 1));
        key_str += nums[digit].ToString();
      }

      // keys holds each digit of key_str as a number from 0 to 9, four per digit of key_idx.
      int[] keys = new int[key_str.Length];
      for (int i = 0; i < key_str.Length; i++)
      {
        keys[i] = int.Parse(key_str.Substring(i, 1)); ;
      }

      // Picks one character of txt per key digit, so temp is as long as key_str; each pick index
      // builds on the previous one through var_j. An empty txt throws DivideByZeroException at the
      // first modulo.
      string temp = null;
      int var_j = 0;
      for (int i = 0; i < key_str.Length; i++)
      {
        int var_i = 1;
        for (int k = 0; k <= i; k++)
        {
          // Precedence makes this var_i += (var_i * keys[k]) % txt.Length, so each step adds less
          // than txt.Length.
          var_i += var_i * keys[k] % txt.Length;
        }
        var_i += var_j;
        var_j = Math.Abs(var_i) % txt.Length;
        temp += txt[var_j];
      }

      // Starting from 11, adds for each picked character a cubic in its distance id from txt[0]:
      // for id 2, txt.Length 3 and temp.Length 4 the term is 8 + 12 + 8 = 28. This is int
      // arithmetic, so long inputs can wrap around unless overflow checking is on.
      int hash = 11;
      char x = txt[0];
      for (int i = 0; i < temp.Length; i++)
      {
        int id = Math.Abs((temp[i] - x));
        hash += id * id * id + txt.Length * (id * id) + temp.Length * id;
      }

      return hash.ToString();
    }
  };

  partial class JsonModel
  {
    [JsonPropertyName("attributes")]
    public JsonAttributes Attributes { get; set; }

    [JsonPropertyName("beamElements")]
    public List<JsonBar> Bars { get; set; }

    [JsonPropertyName("shellElements")]
    public List<JsonElem> Elems { get; set; }

    [JsonPropertyName("nodes")]
    public List<string> NodesInput { get; set; }
    /// <summary>
    /// Filled by ConvertNodes from NodesInput; stays null until some node string has exactly four
    /// tokens.
    /// </summary>
    public List<StructuralNode> Nodes { get; set; }

    [JsonPropertyName("constraints")]
    public List<JsonSupport> Supports { get; set; }

    [JsonPropertyName("eccentricities")]
    public List<JsonBarOffset> BarOffsets { get; set; }

    [JsonPropertyName("rigidLinks")]
    public List<JsonBarRigidLink> BarRigidLinks { get; set; }

    [JsonPropertyName("releases")]
    public List<JsonRelease> BarReleasesInput { get; set; }
    /// <summary>
    /// Filled by ConvertReleases, with one entry per distinct pair of bar start and end release
    /// ids, numbered from 1.
    /// </summary>
    public List<BarRelease> BarReleases { get; set; }

    [JsonPropertyName("sections")]
    public List<JsonSection> Sections { get; set; }

    [JsonPropertyName("modelGroups")]
    public List<JsonModelGroup> ModelGroups { get; set; }

    [JsonPropertyName("materials")]
    public List<JsonMaterial> Materials { get; set; }

    [JsonPropertyName("structureLines")]
    public List<JsonStructureLineInput> StructureLinesInput { get; set; }
    /// <summary>
    /// Filled by ConvertStructureLines, one entry per StructureLinesInput item, in input order.
    /// </summary>
    public List<StructureLine> StructureLines { get; set; }

    [JsonPropertyName("loadCases")]
    public List<JsonLoadCase> LoadCases { get; set; }

    /// <summary>
    /// Each node string must be "id x y z", separated by single spaces. Any other token count, or a
    /// token that fails to parse, drops the node without an error. Numbers are read with the
    /// invariant culture, so the decimal separator is a point on every machine.
    /// </summary>
    void ConvertNodes()
    {
      if (NodesInput != null)
      {
        foreach (string s in NodesInput)
        {
          string[] t = s.Split(' ');
          if (t.Length == 4)
          {
            StructuralNode n;
            // Created at the first four-token string before its numbers are checked, so if only
            // unparsable four-token strings exist, the list ends up empty rather than null.
            if (Nodes == null)
            {
              Nodes = new List<StructuralNode>();
            }
            n = new StructuralNode();

            int nodeId;
            // A node is added only when all four tokens parse; a failure at any level skips Add
            // and discards the partly filled node.
            if (Int32.TryParse(t[0], out nodeId))
            {
              n.id = nodeId;
              double x;
              if (Double.TryParse(t[1], CultureInfo.InvariantCulture, out x))
              {
                n.x = x;
                double y;
                if (Double.TryParse(t[2], CultureInfo.InvariantCulture, out y))
                {
                  n.y = y;
                  double z;
                  if (Double.TryParse(t[3], CultureInfo.InvariantCulture, out z))
                  {
                    n.z = z;
                    Nodes.Add(n);
                  }
                }
              }
            }
          }
        }

        // Emptied after reading, so a second Convert adds no nodes again.
        NodesInput.Clear();
      }
    }

    /// <summary>
    /// Builds one ReleaseEnd per input release, then gives each distinct (ReleaseStartId,
    /// ReleaseEndId) pair found on bars its own BarRelease and stamps that id on those bars. Bars
    /// must be non-null whenever releases are present; with no release input, nothing happens and
    /// every ReleaseId stays 0.
    /// </summary>
    void ConvertReleases()
    {
      if (BarReleasesInput != null)
      {
        List<ReleaseEnd> ends = new List<ReleaseEnd>();
        foreach (JsonRelease r in BarReleasesInput)
        {
          ReleaseEnd end = new ReleaseEnd();
          end.Convert(r);
          ends.Add(end);
        }
        BarReleasesInput.Clear();

        if (BarReleases == null)
        {
          BarReleases = new List<BarRelease>();
        }
        // Entries are (start id, end id, bar ids) in first-seen order. For example, bar 5 with
        // (1,2), bar 7 with (0,2) and bar 9 with (1,2) give [(1,2,[5,9]), (0,2,[7])]. The search
        // is linear, so cost grows with bars times distinct pairs.
        var pairFinal = new List<Tuple<int, int, List<int>>>();
        foreach (var bar in Bars)
        {
          // A bar with both ids 0 has no release and keeps ReleaseId 0.
          if (bar.ReleaseStartId != 0 || bar.ReleaseEndId != 0)
          {
            var pair = Tuple.Create(bar.ReleaseStartId, bar.ReleaseEndId, new List<int>() { bar.Id });
            var item = pairFinal.Find((s) => s.Item1 == pair.Item1 && s.Item2 == pair.Item2);
            if (item == null)
            {
              pairFinal.Add(pair);
            }
            else
            {
              item.Item3.Add(bar.Id);                            
            }
          }
        }

        // Ids follow the grouping order: in the example, bars 5 and 9 get release 1 and bar 7 gets
        // release 2.
        int releaseId = 1;
        foreach (var pair in pairFinal)
        {
          BarRelease rl = new BarRelease();
          rl.id = releaseId++;
          // Find returns null when no ReleaseEnd has the id, as for the 0 side of a one-ended pair
          // unless some input release uses id 0; among duplicate ids, the first wins.
          rl.start = ends.Find((s) => s.id == pair.Item1);
          rl.end = ends.Find((s) => s.id == pair.Item2);
          BarReleases.Add(rl);
          foreach (int barId in pair.Item3)
          {
            var f = Bars.Find((s) => s.Id == barId);
            if (f != null)
            {
              f.ReleaseId = rl.id;
            }
          }
        }
      }
    }

    void ConvertLoadCases()
    {
      if (LoadCases != null)
      {
        foreach (var c in LoadCases)
        {
          c.Convert();
        }
      }
    }

    /// <summary>
    /// Each geometry string is "x y z" with an optional fourth token, and tokens past the fourth
    /// are ignored. A point whose first three tokens do not all parse is dropped, yet its line is
    /// still kept, even with no points left. Geometry must be non-null for every input line.
    /// </summary>
    void ConvertStructureLines()
    {
      if (StructureLinesInput != null)
      {
        foreach (var s in StructureLinesInput)
        {
          StructureLine line = new StructureLine();
          line.id = s.Id;
          line.name = s.Name;
          line.polyline = new List<StructureLinePoint>();
          foreach (var p in s.Geometry)
          {
            string[] t = p.Split(' ');
            if (t.Length >= 3)
            {
              StructureLinePoint point = new StructureLinePoint();
              double x;
              if (Double.TryParse(t[0], CultureInfo.InvariantCulture, out x))
              {
                point.x = x;
                double y;
                if (Double.TryParse(t[1], CultureInfo.InvariantCulture, out y))
                {
                  point.y = y;
                  double z;
                  if (Double.TryParse(t[2], CultureInfo.InvariantCulture, out z))
                  {
                    point.z = z;
                    // Only a fourth token equal to "Arc" in any letter case marks the point;
                    // anything else leaves isArc false.
                    if (  t.Length >= 4
                       && t[3].Equals("Arc", StringComparison.OrdinalIgnoreCase))
                    {
                      point.isArc = true;
                    }
                    line.polyline.Add(point);
                  }
                }
              }
            }
          }

          if (StructureLines == null)
          {
            StructureLines = new List<StructureLine>();
          }
          StructureLines.Add(line);
        }

        // Emptied after reading, so a repeated Convert adds none of these lines again.
        StructureLinesInput.Clear();
      }
    }

    /// <summary>
    /// ConvertReleases needs Bars set by deserialization; none of the four steps reads another
    /// step's output.
    /// </summary>
    public void Convert()
    {
      ConvertNodes();
      ConvertReleases();
      ConvertStructureLines();
      ConvertLoadCases();
    }
  };

  /// <summary>
  /// Settings read from the "config" object; a key missing from the JSON leaves its property null.
  /// </summary>
  public class JsonConfig
  {
    [JsonPropertyName("input")]
    public string Input { get; set; }

    [JsonPropertyName("output")]
    public string Output { get; set; }

    [JsonPropertyName("results")]
    public string Results { get; set; }

    [JsonPropertyName("kernelInfo")]
    public string KernelInfo { get; set; }
  };
  /// <summary>
  /// Root of the config JSON, which nests the settings under a single "config" key.
  /// </summary>
  public class ConfigWrapper
  {
    [JsonPropertyName("config")]
    public JsonConfig Config { get; set; }
  };

  /// <summary>
  /// Job data from the model's "attributes" object; useMetricAsDefault reads as false when absent.
  /// </summary>
  class JsonAttributes
  {
    [JsonPropertyName("version")]
    public string Version { get; set; }

    [JsonPropertyName("jobTitle1")]
    public string JobTitle1 { get; set; }

    [JsonPropertyName("jobTitle2")]
    public string JobTitle2 { get; set; }

    [JsonPropertyName("jobReference")]
    public string JobReference { get; set; }

    [JsonPropertyName("user")]
    public string User { get; set; }

    [JsonPropertyName("modelFilename")]
    public string ModelFilename { get; set; }

    [JsonPropertyName("useMetricAsDefault")]
    public bool UseMetricAsDefault { get; set; }

    [JsonPropertyName("structureType")]
    public string StructureType { get; set; }
  };

  partial class StructuralNode
  {
    /// <summary>
    /// The id is the node number; bars, elements, supports and rigid links refer to nodes by it.
    /// </summary>
    public int id;
    public double x;
    public double y;
    public double z;
  }

  partial class JsonBar
  {
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("n1")]
    public int N1 { get; set; }

    [JsonPropertyName("n2")]
    public int N2 { get; set; }

    [JsonPropertyName("sectionId")]
    public int SectionId { get; set; }

    [JsonPropertyName("modelGroupId")]
    public int ModelGroupId { get; set; }

    [JsonPropertyName("releaseStartId")]
    public int ReleaseStartId { get; set; }

    [JsonPropertyName("releaseEndId")]
    public int ReleaseEndId { get; set; }

    /// <summary>
    /// Not mapped by a JsonPropertyName; ConvertReleases sets it to the BarRelease id for this
    /// bar's start/end pair, and it stays 0 for bars without one.
    /// </summary>
    public int ReleaseId { get; set; }

    [JsonPropertyName("eccentricityId")]
    public int EccentricityId { get; set; }

    [JsonPropertyName("twist")]
    public double Twist { get; set; }

    [JsonPropertyName("type")]
    public string Type { get; set; }

    [JsonPropertyName("inactive")]
    public bool Inactive { get; set; }
  }

  partial class JsonElem
  {
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("n1")]
    public int N1 { get; set; }

    [JsonPropertyName("n2")]
    public int N2 { get; set; }

    [JsonPropertyName("n3")]
    public int N3 { get; set; }

    [JsonPropertyName("n4")]
    public int N4 { get; set; }

    [JsonPropertyName("sectionId")]
    public int SectionId { get; set; }

    [JsonPropertyName("modelGroupId")]
    public int ModelGroupId { get; set; }

    [JsonPropertyName("inactive")]
    public bool Inactive { get; set; }
  }

  partial class JsonBarOffset
  {
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("startX")]
    public double StartX { get; set; }

    [JsonPropertyName("startY")]
    public double StartY { get; set; }

    [JsonPropertyName("startZ")]
    public double StartZ { get; set; }

    [JsonPropertyName("endX")]
    public double EndX { get; set; }

    [JsonPropertyName("endY")]
    public double EndY { get; set; }

    [JsonPropertyName("endZ")]
    public double EndZ { get; set; }

    [JsonPropertyName("startXLocal")]
    public double StartXLocal { get; set; }

    [JsonPropertyName("startYLocal")]
    public double StartYLocal { get; set; }

    [JsonPropertyName("startZLocal")]
    public double StartZLocal { get; set; }

    [JsonPropertyName("endXLocal")]
    public double EndXLocal { get; set; }

    [JsonPropertyName("endYLocal")]
    public double EndYLocal { get; set; }

    [JsonPropertyName("endZLocal")]
    public double EndZLocal { get; set; }
  }

  partial class JsonBarRigidLink
  {
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("n1")]
    public int N1 { get; set; }

    [JsonPropertyName("n2")]
    public int N2 { get; set; }
  }

  partial class JsonLoadCase
  {
    [JsonPropertyName("id")]
    public int Id { get; set; }
    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("nature")]
    public string NatureStr { get; set; }
    public int Nature { get; set; }

    [JsonPropertyName("type")]
    public string TypeStr { get; set; }
    public int Type { get; set; }

    [JsonPropertyName("sections")]
    public List<int> Sections { get; set; }

    [JsonPropertyName("members")]
    public List<string> Members { get; set; }

    [JsonPropertyName("fx")]
    public string FxStr { get; set; }
    public double Fx { get; set; }

    [JsonPropertyName("fy")]
    public string FyStr { get; set; }
    public double Fy { get; set; }

    [JsonPropertyName("fz")]
    public string FzStr { get; set; }
    public double Fz { get; set; }

    [JsonPropertyName("mx")]
    public string MxStr { get; set; }
    public double Mx { get; set; }

    [JsonPropertyName("my")]
    public string MyStr { get; set; }
    public double My { get; set; }

    [JsonPropertyName("mz")]
    public string MzStr { get; set; }
    public double Mz { get; set; }

    /// <summary>
    /// A numeric property takes its parsed value only when parsing succeeds; a null or malformed
    /// string leaves it unchanged, 0 on a fresh object. Forces and moments parse with the invariant
    /// culture, so "1.5" reads the same on any machine, while Nature and Type use the current
    /// culture's integer parsing.
    /// </summary>
    public void Convert()
    {
      int nature;
      if (Int32.TryParse(NatureStr, out nature))
      {
        Nature = nature;
      }
      int type;
      if (Int32.TryParse(TypeStr, out type))
      {
        Type = type;
      }

      double fx;
      if (Double.TryParse(FxStr, CultureInfo.InvariantCulture, out fx))
      {
        Fx = fx;
      }
      double fy;
      if (Double.TryParse(FyStr, CultureInfo.InvariantCulture, out fy))
      {
        Fy = fy;
      }
      double fz;
      if (Double.TryParse(FzStr, CultureInfo.InvariantCulture, out fz))
      {
        Fz = fz;
      }

      double mx;
      if (Double.TryParse(MxStr, CultureInfo.InvariantCulture, out mx))
      {
        Mx = mx;
      }
      double my;
      if (Double.TryParse(MyStr, CultureInfo.InvariantCulture, out my))
      {
        My = my;
      }
      double mz;
      if (Double.TryParse(MzStr, CultureInfo.InvariantCulture, out mz))
      {
        Mz = mz;
      }
    }
  }

  partial class JsonSection
  {
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("database")]
    public string Database{ get; set; }

    [JsonPropertyName("materialId")]
    public int MaterialId { get; set; }

    [JsonPropertyName("type")]
    public int Type { get; set; }

    [JsonPropertyName("b")]
    public double Width { get; set; }

    [JsonPropertyName("d")]
    public double HeightOrDiameter { get; set; }

    [JsonPropertyName("ax")]
    public double Ax { get; set; }

    [JsonPropertyName("ay")]
    public double Ay { get; set; }

    [JsonPropertyName("az")]
    public double Az { get; set; }

    [JsonPropertyName("ix")]
    public double Ix { get; set; }

    [JsonPropertyName("iy")]
    public double Iy { get; set; }

    [JsonPropertyName("iz")]
    public double Iz { get; set; }

    [JsonPropertyName("vy")]
    public double Vy { get; set; }

    [JsonPropertyName("vpy")]
    public double Vpy { get; set; }

    [JsonPropertyName("vz")]
    public double Vz { get; set; }

    [JsonPropertyName("vpz")]
    public double Vpz { get; set; }

    [JsonPropertyName("depth")]
    public double Depth { get; set; }
  }

  partial class JsonModelGroup
  {
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("surfaceType")]
    public string SurfaceType { get; set; }
  }

  partial class JsonMaterial
  {
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("database")]
    public string Database { get; set; }

    [JsonPropertyName("type")]
    public string Type { get; set; }

    [JsonPropertyName("e")]
    public double E { get; set; }
    
    [JsonPropertyName("exx")]
    public double Exx { get; set; }

    [JsonPropertyName("eyy")]
    public double Eyy { get; set; }

    [JsonPropertyName("nu")]
    public double Nu { get; set; }
    
    [JsonPropertyName("density")]
    public double Density { get; set; }
    
    [JsonPropertyName("thermalExp")]
    public double ThermalExp { get; set; }

    /// <summary>
    /// Orthotropic only when E is exactly 0 and Eyy is positive; E = 0 with Eyy = 0 does not
    /// qualify.
    /// </summary>
    public bool IsOrthotropic()
    {
      return E == 0 && Eyy > 0;
    }

    /// <summary>
    /// Compares the governing modulus with 1.8e8, which is Eyy for an orthotropic material and E
    /// otherwise. E = 3.0e7 gives true and E = 2.1e8 gives false; a material with E and Eyy both 0
    /// also gives true.
    /// </summary>
    public bool IsConcrete() 
    {
      if (IsOrthotropic()) {
        return Eyy < 1.8e8;
      } 
      return E < 1.8e8;
    }
  }

  partial class JsonSupport
  {
    /// <summary>
    /// Bound to "nodeId", so Id is the supported node's number, not an id of the support itself.
    /// </summary>
    [JsonPropertyName("nodeId")]
    public int Id { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("dx")]
    public double Dx { get; set; }

    [JsonPropertyName("dy")]
    public double Dy { get; set; }

    [JsonPropertyName("dz")]
    public double Dz { get; set; }

    [JsonPropertyName("rx")]
    public double Rx { get; set; }

    [JsonPropertyName("ry")]
    public double Ry { get; set; }

    [JsonPropertyName("rz")]
    public double Rz { get; set; }

    [JsonPropertyName("alpha")]
    public double Alpha { get; set; }

    /// <summary>
    /// The deserializer runs this constructor before setting the properties present in the JSON, so
    /// any direction left out keeps -1 and can be told apart from an explicit 0.
    /// </summary>
    public JsonSupport()
    {
      Dx = -1;
      Dy = -1;
      Dz = -1;
      Rx = -1;
      Ry = -1;
      Rz = -1;
      Alpha = 0;
    }
  }

  /// <summary>
  /// Types and Values list directions in the same order, dx, dy, dz, rx, ry, rz, and ReleaseEnd
  /// relies on that index alignment.
  /// </summary>
  class JsonRelease
  {
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("dx")]
    public string Dx { get; set; }

    [JsonPropertyName("dy")]
    public string Dy { get; set; }

    [JsonPropertyName("dz")]
    public string Dz { get; set; }

    [JsonPropertyName("rx")]
    public string Rx { get; set; }

    [JsonPropertyName("ry")]
    public string Ry { get; set; }

    [JsonPropertyName("rz")]
    public string Rz { get; set; }

    [JsonPropertyName("dxValue")]
    public double DxValue { get; set; }

    [JsonPropertyName("dyValue")]
    public double DyValue { get; set; }

    [JsonPropertyName("dzValue")]
    public double DzValue { get; set; }

    [JsonPropertyName("rxValue")]
    public double RxValue { get; set; }

    [JsonPropertyName("ryValue")]
    public double RyValue { get; set; }

    [JsonPropertyName("rzValue")]
    public double RzValue { get; set; }

    public string [] Types()
    {
      return new string[] { Dx, Dy, Dz, Rx, Ry, Rz} ;
    }

    public double [] Values()
    {
      return new double[] {DxValue, DyValue, DzValue, RxValue, RyValue, RzValue};
    }
  }

  /// <summary>
  /// One end of a bar release: a ReleaseType and a value per direction, indexed 0 to 5 as dx, dy,
  /// dz, rx, ry, rz.
  /// </summary>
  class ReleaseEnd
  {
    public int id;
    public ReleaseType[] type;
    public double[] value;
    public const int NDIR = 6;

    /// <summary>
    /// Every direction starts Fixed with value 0; a direction whose input string does not parse
    /// keeps Fixed.
    /// </summary>
    public ReleaseEnd()
    {
      type = new ReleaseType[NDIR];
      Helper.Populate(type, ReleaseType.Fixed);
      value = new double[NDIR];
    }

    public void Convert(JsonRelease jsonRelease)
    {
      id = jsonRelease.Id;
      string[] types = jsonRelease.Types();
      // Replaces the value array with the six input values, aligned with the types.
      value = jsonRelease.Values();

      for (int i = 0; i < NDIR; i++)
      {
        ReleaseType tp;
        // Names match case-insensitively, and a null or unknown string leaves the direction Fixed.
        // Enum.TryParse also accepts numeric strings, even for values no member defines.
        if (Enum.TryParse(types[i], true, out tp))
        {
          type[i] = tp;
        }
      }
    }
  }

  partial class BarRelease
  {
    public int id;
    public ReleaseEnd start;
    public ReleaseEnd end;

    /// <summary>
    /// True when both ends exist, the start frees rx, ry and rz (indices 3 to 5), and the end frees
    /// ry and rz; the end's rx and all translations are not checked.
    /// </summary>
    bool PinnedPinned()
    {
      return start != null && end != null
                && start.type[3] == ReleaseType.Free
                && start.type[4] == ReleaseType.Free
                && start.type[5] == ReleaseType.Free
                && end.type[4] == ReleaseType.Free
                && end.type[5] == ReleaseType.Free;
    }

    /// <summary>
    /// Every pinned-pinned release gets the same name, and other releases are named by their
    /// numbered id: id 12 gives "Release_12".
    /// </summary>
    public string Name()
    {
      if (PinnedPinned())
      {
        return "Pinned-Pinned";
      }
      else
      {
        return "Release_" + id;
      }
    }
  }

  partial class StructureLinePoint
  {
    public double x;
    public double y;
    public double z;
    public bool isArc;
  }

  /// <summary>
  /// Geometry holds point strings "x y z" with an optional "Arc" token, parsed by
  /// ConvertStructureLines.
  /// </summary>
  class JsonStructureLineInput
  {
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("geometry")]
    public List<string> Geometry { get; set; }
  }

  partial class StructureLine
  {
    /// <summary>
    /// ConvertStructureLines overwrites name with the input name, which is null when the JSON omits
    /// it.
    /// </summary>
    public int id;
    public string name = "";
    public List<StructureLinePoint> polyline = new List<StructureLinePoint>();
  }

  static class Helper
  {
    /// <summary>
    /// The COM class registered for the class id, else the class of this build that carries that
    /// Guid (the kernel stand-in where no COM registry answers).
    /// </summary>
    public static Type GetTypeFromCLSID(Guid clsid)
    {
      return Type.GetTypeFromCLSID(clsid) ?? Array.Find(typeof(Helper).Assembly.GetTypes(), t => t.IsClass && t.GUID == clsid);
    }

    /// <summary>
    /// The tolerance is inclusive, so 2.0 and 2.5 with delta 0.5 count as equal; any NaN argument
    /// gives false.
    /// </summary>
    public static bool FuzzyEquals(double value1, double value2, double delta)
    {
      return Math.Abs(value1 - value2) <= delta;
    }

    /// <summary>
    /// An extension method that writes value into every slot; a null array throws.
    /// </summary>
    public static void Populate<T>(this T[] arr, T value)
    {
      for (int i = 0; i < arr.Length; i++)
      {
        arr[i] = value;
      }
    }
  }
}
