/*
 * Restricts a shortest-path search to a corridor around the straight line from a source point to a
 * destination point. ConstructPolygon builds the corridor as a rectangle or a hexagon from the
 * half-width T1 and the end extension T2, and IsInsidePolygon tests each point against it.
 * InitializePath(G, ...) or the long constructor then copies into myGraph only the points inside,
 * the edges whose ends both survived, and the inter-cluster edges between surviving points.
 * InitializePath() builds adjacency lists and sets up Dijkstra or Astar on myGraph according to
 * djk. CalculateShortestPathAndGeneratePathCommand runs that search and copies its results back.
 */
using System;
using System.Collections.Generic;

namespace Graph_Parsing
{
    class ResSearch
    {
        /// <summary>
        /// Filtered copy of the input graph that the search runs on; it is built by
        /// InitializePath(G, ...) or by the long constructor.
        /// </summary>
        public Graph myGraph;
        /// <summary>
        /// T1 is the corridor's half-width across the source–destination line, and T2 is how far
        /// the corridor reaches past each end. InitializePath(G, ...) sets them to 40% and 15% of
        /// the distance, truncated.
        /// </summary>
        int T1, T2;
        public List<NodeID> Path;
        NodeID Source, Dest;
        public string Shortest_Path;
        public double Path_Cost;
        public int Num_Vertices;
        Dijkstra Djk;
        Astar astar;
        /// <summary>
        /// Chooses Dijkstra when true and Astar when false, both in InitializePath() and in
        /// CalculateShortestPathAndGeneratePathCommand.
        /// </summary>
        bool djk;
        /// <summary>
        /// Corridor corners in order around the boundary, rounded to ints; IsInsidePolygon walks
        /// consecutive pairs as edges, wrapping from the last corner to the first.
        /// </summary>
        public List<Point> Polygon;
        /// <summary>
        /// Reads the Source and Dest fields, so they must be set first. theta comes from the
        /// bounding box of the two points, so it lies between 0 and 90 degrees and CosTheta and
        /// SinTheta are never negative; the sign of the slope picks the branch instead.
        /// </summary>
        public void ConstructPolygon(Graph G)
        {
            Polygon = new List<Point>();
            int src_x = G.clusters[Source.ClusterID - 1].points[Source.PointID].x;
            int src_y = G.clusters[Source.ClusterID - 1].points[Source.PointID].y;
            int dest_x = G.clusters[Dest.ClusterID - 1].points[Dest.PointID].x;
            int dest_y = G.clusters[Dest.ClusterID - 1].points[Dest.PointID].y;
            double min_x = min(src_x, dest_x);
            double max_x = max(src_x, dest_x);
            double min_y = min(src_y, dest_y);
            double max_y = max(src_y, dest_y);
            double theta = Math.Atan2(max_y - min_y, max_x - min_x);
            double CosTheta = Math.Cos(theta);
            double SinTheta = Math.Sin(theta);
            double distance = Math.Sqrt((((int)src_x - (int)dest_x) * ((int)src_x - (int)dest_x) + ((int)src_y - (int)dest_y) * ((int)src_y - (int)dest_y)));
            // Horizontal line: an axis-aligned rectangle reaching T2 past each end and T1 above
            // and below.
            if (src_y == dest_y)
            {
                Polygon.Add(new Point(min_x - T2, src_y + T1));
                Polygon.Add(new Point(max_x + T2, src_y + T1));
                Polygon.Add(new Point(max_x + T2, src_y - T1));
                Polygon.Add(new Point(min_x - T2, src_y - T1));
            }
            else if (src_x == dest_x)
            {
                // Vertical line: the same rectangle turned on its side.
                Polygon.Add(new Point(src_x - T1, max_y + T2));
                Polygon.Add(new Point(src_x + T1, max_y + T2));
                Polygon.Add(new Point(src_x + T1, min_y - T2));
                Polygon.Add(new Point(src_x - T1, min_y - T2));
            }
            else if ((dest_x > src_x && dest_y > src_y) || (dest_x < src_x && dest_y < src_y))
            {
                // Rising slope. Let L = distance + 2·T2. The six-corner shape is the band of
                // perpendicular half-width T1 around the line, clipped to the axis-aligned box of
                // the extended ends. Its vertical offset T1/CosTheta reaches the box height
                // L·SinTheta when T1 >= L·SinTheta·CosTheta, so from there on the rotated
                // rectangle from AddForLargeT1 is used instead.
                if (T1 >= ((distance + 2 * T2) * SinTheta * CosTheta)) AddForLargeT1(min_x, min_y, max_x, max_y, CosTheta, SinTheta);
                else
                {
                    // Corners run from the extended start, up by T1/CosTheta, across to
                    // T1/SinTheta left of the extended end, to the extended end, down by
                    // T1/CosTheta, and to T1/SinTheta right of the extended start; both offsets
                    // are a perpendicular distance T1 from the line. Example: source (0,0) and
                    // dest (30,40) give distance 50, T1 20, T2 7, sin 0.8, cos 0.6 and a threshold
                    // of 30.72 > 20. The first corner (-4.2,-5.6) rounds to (-4,-6), and the
                    // second (-4.2,27.73) rounds to (-4,28).
                    Polygon.Add(new Point(min_x - T2 * CosTheta, min_y - T2 * SinTheta));
                    Polygon.Add(new Point(min_x - T2 * CosTheta, (min_y - T2 * SinTheta) + T1 / CosTheta));
                    Polygon.Add(new Point((max_x + T2 * CosTheta) - T1 / SinTheta, max_y + T2 * SinTheta));
                    Polygon.Add(new Point(max_x + T2 * CosTheta, max_y + T2 * SinTheta));
                    Polygon.Add(new Point(max_x + T2 * CosTheta, max_y + T2 * SinTheta - T1 / CosTheta));
                    Polygon.Add(new Point((min_x - T2 * CosTheta) + T1 / SinTheta, min_y - T2 * SinTheta));
                }
            }
            else
            {
                // Falling slope: the same test, with -SinTheta passed so that AddForLargeT1
                // rotates the other way.
                if (T1 >= ((distance + 2 * T2) * SinTheta * CosTheta)) AddForLargeT1(min_x, min_y, max_x, max_y, CosTheta, -SinTheta);
                else
                {
                    // Mirror of the rising case. It starts at the extended end beyond (min_x,
                    // max_y) and uses the same T1/SinTheta and T1/CosTheta offsets toward the
                    // line.
                    Polygon.Add(new Point(min_x - T2 * CosTheta, max_y + T2 * SinTheta));
                    Polygon.Add(new Point((min_x - T2 * CosTheta) + T1 / SinTheta, max_y + T2 * SinTheta));
                    Polygon.Add(new Point(max_x + T2 * CosTheta, (min_y - T2 * SinTheta) + T1 / CosTheta));
                    Polygon.Add(new Point(max_x + T2 * CosTheta, min_y - T2 * SinTheta));
                    Polygon.Add(new Point(max_x + T2 * CosTheta - T1 / SinTheta, min_y - T2 * SinTheta));
                    Polygon.Add(new Point(min_x - T2 * CosTheta, max_y + T2 * SinTheta - T1 / CosTheta));
                }

            }
            // Point rounds every corner to the nearest int, so nearby corners can collapse into one
            // and must be dropped before the inside test.
            RemoveDuplicatePoints();
        }

