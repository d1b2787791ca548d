/*
 * Stores one cluster: its points keyed by ID, its internal edges keyed by EndPts with their costs,
 * and the neighbour lists in matrix. CreateAdjMatrix fills matrix from edges and adds each edge in
 * both directions, so only points that appear in some edge get an entry.
 */
using System.Collections.Generic;

namespace Graph_Parsing
{
    public class Cluster
    {
        public int clusterID;
        public int local_x;
        public int local_y;
        public int width;
        public int height;
        public int connectivity;
        public int numPts;
        public Dictionary<int, Point> points;       //former is ID, latter is co-ordinates
        public Dictionary<EndPts, int> edges;        //Id 1 and Id 2 and cost of edge in thid direction

        public Dictionary<int, List<int>> matrix;
        public string ShowPoints; 

        public Cluster()
        {
            points = new Dictionary<int, Point>();
            edges = new Dictionary<EndPts, int>();
            matrix = new Dictionary<int, List<int>>();
            ShowPoints = "";
        }

        /// <summary>
        /// Appends to whatever matrix already holds without clearing it. ResSearch builds its own
        /// matrix instead, with an entry for every point.
        /// </summary>
        public void CreateAdjMatrix()
        {
            foreach (KeyValuePair<EndPts, int> ed in edges)
            {
                int id1 = ed.Key.id1;
                int id2 = ed.Key.id2;
                List<int> temp;
                if (!matrix.TryGetValue(id1, out temp))
                {
                    matrix.Add(id1, new List<int>());
                }
                if (!matrix.TryGetValue(id2, out temp))
                {
                    matrix.Add(id2, new List<int>());
                }
                matrix[id1].Add(id2);
                matrix[id2].Add(id1);
            }
        }
    }
}
