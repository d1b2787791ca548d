/*
 * Defines the node key and the search-queue record used by the graph search. NodeID pairs a
 * cluster number with a point number and serializes both under fixed names. QEntry stores a node,
 * the node it was reached from and its costs, with TotalCost set either as path cost plus
 * straight-line estimate or as one supplied distance.
 */
using System;
using System.Runtime.Serialization;

namespace Graph_Parsing{
	[Serializable]
	public struct NodeID: ISerializable {
		public int ClusterID;
		public int PointID;

		public NodeID(int CID, int PID){
			ClusterID = CID;
			PointID = PID;
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("ClusterID", ClusterID);
			info.AddValue("PointID", PointID);
		}

		/// <summary>
		/// Rebuilds the value from the same two keys GetObjectData writes, so renaming a key means
		/// renaming it in both places.
		/// </summary>
		public NodeID(SerializationInfo info, StreamingContext context) {
			ClusterID = (int)info.GetValue("ClusterID", typeof(int));
			PointID = (int)info.GetValue("PointID", typeof(int));
		}
	};

	//Structure to store one all nodes (other than start nodes) that have been traversed. Also stored the node from which this node needs to be reached as it is FIFO
	public struct QEntry {
		public NodeID _ID;
		public NodeID ID {
			get { return _ID; }
	      	set { _ID = value; }
		}
		public NodeID _ParentID;
		public NodeID ParentID {
			get { return _ParentID; }
	      	set { _ParentID = value; }
		}
		public bool _inQ;
		public bool inQ {
			get { return _inQ; }
	      	set { _inQ = value; }
		}
		public double _TotalCost;
		public double TotalCost {
			get { return _TotalCost; }
	      	set { _TotalCost = value; }
		}
		public double _PathCost;
		public double PathCost {
			get { return _PathCost; }
	      	set { _PathCost = value; }
		}
		public double _EuclidCost;
		public double EuclidCost {
			get { return _EuclidCost; }
	      	set { _EuclidCost = value; }
		}
		
		/// <summary>
		/// TotalCost is fixed here as PathCost plus EuclidCost, e.g. 3.0 and 1.5 give 4.5; setting
		/// either part later through its property leaves TotalCost unchanged.
		/// </summary>
		public QEntry(int CID, int PID, int ParentCID, int ParentPID, double PathCost, double EuclidCost) {
			_ID = new NodeID(CID, PID);
			_ParentID = new NodeID(ParentCID, ParentPID);
			_PathCost = PathCost;
			_EuclidCost = EuclidCost;
			_TotalCost = _PathCost + _EuclidCost;
			_inQ = true;
		}

		public QEntry(NodeID node, NodeID parent, double dist){
			_ID = node;
			_ParentID = parent;
			_TotalCost = dist;
			_PathCost = 0;
			_EuclidCost = 0;
			_inQ = true;
		}
	}
}
