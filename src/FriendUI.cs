/*
 * Drives the friend screen together with the in-game friend figures and their cooldown bars. SetUI
 * collects widgets by object name from three roots and wires each upgrade button to the friend
 * manager. A successful upgrade plays a sound, redraws the panel and the figures, and saves the
 * player. SetData writes names, scripts, images and unlock labels, and ShowFriendInfo writes the
 * level-dependent values. FriendBarInfo redraws cooldown fill and countdown text from the player's
 * delay record. Lists are indexed by the integer value of PLAYER.FRIEND_TYPE, so hierarchy order
 * must follow that enum.
 */
using UnityEngine;
using UI;
using ETC;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Parallel per-friend widget lists. Index i belongs to the friend type whose value is i.
/// </summary>
public class FriendUIInfoCon
{
	public List<Image> friend_imgs =new List<Image>();
	public List<Text> friend_names =new List<Text>();
	public List<Text> friend_scripts =new List<Text> ();
	public List<Text> friend_levels =new List<Text> ();
	public List<Text> friend_times =new List<Text> ();
	public List<Text> friend_attack =new List<Text> ();
	public List<Text> friend_upgradetexts =new List<Text> ();
	public List<Text> free_text =new List<Text> ();

	public List<Button> friend_buttons=new List<Button>();
}

public class FriendUI : MonoBehaviour {


	public GameObject FriendPanel;
	public GameObject FriendObj;
	public GameObject FriendBar;

	

