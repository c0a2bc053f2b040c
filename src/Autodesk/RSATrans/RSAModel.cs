/*
 * Builds a KernelOM structure from a parsed JsonModel in one call to Create, which runs its steps
 * in a fixed order. Nodes and bars first go into a structure cache, and the cache is applied to
 * the structure in one step. While bars are cached, their release, type, offset and inactive
 * settings are saved in lists, because those bars can only be looked up in the structure after the
 * cache is applied. Finite elements are created next, then panels are made on them. Load cases
 * follow, and these may look panels up again. Structure lines come last, and the first of them
 * also becomes a moving load route.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices;
using KernelOM;

namespace Autodesk.RSATrans
{
    internal class RSAModel
    {
        /// <summary>
        /// A panel name plus the ids of the elements it covers. CreatePanels fills one per non-3D
        /// model group, and SplitElemGroupsOnSection splits each group by section.
        /// </summary>
        internal class NamedModelGroup
        {
            public string Name;
            public List< int > List = new List< int >();
        };

        private readonly JsonModel                      jsonModel;
        private readonly IRobotStructure                structure;
        private readonly RobotKernel                    kernel;
        /// <summary>
        /// Nodes and bars are added here, not to the structure, and only become visible through
        /// structure lookups after ApplyCache in Create.
        /// </summary>
        private readonly RobotStructureCache            cache;
        /// <summary>
        /// Pairs of bar id and release label name, collected in CreateBars and set as labels in
        /// SetBarProperties.
        /// </summary>
        private readonly List< Tuple< int, string > >   barReleases  = new List< Tuple< int, string > >();
        /// <summary>
        /// Holds only bars whose type is not Basic.
        /// </summary>
        private readonly List< Tuple< int, MemberType > > barTypes  = new List< Tuple< int, MemberType > >();
        /// <summary>
        /// Pairs of bar id and offset label name. CreateOffsets applies them only to bars that end
        /// up non-truss with standard tension/compression.
        /// </summary>
        private readonly List< Tuple< int, string > >   barOffsets  = new List< Tuple< int, string > >();
        private readonly List< int >                    inactiveBars = new List< int >();

        // -----------------------------------------------------------------

        public RSAModel(IRobotStructure structure, JsonModel jsonModel, RobotKernel kernel)
        {
            this.structure  = structure;
            this.jsonModel  = jsonModel;
            this.kernel     = kernel;
            this.cache      = structure.CreateCache();
        }
        /// <summary>
        /// Always returns true; any failure surfaces as an exception from a step. SetBarProperties
        /// must run before CreateOffsets, because CreateOffsets reads the truss and
        /// tension/compression flags that SetBarProperties sets.
        /// </summary>
        public bool Create()
        {
            CreateNodes();
            CreateBars();
            // Must come before ApplySupportLabels and every bar lookup, since structure.Nodes.Get
            // and structure.Bars.Get only find cached items after this call.
            structure.ApplyCache(cache);
            ApplySupportLabels();
            // Counts every bar in the structure after the cache is applied, not just the JSON
            // bars.
            if (structure.Bars.GetAll().Count > 0)
            {
                SetBarProperties();
                CreateOffsets();
                CreateRigidLinks();
            }
            // Elements must exist before CreatePanels builds panels on them, and panels must exist
            // before CreateLoadCases looks up the panels that contain load elements.
            CreateFE();
            CreatePanels();
            CreateLoadCases();
            // Runs after the simple load cases, whose numbers are taken from their JSON ids, so
            // the moving case made by SetMovingLoadRoute from FreeNumber is numbered after them.
            CreateStructureLines();

            return true;
        }

        // -----------------------------------------------------------------

        private void CreateNodes()
        {
            // A null list prints nothing, while an empty list still prints the heading and a count
            // of 0.
            if (jsonModel.Nodes == null)
                return;
            Console.WriteLine("Processing nodes...");
            foreach (var node in jsonModel.Nodes)
            {
                // The JSON id becomes the node number, and bars, elements and rigid links refer to
                // nodes by these same numbers.
                cache.AddNode(node.id, node.x, node.y, node.z);
            }
            ConsoleHelper.WriteCount("node", jsonModel.Nodes.Count);
        }

        // -----------------------------------------------------------------

        private void CreateBars()
        {
            if (jsonModel.Bars == null)
                return;

            int barCount        = 0;
            int barReleaseCount = 0;
            int barOffsetCount  = 0;
            if (jsonModel.Bars.Count > 0)
                Console.WriteLine("Processing bars...");
            foreach (var bar in jsonModel.Bars)
            {
                // Sections must not be null here. A bar whose SectionId matches no section gets an
                // empty section name, and if several sections share the id the first one is used.
                List< JsonSection > sections    = jsonModel.Sections.Where(s => s.Id == bar.SectionId).ToList();
                string              sectionName = sections.Any() ? sections.First().Name : "";
                string              anchor      = "";
                
                // The anchor passed is always an empty string.
                cache.AddBar(bar.Id, bar.N1, bar.N2, sectionName, anchor, bar.Twist);
                ++barCount;

                if (jsonModel.BarReleases != null)
                {
                    // Matched on the release id with List.Find, so the first match wins. A bar
                    // whose ReleaseId matches no release gets no release label.
                    BarRelease? release = jsonModel.BarReleases.Find(r => r.id == bar.ReleaseId);
                    if (release != null)
                    {
                        barReleases.Add(new Tuple< int, string >(bar.Id, release.Name()));
                        ++barReleaseCount;
                    }
                }
                if (jsonModel.BarOffsets != null)
                {
                    // The offset's Name is saved as the label that CreateOffsets sets later.
                    JsonBarOffset? eccentricity = jsonModel.BarOffsets.Find(e => e.Id == bar.EccentricityId);
                    if (eccentricity != null) {
                        barOffsets.Add(new Tuple< int, string >(bar.Id, eccentricity.Name));
                        ++barOffsetCount;
                    }
                }
                MemberType memberType;
                // A null or unrecognized string gives Basic, for example "beam" becomes Basic and
                // "Tension_only" becomes Tension_Only.
                if (!Enum.TryParse(bar.Type, true, out memberType)) {
                    memberType  = MemberType.Basic;
                }

                if (memberType != MemberType.Basic) {
                    barTypes.Add(new Tuple< int, MemberType >(bar.Id, memberType));
                }

                if (bar.Inactive) {
                    inactiveBars.Add(bar.Id);
                }
            }

            // Each count is printed only when it is above zero.
            if (barCount > 0)
                ConsoleHelper.WriteCount("bar", barCount);
            if (barReleaseCount > 0)
                ConsoleHelper.WriteCount("bar release", barReleaseCount);
            if (barOffsetCount > 0)
                ConsoleHelper.WriteCount("bar offset", barOffsetCount);
        }

        // -----------------------------------------------------------------

        private void ApplySupportLabels()
        {
            if (jsonModel.Supports == null)
                return;
            // Numbering follows the support's position in the list, and the counter also advances
            // for skipped supports. For supports on node 5, marker 99 and node 7, node 5 gets
            // Support_1 and node 7 gets Support_3.
            int supportCount    = 1;
            foreach (var support in jsonModel.Supports) {
                string nodeLabel    = "Support_" + supportCount++;
                // Nodes must not be null when Supports is not null.
                if (jsonModel.Nodes.Find(n => n.id == support.Id) != null) {   // support only applicable to nodes (not markers)
                    structure.Nodes.Get(support.Id).SetLabel(IRobotLabelType.I_LT_NODE_SUPPORT, nodeLabel);
                }
            }
        }

         // -----------------------------------------------------------------

        private void SetBarProperties()
        {
            // Each list is applied by bar number through structure.Bars.Get, which is why these
            // lists are used only after ApplyCache.
            foreach (Tuple<int, string> entry in barReleases)
            {
                IRobotBar bar = structure.Bars.Get(entry.Item1) as IRobotBar;
                bar.SetLabel(IRobotLabelType.I_LT_BAR_RELEASE, entry.Item2);
            }
            
            foreach (int id in inactiveBars)
            {
                IRobotBar bar = structure.Bars.Get(id) as IRobotBar;
                bar.InactiveBar = true;
            }

            foreach (Tuple<int, MemberType> entry in barTypes)
            {
                IRobotBar bar = structure.Bars.Get(entry.Item1) as IRobotBar;
                // Truss keeps standard tension/compression with the truss flag. Compression_Only
                // and Tension_Only clear the truss flag. Cable is tension only with the truss
                // flag, which distinguishes it from Tension_Only.
                if (entry.Item2 == MemberType.Truss)
                {
                    bar.TensionCompression  = IRobotBarTensionCompression.I_BTC_STANDARD;
                    bar.TrussBar            = true;
                }
                else if (entry.Item2 == MemberType.Compression_Only)
                {
                    bar.TensionCompression  = IRobotBarTensionCompression.I_BTC_COMPRESSION_ONLY;
                    bar.TrussBar            = false;
                }
                else if (entry.Item2 == MemberType.Tension_Only)
                {
                    bar.TensionCompression  = IRobotBarTensionCompression.I_BTC_TENSION_ONLY;
                    bar.TrussBar            = false;
                }
                else if (entry.Item2 == MemberType.Cable)
                {
                    bar.TensionCompression  = IRobotBarTensionCompression.I_BTC_TENSION_ONLY;
                    bar.TrussBar            = true;
                }
            }
        }

        // -----------------------------------------------------------------

        private void CreateOffsets()
        {
            foreach (Tuple< int, string > pair in barOffsets)
            {
                IRobotBar bar = structure.Bars.Get(pair.Item1) as IRobotBar;
                // Truss, cable, tension-only and compression-only bars never get an offset label.
                // Basic bars and bars with an unmatched parsed type do.
                if (!bar.TrussBar && bar.TensionCompression == IRobotBarTensionCompression.I_BTC_STANDARD)
                {
                    bar.SetLabel(IRobotLabelType.I_LT_BAR_OFFSET, pair.Item2);
                }
            }
        }
        
        // -----------------------------------------------------------------
        
        private void CreateRigidLinks()
        {
            if (jsonModel.BarRigidLinks == null)
                return;
            if (jsonModel.BarRigidLinks.Count > 0)
                Console.WriteLine("Processing rigid links...");
            foreach (var link in jsonModel.BarRigidLinks)
            {
                // Makes one Set call per link, with N1 as the first argument and N2 passed as
                // text, under the same label every time.
                structure.Nodes.RigidLinks.Set(link.N1, link.N2.ToString(), Constants.RigidLinkLabel);
            }
            if (jsonModel.BarRigidLinks.Count > 0)
                ConsoleHelper.WriteCount("rigid link", jsonModel.BarRigidLinks.Count);
        }

        // -----------------------------------------------------------------

        private void CreateFE()
        {
            if (jsonModel.Elems == null)
                return;
            if (jsonModel.Elems.Count > 0)
                Console.WriteLine("Processing shell elements...");
            int elemCount   = 0;
            foreach(var elem in jsonModel.Elems)
            {
                // Inactive elements are never created, so later steps that fetch elements from the
                // structure must also skip them.
                if (elem.Inactive)
                    continue;   // skip inactive elements
                // A positive N4 makes a quadrilateral; zero or a negative value makes a triangle.
                int nodeCount   = (elem.N4 > 0 ? 4 : 3);

                // Holds the corner ids in the order they will be sent to Create; the axis search
                // below may rotate this queue.
                Queue<int> nodeQueue = new Queue<int>();
                nodeQueue.Enqueue(elem.N1);
                nodeQueue.Enqueue(elem.N2);
                nodeQueue.Enqueue(elem.N3);
                if (nodeCount == 4)
                    nodeQueue.Enqueue(elem.N4);

                // create a queue of points from the node ids (FE needs to start on x or y axis)
                Queue< Vector3 > pointQueue = new Queue< Vector3 >();
                {
                    // Every corner id must exist in Nodes, because the lookup result is
                    // dereferenced directly.
                    var node    = jsonModel.Nodes.Find(n => n.id == elem.N1);
                    pointQueue.Enqueue(new Vector3((float)node.x, (float)node.y, (float)node.z));
                }
                {
                    var node    = jsonModel.Nodes.Find(n => n.id == elem.N2);
                    pointQueue.Enqueue(new Vector3((float)node.x, (float)node.y, (float)node.z));
                }
                {
                    var node    = jsonModel.Nodes.Find(n => n.id == elem.N3);
                    pointQueue.Enqueue(new Vector3((float)node.x, (float)node.y, (float)node.z));
                }
                if (nodeCount == 4) {
                    var node    = jsonModel.Nodes.Find(n => n.id == elem.N4);
                    pointQueue.Enqueue(new Vector3((float)node.x, (float)node.y, (float)node.z));
                }
                // Repeats the first point at the end so that edge i runs from point i to point i+1
                // for all nodeCount edges, including the edge that closes the loop.
                pointQueue.Enqueue(pointQueue.ElementAt(0));

                // check if the element starts on the x or the y axis, and if need be shift nodes in the queue
                for (int axis = 0; axis < 2; ++axis)
                {
                    // Pick the edge most nearly along the positive global X axis, then Y. Here
                    // cosine is taken between edge and axis, and deviation is 0 for parallel,
                    // 1 for perpendicular and 2 for opposite. Any edge with a non-zero cosine and
                    // deviation under 2 qualifies. Y is therefore tried only when every edge is
                    // exactly perpendicular to X or degenerate, e.g. an element lying in the YZ
                    // plane.
                    Vector3 axisVector      = new Vector3(axis == 0 ? 1.0f : 0.0f, axis == 0 ? 0.0f : 1.0f, 0.0f);
                    // A value of -1 means no edge qualified for this axis.
                    int     iShiftCount     = -1;
                    double  smallestDeviation = 2;
                    for (int iPointInQueue = 0; iPointInQueue < nodeCount; ++iPointInQueue)
                    {
                        // A zero-length edge normalizes to NaN, and every comparison with NaN is
                        // false, so such an edge never qualifies.
                        Vector3 vector = Vector3.Normalize(Vector3.Subtract(pointQueue.ElementAt(iPointInQueue + 1), pointQueue.ElementAt(iPointInQueue)));
                        double  cosine          = Vector3.Dot(vector, axisVector);
                        double  deviation       = Math.Abs(cosine - 1.0);
                        double  epsilon         = Math.Abs(cosine * 0.00001);
                        if (deviation < smallestDeviation && Math.Abs(cosine) > epsilon)
                        {
                            smallestDeviation = deviation;
                            iShiftCount     = iPointInQueue;
                        }
                        // An edge already parallel to the axis within the relative tolerance ends
                        // the search, so the first such edge is kept.
                        if (deviation <= epsilon)
                            break;
                    }
                    // Rotates the ids so the chosen edge comes first. For corners A(0,0), B(0,1),
                    // C(1,1), D(1,0), edge A→B has cosine 0 and is skipped, while B→C has cosine 1
                    // and deviation 0, so iShiftCount is 1 and the order becomes B, C, D, A.
                    for (int count = 0; count < iShiftCount; ++count)
                        nodeQueue.Enqueue(nodeQueue.Dequeue());
                    // If neither axis finds an edge, the original corner order is kept.
                    if (iShiftCount > -1)
                        break;   // found axis => no need to test the 2nd axis
                }


                // The numbers array is created through Activator from the class id resolved by
                // Helper, then cast.
                RobotNumbersArray numbersArray  = (RobotNumbersArray)Activator.CreateInstance(Helper.GetTypeFromCLSID(new Guid("0E2B6D68-A3D8-46DC-98A7-F17B0BB5C55C")));
                numbersArray.SetSize(nodeCount);
                // The array is 1-based, so queue position 0 goes to index 1.
                for (int i = 0; i < nodeCount; ++i)
                    numbersArray.Set(i + 1, nodeQueue.ElementAt(i));
                // The finite element number is the JSON element id, which ProcessSingleElems
                // relies on when it fetches the element back.
                structure.FiniteElems.Create(elem.Id, numbersArray, false);
                ++elemCount;
            }
            // Called once, after all elements have been created.
            structure.FiniteElems.Update();

            if (elemCount > 0)
                ConsoleHelper.WriteCount("shell element", elemCount);
        }

        // -----------------------------------------------------------------

        private void CreatePanels()
        {
            // With no elements, ModelGroups is not read at all.
            if (jsonModel.Elems == null || jsonModel.Elems.Count == 0)
                return;
            Console.WriteLine("Processing panels...");
            
            List< NamedModelGroup >     namedModelGroups    = new List< NamedModelGroup >();
            // ModelGroups must not be null when there are elements.
            foreach (JsonModelGroup jsonModelGroup in jsonModel.ModelGroups)
            {
                if (jsonModelGroup.SurfaceType != "3D") // skip 3D surfaces as they are handled differently
                {
                    NamedModelGroup group   = new NamedModelGroup { Name = jsonModelGroup.Name };
                    // Only active elements are taken, since inactive ones were never created by
                    // CreateFE.
                    group.List.AddRange(jsonModel.Elems.Where(e => e.ModelGroupId == jsonModelGroup.Id)
                                                       .Where(e => e.Inactive == false)
                                                       .Select(e => e.Id));
                    // Groups with no active elements are dropped.
                    if (group.List.Count > 0)
                        namedModelGroups.Add(group);
                }
            }

            // Grouped panels are made first and record the element ids they consume.
            // ProcessSingleElems then makes one unnamed panel per active element left over whose
            // section has a material, including those of groups that produced no panels.
            List< int > processed_elem  = new List< int >();
            // Runs first so that processed_elem holds the consumed ids before ProcessSingleElems
            // runs.
            int panelCount  = this.ProcessGroupedElems(namedModelGroups, processed_elem);
            panelCount      += this.ProcessSingleElems(processed_elem);
            
            if (panelCount > 0)
                ConsoleHelper.WriteCount("panel", panelCount);
        }

        // -----------------------------------------------------------------

        private int GeneratePanels(string elemList, int sectionId, string panelName)
        {
            // The section must exist, because its MaterialId is read without a check.
            JsonSection section     = jsonModel.Sections.Find(s => s.Id == sectionId);
            if (section.MaterialId == 0)
                return 0;   // no material assigned, skip panels

            // The first free object number is used as the starting number for the new panels.
            int                 freePanelNumber     = structure.Objects.FreeNumber;
            // The element list is space-separated text such as "3 4 7"; an empty collection means
            // no panel could be made.
            RobotNumbersCollection   panelCollection     = structure.Objects.CreateOnFiniteElems(elemList, freePanelNumber);
            if (panelCollection.Count == 0)
                return 0;   // no valid panels
            
            // The material must exist for any section whose MaterialId is non-zero.
            JsonMaterial                material        = jsonModel.Materials.Find(m => m.Id == section.MaterialId);
            bool                        isOrthotropic   = material.IsOrthotropic();
            // For Depth 0.2 and material C30 this gives "Iso t=0.2 C30" or "Ortho t=0.2 C30", the
            // name FESectionLabels stored. Depth is formatted with the current culture, so a
            // comma-decimal culture gives "Iso t=0,2 C30".
            string                      thickness       = ( isOrthotropic ? "Ortho t=" : "Iso t=") + section.Depth.ToString() + " " + material.Name;

            // The collection is 1-based.
            for (int panelIndex = 1; panelIndex <= panelCollection.Count; ++panelIndex)
            {
                IRobotObjObject? panel = structure.Objects.Get(panelCollection.Get(panelIndex)) as IRobotObjObject;
                if (null != panel) {
                    // Grouped panels take the group name as template; single-element panels get an
                    // empty template.
                    panel.NameTemplate = panelName;
                    panel.SetLabel(IRobotLabelType.I_LT_PANEL_THICKNESS, thickness);
                }
                else {
                    Console.WriteLine("Warning: Unable to set element thickness (panel id: {0})", panelCollection.Get(panelIndex));
                }
            }

            // Counts every panel created, including those whose label could not be set. Callers
            // treat any value above zero as meaning the elements were consumed.
            return panelCollection.Count;
        }

        // -----------------------------------------------------------------

        private int ProcessSingleElems(List< int >processed_elem)
        {
            int panelCount  = 0;
            foreach (JsonElem elem in jsonModel.Elems)
            {
                // Skip unnecessary panels
                if (elem.Inactive || processed_elem.Contains(elem.Id))
                    continue;

                // Inactive elements are skipped above because they were never created, so this
                // lookup only asks for elements that exist. Each element becomes a one-element
                // list made from its number.
                IRobotFiniteElement? robotFiniteElement = structure.FiniteElems.Get(elem.Id) as IRobotFiniteElement;
                panelCount      += this.GeneratePanels(robotFiniteElement.Number.ToString(), elem.SectionId, "");
            }
            return panelCount;
        }

        // -----------------------------------------------------------------

        private int ProcessGroupedElems(List<NamedModelGroup> groups_in, List<int> processed_elem)
        {
            int                                         panelCount  = 0;
            // Each entry pairs a section id with the subgroup of elements that use it.
            var groups_out    = new List<KeyValuePair<int, NamedModelGroup>>();
            this.SplitElemGroupsOnSection(groups_in, groups_out);

            foreach (KeyValuePair<int, NamedModelGroup> pair in groups_out)
            {
                // Joins the ids with spaces, for example [3, 4, 7] becomes "3 4 7".
                string  elemList        = string.Join(" ", pair.Value.List);
                int count   = this.GeneratePanels(elemList, pair.Key, pair.Value.Name);
                // Elements are marked processed only when panels were made. A subgroup whose
                // section has no material leaves its elements for ProcessSingleElems.
                if (count > 0){
                    processed_elem.AddRange(pair.Value.List);	// elements consumed by panels => make sure they are not processed again
                    panelCount += count;
                }
            }
            return panelCount;
        }

        // -----------------------------------------------------------------

        private void SplitElemGroupsOnSection(List< NamedModelGroup > groups_in, List< KeyValuePair< int, NamedModelGroup > > groups_out)
        {
            foreach (var group in groups_in) {
                // A fresh dictionary is used for each group, so two groups that use the same
                // section give two separate entries. Group "Slab" with elements 1, 2 and 3 on
                // sections 10, 10 and 20 gives (10, "Slab", [1, 2]) and (20, "Slab", [3]).
                Dictionary< int, NamedModelGroup >  tempDict    = new Dictionary< int, NamedModelGroup >();
                foreach (int id in group.List)
                {
                    JsonElem? elem  = jsonModel.Elems.Find(e => e.Id == id);
                    // Ids not found among the JSON elements are ignored.
                    if (null != elem) {
                        NamedModelGroup?    subList;
                        if (tempDict.TryGetValue(elem.SectionId, out subList)) {
                            subList.List.Add(id);
                        }
                        else {
                            NamedModelGroup newList = new NamedModelGroup { Name = group.Name };
                            newList.List.Add(id);
                            tempDict.Add(elem.SectionId, newList);
                        }
                    }
                }
                foreach (var kvp in tempDict)
                {
                    groups_out.Add(new KeyValuePair< int, NamedModelGroup >(kvp.Key, kvp.Value));
                }
            }
        }

        // -----------------------------------------------------------------

        private void CreateStructureLines()
        {
            if (jsonModel.StructureLines == null || jsonModel.StructureLines.Count == 0)
                return;
            // The count is printed before processing and includes lines that are later skipped.
            ConsoleHelper.WriteCount("structure line", jsonModel.StructureLines.Count);

            foreach (StructureLine structureLine in jsonModel.StructureLines)
            {
                RobotGeoPolyline    geoPolyline     = kernel.CmpntFactory.Create(IRobotComponentType.I_CT_GEO_POLYLINE) as RobotGeoPolyline;
                RobotGeoSegmentArc? geoSegmentArc   = null;
                // Tracks arc points: 0 means no arc is open, 1 means an arc has its P1, and 2
                // means a second point is also held in arcX2, arcY2 and arcZ2.
                int     arcSegmentCount             = 0;
                double  arcX2, arcY2, arcZ2;
                arcX2 = arcY2 = arcZ2       = 0.0;
                for (int pointIndex = 0; pointIndex < structureLine.polyline.Count; ++pointIndex)
                {
                    StructureLinePoint point    = structureLine.polyline[pointIndex];
                    if (point.isArc)
                    {
                        if (0 == arcSegmentCount)
                        {
                            geoSegmentArc       = kernel.CmpntFactory.Create(IRobotComponentType.I_CT_GEO_SEGMENT_ARC) as RobotGeoSegmentArc;
                            geoSegmentArc.P1.Set(point.x, point.y, point.z);
                            geoSegmentArc.Div.Mode      = 2;
                            geoSegmentArc.Div.Length    = 1.0;       // divide arc in segments of max 1 m length
                            ++arcSegmentCount;
                        }
                        else if (1 == arcSegmentCount)
                        {
                            arcX2 = point.x;
                            arcY2 = point.y;
                            arcZ2 = point.z;
                            ++arcSegmentCount;
                        }
                        else // 2 == arcSegmentCount
                        {
                            // A third arc point closes the pending arc, using the held point as
                            // P2, and starts a new arc at the current point. Arc points a, b, c
                            // add the arc (a, b) and open a new arc at c.
                            geoSegmentArc.P2.Set(arcX2, arcY2, arcZ2);
                            geoPolyline.Add(geoSegmentArc as RobotGeoSegment);
                            geoSegmentArc           = kernel.CmpntFactory.Create(IRobotComponentType.I_CT_GEO_SEGMENT_ARC) as RobotGeoSegmentArc;
                            geoSegmentArc.P1.Set(point.x, point.y, point.z);
                            geoSegmentArc.Div.Mode      = 2;
                            geoSegmentArc.Div.Length    = 1.0;       // divide arc in segments of max 1 m length
                            arcSegmentCount         = 1;
                        }
                    }
                    else    // line
                    {
                        // A line point that follows two arc points first adds the pending arc with
                        // the held point as P2, then adds the line segment and resets the arc
                        // state.
                        if (2 == arcSegmentCount)
                        {
                            geoSegmentArc.P2.Set(arcX2, arcY2, arcZ2);
                            geoPolyline.Add(geoSegmentArc as RobotGeoSegment);
                            RobotGeoSegment segment     = kernel.CmpntFactory.Create(IRobotComponentType.I_CT_GEO_SEGMENT_LINE) as RobotGeoSegment;
                            // Each segment gets only its P1 set from the point.
                            segment.P1.Set(point.x, point.y, point.z);
                            geoPolyline.Add(segment);
                            arcSegmentCount         = 0;
                        }
                        else
                        {
                            RobotGeoSegment segment     = kernel.CmpntFactory.Create(IRobotComponentType.I_CT_GEO_SEGMENT_LINE) as RobotGeoSegment;
                            segment.P1.Set(point.x, point.y, point.z);
                            geoPolyline.Add(segment);
                        }
                    }


                }
                // Called before the segment count is checked below.
                geoPolyline.Initialize();
                // A line whose points produce no segments, such as an empty polyline, creates no
                // object.
                if (geoPolyline.Segments.Count > 0)
                {
                    int freeObjectNumber    = structure.Objects.FreeNumber;
                    RobotObjObject robotObjObject   = structure.Objects.Create(freeObjectNumber);
                    robotObjObject.Main.Geometry    = geoPolyline as RobotGeoObject;
                    robotObjObject.Initialize();
                    robotObjObject.Update();
                    // The same free number is used to create the object and to set its name
                    // template.
                    structure.Objects.SetNameTemplate(freeObjectNumber, structureLine.name);
                    if (structureLine.id == 1) {     // Heuristic: first structure line is set as moving load route
                        SetMovingLoadRoute(structureLine.name, freeObjectNumber);
                    }
                }
                else {
                    Console.WriteLine("WARNING: Structure line '{0}' has no segments - skipping", structureLine.name);
                }
            }
        }

        // -----------------------------------------------------------------

        private void SetMovingLoadRoute(string name, int id)
        {
            // The case number comes from FreeNumber, and the case nature is always accidental.
            RobotMobileCase         movingLoadCase  = structure.Cases.CreateMobile(structure.Cases.FreeNumber, name, IRobotCaseNature.I_CN_ACCIDENTAL);
            RobotMobileCaseRoute    route           = movingLoadCase.GetRoute();
            // The route geometry refers to the structure line object by its object number.
            route.Geometry          = id;
            // Only the factors at index 1 are set, and only when they exist; both are set to 1.0.
            RobotMobileCaseSegmentFactors   segmentFactors  = route.GetFactors(1);
            if (segmentFactors != null) {
                segmentFactors.VL   = 1.0;
                segmentFactors.VR   = 1.0;
                route.SetFactors(1, segmentFactors);
            }
            // Loads act along negative global Z, with a step of 1.0.
            route.LoadDirection.Set(0.0, 0.0, -1.0);
            route.Step  = 1.0;
            // Changes made to route are passed back here, after all of them are set.
            movingLoadCase.SetRoute(route);
        }

        // -----------------------------------------------------------------

        private void CreateLoadCases()
        {
            if (jsonModel.LoadCases == null || jsonModel.LoadCases.Count == 0)
                return;
            Console.WriteLine("Processing load cases...");
            foreach (JsonLoadCase loadCase in jsonModel.LoadCases)
            {
                // The JSON nature is shifted down by one before the cast, so Nature 1 becomes enum
                // value 0. Every case uses the JSON id as its number and is static linear.
                RobotSimpleCase simpleCase = structure.Cases.CreateSimple(loadCase.Id, loadCase.Name, (IRobotCaseNature)(loadCase.Nature - 1), IRobotCaseAnalizeType.I_CAT_STATIC_LINEAR);
                IRobotLoadRecord?   loadRecord      = null;
                int recordId = 0;
                // Type 3 adds a bar uniform record and type 4 adds a uniform surface record. Any
                // other type creates the case with no record.
                switch (loadCase.Type)
                {
                    case 3:     // bar
                        recordId = simpleCase.Records.New(IRobotLoadRecordType.I_LRT_BAR_UNIFORM);
                        loadRecord  = simpleCase.Records.Get(recordId);
                        // Indices 0 to 5 take Fx, Fy, Fz, Mx, My and Mz in that order.
                        loadRecord!.SetValue(0, loadCase.Fx);
                        loadRecord.SetValue(1, loadCase.Fy);
                        loadRecord.SetValue(2, loadCase.Fz);
                        loadRecord.SetValue(3, loadCase.Mx);
                        loadRecord.SetValue(4, loadCase.My);
                        loadRecord.SetValue(5, loadCase.Mz);
                        if (loadCase.Members != null && loadCase.Members.Any())
                            loadRecord.Objects.FromText(string.Join(" ", loadCase.Members));
                        break;
                    case 4:     // surface
                        recordId = simpleCase.Records.New(IRobotLoadRecordType.I_LRT_UNIFORM);
                        loadRecord  = simpleCase.Records.Get(recordId);
                        loadRecord!.SetValue(0, loadCase.Fx);
                        loadRecord.SetValue(1, loadCase.Fy);
                        loadRecord.SetValue(2, loadCase.Fz);
                        loadRecord.SetValue(3, loadCase.Mx);
                        loadRecord.SetValue(4, loadCase.My);
                        loadRecord.SetValue(5, loadCase.Mz);
                        // Sections take priority over Members. Every JSON element with a listed
                        // section id is added to the record through FromText.
                        if (loadCase.Sections != null && loadCase.Sections.Any())
                        {
                            List<int> elements = new List<int>();
                            foreach (var sectionId in loadCase.Sections)
                            {
                                elements.AddRange(jsonModel.Elems.Where(s => s.SectionId == sectionId).Select(s => s.Id));
                            }
                            loadRecord.Objects.FromText(string.Join(" ", elements));
                        }
                        else if (loadCase.Members != null && loadCase.Members.Any())
                        {
                            // Here Members are read as finite element numbers and then replaced by
                            // the numbers of the panels that contain any of them.
                            List< int >  elementList     = GetLoadcaseElements(loadCase);
                            List< int >  panelNumberList = GetAssociatedPanels(elementList);
                            if (panelNumberList.Count > 0)
                                loadRecord.Objects.AddText(string.Join(" ", panelNumberList));
                        }
                        break;
                    default:
                        break;
                }
            }
            if (jsonModel.LoadCases.Count > 0)
                ConsoleHelper.WriteCount("load case", jsonModel.LoadCases.Count);
        }

        // -----------------------------------------------------------------

        private List< int > GetLoadcaseElements(JsonLoadCase loadCase)
        {
            List< int >   elements        = new List< int >();
            // The selection returned by Selections.Get is shared, and GetAssociatedPanels uses the
            // same one.
            RobotSelection elementSelection  = structure.Selections.Get(IRobotObjectType.I_OT_FINITE_ELEMENT);
            elementSelection.FromText(string.Join(" ", loadCase.Members));
            for (int elementSelectionIndex = 1; elementSelectionIndex <= elementSelection.Count; ++elementSelectionIndex)
            {
                IRobotFiniteElement? finiteElement = structure.FiniteElems.Get(elementSelection.Get(elementSelectionIndex)) as IRobotFiniteElement;
                elements.Add(finiteElement.Number);
            }
            // Clears the shared selection so these ids do not carry over into the next use of it.
            elementSelection.Clear();
            return elements;
        }

        // -----------------------------------------------------------------

        private List< int > GetAssociatedPanels(List< int > elementList)
        {
            List< int >   panelNumberList = new List< int >();
            // Selects every panel in the structure, so the cost grows with the number of panels
            // times the number of elements.
            RobotSelection panelSelection    = structure.Selections.CreateFull(IRobotObjectType.I_OT_PANEL);
            IRobotCollection panels            = structure.Objects.GetMany(panelSelection);
            for (int panelIndex = 1; panelIndex <= panels.Count; ++panelIndex)
            {
                IRobotObjObject? panel                      = panels.Get(panelIndex) as IRobotObjObject;
                RobotSelection elementSelection     = structure.Selections.Get(IRobotObjectType.I_OT_FINITE_ELEMENT);
                // Loads the panel's own element list as text into the shared element selection.
                elementSelection.FromText(panel.FiniteElems);
                foreach (int elementNumber in elementList)
                {
                    // Breaks on the first element found, so each panel is listed at most once.
                    if (elementSelection.Contains(elementNumber)) {
                        panelNumberList.Add(panel.Number);
                        break;
                    }
                }
                elementSelection.Clear();
            }
            panelSelection.Clear();

            return panelNumberList;
        }
    }
};
