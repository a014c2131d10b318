using Misc.Core.Signals;
using UnityEngine;

namespace Misc.Core
{
    public static class Framework
    {
        /// <summary>Creates a new object carrying T; kept across scene loads when dontDestroy.</summary>
        public static T CreateComponent<T>(bool dontDestroy) where T : MonoBehaviour
        {
            // The object takes the component's type name, so it is listed under that name in the
            // scene hierarchy.
            GameObject go = new GameObject(typeof(T).Name);
            if (dontDestroy)
                Object.DontDestroyOnLoad(go);
            return go.AddComponent<T>();
        }
    }
}

/// <summary>
/// The object the program keeps alive: raises UpdateSignal every frame, and starts the managers once the tables are loaded.
/// </summary>
public class MySystemManager : MonoBehaviour
{
    static MySystemManager _instance;

    public static MySystemManager Instance
    {
        get
        {
            // Unity's == also reports a destroyed object as null, so a new one is created then.
            // The object survives scene loads, so UpdateSignal keeps firing after a scene change.
            if (_instance == null)
                _instance = Misc.Core.Framework.CreateComponent<MySystemManager>(true);
            return _instance;
        }
    }

    public readonly Signal UpdateSignal = new Signal();

    bool _managersInitialized;

    void Update()
    {
        // Runs every connected handler once per frame. MyTrackPointManager.Flush relies on this to
        // process its queue one frame after a change.
        UpdateSignal.Dispatch();
    }

    /// <summary>Initializes the managers in the order the code needs, once the configuration tables can be read.</summary>
    public void InitManagers()
    {
        // The flag is set before the calls, so a second or re-entrant call returns at once.
        if (_managersInitialized)
            return;
        _managersInitialized = true;
        // InitSysText must come first: AppendSysText writes the game config's lines over the keys
        // loaded here.
        mySingleton<MyLanguageManager>.Instance.InitSysText();
        mySingleton<MyLanguageManager>.Instance.AppendSysText();
        mySingleton<MyResourceManager>.Instance.Initialize();
        mySingleton<MyAttributesManager>.Instance.Initialize();
        mySingleton<MyGoodsManager>.Instance.Initialize();
        mySingleton<MyHeroManager>.Instance.Initialize();
        mySingleton<MySkillManager>.Instance.Initialize();
        mySingleton<MyDungeonManager>.Instance.Initialize();
        mySingleton<MySignManager>.Instance.Initialize();
        mySingleton<MySignManager>.Instance.InitTrackDetector();
        mySingleton<MyActivityManage>.Instance.Initialize();
        mySingleton<MyActivityManage>.Instance.InitTrackDetector();
        mySingleton<MyMailManager>.Instance.InitTrackDetector();
        mySingleton<MyMidasManager>.Instance.Initialize();
        mySingleton<MyRobpitManager>.Instance.Initialize();
        mySingleton<MyGuildManage>.Instance.Initialize();
        // MyArenaManager.Initialize reads MyChargeManager.GetVipConfig, so the charge manager is
        // initialized before it.
        mySingleton<MyChargeManager>.Instance.Initialize();
        mySingleton<MyArenaManager>.Instance.Initialize();
        MyShopManager.Instance.Initialize();
        mySingleton<MyTutorialManager>.Instance.Initialize();
    }
}