        /// <summary>
        /// Keeps the first of each group of equal corners and preserves their order. After a
        /// removal, i is stepped back so that the corner that moved into slot i is checked too. Two
        /// equal neighbours would otherwise form a zero-length edge, and PonLine holds at every
        /// point for such an edge.
        /// </summary>
        private void RemoveDuplicatePoints()
        {
            for (int i = 1; i <= Polygon.Count - 1; i++)
            {
                for (int j = 0; j < i; j++)
                {
                    if (Polygon[i].x == Polygon[j].x && Polygon[i].y == Polygon[j].y)
                    {
                        Polygon.RemoveAt(i);
                        i--;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Rotates both ends into a frame where the line runs along the x axis (x' = x·cos + y·sin,
        /// y' = y·cos − x·sin). There it builds a rectangle pushed T2 past each end and T1 to each
        /// side, then rotates the four corners back. With SinTheta negative, the ends are (max_x,
        /// min_y) and (min_x, max_y) and the T2 and T1 signs flip, so each end is still pushed
        /// outward.
        /// </summary>
        private void AddForLargeT1(double min_x, double min_y, double max_x, double max_y, double CosTheta, double SinTheta)
        {
            double src_x, src_y, dest_x, dest_y, x1, x2, x3, x4, y1, y2, y3, y4;
            if (SinTheta > 0)
            {
                src_x = min_x * CosTheta + min_y * SinTheta;
                src_y = min_y * CosTheta - min_x * SinTheta;
                dest_x = max_x * CosTheta + max_y * SinTheta;
                dest_y = max_y * CosTheta - max_x * SinTheta;
                x1 = src_x - T2;
                y1 = src_y + T1;
                x2 = dest_x + T2;
                y2 = dest_y + T1;
                x3 = dest_x + T2;
                y3 = dest_y - T1;
                x4 = src_x - T2;
                y4 = src_y - T1;
            }
            else
            {
                src_x = max_x * CosTheta + min_y * SinTheta;
                src_y = min_y * CosTheta - max_x * SinTheta;
                dest_x = min_x * CosTheta + max_y * SinTheta;
                dest_y = max_y * CosTheta - min_x * SinTheta;
                x1 = src_x + T2;
                y1 = src_y - T1;
                x2 = dest_x - T2;
                y2 = dest_y - T1;
                x3 = dest_x - T2;
                y3 = dest_y + T1;
                x4 = src_x + T2;
                y4 = src_y + T1;
            }
            double new_x1, new_x2, new_x3, new_x4, new_y1, new_y2, new_y3, new_y4;
            new_x1 = TranslateBack_x(x1, y1, CosTheta, SinTheta);
            new_y1 = TranslateBack_y(x1, y1, CosTheta, SinTheta);
            new_x2 = TranslateBack_x(x2, y2, CosTheta, SinTheta);
            new_y2 = TranslateBack_y(x2, y2, CosTheta, SinTheta);
            new_x3 = TranslateBack_x(x3, y3, CosTheta, SinTheta);
            new_y3 = TranslateBack_y(x3, y3, CosTheta, SinTheta);
            new_x4 = TranslateBack_x(x4, y4, CosTheta, SinTheta);
            new_y4 = TranslateBack_y(x4, y4, CosTheta, SinTheta);
            Polygon.Add(new Point(new_x1, new_y1));
            Polygon.Add(new Point(new_x2, new_y2));
            Polygon.Add(new Point(new_x3, new_y3));
            Polygon.Add(new Point(new_x4, new_y4));
        }

        /// <summary>
        /// Inverse of the rotation used in AddForLargeT1; together with TranslateBack_y, it returns
        /// a rotated point to the original axes.
        /// </summary>
        private double TranslateBack_x(double xPrime, double yPrime, double CosTheta, double SinTheta)
        {
            double x;
            x = xPrime * CosTheta - yPrime * SinTheta;
            return x;
        }

        private double TranslateBack_y(double xPrime, double yPrime, double CosTheta, double SinTheta)
        {
            double y;
            y = xPrime * SinTheta + yPrime * CosTheta;
            return y;
        }

        /// <summary>
        /// Leaves Source, Dest, T1 and T2 unset, so InitializePath(G, Source, Dest) must be called
        /// before any search.
        /// </summary>
        public ResSearch(bool djk)
        {
            this.djk = djk;
            Path_Cost = 0; 
        }

        /// <summary>
        /// Sizes the corridor from the source–destination distance, copies the part of G inside it
        /// into myGraph, then calls InitializePath() to set up the search. Example: a distance of
        /// 10 gives T1 = 4 and T2 = 1 (1.5 truncated).
        /// </summary>
        public void InitializePath(Graph G, NodeID Source, NodeID Dest)
        {
            Path_Cost = 0;
            int src_x = G.clusters[Source.ClusterID - 1].points[Source.PointID].x;
            int src_y = G.clusters[Source.ClusterID - 1].points[Source.PointID].y;
            int dest_x = G.clusters[Dest.ClusterID - 1].points[Dest.PointID].x;
            int dest_y = G.clusters[Dest.ClusterID - 1].points[Dest.PointID].y;
            double distance = Math.Sqrt((((int)src_x - (int)dest_x) * ((int)src_x - (int)dest_x) + ((int)src_y - (int)dest_y) * ((int)src_y - (int)dest_y)));
            T1 = (int)(0.4 * distance);
            T2 = (int)(0.15 * distance);
            this.Source = Source;
            this.Dest = Dest;
            ConstructPolygon(G);
            // A fresh Graph on each call, so nothing from an earlier search is kept.
            myGraph = new Graph();
            foreach (Cluster gr in G.clusters)
            {
                // i turns 1 at the first point inside the corridor, which is when the cluster's
                // ID, size and position fields are copied; numPts is not copied.
                int i = 0;
                Cluster c = new Cluster();
                foreach (KeyValuePair<int, Point> pt in gr.points)
                {
                    if (IsInsidePolygon(pt.Value))
                    {
                        if (i == 0)
                        {
                            c.clusterID = gr.clusterID;
                            c.connectivity = gr.connectivity;
                            c.height = gr.height;
                            c.local_x = gr.local_x;
                            c.local_y = gr.local_y;
                            c.width = gr.width;
                            i = 1;
                        }
                        c.points.Add(pt.Key, pt.Value);
                    }
                }
                if (i == 1)
                {
                    foreach (KeyValuePair<EndPts, int> ed in gr.edges)
                    {
                        Point p;
                        // An edge is kept only when both of its ends survived; p is a throwaway
                        // out value.
                        if (c.points.TryGetValue(ed.Key.id1, out p) && c.points.TryGetValue(ed.Key.id2, out p))
                        {
                            c.edges.Add(ed.Key, ed.Value);
                        }
                    }
                    myGraph.clusters.Add(c);
                }
                else
                {
                    // A cluster with no point inside still takes its list slot, marked -1, so
                    // clusters[Cid - 1] keeps finding cluster Cid. GenerateMathCommand and the
                    // first loop of InitializePath() skip such clusters.
                    c.clusterID = -1;
                    myGraph.clusters.Add(c);
                }
            }

            int edgesCreated = 0;
            foreach (KeyValuePair<InterClusterEndPts, int> ed in G.InterClusterEdges)
            {
                Point p;
                // The ID check fails for clusters marked -1, and the point lookups require both
                // ends to have survived. Indexing by Cid - 1 assumes cluster IDs run from 1 in
                // list order.
                if (ed.Key.Cid1 == myGraph.clusters[ed.Key.Cid1 - 1].clusterID && ed.Key.Cid2 == myGraph.clusters[ed.Key.Cid2 - 1].clusterID && myGraph.clusters[ed.Key.Cid1 - 1].points.TryGetValue(ed.Key.Pid1, out p) && myGraph.clusters[ed.Key.Cid2 - 1].points.TryGetValue(ed.Key.Pid2, out p))
                {
                    if (edgesCreated == 0)
                    {
                        // If no edge passes, myGraph keeps the empty dictionary from Graph's
                        // constructor.
                        myGraph.InterClusterEdges = new Dictionary<InterClusterEndPts, int>(new InterClusterEndPtsEqualityComparer());
                        edgesCreated = 1;
                    }
                    myGraph.InterClusterEdges.Add(ed.Key, ed.Value);
                }
            }
            InitializePath();
            
        }

        /// <summary>
        /// Does the same copy as InitializePath(G, Source, Dest), but with T1 and T2 given
        /// directly. It does not call InitializePath(), so that call must follow before
        /// CalculateShortestPathAndGeneratePathCommand.
        /// </summary>
        public ResSearch(Graph G, int t1, int t2, NodeID Source, NodeID Dest, bool djk)
        {
            this.djk = djk;
            Path_Cost = 0;
            T1 = t1;
            T2 = t2;
            this.Source = Source;
            this.Dest = Dest;
            ConstructPolygon(G);
            myGraph = new Graph();
            foreach (Cluster gr in G.clusters)
            {
                int i = 0;
                Cluster c = new Cluster();
                foreach (KeyValuePair<int, Point> pt in gr.points)
                {
                    if (IsInsidePolygon(pt.Value))
                    {
                        if (i == 0)
                        {
                            c.clusterID = gr.clusterID;
                            c.connectivity = gr.connectivity;
                            c.height = gr.height;
                            c.local_x = gr.local_x;
                            c.local_y = gr.local_y;
                            c.width = gr.width;
                            i = 1;
                        }
                        c.points.Add(pt.Key, pt.Value);
                    }
                }
                if (i == 1)
                {
                    foreach (KeyValuePair<EndPts, int> ed in gr.edges)
                    {
                        Point p;
                        if (c.points.TryGetValue(ed.Key.id1, out p) && c.points.TryGetValue(ed.Key.id2, out p))
                        {
                            c.edges.Add(ed.Key, ed.Value);
                        }
                    }
                    myGraph.clusters.Add(c);
                }
                else
                {
                    c.clusterID = -1;
                    myGraph.clusters.Add(c);
                }
            }

            int edgesCreated = 0;
            foreach (KeyValuePair<InterClusterEndPts, int> ed in G.InterClusterEdges)
            {
                Point p;
                if (ed.Key.Cid1 == myGraph.clusters[ed.Key.Cid1 - 1].clusterID && ed.Key.Cid2 == myGraph.clusters[ed.Key.Cid2 - 1].clusterID && myGraph.clusters[ed.Key.Cid1 - 1].points.TryGetValue(ed.Key.Pid1, out p) && myGraph.clusters[ed.Key.Cid2 - 1].points.TryGetValue(ed.Key.Pid2, out p))
                {
                    if (edgesCreated == 0)
                    {
                        myGraph.InterClusterEdges = new Dictionary<InterClusterEndPts, int>(new InterClusterEndPtsEqualityComparer());
                        edgesCreated = 1;
                    }
                    myGraph.InterClusterEdges.Add(ed.Key, ed.Value);
                }
            }
            
        }

        /// <summary>
        /// Double helpers for the corridor bounds; the int coordinates passed in widen to double.
        /// </summary>
        private double min(double x, double y)
        {
            if (x < y) return x;
            else return y;
        }

       
        private double max(double x, double y)
        {
            if (x > y) return x;
            else return y;
        }

        /// <summary>
        /// Needs ConstructPolygon to have filled Polygon, since Polygon[0] seeds the bounds. A
        /// point on an edge counts as inside; otherwise a count of ray crossings decides.
        /// </summary>
        private bool IsInsidePolygon(Point P)
        {
            //max_x and max_y is global maxima,  min_x and min_y is global minima
            int max_x = Polygon[0].x, min_x = Polygon[0].x, min_y = Polygon[0].y, max_y = Polygon[0].y;
            for (int i = 0; i < Polygon.Count; i++)
            {
                int x1 = Polygon[i].x;
                int y1 = Polygon[i].y;
                int x2 = Polygon[(i + 1) % Polygon.Count].x;
                int y2 = Polygon[(i + 1) % Polygon.Count].y;
                if (Parser.max(x1, x2) > max_x) max_x = Parser.max(x1, x2);
                if (Parser.min(x1, x2) < min_x) min_x = Parser.min(x1, x2);
                if (Parser.min(y1, y2) < min_y) min_y = Parser.min(y1, y2);
                if (Parser.max(y1, y2) > max_y) max_y = Parser.max(y1, y2);

                //bottom left point and top right point  accomodates horizontal and vertical lines both
                if (PonLine(P, x1, y1, x2, y2))
                {
                    // PonLine tests the infinite line, so the point must also fall within the
                    // edge's x range, or its y range for a vertical edge; otherwise the other edges
                    // are tried.
                    if (x1 != x2 && Parser.min(x1, x2) <= P.x && Parser.max(x1, x2) >= P.x)
                    {
                        return true;
                    }
                    else if (x1 == x2 && Parser.min(y1, y2) <= P.y && Parser.max(y1, y2) >= P.y)
                    {
                        return true;
                    }
                }
            } // P does not lie on any of the edges
            if (P.x < min_x || P.x > max_x || P.y < min_y || P.y > max_y) return false; //it does not even lie in the rectangle containing the polygon
            //Now calculate using max_x+1 point
            int x = P.x;
            int y = P.y;
            // The ray runs right from P to one past the polygon's largest x, so it ends outside
            // the polygon.
            int x_prime = max_x + 1;
            int y_prime = P.y;
            int numIntersect = 0;
            for (int i = 0; i < Polygon.Count; i++)
            {
                //if arbitrary point is colinear to any edge and vertex lies between the arbitrary point, then decrement numIntersect
                if (PonLine(Polygon[i], x, y, x_prime, y_prime)
                    && Parser.min(x, x_prime) <= Polygon[i].x && Parser.max(x,x_prime) >= Polygon[i].x)
                {
                    // A polygon corner lying on the ray would be counted once for each of its two
                    // edges, so one of those counts is taken back; both go when the ray only
                    // touches the corner, with its two neighbours on one side of the ray.
                    numIntersect--;
                    if ((Polygon[(i + Polygon.Count - 1) % Polygon.Count].y - y) * (Polygon[(i + 1) % Polygon.Count].y - y) > 0)
                        numIntersect--;
                }
                //If arbitrary point and point max_x+1 intersect, then add one to numIntersect
                if (Parser.intersects(x, y, x_prime, y_prime, Polygon[i].x, Polygon[i].y, Polygon[(i + 1) % Polygon.Count].x, Polygon[(i + 1) % Polygon.Count].y))
                {
                    numIntersect++;
                }

            }
            // Only a count of exactly one is taken as inside. The corridor shapes built above are
            // convex, so a ray from an inside point leaves through one edge.
            if (numIntersect == 1) return true;
            else return false;
        }

        /// <summary>
        /// The expression is zero exactly when P is collinear with (x1, y1) and (x2, y2), as the
        /// cross product of the two direction vectors; int arithmetic keeps it exact. It tests the
        /// infinite line, not the segment. Example: P (2,2) with (0,0) and (4,4) gives 4·2 + (−4)·2
        /// + 0 − 0 = 0.
        /// </summary>
        private bool PonLine(Point P, int x1, int y1, int x2, int y2)
        {
            if (((x2 - x1) * P.y + (y1 - y2) * P.x + x1 * y2 - x2 * y1) == 0) return true;
            else return false;
        }

        /// <summary>
        /// Gives every surviving point an adjacency entry, even one with no edges, then adds each
        /// edge both ways. Clusters marked -1 get no matrix, but they also have no edges, so the
        /// second loop touches nothing for them.
        /// </summary>
        public void InitializePath()
        {
            foreach (Cluster c in myGraph.clusters)
            {
                if (c.clusterID == -1) continue;
                c.matrix = new Dictionary<int, List<int>>();
                foreach (KeyValuePair<int, Point> p in c.points)
                {
                    c.matrix.Add(p.Key, new List<int>());
                }
            }
            foreach (Cluster c in myGraph.clusters)
            {
                foreach (KeyValuePair<EndPts, int> edge in c.edges)
                {
                    c.matrix[edge.Key.id1].Add(edge.Key.id2);
                    c.matrix[edge.Key.id2].Add(edge.Key.id1);
                }
            }
            // Rebuilds myGraph's inter-cluster adjacency from the filtered edges.
            myGraph.CreateInterClusterMatrix();
            // Djk or astar is created only here, so CalculateShortestPathAndGeneratePathCommand
            // needs this call first.
            if (djk)
            {
                Djk = new Dijkstra(myGraph);
                Djk.InitializePath("ResSearch", Source, Dest);
                Djk.SetPathCost();
                Path_Cost = Djk.Path_Cost;
            }
            else
            {
                astar = new Astar(myGraph);
                astar.InitializePath(Source.ClusterID, Source.PointID, Dest.ClusterID, Dest.PointID);
                astar.SetPathCost();
                Path_Cost = astar.Path_Cost;
            }
        }

        /// <summary>
        /// Runs the search set up by InitializePath() and copies the path, cost, path command and
        /// vertex count into the public fields.
        /// </summary>
        public void CalculateShortestPathAndGeneratePathCommand()
        {
            if (djk)
            {
                Djk.CalculateShortestPathAndGeneratePathCommand("ResSearch");
                Path_Cost = Djk.Path_Cost;
                Path = Djk.Path;
                Shortest_Path = Djk.Shortest_Path;
                Num_Vertices = Djk.Num_Vertices;
            }
            else
            {
                astar.CalculatePathCostAndPathCommand("ResSearch");
                Path_Cost = astar.Path_Cost;
                Path = astar.path;
                Shortest_Path = astar.Shortest_Path;
                Num_Vertices = astar.Num_Vertices;
            }
        }

    }
}
