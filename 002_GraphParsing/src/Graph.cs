/*
 * Holds a graph split into clusters, plus edges between points of different clusters keyed by
 * InterClusterEndPts. Cluster CID sits at clusters[CID - 1], and its points are looked up by point
 * ID. CreateInterClusterMatrix turns the inter-cluster edges into neighbour lists, and EuclidCost
 * and EdgeCost give the straight-line cost between two points. The two Generate methods write the
 * points and segments into plot-command strings. GetPointID, EuclidCost and EdgeCost are virtual,
 * so a derived graph can change labels and costs.
 */
using System;
using System.Collections.Generic;

namespace Graph_Parsing
{
    public class Graph
    {
        public int maxX, maxY;
        public List<Cluster> clusters;
        /// <summary>
        /// Its comparer matches an edge in either direction, so each undirected edge is stored
        /// once.
        /// </summary>
        public Dictionary<InterClusterEndPts, int> InterClusterEdges;
        /// <summary>
        /// Null until CreateInterClusterMatrix runs.
        /// </summary>
        public Dictionary<NodeID, List<NodeID>> InterClusterMatrix;
        public int[] InterClusterConnectivity;

        /// <summary>
        /// Returns as text the stored id of the point with key PID in cluster CID; the plot labels
        /// in GenerateCompleteCommand come from here.
        /// </summary>
        public virtual string GetPointID(int CID, int PID)
        {
            return clusters[CID - 1].points[PID].id.ToString();
        }

        public virtual string GetPointID(NodeID node)
        {
            return GetPointID(node.ClusterID, node.PointID);
        }

        public Graph()
        {
            clusters = new List<Cluster>();
            InterClusterEdges = new Dictionary<InterClusterEndPts, int>(new InterClusterEndPtsEqualityComparer());
        }

        /// <summary>
        /// Replaces any earlier matrix. Each endpoint of an inter-cluster edge gets an entry, and
        /// each edge adds a neighbour in both directions, so only points with an edge into another
        /// cluster appear as keys.
        /// </summary>
        public void CreateInterClusterMatrix()
        {
            //maintained as a a set ordering
            InterClusterMatrix = new Dictionary<NodeID, List<NodeID>>();
            foreach (KeyValuePair<InterClusterEndPts, int> ICE in InterClusterEdges)
            {
                InterClusterEndPts pts = ICE.Key;
                NodeID p1 = new NodeID(pts.Cid1, pts.Pid1);
                NodeID p2 = new NodeID(pts.Cid2, pts.Pid2);
                List<NodeID> temp;
                //Creating list of cluster points having neighbours in other clusters
                if (!InterClusterMatrix.TryGetValue(p1, out temp))
                {
                    InterClusterMatrix.Add(p1, new List<NodeID>());
                }
                if (!InterClusterMatrix.TryGetValue(p2, out temp))
                {
                    InterClusterMatrix.Add(p2, new List<NodeID>());
                }
                //Add p1's neighbour as p2 and vice versa to maintain the graph structure 
                InterClusterMatrix[p1].Add(p2);
                InterClusterMatrix[p2].Add(p1);
            }
            
        }

        /// <summary>
        /// The squares are summed in int before the square root. Example: (0,0) to (3,4) gives
        /// sqrt(9 + 16) = 5.
        /// </summary>
        public virtual double EuclidCost(int SrcCID, int SrcPID, int DestCID, int DestPID)
        {
            int src_x = this.clusters[SrcCID - 1].points[SrcPID].x;
            int src_y = this.clusters[SrcCID - 1].points[SrcPID].y;
            int dest_x = this.clusters[DestCID - 1].points[DestPID].x;
            int dest_y = this.clusters[DestCID - 1].points[DestPID].y;
            double distance = Math.Sqrt(((dest_y-src_y)*(dest_y-src_y) + (dest_x-src_x)* (dest_x-src_x)));
            return distance;
        }

        /// <summary>
        /// Edge cost defaults to the straight-line distance; a derived graph can override either
        /// method.
        /// </summary>
        public virtual double EdgeCost(int SrcCID, int SrcPID, int DestCID, int DestPID)
        {
            return EuclidCost(SrcCID, SrcPID, DestCID, DestPID);
        }

        /// <summary>
        /// Writes one labelled ListPlot per point inside a Show[...] wrapper, then appends the
        /// segment plot from GenerateMathCommand. Clusters marked -1 are not skipped here, but in
        /// the graphs ResSearch builds they hold no points, so they add nothing.
        /// </summary>
        public string GenerateCompleteCommand()
        {
            string command = "Show[";
            foreach (Cluster c in clusters)
            {
                int cid = c.clusterID;
                foreach (KeyValuePair<int, Point> p in c.points)
                {
                    string Node_ID = GetPointID(cid,p.Value.id);
                    command += "ListPlot[{{" + p.Value.x + "," + p.Value.y + "}}, PlotMarkers->{\"" + Node_ID.ToString() + "\"}],";
                }
            }
            command += GenerateMathCommand() + ", Axes -> False, PlotRange->All]";
            return command;
        }

        /// <summary>
        /// Clusters marked -1 are skipped. The comma logic joins segment lists across clusters and
        /// then the inter-cluster segments; a cluster with no edges adds no comma.
        /// </summary>
        public string GenerateMathCommand()
        {
            string command = "ListLinePlot[{";
            // notFirst turns 1 once any cluster has written a segment, so a later cluster with
            // edges starts with a comma; total counts the edges of non-skipped clusters. Example:
            // edge lists of sizes 2, 0 and 1 give {{..}},{{..}},{{..}}, with no stray comma for
            // the empty one.
            int notFirst = 0;
            int total = 0;
            foreach (Cluster c in clusters)
            {
                if (c.clusterID == -1) continue;
                total += c.edges.Count;
                if (notFirst != 0 && c.edges.Count != 0) command += ",";

                int PrintCommaFirst = 0;
                foreach (KeyValuePair<EndPts, int> ed in c.edges)
                {
                    if (PrintCommaFirst != 0) command += ",";
                    EndPts pt = ed.Key;
                    // Each segment is written as {{x1,y1},{x2,y2}} from the coordinates of the
                    // edge's two endpoints.
                    command += "{{" + c.points[pt.id1].x + "," + c.points[pt.id1].y + "},{" + c.points[pt.id2].x + "," + c.points[pt.id2].y + "}}";
                    if (PrintCommaFirst == 0) PrintCommaFirst = 1;
                    if (notFirst == 0) notFirst = 1;
                }
            }
            // A comma goes before the inter-cluster segments only when both parts are non-empty.
            if (InterClusterEdges.Count != 0 && total != 0) command += ",";
            notFirst = 0;
            foreach (KeyValuePair<InterClusterEndPts, int> ed in InterClusterEdges)
            {
                if (notFirst != 0) command += ",";
                command += "{{" + clusters[ed.Key.Cid1 - 1].points[ed.Key.Pid1].x + "," + clusters[ed.Key.Cid1 - 1].points[ed.Key.Pid1].y + "},{" + clusters[ed.Key.Cid2 - 1].points[ed.Key.Pid2].x + "," + clusters[ed.Key.Cid2 - 1].points[ed.Key.Pid2].y + "}}";
                if (notFirst == 0) notFirst = 1;
            }
            command += "}]";
            return command;
        }
    }
}
