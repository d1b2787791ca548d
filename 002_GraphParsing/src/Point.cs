using System;

namespace Graph_Parsing
{
    public struct Point
    {
        public int id;
        public int x;
        public int y;

        /// <summary>
        /// Rounds up, so polygon corners shift by up to one unit towards +x and +y.
        /// </summary>
        public Point(double x, double y)
        {
            this.x = (int)Math.Ceiling(x);
            this.y = (int)Math.Ceiling(y);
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
