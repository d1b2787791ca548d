/*
 * Builds an abstracted one-cluster graph over the boundary nodes of a clustered Graph and uses it
 * to find and expand routes between clusters. The constructor renumbers boundary nodes from 1. It
 * joins boundary nodes linked across clusters, and joins each reachable pair within a cluster
 * through a shortcut whose cost and node list come from a search on that cluster alone. Cost
 * overrides let Astar and Dijkstra run on this graph. HLSP searches it, ConvertHLSP expands the
 * result using stored shortcut paths, and StoreInterClusterShortestPaths caches both directions
 * for every cluster pair.
 */
using System;
using System.Collections.Generic;

namespace Graph_Parsing
{    
    //The new algo calls for a key for the map to decribe the end points of an inter edge
    
    class PathEndPoints
    {
        /// <summary>
        /// Start and end point IDs of an intra-cluster shortcut, in G's numbering; order matters,
        /// since each direction is stored under its own key.
        /// </summary>
        public int StartNodeID;
        public int EndNodeID;
        public PathEndPoints(int SID,int EID){
            StartNodeID = SID;
            EndNodeID = EID;
        }
    }
    //comparitor function for hashing
    class EqualityComparer : IEqualityComparer<PathEndPoints>
    {
        /// <summary>
        /// Two keys are equal only when both ends match in the same order, so (3,5) and (5,3) are
        /// different keys.
        /// </summary>
        public bool Equals(PathEndPoints k1, PathEndPoints k2)
        {
            if (k1.StartNodeID == k2.StartNodeID && k1.EndNodeID == k2.EndNodeID) return true;
            else return false;
        }
        public int GetHashCode(PathEndPoints key)
        {
            // XOR ignores order, so (3,5) and (5,3) both hash to 6 and share a bucket while Equals
            // still tells them apart; any (a,a) hashes to 0.
            return key.StartNodeID ^ key.EndNodeID;
        }
    }

    /// <summary>
    /// Adds boundary mapping and cost overrides on top of RealMap; the whole abstract graph is held
    /// in a single cluster with ID 1.
    /// </summary>
    class HigherLevelGraph : RealMap
    {

        //m Map CIDPID-> _PID to PID->CIDPID to map nodes to themselves as in higher level graph
        public Dictionary<NodeID, int> Mapping;
        /// <summary>
        /// Maps an abstract ID back to G's cluster and point; every cost, name and conversion
        /// lookup below goes through it.
        /// </summary>
        public Dictionary<int, NodeID> ReverseMapping;
        /// <summary>
        /// True only when G is exactly a RealMap; it decides whether costs are measured by the base
        /// RealMap on G's points or by baseEdgeCost and baseEuclidCost on abstract IDs.
        /// </summary>
        bool isReal;
        /// <summary>
        /// Cluster count of G; StoreInterClusterShortestPaths treats cluster IDs as running from 1
        /// to this value.
        /// </summary>
        int numClusters;

        /// <summary>
        /// Costs of the intra-cluster shortcuts, keyed by abstract IDs in the (first, second) order
        /// of the constructor's pair loop.
        /// </summary>
        Dictionary<EndPts, double> Cost;

        // this hashtable stores the paths between the two points 'like' a parent child table
        public Dictionary<int, Dictionary<PathEndPoints,List<NodeID>>> PathsConnectingBoundaryPoints;
        
        /// <summary>
        /// Total search work, summed from the Num_Vertices of every search that the constructor and
        /// ClosestBoundaryNode run.
        /// </summary>
        public int Num_Vertices;

        //m the original graph referenced
        Graph originalGraph;

        public override double EdgeCost(int SrcCID, int SrcPID, int DestCID, int DestPID)
        {
            double val;
            // Only the PIDs form the key, since every abstract node sits in cluster 1. A stored
            // shortcut cost wins; otherwise, on a real map, both abstract IDs are translated back
            // and the base class measures between G's points.
            if (Cost.TryGetValue(new EndPts(SrcPID, DestPID), out val))
            {
                return val;
            }
            else
            {
                if (isReal)
                {
                    return base.EdgeCost(ReverseMapping[SrcPID].ClusterID, ReverseMapping[SrcPID].PointID, 
                                            ReverseMapping[DestPID].ClusterID, ReverseMapping[DestPID].PointID);
                }
                return baseEdgeCost(SrcCID, SrcPID, DestCID, DestPID);
            }
        }

