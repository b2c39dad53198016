/*
 * Acts as the scene-wide access point: one component stores itself in a static field and looks up
 * every manager among its children. It then starts those managers in a fixed order. Other classes
 * reach each manager through GetInstance and the getters, so these lookups must finish before
 * anything asks. Startup loads the JSON, lets each manager parse its part, builds the UI and the
 * object pool, then starts RegenManager. Later, pause and quit events save the player and open or
 * close the Igaworks session.
 */
using UnityEngine;
using System.Collections;

public class Static : MonoBehaviour 
{
    /// <summary>
    /// Stays null until Awake runs, so GetInstance returns null before then or when no Static is in
    /// the scene.
    /// </summary>
    private static Static _instance = null;
    public static Static GetInstance
    {
        get{
            return _instance;
        }
    }

    /// <summary>
    /// The live player whose record the other managers read and write, and the object passed to
    /// Save.SaveInfo.
    /// </summary>
    public PlayerController PlayerC;

    public PlayerController PlayerCopy;  //레벨에 맞게 일단 저장 해놓는 장소

    private QuestManager quest_manager = null;
    private WeaponManager weapon_manager = null;
    private FriendManager friend_manager = null;
    private GrowthManager growth_manager = null;
    private StoreManager store_manager = null;
    private UIManager ui_manager = null;
    private JsonManager json_manager = null;
    private NetworkManager network_manager = null;
    private PoolManager pool_manager = null;
    private RegenManager regen_manager = null;
    private DataManager data_manager = null;
    private ReviveManager revive_manager = null;
    private MsgBoxManager msgbox_manager = null;
    private RewardManager reward_manager = null;
    private SoundManager sound_manager = null;
    private SkillManager skill_manager = null;
    private PurchaserManager purchaser_manager = null;
    private OneStoreInAppManager onestore_manager = null;
    private CostumeManager costume_manager = null;
    private EventManager event_manager = null;
    private DungeonManager dungeon_manager = null;
    private LanguageManager language_manager = null;
    private TextManager text_manager = null;

    private UnityAds unity_ads = null;
    private AdMob admob = null;
    private MYGPGS mygpgs = null;
    private CommonLogic common_logic = null;
    private Igaworks iga_works = null;

