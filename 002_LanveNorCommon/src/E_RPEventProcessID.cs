/*
 * Byte codes that choose how a new development request treats work already in progress: whether to
 * cancel it, whether to wait for completion or for the first request, and whether to retry, queue
 * or run the newest preview request. Values are pinned from 0 to 7, with 7 meaning none.
 */
namespace LanveNor.Common
{
  //! 現像パレットイベントID.
  public enum E_RPEventProcessID : byte
  {
      E_RP_PROCESS_NO_CANCEL_END_WAITE = 0x00         //!< キャンセルせず、処理終了を待つ
    , E_RP_PROCESS_CANCEL_END_WAITE = 0x01              //!< キャンセルし、処理終了を待つ
    , E_RP_PROCESS_CANCEL_OLD_DEL_NEW_RETRY = 0x02      //!< キャンセルし、実行中または最初の現像要求キャンセル完了後も未処理の場合、最初の現像要求を削除し、再度、Requestする
    , E_RP_PROCESS_NO_CANCEL_FIRST_REQ_WAITE = 0x03     //!< キャンセルせず、最初の現像要求完了するまで待つ
    , E_RP_PROCESS_CANCEL_OLD_LEFT_NEW_ADD = 0x04       //!< キャンセルし、実行中または最初の現像要求キャンセル完了後でもリストから削除しない、最新のプレビュー作成のRequestをRequestListに追加し、ActiveFlagを設定する
    , E_RP_PROCESS_NO_CANCEL_RUN_REQ = 0x05             //!< キャンセルしないで、最新プレビュー作成Requestを、RequestListを設定して実行させる
    , E_RP_PROCESS_NO_CANCEL_FIRST_REQ_WAITE_WITHOUT_ACTIVE = 0x06  //!< キャンセルせず、最初の現像要求完了するまで待つ、ActiveFlag設定はスルー

    , E_RP_PROCESS_NONE = 0x07                          //!< なし
  };
}
