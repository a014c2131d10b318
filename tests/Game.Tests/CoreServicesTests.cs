/*
 * Checks core services without a server: system texts and server notices from the language
 * manager, which resources count as downloaded, per-frame red-dot detection and formatting
 * utilities. Each test starts from PlayerLoop.Reset.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class CoreServicesTests
{
    public CoreServicesTests()
    {
        PlayerLoop.Reset();
    }

    [Fact]
    public void SystemTextsComeFromTheLanguageFileAndADownloadedConfigOverridesThem()
    {
        MyLanguageManager language = MyLanguageManager.Instance;
        // Texts load from the language file; a missing or null key gives an empty string, and an
        // array lookup of a missing key gives null.
        language.InitSysText();
        Assert.Equal("关闭", language.GetSysText(TestSetup.OverriddenKey));
        Assert.Equal("", language.GetSysText("no_such_key"));
        Assert.Equal("", language.GetSysText(null));
        Assert.Contains("\n", language.GetSysText("maze_activity_desc"));
        string[] states = language.GetSysTextArray("gateway_states");
        Assert.Equal(6, states.Length);
        Assert.Null(language.GetSysTextArray("no_such_key"));

        // AppendSysText lays the downloaded config over the loaded texts, and the final
        // InitSysText restores the file's texts for later tests.
        language.AppendSysText();
        Assert.Equal(TestSetup.OverriddenText, language.GetSysText(TestSetup.OverriddenKey));
        language.InitSysText();
    }

    [Fact]
    public void ServerNoticeGivesTheDescriptionOfItsCode()
    {
        Assert.Equal("金币不足", MyLanguageManager.Instance.GetServerNotice(3));
        // An unknown code gives an empty string.
        Assert.Equal("", MyLanguageManager.Instance.GetServerNotice(999));
    }

    [Fact]
    public void ResourceVersionsTellWhatIsDownloaded()
    {
        MyResourceManager.Instance.Initialize();
        Assert.True(MyResourceManager.Instance.IsPersistentPath(TestSetup.DownloadedResource));
        Assert.False(MyResourceManager.Instance.IsPersistentPath("textures/battlefailed/2.unity3d"));
        Assert.StartsWith("file://", NativePath.GetRealResPath(TestSetup.DownloadedResource));
        Assert.Equal(URL.CDN_URL, NativePath.GetRealResPath("textures/battlefailed/2.unity3d"));
        Assert.Null(MyConfigManager.Instance.GetCollection<SystemConfigCollection>("no_such_package"));
    }

    [Fact]
    public void AnEnqueuedRedDotIsDetectedOnTheNextFrame()
    {
        List<int> asked = new List<int>();
        List<TrackPointType> detected = new List<TrackPointType>();
        MyTrackPointManager.Instance.RegisterDetector(TrackPointType.Mailbox, param => { asked.Add(param); return true; });
        MyTrackPointManager.Instance.OnTrackDetect += detected.Add;
        // This first Frame runs any detection already queued, and both lists are then cleared so
        // only the enqueues below count.
        PlayerLoop.Frame();
        asked.Clear();
        detected.Clear();

        // Detection waits for the next frame, and a type queued twice runs once: the detector is
        // asked once with parameter 0, and each type is reported once in queue order.
        MyTrackPointManager.Instance.EnqueueType(TrackPointType.Mailbox);
        MyTrackPointManager.Instance.EnqueueType(TrackPointType.Mailbox);
        MyTrackPointManager.Instance.EnqueueType(TrackPointType.Heroes);
        Assert.Empty(asked);
        PlayerLoop.Frame();
        MyTrackPointManager.Instance.OnTrackDetect -= detected.Add;
        Assert.Equal(new[] { 0 }, asked);
        Assert.Equal(new[] { TrackPointType.Mailbox, TrackPointType.Heroes }, detected);
    }

    [Fact]
    public void UtilitiesFormatTimesColoursAndLines()
    {
        // 65 seconds gives padded minutes and seconds, and from an hour up the hours are added in
        // front.
        Assert.Equal("01:05", GameUtility.GetTimerFormat(65));
        Assert.Equal("1:00:05", GameUtility.GetTimerFormat(3605));
        Assert.Equal(new Color(1f, 0f, 0f, 1f), ColorUtils.FromRGBA(0xff0000ff));
        // Lines break every 3 characters, and an existing newline restarts the count, so "ab\nc"
        // stays unchanged.
        Assert.Equal("abc\ndef\ng", StringUtil.WarpWord("abcdefg", 3));
        Assert.Equal("ab\nc", StringUtil.WarpWord("ab\nc", 3));
    }
}
