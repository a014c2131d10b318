/*
 * Shows one server section as a row with its name. The back is highlighted when the section is
 * UIGateway.SECTION, and taps are forwarded to OnClick.
 */
using UnityEngine;

public class UIGatewaySectionItem : UIGridItem {
    public TextMesh SectionName;
    public GameObject Line;
    public GameObject Back;
    public tk2dUIItem UIItem;
    GatewaySectionConfig _data;
    void Awake() {
        UIItem.OnClick += OnItemClick;
    }

    void OnItemClick() {
        if (OnClick != null) {
            OnClick(this);
        }
    }

    protected override void DoSetData(IGridDataHolder data) {
        _data = data as GatewaySectionConfig;
        if (_data == null) {
            return;
        }

        SectionName.text = _data.name;
        // This is a reference comparison, so only the exact section object held in SECTION lights
        // up.
        Back.SetActive(UIGateway.SECTION == _data);
    }

    public GatewaySectionConfig Data {
        get {
            return _data;
        }
    }
}
