/*
 * Builds and refreshes an event window that has a coupon panel, a connect-reward panel and a row
 * of tab buttons that switch between them. SetUI must run first. It finds child widgets by object
 * name, caches them in lists and wires click listeners that hand work to the event manager reached
 * through Static. SetData then fills in row names, explanations and tab labels. ShowPanel
 * activates one panel and swaps the tab sprites; for the connect panel it also redraws the elapsed
 * time and each row's reachable and completed state.
 */
using UnityEngine;
using UI;
using ETC;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Parallel per-row lists for the connect-reward panel. Entry i of each list is meant to describe
/// the same row, since each list is filled in the order the child search finds matching objects.
/// </summary>
public class ConnectUIInfoCon
{
	public List<Image> connect_imgs =new List<Image>();
	public List<Text> connect_names =new List<Text>();
	public List<Text> connect_explain =new List<Text>();
	public List<Text> connect_complete=new List<Text>();
	public List<Button> connect_button =new List<Button>();
	public List<Image> connect_buttonimg =new List<Image>();
}



public class EventUI : MonoBehaviour {


	public EVENTPANEL CurrentEventPanel;

	
	public GameObject EventPanel;
	

	public GameObject[] EventPanels;
	
	public GameObject EventButtonObj;

	public Text StaticPlayTime;
	public Text PlayTime;
	Text CouponText;

	ConnectUIInfoCon ConnectEventUICon =new ConnectUIInfoCon();
	List<Image> PanelButtonImgs =new List<Image>();
	List<Text> PanelButtonTexts =new List<Text>();

	List<Button> EventButtons =new List<Button>();
	List<Text> GetButtonTexts =new List<Text>();

	Button CouponButton;


	/// <summary>
	/// 세팅
	/// </summary>
	public void SetUI()
	{
		// The caches only grow. Calling SetUI a second time appends duplicate entries and attaches
		// second listeners to the same buttons.
		CouponSetUI();
		ConnectSetUI();
		EventPanelButtonUI();
	}
	/// <summary>
	/// 쿠폰 세틴
	/// </summary>
	public void CouponSetUI()
	{
		// EventPanels is indexed by the EVENTPANEL value, so the inspector array has to follow
		// that enum's order.
		GameObject obj =EventPanels[(int)EVENTPANEL.COUPON];
		Text[] texts =obj.GetComponentsInChildren<Text>(true);
		
		foreach (Text temptext in texts) 
		{
			switch (temptext.name)
			{
			case "CouponText":
				CouponText =temptext;
				
				break;
			}
		}
		Button[] buttons =obj.GetComponentsInChildren<Button>(true);
		foreach (Button tempbut in buttons) 
		{
			switch (tempbut.name)
			{
			case "OKButton":
				
				CouponButton =tempbut;
				// The listener passes no data. GetCouponText exposes the entered text to callers.
				CouponButton.onClick.AddListener(()=>{
					Static.GetInstance.GetEventManager().RunCoupon();
				});
				break;
			}
		}
	}
	public string GetCouponText()
	{
		return CouponText.text;
	}

