namespace Graph_Parsing
{
    /// <summary>
    /// The level field is not used by any code here.
    /// </summary>
    class MultiClusterGraph : Graph
    {
        //Specifies the higher-most level of the heirarchy of this graph
        int level;
    }
}
