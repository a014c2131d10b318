/// <summary>
/// 宝箱：查看宝箱能否免费开启（向服务器要宝箱信息，UIChest显示）
/// </summary>
public class MyChestManager : mySingleton<MyChestManager>
{
    public void CheckChestFree()
    {
        // Only asks the server for treasure box info; nothing is returned or stored here.
        mySingleton<MyNetManager>.Instance.goodsController.GetTreasureboxInfo();
    }
}
