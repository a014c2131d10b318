using LitJson;

/// <summary>Reads version.json of the gateway package: whether this app must be updated before it may enter.</summary>
public class MyUpdateManager : mySingleton<MyUpdateManager>
{
    class VersionData
    {
        public bool force_update;
    }

    public void InitConfig(string versionJson)
    {
        // A version.json without force_update leaves it false, so UpType becomes None.
        VersionData data = JsonMapper.ToObject<VersionData>(versionJson);
        GameInfo.UpType = data.force_update ? UpDateType.AppForceUpdate : UpDateType.None;
    }
}
