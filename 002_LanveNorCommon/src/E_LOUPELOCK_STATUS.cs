/*
 * Int loupe-lock states numbered implicitly, from 0 (disabled) to 3 (active).
 */
namespace LanveNor.Common
{
  /// <summary>
  /// ルーペLockの状態設定値
  /// </summary>
  public enum E_LOUPELOCK_STATUS : int
  {
    E_LOUPELOCK_DISABLE = 0,
    E_LOUPELOCK_NORMAL,
    E_LOUPELOCK_STANDBY,
    E_LOUPELOCK_ACTIVE
  };
}
