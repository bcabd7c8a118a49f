/*
 * Int run kinds 0 to 4, numbered like E_FRMCHKWINDOW_RUN_KIND; the temporary variants take 1 and
 * 3.
 */
namespace LanveNor.Common
{
  /// <summary>
  /// RevWindow用状態フラグ
  /// </summary>
  public enum E_REVWINDOW_RUN_KIND : int
  {
    E_NEW_WINDOW = 0,
    E_NEW_WINDOW_TEMP = 1,
    E_EXISTING_WINDOW = 2,
    E_EXISTING_WINDOW_TEMP = 3,
    E_UNNECESSARY = 4

  };
}
