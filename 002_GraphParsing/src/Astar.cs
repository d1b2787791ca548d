/*
 * Runs an A* search between two nodes of a clustered Graph and turns the resulting node list into
 * a cost and a Mathematica plot command. InitializePath must run first. It resets the open and
 * closed sets and seeds the open set with the source's neighbours, both inside its cluster and
 * across InterClusterMatrix links. It then repeatedly closes the node MinCostNode returns and
 * relaxes that node's unclosed neighbours through AnalyzeNeighbour. Each closed QEntry keeps its
 * parent, so the path is rebuilt backwards from the destination. SetPathCost or
 * CalculatePathCostAndPathCommand then read that stored path.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Graph_Parsing
{
    /// <summary>
    /// One instance can serve many searches, because InitializePath reassigns the open list, closed
    /// list, path and counter on every call, while the Graph reference stays fixed from
    /// construction.
    /// </summary>
    class Astar
    {
        Graph myGraph;
        PriorityQ OpenList;
        /// <summary>
        /// Nodes whose cost is settled, keyed by NodeID; each entry's ParentID points one step back
        /// toward the source and drives the path rebuild.
        /// </summary>
        Dictionary<NodeID, QEntry> ClosedList;
        /// <summary>
        /// Endpoints of the current search, copied in by InitializePath and read by AddtoClosedList
        /// and AnalyzeNeighbour for the destination test and the heuristic.
        /// </summary>
        int SrcCID, SrcPID, DestCID, DestPID;
        /// <summary>
        /// Work counter: one for the source, one per closed node, and one each time
        /// AnalyzeNeighbour meets a node that is already in the open list.
        /// </summary>
        public int Num_Vertices;
        /// <summary>
        /// Source-to-destination node list from the last InitializePath; it is empty when no route
        /// was found and holds one node when source equals destination.
        /// </summary>
        public List<NodeID> path;
        public double Path_Cost;
        public String Shortest_Path;

        /// <summary>
        /// Sums the graph's EdgeCost over consecutive pairs, so a path A, B, C costs EdgeCost(A,B)
        /// + EdgeCost(B,C); a graph that overrides EdgeCost, such as an abstracted one, supplies
        /// its own stored costs here.
        /// </summary>
        public static double PathCost(Graph G, List<NodeID> Path)
        {
            double PathCost = 0.0;
            int PathCount = 1;
            NodeID Post;
            // Null, empty and one-node paths all give 0, so a caller that must tell "no route"
            // apart from "same node" has to check the count itself, as SetPathCost does.
            if (Path == null || Path.Count == 1) return 0.0;
            if (Path.Count == 0) return 0.0;

            for (PathCount = 1; PathCount <= Path.Count - 1; PathCount++)
            {
                Post = Path[PathCount];
                PathCost += G.EdgeCost(Path[PathCount - 1].ClusterID,
                        Path[PathCount - 1].PointID, Post.ClusterID, Post.PointID);
            }
            return PathCost;
        }
        /// <summary>
        ///  The constructor
        /// </summary>
        /// <param name="graph">For a real graph this constructor is passed a reference to a real Map, For Abstracted Graphs it is passed a reference top an Abstracted Graph</param>
        public Astar(Graph graph)
        {
            myGraph = graph;
            OpenList = new PriorityQ();
            ClosedList = new Dictionary<NodeID, QEntry>();
            Shortest_Path = "";
            path = new List<NodeID>();
            Path_Cost = 0;
            Num_Vertices = 0;
        }
        /// <summary>
        /// Used by the InitializePath function
        /// 
        /// </summary>
        /// <param name="node">node object to be added</param>
        /// <param name="entry">node properties to e added</param>
        /// <returns>Boolean value true if the node added is Destination</returns>
        public bool AddtoClosedList(NodeID node, QEntry entry)
        {
            // Dictionary.Add throws if the node is already closed, so only nodes taken from the
            // open list may be passed in.
            ClosedList.Add(node, entry);
            OpenList.Delete(node);
            if (node.ClusterID == DestCID && node.PointID == DestPID)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The main algorith, analyzes its immediate neighbours during path calculation
        /// </summary>
        /// <param name="nid">current node</param>
        /// <param name="min">previous node</param>
        private void AnalyzeNeighbour(NodeID nid, NodeID min)
        {
            QEntry temp;
            QEntry qTemp;
            double tempPathCost;
            // A node seen for the first time enters the open list with cost = parent cost + edge
            // cost and the straight-line estimate to the destination as its heuristic; e.g. parent
            // cost 4 and edge 3 give 7. min must already be closed, since its settled cost is the
            // base.
            if (!OpenList.Q.TryGetValue(nid, out temp))
            {
                qTemp = new QEntry(nid.ClusterID, nid.PointID,
                                    min.ClusterID, min.PointID,
                                    ClosedList[min].PathCost +
                                        myGraph.EdgeCost(min.ClusterID, min.PointID,
                                                    nid.ClusterID, nid.PointID),
                                    myGraph.EuclidCost(nid.ClusterID, nid.PointID,
                                                        DestCID, DestPID));
                OpenList.Add(qTemp);
            }
            else
            {
                // For a node already open, the route through min replaces the stored one only if
                // strictly cheaper: a stored 9 against 4 + 3 = 7 updates the cost to 7 and the
                // parent to min, while a tie keeps the older parent.
                tempPathCost = ClosedList[min].PathCost + myGraph.EdgeCost(min.ClusterID, min.PointID,
                                    nid.ClusterID, nid.PointID);
                if (OpenList.Q[nid].PathCost > tempPathCost)
                {
                    OpenList.Q.TryGetValue(nid, out qTemp);
                    qTemp._PathCost = tempPathCost;
                    qTemp._ParentID = min;
                    // The changed entry is written back under the same key by removing and
                    // re-adding it.
                    OpenList.Q.Remove(nid);
                    OpenList.Q.Add(nid, qTemp);
                }
                // Counted for every revisit of an open node, whether or not its cost improved.
                Num_Vertices++;
            }

        }
        /// <summary>
        /// Used by the SetPath Methods
        /// </summary>
        /// <param name="SrcCID">SourceClusterID</param>
        /// <param name="SrcPID">SourceNodeID</param>
        /// <param name="DestCID">DestClusterID</param>
        /// <param name="DestPID">DestNodeID</param>
        public void InitializePath(int SrcCID, int SrcPID, int DestCID, int DestPID)
        {
            List<NodeID> interPath;
            List<int> SrcClusterNodeList, DestClusterNodeList;
            NodeID pNode;
            QEntry qEntryTemp;
            this.SrcPID = SrcPID;
            this.SrcCID = SrcCID;
            this.DestCID = DestCID;
            this.DestPID = DestPID;
            // Fresh collections on every call discard the previous search, so a path list handed
            // out earlier is not altered by the next search.
            OpenList = new PriorityQ();
            ClosedList = new Dictionary<NodeID, QEntry>();
            path = new List<NodeID>();
            Num_Vertices = 0;

            // On a graph without links between clusters, if either end has no neighbours, path
            // stays empty, so SetPathCost reports -1 (no route). With links, an end may have only
            // links to other clusters, so the search decides.
            if (myGraph.InterClusterMatrix == null && (myGraph.clusters[SrcCID - 1].matrix[SrcPID].Count == 0 || myGraph.clusters[DestCID - 1].matrix[DestPID].Count == 0))
            {
                return;
            }
            // Source equal to destination yields a one-node path without searching, and
            // Num_Vertices stays 0.
            if ((SrcCID == DestCID) && (DestPID == SrcPID))
            {
                path.Add(new NodeID(SrcCID, SrcPID));
                return;
            }
            // Base Assigned the Source Node Values
            Num_Vertices++;
            // The source's -1 fields are never read as a parent cost: its neighbours are seeded
            // directly below, and because it is closed it is skipped whenever it reappears as a
            // neighbour.
            ClosedList.Add(new NodeID(SrcCID, SrcPID),
                new QEntry(SrcCID, SrcPID, -1, -1, -1, -1));

            SrcClusterNodeList = myGraph.clusters[SrcCID - 1].matrix[SrcPID];
            foreach (int nodeNumber in SrcClusterNodeList)
            {
                // Each in-cluster neighbour starts with the single edge to the source as its cost
                // and the straight-line estimate to the destination as its heuristic.
                qEntryTemp = new QEntry(SrcCID, nodeNumber,
                    SrcCID, SrcPID, myGraph.EdgeCost(SrcCID, nodeNumber, SrcCID, SrcPID),
                    myGraph.EuclidCost(SrcCID, nodeNumber, DestCID, DestPID));
                OpenList.Add(qEntryTemp);
            }
            // Links to other clusters are seeded the same way; without InterClusterMatrix the
            // search stays inside the source cluster.
            if (myGraph.InterClusterMatrix != null &&
                    myGraph.InterClusterMatrix.TryGetValue(new NodeID(SrcCID, SrcPID), out interPath))
            {
                foreach (NodeID nodeNumber in interPath)
                {
                    qEntryTemp = new QEntry(nodeNumber.ClusterID, nodeNumber.PointID,
                                SrcCID, SrcPID,
                                myGraph.EdgeCost(nodeNumber.ClusterID, nodeNumber.PointID, SrcCID, SrcPID),
                                myGraph.EuclidCost(nodeNumber.ClusterID, nodeNumber.PointID,
                                                    DestCID, DestPID));
                    OpenList.Add(qEntryTemp);
                }
            }
            bool noPath = false;
            for (; ; )
            {
                // An empty open list before the destination is closed means no route; path stays
                // empty and SetPathCost will report -1.
                if (OpenList.Q.Count == 0)
                {
                    noPath = true;
                    break;
                }
                pNode = OpenList.MinCostNode();

                // The chosen node moves from open to closed, fixing its cost and parent; stopping
                // as soon as the destination is closed leaves its parent chain complete.
                AddtoClosedList(pNode, OpenList.Q[pNode]);
                Num_Vertices++;
                if ((pNode.ClusterID == DestCID) && (pNode.PointID == DestPID))
                    break;
                // Logic to implement Connection to Other Nodes
                DestClusterNodeList = null;
                // TryGetValue lets a node with no adjacency entry simply contribute no in-cluster
                // neighbours.
                if (myGraph.clusters[pNode.ClusterID - 1].matrix.TryGetValue(pNode.PointID, out DestClusterNodeList))
                {
                    foreach (int nodeNumber in DestClusterNodeList)
                    {
                        // Closed nodes are never re-opened, so each node is expanded at most once.
                        if (ClosedList.TryGetValue(new NodeID(pNode.ClusterID, nodeNumber), out qEntryTemp))
                            continue;
                        AnalyzeNeighbour(new NodeID(pNode.ClusterID, nodeNumber), pNode);
                    }
                }
                if (myGraph.InterClusterMatrix != null &&
                    myGraph.InterClusterMatrix.TryGetValue(pNode, out interPath))
                {
                    foreach (NodeID nodeNumber in interPath)
                    {
                        if (ClosedList.TryGetValue(nodeNumber, out qEntryTemp))
                            continue;
                        AnalyzeNeighbour(nodeNumber, pNode);
                    }
                }
            }
            /////////////path calc
            if (noPath)
                return;
            // Follows ParentID links from the destination until the source is reached, then
            // reverses; e.g. parents D->C and C->S give D, C, S and then S, C, D.
            NodeID tempPath = new NodeID(DestCID, DestPID);
            path.Add(tempPath);
            while (true)
            {
                tempPath = ClosedList[tempPath].ParentID;
                path.Add(tempPath);
                if ((tempPath.ClusterID == SrcCID) && (tempPath.PointID == SrcPID))
                    break;
            }
            path.Reverse();
        }

        /// <summary>
        /// Used for After calculating the path, Calculates the Path Cost and Command
        /// </summary>
        /// <param name="label">label for the Path</param>
        public void CalculatePathCostAndPathCommand(String label)
        {
            // Uses the static PathCost directly, so an empty path gives 0 here rather than the -1
            // that SetPathCost would set.
            Path_Cost = PathCost(myGraph, path);
            this.GeneratePathCommand(label);
        }
        /// <summary>
        /// Used for Setting PathCost
        /// </summary>
        public void SetPathCost()
        {
            // Encodes the outcome in one number: -1 for no route, 0 for a one-node path, otherwise
            // the summed edge costs.
            if (path.Count == 0)
                Path_Cost = -1.0;
            else if (path.Count == 1)
                Path_Cost = 0.0;
            else
                Path_Cost = PathCost(myGraph, path);
        }
        // Generates Mathematica Command for the Show Path function
        private void GeneratePathCommand(String label)
        {
            // Stores the command for the path from the last search in Shortest_Path.
            Shortest_Path = GeneratePathCommand(path, myGraph, label);                       
        }
        public static String GeneratePathCommand(List<NodeID> path, Graph myGraph, String Label)
        {
            // Builds Show[...] from one labelled ListPlot marker per node, followed by a
            // ListLinePlot of two-point segments, then axes off, full plot range and the label.
            // PathCount counts down from the path length, so PathCount == Count - 1 marks the
            // first node.
            String ListOfPoints = "ListLinePlot[{";
            String PointsPlot = "Show[";
            int PathCount = path.Count;
            foreach (NodeID Point in path)
            {
                int PointX = myGraph.clusters[Point.ClusterID - 1].points[Point.PointID].x;
                int PointY = myGraph.clusters[Point.ClusterID - 1].points[Point.PointID].y;
                String PointName = myGraph.GetPointID(Point);
                PointsPlot += "ListPlot[{{" + PointX + "," + PointY + "}},PlotMarkers->{\"" + PointName + "\"}],";
                PathCount--;
                if (PathCount == path.Count - 1)
                {
                    // The first node opens the first segment.
                    ListOfPoints += "{{" + PointX + "," + PointY + "},";
                    // A one-node path closes its segment at the same point.
                    if (PathCount == 0)
                        ListOfPoints += "{" + PointX + "," + PointY + "}}}";
                }
                else
                {
                    // Each later node closes the open segment and, unless it is the last, opens
                    // the next one from itself; points P1, P2, P3 give
                    // {{{x1,y1},{x2,y2}},{{x2,y2},{x3,y3}}}.
                    ListOfPoints += "{" + PointX + "," + PointY + "}}";
                    if (PathCount == 0)
                        ListOfPoints += "}";
                    else
                        ListOfPoints += ",{{" + PointX + "," + PointY + "},";
                }
            }
            // The "]" added here closes ListLinePlot; the label is inserted exactly as given,
            // without quotes.
            PointsPlot += ListOfPoints + "],Axes -> False, PlotRange->All,PlotLabel->" + Label + "]";
            return PointsPlot;
        }
    }
}
