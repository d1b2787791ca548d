using System;

namespace Graph_Parsing
{
    public struct Point
    {
        public int id;
        public int x;
        public int y;

        /// <summary>
        /// Rounds to the nearest int, so the two corners of a corridor's end edge, which lie
        /// symmetrically around an integer end point, keep that point on the edge.
        /// </summary>
        public Point(double x, double y)
        {
            this.x = (int)Math.Round(x);
            this.y = (int)Math.Round(y);
            id = -1;
        }

        /// <summary>
        /// -1 coordinates mark a point that carries only an ID.
        /// </summary>
        public Point(int ID)
        {
            x = -1;
            y = -1;
            id = ID;
        }
    }
}
