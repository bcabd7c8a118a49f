/*
 * Application end-state IDs pinned 0 to 6 as int; normal end is 0, which is also the default.
 */
namespace LanveNor.Common
{
  /// <summary>
  /// アプリケーション終了状態ID
  /// </summary>
  public enum E_AppCtrlID
  {
    E_APPCTRL_NORMAL_ID = 0x00000000
    ,E_APPCTRL_CANCEL_ID = 0x00000001
    ,E_APPCTRL_CLOSE_ID = 0x00000002
    ,E_APPCTRL_RELOAD_ID = 0x00000003
    ,E_APPCTRL_PRINT_ID = 0x00000004
    ,E_APPCTRL_SAVE_ID = 0x00000005
    ,E_APPCTRL_OTHER_STATUS_ID = 0x00000006

  };
}
