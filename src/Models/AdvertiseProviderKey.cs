/*
 * Pairs an advertising provider with the key string used for it.
 */
namespace Models
{
    public class AdvertiseProviderKey
    {
        public AdvertiseProvider AdvertiseProvider { get; set; }

        public string Key { get; set; }
    }
}
