/*
 * One suit tier, chosen once a hero wears at least suit_num pieces of suit_id.
 */
using System.Collections.Generic;

public class SuitConfigJsonData
{
	public List<SuitConfig> rules;
}

[System.Serializable]
public class SuitConfig
{
	public int suit_id;               // 套装ID
	public int suit_num;              // 部件数量
	public int[] attr_type;
	public int[] attr_value;
}
