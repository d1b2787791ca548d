/*
 * Declares four fields, a graph, Astar, a higher-level graph and a path, and no methods.
 */
using System.Collections.Generic;
namespace Graph_Parsing
{
    class ModEdgeClusterAlgo
    {
        Graph myGraph;
        Astar Astar;
        HigherLevelGraph higherLevelGraph;
        List<NodeID> path;
    
    }
}
