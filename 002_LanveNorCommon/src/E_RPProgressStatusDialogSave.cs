//ダイアログからの保存の場合とその他場合を分ける
namespace LanveNor.Common
{
  /// <summary>
  /// E_RPProgressStatusDialogSave
  /// </summary>
  public enum E_RPProgressStatusDialogSave : int
  {
    /// <summary>
    /// Normal is 0 and other is 1, both implicit; 0 is also the default value.
    /// </summary>
    E_RP_PROGRESS_STATUS_DIALOG_SAVE_NORMAL = 0,
    E_RP_PROGRESS_STATUS_DIALOG_SAVE_OTHER,
  };
}
