/*
 * Error message IDs as int, each pinned explicitly and running from 0 to 39 without gaps, so every
 * integer in that range names a member.
 */
namespace LanveNor.Common
{
  /// <summary>
  /// エラーメッセージパラメータ
  /// </summary>
  public enum E_ErrMsgID : int
  {
    /// <summary>
    /// Each C_ code sits one below its suffix: C_01 is 0 and C_19 is 18.
    /// </summary>
    E_ERRMSG_C_01 = 0, //!< システム内で発生したエラーの発生場所
    E_ERRMSG_C_02 = 1, //!< システム管理者に問い合わせ下さいと処理が中断し起動時画面に戻るエラー状態
    /// <summary>
    /// C_03 and C_06 are described as blank but still hold 2 and 5.
    /// </summary>
    E_ERRMSG_C_03 = 2, //!< 空欄.
    E_ERRMSG_C_04 = 3, //!< OKボタンですと表示し、ユーザーが任意のタイミングで起動時画面に戻るエラー状態.
    E_ERRMSG_C_05 = 4, //!< ファイルが保存されていないと処理を中断し起動時画面に戻るエラー状態.
    E_ERRMSG_C_06 = 5, //!< 空欄.
    E_ERRMSG_C_07 = 6, //!< "OKボタンですと表示し、ユーザーが任意のタイミングで処理を中断するエラー状態.
    E_ERRMSG_C_08 = 7, //!< 画面表示の更新を行うとアプリケーションが終了すると表示し、ユーザーにOKボタンを押させアプリケーションを強制終了するエラー状態.
    E_ERRMSG_C_09 = 8, //!< 起動時に直ぐに終了すると表示しアプリケーションを強制終了するエラー状態.
    E_ERRMSG_C_10 = 9, //!< 印刷データが保存されていないと処理を中断し起動時画面に戻るエラー状態.
    E_ERRMSG_C_11 = 10, //!< 現像した画像が保存されていないと処理を中断し起動時画面に戻るエラー状態.
    /// <summary>
    /// C_12 through C_19, values 11 to 18, carry no description.
    /// </summary>
    E_ERRMSG_C_12 = 11,
    E_ERRMSG_C_13 = 12,
    E_ERRMSG_C_14 = 13,
    E_ERRMSG_C_15 = 14,
    E_ERRMSG_C_16 = 15,
    E_ERRMSG_C_17 = 16,
    E_ERRMSG_C_18 = 17,
    E_ERRMSG_C_19 = 18,
    // 表示メッセージ (Utility.getErrMsgList の表)
    E_ErrMsg_IlligaleFormat = 19,
    E_ErrMsg_NotSupport = 20,
    E_ErrMsg_NotImageArea = 21,
    E_ErrMsg_Size_Over = 22,
    E_ErrMsg_MemFull = 23,
    E_ErrMsg_Memory_Access = 24,
    E_ErrMsg_NotFound = 25,
    E_ErrMsg_File_ReadOnly = 26,
    E_ErrMsg_File_Protect = 27,
    E_ErrMsg_SameName = 28,
    E_ErrMsg_Expired = 29,
    E_ErrMsg_SpecOver = 30,
    E_ErrMsg_NameInvalid = 31,
    E_ErrMsg_NoDevice = 32,
    E_ErrMsg_NETWORK_LIMIT = 33,
    E_ErrMsg_LOOKOUT_NOT_FOUND = 34,
    E_ErrMsg_ColorProfile_OVER = 35,
    E_ErrMsg_BadImage = 36,
    E_ErrMsg_BadDng = 37,
    E_ErrMsg_UnknownMaker = 38,
    /// <summary>
    /// E_DORTANEX_ERROR is the highest value, 39; an unnumbered member added after it would get 40.
    /// </summary>
    E_DORTANEX_ERROR = 39
  };
}
