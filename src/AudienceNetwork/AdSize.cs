/*
 * Three ad sizes: banners 50 or 90 high, or a 250-high rectangle.
 */
namespace AudienceNetwork
{
  public enum AdSize
  {
    BANNER_HEIGHT_50 = 0,
    BANNER_HEIGHT_90 = 1,
    RECTANGLE_HEIGHT_250 = 2
  }
}
