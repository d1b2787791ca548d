/*
 * Runs shortest-path searches on a graph read from a layout file and prints each result in a
 * shared output box. Load parses the file into myGraph and plots it; each search button reads a
 * source and destination as cluster/point numbers, runs one search object, and passes its path and
 * cost to ShowPath. ShowPath prints them and sends the path's plot command through Compute, which
 * shows the kernel's last image in the picture box. Every handler catches its own exceptions and
 * appends the message to the output box, so a bad number or a missing graph never leaves the
 * window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Wolfram.NETLink;

namespace Graph_Parsing
{
	/// <summary>
	/// Main window: loads a layout file, runs each search between two points and shows its path
	/// and cost, and opens the Analysis, Real Maps and SMS parts.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxFile;
		private System.Windows.Forms.Button buttonLoad;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxSrcCID;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxSrcPID;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBoxDestCID;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox textBoxDestPID;
		private System.Windows.Forms.Button buttonDijkstra;
		private System.Windows.Forms.Button buttonAstar;
		private System.Windows.Forms.Button buttonECADjk;
		private System.Windows.Forms.Button buttonECAAstar;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox textBoxT1;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox textBoxT2;
		private System.Windows.Forms.Button buttonResSearch;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox textBoxCache;
		private System.Windows.Forms.Button buttonCreateCache;
		private System.Windows.Forms.Button buttonCachedECA;
		private System.Windows.Forms.Button buttonAnalysis;
		private System.Windows.Forms.Button buttonRealMaps;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox textBoxSMSSource;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox textBoxSMSDest;
		private System.Windows.Forms.Button buttonSMS;
		private System.Windows.Forms.PictureBox pictureBox1;
		// Static, so that Dijkstra and Analysis can write to it.
		public static System.Windows.Forms.RichTextBox richTextBox1;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Null until the first successful load; RequireGraph guards every handler that needs it.
		/// </summary>
		private Graph myGraph;
		/// <summary>
		/// One kernel serves this window and each Analysis window opened from it.
		/// </summary>
		private MathKernel mathKernel;

		public Form1()
		{
			InitializeComponent();
			mathKernel = new MathKernel();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxFile = new System.Windows.Forms.TextBox();
			this.buttonLoad = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxSrcCID = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxSrcPID = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.textBoxDestCID = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.textBoxDestPID = new System.Windows.Forms.TextBox();
			this.buttonDijkstra = new System.Windows.Forms.Button();
			this.buttonAstar = new System.Windows.Forms.Button();
			this.buttonECADjk = new System.Windows.Forms.Button();
			this.buttonECAAstar = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this.textBoxT1 = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.textBoxT2 = new System.Windows.Forms.TextBox();
			this.buttonResSearch = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.textBoxCache = new System.Windows.Forms.TextBox();
			this.buttonCreateCache = new System.Windows.Forms.Button();
			this.buttonCachedECA = new System.Windows.Forms.Button();
			this.buttonAnalysis = new System.Windows.Forms.Button();
			this.buttonRealMaps = new System.Windows.Forms.Button();
			this.label9 = new System.Windows.Forms.Label();
			this.textBoxSMSSource = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.textBoxSMSDest = new System.Windows.Forms.TextBox();
			this.buttonSMS = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			richTextBox1 = new System.Windows.Forms.RichTextBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "File:";
			// 
			// textBoxFile
			// 
			this.textBoxFile.Location = new System.Drawing.Point(80, 9);
			this.textBoxFile.Name = "textBoxFile";
			this.textBoxFile.Size = new System.Drawing.Size(200, 20);
			this.textBoxFile.TabIndex = 1;
			// 
			// buttonLoad
			// 
			this.buttonLoad.Location = new System.Drawing.Point(290, 8);
			this.buttonLoad.Name = "buttonLoad";
			this.buttonLoad.Size = new System.Drawing.Size(75, 23);
			this.buttonLoad.TabIndex = 2;
			this.buttonLoad.Text = "Load";
			this.buttonLoad.UseVisualStyleBackColor = true;
			this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(65, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Source CID:";
			// 
			// textBoxSrcCID
			// 
			this.textBoxSrcCID.Location = new System.Drawing.Point(80, 39);
			this.textBoxSrcCID.Name = "textBoxSrcCID";
			this.textBoxSrcCID.Size = new System.Drawing.Size(50, 20);
			this.textBoxSrcCID.TabIndex = 4;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(145, 42);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(65, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "Source PID:";
			// 
			// textBoxSrcPID
			// 
			this.textBoxSrcPID.Location = new System.Drawing.Point(215, 39);
			this.textBoxSrcPID.Name = "textBoxSrcPID";
			this.textBoxSrcPID.Size = new System.Drawing.Size(50, 20);
			this.textBoxSrcPID.TabIndex = 6;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 68);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(55, 13);
			this.label4.TabIndex = 7;
			this.label4.Text = "Dest CID:";
			// 
			// textBoxDestCID
			// 
			this.textBoxDestCID.Location = new System.Drawing.Point(80, 65);
			this.textBoxDestCID.Name = "textBoxDestCID";
			this.textBoxDestCID.Size = new System.Drawing.Size(50, 20);
			this.textBoxDestCID.TabIndex = 8;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(145, 68);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(55, 13);
			this.label5.TabIndex = 9;
			this.label5.Text = "Dest PID:";
			// 
			// textBoxDestPID
			// 
			this.textBoxDestPID.Location = new System.Drawing.Point(215, 65);
			this.textBoxDestPID.Name = "textBoxDestPID";
			this.textBoxDestPID.Size = new System.Drawing.Size(50, 20);
			this.textBoxDestPID.TabIndex = 10;
			// 
			// buttonDijkstra
			// 
			this.buttonDijkstra.Location = new System.Drawing.Point(12, 95);
			this.buttonDijkstra.Name = "buttonDijkstra";
			this.buttonDijkstra.Size = new System.Drawing.Size(120, 23);
			this.buttonDijkstra.TabIndex = 11;
			this.buttonDijkstra.Text = "Dijkstra";
			this.buttonDijkstra.UseVisualStyleBackColor = true;
			this.buttonDijkstra.Click += new System.EventHandler(this.buttonDijkstra_Click);
			// 
			// buttonAstar
			// 
			this.buttonAstar.Location = new System.Drawing.Point(145, 95);
			this.buttonAstar.Name = "buttonAstar";
			this.buttonAstar.Size = new System.Drawing.Size(120, 23);
			this.buttonAstar.TabIndex = 12;
			this.buttonAstar.Text = "A*";
			this.buttonAstar.UseVisualStyleBackColor = true;
			this.buttonAstar.Click += new System.EventHandler(this.buttonAstar_Click);
			// 
			// buttonECADjk
			// 
			this.buttonECADjk.Location = new System.Drawing.Point(12, 124);
			this.buttonECADjk.Name = "buttonECADjk";
			this.buttonECADjk.Size = new System.Drawing.Size(120, 23);
			this.buttonECADjk.TabIndex = 13;
			this.buttonECADjk.Text = "ECA with Dijkstra";
			this.buttonECADjk.UseVisualStyleBackColor = true;
			this.buttonECADjk.Click += new System.EventHandler(this.buttonECADjk_Click);
			// 
			// buttonECAAstar
			// 
			this.buttonECAAstar.Location = new System.Drawing.Point(145, 124);
			this.buttonECAAstar.Name = "buttonECAAstar";
			this.buttonECAAstar.Size = new System.Drawing.Size(120, 23);
			this.buttonECAAstar.TabIndex = 14;
			this.buttonECAAstar.Text = "ECA with A*";
			this.buttonECAAstar.UseVisualStyleBackColor = true;
			this.buttonECAAstar.Click += new System.EventHandler(this.buttonECAAstar_Click);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(12, 157);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(23, 13);
			this.label6.TabIndex = 15;
			this.label6.Text = "T1:";
			// 
			// textBoxT1
			// 
			this.textBoxT1.Location = new System.Drawing.Point(40, 154);
			this.textBoxT1.Name = "textBoxT1";
			this.textBoxT1.Size = new System.Drawing.Size(40, 20);
			this.textBoxT1.TabIndex = 16;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(90, 157);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(23, 13);
			this.label7.TabIndex = 17;
			this.label7.Text = "T2:";
			// 
			// textBoxT2
			// 
			this.textBoxT2.Location = new System.Drawing.Point(118, 154);
			this.textBoxT2.Name = "textBoxT2";
			this.textBoxT2.Size = new System.Drawing.Size(40, 20);
			this.textBoxT2.TabIndex = 18;
			// 
			// buttonResSearch
			// 
			this.buttonResSearch.Location = new System.Drawing.Point(170, 153);
			this.buttonResSearch.Name = "buttonResSearch";
			this.buttonResSearch.Size = new System.Drawing.Size(95, 23);
			this.buttonResSearch.TabIndex = 19;
			this.buttonResSearch.Text = "ResSearch";
			this.buttonResSearch.UseVisualStyleBackColor = true;
			this.buttonResSearch.Click += new System.EventHandler(this.buttonResSearch_Click);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(12, 187);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(41, 13);
			this.label8.TabIndex = 20;
			this.label8.Text = "Cache:";
			// 
			// textBoxCache
			// 
			this.textBoxCache.Location = new System.Drawing.Point(60, 184);
			this.textBoxCache.Name = "textBoxCache";
			this.textBoxCache.Size = new System.Drawing.Size(105, 20);
			this.textBoxCache.TabIndex = 21;
			this.textBoxCache.Text = "Cachesavelarge1";
			// 
			// buttonCreateCache
			// 
			this.buttonCreateCache.Location = new System.Drawing.Point(170, 183);
			this.buttonCreateCache.Name = "buttonCreateCache";
			this.buttonCreateCache.Size = new System.Drawing.Size(95, 23);
			this.buttonCreateCache.TabIndex = 22;
			this.buttonCreateCache.Text = "Create Cache";
			this.buttonCreateCache.UseVisualStyleBackColor = true;
			this.buttonCreateCache.Click += new System.EventHandler(this.buttonCreateCache_Click);
			// 
			// buttonCachedECA
			// 
			this.buttonCachedECA.Location = new System.Drawing.Point(12, 212);
			this.buttonCachedECA.Name = "buttonCachedECA";
			this.buttonCachedECA.Size = new System.Drawing.Size(120, 23);
			this.buttonCachedECA.TabIndex = 23;
			this.buttonCachedECA.Text = "Cached ECA";
			this.buttonCachedECA.UseVisualStyleBackColor = true;
			this.buttonCachedECA.Click += new System.EventHandler(this.buttonCachedECA_Click);
			// 
			// buttonAnalysis
			// 
			this.buttonAnalysis.Location = new System.Drawing.Point(12, 246);
			this.buttonAnalysis.Name = "buttonAnalysis";
			this.buttonAnalysis.Size = new System.Drawing.Size(120, 23);
			this.buttonAnalysis.TabIndex = 24;
			this.buttonAnalysis.Text = "Analysis";
			this.buttonAnalysis.UseVisualStyleBackColor = true;
			this.buttonAnalysis.Click += new System.EventHandler(this.buttonAnalysis_Click);
			// 
			// buttonRealMaps
			// 
			this.buttonRealMaps.Location = new System.Drawing.Point(145, 246);
			this.buttonRealMaps.Name = "buttonRealMaps";
			this.buttonRealMaps.Size = new System.Drawing.Size(120, 23);
			this.buttonRealMaps.TabIndex = 25;
			this.buttonRealMaps.Text = "Real Maps";
			this.buttonRealMaps.UseVisualStyleBackColor = true;
			this.buttonRealMaps.Click += new System.EventHandler(this.buttonRealMaps_Click);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(12, 283);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(57, 13);
			this.label9.TabIndex = 26;
			this.label9.Text = "SMS From:";
			// 
			// textBoxSMSSource
			// 
			this.textBoxSMSSource.Location = new System.Drawing.Point(80, 280);
			this.textBoxSMSSource.Name = "textBoxSMSSource";
			this.textBoxSMSSource.Size = new System.Drawing.Size(100, 20);
			this.textBoxSMSSource.TabIndex = 27;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(190, 283);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(23, 13);
			this.label10.TabIndex = 28;
			this.label10.Text = "To:";
			// 
			// textBoxSMSDest
			// 
			this.textBoxSMSDest.Location = new System.Drawing.Point(215, 280);
			this.textBoxSMSDest.Name = "textBoxSMSDest";
			this.textBoxSMSDest.Size = new System.Drawing.Size(100, 20);
			this.textBoxSMSDest.TabIndex = 29;
			// 
			// buttonSMS
			// 
			this.buttonSMS.Location = new System.Drawing.Point(12, 308);
			this.buttonSMS.Name = "buttonSMS";
			this.buttonSMS.Size = new System.Drawing.Size(120, 23);
			this.buttonSMS.TabIndex = 30;
			this.buttonSMS.Text = "SMS";
			this.buttonSMS.UseVisualStyleBackColor = true;
			this.buttonSMS.Click += new System.EventHandler(this.buttonSMS_Click);
			// 
			// richTextBox1
			// 
			richTextBox1.Location = new System.Drawing.Point(380, 9);
			richTextBox1.Name = "richTextBox1";
			richTextBox1.Size = new System.Drawing.Size(400, 250);
			richTextBox1.TabIndex = 31;
			richTextBox1.Text = "";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(380, 270);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(400, 250);
			this.pictureBox1.TabIndex = 32;
			this.pictureBox1.TabStop = false;
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(795, 532);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(richTextBox1);
			this.Controls.Add(this.buttonSMS);
			this.Controls.Add(this.textBoxSMSDest);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.textBoxSMSSource);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.buttonRealMaps);
			this.Controls.Add(this.buttonAnalysis);
			this.Controls.Add(this.buttonCachedECA);
			this.Controls.Add(this.buttonCreateCache);
			this.Controls.Add(this.textBoxCache);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.buttonResSearch);
			this.Controls.Add(this.textBoxT2);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.textBoxT1);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.buttonECAAstar);
			this.Controls.Add(this.buttonECADjk);
			this.Controls.Add(this.buttonAstar);
			this.Controls.Add(this.buttonDijkstra);
			this.Controls.Add(this.textBoxDestPID);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.textBoxDestCID);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textBoxSrcPID);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.textBoxSrcCID);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.buttonLoad);
			this.Controls.Add(this.textBoxFile);
			this.Controls.Add(this.label1);
			this.Name = "Form1";
			this.Text = "Graph_Parsing";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void Compute(string command)
		{
			// Forwards to the static overload with this window's kernel and picture box.
			Compute(mathKernel, pictureBox1, command);
		}

		// Sends a command to the kernel and shows its last image in the box; Analysis plots
		// through it too.
		internal static void Compute(MathKernel mathKernel, PictureBox pictureBox, string command)
		{
			mathKernel.Compute(command);
			mathKernel.GraphicsHeight = pictureBox.Height;
			mathKernel.GraphicsWidth = pictureBox.Width;
			// Cleared first, so a command that yields no graphics leaves the box empty instead of
			// showing the previous plot.
			pictureBox.Image = null;
			if(mathKernel.Graphics.Length > 0)
				pictureBox.Image = (Image)mathKernel.Graphics[mathKernel.Graphics.Length-1];
		}

		// A failure is shown in the output box, as Graph_Gen shows it in its status line.
		private void Report(Exception x)
		{
			// Appends rather than replaces, so earlier results stay visible above the error.
			richTextBox1.Text += x.Message + "\n";
		}

		private void RequireGraph()
		{
			// Gives a readable message instead of the null reference a search would hit on an
			// unloaded graph.
			if(myGraph == null)
				throw new Exception("Load a graph file first");
		}

		private NodeID ReadNode(TextBox cid, TextBox pid)
		{
			// Checked before the numbers are parsed, so an empty form before a load reports the
			// load message, not a format error.
			RequireGraph();
			// Int32.Parse throws FormatException on empty or non-numeric text, and the handler
			// reports its message.
			return new NodeID(Int32.Parse(cid.Text), Int32.Parse(pid.Text));
		}

		// Prints the label, the path as cluster/point pairs and its cost, and plots the path.
		private void ShowPath(string label, List<NodeID> path, double cost, string command)
		{
			// Writes "label: c/p c/p ..." then "Cost: x" on its own line; GraphParsingTests'
			// Search reads this exact layout back with a regex.
			string text = label + ":";
			foreach(NodeID node in path)
				text += " " + node.ClusterID + "/" + node.PointID;
			// The cost uses double's default formatting, which follows the current culture.
			richTextBox1.Text += text + "\nCost: " + cost + "\n";
			Compute(command);
		}

		private void buttonLoad_Click(object sender, System.EventArgs e)
		{
			try
			{
				// parseFile reports a missing file itself and returns null.
				Graph G = Parser.parseFile(new FileInfo(this.textBoxFile.Text));
				// On failure the previously loaded graph stays in use.
				if(G == null)
					return;
				myGraph = G;
				Compute(myGraph.GenerateCompleteCommand());
				int points = 0;
				// Sums the points over all clusters, so three clusters of four points report 12.
				foreach(Cluster c in myGraph.clusters)
					points += c.points.Count;
				richTextBox1.Text += "Read " + myGraph.clusters.Count + " clusters, " + points + " points, " + myGraph.InterClusterEdges.Count + " inter-cluster edges\n";
			}
			catch(Exception x)
			{
				Report(x);
			}
		}

		private void buttonDijkstra_Click(object sender, System.EventArgs e)
		{
			try
			{
				NodeID S = ReadNode(textBoxSrcCID, textBoxSrcPID);
				NodeID D = ReadNode(textBoxDestCID, textBoxDestPID);
				Dijkstra djk = new Dijkstra(myGraph);
				// A fresh Dijkstra object is built on every click, so no state carries over
				// between queries.
				djk.InitializePath("Djk", S, D);
				djk.CalculateShortestPathAndGeneratePathCommand("Dijkstra");
				ShowPath("Dijkstra", djk.Path, djk.Path_Cost, djk.Shortest_Path);
			}
			catch(Exception x)
			{
				Report(x);
			}
		}

		private void buttonAstar_Click(object sender, System.EventArgs e)
		{
			try
			{
				NodeID S = ReadNode(textBoxSrcCID, textBoxSrcPID);
				NodeID D = ReadNode(textBoxDestCID, textBoxDestPID);
				Astar astar = new Astar(myGraph);
				// Astar takes the four numbers separately rather than NodeIDs.
				astar.InitializePath(S.ClusterID, S.PointID, D.ClusterID, D.PointID);
				astar.CalculatePathCostAndPathCommand("Astar");
				ShowPath("A*", astar.path, astar.Path_Cost, astar.Shortest_Path);
			}
			catch(Exception x)
			{
				Report(x);
			}
		}

		/// <summary>
		/// Shared by both ECA buttons; djk picks the inner search and is passed both to the
		/// constructor and to InitializePath.
		/// </summary>
		private void RunEdgeCluster(string label, bool djk)
		{
			try
			{
				NodeID S = ReadNode(textBoxSrcCID, textBoxSrcPID);
				NodeID D = ReadNode(textBoxDestCID, textBoxDestPID);
				EdgeCluster ec = new EdgeCluster(myGraph, djk);
				ec.InitializePath(S, D, djk);
				ec.CalculateShortestPathAndGeneratePathCommand();
				// The cost is recomputed from the returned path with Astar.PathCost, not read from
				// the EdgeCluster.
				ShowPath(label, ec.Path, Astar.PathCost(myGraph, ec.Path), ec.Shortest_Path);
			}
			catch(Exception x)
			{
				Report(x);
			}
		}

		private void buttonECADjk_Click(object sender, System.EventArgs e)
		{
			RunEdgeCluster("ECA with Dijkstra", true);
		}

		private void buttonECAAstar_Click(object sender, System.EventArgs e)
		{
			RunEdgeCluster("ECA with A*", false);
		}

		private void buttonResSearch_Click(object sender, System.EventArgs e)
		{
			try
			{
				NodeID S = ReadNode(textBoxSrcCID, textBoxSrcPID);
				NodeID D = ReadNode(textBoxDestCID, textBoxDestPID);
				// T1 and T2 are parsed after both points, so a bad point number is reported before
				// a bad threshold.
				ResSearch rs = new ResSearch(myGraph, Int32.Parse(textBoxT1.Text), Int32.Parse(textBoxT2.Text), S, D, false);
				rs.InitializePath();
				rs.CalculateShortestPathAndGeneratePathCommand();
				ShowPath("ResSearch", rs.Path, rs.Path_Cost, rs.Shortest_Path);
			}
			catch(Exception x)
			{
				Report(x);
			}
		}

		// Does what Real Maps' Create Cache does, under the name in the cache box.
		private void buttonCreateCache_Click(object sender, System.EventArgs e)
		{
			try
			{
				RequireGraph();
				EdgeCluster ec = new EdgeCluster(myGraph, false);
				// The inter-cluster shortest paths and the paths to boundary nodes are stored
				// under the same name, so Cached ECA can read both parts back by that one name.
				ec.higherLevelGraph.StoreInterClusterShortestPaths(textBoxCache.Text);
				ec.StorePathsToBoundaryNodes(textBoxCache.Text);
				richTextBox1.Text += "Cache " + textBoxCache.Text + " created\n";
			}
			catch(Exception x)
			{
				Report(x);
			}
		}

		private void buttonCachedECA_Click(object sender, System.EventArgs e)
		{
			try
			{
				NodeID S = ReadNode(textBoxSrcCID, textBoxSrcPID);
				NodeID D = ReadNode(textBoxDestCID, textBoxDestPID);
				// Built with the one-argument constructor; the paths come from the cache named in
				// the box rather than from a new search.
				EdgeCluster ec = new EdgeCluster(myGraph);
				ec.CachedInitializePath(S, D, textBoxCache.Text);
				ec.Cached_CalculateShortestPathAndGeneratePathCommand();
				ShowPath("Cached ECA", ec.Path, Astar.PathCost(myGraph, ec.Path), ec.Shortest_Path);
			}
			catch(Exception x)
			{
				Report(x);
			}
		}

		private void buttonAnalysis_Click(object sender, System.EventArgs e)
		{
			try
			{
				RequireGraph();
				// The window gets the loaded graph and this form's kernel, so its plots go through
				// the same kernel.
				new Analysis(myGraph, mathKernel).Show();
			}
			catch(Exception x)
			{
				Report(x);
			}
		}

		private void buttonRealMaps_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Needs no loaded graph, so RequireGraph is not called.
				new RealMaps().Show();
			}
			catch(Exception x)
			{
				Report(x);
			}
		}

		private void buttonSMS_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Takes the two free-text boxes as they are; no graph or point numbers are
				// involved.
				richTextBox1.Text += new SMSQuery().TextDirections(textBoxSMSSource.Text, textBoxSMSDest.Text) + "\n";
			}
			catch(Exception x)
			{
				Report(x);
			}
		}
	}
}
