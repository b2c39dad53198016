/*
 * Hosts the title screen. Awake sets the version label and registers the start button handler,
 * which does the whole session set-up in one pass and hides this object. The handler loads the
 * saved player, clamps quest levels, copies data to the copy character, applies buffs, friend
 * timers and costume, opens the ranking or quest panel, and runs one-time reward or correction
 * steps keyed by RewardVersion. It then starts sound, login, ads and reward hooks, and IsStart
 * lets other code ask whether this has happened.
 */
using UnityEngine;
using ETC;
using UnityEngine.UI;

/******************************************************//**
 * @brief		시작 화면 UI Class
**********************************************************/
//게임 액티브를 키고 시작.
public class StartUI : MonoBehaviour 
{
	public Text VersionText;
	public Button StartButton;

	bool bStartEnter = false;

	void Awake()
    {
		StartButton.onClick.AddListener(delegate()
        {
			//처음 시작.

			Save.LoadInfo(ref Static.GetInstance.PlayerC);
            //999이슈.
            for (int i = 0; i < Static.GetInstance.PlayerC.record.QuestLevels.Length; i++)
            {
                // A quest level above 300 is set to 299; a level of exactly 300 is kept.
                if(300 < Static.GetInstance.PlayerC.record.QuestLevels[i])
                {
                    Static.GetInstance.PlayerC.record.QuestLevels[i] = 299;
                }
            }

			// Runs after the load and the clamp, so DataCopy works with the corrected record.
			Static.GetInstance.PlayerC.DataCopy(Static.GetInstance.PlayerCopy);

            Static.GetInstance.PlayerC.BuffSet();
            Static.GetInstance.PlayerC.FriendTimeSet();
            Static.GetInstance.GetUIManager().GetFriendUI().ShowIngameFriend();
            // From here on IsStart returns true, even though the panel switch and reward steps
            // below are still to come.
            bStartEnter = true;

			// bOption acts as a one-shot flag: it sends this start to the ranking panel and is
			// cleared, so the next start opens the quest panel.
			if (Static.GetInstance.PlayerC.info.bOption)
			{
				Static.GetInstance.GetUIManager().ShowPanel(UI.PANEL.RANKING);
                Static.GetInstance.PlayerC.info.bOption = false;
            }
			else 
			{
				Static.GetInstance.GetUIManager().ShowPanel(UI.PANEL.QUEST);
			}

			// Hiding the title object does not stop this handler; the remaining steps still run in
			// the same call.
			this.gameObject.SetActive(false);

			Static.GetInstance.GetSoundManager().SetSoundData();
            //챠트에 넘기기 위해서.
            UnityEngine.Analytics.Analytics.SetUserGender(UnityEngine.Analytics.Gender.Unknown);
            //MyGps.
            Static.GetInstance.GetMygps().Login();

            //보상 지급.
            //리뉴얼 보상.v9
            if (Static.GetInstance.PlayerC.record.RewardVersion <= 8)
            {
                // The version is raised before the grant so the message and reward are given once
                // per saved record.
                Static.GetInstance.PlayerC.record.RewardVersion = 9;
                
                if (Static.GetInstance.GetLanguageManager().IsLang(LANGUAGE.KOREAN))
                {
                    Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[2.0v 리뉴얼 기념]\n" +
                        " 50000 포인트와 1000보석을 지급합니다." +
                        "\n재미있게 즐겨주셔서 감사합니다."));
                }
                else
                {
                    Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[2.0 version]\n" +
                        " We will give you 50000 points and 1000 gems" +
                        "\nThank you for having fun."));

                }
                int addJewel = 1000;
                int addPoint = 50000;

                Static.GetInstance.PlayerC.AddJewel(addJewel, false);
                Static.GetInstance.PlayerC.AddPoint(addPoint, false);
            }
            //v11 버그수정으로 인한 포인트 보정.
            if (Static.GetInstance.PlayerC.record.RewardVersion <= 10)
            {
                // The checks run one after another: a record at version 8 or lower takes the step
                // above and then this one, ending at 11.
                Static.GetInstance.PlayerC.record.RewardVersion = 11;

                // A non-negative accumulated point record is copied into RecordPoint; a negative
                // one is replaced by int.MaxValue.
                if (0 <= Static.GetInstance.PlayerC.record.GetRecordData(PLAYER.RECORD.ACCUM_POINT))
                {
                    Static.GetInstance.PlayerC.record.RecordPoint = Static.GetInstance.PlayerC.record.GetRecordData(PLAYER.RECORD.ACCUM_POINT);
                }
                else
                {
                    Static.GetInstance.PlayerC.record.RecordPoint = int.MaxValue;
                }

                if (Static.GetInstance.GetLanguageManager().IsLang(LANGUAGE.KOREAN))
                {
                    Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format(
                        "[수능 종료]" +
                        "\n 수능 이벤트 쿠폰이 발급되었습니다." +
                        "\n 쿠폰은 <color=#DFDB58FF>2017_1123</color> 입니다. "
                        ));
                }
                else
                {
                    Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format(
                        "[EventDay]" +
                        "\n Republic of Korea Scholastic ability test Event coupon issued." +
                        "\n <color=#DFDB58FF>2017_1123</color>"));
                }
            }

            // The costume index from the record is applied to both the player and the copy
            // character so they match.
            Static.GetInstance.PlayerC.SetCostumData((PLAYER.COSTUME)Static.GetInstance.PlayerC.record.CostumeIndex);
            Static.GetInstance.PlayerCopy.SetCostumData((PLAYER.COSTUME)Static.GetInstance.PlayerC.record.CostumeIndex);

            // The COPY_CHAR skill being learned enables and starts the copy player; otherwise it is
            // hidden.
            if (0 < Static.GetInstance.PlayerC.record.SkillLevels[(int)SKILL.TYPE.COPY_CHAR])
            {
                Static.GetInstance.PlayerCopy.gameObject.SetActive(true);
                Static.GetInstance.PlayerCopy.StartThread();
            }
            else
            {
                Static.GetInstance.PlayerCopy.gameObject.SetActive(false);
            }

            //BGM 볼륨 제거.
            Static.GetInstance.GetSoundManager().SetBgmVolume(0);
            // These zero volumes are set after SetSoundData, so they are the values in effect when
            // start finishes.
            Static.GetInstance.GetSoundManager().SetOtherVolume(0);

            // An equip index of 0 is replaced by the weapon acquire count.
            if(0 == Static.GetInstance.PlayerC.record.WeaponEquipIndex)
            {
                Static.GetInstance.PlayerC.record.WeaponEquipIndex = Static.GetInstance.PlayerC.record.WeaponAcquireCount;
            }

            Static.GetInstance.GetDungeonManger().MakeDungeonEnterCountMax();

            Static.GetInstance.GetAdmob().Show();
            Static.GetInstance.PlayerC.MakeUniqueKey();

            //poproc API 적용.
            Static.GetInstance.GetIgaWorks().setAdpopcornRewardDelegate();
            Static.GetInstance.PlayerC.IGARewardKeyLoadContainer();
            
        });

        // The label reads "VER " followed by this string and " G".
        string Version = "2.10";
        this.VersionText.text = string.Format("VER {0} G", Version);
    }

    /// <summary>
    /// False until the start button handler has run.
    /// </summary>
    public bool IsStart()
    {
        return this.bStartEnter;
    }
}
