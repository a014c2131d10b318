/*
 * Shows one endless-mode dungeon: its texts, up to four regular monsters plus a boss drawn from
 * its stages, and the chest reward. It also shows a claim, challenge or claimed button chosen by
 * the chest state. SetDungeonState does all the drawing, and _OnActived repeats it with the stored
 * state; Dispose clears that state, so a later activation does not redraw. The challenge button
 * opens the embattle screen with OnEnterClick as its callback, which sends the dungeon enter
 * request with the picked heroes. The claim button sends a chest open request only while the chest
 * is Current.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class UIEndlessEntry : UIPanelBase{
    public TextMesh TextTitle;
    public TextMesh TextDescWaves;
    public TextMesh Label_Drops;
    public TextMesh TextDescWaves2;
    public TextMesh TextDesc;
    public TextMesh TextClaim;
    public TextMesh TextChallenge;
    public TextMesh TextClaimed;
    public TextMesh TextCost;

    public tk2dUIItem ButtonClaim;
    public tk2dUIItem ButtonChallenge;
    public tk2dUIItem ButtonClaimed;
    public GameObject Passed;
    public GridLayout MonsterList;
    public UIDungeonMonsterItem MonsterBoss;
    public GridLayout DropsList;

    private DungeonState _dungeonState;
    private DungeonChestState _chestState;

    public UIEndlessEntry(){
    }

    protected override void _Awake() {
        base._Awake();
        Label_Drops.text = mySingleton<MyLanguageManager>.Instance.GetSysText("endlessentry_label_reward");
        TextClaim.text = mySingleton<MyLanguageManager>.Instance.GetSysText("endless_label_claim");
        TextChallenge.text = mySingleton<MyLanguageManager>.Instance.GetSysText("endless_label_challenge");
        TextClaimed.text = mySingleton<MyLanguageManager>.Instance.GetSysText("endless_claimed");
        ButtonClaim.OnClick += OnClaimClick;
        ButtonChallenge.OnClick += OnChallengeClick;
    }

    private void OnChallengeClick() {
        (mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Embattle) as UIEmbattle).SetEmbattle(BattleType.Endless, OnEnterClick);
    }

    private void OnEnterClick(int[] heroes) {
        mySingleton<MyNetManager>.Instance.dungeonController.EnterDungeonRequest(_dungeonState.dungeonConfig.id, BattleType.Endless, heroes);
    }

    /// <summary>
    /// This guard matches the only state in which the claim button is shown.
    /// </summary>
    private void OnClaimClick() {
        if (_chestState != null && _chestState.state == UIDungeonChapterNodeState.Current) {
            mySingleton<MyNetManager>.Instance.dungeonController.ChestOpen(_chestState.config.id);
        }
    }

    public override void Dispose() {
        base.Dispose();
        _dungeonState = null;
    }

    protected override void _OnActived() {
        base._OnActived();
        if (_dungeonState != null) {
            SetDungeonState(_dungeonState);
        }
    }

    public void SetDungeonState(DungeonState state) {
        _dungeonState = state;
        // Passing null only clears the stored state and leaves the previous drawing on screen.
        if (_dungeonState == null) {
            return;
        }

        TextDesc.text = StringUtil.WarpWord(_dungeonState.dungeonConfig.desc, 46);
        TextDescWaves.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("endlessentry_intro"), _dungeonState.dungeonConfig.stages.Length);
        TextDescWaves2.text = StringUtil.WarpWord(string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("endlessentry_intro2"), _dungeonState.dungeonConfig.stages.Length, _dungeonState.dungeonConfig.team_exp), 22);
        TextTitle.text = _dungeonState.dungeonConfig.name;
        TextCost.text = _dungeonState.dungeonConfig.power.ToString();

        #region Monsters
        int length = _dungeonState.dungeonConfig.stages.Length;
        List<int> monsterIDs = new List<int>();
        List<IGridDataHolder> monsters = new List<IGridDataHolder>();
        MonsterConfig bossMonster = null;
        // Stages are scanned from last to first. A stage id of 0, or one the dungeon manager
        // cannot find, is skipped.
        for (int k = length - 1; k >= 0; k--) {
            BattleStage stage = null;
            if (_dungeonState.dungeonConfig.stages[k] == 0 || (stage = mySingleton<MyDungeonManager>.Instance.GetBattleStage(_dungeonState.dungeonConfig.stages[k])) == null) {
                continue;
            }
            // mon_list is a comma-separated list of ids. int.Parse throws on any entry that is not
            // a number.
            string[] items = stage.mon_list.Split(",".ToCharArray());
            for (int m = 0, n = items.Length; m < n; m++) {
                int id = (int.Parse(items[m]));
                // Only regular monsters are recorded in monsterIDs. Duplicates are skipped for
                // them, but a boss is examined again each time it appears.
                if (id == 0 || monsterIDs.Contains(id)) {
                    continue;
                }
                if (mySingleton<MyHeroManager>.Instance.MonsterConfigMap.ContainsKey(id)) {
                    MonsterConfig config = mySingleton<MyHeroManager>.Instance.MonsterConfigMap[id];
                    if (config.boss_type == 1) {
                        // A later match overwrites the boss. Because scanning runs backwards, the
                        // boss shown comes from the lowest-index stage that has one.
                        bossMonster = config;
                    } else {
                        monsterIDs.Add(id);
                        // The id is recorded before the cap check. Once four monsters are listed,
                        // the next regular monster ends that stage's scan. Later stages still run
                        // and can still supply a boss.
                        if (monsters.Count >= 4) break;
                        monsters.Add(config);
                    }
                }
            }
        }

        MonsterList.SetData(monsters);
        MonsterList.ManualUpdate();
        if (bossMonster == null) {
            MonsterBoss.gameObject.SetActive(false);
        } else {
            MonsterBoss.SetData(bossMonster);
            MonsterBoss.gameObject.SetActive(true);
            // Places the boss just right of the monster grid, half an item width past its area, at
            // a fixed height of 9.5.
            MonsterBoss.transform.localPosition = new Vector3(MonsterList.AreaSize.x + MonsterList.ItemSize.x / 2, 9.5f);
        }
        #endregion

        #region Chest States
        _chestState = null;
        // Picks the chest tied to this dungeon alone. If several chests qualify, the last one
        // enumerated wins.
        foreach (DungeonChestState chestState in _dungeonState.Chapter.Value.ChestStates.Values) {
            if (chestState.dungeons.Count == 1 && chestState.dungeons.Contains(_dungeonState)) {
                _chestState = chestState;
            }
        }

        if (_chestState != null) {
            // Only Current offers the claim button, which matches the guard in OnClaimClick.
            // Locked offers the challenge button, and every other state shows the passed mark and
            // the claimed button.
            switch (_chestState.state) {
                case UIDungeonChapterNodeState.Current:
                    Passed.SetActive(true);
                    ButtonClaimed.gameObject.SetActive(false);
                    ButtonClaim.gameObject.SetActive(true);
                    ButtonChallenge.gameObject.SetActive(false);
                    break;
                case UIDungeonChapterNodeState.Locked:
                    Passed.SetActive(false);
                    ButtonClaimed.gameObject.SetActive(false);
                    ButtonClaim.gameObject.SetActive(false);
                    ButtonChallenge.gameObject.SetActive(true);
                    break;
                default:
                    Passed.SetActive(true);
                    ButtonClaimed.gameObject.SetActive(true);
                    ButtonClaim.gameObject.SetActive(false);
                    ButtonChallenge.gameObject.SetActive(false);
                    break;
            }

            List<IGridDataHolder> grids = new List<IGridDataHolder>();
            // goods_tid and goods_num are parallel arrays, so goods_num must be at least as long
            // as goods_tid. A type of 0 marks an empty slot and is skipped.
            for (int i = 0; i < _chestState.config.goods_tid.Length; ++i) {
                int type = _chestState.config.goods_tid[i];
                int num = _chestState.config.goods_num[i];
                if (type == 0)
                    continue;
                GoodsNode good = new GoodsNode().Init(0, type, num, 0, 1, 0, MyGoodsManager.Instance.GetGoodsConfig(type), -1);
                grids.Add(good);
            }

            DropsList.SetData(grids);
            DropsList.ManualUpdate();
        } else {
            // When no chest belongs to this dungeon alone, the entry is drawn as passed and
            // claimed.
            Passed.SetActive(true);
            ButtonClaimed.gameObject.SetActive(true);
            ButtonClaim.gameObject.SetActive(false);
            ButtonChallenge.gameObject.SetActive(false);
        }
        #endregion
    }
}
