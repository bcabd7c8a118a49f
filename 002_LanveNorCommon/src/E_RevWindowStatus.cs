/*
 * Byte status codes 0 to 3, matching E_FrmChkWindowStatus value for value; uninitialized 0 is the
 * default.
 */
namespace LanveNor.Common
{
  /// <summary>
  /// RevWindow用ステータスフラグ
  /// </summary>
  public enum E_RevWindowStatus : byte
  {
    E_REVWINDOW_UNINITIALIZED = 0,
    E_REVWINDOW_INITIALIZED = 1,
    E_REVWINDOW_REQUESTPROCESS_ACK_RECV = 2,
    E_REVWINDOW_REQUESTPROCESS_END = 3,
  };
}
