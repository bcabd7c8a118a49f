/*
 * Int platform codes 0 to 7; each desktop system has an even 32-bit code and an odd 64-bit code.
 */
namespace LanveNor.Common
{
  public enum E_PLATFORM : int
  {
    E_PLATFORM_WIN32   = 0
    , E_PLATFORM_WIN64  = 1
    , E_PLATFORM_MAC32  = 2
    , E_PLATFORM_MAC64  = 3
    , E_PLATFORM_LINUX32  = 4
    , E_PLATFORM_LINUX64  = 5
    , E_PLATFORM_IOS   = 6
    , E_PLATFORM_ANDROID  = 7
  };

}
