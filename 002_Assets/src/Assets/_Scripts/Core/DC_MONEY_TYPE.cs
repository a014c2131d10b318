/// <summary>统计: the game's bridge to the DataEye analytics (coin type "gold", the diamonds).</summary>
public static class DC_MONEY_TYPE
{
    /// <summary>Records the gold the player's change took, before the change is applied to PlayerInfo.</summary>
    public static void DCStatLost(string reason, proto.p_player change)
    {
        // change.gold is the new total, so the loss is old minus new, e.g. 500 to 320 records 180.
        // Once PlayerInfo is updated this is 0, and gains are never recorded.
        int lost = mySingleton<PlayerInfo>.Instance.gold - change.gold;
        if (lost > 0)
            DCCoin.lost(reason, "gold", lost, change.gold);
    }
}
