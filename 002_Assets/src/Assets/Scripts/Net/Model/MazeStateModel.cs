/*
 * Turns maze replies from the server into game state and checkerboard window updates. Each model
 * deserializes and logs its message in setData and acts in Update. On success the models update
 * the window through SetInfo, RollResult, OpenBox or GetAward and queue player changes as
 * GetPlayerInfoModel; on failure they show the server notice. The battle reply gathers hero and
 * monster icons, effect ids and scenes for the current dungeon before entering the battle scene.
 * The result reply shows a win or loss screen and stores the outcome on MyActivityManage. When a
 * battle, result or treasure request fails, the maze state is requested again.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;

namespace model
{
    public class MazeStateModel : Model
    {
        private proto.m_maze_state_toc message;

        public override bool Update()
        {
            // Success marks the maze open and refreshes the board only if the checkerboard window
            // is open.
            if(message.result == (int)proto.ResultTips.succeed)
            {
                mySingleton<MyActivityManage>.Instance.OpenMaze = true;
                if (mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_CheckerBoard)!= null)
                {
                    UICheckerboard parent = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_CheckerBoard) as UICheckerboard;
                    parent.SetInfo(message.maze_state);
                }

            }
            else if (message.result == (int)proto.ResultTips.cannt_open_maze)
            {
                // cannt_open_maze just marks the maze closed, without any notice text.
                mySingleton<MyActivityManage>.Instance.OpenMaze = false;
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
            // Queued for every result, success or not.
            mySingleton<MyTrackPointManager>.Instance.EnqueueType(TrackPointType.Maze);


            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new proto.m_maze_state_toc();
            message = (proto.m_maze_state_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(Protocol.MSGID.m_maze_state_toc, message, 2);
        }
    }


    public class MazeRollModel : Model
    {
        private proto.m_maze_roll_toc message;

        public override bool Update()
        {
            // Looked up before the result check; every branch except the generic error calls into
            // this window.
            UICheckerboard parent = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_CheckerBoard) as UICheckerboard;
            if(message.result == (int)proto.ResultTips.succeed)
            {
                parent.RollResult(message);
            }else if (message.result == (int)proto.ResultTips.maze_hp_used_up) //行动力不足
            {
                // Runs the window's BuyHeathBtn_OnClick handler as if that button had been
                // pressed.
                parent.BuyHeathBtn_OnClick();
            }
            
            else if (message.result == (int)proto.ResultTips.maze_roll_times_used_up) //可掷骰子数不足
            {
                // Runs the window's BuyTimesBtn_OnClick handler as if that button had been
                // pressed.
                parent.BuyTimesBtn_OnClick();
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
            
            return false;

        }

        public override void setData(MemoryStream stream)
        {
            message = new proto.m_maze_roll_toc();
            message = (proto.m_maze_roll_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(Protocol.MSGID.m_maze_roll_toc, message, 2);
        }
    }


    public class MazeBattleModel : Model
    {
        private proto.m_maze_battle_toc message;

        public override bool Update()
        {
            if(message.result == (int)proto.ResultTips.succeed)
            {
                // battleType must be set before GetFormation below, which reads it back from the
                // battle manager.
                mySingleton<MyBattleManager>.Instance.DungeonId = message.dungeon_id;
                mySingleton<MyBattleManager>.Instance.battleType = BattleType.Maze;
                mySingleton<MyActivityManage>.Instance.MazeSeed = message.seed;
                mySingleton<MyActivityManage>.Instance.MazeTime = message.timestamp;

                // Three lists passed to EnterBattleScene: icons, effect ids and scene names.
                ArrayList iconList = new ArrayList();
                ArrayList effectList = new ArrayList();
                ArrayList scenenList = new ArrayList();

                int[] dungeonFormation = mySingleton<MyHeroManager>.Instance.GetFormation(mySingleton<MyBattleManager>.Instance.battleType);
                for (int i = 0; i < dungeonFormation.Length; i++)
                {
                    // Formation slots of 0 or less are empty and are skipped.
                    if (dungeonFormation[i] > 0)
                    {
                        HeroInfo heroInfo = mySingleton<MyHeroManager>.Instance.getHeroInfo(dungeonFormation[i]);
                        // Hero icons and effects are appended without a duplicate check, unlike
                        // the monster ones below.
                        iconList.Add(heroInfo.heroConfig.icon);
                        //获取英雄特效
                        string effectStr = heroInfo.heroConfig.effect_id;
                        // The literal text "null" marks a config with no effects. Otherwise the
                        // field is a comma list of ids, each parsed with int.Parse, which throws
                        // on an entry that is not an integer.
                        if (effectStr != "null")
                        {
                            string[] effectIDs = effectStr.Split(",".ToCharArray());
                            for (int j = 0; j < effectIDs.Length; j++)
                            {
                                int effectId = int.Parse(effectIDs[j]);
                                // Zero ids are dropped; for example "12,0,7" adds 12 and 7.
                                if (effectId != 0)
                                {
                                    effectList.Add(effectId);
                                }
                            }
                        }
                    }
                }

                // Walks every stage of the current dungeon to gather its scenes and monsters.
                DungeonInfo dungeonInfo = mySingleton<MyBattleManager>.Instance.GetCurrentDungeon();
                int dungeonNum = dungeonInfo.stages.Length;
                for (int i = 0; i < dungeonNum; i++)
                {
                    BattleStage stage = mySingleton<MyDungeonManager>.Instance.GetBattleStage(dungeonInfo.stages[i]);
                    string[] monsterList = mySingleton<MyDungeonManager>.Instance.GetMonList(stage.id);
                    // Scenes are deduplicated, so a scene shared by several stages is listed once.
                    if (!scenenList.Contains(stage.scene))
                    {
                        scenenList.Add(stage.scene);
                    }
                    for (int j = 0; j < monsterList.Length; j++)
                    {
                        int monsterId = int.Parse(monsterList[j]);
                        // Monster ids of 0 or less are treated as empty entries and skipped.
                        if (monsterId > 0)
                        {
                            MonsterConfig monsterConfig = mySingleton<MyHeroManager>.Instance.MonsterConfigMap[monsterId];
                            // Monster icons are added only if absent, so a hero and a monster with
                            // the same icon share one entry.
                            if (!iconList.Contains(monsterConfig.icon))
                            {
                                iconList.Add(monsterConfig.icon);
                            }
                            //获取怪物特效
                            string effectStr = monsterConfig.effect_id;
                            if (effectStr != "null")
                            {
                                string[] effectIDs = effectStr.Split(",".ToCharArray());
                                for (int k = 0; k < effectIDs.Length; k++)
                                {
                                    int effectId = int.Parse(effectIDs[k]);
                                    // Monster effects are checked against everything already
                                    // listed, hero effects included, so "12,0,12" adds 12 at most
                                    // once here.
                                    if (!effectList.Contains(effectId) && effectId != 0)
                                    {
                                        effectList.Add(effectId);
                                    }
                                }

                            }
                        }
                    }
                }
                // Hands the gathered icons, effects and scenes to the battle manager.
                mySingleton<MyBattleManager>.Instance.EnterBattleScene(iconList, effectList, scenenList);
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
                // After a failed battle request the maze state is requested again, so the board
                // can be redrawn from the server's reply.
                mySingleton<MyNetManager>.Instance.activitycontroller.MazeState();
            }
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new proto.m_maze_battle_toc();
            message = (proto.m_maze_battle_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(Protocol.MSGID.m_maze_battle_toc, message, 2);
        }
    }


    public class MazeBattleResultModel : Model
    {
        private proto.m_maze_battle_result_toc message;

        public override bool Update()
        {
            if(message.result == (int)proto.ResultTips.succeed)
            {
                // battle_result 1 means a win; any other value shows the failure screen.
                if (message.battle_result == 1)//----胜利界面
                {
                    UIBattleSucc succUI = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_BattleSucc, (int)LayerDepth.NormalUI) as UIBattleSucc;
                    succUI.SetHeroes(mySingleton<MyHeroManager>.Instance.GetFormation(BattleType.Maze));
                    // The gains shown are the new exp and coin in the player change minus the
                    // current PlayerInfo values; for example, 620 exp against 500 shows 120. The
                    // change is queued only later in this method, so PlayerInfo still holds the
                    // old values here.
                    if (message.player_change.Count > 0)
                        succUI.SetDropCount(mySingleton<PlayerInfo>.Instance.level, message.player_change[0].exp - mySingleton<PlayerInfo>.Instance.exp, message.player_change[0].coin - mySingleton<PlayerInfo>.Instance.coin);
                }
                else
                {
                    mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_BattleFailed, (int)LayerDepth.NormalUI);
                }
                // The outcome is stored on MyActivityManage for wins and losses alike.
                mySingleton<MyActivityManage>.Instance.SaveMazeBettle = true;
                mySingleton<MyActivityManage>.Instance.SaveMazeBettleResult = message;
                if (message.player_change.Count > 0)
                {
                    GetPlayerInfoModel gpm = new GetPlayerInfoModel();
                    gpm.setData(message.player_change[0]);
                    mySingleton<MyModelManager>.Instance.AddModel(gpm, false);
                }
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
                // A failed result request also asks for the maze state again.
                mySingleton<MyNetManager>.Instance.activitycontroller.MazeState();
            }
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new proto.m_maze_battle_result_toc();
            message = (proto.m_maze_battle_result_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(Protocol.MSGID.m_maze_battle_result_toc, message, 2);
        }
    }


    public class MazeTreasureOpenModel : Model
    {
        private proto.m_maze_treasure_open_toc message;

        public override bool Update()
        {
            if(message.result == (int)proto.ResultTips.succeed)
            {
                UICheckerboard parent = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_CheckerBoard) as UICheckerboard;
                // SetInfo runs before the award panel opens, so the board already shows the new
                // state.
                parent.SetInfo(message.maze_state);
                if (message.player_change.Count > 0)
                {
                    GetPlayerInfoModel gpm = new GetPlayerInfoModel();
                    gpm.setData(message.player_change[0]);
                    mySingleton<MyModelManager>.Instance.AddModel(gpm, false);
                }
                GiftConfig gc = new GiftConfig();
                // Converts the reply's goods list into parallel id and count arrays. An empty list
                // gives empty arrays, and the panel still opens.
                int[] goods_id = new int[message.goods_type_list.Count];
                int[] goods_num = new int[message.goods_type_list.Count];
                for (int i = 0; i < message.goods_type_list.Count; i++)
                {
                    goods_id[i] = message.goods_type_list[i].goods_tid;
                    goods_num[i] = message.goods_type_list[i].num;
                }
                gc.goods_id = goods_id;
                gc.goods_num = goods_num;
                if (gc.goods_id != null)
                {

                    UIAwardPanel uiap = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_AwardPanel, (int)LayerDepth.NormalUI) as UIAwardPanel;
                    uiap.SetTitle(mySingleton<MyLanguageManager>.Instance.GetSysText("lucky_award_panel_title"));
                    // The coin fields come from the new GiftConfig, and this method never sets
                    // them.
                    uiap.SetAwards(new AwardData()
                    {
                        goods_tid = (int[])gc.goods_id.Clone(),
                        goods_num = (int[])gc.goods_num.Clone(),
                        arena_coin = gc.arena_score,
                        tower_coin = gc.tower_score,
                        coin = gc.coin
                    });
                    // The backpack list is requested again so it reflects the goods just received.
                    mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
                }

                // OpenBox runs last, after the award panel is shown.
                parent.OpenBox();
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
                mySingleton<MyNetManager>.Instance.activitycontroller.MazeState();
            }
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new proto.m_maze_treasure_open_toc();
            message = (proto.m_maze_treasure_open_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(Protocol.MSGID.m_maze_treasure_open_toc, message, 2);
        }
    }


    public class MazeRollTimesBuyModel : Model
    {
        private proto.m_maze_roll_times_buy_toc message;

        public override bool Update()
        {
            if(message.result == (int)proto.ResultTips.succeed)
            {
                UICheckerboard parent = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_CheckerBoard) as UICheckerboard;
                // A successful purchase redraws the board from the returned state and queues the
                // first player change.
                parent.SetInfo(message.maze_state);
                if (message.player_change.Count > 0)
                {
                    GetPlayerInfoModel gpm = new GetPlayerInfoModel();
                    gpm.setData(message.player_change[0]);
                    mySingleton<MyModelManager>.Instance.AddModel(gpm, false);
                }
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new proto.m_maze_roll_times_buy_toc();
            message = (proto.m_maze_roll_times_buy_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(Protocol.MSGID.m_maze_roll_times_buy_toc, message, 2);
        }
    }


    public class MazeFailTimesBuyModel : Model
    {
        private proto.m_maze_fail_times_buy_toc message;

        public override bool Update()
        {
            if (message.result == (int)proto.ResultTips.succeed)
            {
                UICheckerboard parent = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_CheckerBoard) as UICheckerboard;
                // A successful purchase redraws the board from the returned state and queues the
                // first player change.
                parent.SetInfo(message.maze_state);
                if (message.player_change.Count > 0)
                {
                    GetPlayerInfoModel gpm = new GetPlayerInfoModel();
                    gpm.setData(message.player_change[0]);
                    mySingleton<MyModelManager>.Instance.AddModel(gpm, false);
                }
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new proto.m_maze_fail_times_buy_toc();
            message = (proto.m_maze_fail_times_buy_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(Protocol.MSGID.m_maze_fail_times_buy_toc, message, 2);
        }
    }


    public class MazeScoreAwardGetModel : Model
    {
        private proto.m_maze_score_award_get_toc message;

        public override bool Update()
        {
            if (message.result == (int)proto.ResultTips.succeed)
            {
                UICheckerboard parent = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_CheckerBoard) as UICheckerboard;
                
                // The player change is queued before GetAward tells the window which award_id was
                // claimed.
                if (message.player_change.Count > 0)
                {
                    GetPlayerInfoModel gpm = new GetPlayerInfoModel();
                    gpm.setData(message.player_change[0]);
                    mySingleton<MyModelManager>.Instance.AddModel(gpm, false);
                }
                parent.GetAward(message.award_id);
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new proto.m_maze_score_award_get_toc();
            message = (proto.m_maze_score_award_get_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(Protocol.MSGID.m_maze_score_award_get_toc, message, 2);
        }
    }
}
