/*
 * Runs the same kind of step-by-step random search, but the caller supplies the path list through
 * InitSearch, so the result is written straight into that list. Step, StepToEmpty and
 * StepToElement all expand through AddAdjacent, which filters only on cell value and has no
 * explosion-timer check. mapController is set only by StartToElemt and read only by
 * StepToElement's goal test. The call order is InitSearch, one Start variant, then the matching
 * Step method until isFinished is true.
 */
using UnityEngine;
using System.Collections.Generic;
public class SearchPathPVE2
{
	public GraphPVE graph;
	public List<Node> reachable;
	public List<Node> explored;
	public List<Node> path;
	public List<int> listGoals;
	public bool isFinished;
	private Node nodeTemp2=new Node();
	public bool isAutoAvoidDanger;
	/// <summary>
	/// Not reset by InitSearch, so a true value from an earlier search remains until ChooseNode
	/// picks a value-0 node.
	/// </summary>
	public bool isDoingDanger;
	public int indexGoal;
	private Node nodeTemp1;
	private int tempInt;
	private MapControl mapController;
	/// <summary>
	/// path is not created here; InitSearch must supply it before any Step method reads path.Count.
	/// </summary>
	public SearchPathPVE2 (GraphPVE graph)
	{
		this.graph=graph;
		reachable=new List<Node>();
		explored=new List<Node>();
	}

	/// <summary>
	/// Stores the caller's list and clears it, so its earlier contents are lost and the search
	/// result appears in that same list.
	/// </summary>
	public void InitSearch(GraphPVE graph, List<Node> path){
		this.path = path;
		this.graph=graph;
		isFinished=false;
		reachable.Clear();
		explored.Clear();
		path.Clear();
	}
	/// <summary>
	/// Danger mode is entered only with avoidance on and a start value of -8 or -7.
	/// </summary>
	public void Start (Node start,List<int> goals,bool isAutoAvoidDanger)
	{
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
	/// One node per call; on a goal id it records indexGoal and fills path start-first by following
	/// previous links.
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
		nodeTemp1 = ChooseNode();
		if (nodeTemp1 == null) {
			isFinished=true;
			return;
		}
		// if node is goal
		for (int i = 0; i < listGoals.Count; i++) {
			if (nodeTemp1.id == listGoals[i]) {
				indexGoal = listGoals[i];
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
		reachable.Remove(nodeTemp1);
		explored.Add(nodeTemp1);
		for (int i = 0; i < nodeTemp1.adjacent.Count; i++) {
			AddAdjacent (nodeTemp1, nodeTemp1.adjacent [i]);
		}


	}
	/// <summary>
	/// Queues unseen neighbours with node as predecessor; with avoidance on outside danger mode,
	/// only value-0 neighbours pass.
	/// </summary>
	public void AddAdjacent (Node node, Node adjacent)
	{
		if (IsFindNode (adjacent, explored) || IsFindNode (adjacent, reachable))
			return;
		if (isAutoAvoidDanger&&isDoingDanger==false) {
			if (adjacent.value != 0)
				return;
		}
		adjacent.previous = node;
		reachable.Add (adjacent);
	}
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
	/// <summary>
	/// With avoidance outside danger mode, it deletes every nonzero node from reachable before a
	/// random pick; in danger mode it takes the first value-0 node and ends danger mode.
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
	private bool IsDanger(int value){
		if(value==-8||value==-7){
			return true;
		}
		return false;
	}
	// ---------------------START VOI EMPTY, NEIGHTTOER-------------------------------------------------//

	public void StartToEmpty (Node start,bool isAutoAvoidDanger)
	{
		// Danger mode is checked here whatever isAutoAvoidDanger is.
		this.isAutoAvoidDanger=isAutoAvoidDanger;
		if(IsDanger(start.value)){
			isDoingDanger=true;
		}
		reachable.Add(start)
			;
		for (int i = 0; i < graph.nodes.Length; i++) {
			graph.nodes[i].Clear();
		}
		Debug.Log ("");
	}
	/// <summary>
	/// The goal is the first chosen node with value 0, including the start node.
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
			AddAdjacent (nodeTemp1, nodeTemp1.adjacent [i]);
		}
	}
	/// <summary>
	/// Breadth-first flood using reachable as a FIFO queue, keeping nodes within the IsZoneRanger
	/// radius of graph.nodes[index]. It neither forces avoidance nor filters by value. It returns
	/// the explored field itself, which later searches clear.
	/// </summary>
	public List<Node> GetListNeighboor(MapControl mapController,int index,int ranger){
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
		// The radius is measured from indexMine; e.g. ranger 2 allows 2*0.4*1.4 = 1.12.
		if (!IsZoneRanger (mapController, adjacent.id, indexMine, ranger)) {

			return;
		}

		if (IsFindNode (adjacent, explored) || IsFindNode (adjacent, reachable))
			return;
		adjacent.previous = node;
		reachable.Add (adjacent);
	}
	private bool IsZoneRanger(MapControl mapController,int index1,int index2,int ranger){
		float distance=Vector3.Distance (mapController.listPositionCell [index1], mapController.listPositionCell [index2]);
		if(distance>ranger*0.4f*1.4){
			return false;

		}
		return true;
	}

	// ---------------------END VOI EMPTY, NEIGHTTOER-------------------------------------------------//

	// ---------------------START TO ELEMENT-------------------------------------------------//

	public void StartToElemt(Node start,bool isAutoAvoidDanger,MapControl mapController)
	{
		// Must be set before StepToElement, since its goal test reads the map grid through this
		// field.
		this.mapController=mapController;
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
	/// The goal is the first chosen node with an element in one of its four orthogonal neighbours;
	/// no distance condition applies.
	/// </summary>
	public void StepToElement(){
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
		if (IsHaveNeighElement(nodeTemp1.id,mapController)) {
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
			AddAdjacent (nodeTemp1, nodeTemp1.adjacent [i]);
		}
	}
	/// <summary>
	/// Checks down, up, right and left through AiHelper, returning on the first element found.
	/// </summary>
	public bool IsHaveNeighElement(int index,MapControl mapController){
		tempInt =AiHelper.GetValueNeighboorDown(index,mapController.listNoteMap,mapController.columns,mapController.rows);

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
}
