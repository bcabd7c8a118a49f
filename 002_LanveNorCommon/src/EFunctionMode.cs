namespace LanveNor.Common
{
  //! @brief   機能切り換えフラグ
  public enum EFunctionMode : int
  {
    /// <summary>
    /// Values start at 1, so zero never matches a function.
    /// </summary>
    E_MARK = 1,
    E_MONO,
    E_LOCK,
    E_DETETE,
    E_ROTATE_R,
    E_ROTATE_L,
    E_ROTATE_R_ALL,
    E_ROTATE_L_ALL,
    // レーティング 1～5 は RATE_ONE から連続 (9～13)、ラベル 1～5 は LABEL_RED から連続 (15～19)
    RATE_ONE = 9,
    RATE_NONE = 14,
    LABEL_RED = 15,
    LABEL_NONE = 20
  }
}
