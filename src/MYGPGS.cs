/*
 * Connects the game to Google Play Games for sign-in, leaderboards, achievements and cloud saves.
 * Awake activates the platform and fills the leaderboard and achievement id tables. FirstProcess
 * then waits until a successful Login has loaded the achievement states, and reports every stage
 * achievement the player's best stage already qualifies for. Saving and loading both open the same
 * saved-game slot with automatic conflict resolution, then continue through a chain of callbacks.
 * A load is applied only when it comes from another device and the player confirms it, and it
 * starts a 30-minute cooldown checked against server time.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SocialPlatforms;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using SimpleJSON;
using System;

public class MYGPGS : MonoBehaviour
{
    /// <summary>
    /// Pairs an achievement id with its state from the platform. AchievementInfo stays null until
    /// LoadData finds a loaded achievement whose id equals strkey.
    /// </summary>
    public class AchieveInfo
    {
        public string strkey;
        /// <summary>
        /// SendAchieve treats null here as "not loaded yet" and skips reporting.
        /// </summary>
        public IAchievement AchievementInfo;

        public AchieveInfo(string key)
        {
            strkey = key;
        }
    }

    static System.Action<bool> sw; 

    /// <summary>
    /// Set by the LoadAchievements callback in LoadData and polled by FirstProcess; it is never
    /// cleared again.
    /// </summary>
    bool bLoad;
    /// <summary>
    /// Indexed by the integer value of EGPGS.BOARD or by a raw int; position decides which
    /// leaderboard a value goes to.
    /// </summary>
    List<string> LeaderBoardIdList = new List<string>();
    /// <summary>
    /// Keyed by achievement enum; GPGSActivate fills it with 70 entries, one per value in
    /// AchieveStage.
    /// </summary>
    Dictionary<EGPGS.ACHIEVE, AchieveInfo> AchieveList = new Dictionary<EGPGS.ACHIEVE, AchieveInfo>();

    /// <summary>
    /// Stage thresholds in the same order as the achievement enum, since StartStageCheck casts the
    /// array index straight to EGPGS.ACHIEVE. The steps are 100 up to 4000, then 200 up to 10000,
    /// giving 70 entries.
    /// </summary>
    private int[] AchieveStage =
    {
        100,    200,    300,    400,    500,    600,    700,    800,    900,
        1000,   1100,   1200,   1300,   1400,   1500,   1600,   1700,   1800,   1900,
        2000,   2100,   2200,   2300,   2400,   2500,   2600,   2700,   2800,   2900,
        3000,   3100,   3200,   3300,   3400,   3500,   3600,   3700,   3800,   3900,
        4000,   4200,   4400,   4600,   4800,
        5000,   5200,   5400,   5600,   5800,
        6000,   6200,   6400,   6600,   6800,
        7000,   7200,   7400,   7600,   7800,
        8000,   8200,   8400,   8600,   8800,
        9000,   9200,   9400,   9600,   9800,
        10000,
    };


    /// <summary>
    /// Activation must come before the coroutine starts, because the stage check later reads
    /// AchieveList, which only GPGSActivate fills.
    /// </summary>
    void Awake()
    {
        GPGSActivate();
        StartCoroutine(FirstProcess());
    }

	void Start ()
    {
	}

    /// <summary>
    /// Checks authentication through the Play Games instance, while IsLogin uses Social.localUser.
    /// </summary>
    public void SignOut()
    {
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.SignOut();
        }
    }

    /// <summary>
    /// Polls once per second until LoadData's callback sets bLoad. If login never succeeds, it
    /// keeps waiting and never runs the stage check.
    /// </summary>
    IEnumerator FirstProcess()
    {
        while(!bLoad)
        {
            yield return new WaitForSeconds(1);
        }

        StartStageCheck();
    }

    /// <summary>
    /// Builds the platform configuration, makes Play Games the active Social platform and registers
    /// the id tables. Calling it a second time would throw from Dictionary.Add on the first
    /// duplicate achievement key.
    /// </summary>
    public void GPGSActivate()
    {
        // Saved games must be enabled here for PlayGamesPlatform.Instance.SavedGame in
        // CloudProcess to work.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
        .EnableSavedGames()
        .Build();
        // The configuration has to be set before Activate so that the activated instance uses it.
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        // Activate the Google Play Games platform


        LeaderBoardIdList.Add("YOUR_LEADERBOARD_ID_1");
        // List position is the index used by SendBoardScore and SpecialShowLeaderBoard, so the
        // order of these adds fixes which id each board index reaches.
        LeaderBoardIdList.Add("YOUR_LEADERBOARD_ID_2");

        // Each key maps to the achievement for the stage at the same position in AchieveStage.
        AchieveList.Add(EGPGS.ACHIEVE.STAGE100,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE100"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE200,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE200"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE300,		new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE300"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE400,		new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE400"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE500,		new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE500"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE600,		new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE600"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE700,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE700"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE800,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE800"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE900,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE900"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE1000,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE1000"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE1100,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE1100"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE1200,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE1200"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE1300,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE1300"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE1400,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE1400"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE1500,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE1500"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE1600,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE1600"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE1700,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE1700"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE1800,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE1800"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE1900,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE1900"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE2000,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE2000"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE2100,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE2100"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE2200,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE2200"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE2300,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE2300"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE2400,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE2400"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE2500,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE2500"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE2600,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE2600"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE2700,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE2700"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE2800,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE2800"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE2900,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE2900"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE3000,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE3000"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE3100,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE3100"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE3200,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE3200"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE3300,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE3300"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE3400,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE3400"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE3500,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE3500"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE3600,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE3600"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE3700,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE3700"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE3800,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE3800"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE3900,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE3900"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE4000,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE4000"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE4200,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE4200"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE4400,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE4400"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE4600,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE4600"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE4800,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE4800"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE5000,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE5000"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE5200,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE5200"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE5400,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE5400"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE5600,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE5600"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE5800,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE5800"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE6000,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE6000"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE6200,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE6200"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE6400,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE6400"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE6600,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE6600"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE6800,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE6800"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE7000,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE7000"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE7200,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE7200"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE7400,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE7400"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE7600,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE7600"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE7800,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE7800"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE8000,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE8000"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE8200,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE8200"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE8400,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE8400"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE8600,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE8600"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE8800,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE8800"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE9000,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE9000"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE9200,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE9200"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE9400,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE9400"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE9600,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE9600"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE9800,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE9800"));
        AchieveList.Add(EGPGS.ACHIEVE.STAGE10000,     new AchieveInfo("YOUR_ACHIEVEMENT_ID_STAGE10000"));
    }

    public bool IsLogin()
    {
        return Social.localUser.authenticated;
    }
    /// <summary>
    /// Authenticates once. If the user is already signed in, it returns without resending scores or
    /// reloading achievements.
    /// </summary>
    public void Login()
    {
        if (IsLogin())
        {
            return;
        }

        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                // On each successful sign-in, the stored play time and best stage are pushed to
                // their leaderboards.
                SendBoardScore(EGPGS.BOARD.PLAYTIME, Static.GetInstance.PlayerC.record.GetRecordData(PLAYER.RECORD.PLAYTIME));
                SendBoardScore(EGPGS.BOARD.MAX_STAGE, Static.GetInstance.PlayerC.record.GetRecordData(PLAYER.RECORD.MAX_STAGE));


                // Loading achievements sets bLoad, which releases FirstProcess to grant the stage
                // achievements.
                LoadData();
                // success로그인 완료
                Analytics.SetUserId(Social.localUser.id);
                // The platform user id goes both to analytics and into the player info.
                Static.GetInstance.PlayerC.info.GoogleId = Social.localUser.id;

                if (Static.GetInstance.PlayerC.IsTestAccount())
                {
                    Static.GetInstance.GetMsgBoxManager().InsertMsgBox("테스트계정 체크");
                }
                else
                {
                }
            }
            else
            {
                // 로그인 실패
            }
        });
    }

    /// <summary>
    /// Fetches all achievement states and attaches each one to the AchieveInfo with the same id.
    /// The inner loop stops at the first match. Ids missing from the response leave AchievementInfo
    /// as it was. Each call sets bLoad again.
    /// </summary>
    public void LoadData()
    {
        Social.LoadAchievements((IAchievement[] LoadList) =>
        {

            // AchieveInfo is a class, so this list holds the same objects as the dictionary, and
            // the assignments below update AchieveList itself.
            List<AchieveInfo> CurAchieveList = new List<AchieveInfo>(AchieveList.Values);
        if (CurAchieveList == null)
                return;

            for (int i = 0; i < LoadList.Length; i++)
            {
                for (int n = 0; n < CurAchieveList.Count; n++)
                {
                    if (CurAchieveList[n].strkey == LoadList[i].id)
                    {
                        CurAchieveList[n].AchievementInfo = LoadList[i];
                        break;
                    }
                }

            }
            bLoad = true;
        });
    }


    /// <summary>
    /// Converts the board enum to a list index and reports the value. The result of the report is
    /// ignored.
    /// </summary>
    public void SendBoardScore(EGPGS.BOARD BoardType, int Value)
    {
        int iBoard = (int)BoardType;


        // Any index at or past the list's end is dropped silently; for example, index 2 with two
        // ids sends nothing.
        if (LeaderBoardIdList.Count <= iBoard)
        {
            return;
        }
        Social.ReportScore(Value, LeaderBoardIdList[iBoard], (bool success) =>
        {
        });
        
    }

    /// <summary>
    /// Marks an achievement fully complete, but only when the user is signed in, the key exists,
    /// its state has been loaded and it is not already completed. This makes repeated calls from
    /// StartStageCheck cheap after the first success.
    /// </summary>
    public void SendAchieve(EGPGS.ACHIEVE AchieveType)
    {
        if (!IsLogin())
            return;
        if (!AchieveList.ContainsKey(AchieveType))
            return;
        if (AchieveList[AchieveType].AchievementInfo == null)
            return;
        if (AchieveList[AchieveType].AchievementInfo.completed)
            return;
        // Progress 100 means fully complete in the Social API.
        Social.ReportProgress(AchieveList[AchieveType].strkey, 100, (bool success) =>
        {
            if (success)
            {
                // Reloading updates the completed flags, so the next call for this achievement
                // returns early.
                LoadData();
            }
            else
            {
            }
        });
    }

    public void ShowLeaderBoard()
    {
        if (!IsLogin())
        {
            return;
        }

        Social.ShowLeaderboardUI();
    }

    /// <summary>
    /// Opens one specific leaderboard by list index. It casts the active Social platform to
    /// PlayGamesPlatform, which GPGSActivate made active.
    /// </summary>
    public void SpecialShowLeaderBoard(int type)
    {
        if (LeaderBoardIdList.Count <= type)
        {
            return;
        }

        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(LeaderBoardIdList[type]);
    }

    public void ShowAchievementUI()
    {
        if (!IsLogin())
        {
            return;
        }

        Social.ShowAchievementsUI();
    }


    /// <summary>
    /// Sends every achievement whose threshold the best stage has reached. For example, a best
    /// stage of 450 sends the achievements at indices 0 to 3 (stages 100 to 400), and 500 and above
    /// are skipped. Each call still passes through SendAchieve's filters.
    /// </summary>
    void StartStageCheck()
    {
        int iCurStage = Static.GetInstance.PlayerC.record.GetRecordData(PLAYER.RECORD.MAX_STAGE);

        for (int index = 0; index < AchieveStage.Length; index++)
        {
            if (iCurStage >= AchieveStage[index])
            {
                // The index is cast directly, so enum order must match AchieveStage order.
                SendAchieve((EGPGS.ACHIEVE)index);
            }
        }
    }

    /// <summary>
    /// Asks for confirmation using text 54, and SaveToCloud runs only if the player says yes.
    /// </summary>
    public void SaveToCloudButton()
    {
        Static.GetInstance.GetMsgBoxManager().InsertMsgBox(Static.GetInstance.GetTextManager().GetText(54), OBJ.MSGBOX_TYPE.YES_NO, SaveToCloud, null);
    }

    /// <summary>
    /// Lets a cloud load proceed only after the cooldown set by a previous successful load has
    /// passed.
    /// </summary>
    public void LoadToCloudButton()
    {
        // Positive means the cooldown is still running. For example, ten minutes after a load the
        // 30-minute window leaves 1200 seconds.
        TimeSpan TimeLeft = Static.GetInstance.PlayerC.record.CloudLoadTime - Static.GetInstance.GetNetworkManager().GetServerTime();
        if (TimeLeft.TotalSeconds <= 0)
        {
            Static.GetInstance.GetMsgBoxManager().InsertMsgBox(Static.GetInstance.GetTextManager().GetText(55), OBJ.MSGBOX_TYPE.YES_NO, LoadToCloud, null);
        }
        else
        {
            // Shows the remaining seconds with one decimal place.
            Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("데이터를 로드하시려면 {0:F1}초 남았습니다.\n1회 로드시 딜레이 30분이 부여됩니다.", TimeLeft.TotalSeconds) );
        }

    }

    // 데이터 변경을 원할경우 데이터를 구글 서버에 저장하는 기능
    public void SaveToCloud()
    {
        if (!IsLogin())        
            return;
        
        // Save and load both use this one slot name, so a load reads back whatever any device last
        // saved here.
        CloudProcess("SaveArcher3_EL", true);
    }

    // 데이터 변경을 원할경우 데이터를 구글 서버에서 불러오는 기능
    public void LoadToCloud()
    {
        
        if (!IsLogin())
            return;

        CloudProcess("SaveArcher3_EL", false);
    }

    /// <summary>
    /// Opens the named slot and branches on bSave only through the callback. Conflicts are settled
    /// automatically by keeping the version with the longest played time, so the played time
    /// written in SaveGame decides which copy wins.
    /// </summary>
    public void CloudProcess(string filename, bool bSave)
    {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

        if (bSave)
        {
            savedGameClient.OpenWithAutomaticConflictResolution(
            filename,
            DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime,
            OnSavedGameOpenedToSave);
        }
        else
        {
            savedGameClient.OpenWithAutomaticConflictResolution(
            filename,
            DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime,
            OnSavedGameOpenedToRead);
        }
    }


    /// <summary>
    /// Serializes the current player only if the slot opened successfully. If serialization returns
    /// null, nothing is written.
    /// </summary>
    void OnSavedGameOpenedToSave(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            byte[] SaveData = Save.GetDataBinary(Static.GetInstance.PlayerC);
            if (SaveData != null)
                SaveGame(game, SaveData, TimeSpan.FromSeconds(Static.GetInstance.PlayerC.record.GetRecordData(PLAYER.RECORD.PLAYTIME)));
        }
        else
        {
        }
    }


    /// <summary>
    /// Commits the bytes along with metadata holding the played time and a local-time description.
    /// </summary>
    void SaveGame(ISavedGameMetadata game, byte[] SaveData, TimeSpan totalPlayTime)
    {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

        SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();

        // This played time is what UseLongestPlaytime compares when later opens meet conflicting
        // copies.
        builder = builder
            .WithUpdatedPlayedTime(totalPlayTime)
            .WithUpdatedDescription("Saved game at " + DateTime.Now);

        SavedGameMetadataUpdate updatedMetadata = builder.Build();

        savedGameClient.CommitUpdate(game, updatedMetadata, SaveData, OnSavedGameWritten);
    }

    void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
        }
        else
        {
        }
    }

    /// <summary>
    /// A failed open shows a fixed failure message, and no data is read.
    /// </summary>
    void OnSavedGameOpenedToRead(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            LoadGameData(game);
        }
        else
        {
            Static.GetInstance.GetMsgBoxManager().InsertMsgBox("데이터 로드 실패");
        }
    }

    void LoadGameData(ISavedGameMetadata game)
    {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

        savedGameClient.ReadBinaryData(game, OnSavedGameDataRead);
    }

    /// <summary>
    /// Checks the read bytes and, if they are usable, offers to replace the current player with
    /// them. The data is treated as UTF-8 JSON with a UniqueDeviceId field and a RecordDatas array
    /// whose first element is shown as the max stage. Empty data shows text 56, and a failed read
    /// shows text 58.
    /// </summary>
    void OnSavedGameDataRead(SavedGameRequestStatus status, byte[] data)
    {
	    if (status == SavedGameRequestStatus.Success)
	    {
            string str = Encoding.UTF8.GetString(data);
            if(str == string.Empty)
            { 
                Static.GetInstance.GetMsgBoxManager().InsertMsgBox(Static.GetInstance.GetTextManager().GetText(56));
            }
            else
            {
                JSONNode jJson = JSON.Parse(str);
                string savedeviceuniqid = jJson["UniqueDeviceId"].Value;
                int SaveMaxStage = jJson["RecordDatas"][0].AsInt;

            // A load is offered only when the save came from a different device. A save from this
            // device falls through to text 57 and nothing is loaded.
            if(SystemInfo.deviceUniqueIdentifier != savedeviceuniqid)
            {
                string title, context;
                title = Static.GetInstance.GetTextManager().GetText(59);
                context = Static.GetInstance.GetTextManager().GetText(60);

                // Argument order differs from placement: {1} is the title, {0} the saved stage and
                // {2} the body text.
                Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[{1}]\n{0} Max Stage\n{2}", SaveMaxStage, title, context) , OBJ.MSGBOX_TYPE.YES_NO, () =>
                    {
                        // The original bytes are loaded, not the parsed JSON, which served only
                        // for the device check and the preview.
                        Save.BinaryLoadInfo(data, ref Static.GetInstance.PlayerC);

                        // After the player object is replaced, displays and derived values are
                        // rebuilt from the new data before play continues.
                        Static.GetInstance.PlayerC.record.Gold.ViewCheck();
                        Static.GetInstance.PlayerC.record.Attack.ViewCheck();
                        Static.GetInstance.PlayerC.record.RecordGold.ViewCheck();
                        Static.GetInstance.PlayerC.record.BestAttack.ViewCheck();
                        Static.GetInstance.GetUIManager().AllUpperUI();
                        Static.GetInstance.GetQuestManager().MakeEnemyGold();
                        Static.GetInstance.PlayerC.MakeStat();
                        Static.GetInstance.PlayerC.DataCopy(Static.GetInstance.PlayerCopy);
                        Static.GetInstance.PlayerC.BuffSet();
                        Static.GetInstance.PlayerC.FriendTimeSet();
                        Static.GetInstance.GetUIManager().GetFriendUI().ShowIngameFriend();
                        // Starts the 30-minute cooldown that LoadToCloudButton checks, based on
                        // server time rather than the device clock.
                        Static.GetInstance.PlayerC.record.CloudLoadTime = Static.GetInstance.GetNetworkManager().GetServerTime().AddMinutes(30);
                    }, null);
            }
            else
            {
                Static.GetInstance.GetMsgBoxManager().InsertMsgBox(Static.GetInstance.GetTextManager().GetText(57));
            }


            }
        }
        else
	    {
            Static.GetInstance.GetMsgBoxManager().InsertMsgBox(Static.GetInstance.GetTextManager().GetText(58));
        }



    }

}
