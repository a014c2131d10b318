/*
 * Grid cell for one endless dungeon. It shows the name, the wave count, an icon, and a passed mark
 * when its chest state is Passed. It also shows one to three stars, set by how many stages the
 * dungeon has. Taps are forwarded to OnClick.
 */
using UnityEngine;

public class UIEndlessStageItem : UIGridItem {
    public GameObject StarContainer;
    public GameObject[] Stars;
    public GameObject Passed;
    public TextMesh StageName;
    public TextMesh Waves;
    public tk2dSprite Icon;
    public tk2dUIItem UIItem;

    UIEndlessStageItemData _data;
    void Awake() {
        UIItem.OnClick += OnItemClick;
    }

    void OnItemClick() {
        if (OnClick != null) {
            OnClick(this);
        }
    }

    public UIEndlessStageItemData Data {
        get {
            return _data;
        }
    }

    protected override void DoSetData(IGridDataHolder data) {
        _data = data as UIEndlessStageItemData;
        if (_data == null) {
            return;
        }

        StageName.text = _data.dungeonState.dungeonConfig.name;
        Waves.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("endless_waves"), _data.dungeonState.dungeonConfig.stages.Length);
        // chestState must be set on the data, because its state is read without a null check.
        Passed.SetActive(_data.chestState.state == UIDungeonChapterNodeState.Passed);

        // The stars follow the stage count: 4 or more shows three, 2 or 3 shows two, and fewer
        // shows one. The container moves 12.5 left for each star beyond the first, so three stars
        // sit at x -25.
        int count = _data.dungeonState.dungeonConfig.stages.Length;
        if (count >= 4) {
            Stars[0].SetActive(true);
            Stars[1].SetActive(true);
            Stars[2].SetActive(true);
            StarContainer.transform.localPosition = new Vector3(-25, 80);
        } else if (count >= 2) {
            Stars[0].SetActive(true);
            Stars[1].SetActive(true);
            Stars[2].SetActive(false);
            StarContainer.transform.localPosition = new Vector3(-12.5f, 80);
        } else {
            Stars[0].SetActive(true);
            Stars[1].SetActive(false);
            Stars[2].SetActive(false);
            StarContainer.transform.localPosition = new Vector3(0, 80);
        }
        Icon.SetSprite("endless_shot_" + _data.dungeonState.dungeonConfig.icon);
    }
}

public class UIEndlessStageItemData : IGridDataHolder {
    public DungeonState dungeonState;
    public DungeonChestState chestState;
}
