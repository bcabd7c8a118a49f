/*
 * Win32 message and system-command codes as int; a WM_SYSCOMMAND wParam is ANDed with SC_MASK
 * before it is matched against the SC_ values.
 */
namespace LanveNor.Common
{
  //! システムイベント（Windowsイベント）ID.
  public enum E_SystemEventID : int
  {
    WM_ACTIVATE       = 0x0006
    , WM_SYSCOMMAND   = 0x0112
    , SC_MASK         = 0xFFF0
    , SC_MINIMIZE     = 0xF020
    , SC_MAXIMIZE     = 0xF030
    , WM_EXITSIZEMOVE = 0x0232
    , SC_RESTORE      = 0xF120
    , WM_PAINT        = 0x000F
  };
}
