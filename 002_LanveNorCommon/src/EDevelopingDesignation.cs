/*
 * Uint development request codes pinned from 0 to 9, matching E_DEVELOPING_DESIGNATION one for one
 * except value 8, which only this enum has.
 */
namespace LanveNor.Common
{
  //! 現像指定.
  public enum EDevelopingDesignation : uint
  {
    /// <summary>
    /// Preview is 0, which is also the default value.
    /// </summary>
    E_PREVIEW_DEVELOPING          = 0u  //!< プレビュー現像.
    , E_FURUREZO_DEVELOPMENT      = 1u  //!<  フルレゾ現像.
    , E_LOUPE                     = 2u  //!<  ルーペ.
    , E_LOUPE_LOCK                = 3u  //!<  ルーペ（LOCK）.
    , E_8BIT_IMAGE_SAVE           = 4u  //!<  画像保存（8BIT）.
    , E_16BIT_IMAGE_SAVE          = 5u  //!<  画像保存（16BIT）.
    , E_8BIT_AUTO_IMAGE_SAVE      = 6u  //!<  画像保存（Auto）（8BIT）.
    , E_16BIT_AUTO_IMAGE_SAVE     = 7u  //!<  画像保存（Auto）（16BIT）.
    , E_DIVIDE_SAVE               = 8u  //!<  画像分割（未使用）
    , E_QUICKPREVIEW_DEVELOPING   = 9u  //!<  簡易プレビュー現像      
  };
}
