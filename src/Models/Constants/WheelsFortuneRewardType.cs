/*
 * Fortune wheel rewards numbered from one: coins and three hint kinds.
 */
namespace Models.Constants
{
	public enum WheelsFortuneRewardType
	{
		Coin = 1,
		SimpleHint = 2,
		MultiHint = 3,
		AdvanceHint = 4
	}
}
