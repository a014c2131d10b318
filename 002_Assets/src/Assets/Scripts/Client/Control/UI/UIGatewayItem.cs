/*
 * Shows one server as a row: its id, name and state text, each wrapped in a format chosen by the
 * server's state. The row is highlighted when it is the selected server, and taps are forwarded to
 * the grid's OnClick handler.
 */
using UnityEngine;
using System;

public class UIGatewayItem : UIGridItem {
    public TextMesh ServerID;
    public TextMesh ServerName;
    public TextMesh ServerState;
    public tk2dUIItem UIItem;
    public GameObject Selection;
    public GameObject Line;
    GatewayConfig _data;
    void Awake() {
        UIItem.OnClick += OnItemClick;
    }

    void OnItemClick() {
        if (OnClick != null) {
            OnClick(this);
        }
    }

    protected override void DoSetData(IGridDataHolder data) {
        _data = data as GatewayConfig;
        if (Line != null)
            Line.SetActive(Index % 2 == 0);
        if (_data == null) {
            return;
        }
        // State values start at 1, so normal (3) reads index 2 of the format array.
        string format = mySingleton<MyLanguageManager>.Instance.GetSysTextArray("gateway_stateformat")[(int)_data.state - 1];

        ServerID.text = string.Format(format, string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("gateway_server"), _data.id));
        ServerName.text = string.Format(format, _data.name);
        ServerState.text = string.Format(format, GetState(_data.state));
        if (Selection != null) {
            Selection.SetActive(UIGateway.SERVER_ID == _data.id);
        }
    }

    string GetState(GatewayConfig.GatewayState state) {
        return mySingleton<MyLanguageManager>.Instance.GetSysTextArray("gateway_states")[(int)state - 1];
    }

    public GatewayConfig Data {
        get {
            return _data;
        }
    }
}
