using ConstDefine;
using UnifiedNetwork;

/// <summary>
/// Missions are appended to the shared list, which is never cleared here, so a repeated message
/// adds duplicates.
/// </summary>
public class DailyMissionInbound : Inbound
{
	public void Deserialize (ByteBuf buffer)
	{
		var dim = buffer.GetByte ();
		for (int i = 0;i < dim; i++) {
			var mission = new InfoDailyMissionInbound ();
			mission.Deserialize (buffer);
			GameManager.instance.listDailyMission.Add (mission);
		}
	}
}

/// <summary>
/// Event quest entry read in field order from the buffer.
/// </summary>
public class EventQuestInbound
{
	/// <summary>
	/// con insex vị trí
	/// </summary>
	public int position;

	/// <summary>
	/// Nội dung
	/// </summary>
	public int description;

	/// <summary>
	/// Hiện tại
	/// </summary>
	public int progress;//hiện tại

	/// <summary>
	/// mục tiêu
	/// </summary>
	public int quantity;//tổng

	/// <summary>
	/// lọai avent
	/// </summary>
	public int type;

	/// <summary>
	/// Nhận thưưởng
	/// </summary>
	public bool isReceiveReward;

	/// <summary>
	/// Thời gian bắt đầu
	/// </summary>
	public float startTime;
	/// <summary>
	/// Thời gian kết thucs
	/// </summary>
	public float endTime;

	public EventQuestInbound ()
	{
	}

	public EventQuestInbound (ByteBuf buffer)
	{
		position = buffer.GetByte ();
		description = buffer.GetByte ();
		progress = buffer.GetByte ();
		quantity = buffer.GetByte ();
		type = buffer.GetByte ();
		isReceiveReward = buffer.GetBool ();
		// The long times are cast to float, which keeps only about 7 significant digits, so large
		// values lose precision.
		startTime = buffer.GetLong();
		endTime = buffer.GetLong();
	}
}
