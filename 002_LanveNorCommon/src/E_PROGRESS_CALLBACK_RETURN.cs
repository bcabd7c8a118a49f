/*
 * OK is 0 and cancel is 1, both implicit; the errors are -1 and -2.
 */
namespace LanveNor.Common
{
  public enum E_PROGRESS_CALLBACK_RETURN : int
  {
    E_PROGRESS_CALLBACK_OK
    ,E_PROGRESS_CALLBACK_CANCEL
    ,E_PROGRESS_CALLBACK_SYSTEM_ERR = -1
    ,E_PROGRESS_CALLBACK_APP_ERR = -2
  };
}
