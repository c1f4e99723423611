/*
 * Runs a step-by-step graph search for the PVE AI, one chosen node per call. The caller calls
 * InitSearch, then one Start variant, then repeats the matching Step method until isFinished is
 * true. Candidates wait in reachable and expanded nodes move to explored. Each queued node records
 * its predecessor in previous; when a chosen node passes the goal test, that chain is copied into
 * path from start to goal. Nodes are picked at random from reachable rather than by cost, so the
 * result is a path but not necessarily a short one. GetListNeighboor is separate: a breadth-first
 * flood of value-0 cells within a radius.
 */
using UnityEngine;
using System.Collections.Generic;

public class SearchPathPVE
{
	public GraphPVE graph;
	public List<Node> reachable;
	public List<Node> explored;
	public List<Node> path;
	/// <summary>
	/// Goal ids for Step; the list passed to Start is stored by reference, not copied.
	/// </summary>
	public List<int> listGoals;
	public bool isFinished;
	private Node nodeTemp2=new Node();
	public bool isAutoAvoidDanger;
	/// <summary>
	/// True when the search started on a danger cell (value -8 or -7); in this mode neighbours are
	/// queued whatever their value, and ChooseNode clears the flag once it picks a value-0 node.
	/// </summary>
	public bool isDoingDanger;
	/// <summary>
	/// Id of the goal that Step reached; left unchanged when no goal is found.
	/// </summary>
	public int indexGoal;
	private Node nodeTemp1;
	private int tempInt;
	/// <summary>
	/// Set only by InitSearch; AddAdjacentNormal, AddAdjacentImagine and IsHaveNeighElement read
	/// it, so InitSearch must run before any step that uses them.
	/// </summary>
	private MapControl mapController;
	/// <summary>
	/// Creates the three lists once; later searches reuse them, because InitSearch clears them
	/// rather than reallocating.
	/// </summary>
	public SearchPathPVE (GraphPVE graph)
	{
		this.graph=graph;
		reachable=new List<Node>();
		explored=new List<Node>();
		path=new List<Node>();
	}

	/// <summary>
	/// Resets per-search state. Call it before each Start variant, since those only append the
	/// start node to reachable and would otherwise mix in nodes left from the previous search.
	/// </summary>
	public void InitSearch(GraphPVE graph, MapControl mapController){
		isDoingDanger = false;
		this.graph=graph;
		isFinished=false;
		reachable.Clear();
		explored.Clear();
		path.Clear();
		this.mapController=mapController;
	}
	public void Start (Node start,List<int> goals,bool isAutoAvoidDanger)
	{
		// Danger mode is entered only when avoidance is on and the start cell is a danger cell.
		this.isAutoAvoidDanger=isAutoAvoidDanger;
		if(isAutoAvoidDanger)
		if(IsDanger(start.value)){
			isDoingDanger=true;
		}
		listGoals=goals;
		reachable.Add(start);
		for (int i = 0; i < graph.nodes.Length; i++) {
			graph.nodes[i].Clear();
		}

	}
	/// <summary>
	/// Advances the search by one node. Once path is non-empty, further calls only set isFinished
	/// again.
	/// </summary>
	public void Step(){
		if(path.Count>0){
			isFinished=true;
			return;
		}
		if(reachable.Count==0){
			isFinished=true;
			return;
		}
		// ChooseNode may also delete nonzero nodes from reachable and return null when none
		// remain.
		nodeTemp1 = ChooseNode();
		if (nodeTemp1 == null) {
			isFinished=true;
			return;
		}
		// if node is goal
		for (int i = 0; i < listGoals.Count; i++) {
			if (nodeTemp1.id == listGoals[i]) {
				indexGoal = listGoals[i];
				// Walks back to a node with no previous, inserting at the front so path runs start
				// to goal; e.g. goal C with C.previous=B and B.previous=A gives [A, B, C].
				while (nodeTemp1 != null) {
					path.Insert(0, nodeTemp1);
					nodeTemp1 = nodeTemp1.previous;
				}
				isFinished=true;
				return;
			}

		}
		// if not goal, add adjacent nodes
		if (nodeTemp1 == null) {
			isFinished=true;
			return;
		}
		// Moving the node into explored keeps AddAdjacentNormal from queuing it again.
		reachable.Remove(nodeTemp1);
		explored.Add(nodeTemp1);
		for (int i = 0; i < nodeTemp1.adjacent.Count; i++) {
			if(isAutoAvoidDanger && isDoingDanger){
				AddAdjacentNormal(nodeTemp1, nodeTemp1.adjacent[i]);
			}
			else
				AddAdjacentNormal (nodeTemp1, nodeTemp1.adjacent [i]);
		}


	}
	/// <summary>
	/// Linear scan with ==, so each neighbour check grows with the size of the list.
	/// </summary>
	public bool IsFindNode(Node node,List<Node> list){
		return GetNodeIndex(node,list)>=0;
	}
	public int GetNodeIndex(Node node,List<Node> list){
		for (int i = 0; i < list.Count; i++) {
			if(node==list[i]){
				return i;
			}
		}
		return -1;
	}