	/// <summary>
	/// 접속 보상
	/// </summary>
	public void ConnectSetUI()
	{
		GameObject obj =EventPanels[(int)EVENTPANEL.CONNECT];
		Image [] images =obj.GetComponentsInChildren<Image>(true);
		
		foreach (Image tempimage in images) 
		{
			switch (tempimage.name)
			{
			case "ConnectEventImg":
				ConnectEventUICon.connect_imgs.Add(tempimage);
				
				break;
			// An object named ConnectEventButton is collected here for its Image and again below
			// for its Button. connect_buttonimg and connect_button stay aligned only while every
			// such object carries both components. Its child Text goes to GetButtonTexts, which
			// SetData fills with one shared label.
			case "ConnectEventButton":
				ConnectEventUICon.connect_buttonimg.Add(tempimage);
				GetButtonTexts.Add(tempimage.GetComponentInChildren<Text>());
				break;
			}
		}

		
		Text[] texts =obj.GetComponentsInChildren<Text>(true);
		
		foreach (Text temptext in texts) 
		{
			switch (temptext.name)
			{
			case "ConnectEventName":
				ConnectEventUICon.connect_names.Add(temptext);
				
				break;
			case "ConnectEventExplain":
				ConnectEventUICon.connect_explain.Add(temptext);
				
				break;
			case "ConnectEventComplete":
				ConnectEventUICon.connect_complete.Add(temptext);
				break;
			}
		}
		
		Button[] buttons =obj.GetComponentsInChildren<Button>(true);
		foreach (Button tempbut in buttons) 
		{
			switch (tempbut.name)
			{
			case "ConnectEventButton":
				
				ConnectEventUICon.connect_button.Add(tempbut);
				break;
			}
		}
		
		// The index is copied into rowIndex so each closure claims its own row; capturing i would
		// give every button the final loop value.
		for(int i=0;i<ConnectEventUICon.connect_button.Count;i++)
		{
			int rowIndex =i;
		
			ConnectEventUICon.connect_button[i].onClick.AddListener(()=>{
				Static.GetInstance.GetEventManager().RunConnectEvent(rowIndex);
			});


		}

	}
	/// <summary>
	/// 패널 버튼 세팅
	/// </summary>
	public void EventPanelButtonUI()
	{

		// panelIndex is the index in the whole Button array, not a count of matches, so it equals the
		// EVENTPANEL value only while every Button under EventButtonObj is a PanelButton in panel
		// order.
		Button[] buttons =EventButtonObj.GetComponentsInChildren<Button>(true);
		for(int i=0;i<buttons.Length;i++)
		{
			switch (buttons[i].name)
			{
			case "PanelButton":
				int panelIndex =i;


				EventButtons.Add(buttons[i]);
				buttons[i].onClick.AddListener(() => {ShowPanel((UI.EVENTPANEL)panelIndex);});
				break;

			}
		}
		Image [] images =EventButtonObj.GetComponentsInChildren<Image>(true);
		
		foreach (Image tempimage in images) 
		{
			switch (tempimage.name)
			{
			case "PanelButton":
				PanelButtonImgs.Add(tempimage);
				PanelButtonTexts.Add(tempimage.gameObject.GetComponentInChildren<Text>());
				
				break;
				
			}
		}
		
	}
	public void SetData()
	{
		//접속 이벤트
		Dictionary<int,ConnectEventInfo> tempcon =Static.GetInstance.GetEventManager().ConnectEventContainer;

		// Rows are numbered 0 to Count-1 of the event container. Rows without a matching widget
		// are skipped, so extra data or extra widgets do not throw here.
		for(int i=0;i<tempcon.Count;i++)
		{

			if(i<ConnectEventUICon.connect_names.Count)
			{
				ConnectEventUICon.connect_names[i].text =Static.GetInstance.GetEventManager().GetConnectEventName(i);
			}
			if(i<ConnectEventUICon.connect_explain.Count)
			{
				ConnectEventUICon.connect_explain[i].text =Static.GetInstance.GetEventManager().GetConnectEventExplain(i);
			}
		}

		// Requires at least two PanelButton entries. Index 0 and index 1 get separate labels from
		// the text manager.
		PanelButtonTexts[0].text =Static.GetInstance.GetTextManager().GetText(15);
		PanelButtonTexts[1].text =Static.GetInstance.GetTextManager().GetText(16);

		foreach (Text t in GetButtonTexts) {
			t.text =Static.GetInstance.GetTextManager().GetText(49);
		}

	}
	/// <summary>
	/// UI 쇼
	/// </summary>
	/// <param name="panel">Panel.</param>
	public void ShowPanel(UI.EVENTPANEL panel)
	{
		
		CurrentEventPanel =panel;
		
		switch (panel)
		{
		// Only the connect panel is recomputed when opened. The coupon panel is shown as it
		// already is.
		case EVENTPANEL.CONNECT:
			ShowConnectEvent();
			break;
		case EVENTPANEL.COUPON:
			break;
			
		}
		
		// Leaves exactly one panel active when the enum value is in range. PanelButtonImgs must
		// have at least as many entries as EventPanels, or the sprite swap throws.
		for(int i=0;i<EventPanels.Length;i++)
		{
			if(i == (int)CurrentEventPanel)
			{
				EventPanels[i].SetActive(true);
				PanelButtonImgs[i].sprite =Static.GetInstance.GetDataManager().EnableSelectButton;
			}
			else
			{
				EventPanels[i].SetActive(false);
				PanelButtonImgs[i].sprite =Static.GetInstance.GetDataManager().NoneSelectButton;
			}
		}
	}

