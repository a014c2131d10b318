// The sign replies that PlayerController names without a namespace: the sign state goes to MySignManager.
public class SignInfoModel : model.PlayerReplyModel<proto.m_player_sign_state_toc>
{
    public SignInfoModel() : base(mypacket.PacketType.NEW_Sign_State) { }

    public override bool Update()
    {
        // Stored without calling Succeed, so whatever sign_state the reply carries replaces the
        // previous one.
        mySingleton<MySignManager>.Instance.SignInfo = message.sign_state;
        return false;
    }
}

public class SignClickModel : model.PlayerReplyModel<proto.m_player_sign_toc>
{
    public SignClickModel() : base(mypacket.PacketType.NEW_Sign) { }

    public override bool Update()
    {
        // The new sign state is kept only when Succeed returns true; after a failure MySignManager
        // keeps its earlier state.
        if (Succeed(message.result, message.player_change))
            mySingleton<MySignManager>.Instance.SignInfo = message.sign_state;
        return false;
    }
}

/// <summary>
/// Same flow as SignClickModel, but for the NEW_Sign_Patch reply, m_player_sign_old_toc.
/// </summary>
public class SignPatchClickModel : model.PlayerReplyModel<proto.m_player_sign_old_toc>
{
    public SignPatchClickModel() : base(mypacket.PacketType.NEW_Sign_Patch) { }

    public override bool Update()
    {
        if (Succeed(message.result, message.player_change))
            mySingleton<MySignManager>.Instance.SignInfo = message.sign_state;
        return false;
    }
}

public class GetSignTreasureModel : model.PlayerReplyModel<proto.m_player_sign_get_treasure_toc>
{
    public GetSignTreasureModel() : base(mypacket.PacketType.NEW_Sign_Get_Treasure) { }

    public override bool Update()
    {
        // Only Succeed runs; this reply does not refresh the stored sign state.
        Succeed(message.result, message.player_change);
        return false;
    }
}
