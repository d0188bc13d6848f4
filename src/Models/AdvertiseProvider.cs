/*
 * Ad providers numbered from one; default(AdvertiseProvider) is zero and matches neither.
 */
namespace Models
{
    public enum AdvertiseProvider
    {
        Tapligh = 1,
        Tapsell = 2,
    }
}
