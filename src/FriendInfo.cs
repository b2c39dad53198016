/*
 * Holds one friend's table data in Korean and English, with per-level increments beside the base
 * time, attack, value and jewel amounts; GetName and GetScript pick the text for the current
 * language.
 */
using UnityEngine;
using ETC;
using PLAYER;

public class FriendInfo
{
	public string name;
	public string name_en;
	public string script;
	public string script_en;
	public int level_max;
	public FRIEND_TYPE ftype;
	public int time;	
	public int level_time;
	public int attack;	
	public int level_attack;
	public int value;
	public int level_value;
	public int jewel;
	public int level_jewel;
	
	public FriendInfo()
	{
		
	}

	public string GetName()
	{
		LANGUAGE lang = Static.GetInstance.GetLanguageManager().GetCurrentLanguage();
		switch(lang)
		{
		case LANGUAGE.KOREAN: return name;
		case LANGUAGE.ENGLISH: return name_en;
		}
		
		return name;
	}
	
	/// <summary>
	/// Languages other than Korean and English fall back to the Korean script.
	/// </summary>
	public string GetScript()
	{
		LANGUAGE lang = Static.GetInstance.GetLanguageManager().GetCurrentLanguage();
		switch(lang)
		{
		case LANGUAGE.KOREAN: return script;
		case LANGUAGE.ENGLISH: return script_en;
		}
		return script;
	}
}
