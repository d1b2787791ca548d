/*
 * Checks Form1's buttons end to end by typing into its controls and reading the shared static
 * output box, and checks Graph and EdgeCluster directly on small layouts written to temp files or
 * built in code. The button tests only compare printed paths against the Dijkstra cost and the
 * source and destination, so they do not depend on which equal-cost path a search picks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Graph_Parsing;
using Xunit;
using static Tests.FormDriver;

namespace Tests
{
    // Form1's jobs on example.txt, the README's example: three clusters of four points, every
    // connectivity 100, so Parser gives the same edges on every run.
    public class GraphParsingTests : IDisposable
    {
        /// <summary>
        /// Each test gets a new window, but the output box is static, so tests clear it before they
        /// read it.
        /// </summary>
        readonly Form1 form = new Form1();

        public GraphParsingTests()
        {
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        static string Output => Form1.richTextBox1.Text;

        void Load()
        {
            Type(form, "textBoxFile", "example.txt");
            Click(form, "buttonLoad");
        }

        /// <summary>
        /// Fills in the four boxes without pressing anything; the caller picks the button.
        /// </summary>
        void Query(int srcCID, int srcPID, int destCID, int destPID)
        {
            Type(form, "textBoxSrcCID", srcCID);
            Type(form, "textBoxSrcPID", srcPID);
            Type(form, "textBoxDestCID", destCID);
            Type(form, "textBoxDestPID", destPID);
        }

        // Runs one button and reads back the path and cost it printed.
        (List<NodeID> path, double cost) Search(string button, string label)
        {
            // Cleared so the anchored regex sees only this button's output.
            Form1.richTextBox1.Text = "";
            Click(form, button);
            // Matches ShowPath's format; "." stops at a newline, so group 1 is the path line and
            // group 2 the cost.
            Match m = Regex.Match(Output, "^" + Regex.Escape(label) + ":(.*)\nCost: (.*)\n");
            Assert.True(m.Success, Output);
            List<NodeID> path = m.Groups[1].Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(n => new NodeID(int.Parse(n.Split('/')[0]), int.Parse(n.Split('/')[1]))).ToList();
            // Parsed in the current culture, which is the culture ShowPath's string concatenation
            // used to print it.
            return (path, double.Parse(m.Groups[2].Value, CultureInfo.CurrentCulture));
        }

        [Fact]
        public void LoadReadsTheExampleAndReportsWhatItRead()
        {
            Load();
            // The whole output must be the one report line, so Load printed nothing else.
            Assert.Matches("^Read 3 clusters, 12 points, [1-9][0-9]* inter-cluster edges\n$", Output);
        }

        // Three clusters in a row, every connectivity 100 but none between the outer two: the
        // middle one holds one point, so it has no edge of its own.
        const string Row = "<30,10>\n<1,0,0,10,10,2,100>\n<1,1,1>\n<8,2,2>\n<2,12,0,5,5,1,100>\n<14,2,1>\n" +
            "<3,20,0,10,10,2,100>\n<21,2,1>\n<28,1,2>\n100,0,100\n";

        static Graph Parse(string layout)
        {
            // Parser takes a FileInfo, so the layout goes through a real file.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, layout);
            return Parser.parseFile(new FileInfo(file));
        }

        [Fact]
        public void EdgePlotCommandsHaveNoEmptyElements()
        {
            // The two in-cluster edges come first, then the inter-cluster edges: both outer-left
            // points to (14,2), then (14,2) to both right points, six pairs in all.
            Assert.Equal("ListLinePlot[{{{1,1},{8,2}},{{21,2},{28,1}},{{1,1},{14,2}},{{8,2},{14,2}},{{14,2},{21,2}},{{14,2},{28,1}}}]",
                Parse(Row).GenerateMathCommand());
            // Two one-point clusters: only the edge between them.
            Assert.Equal("ListLinePlot[{{{1,1},{11,1}}}]",
                Parse("<20,10>\n<1,0,0,5,5,1,100>\n<1,1,1>\n<2,10,0,5,5,1,100>\n<11,1,1>\n100\n").GenerateMathCommand());
        }

        // Analysis' edge-cluster search goes from cluster 1 to 3 through the middle point.
        [Fact]
        public void ModifiedEdgeClusterPathKeepsAPointBetweenTwoOtherClusters()
        {
            Graph G = Parse(Row);
            EdgeCluster ec = new EdgeCluster(G, false);
            ec.ModInitializePath(new NodeID(1, 1), new NodeID(3, 2), false);
            // Five nodes: across cluster 1, through the single middle point, then across cluster
            // 3.
            Assert.Equal(new[] { new NodeID(1, 1), new NodeID(1, 2), new NodeID(2, 1), new NodeID(3, 1), new NodeID(3, 2) }, ec.Path);
        }

        // Cluster 1: points 1 and 2 joined, point 3 alone. Point 1 links to cluster 2; point 3 only
        // to cluster 3, a dead end, so it can't be reached from point 2.
        [Fact]
        public void EdgeClusterLeavesBySomeReachableBoundaryPoint()
        {
            // Built by hand so that only these edges exist; the adjacency lists are filled in both
            // directions to match the edge.
            Graph G = new Graph();
            int[][] xs = { new[] { 0, 2, 4 }, new[] { 0 }, new[] { 4 } };
            for (int c = 0; c < 3; c++)
            {
                Cluster cluster = new Cluster { clusterID = c + 1 };
                for (int p = 1; p <= xs[c].Length; p++)
                {
                    cluster.points.Add(p, new Point { id = p, x = xs[c][p - 1], y = c == 0 ? 0 : 5 });
                    cluster.matrix.Add(p, new List<int>());
                }
                G.clusters.Add(cluster);
            }
            G.clusters[0].edges.Add(new EndPts(1, 2), 1);
            G.clusters[0].matrix[1].Add(2);
            G.clusters[0].matrix[2].Add(1);
            G.InterClusterEdges.Add(new InterClusterEndPts { Cid1 = 1, Pid1 = 1, Cid2 = 2, Pid2 = 1 }, 1);
            G.InterClusterEdges.Add(new InterClusterEndPts { Cid1 = 1, Pid1 = 3, Cid2 = 3, Pid2 = 1 }, 1);
            // Called after both inter-cluster edges are added, so the matrix is built from both of
            // them.
            G.CreateInterClusterMatrix();

            EdgeCluster ec = new EdgeCluster(G, false);
            ec.InitializePath(new NodeID(1, 2), new NodeID(2, 1), false);
            // Leaves through point 1, the boundary point joined to point 2, not through the
            // cut-off point 3.
            Assert.Equal(new[] { new NodeID(1, 2), new NodeID(1, 1), new NodeID(2, 1) }, ec.Path);
        }

        [Fact]
        public void SearchesShowTheirMessageBeforeALoadOrWithoutANumber()
        {
            Query(1, 1, 3, 4);
            // Pressed before any load, so ReadNode's check produces the load message.
            Click(form, "buttonDijkstra");
            Assert.Equal("Load a graph file first\n", Output);
            Load();
            Form1.richTextBox1.Text = "";
            Type(form, "textBoxDestPID", "x");
            Click(form, "buttonAstar");
            // "x" in a point box gives the FormatException message, reported in place of a path.
            Assert.Equal("Input string was not in a correct format.\n", Output);
        }

        [Fact]
        public void AllSearchesPrintPathsFromSourceToDestination()
        {
            Load();
            Query(1, 1, 3, 4);
            Type(form, "textBoxT1", 10);
            Type(form, "textBoxT2", 5);
            // Dijkstra's cost is the baseline that every other search must match or exceed.
            var djk = Search("buttonDijkstra", "Dijkstra");
            foreach (var r in new[] { djk, Search("buttonAstar", "A*"), Search("buttonECADjk", "ECA with Dijkstra"),
                Search("buttonECAAstar", "ECA with A*"), Search("buttonResSearch", "ResSearch") })
            {
                Assert.Equal(new NodeID(1, 1), r.path.First());
                Assert.Equal(new NodeID(3, 4), r.path.Last());
                // Pairs each node with the next one; no node may appear twice in a row.
                Assert.DoesNotContain(true, r.path.Zip(r.path.Skip(1), (a, b) => a.Equals(b)));
                // The 1e-9 tolerance absorbs rounding between searches that add the same edges in
                // a different order.
                Assert.True(r.cost >= djk.cost - 1e-9, r.cost + " < " + djk.cost);
            }
            // A* must find the optimal cost, equal to Dijkstra's to nine decimal places.
            Assert.Equal(djk.cost, Search("buttonAstar", "A*").cost, 9);
        }

        [Fact]
        public void EdgeClusterSearchesOnALayoutFileNeedNoDatabase()
        {
            string dbPath = City.DBPath;
            // Points the database path at a file that does not exist, so these searches pass only
            // if they never read it.
            City.DBPath = "Data Source=Cache/no-such.db";
            try
            {
                Load();
                Query(2, 2, 3, 1);
                Assert.Equal(new NodeID(3, 1), Search("buttonECAAstar", "ECA with A*").path.Last());
                Assert.Equal(new NodeID(3, 1), Search("buttonECADjk", "ECA with Dijkstra").path.Last());
            }
            finally
            {
                // Restored in finally because City.DBPath is static and later tests share it.
                City.DBPath = dbPath;
            }
        }

        // The legs to and from the boundary points are read by cluster and point: the first query
        // reads the source's leg in cluster 1, the second the destination's leg in cluster 1.
        [Fact]
        public void CachedEdgeClusterPathsBeginAndEndInTheQueriedClusters()
        {
            Load();
            Type(form, "textBoxCache", "example");
            Click(form, "buttonCreateCache");
            // The first line is Load's report; splitting once leaves the cache message as the
            // rest.
            Assert.Equal("Cache example created\n", Output.Split(new[] { '\n' }, 2)[1]);
            // The second query starts in cluster 2 and ends in cluster 1, so the destination's leg
            // is read from cluster 1.
            foreach (NodeID[] q in new[] { new[] { new NodeID(1, 1), new NodeID(3, 4) }, new[] { new NodeID(2, 1), new NodeID(1, 4) } })
            {
                Query(q[0].ClusterID, q[0].PointID, q[1].ClusterID, q[1].PointID);
                double best = Search("buttonDijkstra", "Dijkstra").cost;
                var cached = Search("buttonCachedECA", "Cached ECA");
                Assert.Equal(q[0], cached.path.First());
                Assert.Equal(q[1], cached.path.Last());
                // A cached path may be longer than the optimum but never shorter.
                Assert.True(cached.cost >= best - 1e-9);
            }
        }

        [Fact]
        public void AnalysisListsEveryPointForOneSource()
        {
            Load();
            // Creates the cache under the cache box's default name.
            Click(form, "buttonCreateCache");
            Click(form, "buttonAnalysis");
            // Single also asserts that exactly one Analysis window is open.
            Analysis analysis = System.Windows.Forms.Application.OpenForms.OfType<Analysis>().Single();
            TextWriter stdout = Console.Out;
            StringWriter kernel = new StringWriter();
            try
            {
                Form1.richTextBox1.Text = "";
                Type(analysis, "textBoxCID", 1);
                Type(analysis, "textBoxPID", 2);
                // The kernel's Compute writes each command to standard output, so redirecting
                // Console.Out captures the plot commands.
                Console.SetOut(kernel);
                Click(analysis, "buttonGenerate");
                // All 12 points, the source 1,2 included, in cluster then point order.
                Assert.Equal("1,1\n1,2\n1,3\n1,4\n2,1\n2,2\n2,3\n2,4\n3,1\n3,2\n3,3\n3,4\n", Output);
                // The source itself, at cost 0, gives no ratio.
                Assert.Matches(@"^Show\[ListPlot\[\{([-0-9.E]+,){11}0\}", kernel.ToString());
            }
            finally
            {
                // Restored in finally even when an assertion fails, so later output goes back to
                // the console.
                Console.SetOut(stdout);
                analysis.Dispose();
            }
        }
    }
}
