// Stand-in for the DataEye analytics SDK. Nothing is sent anywhere: each call is written to
// the log.
using UnityEngine;

public static class DCLevels
{
    public static void fail(string levelId, string failPoint)
    {
        Debug.Log("DCLevels.fail level=" + levelId + " reason=" + failPoint);
    }
}

public static class DCCoin
{
    public static void lost(string reason, string coinType, long lost, long left)
    {
        Debug.Log("DCCoin.lost reason=" + reason + " type=" + coinType + " lost=" + lost + " left=" + left);
    }
}