	FriendUIInfoCon FriendInfoCon =new FriendUIInfoCon();
	List<GameObject> Friends =new List<GameObject>();
	List<GameObject> FriendBars =new List<GameObject>();
	/// <summary>
	/// Cooldown widgets named Front, in the order they are found under FriendBar.
	/// </summary>
	List<CoolTimeButton> FriendCoolTimeButton =new List<CoolTimeButton>();
	
	
	List<Text> FriendBarTexts =new List<Text>();
	public void SetUI()
	{
		
		Image [] images =FriendPanel.GetComponentsInChildren<Image>(true);
		
		foreach (Image tempimage in images) 
		{
			switch (tempimage.name)
			{
			case "FriendImg":
				FriendInfoCon.friend_imgs.Add(tempimage);
				
				break;
			}
		}
		
		
		Text[] texts =FriendPanel.GetComponentsInChildren<Text>(true);
		
		foreach (Text temptext in texts) 
		{
			switch (temptext.name)
			{
			case "FriendName":
				FriendInfoCon.friend_names.Add(temptext);
				
				break;
			case "FriendLevel":
				FriendInfoCon.friend_levels.Add(temptext);
				
				break;
			case "FriendAbility":
				FriendInfoCon.friend_scripts.Add(temptext);
				break;
			case "UpgradeJewelText":
				FriendInfoCon.friend_upgradetexts.Add(temptext);
				break;
			case "FriendTime":
				FriendInfoCon.friend_times.Add(temptext);
				break;
			case "FriendAttack":
				FriendInfoCon.friend_attack.Add(temptext);
				break;
			
			case "FreeText":
				FriendInfoCon.free_text.Add(temptext);
				break;
				
			}
		}
		Button[] buttons =FriendPanel.GetComponentsInChildren<Button>(true);
		// index counts only FriendButton matches, so other buttons under the panel do not shift
		// which friend type a listener upgrades. friendIndex freezes the current count for its
		// closure.
		int index =0;
		foreach (Button tempbut in buttons) 
		{
			
			switch (tempbut.name)
			{
			case "FriendButton":
				int friendIndex =index;
				
				FriendInfoCon.friend_buttons.Add(tempbut);
				tempbut.onClick.AddListener(()=>{
					// When the upgrade is refused, nothing is refreshed or saved. ShowIngameFriend
					// is called because a level rising from 0 makes the figure appear.
					if (Static.GetInstance.GetFriendManager().UpgradeFriend((PLAYER.FRIEND_TYPE)friendIndex))
					{
						Static.GetInstance.GetSoundManager().OneShotOtherSound(SOUND.OTHER.UPGRADE);
						ShowFriendInfo();
						ShowIngameFriend();
						Save.SaveInfo(Static.GetInstance.PlayerC);
					}
				});
				index ++;
				break;
							

			}
		}

		Transform[] friendtrans =FriendObj.GetComponentsInChildren<Transform>(true);
		foreach (Transform tempfriend in friendtrans) 
		{
			switch (tempfriend.name)
			{
			// Figures are matched by fixed names and stored in hierarchy order. ShowIngameFriend
			// and GetFriendPos treat that order as friend type order.
			case "Burtler":
			case "Monk":
			case "Magician":
			case "Priest":
			case "Warlock":
				Friends.Add(tempfriend.gameObject);
				break;
			}
		}
		RectTransform[] barrtans =FriendBar.GetComponentsInChildren<RectTransform>(true);
		foreach (RectTransform temptrans in barrtans) 
		{
			switch (temptrans.name)
			{
			case "BurtlerBar":
			case "MonkBar":
			case "MagicianBar":
			case "PriestBar":
			case "WarlockBar":
				FriendBars.Add(temptrans.gameObject);
				break;
			}
		}
		CoolTimeButton[] barimgs_cool =FriendBar.GetComponentsInChildren<CoolTimeButton>(true);
		foreach (CoolTimeButton cool in barimgs_cool) 
		{
			switch (cool.name)
			{
			case "Front":
				FriendCoolTimeButton.Add(cool);
				break;
			}
		}
		Text[] barbtext =FriendBar.GetComponentsInChildren<Text>(true);

		foreach (Text text in barbtext) 
		{
			switch (text.name)
			{
			case "BarText":
				FriendBarTexts.Add(text);
				
				break;
			}
		}
		
	}
	public void SetData()
	{
		Dictionary<PLAYER.FRIEND_TYPE,FriendInfo> tempinfo =Static.GetInstance.GetFriendManager().FriendContainer;
		
		// Friend types come from casting the loop index, so the container's keys are expected to
		// be the values 0 to Count-1.
		for(int i=0;i<tempinfo.Count;i++)
		{
			PLAYER.FRIEND_TYPE friendtype=(PLAYER.FRIEND_TYPE)i;
			
			
			if(i<FriendInfoCon.friend_imgs.Count)
			{
				FriendInfoCon.friend_imgs[i].sprite =Static.GetInstance.GetDataManager().GetFriendPanelImg(i);
			}
			if(i<FriendInfoCon.friend_names.Count)
			{
				FriendInfoCon.friend_names[i].text =Static.GetInstance.GetFriendManager().GetFriendName(friendtype);
			}
			if(i<FriendInfoCon.friend_scripts.Count)
			{
				FriendInfoCon.friend_scripts[i].text =Static.GetInstance.GetFriendManager().GetFriendScript(friendtype);
			}
			if(i<FriendInfoCon.free_text.Count)
			{
				if(Static.GetInstance.GetLanguageManager().IsLang(LANGUAGE.KOREAN))
				{
					// The unlock stage steps by 200 per friend. Index 0 shows 100, index 1 shows
					// 300 and index 4 shows 900.
					FriendInfoCon.free_text[i].text =string.Format("{0} 스테이지 1LV 무료지급",100+ i*200);
				}
				else
				{
					FriendInfoCon.free_text[i].text =string.Format("{0} stages 1LV free of charge",100+ i*200);
				}
			}
		}
		

		
		// Shows or hides the figures right after the data is set, based on the recorded levels.
		ShowIngameFriend();
	}
	public void ShowFriendInfo()
	{
		Dictionary<PLAYER.FRIEND_TYPE,FriendInfo> tempinfo =Static.GetInstance.GetFriendManager().FriendContainer;
		
		for(int i=0;i<tempinfo.Count;i++)
		{
			PLAYER.FRIEND_TYPE friendtype=(PLAYER.FRIEND_TYPE)i;
			
			if(i<FriendInfoCon.friend_levels.Count)
			{
				FriendInfoCon.friend_levels[i].text =string.Format("Lv {0}",Static.GetInstance.GetFriendManager().GetStrFriendLevel(friendtype));
			}
			if(i<FriendInfoCon.friend_times.Count)
			{

				if(friendtype==PLAYER.FRIEND_TYPE.WARLOCK)

					FriendInfoCon.friend_times[i].text =Static.GetInstance.GetTextManager().GetText(26);
				else
				{
					
					// Times are stored in tenths of a second, so 35 prints as 3.5 with one
					// decimal. A time of zero or less clears the label.
					float time =Static.GetInstance.GetFriendManager().GetFriendTime(friendtype)/10f;
					if(time > 0)
					{
						if(Static.GetInstance.GetLanguageManager().IsLang(LANGUAGE.KOREAN))
						{

							FriendInfoCon.friend_times[i].text =string.Format("{0:F1}초 마다 발동",time);
						}
						else
						{
							FriendInfoCon.friend_times[i].text =string.Format("Run every {0:F1}seconds",time);
						}
					}
					else
						FriendInfoCon.friend_times[i].text ="";
				}
		
			}
			if(i<FriendInfoCon.friend_attack.Count)
			{	
				float attack =Static.GetInstance.GetFriendManager().GetFriendAttack(friendtype);
				if(friendtype==PLAYER.FRIEND_TYPE.WARLOCK)
				{
					// The warlock's range runs from attack minus its base attack up to attack. For
					// example, attack 12 with base 5 shows "7 ~ 12%".
					int baseAttack=tempinfo[friendtype].attack;
					if(Static.GetInstance.GetLanguageManager().IsLang(LANGUAGE.KOREAN))
					{
						FriendInfoCon.friend_attack[i].text  =string.Format("몬스터 체력의 \n{0} ~ {1}%",attack-baseAttack,attack);
					}
					else
					{
						FriendInfoCon.friend_attack[i].text  =string.Format("{0} ~ {1}% of monster's hp",attack-baseAttack,attack);
					}
				}
				else if(friendtype==PLAYER.FRIEND_TYPE.BUTLER)
					FriendInfoCon.friend_attack[i].text =Static.GetInstance.GetTextManager().GetText(27);
				else if (friendtype == PLAYER.FRIEND_TYPE.PRIEST)
				{
					// The priest shows an effect time stored in tenths of a second. For example,
					// 45 prints as 4.5.
					int value= Static.GetInstance.GetFriendManager().GetFriendValue(friendtype);
					if(Static.GetInstance.GetLanguageManager().IsLang(LANGUAGE.KOREAN))
					{
						FriendInfoCon.friend_attack[i].text =string.Format("버프시간 {0:F1}초",value/10f);
					}
					else
					{
						FriendInfoCon.friend_attack[i].text =string.Format("EffectTime {0:F1}Second",value/10f);
					}
				}
				else
				{
					if(attack >0)
					{
						if(Static.GetInstance.GetLanguageManager().IsLang(LANGUAGE.KOREAN))
						{
							FriendInfoCon.friend_attack[i].text =string.Format("엘 공격력의 {0}%",attack);
						}
						else
						{
							FriendInfoCon.friend_attack[i].text =string.Format("{0}% of El attack power",attack);
						}
					}
					else
						FriendInfoCon.friend_attack[i].text ="";
					
				}
				
			}
			if(i<FriendInfoCon.friend_upgradetexts.Count)
			{

				FriendInfoCon.friend_upgradetexts[i].text =Static.GetInstance.GetFriendManager().GetStrFriendJewel(friendtype);
			}
			
		}
		
	}
	public	void FriendBarInfo()
	{
		
		// Needs FriendDelays, FriendBarTexts and the friend time data to cover every index of
		// FriendCoolTimeButton.
		for(int i=0;i<FriendCoolTimeButton.Count;i++)
		{
			int tiem = Static.GetInstance.PlayerC.record.FriendDelays[i];
			
			int maxtime = Static.GetInstance.GetFriendManager().GetFriendTime((PLAYER.FRIEND_TYPE)i);
			
			// The fill is the elapsed share of the cooldown. A remaining delay of 30 out of a
			// maximum of 120 gives 1 - 0.25 = 0.75.
			float tempcool =1f- (float)tiem/maxtime;
			
			FriendCoolTimeButton[i].ShowCoolTime(tempcool);
			
			// A zero delay shows "on", and the label is written only when it differs. Cooldowns
			// under 100 tenths show one decimal, so 45 shows "4.5". Longer cooldowns are rounded
			// to whole seconds.
			if(tiem == 0)
			{
				if(FriendBarTexts[i].text != "on")
					FriendBarTexts[i].text = "on"; 
			}
			else if(maxtime < 100)
			{
				FriendBarTexts[i].text = string.Format("{0:F1}",tiem/10f); 
			}
			else
				FriendBarTexts[i].text = string.Format("{0:F0}",tiem/10f); 
			
		}
		
	}

	public void ShowIngameFriend()
	{

		// Checks five fixed slots against the recorded levels. FriendBars needs an entry for every
		// index that Friends has.
		for(int i=0;i<5;i++)
		{
			int level =Static.GetInstance.PlayerC.record.FriendLevels[i];
			if(level > 0)
			{

				if(Friends.Count > i)
				{
					Friends[i].SetActive(true);
					// The warlock never turns its bar on here, although the else branch can still turn
					// it off.
					if(i != (int)PLAYER.FRIEND_TYPE.WARLOCK)
					FriendBars[i].SetActive(true);
				}
			}
			else
			{
				if(Friends.Count > i)
				{
					Friends[i].SetActive(false);
					FriendBars[i].SetActive(false);
				}
				
			}
		}



	}
	public Transform GetFriendPos(PLAYER.FRIEND_TYPE ftype)
	{
		// Throws when the figure list is shorter than the type value.
		return Friends[(int)ftype].transform;
	}




}
