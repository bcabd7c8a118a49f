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
    E_ROTATE_L_ALL
  }
}
