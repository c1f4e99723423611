/*
 * Runs searches over the nodes of a GraphPVE, mostly one expansion per call, so a caller can
 * spread a search across several calls. Each search type has a Start method that seeds reachable,
 * a Step method that expands the cheapest reachable node and tests it against its own goal, and an
 * AddAdjacent variant that decides which neighbours are admitted and at what cost. A caller resets
 * state with InitSearch, calls one Start method, then repeats its matching Step until isFinished.
 * The result is then read from path. reachable, explored, path and the scratch fields are shared
 * by every search, so only one search can run at a time. GetListNeighboor and GetPathItemMin run
 * to completion in a single call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SearchShortestPathPVE
{
    public GraphPVE graph;
    /// <summary>
    /// Open set: nodes already admitted but not yet expanded. Each carries its cost and its
    /// previous link.
    /// </summary>
    public List<Node> reachable;
    /// <summary>
    /// Closed set of expanded nodes. Membership here and in reachable is tested by node id, so a
    /// node is admitted at most once per search.
    /// </summary>
    public List<Node> explored;
    /// <summary>
    /// Filled start-first when a goal is reached. A non-empty path also makes every Step method
    /// report finished at once.
    /// </summary>
    public List<Node> path;
    public List<int> listGoals;
    public bool isFinished;
    public bool isFindTarget;
    public bool isAutoAvoidDanger;
    public bool isDoingDanger;
    /// <summary>
    /// Holds the id value of the goal that was reached, not its position in listGoals.
    /// </summary>
    public int indexGoal;
    /// <summary>
    /// Node picked by the current Step call. It is also the cursor when walking previous links back
    /// to the start.
    /// </summary>
    private Node nodeTemp1;
    private Node nodeTemp2 = new Node();
    private Node tempNode = new Node();
    /// <summary>
    /// Scratch value shared by ChooseNodeCostMin and GetPathItemMin. Each overwrites it before use.
    /// </summary>
    private int tempInt;
    private int tempIndexCostMin;
    private MapControl mapController;
    private SearchHelper searchHelper;
    private ParameterAISearch parameterAiSearch;
    /// <summary>
    /// Cost cap read by AddAdjacent and AddAdjacentGetItem. AddAdjacent treats -1 as no limit.
    /// </summary>
    private int rangerAdjacent;

    public SearchShortestPathPVE(GraphPVE graph)
    {
        this.graph = graph;
        this.reachable = new List<Node>();
        this.explored = new List<Node>();
        this.searchHelper = new SearchHelper();
        this.path = new List<Node>();
    }

    /// <summary>
    /// Must run before each new search. The Start methods add to reachable without clearing it, and
    /// leave isFinished and path untouched.
    /// </summary>
    public void InitSearch(GraphPVE graph, MapControl mapController)
    {
        this.graph = graph;
        this.mapController = mapController;
        this.isFinished = false;
        this.isFindTarget = false;
        this.reachable.Clear();
        this.explored.Clear();
        this.path.Clear();
    }

    /// <summary>
    /// Seeds a search toward any node whose id is in goals. Its Step method is StepGoAim or
    /// StepToAimSkipBomb. The goals list is stored by reference and read on every step.
    /// </summary>
    public void StartToAim(Node start, List<int> goals, ParameterAISearch inputParameterAi)
    {
        this.rangerAdjacent = inputParameterAi.rangerNormal;
        this.listGoals = goals;
        this.reachable.Add(start);
        start.cost = 0;
        for (int i = 0; i < this.graph.nodes.Length; i++)
        {
            this.graph.nodes[i].Clear();
        }
    }

    /// <summary>
    /// One expansion toward the nearest goal id. The goal test runs when a node is expanded, not
    /// when it is admitted. Every admitted edge adds 1, so the first goal taken from reachable has
    /// the fewest steps among admitted nodes.
    /// </summary>
    public void StepGoAim()
    {
        if (this.path.Count > 0)
        {
            this.isFinished = true;
        }
        else if (this.reachable.Count == 0)
        {
            this.isFinished = true;
        }
        else
        {
            // Returns null only when reachable is empty. That case is already handled above, so
            // this check is defensive.
            this.nodeTemp1 = this.ChooseNodeCostMin();
            if (this.nodeTemp1 == null)
            {
                this.isFinished = true;
                return;
            }
            for (int i = 0; i < this.listGoals.Count; i++)
            {
                if (this.nodeTemp1.id == this.listGoals[i])
                {
                    this.indexGoal = this.listGoals[i];
                    while (this.nodeTemp1 != null)
                    {
                        // Inserting at index 0 while following previous links yields start-to-goal
                        // order. The walk stops at the first node whose previous is null.
                        this.path.Insert(0, this.nodeTemp1);
                        this.nodeTemp1 = this.nodeTemp1.previous;
                    }
                    this.isFinished = true;
                    return;
                }
            }
            // The node moves to explored before its neighbours are added. Otherwise the
            // neighbours' duplicate check could admit a link back to it.
            this.reachable.Remove(this.nodeTemp1);
            this.explored.Add(this.nodeTemp1);
            for (int j = 0; j < this.nodeTemp1.adjacent.Count; j++)
            {
                this.AddAdjacent(this.nodeTemp1, this.nodeTemp1.adjacent[j]);
            }
        }
    }

    /// <summary>
    /// Same as StepGoAim, except that neighbours go through AddAdjacentSkipBomb. That search has no
    /// range cap and no safety test.
    /// </summary>
    public void StepToAimSkipBomb()
    {
        if (this.path.Count > 0)
        {
            this.isFinished = true;
        }
        else if (this.reachable.Count == 0)
        {
            this.isFinished = true;
        }
        else
        {
            this.nodeTemp1 = this.ChooseNodeCostMin();
            if (this.nodeTemp1 == null)
            {
                this.isFinished = true;
                return;
            }
            for (int i = 0; i < this.listGoals.Count; i++)
            {
                if (this.nodeTemp1.id == this.listGoals[i])
                {
                    this.indexGoal = this.listGoals[i];
                    while (this.nodeTemp1 != null)
                    {
                        this.path.Insert(0, this.nodeTemp1);
                        this.nodeTemp1 = this.nodeTemp1.previous;
                    }
                    this.isFinished = true;
                    return;
                }
            }
            this.reachable.Remove(this.nodeTemp1);
            this.explored.Add(this.nodeTemp1);
            for (int j = 0; j < this.nodeTemp1.adjacent.Count; j++)
            {
                this.AddAdjacentSkipBomb(this.nodeTemp1, this.nodeTemp1.adjacent[j]);
            }
        }
    }

    /// <summary>
    /// Admits any neighbour not seen yet, with cost one above its parent. There is no cap on range
    /// or danger.
    /// </summary>
    public void AddAdjacentSkipBomb(Node node, Node adjacent)
    {
        if (this.IsFindNode(adjacent, this.explored) || this.IsFindNode(adjacent, this.reachable))
        {
            return;
        }
        adjacent.previous = node;
        adjacent.cost = node.cost + 1;
        this.reachable.Add(adjacent);
    }

    public void StartToEmpty(Node start, ParameterAISearch inputParameterAi)
    {
        this.rangerAdjacent = inputParameterAi.rangerNormal;
        this.reachable.Add(start);
        for (int i = 0; i < this.graph.nodes.Length; i++)
        {
            this.graph.nodes[i].Clear();
        }
    }

    /// <summary>
    /// Searches for the nearest node whose value is 0, or which the helper reports as an invisible
    /// empty cell. Neighbours must pass the escape-danger check at their arrival cost.
    /// </summary>
    public void StepToEmpty()
    {
        if (this.path.Count > 0)
        {
            this.isFinished = true;
        }
        else if (this.reachable.Count == 0)
        {
            this.isFinished = true;
        }
        else
        {
            this.nodeTemp1 = this.ChooseNodeCostMin();
            if (this.nodeTemp1 == null)
            {
                this.isFinished = true;
                return;
            }
            // The goal test applies to the start node too. If the start already qualifies, path
            // becomes just the start node on the first step.
            if (this.nodeTemp1.value == 0 || this.searchHelper.IsNodeInvisibleEmpty(this.nodeTemp1, this.mapController))
            {
                while (this.nodeTemp1 != null)
                {
                    this.path.Insert(0, this.nodeTemp1);
                    this.nodeTemp1 = this.nodeTemp1.previous;
                }
                this.isFinished = true;
                return;
            }
            this.reachable.Remove(this.nodeTemp1);
            this.explored.Add(this.nodeTemp1);
            for (int i = 0; i < this.nodeTemp1.adjacent.Count; i++)
            {
                this.AddAdjacentToEmpty(this.nodeTemp1, this.nodeTemp1.adjacent[i]);
            }
        }
    }

    /// <summary>
    /// Like StepToEmpty, but an empty node only ends the search if it has more than two adjacent
    /// nodes. Otherwise it is expanded like any other.
    /// </summary>
    public void StepToEmptyInterset()
    {
        if (this.path.Count > 0)
        {
            this.isFinished = true;
        }
        else if (this.reachable.Count == 0)
        {
            this.isFinished = true;
        }
        else
        {
            this.nodeTemp1 = this.ChooseNodeCostMin();
            if (this.nodeTemp1 == null)
            {
                this.isFinished = true;
                return;
            }
            if (this.nodeTemp1.value == 0 || this.searchHelper.IsNodeInvisibleEmpty(this.nodeTemp1, this.mapController))
            {
                // With two neighbours or fewer, control falls through to expansion. The empty node
                // is not accepted, but the search continues past it.
                if (this.nodeTemp1.adjacent.Count > 2)
                {
                    while (this.nodeTemp1 != null)
                    {
                        this.path.Insert(0, this.nodeTemp1);
                        this.nodeTemp1 = this.nodeTemp1.previous;
                    }
                    this.isFinished = true;
                    return;
                }
            }
            this.reachable.Remove(this.nodeTemp1);
            this.explored.Add(this.nodeTemp1);
            for (int i = 0; i < this.nodeTemp1.adjacent.Count; i++)
            {
                this.AddAdjacentToEmpty(this.nodeTemp1, this.nodeTemp1.adjacent[i]);
            }
        }
    }

    /// <summary>
    /// Rejects duplicates by id first. It then asks whether the neighbour is safe at the time it
    /// would be reached, node.cost + 1 steps. This search applies no range cap.
    /// </summary>
    public void AddAdjacentToEmpty(Node node, Node adjacent)
    {
        if (this.IsFindNode(adjacent, this.explored) || this.IsFindNode(adjacent, this.reachable))
        {
            return;
        }
        if (!this.searchHelper.IsNodeSafeEscapseDanger(adjacent, node.cost + 1, this.mapController))
        {
            return;
        }
        adjacent.previous = node;
        adjacent.cost = node.cost + 1;
        this.reachable.Add(adjacent);
    }

    /// <summary>
    /// Unlike the other Start methods, the cost cap comes from inputRanger, not from the parameter
    /// object.
    /// </summary>
    public void StartToElemt(Node start, ParameterAISearch inputParameterAi, int inputRanger)
    {
        this.rangerAdjacent = inputRanger;
        this.reachable.Add(start);
        for (int i = 0; i < this.graph.nodes.Length; i++)
        {
            this.graph.nodes[i].Clear();
        }
    }

    /// <summary>
    /// Finds the nearest node whose value is 0 or -7 and whose neighbourhood the helper reports as
    /// holding an element. It uses if/else instead of early returns, with the same effect.
    /// </summary>
    public void StepToElement()
    {
        if (this.path.Count > 0)
        {
            this.isFinished = true;
        }
        else if (this.reachable.Count == 0)
        {
            this.isFinished = true;
        }
        else
        {
            this.nodeTemp1 = this.ChooseNodeCostMin();
            if (this.nodeTemp1 == null)
            {
                this.isFinished = true;
            }
            else
            {
                // Both parts must hold. A qualifying value alone does not stop the search, and
                // such a node is expanded normally.
                if ((this.nodeTemp1.value == 0 || this.nodeTemp1.value == -7) && this.searchHelper.IsHaveNeighElement(this.nodeTemp1.id, this.mapController))
                {
                    while (this.nodeTemp1 != null)
                    {
                        this.path.Insert(0, this.nodeTemp1);
                        this.nodeTemp1 = this.nodeTemp1.previous;
                    }
                    this.isFinished = true;
                }
                else
                {
                    this.reachable.Remove(this.nodeTemp1);
                    this.explored.Add(this.nodeTemp1);
                    for (int i = 0; i < this.nodeTemp1.adjacent.Count; i++)
                    {
                        this.AddAdjacent(this.nodeTemp1, this.nodeTemp1.adjacent[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Breadth-first: RemoveAt(0) treats reachable as a queue. The result is the explored list
    /// itself, so the next search that clears explored also empties it. Only the start node's cost
    /// is reset here.
    /// </summary>
    public List<Node> GetListNeighboor(MapControl mapController, int index, int ranger)
    {
        this.reachable.Clear();
        this.explored.Clear();
        this.reachable.Add(this.graph.nodes[index]);
        this.graph.nodes[index].cost = 0;
        // Each admitted neighbour is appended and the front is taken next, so nodes are visited in
        // order of hop count from index.
        while (this.reachable.Count > 0)
        {
            this.tempNode = this.reachable[0];
            this.reachable.RemoveAt(0);
            this.explored.Add(this.tempNode);
            for (int i = 0; i < this.tempNode.adjacent.Count; i++)
            {
                this.AddAdjacentNeighboor(this.tempNode, this.tempNode.adjacent[i], index, mapController, ranger);
            }
        }
        return this.explored;
    }

    /// <summary>
    /// Seeds a bounded search for the nearest wanted item. It sets the start's cost and previous
    /// directly and does not clear the graph's nodes. InitSearch is still needed to reset
    /// isFinished, isFindTarget and the lists.
    /// </summary>
    public void StartPathItemMin(MapControl InputMapController, int index, int inputRanger, ParameterAISearch inputPara)
    {
        this.reachable.Add(this.graph.nodes[index]);
        this.graph.nodes[index].cost = 0;
        this.graph.nodes[index].previous = null;
        this.mapController = InputMapController;
        this.rangerAdjacent = inputRanger;
        this.parameterAiSearch = inputPara;
    }

    /// <summary>
    /// Runs the whole item search in one call, one breadth layer per pass of the while loop. It
    /// returns the start-first path, or null when no item was found or the item lies on the start
    /// node.
    /// </summary>
    public List<Node> GetPathItemMin()
    {
        while (!this.isFinished)
        {
            // The count is snapshotted below. When reachable is empty the for loop runs zero times
            // and the while ends on this flag.
            if (this.reachable == null || this.reachable.Count <= 0)
            {
                this.isFinished = true;
            }
            // Only the nodes present at the start of the pass are dequeued. Neighbours added
            // during the pass wait for the next layer.
            this.tempInt = this.reachable.Count;
            for (int i = 0; i < this.tempInt; i++)
            {
                this.tempNode = this.reachable[0];
                this.reachable.RemoveAt(0);
                this.explored.Add(this.tempNode);
                if (this.mapController.listItemAppearMapPVE[this.tempNode.id] != null && this.IsItemGood(this.mapController.listItemAppearMapPVE[this.tempNode.id]))
                {
                    this.isFinished = true;
                    this.isFindTarget = true;
                    // The break leaves only the for loop. The while then stops because isFinished
                    // is set, and any nodes left in the layer stay in reachable.
                    break;
                }
                for (int j = 0; j < this.tempNode.adjacent.Count; j++)
                {
                    this.AddAdjacentGetItem(this.tempNode, this.tempNode.adjacent[j]);
                }
            }
        }
        // Always true after the loop. If no item was found, tempNode is the last node dequeued, so
        // a path is built but discarded by the check below.
        if (this.isFinished)
        {
            while (this.tempNode != null)
            {
                this.path.Insert(0, this.tempNode);
                this.tempNode = this.tempNode.previous;
            }
        }
        // Requiring more than one node rejects an item on the start cell. For example, a start
        // holding an item gives path [start], and the method returns null.
        if (this.path.Count > 1 && this.isFindTarget)
        {
            return this.path;
        }
        return null;
    }

    /// <summary>
    /// FREEZE and MAGIC items are not targets. Every other item type is.
    /// </summary>
    private bool IsItemGood(ControlItem item)
    {
        if (item.typeItem == TypeItemIngame.FREEZE || item.typeItem == TypeItemIngame.MAGIC)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The cap applies to the neighbour's cost. With rangerAdjacent 3, a node at cost 2 may add a
    /// neighbour at cost 3, but a node at cost 3 adds nothing. There is no -1 exception here.
    /// </summary>
    public void AddAdjacentGetItem(Node node, Node adjacent)
    {
        if (node.cost + 1 > this.rangerAdjacent)
        {
            return;
        }
        if (this.IsFindNode(adjacent, this.explored) || this.IsFindNode(adjacent, this.reachable))
        {
            return;
        }
        // Safety is judged at the arrival cost, with the mission time window from the parameters
        // passed to StartPathItemMin.
        if (!this.searchHelper.IsNodeSafeWithTime(adjacent, node.cost + 1, this.parameterAiSearch.timeSafeMission, this.mapController))
        {
            return;
        }
        adjacent.previous = node;
        adjacent.cost = node.cost + 1;
        this.reachable.Add(adjacent);
    }

    /// <summary>
    /// Used by GetListNeighboor. A neighbour must lie within a distance of index, not yet be seen,
    /// and be safe at its arrival cost.
    /// </summary>
    public void AddAdjacentNeighboor(Node node, Node adjacent, int indexMine, MapControl mapController, int ranger)
    {
        if (!this.IsZoneRanger(mapController, adjacent.id, indexMine, ranger))
        {
            return;
        }
        if (this.IsFindNode(adjacent, this.explored) || this.IsFindNode(adjacent, this.reachable))
        {
            return;
        }
        if (!this.searchHelper.IsNodeSafe(adjacent, node.cost + 1, mapController))
        {
            return;
        }
        adjacent.previous = node;
        adjacent.cost = node.cost + 1;
        this.reachable.Add(adjacent);
    }

    /// <summary>
    /// Compares world positions of the two cells, not hop counts, so the zone is round rather than
    /// a step radius.
    /// </summary>
    private bool IsZoneRanger(MapControl mapController, int index1, int index2, int ranger)
    {
        float num = Vector3.Distance(mapController.listPositionCell[index1], mapController.listPositionCell[index2]);
        // The limit is ranger × 0.56, evaluated in double because 1.4 is a double. For example,
        // ranger 5 allows a distance up to 2.8.
        if (num > ranger * 0.4f * 1.4)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Seeds the search used by StepGetNeighbor. The cap comes from inputParameterAi.rangerNormal.
    /// </summary>
    public void StartNeighbor(Node start, int ranger, ParameterAISearch inputParameterAi)
    {
        this.rangerAdjacent = inputParameterAi.rangerNormal;
        this.reachable.Add(start);
        start.cost = 0;
        for (int i = 0; i < this.graph.nodes.Length; i++)
        {
            this.graph.nodes[i].Clear();
        }
    }

    /// <summary>
    /// Finds the nearest node that is safe for a fixed 2.5 time window at its own cost and has an
    /// element next to it. Neighbours are admitted through AddAdjacent.
    /// </summary>
    public void StepGetNeighbor(MapControl mapController, int index)
    {
        if (this.path.Count > 0)
        {
            this.isFinished = true;
        }
        else if (this.reachable.Count == 0)
        {
            this.isFinished = true;
        }
        else
        {
            this.nodeTemp1 = this.ChooseNodeCostMin();
            if (this.nodeTemp1 == null)
            {
                this.isFinished = true;
                return;
            }
            // Safety is checked here at the node's own cost, while AddAdjacent checked it with
            // Config.TIME_DANGER_EVENT. A node admitted by AddAdjacent can still fail this test
            // and be expanded instead.
            if (this.searchHelper.IsNodeSafeWithTime(this.nodeTemp1, this.nodeTemp1.cost, 2.5f, mapController) && this.searchHelper.IsHaveNeighElement(this.nodeTemp1.id, mapController))
            {
                while (this.nodeTemp1 != null)
                {
                    this.path.Insert(0, this.nodeTemp1);
                    this.nodeTemp1 = this.nodeTemp1.previous;
                }
                this.isFinished = true;
                return;
            }
            this.reachable.Remove(this.nodeTemp1);
            this.explored.Add(this.nodeTemp1);
            for (int i = 0; i < this.nodeTemp1.adjacent.Count; i++)
            {
                this.AddAdjacent(this.nodeTemp1, this.nodeTemp1.adjacent[i]);
            }
        }
    }

    /// <summary>
    /// Seeds StepToEmptyThroughWall. It differs from StartToEmpty only in the Step method that
    /// follows.
    /// </summary>
    public void StartThroughWall(Node start, ParameterAISearch inputParameterAI)
    {
        this.rangerAdjacent = inputParameterAI.rangerNormal;
        this.reachable.Add(start);
        for (int i = 0; i < this.graph.nodes.Length; i++)
        {
            this.graph.nodes[i].Clear();
        }
    }

    /// <summary>
    /// Same goal as StepToEmpty, but neighbours go through AddAdjacent. That means the range cap
    /// and the Config.TIME_DANGER_EVENT safety window apply instead of the escape-danger check.
    /// </summary>
    public void StepToEmptyThroughWall()
    {
        if (this.path.Count > 0)
        {
            this.isFinished = true;
        }
        else if (this.reachable.Count == 0)
        {
            this.isFinished = true;
        }
        else
        {
            this.nodeTemp1 = this.ChooseNodeCostMin();
            if (this.nodeTemp1 == null)
            {
                this.isFinished = true;
                return;
            }
            if (this.nodeTemp1.value == 0 || this.searchHelper.IsNodeInvisibleEmpty(this.nodeTemp1, this.mapController))
            {
                while (this.nodeTemp1 != null)
                {
                    this.path.Insert(0, this.nodeTemp1);
                    this.nodeTemp1 = this.nodeTemp1.previous;
                }
                this.isFinished = true;
                return;
            }
            this.reachable.Remove(this.nodeTemp1);
            this.explored.Add(this.nodeTemp1);
            for (int i = 0; i < this.nodeTemp1.adjacent.Count; i++)
            {
                this.AddAdjacent(this.nodeTemp1, this.nodeTemp1.adjacent[i]);
            }
        }
    }

    /// <summary>
    /// General neighbour admission used by the aim, element, neighbour and through-wall searches.
    /// </summary>
    public void AddAdjacent(Node node, Node adjacent)
    {
        // The cap compares the parent's cost, not the child's. With rangerAdjacent 3, a node at
        // cost 3 still adds neighbours at cost 4, and only a node at cost 4 is stopped.
        if (this.rangerAdjacent != -1 && node.cost > this.rangerAdjacent)
        {
            return;
        }
        if (this.IsFindNode(adjacent, this.explored) || this.IsFindNode(adjacent, this.reachable))
        {
            return;
        }
        // Safety is checked at the arrival cost node.cost + 1, within the global danger time
        // window.
        if (!this.searchHelper.IsNodeSafeWithTime(adjacent, node.cost + 1, Config.TIME_DANGER_EVENT, this.mapController))
        {
            return;
        }
        adjacent.previous = node;
        adjacent.cost = node.cost + 1;
        this.reachable.Add(adjacent);
    }

    /// <summary>
    /// Same admission rule as AddAdjacentToEmpty. Duplicates are rejected by id, then the
    /// escape-danger check runs at the arrival cost, with no range cap.
    /// </summary>
    public void AddAdjacentEscapseDanger(Node node, Node adjacent)
    {
        if (this.IsFindNode(adjacent, this.explored) || this.IsFindNode(adjacent, this.reachable))
        {
            return;
        }
        if (!this.searchHelper.IsNodeSafeEscapseDanger(adjacent, node.cost + 1, this.mapController))
        {
            return;
        }
        adjacent.previous = node;
        adjacent.cost = node.cost + 1;
        this.reachable.Add(adjacent);
    }

    /// <summary>
    /// Linear scan for the lowest cost in reachable.
    /// </summary>
    public Node ChooseNodeCostMin()
    {
        if (this.reachable.Count == 0)
        {
            return null;
        }
        this.tempIndexCostMin = 0;
        this.tempInt = this.reachable[0].cost;
        for (int i = 0; i < this.reachable.Count; i++)
        {
            // The >= means ties go to the last match. For example, costs [2, 1, 1] pick index 2.
            if (this.tempInt >= this.reachable[i].cost)
            {
                this.tempInt = this.reachable[i].cost;
                this.tempIndexCostMin = i;
            }
        }
        return this.reachable[this.tempIndexCostMin];
    }

    /// <summary>
    /// Lowest-cost scan that only lets a node win if its cell has no explosion time, or one between
    /// 0 and time. If no entry passes the timing test, index 0 is returned anyway.
    /// </summary>
    public Node ChooseNodeCostMinWithTime(float time)
    {
        if (this.reachable.Count == 0)
        {
            return null;
        }
        this.tempIndexCostMin = 0;
        this.tempInt = this.reachable[0].cost;
        for (int i = 0; i < this.reachable.Count; i++)
        {
            // The starting bar is reachable[0].cost, so a timing-qualified node must also cost no
            // more than the first entry. For example, with costs [1, 3] where only the second
            // qualifies, index 0 is still returned.
            if (this.tempInt >= this.reachable[i].cost && ((this.mapController.listNoteMap[this.reachable[i].id].timeExplosion > 0f && this.mapController.listNoteMap[this.reachable[i].id].timeExplosion < time) || this.mapController.listNoteMap[this.reachable[i].id].timeExplosion <= 0f))
            {
                this.tempInt = this.reachable[i].cost;
                this.tempIndexCostMin = i;
            }
        }
        return this.reachable[this.tempIndexCostMin];
    }

    public bool IsFindNode(Node node, List<Node> list)
    {
        return this.GetNodeIndex(node, list) >= 0;
    }

    /// <summary>
    /// Matches by id, not by reference, in a linear scan. Each admission check therefore costs time
    /// proportional to the list length.
    /// </summary>
    public int GetNodeIndex(Node node, List<Node> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (node.id == list[i].id)
            {
                return i;
            }
        }
        return -1;
    }
}
