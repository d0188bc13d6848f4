/*
 * Ad formats numbered from one: video, full banner and native banner.
 */
namespace Models
{
    public enum AdvertiseType
    {
        Video = 1,
        FullBanner = 2,
        NativeBanner = 3,
    }
}
