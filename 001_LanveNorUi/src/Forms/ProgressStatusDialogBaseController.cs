using Microsoft.Maui.Controls;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.View;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// Progressゲージダイアログ共通Controller
    /// </summary>
    public class ProgressStatusDialogBaseController:CtmPage4Modal
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProgressStatusDialogBaseController():base()
        {

        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
        }

        /// <summary>
        /// プログレスバー初期化
        /// </summary>
        /// <param name="prog">プログレスバー</param>
        protected void InitializeProgressBar(ProgressBar prog)
        {
        }

        /// <summary>
        /// Ui項目初期化
        /// </summary>
        /// <param name="lblPage">ページ情報ラベル</param>
        /// <param name="imgThumb">サムネイル画像</param>
        /// <param name="imgExtension">拡大率</param>
        /// <param name="lblFileName">ファイル名</param>
        protected void InitializePageItems(Label lblPage, Image imgThumb, Image imgExtension, Label lblFileName)
        {
        }

        /// <summary>
        /// サムネイル表示
        /// </summary>
        /// <param name="item">表示対象アイテム</param>
        /// <param name="nIdx">カウントされたページインデックス</param>
        /// <param name="nTotal">ページ最大数</param>
        protected void DisplayThumbnail(CtmListViewItem item, int nIdx, int nTotal)
        {
        }
    }
}