	// ---------------------START VOI EMPTY, NEIGHTTOER-------------------------------------------------//

	public void StartToEmpty (Node start,bool isAutoAvoidDanger)
	{
		// Seeds a search whose goal is any cell of value 0; unlike Start, the danger check runs
		// even when avoidance is off.
		this.isAutoAvoidDanger=isAutoAvoidDanger;
		if(IsDanger(start.value)){
			isDoingDanger=true;
		}
		reachable.Add(start)
		;
		for (int i = 0; i < graph.nodes.Length; i++) {
			graph.nodes[i].Clear();
		}
	
	}
	/// <summary>
	/// Stops at the first chosen node with value 0, which is the start node itself if its value is
	/// 0.
	/// </summary>
	public void StepToEmpty(){
		if(path.Count>0){
			isFinished=true;
			return;
		}
		if(reachable.Count==0){
			isFinished=true;
			return;
		}
		nodeTemp1 = ChooseNode();
		if (nodeTemp1 == null) {
			isFinished=true;
			return;
		}
		// if node is goal 
		if (nodeTemp1.value == 0) {
			while (nodeTemp1 != null) {
				path.Insert(0, nodeTemp1);
				nodeTemp1 = nodeTemp1.previous;
			}
			isFinished=true;
			return;			
		}
		// if not goal, add adjacent nodes
		if (nodeTemp1 == null) {
			isFinished=true;
			return;
		}
		reachable.Remove(nodeTemp1);
		explored.Add(nodeTemp1);
		for (int i = 0; i < nodeTemp1.adjacent.Count; i++) {
			AddAdjacentNormal (nodeTemp1, nodeTemp1.adjacent [i]);
		}
	}
	/// <summary>
	/// Breadth-first flood from graph.nodes[index], using reachable as a FIFO queue. Forcing
	/// isAutoAvoidDanger on limits it to value-0 cells within the IsZoneRanger radius of the start
	/// cell; the flag stays on afterwards. The start node is included whatever its value. The
	/// returned list is the explored field itself, so the next InitSearch or GetListNeighboor call
	/// clears it.
	/// </summary>
	public List<Node>		 GetListNeighboor(MapControl mapController,int index,int ranger){
		isAutoAvoidDanger=true;
		Node nodeTemp=new Node();
		reachable.Clear ();
		explored.Clear ();
		reachable.Add (graph.nodes[index]);

		// for each unexplored node in reachable
		while (reachable.Count > 0) {
			nodeTemp=reachable [0];
			reachable.RemoveAt (0);
			explored.Add(nodeTemp);
			for (int j = 0; j < nodeTemp.adjacent.Count; j++) {
				AddAdjacentNeighboor (nodeTemp, nodeTemp.adjacent [j],index,mapController,ranger);
			}
		}
		return explored;
	}
	public void AddAdjacentNeighboor (Node node, Node adjacent,int indexMine,MapControl mapController,int ranger)
	{
		// The radius is measured from the start cell (indexMine), not from node, so the flood
		// stays inside one circle.
		if (!IsZoneRanger (mapController, adjacent.id, indexMine, ranger)) {
			return;
		}

		if (IsFindNode (adjacent, explored) || IsFindNode (adjacent, reachable))
			return;
		if (isAutoAvoidDanger) {
			if(adjacent.value==0)
			{
			}
			else
				return;
		}
		adjacent.previous = node;
		reachable.Add (adjacent);
	}
	/// <summary>
	/// Accepts cells whose world positions are at most ranger*0.4*1.4 apart; e.g. ranger 3 gives
	/// 1.68.
	/// </summary>
	private bool IsZoneRanger(MapControl mapController,int index1,int index2,int ranger){
		float distance=Vector3.Distance (mapController.listPositionCell [index1], mapController.listPositionCell [index2]);
		if(distance>ranger*0.4f*1.4){
			return false;

		}
		return true;
	}

	// ---------------------END VOI EMPTY, NEIGHTTOER-------------------------------------------------//


	// ---------------------START TO ELEMENT-------------------------------------------------//

