/*
 * Int folder-history settings: 0 is unknown, then members 1 to 10 whose values equal their numeric
 * suffix, the later ones assigned implicitly.
 */
namespace LanveNor.Common
{
  /// <summary>
  /// フォルダ履歴の設定値
  /// </summary>
  public enum E_DIR_HISTORY_SETTING : int
  {
    E_DIR_HISTORY_UNKNOWN = 0,
    E_DIR_HISTORY_1 = 1,
    E_DIR_HISTORY_2,
    E_DIR_HISTORY_3,
    E_DIR_HISTORY_4,
    E_DIR_HISTORY_5,
    E_DIR_HISTORY_6,
    E_DIR_HISTORY_7,
    E_DIR_HISTORY_8,
    E_DIR_HISTORY_9,
    E_DIR_HISTORY_10

  };
}
