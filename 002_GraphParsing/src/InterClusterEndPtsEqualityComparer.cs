/*
 * Treats two inter-cluster edges as equal when they match field by field, or when they match with
 * the two ends swapped, so a Dictionary keyed with this comparer holds each undirected edge once.
 * The XOR hash gives both orders the same value.
 */
using System.Collections.Generic;

namespace Graph_Parsing
{
    public class InterClusterEndPtsEqualityComparer : IEqualityComparer<InterClusterEndPts>
    {
        #region IEqualityComparer<InterClusterEndPts> Members

        public bool Equals(InterClusterEndPts ICE1, InterClusterEndPts ICE2)
        {
            if (ICE1.Cid1 == ICE2.Cid1 && ICE1.Cid2 == ICE2.Cid2 && ICE1.Pid1 == ICE2.Pid1 && ICE1.Pid2 == ICE2.Pid2)
            {
                return true;
            }
            if (ICE1.Cid1 == ICE2.Cid2 && ICE1.Cid2 == ICE2.Cid1 && ICE1.Pid1 == ICE2.Pid2 && ICE1.Pid2 == ICE2.Pid1)
            {
                return true;
            }
            return false;
        }

        public int GetHashCode(InterClusterEndPts key)
        {
            return key.Cid1 ^ key.Cid2 ^ key.Pid1 ^ key.Pid2;
        }

        #endregion
    }
}
