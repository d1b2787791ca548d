/*
 * Tests route search on the road map stored in the database. The first two tests run A* between
 * two cities, then check the route's points, its cost and the directions text built from it. The
 * window test selects clusters and places in the RealMaps list boxes and clicks each path button
 * in turn. After each click it reads the coordinates written to Maps/path.html. It then reads the
 * directions window through a timer and asks the SMS query, which reads the cache built by the
 * earlier clicks, for the same trip.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Graph_Parsing;
using Xunit;
using static Tests.FormDriver;

namespace Tests
{
    // The road map of Databases/DB.sql: Delhi is cluster 1, Faridabad 2, Gurgaon 3 and Sohna 22.
    public class RealMapTests
    {
        [Fact]
        public void AstarFindsTheShortestRoadRouteBetweenCities()
        {
            RealMap map = new RealMap();
            Astar astar = new Astar(map);
            // The arguments are cluster and point pairs: from Delhi (cluster 1) point 73 to
            // Gurgaon (cluster 3) point 600.
            astar.InitializePath(1, 73, 3, 600);
            // Path_Cost is read only after SetPathCost has run on the path just built.
            astar.SetPathCost();
            Assert.Equal(new[] { 73, 78, 79, 594, 596, 600 }, astar.path.Select(n => n.PointID));
            Assert.Equal(27.366, astar.Path_Cost, 3);
            // Sohna is one place with a road to Gurgaon only.
            astar.InitializePath(3, 600, 22, 1340);
            // A second InitializePath on the same object replaces the earlier path.
            Assert.Equal(new[] { 600, 598, 1340 }, astar.path.Select(n => n.PointID));
        }

        [Fact]
        public void DirectionsJoinLegsByRoadName()
        {
            RealMap map = new RealMap();
            Astar astar = new Astar(map);
            astar.InitializePath(1, 73, 3, 600);
            // Consecutive legs on one road merge into a single step, so six points give three
            // steps. Each step's distance is rounded on its own: 7 + 20.4 = 27.4 km, while the
            // total 27.366 prints as 27.37.
            Assert.Equal("1. Start From \"Connaught Place\".\n" +
                "2. Travel on \"Sardar Patel Marg\" for 7 km. Reach \"Dhaula Kuan\".\n" +
                "3. Travel on \"NH 48\" for 20.4 km. Reach \"Rajiv Chowk\".\n\n" +
                "\nTotal Distance = 27.37 km.", new Directions().GetDir(astar.path));
        }

        [Fact]
        public void RealMapsWindowWritesEachPathToTheMapPageAndAnswersSms()
        {
            RealMaps form = new RealMaps();
            form.Show();
            string shown = null;
            try
            {
                ListBox sources = (ListBox)form.Controls["listBoxSourceNodes"];
                ListBox dests = (ListBox)form.Controls["listBoxDestNodes"];
                ((ListBox)form.Controls["listBoxSourceCluster"]).SelectedIndex = 21;
                ((ListBox)form.Controls["listBoxDestCluster"]).SelectedIndex = 1;
                ((ToolStripMenuItem)form.MainMenuStrip.Items[0]).DropDownItems[0].PerformClick();
                // Index 21 is Sohna (cluster 22) and index 1 is Faridabad. Each list item reads
                // "name:pointID", and Sohna has only one place.
                Assert.Equal(new[] { "Sohna:1340" }, sources.Items.Cast<string>());

                ((ListBox)form.Controls["listBoxSourceCluster"]).SelectedIndex = 0;
                ((ToolStripMenuItem)form.MainMenuStrip.Items[0]).DropDownItems[0].PerformClick();
                // After reloading with index 0 (Delhi), Delhi lists 8 places and Faridabad 6.
                Assert.Equal(8, sources.Items.Count);
                Assert.Equal(6, dests.Items.Count);
                sources.SelectedItem = "Connaught Place:73";
                dests.SelectedItem = "Ballabgarh:517";

                // Connaught Place, India Gate, Nehru Place, Badarpur, Sarai Khawaja, Old Faridabad,
                // Bata Chowk, Ballabgarh, with the roads' inner points between them.
                string[] route = { "28.6315,77.2167", "28.622,77.224", "28.6129,77.2295", "28.59,77.23", "28.565,77.245",
                    "28.5494,77.2515", "28.53,77.275", "28.51,77.292", "28.4935,77.303", "28.48,77.3045",
                    "28.4682,77.3048", "28.44,77.31", "28.4089,77.3178", "28.395,77.316", "28.377,77.314",
                    "28.36,77.32", "28.341,77.326" };
                string[] cbh = null;
                foreach (string button in new[] { "buttonGenSP", "buttonECA", "buttonAddCache", "buttonReadCache", "buttonCreateCache", "buttonCBHCache" })
                {
                    // The page is deleted before each click, so a page left by an earlier button
                    // cannot pass the checks.
                    File.Delete("Maps/path.html");
                    Click(form, button);
                    // Create Cache and Add Path to Cache write cache files, not the page.
                    if (button == "buttonCreateCache" || button == "buttonAddCache")
                        continue;
                    // Collects every "ll=lat,lon" value in page order.
                    string[] page = Regex.Matches(File.ReadAllText("Maps/path.html"), "ll=([0-9.,]+)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
                    // CBH goes by the boundary places closest to each end, a longer way here.
                    if (button == "buttonECA")
                    {
                        // For ECA only the two ends are compared, and its full point list is kept
                        // for the read-cache check.
                        Assert.Equal(new[] { route.First(), route.Last() }, new[] { page.First(), page.Last() });
                        cbh = page;
                    }
                    // Add Path to Cache keeps the CBH route just shown.
                    else if (button == "buttonReadCache")
                        Assert.Equal(cbh, page);
                    else
                        Assert.Equal(route, page);
                }

                // View Directions shows the last path in a modal window, which a timer reads and closes.
                Timer timer = new Timer { Interval = 100 };
                // The modal window blocks Click, but timer ticks still run on its message loop.
                // Each tick checks for an open Directions window, every 100 ms, until one appears.
                timer.Tick += (s, e) =>
                {
                    Directions window = Application.OpenForms.OfType<Directions>().FirstOrDefault();
                    if (window == null)
                        return;
                    timer.Stop();
                    shown = window.Controls["richTextBox1"].Text;
                    window.Close();
                };
                timer.Start();
                Click(form, "buttonViewDir");
            }
            finally
            {
                // Disposing in finally closes the window even when an assertion inside fails.
                form.Dispose();
            }
            string directions = "1. Start From \"Connaught Place\".\n" +
                "2. Travel on \"Kasturba Gandhi Marg\" for 2.4 km. Reach \"India Gate\".\n" +
                "3. Travel on \"Lodhi Road\" for 7.5 km. Reach \"Nehru Place\".\n" +
                "4. Travel on \"Mathura Road\" for 25.3 km. Reach \"Ballabgarh\".\n\n" +
                "\nTotal Distance = 35.29 km.";
            // shown stays null if the timer never found the window, so this assertion fails in
            // that case.
            Assert.Equal(directions, shown);

            // The SMS query reads the "RealMap" cache that Create Cache wrote.
            Assert.Equal(directions, new SMSQuery().TextDirections("Connaught Place", "Ballabgarh"));
            // A place name missing from the database gives this message instead of directions.
            Assert.Equal("\"Red Fort\" does not exist in the database.", new SMSQuery().TextDirections("Connaught Place", "Red Fort"));
        }
    }
}
