using UnityEngine;
using UI;
using ETC;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Holds the widgets of each upgrade row; index i is treated as PLAYER.GROWTH_TYPE i.
/// </summary>
public class GrowthUIInfoCon
{

	public List<Image> growth_imgs =new List<Image>();
	public List<Image> growth_currency_imgs =new List<Image>();
	public List<Text> growth_names =new List<Text>();
	public List<Text> growth_ability =new List<Text>();
	public List<Text> growth_levels =new List<Text>();
	public List<Text> growth_upgrades =new List<Text> ();
	public List<Text> growth_10upgrades =new List<Text> ();
	public List<Text> growth_10levelupcounts =new List<Text> ();
	public List<Text> growth_stats =new List<Text> ();
	public List<Text> growth_stage =new List<Text> ();

	public List<Button> growth_buttons =new List<Button> ();
	public List<Button> growth_10buttons =new List<Button> ();

	public List<GameObject> growth_obj =new List<GameObject>();
}
public class GrowthUI : MonoBehaviour {
	
	public GameObject Root;
	public GameObject[] GrowthPanels;

	public Text[] StaticTexts;


	GrowthUIInfoCon GrowthUICon =new GrowthUIInfoCon();

	
	public void SetUI()
	{
		Image[] images = Root.GetComponentsInChildren<Image>(true);
		

		foreach (Image tempimage in images) 
		{
			switch (tempimage.name)
			{
			case "growth_img":
				GrowthUICon.growth_imgs.Add(tempimage);
				// growth_obj gets one entry per growth_img, so the two lists share indices.
				GrowthUICon.growth_obj.Add(tempimage.gameObject);
				break;
			case "GrowthCurrencyImg":
				GrowthUICon.growth_currency_imgs.Add(tempimage);
				break;
				
			}
		}
		Text[] texts =Root.GetComponentsInChildren<Text>(true);
		
		foreach (Text temptext in texts) 
		{
			switch (temptext.name)
			{
			case "growth_name":
				GrowthUICon.growth_names.Add(temptext);
				
				break;
			case "growth_script":
				GrowthUICon.growth_ability.Add(temptext);
				
				break;
			case "growth_level":
				GrowthUICon.growth_levels.Add(temptext);
				break;
			case "UpgradeJewelText":
				GrowthUICon.growth_upgrades.Add(temptext);
				break;
			case "TenUpgradeJewelText":
				GrowthUICon.growth_10upgrades.Add(temptext);
				break;
			case "TenupSelectLevelText":
				GrowthUICon.growth_10levelupcounts.Add(temptext);
				break;
			case "StatText":
				GrowthUICon.growth_stats.Add(temptext);
				break;
			case "StageText":
				GrowthUICon.growth_stage.Add(temptext);
				break;
			}
		}
		Button[] buttons =Root.GetComponentsInChildren<Button>(true);
		foreach (Button tempbut in buttons) 
		{
			
			switch (tempbut.name)
			{
			case "SingleUpButton":
				
				GrowthUICon.growth_buttons.Add(tempbut);
				break;

			case "TenUpButton":
						
				GrowthUICon.growth_10buttons.Add(tempbut);
						
				break;

			}
		}


	}
	public void Showgrowth()
	{
		Dictionary<PLAYER.GROWTH_TYPE,GrowthInfo> tempinfo =Static.GetInstance.GetGrowthManager().GrowthContainer;
		
		for(int i=0;i<tempinfo.Count;i++)
		{
			PLAYER.GROWTH_TYPE growthtype=(PLAYER.GROWTH_TYPE)i;
			
	
			
			if(i<GrowthUICon.growth_imgs.Count)
			{
				GrowthUICon.growth_imgs[i].sprite =Static.GetInstance.GetDataManager().GetGrowthPanelImg(i);
			}

			if(i<GrowthUICon.growth_currency_imgs.Count)
            {
                // Row 11 is priced in jewels; every other row is priced in gold.
                if(i == 11)
                {
					GrowthUICon.growth_currency_imgs[i].sprite =Static.GetInstance.GetDataManager().GetJewelImg();
					
				}
					
				else
                {
					GrowthUICon.growth_currency_imgs[i].sprite =Static.GetInstance.GetDataManager().GetGoldImg();
				}
					
			}

			if(i<GrowthUICon.growth_names.Count)
			{
				GrowthUICon.growth_names[i].text =Static.GetInstance.GetGrowthManager().GetGrowthName(growthtype);
			}
			if(i<GrowthUICon.growth_ability.Count)
			{
				if(i==1)
				{
					
					GrowthUICon.growth_ability[i].text =Static.GetInstance.GetGrowthManager().GetGrowthScript(growthtype);
				}
				else
				{
					// valuef is a fraction; 0.25 shows as "+ 25%".
					GrowthUICon.growth_ability[i].text =string.Format("+ {0:F0}%",tempinfo[growthtype].valuef*100);
				}
				
			}
			
		}
		
		
		
		
	}
	public void Showlevel()
	{
		// Only the first ten upgrade types are refreshed. growth_obj is indexed without a bounds
		// check, so it must hold at least ten entries.
		for(int i=0;i<10;i++)
		{
			if(Static.GetInstance.PlayerC.record.GrowthLevels[i] <= 0)
			{
				if(GrowthUICon.growth_obj.Contains(GrowthUICon.growth_obj[i]))
					GrowthUICon.growth_obj[i].SetActive(false);
			}
			else
			{
				if(!GrowthUICon.growth_obj.Contains(GrowthUICon.growth_obj[i]))
					GrowthUICon.growth_obj[i].SetActive(true);
			}
				
			if(i<GrowthUICon.growth_levels.Count)
			{
				
				GrowthUICon.growth_levels[i].text =string.Format("Lv {0}",Static.GetInstance.GetGrowthManager().GetStrGrowthLevel((PLAYER.GROWTH_TYPE)i));
			}
			
			
		}
		// Assumes two stat texts and one stage text exist.
		GrowthUICon.growth_stats[0].text=string.Format("Attack : {0}%",Static.GetInstance.GetGrowthManager().GetGrowthAttackPer());
		GrowthUICon.growth_stats[1].text=string.Format("HP : {0}%",Static.GetInstance.GetGrowthManager().GetGrowthHPPer());
		GrowthUICon.growth_stage[0].text =Static.GetInstance.GetStageManager().GetHighStageName();
		
	}
	public void ShowUpValue()
	{
		for(int i=0;i<10;i++)
		{
			if(i<GrowthUICon.growth_upgrades.Count)
			{
				
				if(i==0)
				{
					GrowthUICon.growth_upgrades[i].text =Static.GetInstance.GetGrowthManager().GetStrGrowthValue((PLAYER.GROWTH_TYPE)i);
				}
				else
				GrowthUICon.growth_upgrades[i].text =digit.ChangeComma(Static.GetInstance.GetGrowthManager().GetGrowthValue((PLAYER.GROWTH_TYPE)i),4);
				
			}
			if(i<GrowthUICon.growth_10upgrades.Count)
			{
			if(i==0)
			{
				GrowthUICon.growth_10upgrades[i].text =Static.GetInstance.GetGrowthManager().GetStrGrowthTenValue((PLAYER.GROWTH_TYPE)i);
			}
			else
				GrowthUICon.growth_10upgrades[i].text =digit.ChangeComma(Static.GetInstance.GetGrowthManager().GetGrowthTenValue((PLAYER.GROWTH_TYPE)i),5);
			
			}
			
			
		}
		// UI slot 10 shows growth type 11, so type 10 has no ten-step cost text here.
		if(GrowthUICon.growth_10upgrades.Count >10)
			GrowthUICon.growth_10upgrades[10].text =digit.ChangeComma(Static.GetInstance.GetGrowthManager().GetGrowthTenValue((PLAYER.GROWTH_TYPE)11),5);
		if(GrowthUICon.growth_10levelupcounts.Count > 0)
			GrowthUICon.growth_10levelupcounts[0].text =Static.GetInstance.GetGrowthManager().Get10GrowthCount();

		
	}
	
	/// <summary>
	/// StaticTexts must hold at least four entries. ShowFull fills levels and costs separately and
	/// needs SetUI to have run first.
	/// </summary>
	public void SetData()
	{
		StaticTexts[0].text =Static.GetInstance.GetTextManager().GetText(35); 
		StaticTexts[1].text =Static.GetInstance.GetTextManager().GetText(36); 
		StaticTexts[2].text =Static.GetInstance.GetTextManager().GetText(37); 
		StaticTexts[3].text =Static.GetInstance.GetTextManager().GetText(38); 
		
		Showgrowth();
	}
	public void ShowFull()
	{
		Showlevel();
		ShowUpValue();


	}
	
}
