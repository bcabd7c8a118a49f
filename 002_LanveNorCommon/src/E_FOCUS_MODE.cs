/*
 * Int focus modes numbered implicitly, from 0 (unknown) to 4 (auto select).
 */
namespace LanveNor.Common
{
  /// <summary>
  /// 現像時のフォーカスモード
  /// </summary>
  public enum E_FOCUS_MODE : int
  {
    E_FOCUS_UNKOWN = 0,
    E_FOCUS_AF,
    E_FOCUS_NO_LOCK,
    E_FOCUS_M,
    E_FOCUS_AUTOSELECT
  };
}