	/// <summary>
	/// Stops at the first row that has a button, passes IsTimeOn and still has a false
	/// ConnectEvents flag. Rows beyond the button count are never considered, and an empty
	/// container returns false.
	/// </summary>
	public bool IsCheckEvent()
	{
		bool claimable =false;
		Dictionary<int,ConnectEventInfo> tempcon =Static.GetInstance.GetEventManager().ConnectEventContainer;
		for(int i=0;i<tempcon.Count;i++)
		{
			
			if(i<ConnectEventUICon.connect_button.Count && Static.GetInstance.GetEventManager().IsTimeOn(i) && !Static.GetInstance.PlayerC.record.ConnectEvents[i])
			{
				claimable=true;
				break;
			}
			
		}return claimable;
	}
	public void ShowConnectEvent()
	{
		Dictionary<int,ConnectEventInfo> tempcon =Static.GetInstance.GetEventManager().ConnectEventContainer;
		int time =Static.GetInstance.PlayerC.record.DailyDatas[(int)PlayerController.RecordInfo.EDailyDatas.CONNECT_TIME];
		// Splits the stored daily connect time as seconds. For example, 3725 gives h 1, m 2, s 5
		// and shows "01:02:05".
		int h =time / 3600;
		int m =(time % 3600) / 60;
		int s =time %60;
		

		if(Static.GetInstance.GetLanguageManager().IsLang(LANGUAGE.KOREAN))
		{
			StaticPlayTime.text ="접속시간";
		}
		else
		{
			StaticPlayTime.text ="Access time";
		}

		PlayTime.text =string.Format("{0:00}:{1:00}:{2:00}",h,m,s);

		
		for(int i=0;i<tempcon.Count;i++)
		{
			if(i<ConnectEventUICon.connect_button.Count)
			{
				// Reachable rows get the White tint and the others get AlphaWhite. Colour and
				// active state are written only when they differ, so repeated calls leave
				// unchanged widgets alone.
				if(Static.GetInstance.GetEventManager().IsTimeOn(i))
				{
					if(ConnectEventUICon.connect_buttonimg[i].color != Static.GetInstance.GetDataManager().White)
						ConnectEventUICon.connect_buttonimg[i].color =Static.GetInstance.GetDataManager().White;
				}
				else
				{

					if(ConnectEventUICon.connect_buttonimg[i].color != Static.GetInstance.GetDataManager().AlphaWhite)
						ConnectEventUICon.connect_buttonimg[i].color =Static.GetInstance.GetDataManager().AlphaWhite;
				}
			}
			
			if(i<ConnectEventUICon.connect_complete.Count)
			{
				// The completion mark mirrors the player's ConnectEvents flag for that row.
				if(Static.GetInstance.PlayerC.record.ConnectEvents[i])
				{
					if(!ConnectEventUICon.connect_complete[i].gameObject.activeSelf)
					ConnectEventUICon.connect_complete[i].gameObject.SetActive(true);
				}
				else
				{
					if(ConnectEventUICon.connect_complete[i].gameObject.activeSelf)
					ConnectEventUICon.connect_complete[i].gameObject.SetActive(false);
				}
			}

			
		}

		
	}


}