        public override double EuclidCost(int SrcCID, int SrcPID, int DestCID, int DestPID)
        {
            // No stored table is consulted here: the estimate is always measured, on G's points
            // for a real map and on abstract IDs otherwise.
            if (isReal) return base.EuclidCost(ReverseMapping[SrcPID].ClusterID, ReverseMapping[SrcPID].PointID, ReverseMapping[DestPID].ClusterID, ReverseMapping[DestPID].PointID);
            else return baseEuclidCost(SrcCID, SrcPID, DestCID, DestPID);
        }
        public override String GetPointID(NodeID node)
        {
            // Shows G's point ID followed by the abstract ID, e.g. G's point 42 with abstract ID 7
            // gives "42(7)".
            return ReverseMapping[node.PointID].PointID + "(" + node.PointID + ")";
        }
        public override String GetPointID(int CID, int PID)
        {
            return GetPointID(new NodeID(CID, PID));
        }
        //m The Constructor
        public HigherLevelGraph(Graph G, bool djk)
            : base(true)
        {
            //Declaring Intra Edges inside this cluster
            Cluster HigherCluster;
            Graph graphForShortestPaths;
            int newPID;

            // The exact type name is compared, so only a RealMap itself, not a subclass, counts as
            // real; a real source also gets a connection object built from City.DBPath.
            if (G.GetType().ToString().Equals("Graph_Parsing.RealMap"))
            {
                isReal = true;
                ConnectionString = "Provider=Microsoft.Jet.Oledb.4.0;" + City.DBPath;
                oConn = new System.Data.OleDb.OleDbConnection(ConnectionString);
            }
            else
            {
                isReal = false;
            }

            Num_Vertices = 0;
            numClusters = G.clusters.Count;
            originalGraph = G;
            // A single-cluster graph is reused as is; Mapping, ReverseMapping, Cost and
            // PathsConnectingBoundaryPoints are only created in the multi-cluster branch.
            if (G.clusters.Count == 1)
                clusters.Add(G.clusters[0]);
            else
            {
                // The abstract graph is assembled in HigherCluster and added as the only cluster
                // once all its edges are in.
                HigherCluster = new Cluster();
                HigherCluster.clusterID = 1;
                clusters = new List<Cluster>();
                maxX = G.maxX;
                maxY = G.maxY;
                Mapping = new Dictionary<NodeID, int>();
                ReverseMapping = new Dictionary<int, NodeID>();
                Cost = new Dictionary<EndPts, double>();
                //m better Dictionaries than maps 
                PathsConnectingBoundaryPoints = new Dictionary<int,Dictionary<PathEndPoints,List<NodeID>>>();
                newPID = 0;
                //The Boundary inter and the Children inter of the clusters taken together are the Boundary Points of the cluster.
                //The reason for creating and IDs set are 1. it has unique PointIDs 2. We do not want to calculate the distance between two
                //points before hand.
                foreach (KeyValuePair<NodeID, List<NodeID>> InterMap in G.InterClusterMatrix)
                {
                    // Each key of InterClusterMatrix becomes one abstract point with the next ID
                    // counting from 1, keeping G's coordinates so Euclidean estimates stay
                    // meaningful; e.g. the third boundary node seen gets ID 3 and an empty
                    // adjacency list.
                    Point tempPoint = new Point();
                    tempPoint.id = ++newPID;
                    tempPoint.x = G.clusters[InterMap.Key.ClusterID - 1].points[InterMap.Key.PointID].x;
                    tempPoint.y = G.clusters[InterMap.Key.ClusterID - 1].points[InterMap.Key.PointID].y;
                    //Point Addition
                    HigherCluster.points.Add(tempPoint.id, tempPoint);
                    //Mapping Add
                    Mapping.Add(new NodeID(InterMap.Key.ClusterID, InterMap.Key.PointID), tempPoint.id);
                    ReverseMapping.Add(tempPoint.id, new NodeID(InterMap.Key.ClusterID, InterMap.Key.PointID));
                    //Empty maps in Matrix
                    HigherCluster.matrix.Add(tempPoint.id, new List<int>());
                }

                // Each inter-cluster edge is translated to abstract IDs and becomes an adjacency
                // in both directions; the edges table gets one entry per pair, keyed as (Dest,
                // Src).
                foreach (KeyValuePair<InterClusterEndPts, int> InterMap in G.InterClusterEdges)
                {
                    NodeID interEdge1 = new NodeID(InterMap.Key.Cid1, InterMap.Key.Pid1);
                    NodeID interEdge2 = new NodeID(InterMap.Key.Cid2, InterMap.Key.Pid2);
                    int SrcPoint;
                    int DestPoint;
                    int intVal;
                    EndPts tmp;
                    Mapping.TryGetValue(interEdge1, out SrcPoint);
                    Mapping.TryGetValue(interEdge2, out DestPoint);
                    tmp = new EndPts(DestPoint, SrcPoint);
                    if(!HigherCluster.edges.TryGetValue(tmp,out intVal))
                    {
                        HigherCluster.edges.Add(tmp, 1);
                    }
                    HigherCluster.matrix[SrcPoint].Add(DestPoint);
                    HigherCluster.matrix[DestPoint].Add(SrcPoint);
                }

                //Go through each Cluster and input intra edges for Clusters

                foreach (Cluster Cluster in G.clusters)
                {
                    // The per-cluster search graph has the same type as G, so a real map is
                    // searched with real costs.
                    if (G.GetType().ToString().Equals("Graph_Parsing.RealMap"))
                    {
                        graphForShortestPaths = new RealMap();
                    }
                    else
                    {
                        graphForShortestPaths = new Graph();
                    }
                    // The cluster object is shared with G, so its ID is saved first and then set
                    // to 1, letting the searches index clusters[ID - 1]; it is restored after the
                    // pair loop or before the early continue.
                    graphForShortestPaths.clusters.Add(Cluster);
                    int ClusterID = Cluster.clusterID;
                    graphForShortestPaths.clusters[0].clusterID = 1;
                    //Cost List IMP
                    Dictionary<PathEndPoints, List<NodeID>> Temp = new Dictionary<PathEndPoints, List<NodeID>>(new EqualityComparer());

                    //Get The Inter Cluster Matching Nodes.
                    List<int> Nodes = new List<int>();
                    // Collects G's point IDs of this cluster's boundary nodes.
                    foreach (KeyValuePair<NodeID, List<NodeID>> Node in G.InterClusterMatrix)
                    {
                        if (Node.Key.ClusterID != ClusterID)
                            continue;
                        Nodes.Add(Node.Key.PointID);
                    }
                    // With one boundary node there is no pair to join, and no entry is added to
                    // PathsConnectingBoundaryPoints for this cluster.
                    if (Nodes.Count == 1)
                    {
                        Cluster.clusterID = ClusterID;
                        continue;
                    }
                    // Each unordered pair is searched once because Node2 starts after Node1; 4
                    // boundary nodes give 6 searches.
                    for (int Node1 = 0; Node1 < Nodes.Count; Node1++)
                    {
                        for (int Node2 = Node1 + 1; Node2 < Nodes.Count; Node2++)
                        {

                            double val = -1;
                            List<NodeID> pathNodes = null;
                            //use Djkstra's
                            if (djk)
                            {
                                
                                // Both branches run on the relabelled one-cluster graph, so start
                                // and end both carry cluster ID 1.
                                Dijkstra ECA = new Dijkstra(graphForShortestPaths);
                                ECA.InitializePath("EdgeCluster", new NodeID(Cluster.clusterID, Nodes[Node1]),
                                                                    new NodeID(Cluster.clusterID, Nodes[Node2]));
                                ECA.SetPathCost();
                                val = ECA.Path_Cost;
                                pathNodes = ECA.Path;
                                Num_Vertices += ECA.Num_Vertices;

                            }
                            //or A*
                            if (!djk)
                            {
                                Astar ECA = new Astar(graphForShortestPaths);
                                ECA.InitializePath(Cluster.clusterID, Nodes[Node1], Cluster.clusterID, Nodes[Node2]);
                                ECA.SetPathCost();
                                val = ECA.Path_Cost;
                                pathNodes = ECA.path;
                                Num_Vertices += ECA.Num_Vertices;
                            }
                            // A pair with no route (-1) or a zero cost gets no shortcut.
                            if (val <= 0) continue;
                            int SrcPoint, DestPoint;
                            Mapping.TryGetValue(new NodeID(ClusterID, Nodes[Node1]), out SrcPoint);
                            Mapping.TryGetValue(new NodeID(ClusterID, Nodes[Node2]), out DestPoint);
                            // The shortcut appears in both adjacency lists, but its cost is stored
                            // only under (SrcPoint, DestPoint).
                            HigherCluster.matrix[SrcPoint].Add(DestPoint);
                            HigherCluster.matrix[DestPoint].Add(SrcPoint);
                            Cost.Add(new EndPts(SrcPoint, DestPoint), val);

                            // Calculates the Correspondence
                            EndPts tmp;
                            tmp = new EndPts(SrcPoint, DestPoint);
                            // edges records the shortcut with value 1, like the inter-cluster
                            // entries.
                            HigherCluster.edges.Add(tmp, 1);
                            
                            // Store the path connecting the boundary points (which is an intra edge)
                            
                            List<NodeID> thePath = new List<NodeID>();
                            // The search returned nodes labelled with cluster 1, so each is
                            // rebuilt with the saved cluster ID before being stored.
                            foreach (NodeID posPath in pathNodes)
                            {
                                NodeID entry = new NodeID(ClusterID, posPath.PointID);
                                thePath.Add(entry);
                            } 

                            // Keys use G's point IDs: the forward path goes under (Node1, Node2)
                            // and a reversed copy under (Node2, Node1), so ConvertHLSP can expand
                            // the shortcut in either direction.
                            PathEndPoints key1, key2;
                            key1 = new PathEndPoints(Nodes[Node1], Nodes[Node2]);
                            key2 = new PathEndPoints(Nodes[Node2], Nodes[Node1]);
                            Temp.Add(key1, thePath);
                                // here we add the reverse path for the query faced.


                            List<NodeID> newThePath = new List<NodeID>(thePath);
                            newThePath.Reverse();
                            Temp.Add(key2, newThePath);
                        }
                    }
                    // Stored under the saved cluster ID, which is the key ConvertHLSP looks up.
                    PathsConnectingBoundaryPoints.Add(ClusterID, Temp);
                    // Restores the saved ID so G's cluster is left as it was found.
                    Cluster.clusterID = ClusterID;
                }
                clusters.Add(HigherCluster);

            }
        }

