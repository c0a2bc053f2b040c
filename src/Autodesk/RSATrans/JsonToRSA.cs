/*
 * Reads a JSON configuration and a JSON structural model, drives a kernel object created over COM
 * to build an analysis project from them, and saves the project to the configured output file. Run
 * is the single entry point: it loads the config, clears the output file, parses the model, opens
 * an authenticated kernel session, creates material, section, support, offset, rigid-link and
 * release labels, lets RSAModel build the structure, then analyses and saves. The kernel,
 * structure, parsed model and settings live in fields filled in that order, so the label and
 * analysis methods depend on Run having called ParseJsonModel and InitializeRSA first. The config
 * file is written back with kernel version text, and the kernel session is closed in a finally
 * block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading;
using System.Runtime.CompilerServices;

namespace Autodesk.RSATrans
{
    public class JsonToRSA
    {
        /// <summary>
        /// Set by Run to true whenever the SBD_CONTAINER environment variable exists, whatever its
        /// value, including an empty one.
        /// </summary>
        private bool _containerized;
        public bool IsContainerized
        {
            get => _containerized;
            set => _containerized = value;
        }

        /// <summary>
        /// Kernel, authentication service and structure are all assigned in InitializeRSA; auth
        /// stays null until the kernel has been created, which is what the finally block in Run
        /// tests.
        /// </summary>
        KernelOM.RobotKernel kernel;
        KernelOM.KernelAuthenticateService auth;
        KernelOM.IRobotStructure structure;

        /// <summary>
        /// Filled by ParseJsonModel, which Run calls before InitializeRSA because project type and
        /// unit defaults are read from it there.
        /// </summary>
        JsonModel jsonModel;
        JsonConfig settings;
        /// <summary>
        /// Absolute path of the loaded config, kept so that SaveConfig writes back to the same file
        /// even if the working directory is relative to it.
        /// </summary>
        string configFilename;

        /// <summary>
        /// Session id returned by the kernel's Hello call; it is passed again to OpenSession and to
        /// CloseSession in Run.
        /// </summary>
        int auth_id;

        #region "Helper Methods"

        /// <summary>
        /// One shared options instance, so every SaveConfig call writes indented JSON without
        /// building new options each time.
        /// </summary>
        private static readonly JsonSerializerOptions CachedJsonSerializerOptions = new JsonSerializerOptions
        {
            WriteIndented = true
        };

        #endregion

        /// <summary>
        /// Expects the file to hold a wrapper object with a Config section; a missing section,
        /// unreadable file or malformed JSON all print a message and yield null, which makes Run
        /// stop quietly.
        /// </summary>
        private static JsonConfig LoadConfig(string configFilename)
        {
            try
            {
                using (var file = new StreamReader(configFilename))
                {
                    var configWrapper = JsonSerializer.Deserialize<ConfigWrapper>(file.ReadToEnd());
                    if (configWrapper?.Config != null)
                    {
                        return configWrapper.Config;
                    }
                    Console.WriteLine("Config section not found in configuration file.");
                    return null;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error loading config: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Rewrites the whole config file from the current settings, including KernelInfo set by
        /// InitializeRSA; a failure is only printed and the run carries on.
        /// </summary>
        private void SaveConfig()
        {
            try
            {
                var configWrapper = new ConfigWrapper { Config = settings };
                var json = JsonSerializer.Serialize(configWrapper, CachedJsonSerializerOptions);
                File.WriteAllText(configFilename, json);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error saving config: " + ex.Message);
            }
        }

        /// <summary>
        /// Any exception from the steps below sets exit code 1 and pauses 20 seconds before
        /// returning; the early returns for missing config or a failed step leave the exit code
        /// untouched.
        /// </summary>
        public void Run(string[] args)
        {
            try
            {
                IsContainerized = Environment.GetEnvironmentVariable("SBD_CONTAINER") != null;

                // The first command-line argument, when given, replaces the default config file
                // name.
                string filename = Constants.ConfigFilename;
                if (args.Length > 0)
                {
                    filename = args[0];
                }

                if (!File.Exists(filename))
                {
                    ConsoleHelper.WriteError("Unable to find configuration file.");
                    return;
                }

                settings = LoadConfig(filename);
                if (settings == null)
                {
                    return;
                }
                // The full path is taken only after a successful load, so configFilename stays
                // unset on every early return above.
                configFilename = Path.GetFullPath(filename);

                var timer = new Stopwatch();
                timer.Start();

                // An existing output file is deleted up front so that a stale project cannot be
                // mistaken for this run's result; if another process holds it open the run stops
                // without creating anything.
                if (File.Exists(settings.Output))
                {
                    if (IsFileLocked(settings.Output))
                    {
                        Console.WriteLine("RSA file is in use");
                        return;
                    }

                    File.Delete(settings.Output);
                }

                // Parsing comes before kernel start-up because InitializeRSA reads the model's
                // structure type and metric setting.
                ParseJsonModel();

                if (!InitializeRSA())
                {
                    ConsoleHelper.WriteError("Robot could not be initialized. Please make sure the application is available.");
                    // The pauses after each failure keep the error visible for a few seconds
                    // before the process goes on to close the session and exit.
                    Thread.Sleep(5000);
                    return;
                }
                if (!InitializeRSALabels())
                {
                    ConsoleHelper.WriteError("Robot could not initialize labels.");
                    Thread.Sleep(5000);
                    return;
                }

                Console.WriteLine("Generating RSA model...");
                var rsaModel = new RSAModel(structure, jsonModel, kernel);
                if (!rsaModel.Create())
                {
                    ConsoleHelper.WriteError("The Robot model could not be created. Check std out for errors.");
                    Thread.Sleep(3000);
                    return;
                }

                // AnalyzeAndWriteResults returns true on every path that reaches its end, so this
                // branch is taken only if it throws.
                if (!AnalyzeAndWriteResults())
                {
                    ConsoleHelper.WriteError("Robot model could not be analyzed. Check std out for errors.");
                    return;
                }

                Console.Out.Flush();

                GC.Collect();

                timer.Stop();
            }
            catch (Exception ex)
            {
                ConsoleHelper.WriteError(ex.Message);
                Environment.ExitCode = 1;
                Thread.Sleep(20000);
            }
            finally
            {
                // The session is closed on every path once the kernel hands out its service.
                if (auth != null)
                {
                    // Runs after success, early returns and exceptions alike, as long as
                    // InitializeRSA got far enough to obtain the authentication service.
                    auth.CloseSession(auth_id);
                }
            }
        }

        /// <summary>
        /// Convert is called right after deserialising so that every later reader of jsonModel sees
        /// the converted data; a missing input file or bad JSON throws to the catch in Run.
        /// </summary>
        private void ParseJsonModel()
        {
            using (var file = new StreamReader(settings.Input))
            {
                jsonModel = JsonSerializer.Deserialize<JsonModel>(file.ReadToEnd());
                jsonModel.Convert();
            }
        }

        /// <summary>
        /// Opening with FileMode.Open asks for read-write access without sharing, so an IOException
        /// is read as the file being held by another process; other exceptions, such as access
        /// denied, are not caught here and reach Run's catch.
        /// </summary>
        private static bool IsFileLocked(string file)
        {
            try
            {
                using (File.Open(file, FileMode.Open)) { }
            }
            catch (IOException)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates the kernel from a fixed class id, records its name and version in the config
        /// file, then opens a session and starts a new project whose type follows the model's
        /// structure type.
        /// </summary>
        bool InitializeRSA()
        {
            Type rsaKernel = Helper.GetTypeFromCLSID(new Guid("1BA3336B-9F38-4F06-B832-5961741C4F33"));
            kernel = (KernelOM.RobotKernel)Activator.CreateInstance(rsaKernel);

            Console.WriteLine("Initializing {0} v{1}", kernel.ProgramName, kernel.Version);

            settings.KernelInfo = $"{kernel.ProgramName} v{kernel.Version} ({kernel.ProgramVersion})";
            SaveConfig();

            // The handshake takes three calls: Hello returns a session id, a tick value and a
            // string, CipherGen.Hash combines the tick value and string, and OpenSession sends
            // that result back with the id.
            auth = kernel.AuthenticateService;

            string pString = string.Empty;
            int ticks = 0;
            auth.Hello("Tester", out auth_id, out ticks, out pString);
            var cipherGen = new CipherGen();
            string scrambled = cipherGen.Hash(ticks, pString);

            auth.OpenSession(auth_id, scrambled);

            kernel.Preferences.SetLanguage(KernelOM.IRobotLanguage.I_L_WORK, 1);

            string createFrom = kernel.Preferences.GetDirectory(KernelOM.IRobotDirectory.I_D_TEMPLATE);

            // Only an exact match with the space-frame constant gives a 3D frame project; any
            // other structure type, including null, gives a shell project.
            if (jsonModel.Attributes.StructureType == Constants.ModelTypeSpaceFrameStr)
            {
                kernel.ProjectNew(KernelOM.IRobotProjectType.I_PT_FRAME_3D);
                createFrom += Constants.FrameTemplate;
            }
            else
            {
                kernel.ProjectNew(KernelOM.IRobotProjectType.I_PT_SHELL);
                createFrom += Constants.ShellTemplate;
            }

            // Reading Structure is the one step here whose failure is turned into false;
            // exceptions from the earlier calls propagate to Run.
            try
            {
                structure = kernel.Structure;
            }
            catch
            {
                return false;
            }

            KernelOM.RobotUnitMngr unitMngr = kernel.ProjectPreferences.Units;
            unitMngr.UseMetricAsDefault = jsonModel.Attributes.UseMetricAsDefault;

            //force temperature unit to change since other programs may not set temperature
            KernelOM.RobotUnitData unitData = unitMngr.Get(KernelOM.IRobotUnitType.I_UT_TEMPERATURE);
            unitData.E = true;
            unitMngr.Set(KernelOM.IRobotUnitType.I_UT_TEMPERATURE, unitData);
            // Refresh is called after Set so that the changed temperature unit and metric default
            // take effect in the project before labels are created.
            unitMngr.Refresh();

            return true;
        }

        /// <summary>
        /// Materials are created first because the section steps that follow look materials up by
        /// id and refer to them by name; the first exception from any step abandons the remaining
        /// ones and yields false.
        /// </summary>
        bool InitializeRSALabels()
        {
            try
            {
                MaterialLabels();
                SectionLabels();
                SupportLabels();
                OffsetLabels();
                RigidLinkLabels();
                ReleaseLabels();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Each release becomes a bar-release label named by release.Name(); start and end are
        /// filled only when present, so a missing end keeps the kernel's default for that end.
        /// </summary>
        void ReleaseLabels()
        {
            if (jsonModel.BarReleases == null)
            {
                ConsoleHelper.WriteCount("release", 0);
                return;
            }

            ConsoleHelper.WriteCount("release", jsonModel.BarReleases.Count);

            foreach (var release in jsonModel.BarReleases)
            {
                KernelOM.IRobotLabel label = structure.Labels.Create(KernelOM.IRobotLabelType.I_LT_BAR_RELEASE, release.Name());
                KernelOM.IRobotBarReleaseData data = (KernelOM.IRobotBarReleaseData)label.Data;

                if (release.start != null)
                {
                    // Visits each of the ReleaseEnd.NDIR directions of this end; SetReleaseData
                    // maps indices 0 to 5 onto UX, UY, UZ, RX, RY and RZ.
                    for (int i = 0; i < ReleaseEnd.NDIR; ++i)
                    {
                        SetReleaseData(release.start, data.StartNode, i);
                    }
                }
                if (release.end != null)
                {
                    for (int i = 0; i < ReleaseEnd.NDIR; ++i)
                    {
                        SetReleaseData(release.end, data.EndNode, i);
                    }
                }

                structure.Labels.Store(label);
            }
        }

        /// <summary>
        /// Each offset group becomes one bar-offset label named after the group.
        /// </summary>
        void OffsetLabels()
        {
            if (jsonModel.BarOffsets == null)
            {
                ConsoleHelper.WriteCount("bar offset group", 0);
                return;
            }
            ConsoleHelper.WriteCount("bar offset group", jsonModel.BarOffsets.Count);

            foreach (var offset in jsonModel.BarOffsets)
            {
                KernelOM.IRobotLabel label = structure.Labels.Create(KernelOM.IRobotLabelType.I_LT_BAR_OFFSET, offset.Name);
                KernelOM.IRobotBarOffsetData data = (KernelOM.IRobotBarOffsetData)label.Data;

                // If any of the six global components is non-zero the offsets are stored in global
                // coordinates; only when all are zero are the local components used instead, for
                // example global all 0 and StartXLocal 0.1 gives a local-original offset with
                // Start.UX 0.1.
                if ((Math.Abs(offset.StartX) + Math.Abs(offset.StartY) + Math.Abs(offset.StartZ) + Math.Abs(offset.EndX) + Math.Abs(offset.EndY) + Math.Abs(offset.EndZ)) > 0)
                {
                    data.CoordinateSystem = KernelOM.IRobotGeoCoordinateSystem.I_GCS_GLOBAL;
                    data.Start.UX = offset.StartX;
                    data.Start.UY = offset.StartY;
                    data.Start.UZ = offset.StartZ;
                    data.End.UX = offset.EndX;
                    data.End.UY = offset.EndY;
                    data.End.UZ = offset.EndZ;
                }
                else
                {
                    data.CoordinateSystem = KernelOM.IRobotGeoCoordinateSystem.I_GCS_LOCAL_ORIGINAL;
                    data.Start.UX = offset.StartXLocal;
                    data.Start.UY = offset.StartYLocal;
                    data.Start.UZ = offset.StartZLocal;
                    data.End.UX = offset.EndXLocal;
                    data.End.UY = offset.EndYLocal;
                    data.End.UZ = offset.EndZLocal;
                }

                structure.Labels.Store(label);
            }
        }

        /// <summary>
        /// Creates a single rigid-link label under Constants.RigidLinkLabel that couples all three
        /// translations and all three rotations; it is created even when the model has no links.
        /// </summary>
        void RigidLinkLabels()
        {
            KernelOM.IRobotLabel label = structure.Labels.Create(KernelOM.IRobotLabelType.I_LT_NODE_RIGID_LINK, Constants.RigidLinkLabel);
            KernelOM.IRobotNodeRigidLinkData data = (KernelOM.IRobotNodeRigidLinkData)label.Data;
            data.UX = true;
            data.UY = true;
            data.UZ = true;
            data.RX = true;
            data.RY = true;
            data.RZ = true;

            structure.Labels.Store(label);
        }

        /// <summary>
        /// Labels are named Support_1, Support_2 and so on in list order, so the names depend only
        /// on position and not on any id in the model.
        /// </summary>
        void SupportLabels()
        {
            if (jsonModel.Supports == null)
            {
                ConsoleHelper.WriteCount("support", 0);
                return;
            }

            ConsoleHelper.WriteCount("support", jsonModel.Supports.Count);

            int i = 1;
            foreach (var support in jsonModel.Supports)
            {
                string name = "Support_" + i++;
                KernelOM.IRobotLabel label = structure.Labels.Create(KernelOM.IRobotLabelType.I_LT_NODE_SUPPORT, name);
                KernelOM.IRobotNodeSupportData data = (KernelOM.IRobotNodeSupportData)label.Data;

                //KX
                if (support.Dx > 0)
                {
                    data.SetFixed(KernelOM.IRobotNodeSupportFixingDirection.I_NSFD_UX, 0);
                    data.KX = support.Dx * 1e+3;
                }
                else if (support.Dx > -1)
                {
                    data.SetFixed(KernelOM.IRobotNodeSupportFixingDirection.I_NSFD_UX, 1);
                }
                else
                {
                    data.SetFixed(KernelOM.IRobotNodeSupportFixingDirection.I_NSFD_UX, 0);
                }

                //KY
                if (support.Dy > 0)
                {
                    data.SetFixed(KernelOM.IRobotNodeSupportFixingDirection.I_NSFD_UY, 0);
                    data.KY = support.Dy * 1e+3;
                }
                else if (support.Dy > -1)
                {
                    data.SetFixed(KernelOM.IRobotNodeSupportFixingDirection.I_NSFD_UY, 1);
                }
                else
                {
                    data.SetFixed(KernelOM.IRobotNodeSupportFixingDirection.I_NSFD_UY, 0);
                }

                //KZ
                if (support.Dz > 0)
                {
                    data.SetFixed(KernelOM.IRobotNodeSupportFixingDirection.I_NSFD_UZ, 0);
                    data.KZ = support.Dz * 1e+3;
                }
                else if (support.Dz > -1)
                {
                    data.SetFixed(KernelOM.IRobotNodeSupportFixingDirection.I_NSFD_UZ, 1);
                }
                else
                {
                    data.SetFixed(KernelOM.IRobotNodeSupportFixingDirection.I_NSFD_UZ, 0);
                }

                //HX
                if (support.Rx > 0)
                {
                    data.SetFixed(KernelOM.IRobotNodeSupportFixingDirection.I_NSFD_RX, 0);
                    // The factor 180000 / pi combines the multiply by 1000 used for the
                    // translations with radian-to-degree conversion, so Rx 1 gives HX of about
                    // 57295.8.
                    data.HX = support.Rx * 180000d / Math.PI; //rad to degrees
                }
                else if (support.Rx > -1)
                {
                    data.SetFixed(KernelOM.IRobotNodeSupportFixingDirection.I_NSFD_RX, 1);
                }
                else
                {
                    data.SetFixed(KernelOM.IRobotNodeSupportFixingDirection.I_NSFD_RX, 0);
                }

                //HY
                if (support.Ry > 0)
                {
                    data.SetFixed(KernelOM.IRobotNodeSupportFixingDirection.I_NSFD_RY, 0);
                    data.HY = support.Ry * 180000d / Math.PI;
                }
                else if (support.Ry > -1)
                {
                    data.SetFixed(KernelOM.IRobotNodeSupportFixingDirection.I_NSFD_RY, 1);
                }
                else
                {
                    data.SetFixed(KernelOM.IRobotNodeSupportFixingDirection.I_NSFD_RY, 0);
                }

                //HZ
                if (support.Rz > 0)
                {
                    data.SetFixed(KernelOM.IRobotNodeSupportFixingDirection.I_NSFD_RZ, 0);
                    data.HZ = support.Rz * 180000d / Math.PI;
                }
                else if (support.Rz > -1)
                {
                    data.SetFixed(KernelOM.IRobotNodeSupportFixingDirection.I_NSFD_RZ, 1);
                }
                else
                {
                    data.SetFixed(KernelOM.IRobotNodeSupportFixingDirection.I_NSFD_RZ, 0);
                }

                // Alpha goes the other way, from degrees to radians, so 90 becomes about 1.5708.
                data.Alpha = support.Alpha / 180d * Math.PI;

                structure.Labels.Store(label);
            }
        }

        /// <summary>
        /// A section with a positive depth is treated as a panel thickness and is handled by
        /// FESectionLabels, which creates its own label; any other section becomes a bar section
        /// label.
        /// </summary>
        void SectionLabels()
        {
            if (jsonModel.Sections == null)
            {
                ConsoleHelper.WriteCount("section", 0);
                return;
            }
            ConsoleHelper.WriteCount("section", jsonModel.Sections.Count);

            foreach (var section in jsonModel.Sections)
            {
                KernelOM.IRobotLabel label = structure.Labels.Create(KernelOM.IRobotLabelType.I_LT_BAR_SECTION, section.Name);

                if (section.Depth > 0)
                {
                    FESectionLabels(section);
                }
                else
                {
                    BarSectionLabels(section, label);
                }
            }
        }

        /// <summary>
        /// A section naming a database is loaded from it by its own name; otherwise its properties
        /// are set by hand and the geometry is recomputed from them.
        /// </summary>
        void BarSectionLabels(JsonSection section, KernelOM.IRobotLabel label)
        {
            var data = (KernelOM.IRobotBarSectionData)label.Data;
            if (section.Database != null)
            {
                kernel.ProjectPreferences.SetCurrentDatabase(KernelOM.IRobotDatabaseType.I_DT_SECTIONS, section.Database);
                data.LoadFromDBase(section.Name);
            }
            else
            {
                data.Type = KernelOM.IRobotBarSectionType.I_BST_STANDARD;
                // Taking the square root, dividing by 1000 and squaring again equals dividing by
                // one million for areas, and the fourth-root form divides inertias by 10^12; for
                // example Ax 2500 becomes 0.0025, while a negative input yields NaN.
                data.SetValue(KernelOM.IRobotBarSectionDataValue.I_BSDV_AX, Math.Pow(Math.Pow(section.Ax, 0.5) / 1000, 2d));
                data.SetValue(KernelOM.IRobotBarSectionDataValue.I_BSDV_AY, Math.Pow(Math.Pow(section.Ay, 0.5) / 1000, 2d));
                data.SetValue(KernelOM.IRobotBarSectionDataValue.I_BSDV_AZ, Math.Pow(Math.Pow(section.Az, 0.5) / 1000, 2d));
                data.SetValue(KernelOM.IRobotBarSectionDataValue.I_BSDV_IX, Math.Pow(Math.Pow(section.Ix, 0.25) / 1000, 4d));
                data.SetValue(KernelOM.IRobotBarSectionDataValue.I_BSDV_IY, Math.Pow(Math.Pow(section.Iy, 0.25) / 1000, 4d));
                data.SetValue(KernelOM.IRobotBarSectionDataValue.I_BSDV_IZ, Math.Pow(Math.Pow(section.Iz, 0.25) / 1000, 4d));
                // Shear values are estimated only when all four are zero; if any one is given, all
                // four are taken from the model divided by 1000, so a zero among them stays zero.
                if (section.Vy == 0.0 && section.Vpy == 0.0 && section.Vz == 0.0 && section.Vpz == 0.0)
                {
                    // For example Ax 2500 gives sqrt 50 divided by 2000, a shear value of 0.025
                    // used in all four directions.
                    double shear = Math.Sqrt(section.Ax) / 2000; //shear = sqrt(A) for symetrical section / 2 for estimate
                    data.SetValue(KernelOM.IRobotBarSectionDataValue.I_BSDV_VY, shear);
                    data.SetValue(KernelOM.IRobotBarSectionDataValue.I_BSDV_VPY, shear);
                    data.SetValue(KernelOM.IRobotBarSectionDataValue.I_BSDV_VZ, shear);
                    data.SetValue(KernelOM.IRobotBarSectionDataValue.I_BSDV_VPZ, shear);
                }
                else
                {
                    data.SetValue(KernelOM.IRobotBarSectionDataValue.I_BSDV_VY, section.Vy / 1000);
                    data.SetValue(KernelOM.IRobotBarSectionDataValue.I_BSDV_VPY, section.Vpy / 1000);
                    data.SetValue(KernelOM.IRobotBarSectionDataValue.I_BSDV_VZ, section.Vz / 1000);
                    data.SetValue(KernelOM.IRobotBarSectionDataValue.I_BSDV_VPZ, section.Vpz / 1000);
                }

                data.CalcNonstdGeometry(); //must be performed when using custom section params
            }

            if (section.MaterialId > 0)
            {
                // The material must exist in jsonModel.Materials with this id; its name links the
                // bar section to the material label created earlier.
                JsonMaterial mat = jsonModel.Materials.Find(s => s.Id == section.MaterialId);
                data.MaterialName = mat.Name;
                //set shape type to default for material since we're not assigning a shape
                data.ShapeType = KernelOM.IRobotBarSectionShapeType.I_BSST_UNKNOWN;
            }

            structure.Labels.StoreWithName(label, section.Name);
        }

        /// <summary>
        /// Sections without a positive material id are skipped here, so no thickness label is
        /// created for them.
        /// </summary>
        void FESectionLabels(JsonSection section)
        {
            if (section.MaterialId <= 0)
            {
                return;
            }
            JsonMaterial mat = jsonModel.Materials.Find(s => s.Id == section.MaterialId);

            bool isOrtho = mat.IsOrthotropic();
            // The label name is built from the depth and the material, for example "Iso t=0.2 C30",
            // so two sections share a label only when both are the same.
            string name = (isOrtho ? "Ortho t=" : "Iso t=") + section.Depth + " " + mat.Name;
            KernelOM.IRobotLabel label = structure.Labels.Create(KernelOM.IRobotLabelType.I_LT_PANEL_THICKNESS, name);
            KernelOM.RobotThicknessData thickness = label.Data as KernelOM.RobotThicknessData;
            thickness.MaterialName = mat.Name;

            if (isOrtho)
            {
                thickness.ThicknessType = KernelOM.IRobotThicknessType.I_TT_ORTHOTROPIC;
                KernelOM.RobotThicknessOrthoData orthoData = thickness.Data as KernelOM.RobotThicknessOrthoData;
                orthoData.Type = KernelOM.IRobotThicknessOrthoType.I_TOT_MATERIAL;
                orthoData.H = section.Depth;
                // N1 is the stiffness ratio Exx / Eyy, so Exx 30 and Eyy 10 give 3, while N2 is
                // held at 1.
                orthoData.N1 = mat.Exx / mat.Eyy;
                orthoData.N2 = 1;
                orthoData.DirType = KernelOM.IRobotThicknessOrthoDirType.I_TODT_DIR_X;
            }
            else
            {
                thickness.ThicknessType = KernelOM.IRobotThicknessType.I_TT_HOMOGENEOUS;
                (thickness.Data as KernelOM.RobotThicknessHomoData).ThickConst = section.Depth;
            }

            structure.Labels.Store(label);
        }

        /// <summary>
        /// Each material becomes a label under its own name; a database material is loaded by name
        /// after that database is loaded into the project preferences, and any other material gets
        /// its properties computed from the model values.
        /// </summary>
        void MaterialLabels()
        {
            if (jsonModel.Materials == null)
            {
                ConsoleHelper.WriteCount("material", 0);
                return;
            }
            ConsoleHelper.WriteCount("material", jsonModel.Materials.Count);

            foreach (var material in jsonModel.Materials)
            {
                KernelOM.IRobotLabel label = structure.Labels.Create(KernelOM.IRobotLabelType.I_LT_BAR_MATERIAL, material.Name);
                KernelOM.IRobotMaterialData data = (KernelOM.IRobotMaterialData)label.Data;
                if (material.Database != null)
                {
                    kernel.ProjectPreferences.Materials.Load(material.Database);
                    data.LoadFromDBase(material.Name);
                }
                else
                {
                    double youngsModulus;
                    double kirchhoffModulus;
                    if (material.IsOrthotropic())
                    {
                        // Orthotropic materials take Eyy as the main modulus and a shear modulus
                        // built from the geometric mean of Exx and Eyy, sqrt(Exx * Eyy * 10^6) /
                        // (2 * (1 + Nu)), which equals 1000 * sqrt(Exx * Eyy) / (2 * (1 + Nu)).
                        youngsModulus = material.Eyy * 1000;
                        kirchhoffModulus = Math.Pow(material.Exx * material.Eyy * 1e+6, 0.5) / (2 * (1 + material.Nu));
                    }
                    else
                    {
                        // The isotropic shear modulus follows E / (2 * (1 + Nu)); for example E
                        // 210 becomes 210000 and with Nu 0.3 the shear modulus is about 80769.2.
                        youngsModulus = material.E * 1000;
                        kirchhoffModulus = youngsModulus / (2 * (1 + material.Nu));
                    }
                    // Only concrete and steel are distinguished; any material that is not concrete
                    // is given the steel type.
                    data.Type = material.IsConcrete() ? KernelOM.IRobotMaterialType.I_MT_CONCRETE : KernelOM.IRobotMaterialType.I_MT_STEEL;
                    data.E = youngsModulus;
                    data.NU = material.Nu;
                    // Density, like E, is multiplied by 1000, while Nu and the thermal expansion
                    // value pass through unchanged.
                    data.RO = material.Density * 1000;
                    data.LX = material.ThermalExp;
                    data.Kirchoff = kirchhoffModulus;
                }

                structure.Labels.StoreWithName(label, material.Name);
            }
        }

        /// <summary>
        /// Writes one direction of one bar end: indices outside 0 to NDIR-1 are ignored, Fixed
        /// directions are left untouched, and for the others the mode is set first and then, except
        /// for Free, the stiffness value.
        /// </summary>
        private void SetReleaseData(ReleaseEnd release, KernelOM.IRobotBarEndReleaseData barEndReleaseData, int index)
        {
            if (index < 0 || index >= ReleaseEnd.NDIR)
            {
                return;
            }

            if (release.type[index] != ReleaseType.Fixed)
            {
                // Fractional releases use a reduced (relative) elastic value and every other
                // non-fixed type a plain (absolute) elastic one. Free therefore gets the elastic
                // mode but no stiffness value below.
                KernelOM.IRobotBarEndReleaseValue prop = release.type[index] == ReleaseType.Fractional ? KernelOM.IRobotBarEndReleaseValue.I_BERV_ELASTIC_REDUCED : KernelOM.IRobotBarEndReleaseValue.I_BERV_ELASTIC;
                if (index == 0)
                {
                    barEndReleaseData.UX = prop;
                }
                else if (index == 1)
                {
                    barEndReleaseData.UY = prop;
                }
                else if (index == 2)
                {
                    barEndReleaseData.UZ = prop;
                }
                else if (index == 3)
                {
                    barEndReleaseData.RX = prop;
                }
                else if (index == 4)
                {
                    barEndReleaseData.RY = prop;
                }
                else if (index == 5)
                {
                    barEndReleaseData.RZ = prop;
                }

                // Only Spring values are scaled: translations by 1000, and rotations, indices 3
                // and above, additionally by 180 / pi, so a rotational spring of 1 becomes about
                // 57295.8; Fractional values are written as given.
                var value = release.value[index];
                if (release.type[index] == ReleaseType.Spring)
                {
                    value *= 1000;
                    if (index > 2) //rotational spring to deg
                    {
                        value *= 180d / Math.PI;
                    }
                }
                if (release.type[index] != ReleaseType.Free)
                {
                    if (index == 0)
                    {
                        barEndReleaseData.KX = value;
                    }
                    else if (index == 1)
                    {
                        barEndReleaseData.KY = value;
                    }
                    else if (index == 2)
                    {
                        barEndReleaseData.KZ = value;
                    }
                    else if (index == 3)
                    {
                        barEndReleaseData.HX = value;
                    }
                    else if (index == 4)
                    {
                        barEndReleaseData.HY = value;
                    }
                    else if (index == 5)
                    {
                        barEndReleaseData.HZ = value;
                    }
                }
            }
        }

        #region "Analysis and Results"
        /// <summary>
        /// Analysis runs only when the model has no bar releases and the project holds no results
        /// yet; in every case the project is then saved to the output path and true is returned.
        /// </summary>
        private bool AnalyzeAndWriteResults()
        {
            bool analyze = true;
            if (jsonModel.BarReleases != null)
            {
                if (jsonModel.BarReleases.Count > 0)
                {
                    analyze = false;
                }
            }
            if (analyze)
            {
                Console.WriteLine("Analyze model...");

                if (structure.Results.Available == 0)
                {
                    // Results are kept in the project for the calculation, and external result
                    // saving is switched on only afterwards, when results are to be printed.
                    kernel.CalcEngine.SaveResultsInExternalFile = false;
                    kernel.CalcEngine.AnalysisParams.IgnoreWarnings = true;
                    kernel.CalcEngine.AutoGenerateModel = true;

                    // A return value of 0 from Calculate is reported as a failure, but the method
                    // still saves the project and returns true.
                    if (kernel.CalcEngine.Calculate() == 0)
                    {
                        ConsoleHelper.WriteError("Model could not be analyzed.");
                    }
                    else
                    {
                        Console.WriteLine("Model analyzed successfully.");
                        if (settings.Results != null && settings.Results.Length > 0)
                        {
                            kernel.CalcEngine.SaveResultsInExternalFile = true;

                            int selectCase = 1; //skip self-weight case
                            // Get is given a position in the list returned by GetAll, and the
                            // case's own number is what the displacement query needs, which need
                            // not equal that position.
                            int caseNumber = ((KernelOM.IRobotCase)structure.Cases.GetAll().Get(selectCase)).Number;

                            // Displacements are printed for those of nodes 1 to 10 that the
                            // model holds and converted to millimetres, so 0.0125 is shown as
                            // 12.50.
                            for (int n = 1; n <= 10; ++n)
                            {
                                if (jsonModel.Nodes?.Find(s => s.id == n) == null)
                                {
                                    continue;
                                }
                                // Displacements are read for the case chosen above, so every
                                // printed node refers to the same load case.
                                KernelOM.IRobotDisplacementData disp = structure.Results.Nodes.Displacements.Value(n, caseNumber);

                                Console.WriteLine("=====================");
                                Console.WriteLine("Node: {0}", n);
                                Console.WriteLine("---------------------");
                                Console.WriteLine("DX (mm): {0}", (disp.UX * 1000).ToString("####0.00"));
                                Console.WriteLine("DY (mm): {0}", (disp.UY * 1000).ToString("####0.00"));
                                Console.WriteLine("DZ (mm): {0}", (disp.UZ * 1000).ToString("####0.00"));
                            }
                            Console.WriteLine("=====================");
                        }
                    }
                }
            }

            // Saving happens even when analysis was skipped or failed, so the output file holds
            // the model either way.
            kernel.ProjectSaveAs(settings.Output);
            Console.WriteLine("RSA model saved: '{0}'", Path.GetFileName(settings.Output));

            return true;
        }
        #endregion
    }

}
