/*
 * Plain records for fishing battles: one battle's state and target, and logged entries dated by
 * default with UnityUtil.DefaultDate.
 */
using System;

public class FishingBattleInfo
{
    public long hub_uid;
    public int state;
	public string fish_id = string.Empty;
	public long target_hubuid;
	public int count;
}

public class FishingBattleLog
{
    public long hub_uid;
	public int type;
	public string fish_id = string.Empty;
	public int count;
	public DateTime date = UnityUtil.DefaultDate;
}
