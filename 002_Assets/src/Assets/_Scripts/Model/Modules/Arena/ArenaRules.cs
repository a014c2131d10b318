/*
 * Serializable arena rules that MyArenaManager.Initialize reads; ArenaJsonData wraps one instance
 * under rules.
 */
using System;

[Serializable]
public class ArenaRules
{
	public int challenge_times;

	public int challenge_cd;

	public int[] challenge_time_reset_cost;

	public int[] challenge_times_reset_cost;
}
public class ArenaJsonData
{
	public ArenaRules rules;
}
