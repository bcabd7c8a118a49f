/*
 * A modal rename dialog whose OK and Cancel buttons both close the page with an animated pop.
 * Every change to the file-name text re-runs DecidableEnabled.
 */
using LanveNor.Manager;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.Forms
{
    public partial class ThumbContextRenameDialog : CtmPage4Modal
    {
        public ThumbContextRenameDialog(string sFileNameFull)
        {
            InitializeComponentThumbContextRenameDialog(sFileNameFull);
        }

        /// <summary>
        /// ビューが生成されたときに呼び出されるイベント処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void absLayout_HandlerChanged(object? sender, EventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// Dialogの更新ボタン押下時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void dialogOk(object sender, EventArgs e)
        {
            // PopModalAsync is not awaited, so the handler returns before the pop animation
            // finishes.
            Navigation.PopModalAsync(true);
        }

        /// <summary>
        /// DialogのキャンセルButton押下時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void dialogCancel(object sender, EventArgs e)
        {
            Navigation.PopModalAsync(true);
        }

        /// <summary>
        /// ファイル名入力の変化検知イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextEditFileName_TextChanged(object? sender, TextChangedEventArgs e)
        {
            // Runs on every keystroke, including edits that leave the text unchanged in value.
            DecidableEnabled();
        }

        private void InitializeComponentThumbContextRenameDialog(string sFileNameFull)
        {
            InitializeComponent();
        }
    }
}
