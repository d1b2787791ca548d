/*
 * Pairs a boundary point ID with a node list; the constructor stores the given list itself, not a
 * copy.
 */
using System.Collections.Generic;
using Graph_Gen;
using System.Windows.Forms;

namespace Graph_Parsing
{
    class PathToClosestBoundary
    {
        public int min_PID;
        public List<NodeID> path;
        public PathToClosestBoundary(int PID, List<NodeID> Path)
        {
            min_PID = PID;
            path = Path;
        }
    }
}
