/*
 * Groups two cluster IDs and two point IDs in four public int fields.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Graph_Gen;

namespace Graph_Parsing
{
    public struct InterClusterEndPts
    {
        public int Cid1;
        public int Cid2;
        public int Pid1;
        public int Pid2;
    }
}
