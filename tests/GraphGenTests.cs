/*
 * Drives the Graph_Gen window the way a user does: it types into named controls, presses buttons
 * and checks the status line or the layout file written under Text_Files. It checks the limits
 * step, the cluster checks (bounds, point count, connectivity), and one full run that writes three
 * clusters with their pairwise connectivities. That file is then read back with Parser, so
 * generator and parser are shown to agree.
 */
using System;
using System.IO;
using System.Linq;
using Graph_Parsing;
using Xunit;
using static Tests.FormDriver;

namespace Tests
{
    public class GraphGenTests : IDisposable
    {
        /// <summary>
        /// A new window per test, so no entered limits or clusters carry over between tests.
        /// </summary>
        readonly Graph_Gen.Form1 form = new Graph_Gen.Form1();

        public GraphGenTests()
        {
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Every check reads this one status label, where the window reports both acceptance and
        /// errors.
        /// </summary>
        string Status => form.Controls["status_actual"].Text;

        void SubmitLimits(string name, string maxX, string maxY)
        {
            Type(form, "input_maxx", maxX);
            Type(form, "input_maxy", maxY);
            Type(form, "destn", name);
            Click(form, "submit_limits");
        }

        /// <summary>
        /// Fills in one cluster's box, point count and connectivity, then runs the window's check
        /// on it.
        /// </summary>
        void TestCluster(int x, int y, int w, int h, int n, int conn)
        {
            Type(form, "locx", x);
            Type(form, "locy", y);
            Type(form, "width", w);
            Type(form, "height", h);
            Type(form, "numpts", n);
            Type(form, "connects", conn);
            Click(form, "loc_tester");
        }

        [Fact]
        public void SubmitLimitsWritesTheLimitsLineOrShowsTheError()
        {
            SubmitLimits("limits", "abc", "20");
            // The status shows the FormatException message from parsing the non-numeric width.
            Assert.Equal("Input string was not in a correct format.", Status);
            // A name that can't be made into a file leaves the name open to be corrected.
            SubmitLimits("no/such", "40", "20");
            Assert.True(form.Controls["destn"].Enabled, Status);

            SubmitLimits("limits", "40", "20");
            // Pressed a second time, and the file below must still hold just the one limits line.
            Click(form, "submit_limits");
            Assert.StartsWith("Limits Accepted", Status);
            Assert.Equal("<40,20>", File.ReadAllText("Text_Files/limits.txt").Trim());
        }

        [Fact]
        public void TestLocalInfoRejectsOverflowTooManyPointsAndConnectivity()
        {
            SubmitLimits("local", "40", "20");
            // x 35 plus width 10 is 45, past the limit of 40.
            TestCluster(35, 0, 10, 10, 5, 50);
            Assert.Equal("X overflow of the input graph", Status);
            // A 3 by 4 box holds 12 positions, so 13 points are refused and 12 pass below.
            TestCluster(0, 0, 3, 4, 13, 50);
            Assert.Equal("More points mentioned than possible", Status);
            TestCluster(0, 0, 3, 4, 12, 101);
            Assert.Equal("Connectivity > 100 %", Status);
            // 30+10 and 10+10 land exactly on 40 and 20, so a box that touches the limits is
            // accepted.
            TestCluster(30, 10, 10, 10, 12, 100);
            Assert.StartsWith("Info tested", Status);
        }

        [Fact]
        public void ThreeClustersAndTheirConnectivitiesMakeAFileThatParserReads()
        {
            // Generate_Data waits for limits and a tested cluster.
            Click(form, "gen_pts");
            SubmitLimits("three", "40", "30");
            // Each row is x, y, width, height, point count.
            int[][] boxes = { new[] { 0, 0, 10, 10, 6 }, new[] { 20, 0, 10, 10, 5 }, new[] { 5, 15, 20, 10, 4 } };
            foreach (int[] b in boxes)
            {
                TestCluster(b[0], b[1], b[2], b[3], b[4], 100);
                Click(form, "gen_pts");
            }
            Click(form, "buttonClusterConnectivity");
            // Three clusters give three pairs, 1-2, 1-3 and 2-3, so three values are submitted.
            foreach (string c in new[] { "10", "20", "30" })
            {
                Type(form, "textBoxClusterConnectivity", c);
                Click(form, "buttonSubmit");
                // Pressed again during the pairs, it must not restart them.
                Click(form, "buttonClusterConnectivity");
            }

            string[] lines = File.ReadAllLines("Text_Files/three.txt");
            // Limits line, then a header plus its points for each cluster, then the connectivity
            // line: 1+7+6+5+1 = 20.
            Assert.Equal(1 + 1 + 6 + 1 + 5 + 1 + 4 + 1, lines.Length);
            // Index 8 follows the limits line, cluster 1's header and its six points: cluster id,
            // x, y, width, height, count, connectivity.
            Assert.Equal("<2,20,0,10,10,5,100>", lines[8]);
            Assert.Equal("10,20,30", lines.Last());

            Graph G = Parser.parseFile(new FileInfo("Text_Files/three.txt"));
            Assert.Equal(new[] { 10, 20, 30 }, G.InterClusterConnectivity);
            for (int i = 0; i < boxes.Length; i++)
            {
                Cluster c = G.clusters[i];
                Assert.Equal(i + 1, c.clusterID);
                // Points are numbered from 1 in the order they were written.
                Assert.Equal(Enumerable.Range(1, boxes[i][4]), c.points.Keys);
                // Random.Next keeps each point inside the cluster, its far edges excluded.
                Assert.All(c.points.Values, p => Assert.True(p.x >= c.local_x && p.x < c.local_x + c.width && p.y >= c.local_y && p.y < c.local_y + c.height));
            }
        }
    }
}
