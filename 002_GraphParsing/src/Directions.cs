/*
 * Turns a path of nodes into numbered directions in the form's text box, using node names and arc
 * names and weights read over an OLE DB connection. ShowDir opens the shared connection, calls
 * RoadNameAndLength for each pair of neighbouring nodes, and merges neighbouring arcs that have
 * the same name into one step. GetNodeName supplies the name of the start node and of each node
 * where the road changes. GetDir runs ShowDir and returns the text it wrote.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
namespace Graph_Parsing
{
    public partial class Directions : Form
    {
        string ConnectionString;
        OleDbConnection oConn;
        /// <summary>
        /// RoadNameAndLength adds the weight of each arc it finds to this sum, and ShowDir resets
        /// it to zero at the start of each run.
        /// </summary>
        double totalLength;

        public Directions()
        {
            InitializeComponent();
            ConnectionString = ConnectionString = "Provider=Microsoft.Jet.Oledb.4.0;" + City.DBPath;
            oConn = new OleDbConnection(ConnectionString);
        }
        /// <summary>
        /// Returns the name column of the first matching row, or an empty string after showing a
        /// message when no row matches the ID.
        /// </summary>
        public string GetNodeName(int ID)
        {
            string NodeName = "";
            string sql = "SELECT nodename FROM Nodes WHERE ID=?";
            OleDbCommand Command = new OleDbCommand(sql, oConn);
            Command.Parameters.AddWithValue("?", ID);
            OleDbDataReader reader = Command.ExecuteReader();
            if (!reader.Read())
                MessageBox.Show("[GetNodeName] Error : Nothing to read.");
            else
            {
                NodeName = reader.GetValue(0).ToString();
            }
            reader.Close();
            return NodeName;
        }

        /// <summary>
        /// Returns the arc name and the weight as text for the arc from Src to Dst, and adds the
        /// weight to totalLength. On a miss with isFirst true it retries once with the endpoints
        /// swapped and isFirst false, so the recursion is at most one level deep. A second miss
        /// shows a message and returns an empty list.
        /// </summary>
        public List<string> RoadNameAndLength(int Src, int Dst, bool isFirst)
        {
            string Name = "";
            List<string> Lst = new List<string>();

            string sql = "SELECT arcName,weight FROM Arcs WHERE (endNode1=? AND endNode2=?)";
            OleDbCommand Command = new OleDbCommand(sql, oConn);
            Command.Parameters.AddWithValue("?", Src);
            Command.Parameters.AddWithValue("?", Dst);
            OleDbDataReader reader = Command.ExecuteReader();
            if (!reader.Read())
                if (isFirst) // Sometimes the table that we got contains the data in a reserve way 
                {
                    // The reader is closed before the retry because the retry runs another reader
                    // on the same connection.
                    reader.Close();
                    Lst = RoadNameAndLength(Dst, Src, false);
                    return Lst;
                }
                else
                    MessageBox.Show("[RoadNameAndLength] Error : Nothing to read.");
            else
            {
                Name = reader.GetValue(0).ToString();
                double Length = Convert.ToDouble(reader.GetValue(1));
                totalLength += Length;
                Lst.Add(Name);
                Lst.Add(Length.ToString());
            }
            reader.Close();
            return Lst;
        }

        public void ShowDir(List<NodeID> Path)
        {
            richTextBox1.Clear();
            // Both lookup methods execute readers on oConn, so it must be open before the first
            // one; it is closed again even when a lookup throws.
            oConn.Open();
            try
            {
                totalLength = 0;
                richTextBox1.Text += "1. Start From \"" + GetNodeName(Path[0].PointID) + "\".\n";
                string Name = "";
                double Length = 0;
                int counter = 2;
                for (int i = 1; i <= Path.Count - 1; i++)
                {
                    List<string> Routes = RoadNameAndLength(Path[i - 1].PointID, Path[i].PointID, true);
                    // The first arc only starts the current road, since there is no earlier road
                    // to finish yet.
                    if (i == 1)
                    {
                        Name = Routes[0];
                        Length = Convert.ToDouble(Routes[1]);
                        continue;
                    }
                    // For arcs A 1.2, A 0.5 and B 2 between nodes n0 to n3, the B arc triggers "2.
                    // Travel on A for 1.7 km. Reach n2".
                    if (Routes[0] != Name)
                    {
                        Length = Math.Round(Length, 1);
                        richTextBox1.Text += counter + ". Travel on \"" + Name + "\" for " + Length + " km. Reach \"" + GetNodeName(Path[i - 1].PointID) + "\".\n";
                        Name = Routes[0];
                        Length = Convert.ToDouble(Routes[1]);
                        counter++;
                        continue;
                    }
                    Length += Convert.ToDouble(Routes[1]);

                }
                // The last road is written out here because the loop only writes a step when the
                // road name changes.
                Length = Math.Round(Length, 1);
                richTextBox1.Text += counter + ". Travel on \"" + Name + "\" for " + Length + " km. Reach \"" + GetNodeName(Path[Path.Count - 1].PointID) + "\".\n\n";
                // The total is rounded to two places while each step is rounded to one, so the
                // steps need not add up to this total.
                totalLength = Math.Round(totalLength, 2);
                richTextBox1.Text += "\nTotal Distance = " + totalLength + " km.";
                oConn.Close();
            }
            finally
            {
                oConn.Close();
            }
        }

        public string GetDir(List<NodeID> Path)
        {
            ShowDir(Path);
            return richTextBox1.Text;
        }

        private void Directions_Load(object sender, EventArgs e)
        {

        }
    }
}
