/*
 * Int surface interface results: 0 is success, and negative values cover the error, memory-full
 * and extra-memory states.
 */
namespace LanveNor.Common
{
  //! サーフェイスI/F戻り値.
  public enum EIFSurfaceReturnCode : int
  {
    Success                 = 0   //!< 成功
    ,Error                  = -1  //!< エラー発生
    ,Memory_Full            = -13 //!< メモリ空き領域不足
    ,Add_Memory_Use           = -14 //!< 追加メモリ確保済み
  }
}
