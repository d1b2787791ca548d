/*
 * Builds a road graph from an OLE DB database of Nodes and Arcs and answers cost and geometry
 * queries against it. The full constructor splits node IDs into fixed clusters, sorts every arc
 * into a cluster's own edge table or the inter-cluster table, then has the base graph and each
 * City build their matrices. Road geometry is stored as coordinate strings that may continue over
 * several consecutive Arcs rows, marked by an '@' just before the last character. Those strings
 * are parsed by AddToLatLonPairs and MorePoints, and lengths come from Distance in km. Query
 * methods open and close the shared oConn themselves, except AddNodeToList, which needs it already
 * open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;

namespace Graph_Parsing
{
    class RealMap : Graph
    {
        /// <summary>
        /// Number of clusters ConstructClusters builds; GetClusterID returns it for the last
        /// cluster, so both must change together.
        /// </summary>
        private const int NumClustes = 23;
        public string ConnectionString;
        public OleDbConnection oConn;

        /// <summary>
        /// Opens and closes oConn itself, so it must not be called while the connection is open;
        /// with no Nodes row for ID it shows a message and returns null, otherwise {Lat, Lon}.
        /// </summary>
        public double[] LatLon(int ID)
        {
            double[] LatLonPair = null;

            oConn.Open();
            string comm = "SELECT Lat,Lon FROM Nodes WHERE ID=" + ID;
            OleDbCommand cmd = new OleDbCommand(comm, oConn);
            OleDbDataReader dr = cmd.ExecuteReader();

            if (!dr.Read())
                MessageBox.Show("[LatLon] Error: Nothing to read for ID=" + ID + ".");
            else
            {
                LatLonPair = new double[2];
                LatLonPair[0] = Convert.ToDouble(dr.GetValue(0));
                LatLonPair[1] = Convert.ToDouble(dr.GetValue(1));
            }

            dr.Close();
            oConn.Close();


            return LatLonPair;
        }

        //this function constructs the cluster graphs along with the intercluster matrix
        public RealMap()
        {
            ConnectionString = "Provider=Microsoft.Jet.Oledb.4.0;" + City.DBPath;
            oConn = new OleDbConnection(ConnectionString);

            // Order matters: AddEdges indexes clusters by cluster ID minus one, so
            // ConstructClusters must fill the list first, and CreateInterClusterMatrix is called
            // only after InterClusterEdges is complete.
            ConstructClusters();
            AddEdges();
            CreateInterClusterMatrix();

            City localgraph;
            foreach (Cluster g in clusters)
            {
                // Every cluster was created as a City in ConstructClusters, so this cast holds for
                // the list built there.
                localgraph = (City)g;
                localgraph.CreateAdjMatrix();
            }
        }

        /// <summary>
        /// Only prepares the connection; ConstructClusters, AddEdges and the matrix builds are
        /// skipped, leaving database-backed queries such as LatLon, RoadPoints and EdgeCost.
        /// </summary>
        public RealMap(bool highLevel)
        {
            ConnectionString = "Provider=Microsoft.Jet.Oledb.4.0;" + City.DBPath;
            oConn = new OleDbConnection(ConnectionString);
        }

        //Returns the Road Points between the given Node ids
        public List<double[]> RoadPoints(int endNode1, int endNode2, bool isFirst)
        {
            oConn.Open();

            // Matches the arc only in its stored direction; the opposite direction is handled by
            // the retry below.
            string comm = "SELECT points FROM Arcs WHERE (endNode1=" + endNode1 + " AND endNode2=" + endNode2 + ")";
            OleDbCommand cmd = new OleDbCommand(comm, oConn);
            OleDbDataReader dr = cmd.ExecuteReader();

            List<double[]> LatLonPairs=null;

            if (!dr.Read())
            {
                 // On the first call a missing row triggers one retry with the endpoints swapped;
                 // the retry passes false, so a second miss shows a message and returns null
                 // instead of recursing again.
                 if (isFirst)
                 {
                     dr.Close();
                     oConn.Close();
                     // The connection is closed before recursing because the nested call opens it
                     // again; the reversed list then runs from endNode1 to endNode2 as the caller
                     // asked.
                     LatLonPairs = RoadPoints(endNode2, endNode1, false);
                     if (LatLonPairs != null)
                         LatLonPairs.Reverse();
                 }
                 else
                 {
                     dr.Close();
                     oConn.Close();
                     MessageBox.Show("[RoadPoints]Error: No Road between " + endNode1 + " and " + endNode2);
                 }
                 return LatLonPairs;
            }
            else
            {
                LatLonPairs = new List<double[]>();
                string points = dr.GetValue(0).ToString();

                // A road longer than one field continues in the following rows: each chunk marked
                // by MorePoints is parsed and the next row is read, until a chunk without the
                // marker ends the list.
                while (true)
                {
                    AddToLatLonPairs(LatLonPairs, points);
                    if (MorePoints(points))
                    {
                        // A last row that promises more ends the road here.
                        if (!dr.Read())
                            break;
                        points = dr.GetValue(0).ToString();
                    }
                    else
                        break;
                }
                dr.Close();
                oConn.Close();
                return LatLonPairs;
            }
        }

        /// <summary>
        /// Recomputes each arc's weight as the km length of the polyline endNode1, its road points,
        /// endNode2, and writes it to the Arcs rows with those endpoints. Continuation rows are
        /// consumed by the inner loop, so the outer do-while moves on to the next arc's first row.
        /// oConn stays open throughout because AddNodeToList relies on it.
        /// </summary>
        private void ComputeArcWeights()
        {
            oConn.Open();

            string comm = "SELECT ID,endNode1,endNode2,points FROM Arcs";
            OleDbCommand cmd = new OleDbCommand(comm, oConn);
            OleDbDataReader dr = cmd.ExecuteReader();
            int id, endNode1, endNode2;
            string points;

            if (!dr.Read())
            {
                MessageBox.Show("Error: Nothing to read.");
                dr.Close();
                oConn.Close();
                return;
            }

            do
            {
                //traversing LatLonPairs
                id = Convert.ToInt32(dr.GetValue(0));
                endNode1 = Convert.ToInt32(dr.GetValue(1));
                endNode2 = Convert.ToInt32(dr.GetValue(2));

                points = dr.GetValue(3).ToString();
                List<double[]> LatLonPairs = new List<double[]>();

                //add endNode1 coordinate and road points
                AddNodeToList(LatLonPairs,endNode1);
                // Counts continuation rows read for this arc; it only appears in the message shown
                // when the table ends while a chunk still asks for more.
                int iterations = 0;
                while (true)
                {
                    AddToLatLonPairs(LatLonPairs, points);
                    if (MorePoints(points))
                    {
                        if (!dr.Read())
                        {
                            MessageBox.Show("ID=" + id + " false " + iterations);
                            break;
                        }
                        iterations++;
                        points = dr.GetValue(3).ToString();
                    }
                    else
                        break;
                }
                AddNodeToList(LatLonPairs, endNode2);

                double weight = CalculateDist(LatLonPairs);

                // The UPDATE matches by endpoints, so every row with this endpoint pair receives
                // the same weight.
                string UpdateWeight = "UPDATE Arcs SET weight=" + weight + " WHERE endNode1=" + endNode1 + " AND endNode2=" + endNode2;
                OleDbCommand cmd_upd = new OleDbCommand(UpdateWeight, oConn);
                cmd_upd.ExecuteNonQuery();

                //traversal completed
            }
            while (dr.Read());
            

            oConn.Close();
            dr.Close();
        }

        /// <summary>
        /// Appends the Lat/Lon of a Nodes row; unlike LatLon it neither opens nor closes oConn, so
        /// the caller must hold it open. A missing row shows a message and adds nothing, so the
        /// polyline simply lacks that end.
        /// </summary>
        private void AddNodeToList(List<double[]> LatLonPairs, int ID)
        {
            string comm = "SELECT Lat,Lon FROM Nodes WHERE ID=" + ID;
            OleDbCommand cmd = new OleDbCommand(comm, oConn);
            OleDbDataReader dr = cmd.ExecuteReader();

            if (!dr.Read())
            {
                MessageBox.Show("[AddNodeToList]Error: Nothing to read.");
                dr.Close();
                return;
            }

            double[] latlon = new double[2];
            latlon[0] = Convert.ToDouble(dr.GetValue(0));
            latlon[1] = Convert.ToDouble(dr.GetValue(1));
            LatLonPairs.Add(latlon);
            dr.Close();
            
        }


        /// <summary>
        /// Sums Distance over consecutive pairs, giving the polyline length in km; with fewer than
        /// two points the loop never runs and 0 is returned.
        /// </summary>
        private double CalculateDist(List<double[]> LatLonPairs)
        {
        	double sum = 0.0f;
        	for (int i = 1; i < LatLonPairs.Count; i++)
        	{
                
        		//i-1 denotes id of first pair
				double lat1 = LatLonPairs[i-1][0];
				double lon1 = LatLonPairs[i-1][1];
				//i denotes id of second pair
				double lat2 = LatLonPairs[i][0];
				double lon2 = LatLonPairs[i][1];
				sum+=(Distance(lat1,lon1,lat2,lon2));
        	}
        	return sum;
        
        }

        //Adding roadpoints to a List <double[]>, that is a array of coordinate vectors
        private void AddToLatLonPairs(List<double[]> LatLonPairs, string points)
        {
            // Drops the first and last characters of the chunk, then splits on commas so tokens
            // alternate latitude and longitude.
            points = points.Substring(1, points.Length - 2);
            char[] splitter = { ',' };
            string[] AtPairs = points.Split(splitter);

            bool isLat = true;
            double[] LatLonPair = null;
            foreach (string a in AtPairs)
            {
                // A bare '@' token is the continuation marker and ends this chunk; any tokens
                // after it are ignored.
                if (a.Equals("@")) break;
                if (isLat)
                {
                    LatLonPair = new double[2];
                    // Latitude tokens lose their first character and longitude tokens their last,
                    // so tokens '(1.5' and '2.5)' yield {1.5, 2.5}; a pair is added only once its
                    // longitude is read.
                    string lat = a.Substring(1);
                    LatLonPair[0] = Convert.ToDouble(lat);
                    isLat = false;
                }
                else
                {
                    string lon = a.Substring(0, a.Length - 1);
                    LatLonPair[1] = Convert.ToDouble(lon);
                    LatLonPairs.Add(LatLonPair);
                    isLat = true;
                }
            }
        }

        //Check if more points to read from same database entry by checking for "@"
        private bool MorePoints(string points)
        {
            // Checks the character just before the last one, which is where the '@' token sits
            // once AddToLatLonPairs trims the outer characters.
            if (points[points.Length - 2] == '@')
                return true;
            else
                return false;
        }


        //haversine function to calculate the distance between two geographic coordinates
        private double deg2rad(double deg) { 
			return (deg * Math.PI / 180);
		}

		/// <summary>
		/// Haversine great-circle distance in km on a sphere of radius 6371 km, with inputs in
		/// degrees. Example: points one degree of latitude apart on one meridian give dLat ≈
		/// 0.01745 rad, a ≈ 7.6e-5, c ≈ 0.01745 and d ≈ 111.2 km.
		/// </summary>
		private double Distance(double lat1, double lon1, double lat2, double lon2) {
			int R = 6371; // Radius of the earth in km
			double dLat = deg2rad(lat2-lat1);
			double dLon = deg2rad(lon2-lon1); 
			double a = 
			  Math.Sin(dLat/2) * Math.Sin(dLat/2) +
			  Math.Cos(deg2rad(lat1)) * Math.Cos(deg2rad(lat2)) * 
			  Math.Sin(dLon/2) * Math.Sin(dLon/2)
			; 
			double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1-a)); 
			double d = R * c; // Distance in km
            return d;
		}

        //Construct the 23 clusters
        private void ConstructClusters()
        {
            City g;
            List<int> ids = null;
            string textBox="";

            // Cluster i takes the node IDs listed in case i and gets cluster ID i+1, the number
            // GetClusterID returns for those IDs; the two must be kept in step.
            for (int i = 0; i < NumClustes; i++)
            {
                switch (i)
                {
                    case 0:
			            ids = new List<int>();
			            for (int j = 73; j <= 513; j++) ids.Add(j);
			            for (int j = 574; j <= 593; j++) ids.Add(j);
			            for (int j = 1326; j <= 1331; j++) ids.Add(j);
			            textBox = "Delhi";
                        break;

                    case 1:
			            ids = new List<int>();
			            for (int j = 514; j <= 573; j++) ids.Add(j);
			            ids.Add(632);
			            ids.Add(1342);
			            textBox = "Faridabad";
                        break;

                    case 2:
			            ids = new List<int>();
			            for (int j = 594; j <= 631; j++) ids.Add(j);
			            textBox = "Gurgaon";
                        break;

                    case 3:
			            ids = new List<int>();
			            for (int j = 633; j <= 648; j++) ids.Add(j);
			            ids.Add(1332);
			            textBox = "Ghaziabad";
                        break;

                    case 4:
			            ids = new List<int>();
			            for (int j = 649; j <= 733; j++) ids.Add(j);
			            textBox = "Merut";
                        break;

                    case 5:
			            ids = new List<int>();
			            for (int j = 734; j <= 783; j++) ids.Add(j);
			            textBox = "Agra";
                        break;
                    case 6:
			            ids = new List<int>();
			            for (int j = 784; j <= 866; j++) ids.Add(j);
			            textBox = "Jaipur";
                        break;
                    case 7:
			            ids = new List<int>();
			            for (int j = 867; j <= 900; j++) ids.Add(j);
			            textBox = "Panchkula";
                        break;

                    case 8:
			            ids = new List<int>();
			            for (int j = 901; j <= 1092; j++) ids.Add(j);
			            textBox = "Chandigarh";
                        break;

                    case 9:
			            ids = new List<int>();
			            for (int j = 1093; j <= 1146; j++) ids.Add(j);
			            textBox = "Haridwar";
                        break;

                    case 10:
			            ids = new List<int>();
			            for (int j = 1148; j <= 1178; j++) ids.Add(j);
			            textBox = "Rishikesh";
                        break;

                    case 11:
			            ids = new List<int>();
			            for (int j = 1179; j <= 1209; j++) ids.Add(j);
			            textBox = "Dehradun";
                        break;

                    case 12:
			            ids = new List<int>();
			            for (int j = 1210; j <= 1257; j++) ids.Add(j);
			            ids.Add(1343);
			            textBox = "Kanpur";
                        break;

                    case 13:
			            ids = new List<int>();
			            for (int j = 1258; j <= 1324; j++) ids.Add(j);
			            textBox = "Lucknow";
                        break;
                    // Cases 14 to 22 each hold one node and do not set textBox, so those clusters
                    // are created with the name left from case 13.
                    case 14:
			            ids = new List<int>();
			            ids.Add(1333);
                        break;
                    case 15:
			            ids = new List<int>();
			            ids.Add(1334);
			            break;
                    case 16:
			            ids = new List<int>();
			            ids.Add(1335);
			            break;
                    case 17:
			            ids = new List<int>();
			            ids.Add(1336);
			            break;
                    case 18:
			            ids = new List<int>();
			            ids.Add(1337);
			            break;
                    case 19:
			            ids = new List<int>();
			            ids.Add(1338);
			            break;
                    case 20:
			            ids = new List<int>();
			            ids.Add(1339);
			            break;
                    case 21:
			            ids = new List<int>();
			            ids.Add(1340);
			            break;
                    case 22:
			            ids = new List<int>();
			            ids.Add(1341);
			            break;
                }
                // Each case allocates a new ids list, so no two clusters are handed the same list
                // object.
                g = new City(textBox,ids);
                g.clusterID = i+1; //-> using this order to set cluster ids
                clusters.Add(g);
            }
        }

        //Reads the database and adds edges in each of the clusters
        private void AddEdges()
        {
            // Reads every arc once and sorts it by its endpoints' clusters: arcs inside one
            // cluster go into that cluster's edges with the arc ID as value, arcs between clusters
            // go into InterClusterEdges with value 1. The TryGetValue checks skip repeats, so the
            // first arc ID seen for a pair is kept.
            oConn.Open();

            string comm = "Select ID,endNode1,endNode2 FROM Arcs";
            OleDbCommand cmd = new OleDbCommand(comm, oConn);
            OleDbDataReader dr = cmd.ExecuteReader();

            int id, src_id, dest_id;
            int a;
            int src_cid, dest_cid;
            EndPts EDGE = new EndPts();
            InterClusterEndPts ICEndPts = new InterClusterEndPts();

            if (!dr.Read())
            {
                MessageBox.Show("Nothing left to read.");
                dr.Close();
                oConn.Close();
                return;
            }

            do
            {
                id = Convert.ToInt32(dr.GetValue(0));
                src_id = Convert.ToInt32(dr.GetValue(1));
                dest_id = Convert.ToInt32(dr.GetValue(2));
                // Cluster IDs start at 1, so clusters[cid-1] below picks the City built for that
                // ID in ConstructClusters.
                src_cid = GetClusterID(src_id);
                dest_cid = GetClusterID(dest_id);

                if(src_cid==dest_cid)
                {
                    //edge constructor takes care of bi-directionality
                    EDGE.id1 = src_id;
                    EDGE.id2 = dest_id;
                    if(!clusters[src_cid-1].edges.TryGetValue(EDGE, out a))
                        clusters[src_cid-1].edges.Add(EDGE, id);
                }
                else
                {
                    //Add InterClEdge Pair
                    ICEndPts.Cid1 = src_cid;
                    ICEndPts.Cid2 = dest_cid;
                    ICEndPts.Pid1 = src_id;
                    ICEndPts.Pid2 = dest_id;
                    if (!InterClusterEdges.TryGetValue(ICEndPts, out a))
                    {
                        InterClusterEdges.Add(ICEndPts, 1);
                    }
                }
            }
            while (dr.Read());

            dr.Close();
            oConn.Close();
        }

        //returns the cluster id for a cluster, otherwise return -1 if not found in any of the clusters
        public int GetClusterID(int i)
        {
            // Mirrors the ranges in ConstructClusters and returns the 1-based cluster ID; e.g. 600
            // lies in 594..631 and gives 3, while 1147 lies between the ranges of clusters 10 and
            // 11 and gives -1.
            if ((i >= 73 && i <= 513) || (i >= 574 && i <= 593) || (i >= 1326 && i <= 1331))
                return 1;
            else if ((i >= 514 && i <= 573) || i == 632 || i == 1342)
                return 2;
            else if (i >= 594 && i <= 631)
                return 3;
            else if ((i >= 633 && i <= 648) || i == 1332)
                return 4;
            else if (i >= 649 && i <= 733)
                return 5;
            else if (i >= 734 && i <= 783)
                return 6;
            else if (i >= 784 && i <= 866)
                return 7;
            else if (i >= 867 && i <= 900)
                return 8;
            else if (i >= 901 && i <= 1092)
                return 9;
            else if (i >= 1093 && i <= 1146)
                return 10;
            else if (i >= 1148 && i <= 1178)
                return 11;
            else if (i >= 1179 && i <= 1209)
                return 12;
            else if ((i >= 1210 && i <= 1257) || i == 1343)
                return 13;
            else if (i >= 1258 && i <= 1324)
                return 14;
            else if (i == 1333)
                return 15;
            else if (i == 1334)
                return 16;
            else if (i == 1335)
                return 17;
            else if (i == 1336)
                return 18;
            else if (i == 1337)
                return 19;
            else if (i == 1338)
                return 20;
            else if (i == 1339)
                return 21;
            else if (i == 1340)
                return 22;
            else if (i == 1341)
                return NumClustes;
            else
            {
                return -1;
            }
        }

        //get point ID
        public override string GetPointID(int CID, int PID)
        {
            // Both overloads return this fixed error text for any input instead of a point name.
            return "Error: GetPointID is obselete in RealMap";
        }

        public override string GetPointID(NodeID node)
        {
            return "Error: GetPointID is obselete in RealMap";
        }

        /// <summary>
        /// Ignores the cluster IDs and treats each PID as a Nodes ID, returning the great-circle
        /// distance in km; each LatLon call opens and closes oConn separately.
        /// </summary>
        public override double EuclidCost(int SrcCID, int SrcPID, int DestCID, int DestPID)
        {
            double[] SrcL = this.LatLon(SrcPID);
            double[] DestL = this.LatLon(DestPID);
            return Distance(SrcL[0], SrcL[1], DestL[0], DestL[1]);
        }

        /// <summary>
        /// Exposes Graph's own EuclidCost, bypassing the override above.
        /// </summary>
        public double baseEuclidCost(int SrcCID, int SrcPID, int DestCID, int DestPID)
        {
            return base.EuclidCost(SrcCID, SrcPID, DestCID, DestPID);
        }

        public override double EdgeCost(int SrcCID, int SrcPID, int DestCID, int DestPID)
        {
        	oConn.Open();
			double distance = 0.0f;
			// Matches the arc in either stored direction, so the cost is symmetric; if several
			// rows match, the first row's weight is returned.
			string getDist = "SELECT weight FROM Arcs WHERE ((endNode1=" + SrcPID + " AND endNode2=" + DestPID +
				") OR (endNode1=" + DestPID + " AND endNode2=" + SrcPID + "))";
			OleDbCommand cmd = new OleDbCommand(getDist, oConn);
			OleDbDataReader dr = cmd.ExecuteReader();
			if (!dr.Read()){
				MessageBox.Show("[EdgeCost]Error: Nothing to read.");
				// -1 signals that no arc joins the two points.
				distance = -1;
			}
			else{
				distance = Convert.ToDouble(dr.GetValue(0));
			}
			dr.Close();
			oConn.Close();	
            return distance;
        }

        /// <summary>
        /// Exposes Graph's own EdgeCost, bypassing the database lookup.
        /// </summary>
        public double baseEdgeCost(int SrcCID, int SrcPID, int DestCID, int DestPID)
        {
            return base.EdgeCost(SrcCID, SrcPID, DestCID, DestPID);
        }
    }
}