        /// <summary>
        /// Finds the closest Boundary Node for a start or end point
        /// </summary>
        /// <param name="N">Start or End Point</param>
        /// <param name="G">Reference to be the original graph (HLSP) passed</param>
        /// <returns>The Pathto Thr Closet Boundary Node and the points themselves</returns>
        public PathToClosestBoundary ClosestBoundaryNode(NodeID N, Graph G, bool djk)
        {
            // -1 is the "nothing chosen yet" marker. If the cluster has no boundary node that can
            // be reached, pid stays -1 and the path comes back empty.
            double minCost = -1;
            int pid = -1;
            
            List<NodeID> pidPath = new List<NodeID>();
            double tempCost = -1;
            List<NodeID> position;
            // One searcher serves every candidate; for A*, InitializePath gives each call a fresh
            // path list, so the list kept in pidPath is not altered by later candidates.
            Dijkstra D = null;
            Astar A = null;
            if (djk)
                D = new Dijkstra(G);
            else A = new Astar(G);
            foreach (KeyValuePair<int, Point> point in clusters[0].points)
            {
                // Only boundary nodes in N's own cluster are candidates, and each search runs on G
                // in G's numbering.
                if (ReverseMapping[point.Key].ClusterID != N.ClusterID)
                    continue;
                // Dijkstra vs A* cval vs A
                if (djk)
                {
                    D.InitializePath("ECA", N, ReverseMapping[point.Key]);
                    D.SetPathCost();
                    tempCost = D.Path_Cost;
                    position = D.Path;
                    Num_Vertices += D.Num_Vertices;
                }
                else
                {
                    A.InitializePath(N.ClusterID, N.PointID, ReverseMapping[point.Key].ClusterID, ReverseMapping[point.Key].PointID);
                    A.SetPathCost();
                    tempCost = A.Path_Cost;
                    position = A.path;
                    Num_Vertices += A.Num_Vertices;
                }
                // An unreachable boundary node (cost -1) is passed over. The first reachable one is
                // taken, and later candidates only need a lower cost.
                if (tempCost == -1)
                    continue;
                if (minCost == -1)
                {
                    minCost = tempCost;
                    pid = point.Key;
                    pidPath = position;
                    continue;
                }
                // A cost of 0, which arises when N is itself a boundary node, is accepted and
                // cannot be beaten by a later candidate.
                if (tempCost < minCost)
                {
                    minCost = tempCost;
                    pid = point.Key;
                    pidPath = position;
                }

            }
            // pid is the abstract ID of the chosen boundary node, and pidPath runs from N to it in
            // G's numbering.
            PathToClosestBoundary PBPTemp = new PathToClosestBoundary(pid, pidPath);
            return PBPTemp;
            
        }
        /// <summary>
        /// For the Given Cluster ID it gives its boundary Node IDs as a list
        /// </summary>
        /// <param name="ClusterID"></param>
        /// <returns>A List of Boundary Node ids</returns>
        public List<int> BoundaryNodes(int ClusterID)
        {
            List<int> BoundaryPointList = new List<int>();
            // Returns G's point IDs, in the enumeration order of the abstract points.
            foreach (KeyValuePair<int, Point> pnt in clusters[0].points)
            {
                if (ReverseMapping[pnt.Key].ClusterID == ClusterID)
                {
                    BoundaryPointList.Add(ReverseMapping[pnt.Key].PointID);
                }
            }
            return BoundaryPointList;
        }
        /// <summary>
        /// Higher Level Shortest Paths
        /// </summary>
        /// <param name="SourceCluster">Source Cluster ID</param>
        /// <param name="DestCluster">Dest Cluster ID</param>
        /// <param name="djk">Tells Which Algorithm to use</param>
        /// <returns>The Heigher Level Shortest Path between two ClusterIDs in their Abstracted Points</returns>
        public List<NodeID> HLSP(int SourceCluster, int DestCluster, bool djk)
        {
            // Gathers the abstract IDs of both clusters' boundary nodes; every source-destination
            // pair is then searched, so 2 and 3 boundary nodes mean 6 searches.
            List<int> SourceBoundaryList = new List<int>();
            List<int> DestBoundaryList = new List<int>();
            foreach (KeyValuePair<int, Point> pnt in clusters[0].points)
            {
                if (ReverseMapping[pnt.Key].ClusterID == SourceCluster)
                    SourceBoundaryList.Add(pnt.Key);
                if (ReverseMapping[pnt.Key].ClusterID == DestCluster)
                    DestBoundaryList.Add(pnt.Key);
            }
            double minCost = -1;
            List<NodeID> minPath = null;
            foreach (int SrcID in SourceBoundaryList)
            {
                foreach (int DestID in DestBoundaryList)
                {
                    if (!djk)
                    {
                        // The search runs on this graph in cluster 1, so the EdgeCost and
                        // EuclidCost overrides above supply the costs.
                        Astar AnEQA = new Astar(this);
                        AnEQA.InitializePath(1, SrcID, 1, DestID);
                        AnEQA.SetPathCost();
                        // A cost of 0 or less means no route or the same node, and is skipped.
                        if (AnEQA.Path_Cost <= 0) continue;
                        if (minCost == -1)
                        {
                            minCost = AnEQA.Path_Cost;
                            minPath = AnEQA.path;
                        }
                        else
                        {
                            if (AnEQA.Path_Cost < minCost)
                            {
                                minCost = AnEQA.Path_Cost;
                                minPath = AnEQA.path;
                            }
                        }
                    }
                    else
                    {
                        Dijkstra An = new Dijkstra(this);
                        An.InitializePath("ModECA", new NodeID(1, SrcID), new NodeID(1, DestID));
                        An.SetPathCost();
                        if (An.Path_Cost <= 0) continue;
                        if (minCost == -1)
                        {
                            minCost = An.Path_Cost;
                            minPath = An.Path;
                        }
                        else
                        {
                            if (An.Path_Cost < minCost)
                            {
                                minCost = An.Path_Cost;
                                minPath = An.Path;
                            }
                        }
                    }
                }
            }
            // Null when no pair had a positive-cost route; otherwise a path of abstract IDs.
            return minPath;

        }

