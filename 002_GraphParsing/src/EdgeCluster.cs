/*
 * Builds a route between two nodes of a clustered graph by joining legs: one inside the source
 * cluster to a boundary node, stored routes between boundary nodes along a higher-level path, and
 * one from the last boundary node to the destination. ModInitializePath runs A* or Dijkstra for
 * the end legs around a cluster-level HLSP. InitializePath searches the higher-level graph between
 * the closest boundary nodes of both ends. CachedInitializePath reads the cluster-pair route and
 * the boundary legs from .dat files, the latter written by StorePathsToBoundaryNodes. Each path
 * call resets Path and Num_Vertices, and a Generate method must follow it to turn Path into a
 * command string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Graph_Gen;
using System.Windows.Forms;

namespace Graph_Parsing
{
    class EdgeCluster
    {
        /// <summary>
        /// Base graph on which every in-cluster search and every command string for Path is built.
        /// </summary>
        private Graph myGraph;
        /// <summary>
        /// Built only by the two-argument constructor; ReverseMapping turns a higher-level point ID
        /// into a base cluster and point, and PathsConnectingBoundaryPoints holds stored routes per
        /// cluster.
        /// </summary>
        public HigherLevelGraph higherLevelGraph;
        private NodeID Source;
        private NodeID Dest;
        /// <summary>
        /// The result; each path call replaces it, and in same-cluster cases it is the search
        /// object's own list.
        /// </summary>
        public List<NodeID> Path;
        /// <summary>
        /// Higher-level path; InitializePath always sets it, ModInitializePath only when the
        /// clusters differ, so otherwise it keeps its earlier value.
        /// </summary>
        public List<NodeID> HLSP;
        private Dijkstra Djk;
        private Astar astar;
        private bool djk;
        /// <summary>
        /// Sum of Num_Vertices over each search run in one call; stored and cached routes add
        /// nothing, so a cross-cluster cached call leaves it 0.
        /// </summary>
        public int Num_Vertices;
        public string HigherLevel_ShortestPath;
        public string Shortest_Path;

        /// <summary>
        /// Writes one cache file per ordered pair of a cluster point and a boundary node of the
        /// same cluster, so either direction can be read back by file name alone. The name holds the
        /// cluster ID too, since point IDs repeat across clusters.
        /// </summary>
        public void StorePathsToBoundaryNodes(string graphname)
        {
            astar = new Astar(myGraph);
            Serialize ser = new Serialize();
            foreach (Cluster C in myGraph.clusters)
            {
                List<int> BoundaryNodes = higherLevelGraph.BoundaryNodes(C.clusterID);
                foreach (int BoundaryPID in BoundaryNodes)
                {
                    foreach (KeyValuePair<int, Point> P in C.points)
                    {
                        // No file for a point that is the boundary node itself;
                        // CachedInitializePath covers that case with the lone node.
                        if (P.Key == BoundaryPID)
                        {
                            continue;
                        }
                        astar.InitializePath(C.clusterID, P.Key, C.clusterID, BoundaryPID);
                        // Only a found route is written; a pair with no route gets no file under
                        // either name.
                        if (astar.path != null && astar.path.Count > 0)
                        {
                            ser.CreateCache(graphname + "_BNodeSP_" + C.clusterID + "_" + P.Key + "-" + BoundaryPID + ".dat", astar.path);
                            // Reverse changes astar.path in place after the first write, so the
                            // second file, under the swapped name, holds the route from the
                            // boundary node back to the point.
                            astar.path.Reverse();
                            ser.CreateCache(graphname + "_BNodeSP_" + C.clusterID + "_" + BoundaryPID + "-" + P.Key + ".dat", astar.path);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needed by the cross-cluster branch of ModInitializePath, by InitializePath and by
        /// StorePathsToBoundaryNodes, all of which read higherLevelGraph.
        /// </summary>
        public EdgeCluster(Graph G, bool djk)
        {
            myGraph = G;
            higherLevelGraph = new HigherLevelGraph(G, djk);
            Path = new List<NodeID>();
            Num_Vertices = 0;
        }

        /// <summary>
        /// Leaves higherLevelGraph null, so only same-cluster ModInitializePath,
        /// CachedInitializePath and Cached_CalculateShortestPathAndGeneratePathCommand can run
        /// afterwards.
        /// </summary>
        public EdgeCluster(Graph G)
        {
            myGraph = G;
            Path = new List<NodeID>();
            Num_Vertices = 0;
        }

        public void ModInitializePath(NodeID S, NodeID D, bool djk)
        {
            Path = new List<NodeID>();
            Num_Vertices = 0;
            this.djk = djk;
            Source = S;
            Dest = D;
            // Same node: a one-node path with Num_Vertices 0 and no search.
            if (S.ClusterID == D.ClusterID && S.PointID == D.PointID)
            {
                Path.Add(S);
            }
            else if (S.ClusterID == D.ClusterID)
            {
                if (djk == false)
                {
                    astar = new Astar(myGraph);
                    astar.InitializePath(S.ClusterID, S.PointID, D.ClusterID, D.PointID);
                    Path = astar.path;
                    Num_Vertices = astar.Num_Vertices;
                }
                else
                {
                    Djk = new Dijkstra(myGraph);
                    Djk.InitializePath("ModECA",new NodeID(S.ClusterID, S.PointID), new NodeID(D.ClusterID, D.PointID));
                    Path = Djk.Path;
                    Num_Vertices = Djk.Num_Vertices;
                }
            }
            else
            {
                // HLSP entries are higher-level IDs; every use below maps them back through
                // ReverseMapping.
                HLSP = higherLevelGraph.HLSP(S.ClusterID, D.ClusterID, djk);
                if (djk == false)
                {
                    astar = new Astar(myGraph);
                    // First leg: from S to the base point of HLSP[0], with the target cluster
                    // taken as S's own.
                    astar.InitializePath(S.ClusterID, S.PointID, S.ClusterID, higherLevelGraph.ReverseMapping[HLSP[0].PointID].PointID);
                    Path.AddRange(astar.path);
                    Num_Vertices += astar.Num_Vertices;
                }
                else
                {
                    Djk = new Dijkstra(myGraph);
                    Djk.InitializePath("ModECA",new NodeID(S.ClusterID, S.PointID), new NodeID(S.ClusterID, higherLevelGraph.ReverseMapping[HLSP[0].PointID].PointID));
                    Path.AddRange(Djk.Path);
                    Num_Vertices += Djk.Num_Vertices;
                }
                // Only consecutive higher-level nodes in the same cluster have a stored route; a
                // step between clusters adds only a node whose next step leaves its cluster too.
                for (int i = 1; i <= HLSP.Count - 1; i++)
                {
                    int ClusterID = higherLevelGraph.ReverseMapping[HLSP[i].PointID].ClusterID;
                    if (higherLevelGraph.ReverseMapping[HLSP[i - 1].PointID].ClusterID != ClusterID)
                    {
                        // Worked case: clusters along HLSP of [1,2,3] add the cluster-2 node at
                        // i=1, as its next step leaves cluster 2; clusters of [1,1,2,2] add the
                        // stored cluster-1 route at i=1, nothing at i=2, and the stored cluster-2
                        // route at i=3.
                        if (i != HLSP.Count - 1 && ClusterID != higherLevelGraph.ReverseMapping[HLSP[i + 1].PointID].ClusterID)
                            Path.Add(new NodeID(ClusterID, higherLevelGraph.ReverseMapping[HLSP[i].PointID].PointID));
                        continue;
                    }
                    int[] EndPointPIDs = new int[2];
                    EndPointPIDs[0] = higherLevelGraph.ReverseMapping[HLSP[i - 1].PointID].PointID;
                    EndPointPIDs[1] = higherLevelGraph.ReverseMapping[HLSP[i].PointID].PointID;
                    PathEndPoints PathEndPointPIDs = new PathEndPoints(EndPointPIDs[0], EndPointPIDs[1]);
                    Dictionary<PathEndPoints, List<NodeID>> FullPaths = higherLevelGraph.PathsConnectingBoundaryPoints[ClusterID];
                    // A pair with no stored route makes the dictionary indexer throw
                    // KeyNotFoundException.
                    List<NodeID> NodesInPath = FullPaths[PathEndPointPIDs];
                    Path.AddRange(NodesInPath);
                }
                if (djk == false)
                {
                    // Reuses the Astar from the first leg for the last one, from the base node of
                    // the final HLSP entry to D.
                    astar.InitializePath(higherLevelGraph.ReverseMapping[HLSP[HLSP.Count - 1].PointID].ClusterID, higherLevelGraph.ReverseMapping[HLSP[HLSP.Count - 1].PointID].PointID, D.ClusterID, D.PointID);
                    Path.AddRange(astar.path);
                    Num_Vertices += astar.Num_Vertices;
                }
                else
                {
                    // Likewise reuses the Dijkstra object made for the first leg.
                    Djk.InitializePath("ModECA",new NodeID(higherLevelGraph.ReverseMapping[HLSP[HLSP.Count - 1].PointID].ClusterID, higherLevelGraph.ReverseMapping[HLSP[HLSP.Count - 1].PointID].PointID), new NodeID(D.ClusterID, D.PointID));
                    Path.AddRange(Djk.Path);
                    Num_Vertices += Djk.Num_Vertices;
                }
            }
        }

        /// <summary>
        /// Always uses A* (djk is set false); the cross-cluster case does no search and reads its
        /// legs from files named as in StorePathsToBoundaryNodes.
        /// </summary>
        public void CachedInitializePath(NodeID S, NodeID D, string graphName)
        {
            Source = S;
            Dest = D;
            Path = new List<NodeID>();
            Num_Vertices = 0;
            this.djk = false;
            if (S.ClusterID == D.ClusterID && S.PointID == D.PointID)
            {
                Path.Add(S);
            }
            else if (S.ClusterID == D.ClusterID)
            {
                astar = new Astar(myGraph);
                astar.InitializePath(S.ClusterID, S.PointID, D.ClusterID, D.PointID);
                Path = astar.path;
                Num_Vertices = astar.Num_Vertices;
            }
            else
            {
                // The cached route is expected to start in S's cluster and end in D's, as the
                // check below and the file names for both legs assume.
                string file_name = graphName + "_ClusterSP_" + S.ClusterID + "-" + D.ClusterID + ".dat";
                Serialize ser = new Serialize();
                List<NodeID> PathFromCache = (List<NodeID>)ser.ReadFromCache(file_name);
                astar = new Astar(myGraph);
                if (PathFromCache[0].ClusterID != S.ClusterID)
                {
                    // A mismatch only shows a message box; the method then goes on with the cached
                    // route.
                    System.Windows.Forms.MessageBox.Show("CachedInitializePath : Error 1");
                }
                List<NodeID> SBPath; List<NodeID> DBPath;
                if (S.PointID == PathFromCache[0].PointID)
                {
                    SBPath = new List<NodeID>();
                    SBPath.Add(S);
                }
                else
                {
                    // Same name as the forward file written by StorePathsToBoundaryNodes: cluster
                    // of S, then S to the first cached node.
                    file_name = graphName + "_BNodeSP_" + S.ClusterID + "_" + S.PointID + "-" + PathFromCache[0].PointID + ".dat";
                    SBPath = (List<NodeID>)ser.ReadFromCache(file_name);
                }
                // A null leg is left out of Path.
                if(SBPath!=null)Path.AddRange(SBPath);
                // Only point IDs are compared here, not cluster IDs.
                if (PathFromCache[PathFromCache.Count - 1].PointID == D.PointID)
                {
                    DBPath = new List<NodeID>();
                    DBPath.Add(D);
                }
                else
                {
                    // Uses the reversed-direction file from StorePathsToBoundaryNodes, leading
                    // from the last cached node to D in D's cluster.
                    file_name = graphName + "_BNodeSP_" + D.ClusterID + "_" + PathFromCache[PathFromCache.Count - 1].PointID + "-" + D.PointID + ".dat";
                    DBPath = (List<NodeID>)ser.ReadFromCache(file_name);
                }
                // Drops both ends of the cached route, since the boundary legs already supply them
                // (in the one-node case as S and D themselves); with fewer than two cached nodes
                // the second RemoveAt throws.
                PathFromCache.RemoveAt(0);
                PathFromCache.RemoveAt(PathFromCache.Count - 1);
                Path.AddRange(PathFromCache);
                if(DBPath!=null)Path.AddRange(DBPath);
            }
        }

        /// <summary>
        /// Unlike ModInitializePath, S and D in the same cluster still go through the higher-level
        /// graph unless they are the same node.
        /// </summary>
        public void InitializePath(NodeID S, NodeID D, bool djk)
        {
            Source = S;
            Dest = D;
            Path = new List<NodeID>();
            HLSP = new List<NodeID>();
            Num_Vertices = 0;
            this.djk = djk;
            if (S.ClusterID == D.ClusterID && S.PointID == D.PointID)
            {
                Path.Add(S);
                return;
            }
            // min_PID is a higher-level point ID, and path is the leg between the node and that
            // boundary point.
            PathToClosestBoundary SourcePathToClosestBoundary = higherLevelGraph.ClosestBoundaryNode(Source, myGraph, this.djk);
            PathToClosestBoundary DestPathToClosestBoundary = higherLevelGraph.ClosestBoundaryNode(Dest, myGraph, this.djk);
            List<NodeID> HLSP1;
            if (this.djk)
            {
                Djk = new Dijkstra(higherLevelGraph);
                // The higher-level graph is addressed as a single cluster with ID 1.
                Djk.InitializePath("ECA",new NodeID(1, SourcePathToClosestBoundary.min_PID), new NodeID(1, DestPathToClosestBoundary.min_PID));
                HLSP1 = Djk.Path;
                Num_Vertices += Djk.Num_Vertices;
            }
            else
            {
                astar = new Astar(higherLevelGraph);
                astar.InitializePath(1, SourcePathToClosestBoundary.min_PID, 1, DestPathToClosestBoundary.min_PID);
                HLSP1 = astar.path;
                Num_Vertices += astar.Num_Vertices;
            }
            HLSP = HLSP1;
            Path.AddRange(SourcePathToClosestBoundary.path);
            // Same joining rule as in ModInitializePath: stored route within a cluster, a lone
            // node only when the next step leaves its cluster too.
            for (int i = 1; i <= HLSP1.Count - 1; i++)
            {
                int ClusterID = higherLevelGraph.ReverseMapping[HLSP1[i].PointID].ClusterID;
                if (higherLevelGraph.ReverseMapping[HLSP1[i - 1].PointID].ClusterID == ClusterID)
                {
                    int[] EndPointPIDs = new int[2];
                    EndPointPIDs[0] = higherLevelGraph.ReverseMapping[HLSP1[i - 1].PointID].PointID;
                    EndPointPIDs[1] = higherLevelGraph.ReverseMapping[HLSP1[i].PointID].PointID;
                    PathEndPoints PathEndPointPIDs = new PathEndPoints(EndPointPIDs[0], EndPointPIDs[1]);
                    Dictionary<PathEndPoints, List<NodeID>> FullPaths = higherLevelGraph.PathsConnectingBoundaryPoints[ClusterID];
                    List<NodeID> NodesInPath = FullPaths[PathEndPointPIDs];
                    Path.AddRange(NodesInPath);
                }
                else
                {
                    if (i != HLSP1.Count - 1 && ClusterID != higherLevelGraph.ReverseMapping[HLSP1[i + 1].PointID].ClusterID)
                    {
                        Path.Add(new NodeID(ClusterID, higherLevelGraph.ReverseMapping[HLSP1[i].PointID].PointID));
                    }
                }
            }
            // The destination leg is reversed, while the source leg is appended as is; Reverse
            // changes the list held by DestPathToClosestBoundary itself.
            DestPathToClosestBoundary.path.Reverse();            
            Path.AddRange(DestPathToClosestBoundary.path);
            // Joined legs share their end nodes, which are kept once each.
            Path = Path.Where((node, i) => i == 0 || !node.Equals(Path[i - 1])).ToList();
            
        }

        /// <summary>
        /// Reads only Path and myGraph, so it also works after CachedInitializePath or with the
        /// one-argument constructor.
        /// </summary>
        public void Cached_CalculateShortestPathAndGeneratePathCommand()
        {
            Shortest_Path = Astar.GeneratePathCommand(Path, myGraph, "CBH-cached");
        }

        public void CalculateShortestPathAndGeneratePathCommand()
        {
            // Needs HLSP and higherLevelGraph to be set, which holds only after InitializePath or
            // a cross-cluster ModInitializePath.
            HigherLevel_ShortestPath = Astar.GeneratePathCommand(HLSP, higherLevelGraph, "HLSP");
            Shortest_Path = Astar.GeneratePathCommand(Path, myGraph, "ECA");
        }
    }
}
