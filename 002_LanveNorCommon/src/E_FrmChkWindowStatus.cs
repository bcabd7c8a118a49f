/*
 * Byte status codes 0 to 3, matching E_RevWindowStatus value for value; 0, uninitialized, is the
 * default.
 */
namespace LanveNor.Common
{
  /// <summary>
  /// FrmChkWindow用ステータスフラグ
  /// </summary>
  public enum E_FrmChkWindowStatus : byte
  {
      E_FRMCHKWINDOW_UNINITIALIZED = 0
    , E_FRMCHKWINDOW_INITIALIZED = 1
    , E_FRMCHKWINDOW_REQUESTPROCESS_ACK_RECV = 2
    , E_FRMCHKWINDOW_REQUESTPROCESS_END = 3
  };
}
