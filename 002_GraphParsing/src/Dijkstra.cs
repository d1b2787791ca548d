/*
 * Finds a least-cost route between two nodes of a clustered graph with Dijkstra's method.
 * InitializePath resets all state, then repeatedly takes the cheapest unsettled node from a
 * dictionary serving as the priority queue, relaxes its neighbours inside its cluster and across
 * clusters, and rebuilds the route from parent links once the destination is taken. Step costs
 * come from the graph's EuclidCost. SetPathCost and CalculateShortestPathAndGeneratePathCommand
 * read the resulting Path, so they belong after InitializePath.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Graph_Parsing
{
    //Class to implement Dijkstra

    class Dijkstra
    {
        //Dictionary corresponding to Priority queue 
        private Dictionary<NodeID, QEntry> List;

        //List of nodes corresponding to shortest path between source and dest
        public List<NodeID> Path;

        private NodeID Source;
        private NodeID Dest;

        private Graph myGraph;      //Graph corresponding to data set
        public string Shortest_Path;  
        public double Path_Cost;
        /// <summary>
        /// Starts at 1 for the source, then counts each node taken from the queue plus each time an
        /// already known neighbour is reached again.
        /// </summary>
        public int Num_Vertices;               //number of vertices

        //Constructor
        public Dijkstra(Graph G)
        {
            myGraph = G;
            Path = new List<NodeID>();
            List = new Dictionary<NodeID, QEntry>();
            Path_Cost = 0;
            Num_Vertices = 0;
        }
        
        //This function initializes the source and dest and also the Priority Queue
        public void InitializePath(string label,NodeID S, NodeID D)
        {
            Source = S;
            Dest = D;

            Path = new List<NodeID>();
            List = new Dictionary<NodeID, QEntry>();
            Path_Cost = 0;
            Num_Vertices = 0;

            // Equal source and destination give a one-node path with no search, and Path_Cost
            // stays 0.
            if(Source.ClusterID == Dest.ClusterID && Dest.PointID == Source.PointID)
            {
                Path.Add(Source);
                return;
            }
            //constructing an entry corresponding to source(InQ = true)
            QEntry entry = new QEntry(Source, new NodeID(-1, -1), 0);
            List.Add(Source, entry);

            Num_Vertices = 1; 

            while (true)
            {
                NodeID temp = extract_min();
                Num_Vertices++;

                // extract_min returns (-1,-1) once no entry is still queued: every reachable node
                // is settled without meeting Dest, and Path stays empty.
                if (temp.ClusterID == -1 && temp.PointID == -1)
                {
                    Path_Cost = -1;
                    Form1.richTextBox1.Text += label + " : Path Not Found";
                    return;
                }
              
                else if (temp.ClusterID == Dest.ClusterID && temp.PointID == Dest.PointID)
                {
                    NodeID index = Dest;
                    
                    // Parent links are followed from Dest back to Source, whose parent is the
                    // (-1,-1) marker; the list is built backwards and then reversed, so Path runs
                    // from Source to Dest.
                    while (true)
                    {
                        Path.Add(index);
                       
                        if (index.ClusterID == Source.ClusterID && index.PointID == Source.PointID)
                            break;
                        index = List[index].ParentID;
                    }

                    Path.Reverse();
                    return;
                }
                //Processing Intra Cluster Neighbours
                foreach (int Nbr in myGraph.clusters[temp.ClusterID-1].matrix[temp.PointID])
                
                    AnalyzeNbr(temp.ClusterID, Nbr, temp);

                //Processng Inter Cluster Neighbours
                if (myGraph.InterClusterMatrix == null) continue;

                // Cluster IDs are 1-based, hence clusters[ClusterID-1] above. A node missing from
                // InterClusterMatrix simply has no cross-cluster neighbours.
                List<NodeID> NbrList;
                if (myGraph.InterClusterMatrix.TryGetValue(temp, out NbrList))
                {
                    foreach (NodeID Nbr in NbrList)
                    {
                        AnalyzeNbr(Nbr.ClusterID, Nbr.PointID, temp);
                    }
                }
            }
        }

        public void SetPathCost()
        {
            // An empty Path (not found or never searched) costs -1, a single node costs 0, and
            // only longer paths are priced through Astar.PathCost.
            if (Path.Count == 0)
                Path_Cost = -1;
            
            else if (Path.Count == 1)
                Path_Cost = 0;
            
            else
                Path_Cost = Astar.PathCost(myGraph, Path);
        }

        public void CalculateShortestPathAndGeneratePathCommand(string label)
        {
            SetPathCost();
            Shortest_Path = Astar.GeneratePathCommand(Path, myGraph, label);
        }
        //processing a neighbour of a node with minimum total_cost 
        void AnalyzeNbr(int NCid, int NPid,NodeID min)
        {
            // The offer to the neighbour is min's settled cost plus the Euclidean step, e.g. min
            // at 5.0 with a step of 2.5 offers 7.5.
            double new_cost = List[min].TotalCost + myGraph.EuclidCost(min.ClusterID, min.PointID, NCid, NPid);
        // z is the neighbour

            QEntry z;
            NodeID NbrID = new NodeID(NCid, NPid);
            // A known neighbour is improved only when strictly cheaper, and the entry is written
            // back by removing and re-adding it, which stores the change even if QEntry is a value
            // type; an unknown neighbour enters the queue with min as parent.
            if(List.TryGetValue(NbrID,out z))
            {
                if(z.TotalCost > new_cost)
                {
                    z._TotalCost = new_cost;
                    z._ParentID = min;
                    List.Remove(NbrID);
                    List.Add(NbrID, z);
                }
                Num_Vertices++;
            }
            else
            {
                List.Add(NbrID, new QEntry(NbrID, min, new_cost));
            }

        }
        //extracts the minimum cost node
        NodeID extract_min()
        {
            // Linear scan over all entries: the first still-queued entry seeds the minimum and
            // later ones replace it only when strictly cheaper, so ties go to the earlier entry.
            // E.g. queued A at 3, settled B at 1 and queued C at 2 yield C.
            double min_weight = 0;
            int flag = 0;
            NodeID min_id = new NodeID(-1, -1);

            foreach (KeyValuePair<NodeID, QEntry> pair in List)
            {
                QEntry temp = pair.Value;
                
                if (temp.inQ)
                {
                    if (flag == 0)
                    {
                        //initializing min_weight with the first node in the queue
                        flag = 1;
                        temp = pair.Value;
                        min_weight = temp.TotalCost;
                        min_id = pair.Key;
                    }
                    else
                    {
                        temp = pair.Value;
                        if (temp.TotalCost < min_weight)
                        {
                            temp = pair.Value;
                            min_weight = temp.TotalCost;
                            min_id = pair.Key;
                        }
                    }
                }
            }

            // The chosen entry is marked settled and written back; with nothing queued, flag stays
            // 0 and the (-1,-1) sentinel is returned.
            if (flag == 1)
            {
                QEntry Min_Node;
                List.TryGetValue(min_id, out Min_Node);

                Min_Node._inQ = false;
                List.Remove(min_id);
                List.Add(min_id, Min_Node);
                return min_id;
            }
            
            return min_id;
        }
    }
}
