using System.Collections.Generic;

namespace Graph_Parsing
{
    /// <summary>
    /// Its fields are not read by any code here.
    /// </summary>
    class MultiClusterPoint
    {
        //one-to-one correspondance with points in the Point class in MultiLevelGraph
        List<int> LowerLevelGraphID;
    }
}