        /// <summary>
        /// Convert the Higher Level Path 
        /// </summary>
        /// <param name="calculatedPath">The Higher Level Path Calcualted by A* or Dijkstra's</param>
        /// <returns>HLSP'ed path</returns>
        private List<NodeID> ConvertHLSP(List<NodeID> calculatedPath)
        {
            // Expands an abstract path into G's nodes. Consecutive nodes in the same cluster are
            // replaced by the stored shortcut path, while a cluster crossing adds only nodes that
            // no neighbouring expansion covers. E.g. A, B in cluster 1 and then C, D in cluster 2
            // give A, path A..B, path C..D, D, which the final pass reduces to A..B followed by
            // C..D.
            List<NodeID> returnNodes = new List<NodeID>();
            returnNodes.Add(new NodeID(ReverseMapping[calculatedPath[0].PointID].ClusterID,
                    ReverseMapping[calculatedPath[0].PointID].PointID));

            for (int Node = 1; Node <= calculatedPath.Count - 1; Node++)
            {
                int clusterID_Curr = ReverseMapping[calculatedPath[Node].PointID].ClusterID; //m ClusterID of calc path
                // Same cluster on both sides means the step was a shortcut; its stored path is
                // looked up by G's point IDs and already includes both ends.
                if (ReverseMapping[calculatedPath[Node - 1].PointID].ClusterID == clusterID_Curr)
                {
                    int[] Key = new int[2];
                    Key[0] = ReverseMapping[calculatedPath[Node - 1].PointID].PointID;
                    Key[1] = ReverseMapping[calculatedPath[Node].PointID].PointID;

                    PathEndPoints keyEndPoints = new PathEndPoints(Key[0], Key[1]);
                    Dictionary<PathEndPoints, List<NodeID>> pathsInCluster = PathsConnectingBoundaryPoints[clusterID_Curr];
                    List<NodeID> localPath = pathsInCluster[keyEndPoints];
                    returnNodes.AddRange(localPath);
                }
                else
                {
                    // After a crossing, the current node is added only when it is not the last and
                    // the next step also leaves its cluster; otherwise the next expansion or the
                    // final append supplies it.
                    if (!((Node == calculatedPath.Count - 1) ||
                                clusterID_Curr == ReverseMapping[calculatedPath[Node + 1].PointID].ClusterID))
                    {
                                returnNodes.Add(new NodeID(clusterID_Curr,
                                    ReverseMapping[calculatedPath[Node].PointID].PointID));
                    }
                }
            }
            int lastElement = calculatedPath.Count - 1;
            returnNodes.Add(new NodeID(ReverseMapping[calculatedPath[lastElement].PointID].ClusterID,
                    ReverseMapping[calculatedPath[lastElement].PointID].PointID));

            // Removes every later repeat of a node already listed, keeping first occurrences;
            // after a removal the index steps back so the element that moved up is checked too.
            for (int Node1 = 1; Node1 <= returnNodes.Count - 1; Node1++)
            {
                for (int Node2 = 0; Node2 < Node1; Node2++)
                {
                    if (returnNodes[Node1].ClusterID == returnNodes[Node2].ClusterID &&
                        returnNodes[Node1].PointID == returnNodes[Node2].PointID)
                    {
                        returnNodes.RemoveAt(Node1);
                        Node1--;
                        break;
                    }
                }
            }
            return returnNodes;
        }
        /// <summary>
        /// Used by the map controller that generates all the HLSP's it needs to store them
        /// </summary>
        /// <param name="graphname"></param>
        public void StoreInterClusterShortestPaths(String graphname)
        {
            List<NodeID> CalcPath;
            Serialize S = new Serialize();
            // Visits each unordered cluster pair once, e.g. 3 clusters give (1,2), (1,3) and
            // (2,3), and uses A* for every abstract search.
            for (int i = 1; i <= numClusters-1; i++)
            {
                for (int j = i + 1; j <= numClusters; j++)
                {
                    CalcPath = this.HLSP(i, j, false);
                    // A pair with no route writes no files.
                    if (CalcPath != null)
                    {
                        List<NodeID> ConvertedPath = ConvertHLSP(CalcPath);
                        // The same list is written for i-j, reversed in place, and written again
                        // for j-i, giving one file per direction.
                        S.CreateCache(graphname + "_ClusterSP_" + i+"-"+j+".dat", ConvertedPath);
                        ConvertedPath.Reverse();
                        S.CreateCache(graphname + "_ClusterSP_" + j + "-" + i + ".dat", ConvertedPath);
                    }
                }
            }
        }
    }
}
