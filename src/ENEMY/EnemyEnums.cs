/*
 * Enemy AI and debuff enums; each MAX equals its preceding member count.
 */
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
