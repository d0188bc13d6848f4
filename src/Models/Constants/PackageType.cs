/*
 * Package ids: six coin packages take values 1 to 6, three chests take 7 to 9.
 */
namespace Models.Constants
{
	public enum PackageType
	{
		CoinPackage01 = 1,
		CoinPackage02 = 2,
        CoinPackage03 = 3,
        CoinPackage04 = 4,
        CoinPackage05 = 5,
        CoinPackage06 = 6,
        Chest01 = 7,
        Chest02 = 8,
        Chest03 = 9,
    }
}