	public void StartToElemt(Node start,bool isAutoAvoidDanger)
	{
		this.isAutoAvoidDanger=isAutoAvoidDanger;
		if(IsDanger(start.value)){
			isDoingDanger=true;
		}
		reachable.Add(start)
		;
		for (int i = 0; i < graph.nodes.Length; i++) {
			graph.nodes[i].Clear();
		}

	}
	/// <summary>
	/// Goal test is IsHaveNeighElement: a cell beside an element and farther than the IsOutZone
	/// distance from indexCompetitor.
	/// </summary>
	public void StepToElement(int indexCompetitor,int distance){
				if(path.Count>0){
						isFinished=true;
						return;
				}
				if(reachable.Count==0){
							isFinished=true;
							return;
				}
				nodeTemp1 = ChooseNode();
				if (nodeTemp1 == null) {
					return;
				}
				// if node is goal 
				if (IsHaveNeighElement (nodeTemp1.id, indexCompetitor,distance)) {
					while (nodeTemp1 != null) {
						path.Insert (0, nodeTemp1);
						nodeTemp1 = nodeTemp1.previous;
					}
					isFinished=true;
					return;			
				}
				// if not goal, add adjacent nodes
				if (nodeTemp1 == null) {
					isFinished=true;
					return;
				}
				reachable.Remove(nodeTemp1);
				explored.Add(nodeTemp1);
				for (int i = 0; i < nodeTemp1.adjacent.Count; i++) {
						AddAdjacentNormal (nodeTemp1, nodeTemp1.adjacent [i]);
				}
	}
	/// <summary>
	/// Rejects a cell inside the competitor's zone before looking at any neighbour, then checks the
	/// four orthogonal neighbours in the order down, up, right, left and returns true on the first
	/// element.
	/// </summary>
	public bool IsHaveNeighElement(int index,int indexCompetitor,int ranger){
		tempInt =AiHelper.GetValueNeighboorDown(index,mapController.listNoteMap,mapController.columns,mapController.rows);
		if(!IsOutZone(index,indexCompetitor,ranger,mapController)){
			return false;
		}
		if (AiHelper.IsElement (tempInt)) {
			return true;
		} 
		tempInt =AiHelper.GetValueNeighboorUp(index,mapController.listNoteMap,mapController.columns,mapController.rows);
		if (AiHelper.IsElement (tempInt)) {
			return true;
		} 
		tempInt =AiHelper.GetValueNeighboorRight(index,mapController.listNoteMap,mapController.columns,mapController.rows);
		if (AiHelper.IsElement (tempInt)) {
			return true;
		} 
		tempInt = AiHelper.GetValueNeighboorLeft(index,mapController.listNoteMap,mapController.columns,mapController.rows);
		if (AiHelper.IsElement (tempInt)) {
			return true;
		}
		return false;
	}
	public bool IsOutZone(int index,int indexCompetitor,int ranger,MapControl mapControl){
		
		// True when the distance exceeds 0.4*ranger*1.414; e.g. ranger 2 needs more than 1.1312.
		if(Helper.GetDistance(mapControl.listPositionCell [index], mapControl.listPositionCell [indexCompetitor])>0.4f*ranger*1.414f){
			return true;
		}
		return false;
	}
	// ---------------------END TO ELEMENT-------------------------------------------------//

