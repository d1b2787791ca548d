/*
 * Models a named city as a Cluster built from a list of map node IDs, with its point count taken
 * from that list.
 */
using System.Collections.Generic;

namespace Graph_Parsing
{
    class City : Cluster //each city represented as a cluster
    {
        List<int> NodesInCity;   
        string CityName;
        public static string DBPath = Properties.Settings.Default.DBPath;

        string ConnectionString;
        System.Data.OleDb.OleDbConnection oConn;
        
        public City(string name,List<int> ListOfNodeIDs)
        {
            NodesInCity = ListOfNodeIDs;
            numPts = NodesInCity.Count;
            CityName = name;

            // Each node ID gets a Point in the inherited points table and an empty neighbour list
            // in the inherited matrix, ready for edges to be added later.
            AddPoints();
            InitAdjMatrix();

            // Built from the shared DBPath setting; the connection object is created here but not
            // opened.
            ConnectionString = @"Provider=Microsoft.Jet.Oledb.4.0;" + DBPath;

            oConn = new System.Data.OleDb.OleDbConnection(ConnectionString);
        }

        void InitAdjMatrix()
        {
            foreach(int NodeID in NodesInCity)
            {
                matrix.Add(NodeID,new List<int>());                
            }
        }
        void AddPoints()
        {
            foreach (int NodeID in NodesInCity)
            {
                points.Add(NodeID, new Point(NodeID));
            }
        }

    }
}