    /// <summary>
    /// Seeds Unity's Random from the clock ticks cast to int, so each run gets a different
    /// sequence. _instance is assigned before any Parser runs because parsers such as
    /// RewardManager.Parser reach the JSON manager through Static.GetInstance.
    /// </summary>
    void Awake()
    {
        // 단일 인스턴스 선택.
        Random.InitState((int)System.DateTime.Now.Ticks);
        _instance = this;

        // GetComponentInChildren searches this object and its children and returns null for a type
        // it cannot find. The calls below use these fields without a null check.
        quest_manager = GetComponentInChildren<QuestManager>();
        weapon_manager = GetComponentInChildren<WeaponManager>();
        friend_manager = GetComponentInChildren<FriendManager>();
        growth_manager = GetComponentInChildren<GrowthManager>();
        store_manager = GetComponentInChildren<StoreManager>();
        ui_manager = GetComponentInChildren<UIManager>();
        json_manager = GetComponentInChildren<JsonManager>();
        network_manager = GetComponentInChildren<NetworkManager>();
        pool_manager = GetComponentInChildren<PoolManager>();
        regen_manager = GetComponentInChildren<RegenManager>();
        data_manager  = GetComponentInChildren<DataManager>();
        revive_manager = GetComponentInChildren<ReviveManager>();
        msgbox_manager = GetComponentInChildren<MsgBoxManager>();
        reward_manager = GetComponentInChildren<RewardManager>();
        sound_manager = GetComponentInChildren<SoundManager>();
        skill_manager = GetComponentInChildren<SkillManager>();
        common_logic = GetComponentInChildren<CommonLogic>();
        purchaser_manager = GetComponentInChildren<PurchaserManager>();
        costume_manager = GetComponentInChildren<CostumeManager>();
        event_manager = GetComponentInChildren<EventManager>();
        dungeon_manager = GetComponentInChildren<DungeonManager>();
        language_manager = GetComponentInChildren<LanguageManager>();
        text_manager = GetComponentInChildren<TextManager>();

        unity_ads = GetComponentInChildren<UnityAds>();
        admob = GetComponentInChildren<AdMob>();
        mygpgs = GetComponentInChildren<MYGPGS>();
        iga_works = GetComponentInChildren<Igaworks>();

        // The JSON data must be set and parsed before any manager's Parser, since each one reads
        // its section through json_manager.
        json_manager.DataSet();
        json_manager.Parse();

        quest_manager.Parser();
        weapon_manager.Parser();
        regen_manager.Parser();
        friend_manager.Parser();
        growth_manager.Parser();
        store_manager.Parser();
        reward_manager.Parser();
        skill_manager.Parser();
        costume_manager.Parser();
        event_manager.Parser();
        dungeon_manager.Parser();
        text_manager.Parser();

        ui_manager.SetUI();

        friend_manager.SetFriendFunc();

        // Runs after text_manager.Parser and SetUI, so the text entries are loaded and the UI has
        // been set up by then.
        ui_manager.SetUIText();

        // The pool is created before RegenManager.StartLogic, which is the last manager call here.
        pool_manager.ObjCreate();

        regen_manager.StartLogic();
        // Keeps the screen from dimming and caps the frame rate at 60.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// Unity runs the Awake of every object active at load before any Start, so SoundManager has
    /// already bound its sources when the music begins.
    /// </summary>
    void Start()
    {
        sound_manager.RunBgm(SOUND.BGM.NORMAL);
    }

    public QuestManager GetQuestManager()
    {
        return quest_manager;
    }

    public WeaponManager GetWeaponManager()
    {
        return weapon_manager;
    }

    public FriendManager GetFriendManager()
    {
        return friend_manager;
    }

    public GrowthManager GetGrowthManager()
    {
        return growth_manager;
    }

    public StoreManager GetStoreManager()
    {
        return store_manager;
    }

    public UIManager GetUIManager()
    {
        return ui_manager;
    }

    public JsonManager GetJsonManager()
    {
        return json_manager;
    }

    public NetworkManager GetNetworkManager()
    {
        return network_manager;
    }

    public PoolManager GetPoolManager()
    {
        return pool_manager;
    }

    public RegenManager GetRegenManager()
    {
        return regen_manager;
    }

    public DataManager GetDataManager()
    {
        return data_manager;
    }

    public ReviveManager GetReviveManager()
    {
        return revive_manager;
    }

    public MsgBoxManager GetMsgBoxManager()
    {
        return msgbox_manager;
    }

    public RewardManager GetRewardManager()
    {
        return reward_manager;
    }

    public SoundManager GetSoundManager()
    {
        return sound_manager;
    }

    public SkillManager GetSkillManager()
    {
        return skill_manager;
    }

    public PurchaserManager GetPurchaserManager()
    {
        return purchaser_manager;
    }

    public CostumeManager GetCostumeManager()
    {
        return costume_manager;
    }

    public EventManager GetEventManager()
    {
        return event_manager;
    }

    public DungeonManager GetDungeonManger()
    {
        return dungeon_manager;
    }

    public UnityAds GetUnityAds()
    {
        return unity_ads;
    }

    public AdMob GetAdmob()
    {
        return admob;
    }

    public CommonLogic GetCommonLogic()
    {
        return common_logic;
    }

    public MYGPGS GetMygps()
    {
        return mygpgs;
    }

    public LanguageManager GetLanguageManager()
    {
        return language_manager;
    }

    public TextManager GetTextManager()
    {
        return text_manager;
    }

    public Igaworks GetIgaWorks()
    {
        return iga_works;
    }

    /// <summary>
    /// Does nothing until a save has loaded, so quitting before load skips both the save and the
    /// session end.
    /// </summary>
    void OnApplicationQuit()
    {
        if (Save.IsLoad() == false)
            return;

        Save.SaveInfo(Static.GetInstance.PlayerC);
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession();
    }

    /// <summary>
    /// Unity calls this on both pause and resume. Either way the player is saved and the server
    /// time check is scheduled, while a pause ends the Igaworks session and a resume starts it.
    /// Nothing happens before a save has loaded.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (Save.IsLoad() == false)
            return;

        Save.SaveInfo(Static.GetInstance.PlayerC);

        StartCoroutine(RunServerTimeLogic());

        if (pause)
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession();
        else
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
    }

    /// <summary>
    /// Waits three seconds of scaled game time, since WaitForSeconds follows Time.timeScale, before
    /// asking NetworkManager for the server time.
    /// </summary>
    IEnumerator RunServerTimeLogic()
    {
        yield return new WaitForSeconds(3.0f);

        Static.GetInstance.GetNetworkManager().GetServerTimeLogic();
    }
}
