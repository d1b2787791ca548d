/*
 * Builds a Graph from a text description and fills it with random edges that cross no existing
 * edge. parseFile reads the bounds, then one block per cluster with its points, adds random
 * intra-cluster edges through Add_Cluster_Edges, and finally reads per-pair connectivity
 * percentages to add random inter-cluster edges. Every candidate edge goes through the intersects
 * overloads, which compare it with existing segments using an orientation test. Point IDs act as
 * 1-based indices throughout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Graph_Parsing
{
    public class Parser
    {
        public static int min(int a,int b)
        {
            if (a < b)
                return a;
            return b;
        }

        public static int max(int a, int b)
        {
            if (a > b)
                return a;
            return b;
        }
   
        /// <summary>
        /// Clusters whose box lies wholly left, right, above or below both endpoints are skipped.
        /// For any other cluster the edge is tested against that cluster's edges and then against
        /// every inter-cluster edge already added, so the latter check runs once per cluster
        /// reached.
        /// </summary>
        public static bool intersects(Graph myGraph, InterClusterEndPts InterClusterEdge)
        {
            int x_1, y_1, x_2, y_2;
            x_1 = myGraph.clusters[InterClusterEdge.Cid1 - 1].points[InterClusterEdge.Pid1].x;
            y_1 = myGraph.clusters[InterClusterEdge.Cid1 - 1].points[InterClusterEdge.Pid1].y;
            x_2 = myGraph.clusters[InterClusterEdge.Cid2 - 1].points[InterClusterEdge.Pid2].x;
            y_2 = myGraph.clusters[InterClusterEdge.Cid2 - 1].points[InterClusterEdge.Pid2].y;

            foreach (Cluster curr in myGraph.clusters)
            {
                if (x_1 > curr.local_x + curr.width && x_2 > curr.local_x + curr.width)
                    continue;
                else if (x_1 < curr.local_x && x_2 < curr.local_x)
                    continue;
                else if (y_1 > curr.local_y + curr.height && y_2 > curr.local_y + curr.height)
                    continue;
                else if (y_1 < curr.local_y && y_2 < curr.local_y)
                    continue;

                else if(intersects(x_1, y_1, x_2, y_2, curr))
                    return true;
                
                foreach (KeyValuePair<InterClusterEndPts, Int32> _InterClusterEdge in myGraph.InterClusterEdges)
                {
                    int a1, b1, a2, b2;
                    
                    a1 = myGraph.clusters[_InterClusterEdge.Key.Cid1 - 1].points[_InterClusterEdge.Key.Pid1].x;
                    b1 = myGraph.clusters[_InterClusterEdge.Key.Cid1 - 1].points[_InterClusterEdge.Key.Pid1].y;
                    a2 = myGraph.clusters[_InterClusterEdge.Key.Cid2 - 1].points[_InterClusterEdge.Key.Pid2].x;
                    b2 = myGraph.clusters[_InterClusterEdge.Key.Cid2 - 1].points[_InterClusterEdge.Key.Pid2].y;

                    if (intersects(x_1, y_1, x_2, y_2, a1, b1, a2, b2))
                        return true;
                }
            }
            return false;
        }
       
        /// <summary>
        /// Looks up both endpoints of a proposed intra-cluster edge by point ID and tests them
        /// against the cluster's existing edges.
        /// </summary>
        public static bool intersects(EndPts pair, Cluster curr)
        {
            int x_1, y_1, x_2, y_2;
            
            x_1 = curr.points[pair.id1].x;
            y_1 = curr.points[pair.id1].y;
            x_2 = curr.points[pair.id2].x;
            y_2 = curr.points[pair.id2].y;

            return intersects(x_1, y_1, x_2, y_2, curr);
        }

        /// <summary>
        /// Tests segment (x1,y1)-(x2,y2) against segment (a1,b1)-(a2,b2).
        /// </summary>
        public static bool intersects(int x1,int y1,int x2,int y2,int a1,int b1,int a2,int b2)
        {
            //Pairs sharing a common EndPoint are not treated as intersecting
            if ((x1 == a1 && y1 == b1) || (x1 == a2 && y1 == b2) || (x2 == a1 && y2 == b1) || (x2 == a2 && y2 == b2))
                return false;

            /* Two line segments AB and CD intersect iff A and B do not lie on the same side of CD 
               AND C and D do not lie on the same side of AB. 
               - http://geomalgorithms.com/a13-_intersect-4.html
            */

            double val1, val2, val3, val4;

            // Quick rejection: the second segment lies wholly beyond the first segment's x range
            // or y range, so they cannot meet.
            if((a1 < min(x1,x2) && a2 < min(x1,x2)) || (a1 > max(x1,x2) && a2 > max(x1,x2)))
            {
                return false;
            }
            if ((b1 < min(y1, y2) && b2 < min(y1, y2)) || ((b1 > max(y1, y2) && b2 > max(y1, y2))))
            {
                return false;
            }

            /* 
                val1 --> Value of A wrt to CD
                val2 --> Value of B wrt to CD
                val3 --> Value of C wrt to AB
                val4 --> Value of D wrt to AB
             */

            val1 = (x1 - x2) * b1 + (y2 - y1) * a1 + (x2 * y1 - x1 * y2);
            val2 = (x1 - x2) * b2 + (y2 - y1) * a2 + (x2 * y1 - x1 * y2);
            val3 = (a1 - a2) * y1 + (b2 - b1) * x1 + (a2 * b1 - a1 * b2);
            val4 = (a1 - a2) * y2 + (b2 - b1) * x2 + (a2 * b1 - a1 * b2);

            // Each val is zero on the line it is measured against, so a positive product means
            // both points lie strictly on one side; a zero product, touching or collinear, counts
            // as crossing. E.g. (0,0)-(4,4) against (0,4)-(4,0) gives val1=-16, val2=16, val3=16,
            // val4=-16, both products negative, so true.
            if (val1 * val2 > 0 || val3 * val4 > 0)  //the end points of one segment are on same side of the other line --> Doesnot interset the other line
            {
                    
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true as soon as the segment crosses any existing edge of curr; a cluster with no
        /// edges never blocks.
        /// </summary>
        public static bool intersects(int x1,int y1,int x2,int y2,Cluster curr)
        {
            if (curr.edges.Count == 0)
                return false;

            foreach (KeyValuePair<EndPts, int> pair in curr.edges)
            {
                int a1, b1, a2, b2;

                a1 = curr.points[pair.Key.id1].x;
                b1 = curr.points[pair.Key.id1].y;
                a2 = curr.points[pair.Key.id2].x;
                b2 = curr.points[pair.Key.id2].y;

                if (intersects(x1, y1, x2, y2, a1, b1, a2, b2))
                    return true;

            }

            return false;
        }

        /// <summary>
        /// For every pair idx1&lt;idx2 a roll decides whether to add an edge: rand.Next(0,100)
        /// yields 0 to 99 and passes when at most connectivity, so 30 passes 31 of 100 values and
        /// even 0 passes one. A pair that is already an edge or would cross one is not dropped; the
        /// search moves to the next pair in order until one is added or pairs run out.
        /// </summary>
        private static void Add_Cluster_Edges(Cluster curr)
        {
            Random rand = new Random();
            for (int idx1 = 1; idx1 <= curr.numPts; idx1++)
            {
                for (int idx2 = idx1 + 1; idx2 <= curr.numPts; idx2++)
                {
                    int Isconnected = rand.Next(0, 100);
                    if (Isconnected <= curr.connectivity)
                    {
                        while (true)
                        {
                            EndPts pair = new EndPts();
                            pair.id1 = idx1;
                            pair.id2 = idx2;
                            int val;
                            if (curr.edges.TryGetValue(pair, out val) == false)
                            {
                                if (intersects(pair, curr) == false)
                                {
                                    curr.edges.Add(pair, 1);
                                    break;
                                }
                            }

                            // Advancing idx1 and idx2 here also moves the for loops, so pairs
                            // scanned during the search are not rolled again; once idx1 reaches
                            // numPts no pair remains and both loops end.
                            if (idx2 < curr.numPts)
                                idx2++;
                            else
                            {
                                idx1++;
                                if (idx1 >= curr.numPts)
                                    break;
                                idx2 = idx1 + 1;
                            }
                        }
                    }
                    if (idx1 >= curr.numPts)
                        break;
                }
            }
        }

        /// <summary>
        /// Expects a first line holding maxX,maxY with one wrapping character on each side, then
        /// cluster blocks whose header line starts with '&lt;', then one unwrapped line of
        /// comma-separated percentages. Only FileNotFoundException is caught, showing a message box
        /// and returning null.
        /// </summary>
        public static Graph parseFile(FileInfo srcF)
        {
            Graph myGraph = new Graph();
            Cluster curr = null;
            StreamReader textReader;
            try
            {
                textReader = srcF.OpenText();
            }
            catch(FileNotFoundException)
            {
                MessageBox.Show("File Not Found");
                return null;
            }
            
            string line = textReader.ReadLine();
            string[] digits = processS(line);

            myGraph.maxX = int.Parse(digits[0]);
            myGraph.maxY = int.Parse(digits[1]);

            Random rand = new Random();

            while ((line = textReader.ReadLine()) != null)
            {
                // An empty line, such as one between cluster blocks, is passed over.
                if (line.Length == 0)
                    continue;
                if (line[0] == '<')
                {
                    digits = processS(line);

                    // Header fields in order: cluster ID, box origin x and y, width, height, point
                    // count and connectivity percentage; exactly numPts point lines of x,y,id
                    // follow.
                    curr = new Cluster();
                    curr.clusterID = int.Parse(digits[0]);
                    curr.local_x = int.Parse(digits[1]);
                    curr.local_y = int.Parse(digits[2]);
                    curr.width = int.Parse(digits[3]);
                    curr.height = int.Parse(digits[4]);
                    curr.numPts = int.Parse(digits[5]);
                    curr.connectivity = int.Parse(digits[6]);

                    for (int i = 1; i <= curr.numPts; i++)
                    {
                        string[] digits_2 = processS(textReader.ReadLine());
                        Point P = new Point();
                        P.x = int.Parse(digits_2[0]);
                        P.y = int.Parse(digits_2[1]);
                        P.id = int.Parse(digits_2[2]);

                        curr.points.Add(P.id, P);
                    }
                    // Edges are generated first; the lists for IDs 1..numPts are then filled from
                    // edges in both directions, so the neighbour lists are symmetric.
                    Add_Cluster_Edges(curr);

                    for (int i = 1; i <= curr.numPts; i++)
                    {
                        curr.matrix.Add(i, new List<int>());
                    }
                    foreach (KeyValuePair<EndPts, int> pair in curr.edges)
                    {
                        curr.matrix[pair.Key.id1].Add(pair.Key.id2);
                        curr.matrix[pair.Key.id2].Add(pair.Key.id1);

                    }

                    myGraph.clusters.Add(curr);
                }
                else
                //This proceeds if the first charecter of the line is not '<'
                {
                    // The percentage line holds one value per unordered cluster pair, n(n-1)/2
                    // values (6 for 4 clusters); reading stops after it, so it must follow every
                    // cluster block.
                    int size = myGraph.clusters.Count;
                    myGraph.InterClusterConnectivity = new int[(size * (size - 1)) / 2];
                    char[] seperator = { ',' };
                    digits = line.Split(seperator);
                    for (int i = 0; i < (size * (size - 1)) / 2; i++)
                    {
                        myGraph.InterClusterConnectivity[i] = int.Parse(digits[i]);
                    }
                    break;                    
                }            
            }

            // A single cluster returns early, skipping inter-cluster edge generation and
            // CreateInterClusterMatrix.
            if(myGraph.clusters.Count == 1)
            {
                textReader.Close();
                return myGraph;
            }

            for (int i = 1; i <= myGraph.clusters.Count; i++)
            {
                for (int j = i + 1; j <= myGraph.clusters.Count; j++)
                {
                    // Index locates pair (i,j) in the row-by-row pair list: for 4 clusters,
                    // (1,2)..(1,4) are 0..2, (2,3) and (2,4) are 3 and 4, and (3,4) is 5; e.g.
                    // (2,4) gives (4-1) + (4-3) = 4. A zero percentage skips the pair entirely.
                    int Index = 0;
                    for (int k = 1; k <= (i - 1); k++)
                    {
                        Index += (myGraph.clusters.Count - k);
                    }
                    Index += j - (i + 1);
                    if (myGraph.InterClusterConnectivity[Index] == 0)
                        continue;

                    for (int ptidx1 = 1; ptidx1 <= myGraph.clusters[i - 1].points.Count; ptidx1++)
                    {
                        for (int ptidx2 = 1; ptidx2 <= myGraph.clusters[j - 1].points.Count; ptidx2++)
                        {
                            // Same roll and retry scheme as Add_Cluster_Edges over pairs of points
                            // from clusters i and j: a rejected pair advances ptidx2, then ptidx1
                            // with ptidx2 reset to 1, and once ptidx1 passes cluster i's point
                            // count both loops end.
                            if (rand.Next(0, 100) <= myGraph.InterClusterConnectivity[Index])
                            {
                                while (true)
                                {
                                    InterClusterEndPts interEdge = new InterClusterEndPts();
                                    interEdge.Cid1 = i;
                                    interEdge.Cid2 = j;
                                    interEdge.Pid1 = ptidx1;
                                    interEdge.Pid2 = ptidx2;

                                    Int32 val;
                                    if (myGraph.InterClusterEdges.TryGetValue(interEdge, out val) == false)
                                    {
                                        if (intersects(myGraph, interEdge) == false)
                                        {
                                            myGraph.InterClusterEdges.Add(interEdge, 1);
                                            break;
                                        }
                                    }

                                    if (ptidx2 < myGraph.clusters[j - 1].points.Count)
                                        ptidx2++;
                                    else{
                                        ptidx1++;
                                        if (ptidx1 > myGraph.clusters[i - 1].points.Count)
                                            break;                                            
                                        ptidx2 = 1;

                                    }
                                }
                                if (ptidx1 > myGraph.clusters[i - 1].points.Count)
                                    break;                                
                            }                            
                        }
                    }
                }
            }
            myGraph.CreateInterClusterMatrix();

            textReader.Close();
            return myGraph;
        }
        
        /// <summary>
        /// Drops the first and last character and splits the rest on commas, e.g. "&lt;10,20,3&gt;"
        /// gives "10","20","3".
        /// </summary>
        public static string[] processS(string input)
        {

            char[] delimiters = { ',' };

            input = input.Substring(1, input.Length - 2);
            return input.Split(delimiters);
       
        }
    }
}
