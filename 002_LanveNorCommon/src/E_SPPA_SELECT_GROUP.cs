/*
 * Int selector: E_SPPA_LAST_STG is 0, and groups 1 to 3 follow implicitly.
 */
namespace LanveNor.Common
{
  /// SPPA総合調整グループ選択フラグ
  public enum E_SPPA_SELECT_GROUP : int
  {
    E_SPPA_LAST_STG = 0,
    E_SPPA_GROUP_1,
    E_SPPA_GROUP_2,
    E_SPPA_GROUP_3
  };
}
