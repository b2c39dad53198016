namespace EGPGS
{
	/// <summary>
	/// Steps of 100 up to 4000, then steps of 200 up to 10000. Values are implicit, so inserting a
	/// member renumbers every later one. MAX is the member count, not an achievement.
	/// </summary>
	public enum ACHIEVE
	{
		STAGE100,
		STAGE200,
		STAGE300,
		STAGE400,
		STAGE500,
		STAGE600,
		STAGE700,
		STAGE800,
		STAGE900,
		STAGE1000,
		STAGE1100,
		STAGE1200,
		STAGE1300,
		STAGE1400,
		STAGE1500,
		STAGE1600,
		STAGE1700,
		STAGE1800,
		STAGE1900,
		STAGE2000,
		STAGE2100,
		STAGE2200,
		STAGE2300,
		STAGE2400,
		STAGE2500,
		STAGE2600,
		STAGE2700,
		STAGE2800,
		STAGE2900,
		STAGE3000,
		STAGE3100,
		STAGE3200,
		STAGE3300,
		STAGE3400,
		STAGE3500,
		STAGE3600,
		STAGE3700,
		STAGE3800,
		STAGE3900,
		STAGE4000,
		STAGE4200,
		STAGE4400,
		STAGE4600,
		STAGE4800,
		STAGE5000,
		STAGE5200,
		STAGE5400,
		STAGE5600,
		STAGE5800,
		STAGE6000,
		STAGE6200,
		STAGE6400,
		STAGE6600,
		STAGE6800,
		STAGE7000,
		STAGE7200,
		STAGE7400,
		STAGE7600,
		STAGE7800,
		STAGE8000,
		STAGE8200,
		STAGE8400,
		STAGE8600,
		STAGE8800,
		STAGE9000,
		STAGE9200,
		STAGE9400,
		STAGE9600,
		STAGE9800,
		STAGE10000,
		MAX
	}
}
namespace EGPGS
{
	/// <summary>
	/// MAX is the count of boards.
	/// </summary>
	public enum BOARD
	{
		PLAYTIME,
		MAX_STAGE,
		MAX
	}
}
namespace ENEMY
{
	public enum AI
	{
		ATTACK,
		MOVE,
		MAX
	}
}
namespace ENEMY
{
	public enum DEBUFF
	{
		STURN,
		MAX
	}
}
namespace ETC
{
	/// <summary>
	/// NONE is 0, followed by A to Z and then AA to AN. MAX is the count.
	/// </summary>
	public enum GRATEVALUE_GRADE
	{
		NONE,
		A,
		B,
		C,
		D,
		E,
		F,
		G,
		H,
		I,
		J,
		K,
		L,
		M,
		N,
		O,
		P,
		Q,
		R,
		S,
		T,
		U,
		V,
		W,
		X,
		Y,
		Z,
		AA,
		AB,
		AC,
		AD,
		AE,
		AF,
		AG,
		AH,
		AI,
		AJ,
		AK,
		AL,
		AM,
		AN,
		MAX
	}
}
namespace ETC
{
	public enum JSON_TYPE
	{
		QUEST,
		WEAPON,
		ENEMY,
		FRIEND,
		GROWTH,
		STORE,
		PLAYER,
		SKILL,
		COSTUME,
		EVENT,
		DUNGEON,
		TEXT,
		MAX
	}
}
namespace ETC
{
	public enum LANGUAGE
	{
		KOREAN,
		ENGLISH,
		MAX
	}
}
namespace EVENT
{
	public enum CONNECT_EVENT
	{
		MIN15,
		MIN30,
		MIN60,
		MIN100,
		MIN150,
		MIN200,
		MAX
	}
}
namespace EVENT
{
	public enum COUPON_INDEX
	{
		CAFE1,
		INDIGAME1,
		CAFE2,
		REWARD_POINT,
		KINDA,
		DOWN_1000,
		DAY_2017_1111,
		DAY_2017_1123,
		MAX
	}
}
