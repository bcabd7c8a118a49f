namespace LanveNor.Common
{
  //! 現像パレットイベントID.
  public enum E_RPEventID : byte
  {
      /// <summary>
      /// Values 0x00 to 0x0E are real events. NONE is 0x0F, the last value, so add new events
      /// before it.
      /// </summary>
      E_RP_EVENT_PALETTE              = 0x00  //!< 現像パレット
    , E_RP_EVENT_MODE                 = 0x01  //!< カラー/モノクローム
    , E_RP_EVENT_SETTING              = 0x02  //!< 現像設定
    , E_RP_EVENT_RESIZE               = 0x03  //!< イメージサイズ
    , E_RP_EVENT_ZOOM                 = 0x04  //!< ズーム.
    , E_RP_EVENT_LOUPE                = 0x05  //!< ルーペ.
    , E_RP_EVENT_PICKER               = 0x06  //!< スポイト.
    , E_RP_EVENT_SAVE                 = 0x07  //!< 保存.
    , E_RP_EVENT_PRINT                = 0x08  //!< 印刷.
    , E_RP_EVENT_NEW_PREVIEW          = 0x09  //!< RemakePrpreview()内 プレビュー画像生成
    , E_RP_EVENT_NEW_REV_WINDOW       = 0x0A  //!< DevelopWindow.cpp RevWindow.CreateNewDevelop呼び出し時
    , E_RP_EVENT_FINISH_REV_WINDOW    = 0x0B  //!< DevelopWindow.cpp RevWindow.SetFinishDevelop呼び出し時
    , E_RP_EVENT_PRINT_RUN            = 0x0C  //!< 印刷ダイアログ: 処理終了後に印刷実行
    , E_RP_EVENT_SAVE_RUN             = 0x0D  //!< 保存ダイアログ: 処理終了後に保存実行
    , E_RP_EVENT_CLOSE_AFTER_SAVE     = 0x0E  //!< 処理終了後にウィンドウを閉じる
    , E_RP_EVENT_NONE                 = 0x0F  //!< イベント無し
  };
}
