/*
 * Player head panel that registers itself as MyUIManager.UI_Head. It shows level, name, VIP level,
 * experience and head icon from PlayerInfo. The public UpdatePlayerInfo runs on Awake and on every
 * enable.
 */
using UnityEngine;
using proto;

public class UIHead : MonoBehaviour {
    public GameObject Frame_Gold;
    public GameObject Frame_Silver;

    public tk2dSprite HeadIcon;

    private GameObject _CurrentFrame;

    private tk2dTextMesh _RoleLevel;
    private TextMesh _RoleName;
    private tk2dTextMesh _VipLevel;
	    
    public tk2dUIProgressBar ExpBar;

    void Awake () {
        mySingleton<MyUIManager>.Instance.UI_Head = this;

        RefreshTextMeshes();
	    UpdatePlayerInfo();
	}

    void RefreshTextMeshes() {
        // Only direct children are searched, by exact name; a missing child leaves its field null,
        // and UpdatePlayerInfo skips null fields.
        foreach (Transform c in transform) {
            if (null == c) continue;
            switch (c.name) {
                case "RoleLevel":
                    _RoleLevel = c.GetComponent<tk2dTextMesh>();
                    break;
                case "RoleName":
                    _RoleName = c.GetComponent<TextMesh>();
                    break;
                case "VipLevel":
                    _VipLevel = c.GetComponent<tk2dTextMesh>();
                    break;
            }
        }
    }

    public void UpdatePlayerInfo() {
        _CurrentFrame = Frame_Gold;

        if (_RoleLevel != null) {
            _RoleLevel.text = "Lv." + mySingleton<PlayerInfo>.Instance.level;
        }
        if (_RoleName != null) {
            _RoleName.text = mySingleton<PlayerInfo>.Instance.playerName;
        }
        if (_VipLevel != null) {
            // The VIP label is hidden at level 0, but its text is still set.
            _VipLevel.gameObject.SetActive(mySingleton<PlayerInfo>.Instance.vip_level > 0);
            _VipLevel.text = "VIP" + mySingleton<PlayerInfo>.Instance.vip_level;
        }
        if (ExpBar != null) {
            // Fill ratio is exp / exp_max, e.g. 30 / 120 = 0.25; an exp_max of zero or less shows
            // a full bar.
            ExpBar.Value = mySingleton<PlayerInfo>.Instance.exp_max > 0 ? ((float)mySingleton<PlayerInfo>.Instance.exp / (float)mySingleton<PlayerInfo>.Instance.exp_max) : 1.0f;
        }

        GameObject nameBg = mySingleton<MyUIManager>.Instance.FindChild(_CurrentFrame, "NameBg");
        if (nameBg != null) {
            // Looked up under the gold frame, which is always the current frame; shown only when
            // the name is neither null nor empty.
            nameBg.SetActive(!string.IsNullOrEmpty(mySingleton<PlayerInfo>.Instance.playerName));
        }

        // The sprite name is the head value converted to a string.
        HeadIcon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), string.Empty + mySingleton<PlayerInfo>.Instance.head);
    }

    void OnEnable() {
        UpdatePlayerInfo();
    }
}
