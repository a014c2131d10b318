/*
 * Downloads a zipped server list, groups its servers into sections, and lets the player pick one
 * and connect to it. _OnActived starts the HTTP load and hooks CheckProgress onto the update
 * signal. OnBundleLoaded or OnBundleReLoaded unpacks the zip through ResolveZip and builds the
 * sections; then UpdateGateways picks a server and SetServerID publishes it. The chosen server is
 * held in the statics SERVER_ID, SECTION and SERVER_CONFIG, which the grid item views read to draw
 * their highlights. Timeouts and connector faults go to OnConnectTimeout, which offers a retry
 * through _OnActived. EnterGame checks the chosen server's state before it hands the server's
 * address to the network manager.
 */
using UnityEngine;
using System.Collections.Generic;
using Misc.Networking.Rpc;
using Misc.Networking.Rpc.Multiplicators;
using LitJson;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Text.RegularExpressions;
using Misc.Core.Signals;
using System;

public class UIGateway : AbstractUIBase {
    /// <summary>
    /// These statics hold the current selection and are shared with the item views. UIGatewayItem
    /// compares against SERVER_ID, and UIGatewaySectionItem compares against SECTION. SERVER_ID
    /// stays 0 until SetServerID first runs.
    /// </summary>
    public static int SERVER_ID = 0;
    public static GatewaySectionConfig SECTION = null;
    public static GatewayConfig SERVER_CONFIG = null;

    public static UIGateway Instance { get; private set; }
    public string Account { get; set; }

    public GameObject Container_List;
    public GameObject Container_Selected;

    public UIGatewayItem Selected;
    public tk2dUIItem SelectedUIItem;
    public UIGatewayItem Current;

    public GridLayout GatewayList;
    public GridLayout GatewaySectionList;

    public tk2dUIProgressBar Progress;
    public TextMesh ProgressDesc;
    public tk2dUIItem ButtonEnter;
    public TextMesh Label_LastLogin;
    public TextMesh Label_AllServer;

    GatewayJsonData _gatewayJsonData;
    /// <summary>
    /// The loader is built once with the shared HTTP connector. _Awake wires that connector's
    /// timeout and fault handling back to this view.
    /// </summary>
    BundleLoaderBase _loader = new BundleLoaderBase() { Connector = mySingleton<MyHttpConnector>.Instance.NetworkConnector };
    /// <summary>
    /// _token is non-null only while a load is in flight. EnterGame's reload guard and
    /// CheckProgress both test it.
    /// </summary>
    AsyncToken _token = null;
    /// <summary>
    /// Holds the time of the first OK on the maintenance message. A value of 0 means no wait has
    /// started.
    /// </summary>
    float _lastEnterTime = 0;
    public event System.Action OnGatewayInit;

    string _url = string.Empty;
    protected override void _Awake() {
        GatewaySectionList.OnItemClick += OnSeccionItemClick;
        GatewayList.OnItemClick += OnGatewayItemClick;
        // Current is assigned the same handler as the list rows, so tapping it reselects its own
        // server and hides the list.
        Current.OnClick = OnGatewayItemClick;
        SelectedUIItem.OnClick += ShowGateways;
        ButtonEnter.OnClick += EnterGame;
        // Both a timeout and a connector fault end up in OnConnectTimeout. The load handlers undo
        // this wiring once a load succeeds.
        _loader.Connector.OnTimeout.Connect(OnConnectTimeout);
        _loader.Connector.FaultHandler = delegate (object obj) {
            OnConnectTimeout();
        };
        Instance = this;
    }

    protected override void _Start() {
        base._Start();
        ProgressDesc.text = mySingleton<MyLanguageManager>.Instance.GetSysText("gateway_loaddesc");
        Label_LastLogin.text = mySingleton<MyLanguageManager>.Instance.GetSysText("gateway_lastlogin");
        Label_AllServer.text = mySingleton<MyLanguageManager>.Instance.GetSysText("gateway_allserver");
    }

