/*
 * One VIP description row; the last row's level sets MaxVipLevel.
 */
using System.Collections.Generic;

public class VipDescJsonData
{
    public List<VipDescConfig> rules;
}

[System.Serializable]
public class VipDescConfig
{
    public int level;
    public string[] desc;
}
