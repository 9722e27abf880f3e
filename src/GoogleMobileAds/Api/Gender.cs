/*
 * Gender choices; Unknown comes first, so it is the default value.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female,
    }
}