	// ---------------------START THROWGHT WALL-------------------------------------------------//
	public void StartThroughWall (Node start,bool isAutoAvoidDanger)
	{
		// Seeds a search that ignores danger mode and value filters; isDoingDanger keeps whatever
		// value it had.
		this.isAutoAvoidDanger=isAutoAvoidDanger;
		reachable.Add(start)
		;
		for (int i = 0; i < graph.nodes.Length; i++) {
			graph.nodes[i].Clear();
		}

	}
	/// <summary>
	/// Like StepToEmpty, but it picks purely at random and queues every unseen neighbour, so
	/// nonzero cells can lie on the path to the first value-0 cell.
	/// </summary>
	public void StepToEmptyThroughWall(){
		if(path.Count>0){
			isFinished=true;
			return;
		}
		if(reachable.Count==0){
			isFinished=true;
			return;
		}
		nodeTemp1 = ChooseNodeThroughWall();
		if (nodeTemp1 == null) {
			isFinished=true;
			return;
		}
		// if node is goal 
		if (nodeTemp1.value == 0) {
			while (nodeTemp1 != null) {
				path.Insert(0, nodeTemp1);
				nodeTemp1 = nodeTemp1.previous;
			}
			isFinished=true;
			return;			
		}
		// if not goal, add adjacent nodes
		if (nodeTemp1 == null) {
			isFinished=true;
			return;
		}
		reachable.Remove(nodeTemp1);
		explored.Add(nodeTemp1);
		for (int i = 0; i < nodeTemp1.adjacent.Count; i++) {
			AddAdjcentThroughWall (nodeTemp1, nodeTemp1.adjacent [i]);
		}
	}
	// ---------------------END THROWGHT WALL-------------------------------------------------//
	private bool IsDanger(int value){
		if(value==-8||value==-7){
			return true;
		}
		return false;
	}
	/// <summary>
	/// Without avoidance it makes a uniform random pick. With avoidance outside danger mode, it
	/// permanently removes nonzero nodes from reachable, then picks randomly, or sets isFinished
	/// and returns null if none remain. In danger mode it returns the first value-0 node and leaves
	/// danger mode, or else a random node.
	/// </summary>
	public Node ChooseNode(){
		if (isAutoAvoidDanger) {
			if (reachable.Count < 1) {
				isFinished = true;
				return null;
			}
			if (!isDoingDanger){
				for (int i = reachable.Count-1; i >=0 ; i--) {
					if(reachable [i].value != 0){
						reachable.RemoveAt (i);
					}
				}
				if (reachable.Count < 1) {
					isFinished = true;
					return null;
				}
				return reachable [Random.Range (0, reachable.Count)];
			}
			for (int i = 0; i < reachable.Count; i++) {
				if (reachable [i].value == 0) {
					isDoingDanger = false;
					return reachable [i];
				}
			}
			return reachable[Random.Range(0,reachable.Count)];
		}
		return reachable[Random.Range(0,reachable.Count)];
	}
	public Node ChooseNodeThroughWall(){
		if (reachable.Count < 1) {
			isFinished = true;
			return null;
		}
		return reachable [Random.Range (0, reachable.Count)];
	}
	/// <summary>
	/// Queues adjacent with node as its predecessor unless it is already queued or explored.
	/// </summary>
	public void AddAdjacentNormal(Node node, Node adjacent){
		if (IsFindNode (adjacent, explored) || IsFindNode (adjacent, reachable))
			return;
		// Skips every neighbour when the current node's timeExplosion is nonzero and below 1 (e.g.
		// 0.5 or -1); a value of 0, or of 1 and above, lets expansion continue.
		if (mapController.listNoteMap[node.id].timeExplosion<1 && mapController.listNoteMap[node.id].timeExplosion!=0) {
			return;
		}
			// Outside danger mode, avoidance admits only value-0 neighbours; in danger mode any
			// neighbour is queued so the search can leave the danger cells.
			if (isAutoAvoidDanger&&isDoingDanger==false) {
				if (adjacent.value != 0)
					return;
			}
			adjacent.previous = node;
			reachable.Add (adjacent);

								

	}
	public void AddAdjcentThroughWall(Node node,Node adjacent){
		if (IsFindNode (adjacent, explored) || IsFindNode (adjacent, reachable)){
			return;
		}
		adjacent.previous = node;
		reachable.Add (adjacent);
	}
	/// <summary>
	/// Has the same goal as StepToEmpty, but expands through AddAdjacentImagine, which filters on
	/// the neighbour's timeExplosion instead of the cell value.
	/// </summary>
	public void StepToEmptyAffterPlaceBomb(){
		if(path.Count>0){
			isFinished=true;
			return;
		}
		if(reachable.Count==0){
			isFinished=true;
			return;
		}
		nodeTemp1 = ChooseNode();
		if (nodeTemp1 == null) {
			isFinished=true;
			return;
		}
		// if node is goal 
		if (nodeTemp1.value == 0) {
			while (nodeTemp1 != null) {
				path.Insert(0, nodeTemp1);
				nodeTemp1 = nodeTemp1.previous;
			}
			isFinished=true;
			return;			
		}
		// if not goal, add adjacent nodes
		if (nodeTemp1 == null) {
			isFinished=true;
			return;
		}
		reachable.Remove(nodeTemp1);
		explored.Add(nodeTemp1);
		for (int i = 0; i < nodeTemp1.adjacent.Count; i++) {
			AddAdjacentImagine (nodeTemp1, nodeTemp1.adjacent [i]);
		}
	}
	public void AddAdjacentImagine(Node node, Node adjacent){
		if (IsFindNode (adjacent, explored) || IsFindNode (adjacent, reachable))
			return;
		// Tests the neighbour rather than the current node, with the wider bound 1.5: a neighbour
		// at 1.2 is skipped, while one at 0 or 2 is queued.
		if (mapController.listNoteMap[adjacent.id].timeExplosion<1.5f && mapController.listNoteMap[adjacent.id].timeExplosion!=0) {
							return;
		}
		adjacent.previous = node;
		reachable.Add (adjacent);



	}
}
