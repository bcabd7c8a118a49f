/*
 * Int results of a mode interface: 0 is success, the other non-negative values up to 4 signal
 * completion or a follow-up step, and the negative values signal failures.
 */
namespace LanveNor.Common
{
  //! ギモード関数I/F戻り値.
  public enum EIFReturnCode : int
  {
    /// <summary>
    /// Sign alone does not classify a result: MEMORY_SYSTEM_CAPCITY_ERROR is +11, and values such
    /// as -3 and -12 have no member.
    /// </summary>
    Success                       = 0     //!< 成功.
    ,Cancel_Success               = 1     //!< 処理中断/終了（成功）.
    ,Compose_Complete             = 2     //!< MultipleExposure_HDR_COMPOSE関数が完了.
    ,Divided_Image                = 3     //!< 分割保存.
    ,RequestCompose               = 4     //!< 合成要求.
    ,Error                        = -1    //!< エラー発生.
    ,Invalid_Parameter            = -2    //!< パラメータ異常.
    ,Request_No_Support           = -4    //!< 未対応要求.
    ,icc_Error                    = -11   //!< ICCプロファイル異常.
    ,Memory_Full                  = -13   //!< メモリ空き領域不足.
    ,Internal_Error               = -14   //!< 内部エラー.
    ,MEMORY_SYSTEM_CAPCITY_ERROR  = 11    //!< システム許容メモリ不足.
    ,tempfile_Error               = -17   //!< テンポラリファイル一時作成エラー
    ,clfile_Error                 = -18   //!< クラスタリングエラー
    ,gpuProcess_Error             = -19   //!< GPU処理エラー
  }
}
