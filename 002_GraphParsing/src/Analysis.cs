using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Wolfram.NETLink;

namespace Graph_Parsing
{
	/// <summary>
	/// Summary description for Analysis.
	/// </summary>
	/// 
	//Carries out a number of analysis measurements and produces the output in the form of plots.
	public class Analysis : System.Windows.Forms.Form
	{
		//Maximum number of iterations to run to calculate avg time
		private const int MAX_ITER = 20;
		
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxCID;
		private System.Windows.Forms.TextBox textBoxPID;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button buttonGenerate;
		private System.Windows.Forms.PictureBox pictureBox1;
		private Graph myGraph; // Graph object local to the class.
		private MathKernel mathKernel;   //MathKernel object to do plotting (ListPlot)

		//Search algorithm parameters for optimal path...
		private Dijkstra Djk;
		private Astar astar;
		private EdgeCluster ECA_D; //R*
		private EdgeCluster ECA_A; //E*
		private ResSearch RSA;
		private EdgeCluster ECA_C;
		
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
			this.textBoxCID = new System.Windows.Forms.TextBox();
			this.textBoxPID = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonGenerate = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(65, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Source CID:";
			// 
			// textBoxCID
			// 
			this.textBoxCID.Location = new System.Drawing.Point(83, 8);
			this.textBoxCID.Name = "textBoxCID";
			this.textBoxCID.Size = new System.Drawing.Size(50, 20);
			this.textBoxCID.TabIndex = 1;
			// 
			// textBoxPID
			// 
			this.textBoxPID.Location = new System.Drawing.Point(215, 8);
			this.textBoxPID.Name = "textBoxPID";
			this.textBoxPID.Size = new System.Drawing.Size(50, 20);
			this.textBoxPID.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(144, 11);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(65, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Source PID:";
			// 
			// buttonGenerate
			// 
			this.buttonGenerate.Location = new System.Drawing.Point(297, 8);
			this.buttonGenerate.Name = "buttonGenerate";
			this.buttonGenerate.Size = new System.Drawing.Size(65, 28);
			this.buttonGenerate.TabIndex = 4;
			this.buttonGenerate.Text = "Generate";
			this.buttonGenerate.UseVisualStyleBackColor = true;
			this.buttonGenerate.Click += new System.EventHandler(this.buttonGenerate_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(26, 59);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(550, 263);
			this.pictureBox1.TabIndex = 5;
			this.pictureBox1.TabStop = false;
			// 
			// Analysis
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(591, 343);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.buttonGenerate);
			this.Controls.Add(this.textBoxPID);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBoxCID);
			this.Controls.Add(this.label1);
			this.Name = "Analysis";
			this.Text = "Analysis";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
        private System.ComponentModel.IContainer components = null;

		//Main constructor
		public Analysis(Graph G, MathKernel mK)
		{
			myGraph = G;
            mathKernel = mK;

			// The searchers are given myGraph, so the graph has to be assigned before they are
			// built.
			Djk = new Dijkstra(myGraph);
			astar = new Astar(myGraph);
			ECA_D = new EdgeCluster(myGraph,true);
			ECA_A = new EdgeCluster(myGraph,false);
			RSA = new ResSearch(false);
			ECA_C = new EdgeCluster(myGraph);
			InitializeComponent();
		}

		//Core functionality starts from here. Gets the source PID and source CID and finds the paths via the various algorithms 
		//To destination CIDs and Destination PIDs.
		private void buttonGenerate_Click(object sender, System.EventArgs e)
		{
			//Get the source CID and PID
            int SrcCID = Convert.ToInt32(this.textBoxCID.Text);
			int SrcPID = Convert.ToInt32(this.textBoxPID.Text);

			//Destination CID and PID...
			int DestPID;
			int DestCID;

			//For plotting purposes...
			string PlotCMD = "Show[";
			string PlotCMD1 = "ListPlot[{"; //Dijkstras plot stored here...
			string PlotCMD2 = "ListPlot[{"; //Astar plot stored here...
			string PlotCMD3 = "ListPlot[{"; //Edgecluster plot stored here...
			string PlotCMD4 = "ListPlot[{"; //RSA plot stored here...
			string PlotCMD5 = "ListPlot[{"; //ECC plot stored here...
			string PlotCMD6 = "ListPlot[{"; //EGC plot stored here...

			//Iterate through all the points...
			foreach(Cluster src in myGraph.clusters)
			{
				// Every point in every cluster becomes a destination, including the source point
				// itself, which is listed but gives no ratio.
				foreach(KeyValuePair<int,Point> p in src.points)
				{
					DestPID = p.Key;
					DestCID = src.clusterID;

					//Write the destination CID and PIDs to be plotted in form.
					Form1.richTextBox1.Text = Form1.richTextBox1.Text + DestCID + "," + DestPID + "\n";

					//Calculate the paths through Dijkstra and Astar...
					Djk.InitializePath("Djk",new NodeID(SrcCID,SrcPID), new NodeID(DestCID,DestPID));
					// Path_Cost is read below, so SetPathCost runs right after InitializePath for
					// each destination.
					Djk.SetPathCost();
					// The source itself costs 0, which every ratio below would divide by.
					if (Djk.Path_Cost == 0)
						continue;
					
					astar.InitializePath(SrcCID,SrcPID,DestCID,DestPID);
					astar.SetPathCost();
					//Calculate the paths through edgecluster best first search...
					ECA_D.ModInitializePath(new NodeID(SrcCID,SrcPID), new NodeID(DestCID, DestPID), true);
					//Calculate the paths through edgecluster best first search - alt cost function (solving deadlock)...
					ECA_A.ModInitializePath(new NodeID(SrcCID,SrcPID), new NodeID(DestCID, DestPID), false);
					//Calculate the paths through greedy search along cluster path...
					RSA.InitializePath(myGraph, new NodeID(SrcCID,SrcPID), new NodeID(DestCID, DestPID));
					//Calculate the paths through the cached edge cluster algorithm...
					ECA_C.CachedInitializePath(new NodeID(SrcCID,SrcPID), new NodeID(DestCID, DestPID), "Cachesavelarge1");
					
					//to get all the costs to output to the file for mathematica to plot...
				
					double c1 = Astar.PathCost(myGraph, ECA_D.Path);
					double c2 = Astar.PathCost(myGraph, ECA_A.Path);
					double c3 = Astar.PathCost(myGraph, ECA_C.Path);
					double c4 = Astar.PathCost(myGraph, RSA.Path);
					
					//Prepare the list of points for graph plotting of the ratios...
					PlotCMD1 = PlotCMD1 + Djk.Path_Cost + ",";
					// Each ratio is the extra cost over Dijkstra's cost for the same destination,
					// e.g. 12 against 10 gives (12 - 10) / 10 = 0.2.
					PlotCMD2 = PlotCMD2 + ((astar.Path_Cost - Djk.Path_Cost) / Djk.Path_Cost) + ",";
					PlotCMD3 = PlotCMD3 + ((c1 - Djk.Path_Cost) / Djk.Path_Cost) + ",";
					PlotCMD4 = PlotCMD4 + ((c2 - Djk.Path_Cost) / Djk.Path_Cost) + ",";
					
					// RSA points are added only when its cost is positive, so this list can be
					// shorter than the others and its points need not line up with the same
					// destinations.
					if (RSA.Path_Cost > 0)
						PlotCMD5 = PlotCMD5 + ((RSA.Path_Cost - Djk.Path_Cost) / Djk.Path_Cost) + ",";

					PlotCMD6 = PlotCMD6 + ((c3 - Djk.Path_Cost) / Djk.Path_Cost) + ",";

				}
			}

			//Complete the list of points for plot...
			PlotCMD1 = PlotCMD1 + "0},PlotJoined->True,PlotStyle->{Red}]";
			PlotCMD2 = PlotCMD2 + "0},PlotJoined->True,PlotStyle->{Blue}]";
			PlotCMD3 = PlotCMD3 + "0},PlotJoined->True,PlotStyle->{Green}]";
			PlotCMD4 = PlotCMD4 + "0},PlotJoined->True,PlotStyle->RGBColor[0.8,0.41,0.79]]";
			PlotCMD5 = PlotCMD5 + "0},PlotJoined->True,PlotStyle->RGBColor[0,0,0]]";
			PlotCMD6 = PlotCMD6 + "0},PlotJoined->True,PlotStyle->RGBColor[0.85,0.65,0.13]]";

			// Only the cached edge cluster list is passed to Show. PlotRange->All keeps large
			// ratios from being clipped.
			PlotCMD = PlotCMD + PlotCMD6 + "," +  "PlotRange->All]";

			Form1.Compute(mathKernel, pictureBox1, PlotCMD);
		}
		//Function for calculating the average query time for a cachen edge search
		private double TimeECA_C(int SrcCID, int SrcPID, int DestCID, int DestPID)
		{
			QueryPerf qp = new QueryPerf();
			qp.Start();
			//Iterate a number of times and calculate the avgerage query time...
			for(int i=0; i<MAX_ITER; ++i)
				ECA_C.CachedInitializePath(new NodeID(SrcCID,SrcPID), new NodeID(DestCID, DestPID), "21cluster_morepoints");
			qp.Stop();
			// Total time divided by MAX_ITER gives the average per query, e.g. 40 over 20 runs is
			// 2.
			return qp.Duration()/MAX_ITER;
		}
		//Function for calculating the average query time for Dikstras algoithm.
		private double TimeDijkstra(int SrcCID, int SrcPID, int DestCID, int DestPID)
		{
			QueryPerf qp = new QueryPerf();
			qp.Start();
			for(int i=0; i<MAX_ITER; ++i)
				Djk.InitializePath("Djk",new NodeID(SrcCID,SrcPID), new NodeID(DestCID,DestPID));
			qp.Stop();
			return qp.Duration()/MAX_ITER;
		}
		//Function for calculating the average query time for ResSearchAlgorithm
		private double TimeRSA(int SrcCID, int SrcPID, int DestCID, int DestPID)
		{
			QueryPerf qp = new QueryPerf();
			qp.Start();
			for(int i=0; i<MAX_ITER; ++i)
				RSA.InitializePath(myGraph, new NodeID(SrcCID,SrcPID), new NodeID(DestCID, DestPID));
			qp.Stop();
			return qp.Duration()/MAX_ITER;
		}
		//Function for calculating the average query time for Astars search algorithm
		private double TimeAstar(int SrcCID, int SrcPID, int DestCID, int DestPID)
		{
			QueryPerf qp = new QueryPerf();
			qp.Start();
			for(int i=0; i<MAX_ITER; ++i)
				astar.InitializePath(SrcCID,SrcPID,DestCID,DestPID);
			qp.Stop();
			return qp.Duration()/MAX_ITER;
		}
		//Function for calculating the average query time for R-Star search
		private double TimeEdgeCluster_D(int SrcCID, int SrcPID, int DestCID, int DestPID)
		{
			QueryPerf qp = new QueryPerf();
			qp.Start();
			for(int i=0; i<MAX_ITER; ++i)
				ECA_D.ModInitializePath(new NodeID(SrcCID,SrcPID), new NodeID(DestCID, DestPID), true);
			qp.Stop();
			return qp.Duration()/MAX_ITER;
		}
		//Function for the calculating the average query time for the E-star search
		private double TimeEdgeCluster_A(int SrcCID, int SrcPID, int DestCID, int DestPID)
		{
			QueryPerf qp = new QueryPerf();
			qp.Start();
			for(int i=0; i<MAX_ITER; ++i)
				ECA_A.ModInitializePath(new NodeID(SrcCID,SrcPID), new NodeID(DestCID, DestPID), false);
			qp.Stop();
			return qp.Duration()/MAX_ITER;
		}
	}
}
