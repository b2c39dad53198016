/*
 * Three enums, each ending in MAX, whose value is the count of members before it;
 * GRATEVALUE_GRADE's MAX is 41, counting NONE.
 */
namespace ETC
{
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
