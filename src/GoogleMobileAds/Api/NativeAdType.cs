/*
 * Enum whose only member, CustomTemplate, is pinned to value 0.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate = 0,
    }
}
