/*
 * Answers a text request for directions between two named places. Both names are looked up in the
 * Nodes table, mapped to clusters by RealMap and routed with EdgeCluster, and Directions turns the
 * resulting node path into text. A missing name yields a message naming it instead of directions.
 */
using System;
using System.Linq;
using System.Data.OleDb;

namespace Graph_Parsing
{
    public class SMSQuery
    {
        RealMap RMap;
        string ConnectionString;
        OleDbConnection oConn;

        public SMSQuery()
        {
            RMap = new RealMap();

            // Uses the same database path setting as City; the connection is opened per request in
            // TextDirections.
            ConnectionString = @"Provider=Microsoft.Jet.Oledb.4.0;" + City.DBPath;

            oConn = new OleDbConnection(ConnectionString);
        }

        public string TextDirections(string Source,string Dest)
        {
            string Result = "";
            // The connection opened here is closed on every return path, and also when a query or
            // the path search throws.
            oConn.Open();
            try
            {

                int SourceID, DestID;

                string sqlQuery = "SELECT ID from Nodes WHERE nodename=?";
                OleDbCommand myCommand = new OleDbCommand(sqlQuery, oConn);
                // The name is bound as a parameter, with null sent as DBNull; if several rows
                // share a name, only the first row read is used.
                myCommand.Parameters.AddWithValue("?", (object)Source ?? DBNull.Value);
                OleDbDataReader myReader = myCommand.ExecuteReader();


                if (!myReader.Read())
                {
                    Result = "\"" + Source + "\" does not exist in the database.";
                    oConn.Close();
                    return Result;
                }
            
                SourceID = Convert.ToInt32(myReader.GetValue(0));

                sqlQuery = "SELECT ID from Nodes WHERE nodename=?";
                myCommand = new OleDbCommand(sqlQuery, oConn);
                myCommand.Parameters.AddWithValue("?", (object)Dest ?? DBNull.Value);
                myReader = myCommand.ExecuteReader();

                if (!myReader.Read())
                {
                    Result = "\"" + Dest + "\" does not exist in the database.";
                    oConn.Close();
                    return Result;
                }

                DestID = Convert.ToInt32(myReader.GetValue(0));

                // The database ID serves as the point ID within the cluster that RMap reports for
                // it.
                int SourceCluster = RMap.GetClusterID(SourceID);
                int DestCluster = RMap.GetClusterID(DestID);

                EdgeCluster PathFinder = new EdgeCluster(RMap);

                PathFinder.CachedInitializePath(new NodeID(SourceCluster, SourceID), new NodeID(DestCluster, DestID), "RealMap");

                Directions getDir = new Directions();

                // The text is built from PathFinder.Path as left by CachedInitializePath.
                Result = getDir.GetDir(PathFinder.Path);
                oConn.Close();            
            
                return Result;
            }
            finally
            {
                oConn.Close();
            }
           
        }
    }
}
