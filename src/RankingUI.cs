/*
 * Sets up the ranking and options panel: SetUI finds the panel's named widgets and stores the
 * sound widgets in a SoundUI. It also wires the leaderboard, login, cloud save and load, language
 * and sound buttons. SetData and ShowData fill labels from the text manager and player info, while
 * CheckImgSet and ShowTextData let other code show the current mute and volume state. SetUI must
 * run first, since SetData dereferences buttons that only SetUI assigns.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class RankingUI : MonoBehaviour {
    public GameObject		RankPanel;

    private Button          RankingButton;
    private Button          LoginButton;
    private Button          SaveButton;
    private Button          LoadButton;
    private Text            GoogleExplainText;

    private List<Text>      DynamicTexts        = new List<Text>();
    private SoundUI         SoundUIs            = new SoundUI();

    public void SetData()
    {
        // Each label is read through the text manager by its entry number on every call, so the
        // panel shows whatever that manager currently returns.
        LoginButton.gameObject.GetComponentInChildren<Text>().text = Static.GetInstance.GetTextManager().GetText(46);
        SaveButton.gameObject.GetComponentInChildren<Text>().text = Static.GetInstance.GetTextManager().GetText(47);
        LoadButton.gameObject.GetComponentInChildren<Text>().text = Static.GetInstance.GetTextManager().GetText(48);
        GoogleExplainText.text = Static.GetInstance.GetTextManager().GetText(86);
    }

    public void SetUI() {
		Text[] Texts = RankPanel.GetComponentsInChildren<Text>(true);
        foreach (Text text in Texts)
		{
			switch (text.name)
			{
	            case "DynamicText":
	                DynamicTexts.Add(text);
	                break;
	            case "BarText":
	                SoundUIs.VolumeTexts.Add(text);
	                break;
	            case "GoogleExplainText":
	                GoogleExplainText = text;
	                break;
            }
		}
		
		
		Button[] Buttons = RankPanel.GetComponentsInChildren<Button>(true);
        foreach (Button button in Buttons)
		{
			switch (button.name)
			{
	            case "RankButton":
	                RankingButton = button;
	                RankingButton.onClick.AddListener(() => {
	               
	                Static.GetInstance.GetMygps().ShowLeaderBoard();
	                });
	                break;
	            case "Login":
	                LoginButton = button;
	                LoginButton.onClick.AddListener(() => {
						
						Static.GetInstance.GetMygps().SignOut();
						Static.GetInstance.GetMygps().Login();
	                });
	                break;
	            case "SaveButton":
	                SaveButton = button;
	                SaveButton.onClick.AddListener(() => {
					   
						Static.GetInstance.GetMygps().SaveToCloudButton();
	                });
	                break;
	            case "LoadButton":
	                LoadButton = button;
	                LoadButton.onClick.AddListener(() => {
					   
						Static.GetInstance.GetMygps().LoadToCloudButton();
	                });
	                break;
	            case "KoreanButton":
	                // Language buttons are wired but not kept in fields, since nothing else in
	                // this class refers to them.
	                button.onClick.AddListener(() => {
	                    Static.GetInstance.GetLanguageManager().LanguageChange(ETC.LANGUAGE.KOREAN);
	                });
	                break;
	            case "EnglishButton":
	                button.onClick.AddListener(() => {
	                    Static.GetInstance.GetLanguageManager().LanguageChange(ETC.LANGUAGE.ENGLISH);
	                });
	                break;
	            case "MinusButton":
	                // The sound lists grow in hierarchy order and are later indexed by
	                // PLAYER.SOUNDOPTION, so the n-th control of each kind found must belong to
	                // the option whose enum value is n.
	                SoundUIs.MinusButton.Add(button);
	                break;
	            case "PlusButton":
	                SoundUIs.PlusButton.Add(button);
	                break;
	            case "MuteButton":
	                SoundUIs.MuteButton.Add(button);
	                break;
	        }
        }

		Image[] images = RankPanel.GetComponentsInChildren<Image>(true); 
        foreach (Image image in images)
		{
			switch (image.name)
			{
	            case "MuteImage":
	                SoundUIs.CheckImg.Add(image);
	                break;
	        }
        }

		CoolTimeButton[] CoolTimes = RankPanel.GetComponentsInChildren<CoolTimeButton>(true); 
        foreach (CoolTimeButton button in CoolTimes)
		{
			switch (button.name)
			{
	            case "FrontBar":
	                SoundUIs.VolumeBars.Add(button);
	                break;
	        }
        }

        // Sound //

        SoundUIs.MinusButton[(int)PLAYER.SOUNDOPTION.BGM].onClick.AddListener(() => {
            // The minus and plus buttons pass -1 and 1 to the sound manager, one step per click.
            Static.GetInstance.GetSoundManager().SetBgmVolume(-1);
        });
        SoundUIs.PlusButton[(int)PLAYER.SOUNDOPTION.BGM].onClick.AddListener(() => {
            Static.GetInstance.GetSoundManager().SetBgmVolume(1);
        });
        SoundUIs.MuteButton[(int)PLAYER.SOUNDOPTION.BGM].onClick.AddListener(() =>
        {
            // Mute flips the flag stored in the player record first, then SetBgmMute is called so
            // the sound manager acts on the new flag; the OTHER channel below follows the same
            // order.
            Static.GetInstance.PlayerC.record.SoundMute[(int)PLAYER.SOUNDOPTION.BGM] = !Static.GetInstance.PlayerC.record.SoundMute[(int)PLAYER.SOUNDOPTION.BGM];
            Static.GetInstance.GetSoundManager().SetBgmMute();
        });

        SoundUIs.MinusButton[(int)PLAYER.SOUNDOPTION.OTHER].onClick.AddListener(() => {
            Static.GetInstance.GetSoundManager().SetOtherVolume(-1);
        });
        SoundUIs.PlusButton[(int)PLAYER.SOUNDOPTION.OTHER].onClick.AddListener(() => {
            Static.GetInstance.GetSoundManager().SetOtherVolume(1);
        });
        SoundUIs.MuteButton[(int)PLAYER.SOUNDOPTION.OTHER].onClick.AddListener(() =>
        {
            Static.GetInstance.PlayerC.record.SoundMute[(int)PLAYER.SOUNDOPTION.OTHER] = !Static.GetInstance.PlayerC.record.SoundMute[(int)PLAYER.SOUNDOPTION.OTHER];
            Static.GetInstance.GetSoundManager().SetOtherMute();
        });

    }
	/// <summary>
	/// Shows the mute marker for the given option when Set is true and hides it otherwise.
	/// </summary>
	public void CheckImgSet(PLAYER.SOUNDOPTION soption, bool Set) {
        SoundUIs.CheckImg[(int)soption].gameObject.SetActive(Set);
	}
	
	public void ShowTextData(PLAYER.SOUNDOPTION soption, int value) {
	    // value is read as a level out of 100: 40 fills the bar to 0.4 and prints "40/100"; the
	    // float cast keeps 40/100 from becoming the integer 0.
	    SoundUIs.VolumeBars[(int)soption].ShowCoolTime(((float)value / 100));
	    SoundUIs.VolumeTexts[(int)soption].text = string.Format("{0}/100", value);
	}
	
	public void ShowData() {
	    // Only the first DynamicText is filled, with the player's GoogleId; any further
	    // DynamicText widgets are left unchanged.
	    for (int i = 0; i < DynamicTexts.Count; i++)
        {
            switch (i) {
	            case 0:
	                DynamicTexts[i].text = string.Format("{0}", Static.GetInstance.PlayerC.info.GoogleId);
	                break;
            }
        }
    }
	

}
