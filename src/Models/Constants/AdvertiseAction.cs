/*
 * Actions tied to showing an ad, numbered one through four.
 */
namespace Models.Constants
{
    public enum AdvertiseAction
    {
        Coin = 1,
        EndGame = 2,
        Spinner = 3,
        Special = 4,
    }
}
