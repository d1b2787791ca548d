/*
 * Checks that ResSearch finds its source point on a second corridor edge when that point lies on
 * another edge's line but outside the edge.
 */
using Graph_Parsing;
using Xunit;

namespace Tests
{
    public class ResSearchTests
    {
        // Corridor corners (-1,0),(-1,1),(1,1),(3,1),(3,0),(1,0): the source (0,0) lies on the line
        // of edge (3,0)-(1,0) outside it, and on edge (1,0)-(-1,0).
        [Fact]
        public void APointOnOneEdgesLineOutsideItIsStillFoundOnAnotherEdge()
        {
            Graph G = new Graph();
            Cluster c = new Cluster();
            c.clusterID = 1;
            c.points.Add(1, new Point { id = 1, x = 0, y = 0 });
            c.points.Add(2, new Point { id = 2, x = 2, y = 1 });
            c.edges.Add(new EndPts(1, 2), 1);
            G.clusters.Add(c);

            ResSearch rs = new ResSearch(G, 1, 1, new NodeID(1, 1), new NodeID(1, 2), false);
            rs.InitializePath();
            rs.CalculateShortestPathAndGeneratePathCommand();
            // Both ends lie in cluster 1 and are joined by one edge of weight 1, so the path holds
            // just the two points.
            Assert.Equal(new[] { new NodeID(1, 1), new NodeID(1, 2) }, rs.Path);
        }
    }
}
