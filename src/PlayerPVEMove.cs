using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The PVE bot's mover: at each cell centre it decides with the PVE searches (on the danger map
/// MapControl.UpdateTiming keeps) where to go: out of a blast's reach first, else it bombs a rival
/// in reach or an element next to it when it can hide afterwards, else it walks to the nearest
/// element, else towards the rival. Its level comes from PlayerPrefs[Config.levelAI].
/// </summary>
public class PlayerPVEMove : MoveController
{
	private ParameterAISearch parameterAi;
	private GraphPVE graph;
	private SearchShortestPathPVE search;
	private SearchHelper searchHelper = new SearchHelper();
	private List<int> listPath = new List<int>();
	private List<int> listGoals = new List<int>();
	private float timeAction;
	private Queue<int> queueCell = new Queue<int>();
	private Dictionary<int, int> dicStep = new Dictionary<int, int>();

	public override void Init(PlayerBehavior playerController)
	{
		base.Init(playerController);
		parameterAi = new ParameterAISearch();
		parameterAi.SetInfoAi(PlayerPrefs.GetInt(Config.levelAI));
		graph = new GraphPVE(mapController.listNoteMap, mapController.rows, mapController.columns);
		search = new SearchShortestPathPVE(graph);
	}

	public override void UpdateMove()
	{
		PlayerState state = playerController.playerState;
		if (state.isDie || state.isStunByItemMap || state.isWater || state.isIce || !MainManage.instance.isStart)
		{
			return;
		}
		if (listPath.Count > 0)
		{
			WalkPath();
			return;
		}
		timeAction += Time.fixedDeltaTime;
		if (timeAction < parameterAi.TIME_UPDATE_ACTION)
		{
			return;
		}
		timeAction = 0;
		Decide();
	}

	/// <summary>
	/// Walks to the centre of the next cell of the path; a cell that became blocked ends it.
	/// </summary>
	private void WalkPath()
	{
		int cell = listPath[0];
		if (!Helper.isAbleMove(mapController.listNoteMap[cell].value) && cell != playerController.indexCellPlayer)
		{
			listPath.Clear();
			playerController.playerState.isMove = false;
			playerController.aniController.Idle();
			return;
		}
		Vector3 target = mapController.listPositionCell[cell];
		Vector3 delta = target - transform.position;
		delta.y = 0;
		float speed = characterInfo.speedForSkill > 0 ? characterInfo.speedForSkill : characterInfo.speed;
		if (delta.magnitude <= speed * Time.fixedDeltaTime)
		{
			Vector3 pos = transform.position;
			pos.x = target.x;
			pos.z = target.z;
			transform.position = pos;
			listPath.RemoveAt(0);
			if (listPath.Count == 0)
			{
				playerController.playerState.isMove = false;
				playerController.aniController.Idle();
			}
			return;
		}
		directionRocket = Mathf.Abs(delta.x) > Mathf.Abs(delta.z) ? (delta.x > 0 ? Vector3.right : Vector3.left) : (delta.z > 0 ? Vector3.forward : Vector3.back);
		playerController.playerState.isMove = true;
		playerController.aniController.Move();
		MoveDirection(delta.normalized);
	}

	private void Decide()
	{
		int cell = playerController.indexCellPlayer;
		graph.UpdateGrap(mapController.listNoteMap);
		if (mapController.listNoteMap[cell].timeExplosion > 0 || mapController.listNoteMap[cell].value == -7 || mapController.listNoteMap[cell].value == -8)
		{
			search.InitSearch(graph, mapController);
			search.StartToEmpty(graph.nodes[cell], parameterAi);
			while (!search.isFinished)
			{
				search.StepToEmpty();
			}
			TakePath();
			return;
		}
		if (IsAbleBomb(cell) && (IsRivalInReach(cell) || searchHelper.IsHaveNeighElement(cell, mapController)))
		{
			playerController.PlaceBomb();
			return;
		}
		search.InitSearch(graph, mapController);
		search.StartToElemt(graph.nodes[cell], parameterAi, parameterAi.rangerMissionDestroyElement * 3);
		while (!search.isFinished)
		{
			search.StepToElement();
		}
		if (search.path.Count > 1)
		{
			TakePath();
			return;
		}
		PlayerBehavior rival = GetRival();
		if (rival == null)
		{
			return;
		}
		listGoals.Clear();
		listGoals.Add(rival.indexCellPlayer);
		search.InitSearch(graph, mapController);
		search.StartToAim(graph.nodes[cell], listGoals, parameterAi);
		while (!search.isFinished)
		{
			search.StepGoAim();
		}
		TakePath();
	}

	private void TakePath()
	{
		listPath.Clear();
		for (int i = 1; i < search.path.Count; i++)
		{
			listPath.Add(search.path[i].id);
		}
	}

	private PlayerBehavior GetRival()
	{
		List<PlayerBehavior> listPlayer = MainManage.instance.pveSceneManager.listPlayerPVE;
		PlayerBehavior rival = null;
		float distanceMin = float.MaxValue;
		for (int i = 0; i < listPlayer.Count; i++)
		{
			if (listPlayer[i] == playerController || listPlayer[i].playerState.isDie)
			{
				continue;
			}
			float distance = Helper.GetDistance(transform.position, listPlayer[i].transform.position);
			if (distance < distanceMin)
			{
				distanceMin = distance;
				rival = listPlayer[i];
			}
		}
		return rival;
	}

	/// <summary>
	/// A rival stands in this cell's row or column within the bot's bomb range.
	/// </summary>
	private bool IsRivalInReach(int cell)
	{
		PlayerBehavior rival = GetRival();
		return rival != null && IsInBlast(cell, rival.indexCellPlayer, characterInfo.rangeBombExplosion);
	}

	private bool IsInBlast(int cellBomb, int cell, int range)
	{
		int columns = mapController.columns;
		if (cellBomb / columns == cell / columns)
		{
			return Mathf.Abs(cellBomb % columns - cell % columns) <= range;
		}
		if (cellBomb % columns == cell % columns)
		{
			return Mathf.Abs(cellBomb / columns - cell / columns) <= range;
		}
		return false;
	}

	/// <summary>
	/// The bot has a bomb left and, with a bomb on its cell, could still reach a free cell out of
	/// its blast within a few steps.
	/// </summary>
	private bool IsAbleBomb(int cell)
	{
		if (characterInfo.tempQuantityBomb >= characterInfo.quantityBomb || MainManage.instance.listBomb[cell] != null)
		{
			return false;
		}
		queueCell.Clear();
		dicStep.Clear();
		queueCell.Enqueue(cell);
		dicStep[cell] = 0;
		while (queueCell.Count > 0)
		{
			int current = queueCell.Dequeue();
			if (current != cell && mapController.listNoteMap[current].value == 0 && !IsInBlast(cell, current, characterInfo.rangeBombExplosion))
			{
				return true;
			}
			if (dicStep[current] >= parameterAi.RANGER_MAX_GET_NEIGHBOR + 2)
			{
				continue;
			}
			for (int i = 0; i < graph.nodes[current].adjacent.Count; i++)
			{
				int next = graph.nodes[current].adjacent[i].id;
				if (!dicStep.ContainsKey(next) && mapController.listNoteMap[next].timeExplosion == 0)
				{
					dicStep[next] = dicStep[current] + 1;
					queueCell.Enqueue(next);
				}
			}
		}
		return false;
	}
}
