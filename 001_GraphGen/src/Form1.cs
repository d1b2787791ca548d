/*
 * Builds a text file that describes rectangular clusters of random integer points inside a bounded
 * area, then lists connectivity values between pairs of clusters. submit_limits_Click creates the
 * file and writes the "<maxX,maxY>" header. loc_tester_Click parses and checks one cluster's
 * rectangle into the curr_* fields. gen_pts_Click appends that cluster's header line and its
 * points. button1_Click and buttonSubmit_Click then append one value for each cluster pair. Each
 * handler reopens the shared writer through open() and closes it before returning, and the Enabled
 * flags on the controls force this order of steps.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Graph_Gen
{
	public class Form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label maxx;
		private System.Windows.Forms.Label maxy;
		private System.Windows.Forms.Button gen_pts;
		private System.Windows.Forms.TextBox input_maxx;
		private System.Windows.Forms.TextBox input_maxy;
		private System.Windows.Forms.Button submit_limits;
		private System.Windows.Forms.Label status;
		private System.Windows.Forms.Label status_actual;
		private System.Windows.Forms.Label dest;
		private System.Windows.Forms.TextBox destn;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox locx;
		private System.Windows.Forms.TextBox locy;
		private System.Windows.Forms.TextBox width;
		private System.Windows.Forms.TextBox height;
		private System.Windows.Forms.TextBox numpts;
		private System.Windows.Forms.TextBox connects;
		private System.Windows.Forms.Button loc_tester;
		private System.Windows.Forms.Button buttonClusterConnectivity;
		private System.Windows.Forms.Label labelClusterConnectivity;
		private System.Windows.Forms.TextBox textBoxClusterConnectivity;
		private System.Windows.Forms.Button buttonSubmit;

		private int maxX, maxY;
		private FileInfo destF;
		/// <summary>
		/// Shared writer for every handler; it is opened by open() or CreateText and closed again
		/// within the same handler.
		/// </summary>
		StreamWriter wrtr;
		/// <summary>
		/// The last cluster accepted by loc_tester_Click, which gen_pts_Click reads.
		/// </summary>
		int curr_x,curr_y,curr_width,curr_ht,curr_connect,curr_num_pts;
		int curr_cluster;

		/// <summary>
		/// The cluster pair whose connectivity is entered next; C1 is always less than C2.
		/// </summary>
		int C1,C2;
		/// <summary>
		/// Counts the clusters generated since the limits were submitted; this is the upper bound
		/// of the pair loop.
		/// </summary>
		int number_clusters;

		private string destFName = Properties.Settings.Default.OutputFolder;
		public Form1()
		{
			number_clusters = 0;
			C1 = C2 = 0;
			InitializeComponent();
			updateStatus("Form Initialized... Waiting for input...");
			// Cluster fields stay disabled until limits are accepted, and Generate_Data until a
			// cluster's info is tested.
			disableClusterInput();
			this.gen_pts.Enabled = false;
			this.buttonClusterConnectivity.Enabled = false;
			this.buttonSubmit.Enabled = false;
		}
		private void enableClusterInput() 
		{
			this.locx.Enabled = true;
			this.locy.Enabled = true;
			this.width.Enabled = true;
			this.height.Enabled = true;
			this.numpts.Enabled = true;
			this.connects.Enabled = true;
			this.loc_tester.Enabled = true;
			this.gen_pts.Enabled = false;
		}
		private void disableClusterInput()
		{
			this.locx.Enabled = false;
			this.locy.Enabled = false;
			this.width.Enabled = false;
			this.height.Enabled = false;
			this.numpts.Enabled = false;
			this.connects.Enabled = false;
			this.loc_tester.Enabled = false;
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
		/// <summary>
		/// File.AppendText creates the file if it is missing, so every write lands after the
		/// existing content.
		/// </summary>
		private void open()
		{
			wrtr = File.AppendText(destFName);
		}
		private void close()
		{
			wrtr.Close();
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.maxx = new System.Windows.Forms.Label();
			this.maxy = new System.Windows.Forms.Label();
			this.gen_pts = new System.Windows.Forms.Button();
			this.input_maxx = new System.Windows.Forms.TextBox();
			this.input_maxy = new System.Windows.Forms.TextBox();
			this.submit_limits = new System.Windows.Forms.Button();
			this.status = new System.Windows.Forms.Label();
			this.status_actual = new System.Windows.Forms.Label();
			this.dest = new System.Windows.Forms.Label();
			this.destn = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.locx = new System.Windows.Forms.TextBox();
			this.locy = new System.Windows.Forms.TextBox();
			this.width = new System.Windows.Forms.TextBox();
			this.height = new System.Windows.Forms.TextBox();
			this.numpts = new System.Windows.Forms.TextBox();
			this.connects = new System.Windows.Forms.TextBox();
			this.loc_tester = new System.Windows.Forms.Button();
			this.buttonClusterConnectivity = new System.Windows.Forms.Button();
			this.labelClusterConnectivity = new System.Windows.Forms.Label();
			this.textBoxClusterConnectivity = new System.Windows.Forms.TextBox();
			this.buttonSubmit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// maxx
			// 
			this.maxx.AutoSize = true;
			this.maxx.Location = new System.Drawing.Point(13, 13);
			this.maxx.Name = "maxx";
			this.maxx.Size = new System.Drawing.Size(43, 13);
			this.maxx.TabIndex = 0;
			this.maxx.Text = "X-Max: ";
			// 
			// maxy
			// 
			this.maxy.AutoSize = true;
			this.maxy.Location = new System.Drawing.Point(13, 43);
			this.maxy.Name = "maxy";
			this.maxy.Size = new System.Drawing.Size(40, 13);
			this.maxy.TabIndex = 1;
			this.maxy.Text = "Y-Max:";
			// 
			// gen_pts
			// 
			this.gen_pts.Location = new System.Drawing.Point(19, 397);
			this.gen_pts.Name = "gen_pts";
			this.gen_pts.Size = new System.Drawing.Size(89, 23);
			this.gen_pts.TabIndex = 2;
			this.gen_pts.Text = "Generate_Data";
			this.gen_pts.UseVisualStyleBackColor = true;
			this.gen_pts.Click += new System.EventHandler(this.gen_pts_Click);
			// 
			// input_maxx
			// 
			this.input_maxx.Location = new System.Drawing.Point(63, 13);
			this.input_maxx.Name = "input_maxx";
			this.input_maxx.Size = new System.Drawing.Size(93, 20);
			this.input_maxx.TabIndex = 3;
			// 
			// input_maxy
			// 
			this.input_maxy.Location = new System.Drawing.Point(63, 40);
			this.input_maxy.Name = "input_maxy";
			this.input_maxy.Size = new System.Drawing.Size(93, 20);
			this.input_maxy.TabIndex = 4;
			// 
			// submit_limits
			// 
			this.submit_limits.Location = new System.Drawing.Point(177, 12);
			this.submit_limits.Name = "submit_limits";
			this.submit_limits.Size = new System.Drawing.Size(81, 23);
			this.submit_limits.TabIndex = 5;
			this.submit_limits.Text = "Submit_Limits";
			this.submit_limits.UseVisualStyleBackColor = true;
			this.submit_limits.Click += new System.EventHandler(this.submit_limits_Click);
			// 
			// status
			// 
			this.status.AutoSize = true;
			this.status.Location = new System.Drawing.Point(116, 402);
			this.status.Name = "status";
			this.status.Size = new System.Drawing.Size(40, 13);
			this.status.TabIndex = 6;
			this.status.Text = "Status:";
			// 
			// status_actual
			// 
			this.status_actual.AutoSize = true;
			this.status_actual.Location = new System.Drawing.Point(163, 402);
			this.status_actual.Name = "status_actual";
			this.status_actual.Size = new System.Drawing.Size(56, 13);
			this.status_actual.TabIndex = 7;
			this.status_actual.Text = "Form Here";
			// 
			// dest
			// 
			this.dest.AutoSize = true;
			this.dest.Location = new System.Drawing.Point(16, 71);
			this.dest.Name = "dest";
			this.dest.Size = new System.Drawing.Size(119, 13);
			this.dest.TabIndex = 8;
			this.dest.Text = "Destination_File_Name:";
			// 
			// destn
			// 
			this.destn.Location = new System.Drawing.Point(141, 64);
			this.destn.Name = "destn";
			this.destn.Size = new System.Drawing.Size(100, 20);
			this.destn.TabIndex = 9;
			this.destn.TextChanged += new System.EventHandler(this.destn_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(19, 123);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(49, 13);
			this.label1.TabIndex = 10;
			this.label1.Text = "Local-X: ";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(19, 146);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(46, 13);
			this.label2.TabIndex = 11;
			this.label2.Text = "Local-Y:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(19, 174);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(41, 13);
			this.label3.TabIndex = 12;
			this.label3.Text = "Width: ";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(19, 200);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(44, 13);
			this.label4.TabIndex = 13;
			this.label4.Text = "Height: ";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(19, 228);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(79, 13);
			this.label5.TabIndex = 14;
			this.label5.Text = "Num of Points: ";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(19, 253);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(103, 13);
			this.label6.TabIndex = 15;
			this.label6.Text = "Connectivity (%age):";
			// 
			// locx
			// 
			this.locx.Location = new System.Drawing.Point(75, 115);
			this.locx.Name = "locx";
			this.locx.Size = new System.Drawing.Size(100, 20);
			this.locx.TabIndex = 16;
			// 
			// locy
			// 
			this.locy.Location = new System.Drawing.Point(75, 141);
			this.locy.Name = "locy";
			this.locy.Size = new System.Drawing.Size(100, 20);
			this.locy.TabIndex = 17;
			// 
			// width
			// 
			this.width.Location = new System.Drawing.Point(75, 171);
			this.width.Name = "width";
			this.width.Size = new System.Drawing.Size(100, 20);
			this.width.TabIndex = 18;
			// 
			// height
			// 
			this.height.Location = new System.Drawing.Point(75, 198);
			this.height.Name = "height";
			this.height.Size = new System.Drawing.Size(100, 20);
			this.height.TabIndex = 19;
			// 
			// numpts
			// 
			this.numpts.Location = new System.Drawing.Point(104, 225);
			this.numpts.Name = "numpts";
			this.numpts.Size = new System.Drawing.Size(100, 20);
			this.numpts.TabIndex = 20;
			// 
			// connects
			// 
			this.connects.Location = new System.Drawing.Point(129, 253);
			this.connects.Name = "connects";
			this.connects.Size = new System.Drawing.Size(100, 20);
			this.connects.TabIndex = 21;
			// 
			// loc_tester
			// 
			this.loc_tester.Location = new System.Drawing.Point(19, 282);
			this.loc_tester.Name = "loc_tester";
			this.loc_tester.Size = new System.Drawing.Size(100, 23);
			this.loc_tester.TabIndex = 22;
			this.loc_tester.Text = "Test_Local_Info";
			this.loc_tester.UseVisualStyleBackColor = true;
			this.loc_tester.Click += new System.EventHandler(this.loc_tester_Click);
			// 
			// buttonClusterConnectivity
			// 
			this.buttonClusterConnectivity.Location = new System.Drawing.Point(19, 325);
			this.buttonClusterConnectivity.Name = "buttonClusterConnectivity";
			this.buttonClusterConnectivity.Size = new System.Drawing.Size(100, 40);
			this.buttonClusterConnectivity.TabIndex = 23;
			this.buttonClusterConnectivity.Text = "Enter Inter-Cluster Connectivity";
			this.buttonClusterConnectivity.UseVisualStyleBackColor = true;
			this.buttonClusterConnectivity.Click += new System.EventHandler(this.button1_Click);
			// 
			// labelClusterConnectivity
			// 
			this.labelClusterConnectivity.AutoSize = true;
			this.labelClusterConnectivity.Location = new System.Drawing.Point(279, 144);
			this.labelClusterConnectivity.Name = "labelClusterConnectivity";
			this.labelClusterConnectivity.Size = new System.Drawing.Size(0, 13);
			this.labelClusterConnectivity.TabIndex = 24;
			// 
			// textBoxClusterConnectivity
			// 
			this.textBoxClusterConnectivity.Location = new System.Drawing.Point(282, 167);
			this.textBoxClusterConnectivity.Name = "textBoxClusterConnectivity";
			this.textBoxClusterConnectivity.Size = new System.Drawing.Size(67, 20);
			this.textBoxClusterConnectivity.TabIndex = 25;
			// 
			// buttonSubmit
			// 
			this.buttonSubmit.Location = new System.Drawing.Point(392, 165);
			this.buttonSubmit.Name = "buttonSubmit";
			this.buttonSubmit.Size = new System.Drawing.Size(61, 22);
			this.buttonSubmit.TabIndex = 26;
			this.buttonSubmit.Text = "Submit";
			this.buttonSubmit.UseVisualStyleBackColor = true;
			this.buttonSubmit.Click += new System.EventHandler(this.buttonSubmit_Click);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(545, 427);
			this.Controls.Add(this.buttonSubmit);
			this.Controls.Add(this.textBoxClusterConnectivity);
			this.Controls.Add(this.labelClusterConnectivity);
			this.Controls.Add(this.buttonClusterConnectivity);
			this.Controls.Add(this.loc_tester);
			this.Controls.Add(this.connects);
			this.Controls.Add(this.numpts);
			this.Controls.Add(this.height);
			this.Controls.Add(this.width);
			this.Controls.Add(this.locy);
			this.Controls.Add(this.locx);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.destn);
			this.Controls.Add(this.dest);
			this.Controls.Add(this.status_actual);
			this.Controls.Add(this.status);
			this.Controls.Add(this.submit_limits);
			this.Controls.Add(this.input_maxy);
			this.Controls.Add(this.input_maxx);
			this.Controls.Add(this.gen_pts);
			this.Controls.Add(this.maxy);
			this.Controls.Add(this.maxx);
			this.Name = "Form1";
			this.Text = "Destination_File_Name:";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void gen_pts_Click(object sender, System.EventArgs e)
		{
			// Each of the cluster's points draws two values from this generator.
			Random rand = new Random();
			// This is incremented before the header is written, so the first cluster is numbered
			// 1.
			curr_cluster++;
			int x1,x2,y1,y2;
			

			open();
			// Cluster header: "<id,x,y,width,height,points,connectivity>".
			wrtr.WriteLine("<"+curr_cluster+","+curr_x+","+curr_y+","+curr_width+","+curr_ht+","+curr_num_pts+","+curr_connect+">");
			
			// Random.Next excludes its upper bound, so with x=10 and width=5 the values of x are
			// 10 to 14. A width of 0 makes Next(a,a) return a.
			x1 = curr_x;x2 = curr_x + curr_width;
			y1 = curr_y;y2 = curr_y + curr_ht;
				
			// Points are numbered from 1; a count of 0 writes only the header.
			for(int i=1;i<=curr_num_pts;i++)
			{
				wrtr.WriteLine("<"+rand.Next(x1,x2)+","+rand.Next(y1,y2)+","+i+ ">");
			}
			close();
			this.updateStatus("Points Generated");
			number_clusters++;
			// The inputs reopen for another cluster, and enableClusterInput turns Generate_Data
			// back off until that cluster is tested.
			enableClusterInput();
			this.buttonClusterConnectivity.Enabled = true;
		}

		private void updateStatus(string status)
		{
			this.status_actual.Text = status;
		}

		private void submit_limits_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.maxX = Int32.Parse(this.input_maxx.Text);
				this.maxY = Int32.Parse(this.input_maxy.Text);
				this.input_maxx.Enabled = false;
				this.input_maxy.Enabled = false;
				this.destn.Enabled = false;

				// destFName becomes the full file path in the output folder here, which open()
				// relies on.
				destFName = Properties.Settings.Default.OutputFolder +"\\"+destn.Text+".txt";
				destF = new System.IO.FileInfo(destFName);
				this.curr_cluster = 0;
				this.number_clusters = 0;

				// CreateText starts the file fresh, replacing any earlier file with the same name.
				// The pair values below are appended to it later.
				wrtr = destF.CreateText();
				wrtr.WriteLine("<"+maxX + "," + maxY+">");
				close();
				this.enableClusterInput();
				this.updateStatus("Limits Accepted...Output file created");
			}
			catch(Exception x)
			{
				// The limits and name can be corrected and submitted again.
				this.input_maxx.Enabled = true;
				this.input_maxy.Enabled = true;
				this.destn.Enabled = true;
				this.updateStatus(x.Message);
			}
		}

		private void loc_tester_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.curr_x = Int32.Parse(this.locx.Text);
				this.curr_y = Int32.Parse(this.locy.Text);
				this.curr_width = Int32.Parse(this.width.Text);
				this.curr_ht = Int32.Parse(this.height.Text);
				this.curr_connect = Int32.Parse(this.connects.Text);
				this.curr_num_pts = Int32.Parse((this.numpts.Text));

				// For example, with maxX=100, x=80 and width=30 gives 110, which is rejected. A
				// failed Int32.Parse also lands in the catch and shows its message.
				if(curr_x + curr_width > maxX)
					throw new Exception("X overflow of the input graph");
				if(curr_y + curr_ht > maxY)
					throw new Exception("Y Overflow of the input graph");
				// A 10 by 5 rectangle allows at most 50 points.
				if(curr_num_pts > (curr_ht*curr_width))
					throw new Exception("More points mentioned than possible");
				if(curr_connect > 100)
					throw new Exception ("Connectivity > 100 %");
				if(curr_width < 0 || curr_ht < 0)
					throw new Exception("Negative width or height");

				this.disableClusterInput();
				this.gen_pts.Enabled = true;
				this.updateStatus("Info tested.... Hit genarate Data to generate the points");
			}
			catch(Exception x)
			{
				this.updateStatus(x.Message);
			
			}
		}

		private void destn_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			this.disableClusterInput();
			this.gen_pts.Enabled = false;
			this.buttonSubmit.Enabled = true;
			this.submit_limits.Enabled = false;
			// Pressed again, it would restart the pairs at (1,2) after values already written.
			this.buttonClusterConnectivity.Enabled = false;

			// Now updating the label of the inter Cluster Connectivity..
	
			open();
			// A single cluster has no pairs, so Submit stays disabled.
			if(number_clusters == 1)
			{
				this.buttonSubmit.Enabled = false;
				close();
				return;
			}
			close();
			// Pairs run in the order (1,2), (1,3), …, (1,n), (2,3), and so on.
			C1 = 1;
			C2 = 2;
			this.UpdateClusterLabel();
		}

		private void buttonSubmit_Click(object sender, System.EventArgs e)
		{
			open();
			wrtr.Write(this.textBoxClusterConnectivity.Text);
			// For 3 clusters, the three submits are (1,2), then (1,3), then (2,3). The last pair
			// writes its value with no comma after it and ends entry.
			if(C1 == number_clusters - 1 && C2 == number_clusters)
			{
				close();
				this.buttonClusterConnectivity.Enabled = false;
				this.buttonSubmit.Enabled = false;
				return;
			}
			// When C2 reaches the last cluster, C1 moves up and C2 restarts just above it.
			if(C2 < number_clusters)
				C2++;
			else
			{
				C1++;
				C2 = C1+1;
			}
			// The separator is written only when another pair follows, so the values form one
			// comma-separated list.
			wrtr.Write(",");
			close();
			UpdateClusterLabel();
		}

		private void UpdateClusterLabel()
		{
			this.labelClusterConnectivity.Text = "Enter Connectivity for Cluster "+C1+" & "+C2+":";
		}
	}
}
