/*
 * Keeps pending search entries keyed by NodeID, one per node, and finds the cheapest by scanning
 * them all.
 */
using System.Collections.Generic;

namespace Graph_Parsing {
	class PriorityQ{
		public Dictionary<NodeID, QEntry> Q;
		
		/// <summary>
		/// Returns the first lowest TotalCost in enumeration order; an empty Q yields NodeID(0, 0).
		/// </summary>
		public NodeID MinCostNode(){
			int flag = 0;
			double min = 0;
			NodeID minID = new NodeID();
			foreach(KeyValuePair<NodeID, QEntry> kvp in Q){
				if(flag == 0){
					min = kvp.Value.TotalCost;
					minID = kvp.Value.ID;
					flag = 1;
					continue;
				}
				else{
					if(min > kvp.Value.TotalCost){
						min = kvp.Value.TotalCost;
						minID = kvp.Value.ID;
					}
				}
			}
			return minID;
		}

		public PriorityQ(){
			Q = new Dictionary<NodeID, QEntry>();
		}

		/// <summary>
		/// True means the queue is now empty.
		/// </summary>
		public bool Delete(NodeID ID){
			Q.Remove(ID);
			if(Q.Count == 0)
				return true;
			return false;
		}

		public void Add(QEntry entry){
			Q.Add(entry.ID, entry);
		}
		
	}
}
