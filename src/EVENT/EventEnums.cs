/*
 * Two enums ending in MAX, which counts what precedes it: 6 and 8.
 */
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
