/*
 * Holds the two point IDs of an edge, set through Parser.min and Parser.max.
 */
namespace Graph_Parsing
{
    public struct EndPts
    {
        public int id1;
        public int id2;

        public EndPts(int i, int j)
        {
            id1 = Parser.min(i, j);
            id2 = Parser.max(i, j);
        }
    }
}