    void OnConnectTimeout(params object[] parameters) {
        // The token is cancelled and cleared first. CheckProgress then stops reading it, and
        // EnterGame's reload guard sees no load in flight.
        _loader.Connector.Cancel(_token);
        _loader.Connector.Dispose();
        _token = null;

        mySingleton<MyUIManager>.Instance.UI_FatalMessage.Message(
           mySingleton<MyLanguageManager>.Instance.GetSysText("gateway_failed"),
           mySingleton<MyLanguageManager>.Instance.GetSysText("gateway_retry"),
           () => {
               // The retry goes through _OnActived, which starts a new load only while
               // _list_sections is still empty.
               _OnActived();
           });
    }

    void EnterGame() {
        // A forced app update blocks entry whatever server is chosen. Pressing OK opens APP_URL,
        // which ResolveZip copied from the server list.
        if (GameInfo.UpType == UpDateType.AppForceUpdate) {
            mySingleton<MyUIManager>.Instance.ShowMessageBox(mySingleton<MyLanguageManager>.Instance.GetSysText("system_update"), UIMessageBoxType.SingleOK, delegate (UIMessageBoxConfirmType type) {
                Application.OpenURL(URL.APP_URL);
            });
            return;
        }

        // If no server has been resolved, the enter button does nothing.
        if (SERVER_CONFIG != null) {
            if (SERVER_CONFIG.state == GatewayConfig.GatewayState.back_maintaining) {
                mySingleton<MyUIManager>.Instance.ShowMessageBox(mySingleton<MyLanguageManager>.Instance.GetSysText("gateway_maintaining"), UIMessageBoxType.SingleOK, delegate (UIMessageBoxConfirmType type) {
                    // The first OK only starts a five-second wait. For example, OK at t=10 stores
                    // 10. OK at t=13 does nothing and keeps 10. OK at t=16 with no load running
                    // resets the wait and reloads the list through OnBundleReLoaded.
                    if (_lastEnterTime <= 0) {
                        _lastEnterTime = Time.realtimeSinceStartup;
                        return;
                    }
                    if (Time.realtimeSinceStartup - _lastEnterTime > 5 && _token == null) {
                        _lastEnterTime = 0;
                        ShowProgress();
                        _url = URL.GetGateway();
                        _token = _loader.Load(_url, new ResultHandler(OnBundleReLoaded));
                        MySystemManager.Instance.UpdateSignal.Connect(CheckProgress);
                    }
                });

            } else if (SERVER_CONFIG.state == GatewayConfig.GatewayState.full_not_allow) {
                mySingleton<MyUIManager>.Instance.ShowMessageBox(mySingleton<MyLanguageManager>.Instance.GetSysText("gateway_full_not_allow"), UIMessageBoxType.SingleOK);
            } else {
                // Any state other than the two blocking ones counts as enterable. The address is
                // given to the net manager, a ConnectServerModel is added, and the server id is
                // copied into the user info.
                mySingleton<MyNetManager>.Instance.ip = SERVER_CONFIG.ip;
                mySingleton<MyNetManager>.Instance.port = SERVER_CONFIG.port;
                mySingleton<MyModelManager>.Instance.AddModel(new model.ConnectServerModel(SERVER_CONFIG.ip, SERVER_CONFIG.port));
                mySingleton<UserInfo>.Instance.server_id = SERVER_CONFIG.id;
                MySoundManager.Instance.AssetBundleDownload("mainbgm", null, SoundType.Bgm, true);
            }
        }
    }

