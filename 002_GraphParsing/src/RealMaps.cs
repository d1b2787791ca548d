// 
// Namespace Graph_Parsing
// Class GUI for Testing on Real Maps
//  * Displays Map
//  * Allows user to choose nodes
//  * Generate Shortest Paths and Cache Paths
//  * Queries StoreInterClusterShortestPaths and StorePathsToBoundaryNodes to generate cache
//  * Generates Direction to shortest path


using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace Graph_Parsing
{
	/// <summary>
	/// Summary description for RealMaps.
	/// </summary>
	public class RealMaps : System.Windows.Forms.Form
	{
		/// <summary>
		/// Lets the user pick source and destination clusters, fills node lists for them from an
		/// OLE DB database, and finds a route between two chosen nodes with the Astar search, the
		/// EdgeCluster search, or the EdgeCluster search over stored caches. Each route is written
		/// as an HTML map page to path_file and shown in the embedded browser. The clusters must be
		/// selected and File &gt; Initiate run before any route button, because the route handlers
		/// read the selected node in each node list. The last computed route is kept in
		/// Shortest_Path, so it can be serialized to path.dat or passed to the Directions dialog.
		/// </summary>
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripMenuItem initiateToolStripMenuItem;
        private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ListBox listBoxSourceCluster;
        private System.Windows.Forms.ListBox listBoxDestCluster;
        private System.Windows.Forms.ListBox listBoxSourceNodes;
		private System.Windows.Forms.ListBox listBoxDestNodes;
		private System.Windows.Forms.WebBrowser webBrowser1;
		private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button buttonGenSP;
		private System.Windows.Forms.Button buttonECA;
		private System.Windows.Forms.Button buttonAddCache;
		private System.Windows.Forms.Button buttonReadCache;
		private System.Windows.Forms.Button buttonCreateCache;
		private System.Windows.Forms.Button buttonCBHCache;
		/// <summary>
		/// Shared by every search built in this form; it is created once in the constructor and
		/// passed to each Astar and EdgeCluster instance.
		/// </summary>
		private RealMap RMap;
		/// <summary>
		/// Holds the most recent route from any of the three route buttons; reading a cached path
		/// does not change it.
		/// </summary>
		private List<NodeID> Shortest_Path;
		/// <summary>
		/// Read once from application settings; the same file is overwritten by CreateHTMLPath and
		/// then loaded by the browser, so the two calls must use this one value.
		/// </summary>
		private static String path_file = Properties.Settings.Default.MapFile;
		private System.Windows.Forms.Button buttonViewDir;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public RealMaps()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			//Adding Cluster to ListBoxes
			AddToListBox(listBoxDestCluster);
			// Both lists get the same 23 names in the same order, so a list index from 0 to 22
			// matches the case with that number in PopulateNodes.
			AddToListBox(listBoxSourceCluster);
			//
			//Create RealMap
			//
			RMap = new RealMap();
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.initiateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.listBoxSourceCluster = new System.Windows.Forms.ListBox();
            this.listBoxDestCluster = new System.Windows.Forms.ListBox();
            this.listBoxSourceNodes = new System.Windows.Forms.ListBox();
            this.listBoxDestNodes = new System.Windows.Forms.ListBox();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.button1 = new System.Windows.Forms.Button();
            this.buttonGenSP = new System.Windows.Forms.Button();
            this.buttonECA = new System.Windows.Forms.Button();
            this.buttonAddCache = new System.Windows.Forms.Button();
            this.buttonReadCache = new System.Windows.Forms.Button();
            this.buttonCreateCache = new System.Windows.Forms.Button();
            this.buttonCBHCache = new System.Windows.Forms.Button();
            this.buttonViewDir = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(972, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.initiateToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // initiateToolStripMenuItem
            // 
            this.initiateToolStripMenuItem.Name = "initiateToolStripMenuItem";
            this.initiateToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            this.initiateToolStripMenuItem.Text = "Initiate";
            this.initiateToolStripMenuItem.Click += new System.EventHandler(this.initiateToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.aboutToolStripMenuItem.Text = "About";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 441);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(972, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Source Cluster:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 73);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Dest Cluster:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 121);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Source Node:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 161);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(61, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Dest Node:";
            // 
            // listBoxSourceCluster
            // 
            this.listBoxSourceCluster.FormattingEnabled = true;
            this.listBoxSourceCluster.Location = new System.Drawing.Point(97, 33);
            this.listBoxSourceCluster.Name = "listBoxSourceCluster";
            this.listBoxSourceCluster.Size = new System.Drawing.Size(140, 30);
            this.listBoxSourceCluster.TabIndex = 6;
            this.listBoxSourceCluster.SelectedIndexChanged += new System.EventHandler(this.listBoxSourceCluster_SelectedIndexChanged);
            // 
            // listBoxDestCluster
            // 
            this.listBoxDestCluster.FormattingEnabled = true;
            this.listBoxDestCluster.Location = new System.Drawing.Point(97, 73);
            this.listBoxDestCluster.Name = "listBoxDestCluster";
            this.listBoxDestCluster.Size = new System.Drawing.Size(140, 30);
            this.listBoxDestCluster.TabIndex = 7;
            // 
            // listBoxSourceNodes
            // 
            this.listBoxSourceNodes.FormattingEnabled = true;
            this.listBoxSourceNodes.Location = new System.Drawing.Point(97, 121);
            this.listBoxSourceNodes.Name = "listBoxSourceNodes";
            this.listBoxSourceNodes.Size = new System.Drawing.Size(140, 30);
            this.listBoxSourceNodes.TabIndex = 8;
            // 
            // listBoxDestNodes
            // 
            this.listBoxDestNodes.FormattingEnabled = true;
            this.listBoxDestNodes.Location = new System.Drawing.Point(97, 161);
            this.listBoxDestNodes.Name = "listBoxDestNodes";
            this.listBoxDestNodes.Size = new System.Drawing.Size(140, 30);
            this.listBoxDestNodes.TabIndex = 9;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new System.Drawing.Point(303, 33);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScrollBarsEnabled = false;
            this.webBrowser1.Size = new System.Drawing.Size(669, 396);
            this.webBrowser1.TabIndex = 10;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(885, 1);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 11;
            this.button1.Text = "View Map";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // buttonGenSP
            // 
            this.buttonGenSP.Location = new System.Drawing.Point(15, 212);
            this.buttonGenSP.Name = "buttonGenSP";
            this.buttonGenSP.Size = new System.Drawing.Size(103, 35);
            this.buttonGenSP.TabIndex = 12;
            this.buttonGenSP.Text = "Generate Shortest Path (A*)";
            this.buttonGenSP.UseVisualStyleBackColor = true;
            this.buttonGenSP.Click += new System.EventHandler(this.buttonGenSP_Click);
            // 
            // buttonECA
            // 
            this.buttonECA.Location = new System.Drawing.Point(154, 212);
            this.buttonECA.Name = "buttonECA";
            this.buttonECA.Size = new System.Drawing.Size(111, 35);
            this.buttonECA.TabIndex = 14;
            this.buttonECA.Text = "Generate Shortest Path (CBH)";
            this.buttonECA.UseVisualStyleBackColor = true;
            this.buttonECA.Click += new System.EventHandler(this.buttonECA_Click);
            // 
            // buttonAddCache
            // 
            this.buttonAddCache.Location = new System.Drawing.Point(154, 369);
            this.buttonAddCache.Name = "buttonAddCache";
            this.buttonAddCache.Size = new System.Drawing.Size(105, 23);
            this.buttonAddCache.TabIndex = 15;
            this.buttonAddCache.Text = "Add Path to Cache";
            this.buttonAddCache.UseVisualStyleBackColor = true;
            this.buttonAddCache.Click += new System.EventHandler(this.buttonAddCache_Click);
            // 
            // buttonReadCache
            // 
            this.buttonReadCache.Location = new System.Drawing.Point(15, 369);
            this.buttonReadCache.Name = "buttonReadCache";
            this.buttonReadCache.Size = new System.Drawing.Size(105, 23);
            this.buttonReadCache.TabIndex = 16;
            this.buttonReadCache.Text = "Read from Cache";
            this.buttonReadCache.UseVisualStyleBackColor = true;
            this.buttonReadCache.Click += new System.EventHandler(this.buttonReadCache_Click);
            // 
            // buttonCreateCache
            // 
            this.buttonCreateCache.Location = new System.Drawing.Point(16, 278);
            this.buttonCreateCache.Name = "buttonCreateCache";
            this.buttonCreateCache.Size = new System.Drawing.Size(104, 32);
            this.buttonCreateCache.TabIndex = 17;
            this.buttonCreateCache.Text = "Create Cache";
            this.buttonCreateCache.UseVisualStyleBackColor = true;
            this.buttonCreateCache.Click += new System.EventHandler(this.buttonCreateCache_Click);
            // 
            // buttonCBHCache
            // 
            this.buttonCBHCache.Location = new System.Drawing.Point(154, 269);
            this.buttonCBHCache.Name = "buttonCBHCache";
            this.buttonCBHCache.Size = new System.Drawing.Size(111, 41);
            this.buttonCBHCache.TabIndex = 18;
            this.buttonCBHCache.Text = "Generate Shortest Path (Cached CBH)";
            this.buttonCBHCache.UseVisualStyleBackColor = true;
            this.buttonCBHCache.Click += new System.EventHandler(this.buttonCBHCache_Click);
            // 
            // buttonViewDir
            // 
            this.buttonViewDir.Location = new System.Drawing.Point(733, 1);
            this.buttonViewDir.Name = "buttonViewDir";
            this.buttonViewDir.Size = new System.Drawing.Size(104, 23);
            this.buttonViewDir.TabIndex = 19;
            this.buttonViewDir.Text = "View Directions";
            this.buttonViewDir.UseVisualStyleBackColor = true;
            this.buttonViewDir.Click += new System.EventHandler(this.buttonViewDir_Click);
            // 
            // RealMaps
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(972, 463);
            this.Controls.Add(this.buttonViewDir);
            this.Controls.Add(this.buttonCBHCache);
            this.Controls.Add(this.buttonCreateCache);
            this.Controls.Add(this.buttonReadCache);
            this.Controls.Add(this.buttonAddCache);
            this.Controls.Add(this.buttonECA);
            this.Controls.Add(this.buttonGenSP);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.listBoxDestNodes);
            this.Controls.Add(this.listBoxSourceNodes);
            this.Controls.Add(this.listBoxDestCluster);
            this.Controls.Add(this.listBoxSourceCluster);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "RealMaps";
            this.Text = "Shortest Paths on Real Maps";
            this.Load += new System.EventHandler(this.RealMaps_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void RealMaps_Load(object sender, System.EventArgs e)
		{
		}

		// 
		// Initiate - Populate Source and Dest Nodes
		//
		private void initiateToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is chosen, and PopulateNodes would reach its
			// default case with it.
			if((listBoxDestCluster.SelectedIndex == -1) || (listBoxSourceCluster.SelectedIndex == -1))
				MessageBox.Show("You must select the Source and Destination Clusters first.");
			else
			{
				// Cleared first so that running Initiate again replaces the nodes instead of
				// appending duplicates.
				listBoxSourceNodes.Items.Clear();
				listBoxDestNodes.Items.Clear();
				//
				//Populating Source/Dest Nodes
				//
				PopulateNodes(listBoxSourceNodes,listBoxSourceCluster.SelectedIndex);
				PopulateNodes(listBoxDestNodes,listBoxDestCluster.SelectedIndex);
			}
		}
		//
		//Populate Nodes
		//
		private void PopulateNodes(ListBox listBox, int SelectedIndex)
		{
			//Connect DB
			string connString = "Provider=Microsoft.Jet.Oledb.4.0;" 
				+ City.DBPath;
			// The database location comes from City.DBPath, which is appended directly after the
			// Jet provider clause.
			System.Data.OleDb.OleDbConnection DBConnection;
			DBConnection = new System.Data.OleDb.OleDbConnection(connString);
			DBConnection.Open();
			string strClusterQuery;
			strClusterQuery = "SELECT ID,nodename,Arcs FROM Nodes WHERE ";
			// Each cluster index adds its own fixed ID ranges to the WHERE clause. For index 3,
			// the query becomes SELECT ID,nodename,Arcs FROM Nodes WHERE (ID>=633 AND ID<=648) OR
			// (ID=1332).
			switch (SelectedIndex)
			{
					//Depending upon the cluster chosen in ListBox Select appropiate clause for SQL
				case 0:
					strClusterQuery += "(ID>=73 AND ID <= 513) OR (ID>=574 AND ID<=593) OR (ID>=1326 AND ID<=1331)";
					break;
				case 1:
					strClusterQuery += "(ID>= 514 AND ID<=573) OR (ID=632)";
					break;
				case 2:
					strClusterQuery += "ID>=594 AND ID<=631";
					break;
				case 3:
					strClusterQuery += "(ID>=633 AND ID<=648) OR (ID=1332)" ;
					break;
				case 4:
					strClusterQuery += "ID>=649 AND ID<=733";
					break;
				case 5:
					strClusterQuery += "ID>=734 AND ID<=783";
					break;
				case 6:
					strClusterQuery += "ID>=784 AND ID<=866";
					break;
				case 7:
					strClusterQuery += "ID>=867 AND ID<=900";
					break;
				case 8:
					strClusterQuery += "ID>=901 AND ID<=1092";
					break;
				case 9:
					strClusterQuery += "ID>=1093 AND ID<=1146";
					break;
				case 10:
					strClusterQuery += "ID>=1148 AND ID<=1178";
					break;
				case 11:
					strClusterQuery += "ID>=1179 AND ID<=1209";
					break;
				case 12:
					strClusterQuery += "ID>=1210 AND ID<=1257";
					break;
				case 13:
					strClusterQuery += "ID>=1258 AND ID<=1324";
					break;
				case 14:
					strClusterQuery += "ID=1333";
					break;
				case 15:
					strClusterQuery += "ID=1334";
					break;
				case 16:
					strClusterQuery += "ID=1335";
					break;
				case 17:
					strClusterQuery += "ID=1336";
					break;
				case 18:
					strClusterQuery += "ID=1337";
					break;
				case 19:
					strClusterQuery += "ID=1338";
					break;
				case 20:
					strClusterQuery += "ID=1339";
					break;
				case 21:
					strClusterQuery += "ID=1340";
					break;
				case 22:
					strClusterQuery += "ID=1341";
					break;
				default:
					// Any index outside 0 to 22, including -1, closes the connection and returns
					// before a query is run, so the list stays empty.
					MessageBox.Show("Error. Cluster Index = " + SelectedIndex.ToString());
					DBConnection.Close();
					return;
			}

			System.Data.OleDb.OleDbCommand DBCommand = new 
				System.Data.OleDb.OleDbCommand(strClusterQuery,DBConnection);
			System.Data.OleDb.OleDbDataReader DBReader = DBCommand.ExecuteReader();

			string A, B, C;
			bool loop;
			loop = DBReader.Read();
			// The first Read is done outside the loop so that an empty result can be reported. The
			// do-while then handles every row from the first one on.
			if(!loop)
			MessageBox.Show("Nothing left to read.");
			else
			{
				//Populate List Box
				do{
					A = DBReader.GetValue(0).ToString();
					B = DBReader.GetValue(1).ToString();
					C = DBReader.GetValue(2).ToString();
					// Rows whose Arcs value is "0" are left out of the list. For a row with ID
					// 640, nodename X and Arcs 2, the item added is "X:640".
					if(C != "0")
					listBox.Items.Add(B + ":" + A);
					loop = DBReader.Read();
				}while(loop);
			}

			DBReader.Close();
			DBConnection.Close();
		}
		//
		//Adding to List Box
		//
		private void AddToListBox(ListBox listBox1)
		{
			listBox1.Items.Add("Delhi");
			listBox1.Items.Add("Faridabad");
			listBox1.Items.Add("Gurgaon");
			listBox1.Items.Add("Ghaziabad");
			listBox1.Items.Add("Meerut");
			listBox1.Items.Add("Agra");
			listBox1.Items.Add("Jaipur");
			listBox1.Items.Add("Panchkula");
			listBox1.Items.Add("Chandigarh");
			listBox1.Items.Add("Haridwar");
			listBox1.Items.Add("Rishikesh");
			listBox1.Items.Add("Dehradun");
			listBox1.Items.Add("Kanpur");
			listBox1.Items.Add("Lucknow");
			listBox1.Items.Add("Aligarh");
			listBox1.Items.Add("Moradabad");
			listBox1.Items.Add("Narayangarh");
			listBox1.Items.Add("Roorkee");
			listBox1.Items.Add("Panipat");
			listBox1.Items.Add("Rewari");
			listBox1.Items.Add("Palwal");
			listBox1.Items.Add("Sohna");
			listBox1.Items.Add("Dharuher");
		}

		private void listBoxSourceCluster_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		//Click on view Map
		private void button1_Click(object sender, System.EventArgs e)
		{
			webBrowser1.Navigate("http://maps-server.example/pathfinder/View_Nodes.aspx");
		}
		//Click on Generate Shortest Path
		private void buttonGenSP_Click(object sender, System.EventArgs e)
		{
			Astar a = new Astar(RMap);
			// 
			//Get Source Cluster and Node from ListBox
			//
			int sc = listBoxSourceCluster.SelectedIndex + 1;
			int dc = listBoxDestCluster.SelectedIndex + 1;
			// The node ID is the text after the colon in the item built by PopulateNodes. A node
			// must be selected in both lists; when none is, SelectedIndex is -1 and the Items
			// indexer throws.
			string s = listBoxSourceNodes.Items[listBoxSourceNodes.SelectedIndex].ToString();
			char[] separator = new char[1];
			separator[0] = ':';
			string[] split;
			split = s.Split(separator);
			int sn = Convert.ToInt32(split[1]);
			//
			//Get Dest Cluster and Node
			//
			s = listBoxDestNodes.Items[listBoxDestNodes.SelectedIndex].ToString();
			split = s.Split(separator);
			int dn = Convert.ToInt32(split[1]);
			//
			//Initalize Path
			//
			a.InitializePath(sc,sn,dc,dn);
			//
			//Set Path Cost (for future reference)
			//
			a.SetPathCost();
			//
			//Create URL File and Navigate to it
			//
			CreateHTMLPath(a.path);
			Shortest_Path = a.path;
			webBrowser1.Navigate(path_file);
		}
		/// <summary>
		/// Writes the route as an ordered list of coordinate links inside the page that path_file
		/// holds, replacing any earlier content of the file.
		/// </summary>
		private void CreateHTMLPath(List<NodeID> path)
		{
			if((path == null) || (path.Count == 0))
			{
				// In this case the file is not rewritten, so the Navigate call made by the caller
				// shows whatever route was written last.
				MessageBox.Show("No Path Found.");
			}
			else
			{
				StreamWriter SWriter;
				SWriter = new StreamWriter(path_file, false);

				SWriter.WriteLine("<html xmlns:v=\"urn:schemas-microsoft-com:vml\">");
				SWriter.WriteLine("<head>");
				SWriter.WriteLine("<title>My GMapEZ Maps</title>");
				SWriter.WriteLine("<meta name=\"gmapkey\" content=\"abcdefg\" />");
				SWriter.WriteLine("<script");
				SWriter.WriteLine("src=\"file:///C:/gmapez-2.js\"");
				SWriter.WriteLine("type=\"text/javascript\"></script>");
				SWriter.WriteLine("</head>");
				SWriter.WriteLine("<body>");
				SWriter.WriteLine("<div class=\"GMapEZ G_MAP_TYPE GLargeMapControl GMapTypeControl GScaleControl\" style=\"width: 580px; height: 340px;\">");

				SWriter.WriteLine("<ol class=\"color:#00ff00 weight:3 opacity:0.6\">");
				double[] point;
				// Element 0 of each LatLon or RoadPoints array is written before element 1 in the
				// ll parameter.
				point = RMap.LatLon(path[0].PointID);
				SWriter.WriteLine( "<a href=\"http://maps.google.com/?ie=UTF8&ll=" + point[0]
					+ "," + point[1] + "\">OPEN GREEN START</a>");
				//
				// For all points on road
				//
				for(int i=1;i<=path.Count-1;i++)
				{
					//
					//Print all points on road between each node
					//
					foreach(double[] pointD in RMap.RoadPoints(path[i-1].PointID,path[i].PointID, true))
					{
						SWriter.WriteLine("<a href=\"http://maps.google.com/?ie=UTF8&ll="
							+ pointD[0] + "," + pointD[1] + "\"></a>");
					}
					//
					//Print Landmark
					//
					if(i!=(path.Count-1))
					{
						point = RMap.LatLon(path[i].PointID);
						SWriter.WriteLine("<a href=\"http://maps.google.com/?ie=UTF8&ll="
							+ point[0] + "," + point[1] + "\"></a>");
					}
				}
				// The last node is written here and not inside the loop, so it gets the end label.
				point = RMap.LatLon(path[path.Count-1].PointID);
				SWriter.WriteLine("<a href=\"http://maps.google.com/?ie=UTF8&ll="
					+ point[0] + "," + point[1] + "\">ORANGE END</a>");
				SWriter.WriteLine("</ol>");

				SWriter.WriteLine("</div>");
				SWriter.WriteLine("</body>");
				SWriter.WriteLine("</html>");

				SWriter.Close();
			}			
		}
		//
		//Click on Generate SP CBHC
		//
		private void buttonECA_Click(object sender, System.EventArgs e)
		{
			int sc = listBoxSourceCluster.SelectedIndex + 1;
			int dc = listBoxDestCluster.SelectedIndex + 1;
			string s = listBoxSourceNodes.Items[listBoxSourceNodes.SelectedIndex].ToString();
			char[] separator = new char[1];
			separator[0] = ':';
			string[] split;
			split = s.Split(separator);
			int sn = Convert.ToInt32(split[1]);

			s = listBoxDestNodes.Items[listBoxDestNodes.SelectedIndex].ToString();
			split = s.Split(separator);
			int dn = Convert.ToInt32(split[1]);
			EdgeCluster ec;
			// The same node parsing as buttonGenSP runs here, but the route comes from
			// EdgeCluster.InitializePath and is read back from ec.Path.
			ec = new EdgeCluster(RMap,false);
			ec.InitializePath(new NodeID(sc, sn),new NodeID(dc, dn),false);
			CreateHTMLPath(ec.Path);
			webBrowser1.Navigate(path_file);
			Shortest_Path = ec.Path;
		}

		private void buttonAddCache_Click(object sender, System.EventArgs e)
		{	
			// path.dat is a relative name, so it resolves against the current working directory.
			// buttonReadCache_Click reads the same file.
			Serialize S = new Serialize();
			// Shortest_Path is set by the A*, CBH and cached CBH buttons; before any of them runs
			// it is null.
			S.CreateCache("path.dat",Shortest_Path);
		}

		private void buttonReadCache_Click(object sender, System.EventArgs e)
		{
			Serialize S = new Serialize();
			List<NodeID> newPath;
			// The cast expects the file to hold a List<NodeID> as written by CreateCache. The
			// route it loads is only drawn and is not stored in Shortest_Path.
			newPath = (List<NodeID>)S.ReadFromCache("path.dat");
			CreateHTMLPath(newPath);
			webBrowser1.Navigate(path_file);
		}

		private void buttonCBHCache_Click(object sender, System.EventArgs e)
		{
			int sc = listBoxSourceCluster.SelectedIndex + 1;
			int dc = listBoxDestCluster.SelectedIndex + 1;
			string s = listBoxSourceNodes.Items[listBoxSourceNodes.SelectedIndex].ToString();
			char[] separator = new char[1];
			separator[0] = ':';
			string[] split;
			split = s.Split(separator);
			int sn = Convert.ToInt32(split[1]);

			s = listBoxDestNodes.Items[listBoxDestNodes.SelectedIndex].ToString();
			split = s.Split(separator);
			int dn = Convert.ToInt32(split[1]);
			EdgeCluster ec;
			ec = new EdgeCluster(RMap);
			// Passes the same "RealMap" name that buttonCreateCache_Click uses when it stores the
			// inter-cluster paths and the boundary-node paths.
			ec.CachedInitializePath(new NodeID(sc, sn),new NodeID(dc, dn), "RealMap");
			CreateHTMLPath(ec.Path);
			
			webBrowser1.Navigate(path_file);
			Shortest_Path = ec.Path;
		}

		private void buttonCreateCache_Click(object sender, System.EventArgs e)
		{			
			EdgeCluster ec = new EdgeCluster(RMap, false);
			// First the paths between clusters are stored on the higher-level graph, then the
			// paths to boundary nodes, both under the "RealMap" name.
			ec.higherLevelGraph.StoreInterClusterShortestPaths("RealMap");
			ec.StorePathsToBoundaryNodes("RealMap");
		}

		private void buttonViewDir_Click(object sender, System.EventArgs e)
		{
			Directions d = new Directions();
			// Shows the route from the last route button. It is null if none has run yet in this
			// session.
			d.ShowDir(Shortest_Path);
			// ShowDialog blocks this form until the directions window is closed.
			d.ShowDialog();
		}
	}
}
