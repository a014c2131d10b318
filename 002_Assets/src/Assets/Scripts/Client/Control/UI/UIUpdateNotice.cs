using UnityEngine;

/// <summary>The update notice of the gateway package, shown after login; closed by its button.</summary>
public class UIUpdateNotice : UIPopBase {
    public TextMesh Notice;
    public tk2dUIItem ButtonClose;

    protected override void _Awake() {
        // The button does nothing but close the popup.
        ButtonClose.OnClick += Close;
    }

    public void SetNotice(string notice) {
        // This replaces the whole text.
        Notice.text = notice;
    }
}