    /// <summary>
    /// Unpacks the zip the same way OnBundleLoaded does. It differs in two ways: it keeps the
    /// current SERVER_ID, and it does not start login or raise OnGatewayInit.
    /// </summary>
    void OnBundleReLoaded(object result) {
        // Restores the default fault handler and unhooks the timeout, so later connector failures
        // no longer reach OnConnectTimeout.
        _loader.Connector.FaultHandler = HttpConnector.DefaultFaultHandler;
        _loader.Connector.OnTimeout.Disconnect(OnConnectTimeout);
        ResolveZip(result);

        HashSet<string> _typeSet = new HashSet<string>();
        GatewaySectionConfig _section = null;
        for (int i = 0, _length = _gatewayJsonData.list.Length; i < _length; i++) {
            GatewayConfig config = _gatewayJsonData.list[i];

            // HashSet.Add returns true only the first time a type is seen. A config always joins
            // the section created most recently. For example, list types A, B, A give section A
            // with the first entry and section B with the other two.
            if (_typeSet.Add(config.type)) {
                _section = new GatewaySectionConfig();
                _section.name = config.type;
                _gatewayJsonData.sections.Add(_section);
            }
            _section.list.Add(config);

            if (config.state != GatewayConfig.GatewayState.maintaining) {
                // Ends as the id of the last entry, in list order, that is not maintaining. If no
                // entry qualifies, it keeps its prior value, which is -1 on the first load.
                _lastAvailServerID = config.id;
            }
        }

        HideProgress();
        MySystemManager.Instance.UpdateSignal.Disconnect(CheckProgress);
        // Passing a positive current id makes UpdateGateways clear and rebuild both grid lists
        // instead of reusing them.
        UpdateGateways(SERVER_ID);

        if (GameInfo.UpType == UpDateType.AppForceUpdate) {
            mySingleton<MyUIManager>.Instance.ShowMessageBox(mySingleton<MyLanguageManager>.Instance.GetSysText("system_update"), UIMessageBoxType.SingleOK, delegate (UIMessageBoxConfirmType type) {
                Application.OpenURL(URL.APP_URL);
            });
        }

        _token = null;
    }

    void ShowGateways() {
        Container_List.SetActive(true);
        Container_Selected.SetActive(false);
    }

    void HideGateways() {
        Container_List.SetActive(false);
        Container_Selected.SetActive(true);
    }

    /// <summary>
    /// The loading view hides both containers. HideProgress returns to the selected-server view,
    /// not to the list.
    /// </summary>
    void ShowProgress() {
        Progress.gameObject.SetActive(true);
        Container_List.SetActive(false);
        Container_Selected.SetActive(false);
    }

    void HideProgress() {
        Progress.gameObject.SetActive(false);
        Container_List.SetActive(false);
        Container_Selected.SetActive(true);
    }

    void OnGatewayItemClick(UIGridItem obj) {
        SetServerID((obj as UIGatewayItem).Data.id);
        HideGateways();
    }

    void OnSeccionItemClick(UIGridItem obj) {
        SetGateways((obj as UIGatewaySectionItem).Data);
    }

