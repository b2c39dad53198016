/*
 * Loads per-stage first-clear rewards from the PLAYER JSON data and pays them out when a stage is
 * passed. Parser fills StageRewardContainer once at startup. StageRewardCheck later reads that
 * container together with the player's record, shows tip and reward message boxes, grants points,
 * gems, a speed buff and possibly a friend, and then saves. The record's RewardStage is the shared
 * state that keeps a reward from being paid twice. Parser must run before any check, or no stage
 * is ever found in the container.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class RewardManager : MonoBehaviour
{
    /// <summary>
    /// Keyed by the STAGE value of each row, and only stages with a row pay a reward.
    /// </summary>
    public Dictionary<int, StageRewardInfo> StageRewardContainer = new Dictionary<int, StageRewardInfo>();

    /// <summary>
    /// Reads every row of the StageReward array. Add throws if two rows share a STAGE value, so
    /// stage keys in the data must be unique. A second call would throw on the first row, because
    /// its key is already present.
    /// </summary>
    public void Parser()
    {
        var stage_reward_parse = Static.GetInstance.GetJsonManager().GetJsonObj(ETC.JSON_TYPE.PLAYER).GetSubName("StageReward");
        for (int i = 0; i < stage_reward_parse.Count; ++i)
        {
            StageRewardInfo stageInfo = new StageRewardInfo();

            int stage_key = stage_reward_parse[i]["STAGE"].AsInt;
            stageInfo.point = stage_reward_parse[i]["POINT"].AsInt;
            stageInfo.friend = stage_reward_parse[i]["FRIEND"].AsInt;
            stageInfo.buff = stage_reward_parse[i]["BUFF"].AsInt;
            stageInfo.jewel = stage_reward_parse[i]["JEWEL"].AsInt;

            StageRewardContainer.Add(stage_key, stageInfo);
        }
    }

    /// <summary>
    /// Work happens only for a stage above the record's RewardStage, so lower stages checked later
    /// are ignored. Example: with RewardStage 20, Stage 25 shows its tip and, if 25 has a row, pays
    /// it and sets RewardStage to 25. After that, a second call with 25, or any call with 22, does
    /// nothing.
    /// </summary>
    public void StageRewardCheck(int Stage)
    {
        int record_reward_stage = Static.GetInstance.PlayerC.record.RewardStage;

        bool IsFriendReward = false;
        if(record_reward_stage < Stage)
        {
            // Tip boxes depend only on the stage number and show even when the stage has no reward
            // row. Other stage numbers show no tip. RewardStage only advances inside the reward
            // branch below, so a tip stage without a row shows its tip again on each later check.
            switch(Stage)
            {
                case 5:
                    Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[Tip]\n{0}\n{1}", Static.GetInstance.GetTextManager().GetText(68), Static.GetInstance.GetTextManager().GetText(69)));
                    break;
                case 25:
                    Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[Tip]\n{0}\n{1}", Static.GetInstance.GetTextManager().GetText(70), Static.GetInstance.GetTextManager().GetText(71)));
                    break;
                case 55:
                    Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[Tip]\n{0}\n{1}", Static.GetInstance.GetTextManager().GetText(72), Static.GetInstance.GetTextManager().GetText(73)));
                    break;
                case 85:
                    Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[Tip]\n{0}\n{1}", Static.GetInstance.GetTextManager().GetText(74), Static.GetInstance.GetTextManager().GetText(75)));
                    break;
                case 100:
                    Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[Tip]\n{0}", Static.GetInstance.GetTextManager().GetText(76)));
                    break;
                case 145:
                    Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[Tip]\n{0}", Static.GetInstance.GetTextManager().GetText(77)));
                    break;
                case 200:
                    Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[Tip]\n{0}", Static.GetInstance.GetTextManager().GetText(78)));
                    break;
                case 300:
                    Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[Tip]\n{0}", Static.GetInstance.GetTextManager().GetText(79)));
                    break;
            }

            if(StageRewardContainer.ContainsKey(Stage) == true)
            {
                int point = StageRewardContainer[Stage].point;
                int friend = StageRewardContainer[Stage].friend;
                int jewel = StageRewardContainer[Stage].jewel;

                // Only Korean gets the built-in Korean sentence, and every other language gets the
                // English one. In both, Stage, point and jewel fill places 0 to 2, and text 80
                // fills the heading in place 3.
                if(Static.GetInstance.GetLanguageManager().IsLang(ETC.LANGUAGE.KOREAN))
                {
                    Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[{3}]\n{0} 스테이지 첫 클리어 보상\n{1} 포인트 와 {2} 보석을 지급하였습니다.\n스피드 버프도 지급되었습니다.", Stage, point, jewel,
                                                                                                                Static.GetInstance.GetTextManager().GetText(80)));
                }
                else
                {
                    Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[{3}]\n{0} First Clear Stage\n{1} Point And {2} Gems \nSpeed \u200B\u200Beffect were paid too", Stage, point, jewel,
                                                                                                                Static.GetInstance.GetTextManager().GetText(80)));
                }

                //보너스 보상 지급
                Static.GetInstance.PlayerC.AddPoint(point, true);
                Static.GetInstance.PlayerC.AddJewel(jewel, true);

                //스피드 버프 잠시 지급
                Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.SPEED_BUFF, 60 * 20);

                // Recorded before the friend step and the save, so the saved record already marks
                // this stage as rewarded.
                Static.GetInstance.PlayerC.record.RewardStage = Stage;

                // A negative FRIEND value means the stage gives no friend. Otherwise the friend is
                // offered only while its level in the record is still 0, so a friend the player
                // already has is not granted again. The same value serves both as an index into
                // FriendLevels and as a FRIEND_TYPE.
                if(friend >= 0 && Static.GetInstance.PlayerC.record.FriendLevels[friend] == 0)
                {
                    // Only the five listed types set IsFriendReward. Any other value gives no
                    // message and no upgrade.
                    switch((PLAYER.FRIEND_TYPE)friend)
                    {
                        case PLAYER.FRIEND_TYPE.BUTLER:
                            Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[{0}]\n{1}", Static.GetInstance.GetTextManager().GetText(80),
                                                                                                            Static.GetInstance.GetTextManager().GetText(81)));
                            IsFriendReward = true;
                            break;
                        case PLAYER.FRIEND_TYPE.MONK:
                            Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[{0}]\n{1}", Static.GetInstance.GetTextManager().GetText(80),
                                                                                                            Static.GetInstance.GetTextManager().GetText(82)));
                            IsFriendReward = true;
                            break;
                        case PLAYER.FRIEND_TYPE.MAGICIAN:
                            Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[{0}]\n{1}", Static.GetInstance.GetTextManager().GetText(80), 
                                                                                                            Static.GetInstance.GetTextManager().GetText(83)));
                            IsFriendReward = true;
                            break;
                        case PLAYER.FRIEND_TYPE.PRIEST:
                            Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[{0}]\n{1}", Static.GetInstance.GetTextManager().GetText(80), 
                                                                                                            Static.GetInstance.GetTextManager().GetText(84)));
                            IsFriendReward = true;
                            break;
                        case PLAYER.FRIEND_TYPE.WARLOCK:
                            Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[{0}]\n{1}", Static.GetInstance.GetTextManager().GetText(80),
                                                                                                            Static.GetInstance.GetTextManager().GetText(85)));
                            IsFriendReward = true;
                            break;
                    }
                }

                // UpgradeFriendProcess runs only after one of the friend messages has been queued,
                // so the box and the upgrade go together.
                if (IsFriendReward && Static.GetInstance.PlayerC.record.FriendLevels[friend] == 0)
                {
                    Static.GetInstance.GetFriendManager().UpgradeFriendProcess((PLAYER.FRIEND_TYPE)friend);
                }

                // Saves once, after points, gems, buff, RewardStage and any friend upgrade are
                // applied. A stage without a reward row reaches no save here.
                Save.SaveInfo(Static.GetInstance.PlayerC);
            }
        }
    }
}
