/*
 * Int aspect ratios numbered implicitly: 0 is unknown, plain ratios are 1 to 7, DC ratios are 8 to
 * 13 and original is 14, so inserting a member renumbers every later one.
 */
namespace LanveNor.Common
{
  public enum E_ASPECT_RATIO_SETTING : int
  {
    E_ASPECT_RATIO_UNKNOWN = 0,
    E_ASPECT_RATIO_21_9,
    E_ASPECT_RATIO_16_9,
    E_ASPECT_RATIO_3_2,
    E_ASPECT_RATIO_4_3,
    E_ASPECT_RATIO_1_1,
    E_ASPECT_RATIO_4_5,
    E_ASPECT_RATIO_7_6,
    E_ASPECT_RATIO_DC_21_9,
    E_ASPECT_RATIO_DC_16_9,
    E_ASPECT_RATIO_DC_3_2,
    E_ASPECT_RATIO_DC_4_3,
    E_ASPECT_RATIO_DC_1_1,
    E_ASPECT_RATIO_DC_7_6,
    E_ASPECT_RATIO_ORIGINAL
  };
}
