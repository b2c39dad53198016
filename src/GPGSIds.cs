/// <summary>
/// Holds the string identifiers that other code passes for achievements and two leaderboards, one
/// constant per field and no logic. Each achievement field name carries a number, and each value
/// repeats that kind and number in capitals, ending in _ID. The numbers run from 100 to 10000, in
/// steps of 100 up to 4000 and steps of 200 after it, with each step present once. Field order
/// follows neither number nor kind, so position in the class carries no meaning.
/// </summary>
public static class GPGSIds
{
	/// <summary>
	/// As const fields, these values are compiled into every caller, so a changed value reaches
	/// only code rebuilt against this class.
	/// </summary>
	public const string achievement__1800 = "ACHIEVEMENT_1800_ID";

	public const string achievement__400 = "ACHIEVEMENT_400_ID";

	public const string achievement__6000 = "ACHIEVEMENT_6000_ID";

	public const string achievement__4200 = "ACHIEVEMENT_4200_ID";

	public const string achievement__2400 = "ACHIEVEMENT_2400_ID";

	public const string achievement__8600 = "ACHIEVEMENT_8600_ID";

	public const string achievement__900 = "ACHIEVEMENT_900_ID";

	public const string achievement__1200 = "ACHIEVEMENT_1200_ID";

	public const string achievement__2900 = "ACHIEVEMENT_2900_ID";

	public const string achievement__3500 = "ACHIEVEMENT_3500_ID";

	public const string achievement__1700 = "ACHIEVEMENT_1700_ID";

	public const string achievement__300 = "ACHIEVEMENT_300_ID";

	public const string achievement__2300 = "ACHIEVEMENT_2300_ID";

	public const string achievement__7600 = "ACHIEVEMENT_7600_ID";

	public const string achievement__5800 = "ACHIEVEMENT_5800_ID";

	public const string achievement__800 = "ACHIEVEMENT_800_ID";

	public const string achievement__1100 = "ACHIEVEMENT_1100_ID";

	public const string achievement__6400 = "ACHIEVEMENT_6400_ID";

	public const string achievement__4600 = "ACHIEVEMENT_4600_ID";

	public const string achievement__2800 = "ACHIEVEMENT_2800_ID";

	public const string achievement__7000 = "ACHIEVEMENT_7000_ID";

	public const string achievement__5200 = "ACHIEVEMENT_5200_ID";

	public const string achievement__3400 = "ACHIEVEMENT_3400_ID";

	public const string achievement__1600 = "ACHIEVEMENT_1600_ID";

	public const string achievement__200 = "ACHIEVEMENT_200_ID";

	/// <summary>
	/// Leaderboard identifier; the class holds two, this one and leaderboard_maxstage.
	/// </summary>
	public const string leaderboard_playtime = "LEADERBOARD_PLAYTIME_ID";

	/// <summary>
	/// Achievement numbers step by 100 up to this one and by 200 above it.
	/// </summary>
	public const string achievement__4000 = "ACHIEVEMENT_4000_ID";

	public const string achievement__2200 = "ACHIEVEMENT_2200_ID";

	public const string achievement__8200 = "ACHIEVEMENT_8200_ID";

	public const string achievement__3900 = "ACHIEVEMENT_3900_ID";

	public const string achievement__700 = "ACHIEVEMENT_700_ID";

	public const string achievement__1000 = "ACHIEVEMENT_1000_ID";

	public const string achievement__9600 = "ACHIEVEMENT_9600_ID";

	public const string achievement__2700 = "ACHIEVEMENT_2700_ID";

	public const string achievement__9400 = "ACHIEVEMENT_9400_ID";

	public const string achievement_2100 = "ACHIEVEMENT_2100_ID";

	/// <summary>
	/// The other leaderboard identifier, placed among the achievement fields.
	/// </summary>
	public const string leaderboard_maxstage = "LEADERBOARD_MAXSTAGE_ID";

	public const string achievement__3300 = "ACHIEVEMENT_3300_ID";

	public const string achievement__1500 = "ACHIEVEMENT_1500_ID";

	/// <summary>
	/// Lowest achievement number; numbers rise by 100 from here up to 4000.
	/// </summary>
	public const string achievement__100 = "ACHIEVEMENT_100_ID";

	public const string achievement__3000 = "ACHIEVEMENT_3000_ID";

	public const string achievement__9200 = "ACHIEVEMENT_9200_ID";

	public const string achievement__7400 = "ACHIEVEMENT_7400_ID";

	public const string achievement__5600 = "ACHIEVEMENT_5600_ID";

	public const string achievement__3800 = "ACHIEVEMENT_3800_ID";

	public const string achievement__600 = "ACHIEVEMENT_600_ID";

	public const string achievement__8000 = "ACHIEVEMENT_8000_ID";

	public const string achievement__6200 = "ACHIEVEMENT_6200_ID";

	public const string achievement__4400 = "ACHIEVEMENT_4400_ID";

	public const string achievement__2600 = "ACHIEVEMENT_2600_ID";

	public const string achievement__6800 = "ACHIEVEMENT_6800_ID";

	public const string achievement__8400 = "ACHIEVEMENT_8400_ID";

	public const string achievement__5000 = "ACHIEVEMENT_5000_ID";

	public const string achievement__3200 = "ACHIEVEMENT_3200_ID";

	public const string achievement__1400 = "ACHIEVEMENT_1400_ID";

	public const string achievement__2000 = "ACHIEVEMENT_2000_ID";

	public const string achievement__9800 = "ACHIEVEMENT_9800_ID";

	public const string achievement__8800 = "ACHIEVEMENT_8800_ID";

	public const string achievement__3700 = "ACHIEVEMENT_3700_ID";

	public const string achievement__1900 = "ACHIEVEMENT_1900_ID";

	public const string achievement__500 = "ACHIEVEMENT_500_ID";

	public const string achievement__2500 = "ACHIEVEMENT_2500_ID";

	public const string achievement__7800 = "ACHIEVEMENT_7800_ID";

	/// <summary>
	/// Highest achievement number; nothing is declared above 10000.
	/// </summary>
	public const string achievement__10000 = "ACHIEVEMENT_10000_ID";

	public const string achievement__3100 = "ACHIEVEMENT_3100_ID";

	public const string achievement__1300 = "ACHIEVEMENT_1300_ID";

	public const string achievement__6600 = "ACHIEVEMENT_6600_ID";

	public const string achievement__4800 = "ACHIEVEMENT_4800_ID";

	public const string achievement__9000 = "ACHIEVEMENT_9000_ID";

	public const string achievement__7200 = "ACHIEVEMENT_7200_ID";

	public const string achievement__5400 = "ACHIEVEMENT_5400_ID";

	/// <summary>
	/// Last field declared, though not the highest number, since the fields are not sorted.
	/// </summary>
	public const string achievement__3600 = "ACHIEVEMENT_3600_ID";
}
