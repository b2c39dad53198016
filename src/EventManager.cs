/*
 * Loads connection-time reward events from the CONNECT section of the EVENT JSON data into a
 * dictionary keyed by their position, then answers lookups for an event's name, required minutes
 * and a localized reward description. RunConnectEvent checks the player's daily record against the
 * required time, marks the event as claimed in the record, grants gems or a buff, and queues a
 * localized message. RunCoupon reads the code typed into the event UI, grants fixed jewel, point
 * or buff rewards once per coupon flag, saves the player and reports the outcome. Parser must run
 * before any lookup, because every other connect-event method reads the dictionary it fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventManager : MonoBehaviour {

	/// <summary>
	/// Keys are zero-based positions in the CONNECT array, so index 0 is the first entry; all
	/// lookups and the record's ConnectEvents flags use this same index.
	/// </summary>
	public Dictionary<int,ConnectEventInfo> ConnectEventContainer = new Dictionary<int, ConnectEventInfo>();

	public EventManager ()
	{
	}

	public void Parser()
	{
		// The CONNECT section is read as an indexable list of entries, each carrying NAME,
		// NAME_EN, TIME, REWARD_TYPE and REWARD_VALUE fields.
		var eventdatas = Static.GetInstance.GetJsonManager().GetJsonObj(ETC.JSON_TYPE.EVENT).GetSubName("CONNECT");

		for (int i=0; i<eventdatas.Count; ++i)
		{
			ConnectEventInfo info = new ConnectEventInfo();

			info.name 			= eventdatas[i]["NAME"].Value;
			info.name_en 		= eventdatas[i]["NAME_EN"].Value;
			info.time           = eventdatas[i]["TIME"].AsInt;
			info.reward_type    = eventdatas[i]["REWARD_TYPE"].AsInt;
			info.reward_value   = eventdatas[i]["REWARD_VALUE"].AsInt;

			// Dictionary.Add throws on an existing key, so calling Parser a second time on the
			// same instance fails at index 0 instead of refreshing the data.
			ConnectEventContainer.Add(i, info);
		}
	}

	/// <summary>
	/// Returns an empty string for an index that was never parsed, so callers get a blank label
	/// rather than an exception.
	/// </summary>
	public string GetConnectEventName(int index)
	{
		if (ConnectEventContainer.ContainsKey(index))
		{
			return ConnectEventContainer[index].GetName();
		}

		return string.Empty;
	}

	/// <summary>
	/// Returns the required minutes, or 0 for an unknown index.
	/// </summary>
	public int GetConnectEventTime(int index)
	{
		if (ConnectEventContainer.ContainsKey(index))
		{
			return ConnectEventContainer[index].time;
		}

		return 0;
	}

	/// <summary>
	/// Builds the short reward text shown before claiming. Type 0 shows the gem count as stored;
	/// types 1 to 3 divide the value by 10 with integer division, so a REWARD_VALUE of 305 reads as
	/// 30 seconds. An unknown index or a type outside 0 to 3 yields an empty string.
	/// </summary>
	public string GetConnectEventExplain(int index)
	{
		if (ConnectEventContainer.ContainsKey(index))
		{
			int type  = ConnectEventContainer[index].reward_type;
			int value = ConnectEventContainer[index].reward_value;

			// Any language other than Korean falls through to the English strings.
			if (Static.GetInstance.GetLanguageManager().IsLang(ETC.LANGUAGE.KOREAN))
			{
				switch(type)
				{
				case 0:
					return string.Format("보석 {0} 지급",value);
				case 1:
					return string.Format("속도 버프 {0}초",value/10);
				case 2:
					return string.Format("공격력 5배 버프 {0}초",value/10);
				case 3:
					return string.Format("크리티컬 버프 {0}초",value/10);
				}
			}
			else
			{
				switch(type)
				{
				case 0:
					return string.Format("You Receive {0} Gems",value);
				case 1:
					return string.Format("You Receive Speed Effect {0} Second",value/10);
				case 2:
					return string.Format("You Receive Attack Effect {0} Second",value/10);
				case 3:
					return string.Format("You Receive Critical Effect {0} Second",value/10);
				}
			}
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Compares the player's daily CONNECT_TIME counter with the event's TIME multiplied by 60; for
	/// TIME 10 the threshold is 600, so a counter of 599 returns false and 600 returns true.
	/// Indexes at or beyond the container count return false before the record is read.
	/// </summary>
	public bool IsTimeOn(int index)
	{
		// check daily values;
		if (ConnectEventContainer.Count <= index)
		{
			return false;	
		}

		int time  = Static.GetInstance.PlayerC.record.DailyDatas[(int)PlayerController.RecordInfo.EDailyDatas.CONNECT_TIME];
		int value = ConnectEventContainer[index].time;

		if (time < (value*60))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Grants the reward for one connect event. The record's ConnectEvents flag is checked first so
	/// an already claimed event returns at once; then the event must exist and pass IsTimeOn before
	/// anything is granted.
	/// </summary>
	public void RunConnectEvent(int index)
	{
		// 중복 방지
		if (Static.GetInstance.PlayerC.record.ConnectEvents[index])
		{
			return;
		}

		if (ConnectEventContainer.ContainsKey(index))
		{
			// Used only as the minute count in the message text.
			int time = ConnectEventContainer[index].time;
			if (!IsTimeOn(index))
				return;
			
			int type  = ConnectEventContainer[index].reward_type;
			int value = ConnectEventContainer[index].reward_value;

			// Set after the eligibility checks, so an event that is not yet due stays unclaimed
			// and can be tried again later, while a due event cannot be granted twice.
			Static.GetInstance.PlayerC.record.ConnectEvents[index] = true;

			if (Static.GetInstance.GetLanguageManager().IsLang(ETC.LANGUAGE.KOREAN))
			{
				switch(type)
				{
				case 0:
					// Gems are granted with the full value, while the buff cases pass the raw
					// value to OnBuff and show value/10 in the message; a value of 300 gives
					// OnBuff with 300 and the text 30.
					Static.GetInstance.PlayerC.AddJewel(value, true);
					// GetText(65) fills the bracketed first line; {0} is the required minutes and
					// {1} the reward amount.
					Static.GetInstance.GetMsgBoxManager().InsertMsgBox(
						string.Format("[{2}]\n{0}분 보상 {1} 보석이 지급되었습니다."
						              ,time
						              ,value
						              ,Static.GetInstance.GetTextManager().GetText(65))
					);

					break;
				case 1:
					Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.SPEED_BUFF,value);
					Static.GetInstance.GetMsgBoxManager().InsertMsgBox(
						string.Format("[{2}]\n{0}분 보상 속도 버프 {1}초가 지급되었습니다."
						              ,time
						              ,value/10
						              ,Static.GetInstance.GetTextManager().GetText(65))
					);
					break;
				case 2:
					Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.ATTACK_BUFF,value);
					Static.GetInstance.GetMsgBoxManager().InsertMsgBox(
						string.Format("[{2}]\n{0}분 보상 공격력 버프 {1}초가 지급되었습니다."
						              ,time
						              ,value/10
						              ,Static.GetInstance.GetTextManager().GetText(65))
					);
					
					break;
				case 3:
					Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.CRITICAL_BUFF,value);
					Static.GetInstance.GetMsgBoxManager().InsertMsgBox(
						string.Format("[{2}]\n{0}분 보상 크리티컬 버프 {1}초가 지급되었습니다."
						              ,time
						              ,value/10
						              ,Static.GetInstance.GetTextManager().GetText(65))
					);
					
					break;						
				}
			}
			else
			{
				switch(type)
				{
				case 0:
					Static.GetInstance.PlayerC.AddJewel(value, true);
					Static.GetInstance.GetMsgBoxManager().InsertMsgBox(
						string.Format("[{2}]\n {1} gems have been paid for {0} minutes compensation."
						              ,time
						              ,value
						              ,Static.GetInstance.GetTextManager().GetText(65))
					);
					
					break;
				case 1:
					Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.SPEED_BUFF,value);
					Static.GetInstance.GetMsgBoxManager().InsertMsgBox(
						string.Format("[{2}]\n {1} SpeedEffect have been paid for {0} minutes compensation."
						              ,time
						              ,value/10
						              ,Static.GetInstance.GetTextManager().GetText(65))
					);
					break;
				case 2:
					Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.ATTACK_BUFF,value);
					Static.GetInstance.GetMsgBoxManager().InsertMsgBox(
						string.Format("[{2}]\n{1} AttackEffect have been paid for {0} minutes compensation."
						              ,time
						              ,value/10
						              ,Static.GetInstance.GetTextManager().GetText(65))
					);
					
					break;
				case 3:
					Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.CRITICAL_BUFF,value);
					Static.GetInstance.GetMsgBoxManager().InsertMsgBox(
						string.Format("[{2}]\n{1} CriticalEffect have been paid for {0} minutes compensation."
						              ,time
						              ,value/10
						              ,Static.GetInstance.GetTextManager().GetText(65))
					);
					
					break;						
				}

			}
		}


		// Reached whenever the claimed flag was not already set and the time check did not return
		// early, including for an unknown index; refreshes the new-event marker in the UI.
		Static.GetInstance.GetUIManager().EventNewImgCheck();
	}


	/// <summary>
	/// The coupon text is compared exactly, so case and surrounding spaces must match a listed
	/// code. Each code owns one CouponEnable slot; a slot already set shows text 66, and an unknown
	/// code shows text 67.
	/// </summary>
	public void RunCoupon()
	{
			switch(Static.GetInstance.GetUIManager().GetEventUI().GetCouponText())
			{
			case "cafe_0807" :		// 커뮤니티

				if (!Static.GetInstance.PlayerC.record.CouponEnable[(int)EVENT.COUPON_INDEX.CAFE2])
				{
					int jewel = 400;
					int point = 30000;

					// Rewards are added with false as the second argument, and the record is saved
					// right after the flag is set, so the claim persists even if the game closes
					// before a later save.
					Static.GetInstance.PlayerC.AddJewel(jewel,false);
					Static.GetInstance.PlayerC.AddPoint(point,false);

					Static.GetInstance.PlayerC.record.CouponEnable[(int)EVENT.COUPON_INDEX.CAFE2] = true;
					Save.SaveInfo (Static.GetInstance.PlayerC);
					Static.GetInstance.GetMsgBoxManager().InsertMsgBox(
						string.Format("[쿠폰 보상 지급]\n보석 {0}, 포인트{1} 지급되었습니다.",jewel,point));
				}
				else
				{
					Static.GetInstance.GetMsgBoxManager().InsertMsgBox(
						Static.GetInstance.GetTextManager().GetText(66)
						);
				}

				break;
			case "indis_001" :
				if (!Static.GetInstance.PlayerC.record.CouponEnable[(int)EVENT.COUPON_INDEX.INDIGAME1])
				{
					int jewel = 300;
					int point = 20000;
					
					Static.GetInstance.PlayerC.AddJewel(jewel,false);
					Static.GetInstance.PlayerC.AddPoint(point,false);
					
					Static.GetInstance.PlayerC.record.CouponEnable[(int)EVENT.COUPON_INDEX.INDIGAME1] = true;
					Save.SaveInfo (Static.GetInstance.PlayerC);
					Static.GetInstance.GetMsgBoxManager().InsertMsgBox(
						string.Format("[쿠폰 보상 지급]\n보석 {0}, 포인트{1} 지급되었습니다.",jewel,point));
				}
				else
				{
					Static.GetInstance.GetMsgBoxManager().InsertMsgBox(
						Static.GetInstance.GetTextManager().GetText(66)
						);
				}
				break;
			// 1000명 돌파 							
			case "down_1000" :		// 다운로드 
				if (!Static.GetInstance.PlayerC.record.CouponEnable[(int)EVENT.COUPON_INDEX.DOWN_1000])
				{
					int jewel = 300;
					int point = 20000;
					
					Static.GetInstance.PlayerC.AddJewel(jewel,false);
					Static.GetInstance.PlayerC.AddPoint(point,false);
					
					Static.GetInstance.PlayerC.record.CouponEnable[(int)EVENT.COUPON_INDEX.DOWN_1000] = true;
					Save.SaveInfo (Static.GetInstance.PlayerC);
					Static.GetInstance.GetMsgBoxManager().InsertMsgBox(
						string.Format("[다운로드 1000명 돌파 기념]\n보석 {0}, 포인트{1} 지급되었습니다.",jewel,point));
				}
				else
				{
					Static.GetInstance.GetMsgBoxManager().InsertMsgBox(
						Static.GetInstance.GetTextManager().GetText(66)
						);
				}
				break;
			case "2017_1123" :		// 수능 완료
				if (!Static.GetInstance.PlayerC.record.CouponEnable[(int)EVENT.COUPON_INDEX.DAY_2017_1123])
				{
					int jewel = 300;
					
					Static.GetInstance.PlayerC.AddJewel(jewel,false);
					
					Static.GetInstance.PlayerC.record.CouponEnable[(int)EVENT.COUPON_INDEX.DAY_2017_1123] = true;
					// This coupon also grants a speed buff with raw value 10000, which the message
					// reports as 1000 seconds, the same divide-by-10 used by the connect events.
					Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.SPEED_BUFF, 10000);

					Save.SaveInfo (Static.GetInstance.PlayerC);

					if (Static.GetInstance.GetLanguageManager().IsLang(ETC.LANGUAGE.KOREAN))
					{
						Static.GetInstance.GetMsgBoxManager().InsertMsgBox
						(
							string.Format("[2017년 11월 23일]\n수능 쿠폰 보상\n보석 {0} 지급되었습니다.\n스피드버프 1000초가 지급되었습니다."
							              ,jewel)
							);
					}
					else
					{
						// The English branch shows only the event title line, without the reward
						// amounts.
						Static.GetInstance.GetMsgBoxManager().InsertMsgBox
						(
							string.Format("[EventDay]\n Republic of Korea Scholastic ability test Event coupon "
							              )
							);
					}
				}
				else
				{
					Static.GetInstance.GetMsgBoxManager().InsertMsgBox(
						Static.GetInstance.GetTextManager().GetText(66)
						);
				}
				break;							
			default :
				Static.GetInstance.GetMsgBoxManager().InsertMsgBox(
					Static.GetInstance.GetTextManager().GetText(67)
					);
				break;
			}
	}
}