    protected override void _OnActived() {
        _url = URL.GetGateway();
        Debug.Log(_url);

        // The list is downloaded only once. Later activations reuse the sections already built.
        if (_list_sections.Count == 0) {
            ShowProgress();
            _token = _loader.Load(_url, new ResultHandler(OnBundleLoaded));
            MySystemManager.Instance.UpdateSignal.Connect(CheckProgress);
        }

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs on every update while it is connected to the update signal. It copies the in-flight
    /// token's progress into the bar.
    /// </summary>
    void CheckProgress(params object[] parameters) {
        if (_token != null) {
            Progress.Value = _token.Progress;
        }
    }

    /// <summary>
    /// An id that matches no server leaves SERVER_CONFIG and SECTION null, and EnterGame then does
    /// nothing.
    /// </summary>
    void SetServerID(int server_id) {
        GatewaySectionConfig section;
        SERVER_CONFIG = GetServer(server_id, out section);
        SECTION = section;
        SERVER_ID = server_id;

        // Setting the data on both grids again makes every item redraw its highlight against the
        // new SERVER_ID and SECTION.
        GatewayList.SetData(_list_gateways);
        GatewaySectionList.SetData(_list_sections);

        Current.SetData(SERVER_CONFIG);
        Selected.SetData(SERVER_CONFIG);

        // UpdateGateways reads this saved choice back on the next load.
        PlayerPrefs.SetInt("player_server_id", server_id);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A linear search over every section. The break leaves only the inner loop, so if an id
    /// appears in several sections, the last section scanned wins.
    /// </summary>
    GatewayConfig GetServer(int server_id, out GatewaySectionConfig section) {
        GatewayConfig config = null;
        section = null;
        foreach (GatewaySectionConfig sconfig in _gatewayJsonData.sections) {
            foreach (GatewayConfig gconfig in sconfig.list) {
                if (gconfig.id == server_id) {
                    config = gconfig;
                    section = sconfig;
                    break;
                }
            }
        }
        return config;
    }

    /// <summary>
    /// Handles the first load. After building the sections, it picks a server through the
    /// saved-preference fallback chain. Unless a forced update is pending, it then starts login and
    /// raises OnGatewayInit.
    /// </summary>
    void OnBundleLoaded(object result) {
        _loader.Connector.FaultHandler = HttpConnector.DefaultFaultHandler;
        _loader.Connector.OnTimeout.Disconnect(OnConnectTimeout);
        ResolveZip(result);

        HashSet<string> _typeSet = new HashSet<string>();
        GatewaySectionConfig _section = null;

        for (int i = 0, _length = _gatewayJsonData.list.Length; i < _length; i++) {
            GatewayConfig config = _gatewayJsonData.list[i];

            if (_typeSet.Add(config.type)) {
                _section = new GatewaySectionConfig();
                _section.name = config.type;
                _gatewayJsonData.sections.Add(_section);
            }
            _section.list.Add(config);

            if (config.state != GatewayConfig.GatewayState.maintaining) {
                _lastAvailServerID = config.id;
            }
        }

        HideProgress();
        MySystemManager.Instance.UpdateSignal.Disconnect(CheckProgress);
        UpdateGateways();

        if (GameInfo.UpType == UpDateType.AppForceUpdate) {
            mySingleton<MyUIManager>.Instance.ShowMessageBox(mySingleton<MyLanguageManager>.Instance.GetSysText("system_update"), UIMessageBoxType.SingleOK, delegate (UIMessageBoxConfirmType type) {
                Application.OpenURL(URL.APP_URL);
            });
        } else {
            JLEventListener.instance.login();
            if (OnGatewayInit != null) OnGatewayInit();
        }

        _token = null;
    }

    /// <summary>
    /// Reads the platform text and the version text from an asset bundle result. Both are used
    /// before Unload(true), which also destroys the assets loaded from the bundle.
    /// </summary>
    void ResolveAssetBundle(object result) {
        AssetBundle bundle = (result as AsyncToken).Response.assetBundle;
        TextAsset text = (result as AsyncToken).Response.assetBundle.Load(URL.PlatformID, typeof(TextAsset)) as TextAsset;
        TextAsset version = (result as AsyncToken).Response.assetBundle.Load("version", typeof(TextAsset)) as TextAsset;

        mySingleton<MyUpdateManager>.Instance.InitConfig(version.text);
        _gatewayJsonData = JsonMapper.ToObject<GatewayJsonData>(text.text);
        (result as AsyncToken).Response.assetBundle.Unload(true);
    }

    /// <summary>
    /// Expects the response body to be a zip. server.txt is unescaped with Regex.Unescape and
    /// parsed into a new GatewayJsonData, and its cdn, activity and app_url are copied into URL.
    /// version.json goes to the update manager. A missing entry is skipped, which leaves the
    /// earlier data in place.
    /// </summary>
    void ResolveZip(object result) {
        ZipFile zip = new ZipFile(new MemoryStream((result as AsyncToken).Response.bytes));
        ZipEntry zipEntry = null;
        if ((zipEntry = zip.GetEntry("server.txt")) != null) {
            StreamReader sr = new StreamReader(zip.GetInputStream(zipEntry.ZipFileIndex));
            string text = Regex.Unescape(sr.ReadToEnd());
            _gatewayJsonData = JsonMapper.ToObject<GatewayJsonData>(text);
            URL.CDN_URL = _gatewayJsonData.cdn;
            URL.NoticeURL = _gatewayJsonData.activity;
            URL.APP_URL = _gatewayJsonData.app_url;
        }
        if ((zipEntry = zip.GetEntry("version.json")) != null) {
            StreamReader sr = new StreamReader(zip.GetInputStream(zipEntry.ZipFileIndex));
            string text = Regex.Unescape(sr.ReadToEnd());
            mySingleton<MyUpdateManager>.Instance.InitConfig(text);
        }
    }

    /// <summary>
    /// These lists are the grid sources: the servers of the shown section and the list of all
    /// sections. Both are stored in reverse of the JSON order.
    /// </summary>
    private List<IGridDataHolder> _list_gateways = new List<IGridDataHolder>();
    private List<IGridDataHolder> _list_sections = new List<IGridDataHolder>();
    private int _lastAvailServerID = -1;

    /// <summary>
    /// Fills the server grid with one section's servers, last JSON entry first, and stores that
    /// section as SECTION. The section's list must not be empty, because its first entry's id is
    /// read. SERVER_ID is not changed here.
    /// </summary>
    void SetGateways(GatewaySectionConfig sconfig) {
        _list_gateways.Clear();
        GatewayConfig server = null;
        foreach (GatewayConfig config in sconfig.list) {
            server = server ?? config;
            _list_gateways.Add(config);
        }
        GatewaySectionConfig section = null;
        GatewayConfig gateway = GetServer(server.id, out section);
        SECTION = sconfig;

        _list_gateways.Reverse();
        GatewayList.SetData(_list_gateways);
        // Refresh redraws the section items so the Back highlight follows the new SECTION.
        GatewaySectionList.Refresh();
    }

    /// <summary>
    /// Picks a server id by falling back through these sources in order: the argument, the saved
    /// preference, the last server that is not maintaining, the JSON recommend value, and finally
    /// the first server of the first section. For example, with id 0, no saved preference and
    /// _lastAvailServerID 7, the result is 7.
    /// </summary>
    void UpdateGateways(int id = 0) {
        int server_id = id;
        if (server_id <= 0) {
            server_id = PlayerPrefs.GetInt("player_server_id", 0);
        }
        if (server_id <= 0) {
            server_id = _lastAvailServerID;
        }
        if (server_id <= 0) {
            server_id = _gatewayJsonData.recommend;
        }
        if (server_id <= 0) {
            server_id = _gatewayJsonData.sections[0].list[0].id;
        }

        bool found = false;
        // A positive id forces a rebuild. With id 0 and the lists already filled, nothing is
        // rebuilt, found stays false, and the first server of the first section is chosen.
        if (id > 0) {
            _list_sections.Clear();
            _list_gateways.Clear();
        }
        if (_list_gateways.Count == 0) {
            foreach (GatewaySectionConfig sconfig in _gatewayJsonData.sections) {
                if (!found) {
                    foreach (GatewayConfig config in sconfig.list) {
                        if (config.id == server_id) {
                            SetGateways(sconfig);
                            found = true;
                            break;
                        }
                    }
                }
                // Every section is added, including those after the match, so the section grid is
                // always complete.
                _list_sections.Add(sconfig);
            }
            _list_sections.Reverse();
        }
        // Covers an id that no section contains, such as a stale saved preference.
        if (!found) {
            server_id = _gatewayJsonData.sections[0].list[0].id;
        }
        SetServerID(server_id);
    }
    protected override void _OnDestroy() {
        Instance = null;
    }
    /// <summary>
    /// Shows the update notice when the server list carried update text. Any failure here,
    /// including data that has not loaded yet, is only logged.
    /// </summary>
    public void OnAccountLogin() {
        //Update notice
        try {
            if (!String.IsNullOrEmpty(_gatewayJsonData.update)) {
                (mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_UpdateNotice) as UIUpdateNotice).SetNotice(_gatewayJsonData.update);
            }
        } catch (Exception e) {
            Debug.LogError(e.Message);
        }
    }
}
/// <summary>
/// Holds the shape of server.txt as JsonMapper reads it. The load handlers append to sections after
/// parsing, building it from list.
/// </summary>
public class GatewayJsonData {
    public GatewayConfig[] list;
    public string cdn;
    public string update;
    public string activity;
    public int recommend;
    public string app_url;
    public List<GatewaySectionConfig> sections = new List<GatewaySectionConfig>();
}

public class GatewaySectionConfig : IGridDataHolder {
    public string name;
    public List<GatewayConfig> list = new List<GatewayConfig>();
}
public class GatewayConfig : IGridDataHolder {
    /// <summary>
    /// The values start at 1 and run in this order. The item views subtract 1 to index localized
    /// text arrays, so the order and numbering must match those arrays.
    /// </summary>
    public enum GatewayState {
        fresh_new = 1,
        full,
        normal,
        back_maintaining,
        maintaining,
        full_not_allow,
    }
    public int id;
    public string ip;
    public int port;
    public string name;
    public GatewayState state;
    public string type;
}
