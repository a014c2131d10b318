using System.Collections.Generic;

/// <summary>The "charge" configuration package: VIP levels (index == level) and the charge shop and activity rows.</summary>
public class ChargeConfigCollection
{
    public VipDescConfig[] VipDescPool;
    public VipConfig[] VipConfigPool;
    public List<ChargeShopConfig> ChargeShopDataList;
    public List<ChargeAccConfig> ChargeAccConfigList;
    public List<ChargeContConfig> ChargeContConfigList;
    public List<GiftConfig> GiftConfigList;
}
