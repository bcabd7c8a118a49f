/*
 * Extracts an image from each item in the first list to the output path at the same index in the
 * second list, on a worker task, while the dialog shows percentage progress. The Load handler
 * starts the task, which calls MainProcess.extractMainImage per item and posts progress back
 * through Invoke or BeginInvoke. The cancel button or a close request sets m_cancelValue, which
 * the loop checks before each image. When a repaint of btnCancel sees 100 percent or cancel value
 * 255, a one-second timer closes the form. A failure on the worker reaches the UI thread as an
 * error dialog.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

using LanveNor.Main.MainProcess;
using LanveNor.Common;
using LanveNor.Ui.View;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.FileIOManager;

namespace LanveNor.Ui.Forms
{
    public partial class ProgressStatusDialogExtractionOfJpegData : ProgressStatusDialogBase
    {
        // 
        // Delegate
        // 
        private delegate void setProgressValueDelegate(Int32 iPercentage);
        private delegate void showErrDialogDelegate(E_ErrMsgID eErrMsgId, String strSubMes, object form);

        #region メンバー変数

        private MainProcess m_mainProcess;

        private Int32 m_maxIndex;
        private Int32 m_imageIndex;

        private ImageFileInfo m_fileInfo;
        private String m_outPathFileName;

        /// <summary>
        /// Set on the UI thread in OnFormClosed and read by the worker, so the worker stops looping
        /// and skips UI calls once the form is gone.
        /// </summary>
        private Boolean m_isFormClosed = false;

        /// <summary>
        /// While true, a close request becomes a cancel request instead of closing the form.
        /// </summary>
        private Boolean m_isCancelClosing = true;

        private funcPtrPercentage m_funcProgressBarCallBack;
        /// <summary>
        /// Stays 0 while work continues; 255 means cancel from the button or a close request; -2
        /// means a UI update from the callback failed.
        /// </summary>
        private Int32 m_cancelValue;

        private List<CtmListViewItem> m_saveX3fItemList;
        private List<String> m_saveJpgItemList;

        /// <summary>
        /// Captured when the form is constructed, so the form must be built on the UI thread for
        /// the Load continuation to run there.
        /// </summary>
        private System.Threading.Tasks.TaskScheduler uiSyncContext = System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext();

        #endregion

        #region コンストラクタ

        /// <summary>
        /// The lists are paired by index and the first list's count sets the loop length, so the
        /// second list needs at least as many entries.
        /// </summary>
        public ProgressStatusDialogExtractionOfJpegData (List<CtmListViewItem> saveX3fItemList, 
            List<String> saveJpgItemList)
        {
            m_saveX3fItemList = saveX3fItemList;
            m_saveJpgItemList = saveJpgItemList;

            InitializeComponent();

            // progress バーの初期化
            initialzeMinMaxControl();

            // Centres the bar horizontally: with client width 302 and bar width 156, X = 151 - 78
            // = 73.
            pgbProgressBar.Location = new Point(this.ClientSize.Width/2 - pgbProgressBar.Width/2, pgbProgressBar.Location.Y);

            btnCancel.Location = new Point(this.ClientSize.Width/2 - btnCancel.Width/2, btnCancel.Location.Y);

            // Takes every control out of the tab order.
            foreach(System.Windows.Forms.Control ctrl in Controls)
            {
                ctrl.TabIndex = 0;

                ctrl.TabStop = false;

            }
        }

        #endregion

        #region フォームイベント

        private void ProgressStatusDialogExtractionOfJpegData_Load(object sender, EventArgs e)
        {
            // Runs the extraction off the UI thread so the message loop stays free to serve the
            // worker's Invoke calls.
            Task task = Task.Factory.StartNew(() =>
            {
                this.funcExtractionOfJpegDataLoadThread();
            });
            // Runs on uiSyncContext, so the error dialog opens on the UI thread; nothing is shown
            // if the form has already closed.
            task.ContinueWith(t =>
            {
                if (t.Exception != null && !this.m_isFormClosed)
                {
                    // Clears the flag so the close from the error box is not turned into a cancel
                    // request.
                    m_isCancelClosing = false;
                    // The error box closes this dialog when it is dismissed.
                    LanveNor.Ui.Common.ErrDialog.showErrDialog(LanveNorException.getErrMsgId(t.Exception.InnerException), (t.Exception.InnerException as LanveNorException)?.strFileName, this, t.Exception.InnerException);
                }
            }, uiSyncContext);
        }

        #endregion

        #region 個別関数

        /// <summary>
        /// 保存処理を開始します。
        /// </summary>
        private void funcExtractionOfJpegDataLoadThread()
        {
            // MainProcessの取得
            this.m_mainProcess = MainProcess.getInstance();

            // 画像を保存（JPEG抜き出し）する
            this.Invoke(new setProgressValueDelegate(this.setProgressValue), new object[] { 0 });

            // The watcher stays off for the whole run, and the finally block turns it back on even
            // when extraction throws; the exception still reaches the Load continuation.
            LanveNorUtility.DisableWatcher();
            try
            {
                imageSaveMainStart();
            }
            finally
            {
                LanveNorUtility.EnableWatcher();
            }
        }

        /// <summary>
        /// 画像の保存処理を開始する。
        /// </summary>
        private void imageSaveMainStart()
        {
            // ループの開始
            this.m_maxIndex = m_saveX3fItemList.Count;
            this.m_imageIndex = 0;

            this.getEditImage(0);
        }

        /// <summary>
        /// 画像を保存（JPEG抜き出し）します。
        /// </summary>
        /// <param name="index">開始するインデックス</param>
        private void getEditImage(Int32 index)
        {
            // プログレス変換のコールバック関数の型を作る
            this.m_funcProgressBarCallBack = new funcPtrPercentage(progressBarCallBack);

            // imageEdit reads and advances m_imageIndex itself, so i and m_imageIndex stay in
            // step.
            for (int i = m_imageIndex; i < m_maxIndex; i++) // X3Fファイルのループ
            {
                // Cancellation is checked only between images, so an extraction already under way
                // runs to its end.
                if (this.m_cancelValue != 0 || this.m_isFormClosed)
                {
                    break;
                }
                imageEdit();
                this.m_fileInfo = m_saveX3fItemList[i].imageFileInfoItem.imageFileInfo;
                this.m_outPathFileName = m_saveJpgItemList[i];
            }
        }

        /// <summary>
        /// プログレスバーのコールバック関数
        /// </summary>
        /// <param name="iPercentage">percent(0%-100%)</param>
        /// <param name="objData">プログレスバーの進捗状況をセットするオブジェクト</param>
        /// <returns>キャンセル、もしくはエラー発生した場合は負の値</returns>
        private Int32 progressBarCallBack(Int32 iPercentage, IntPtr objData)
        {
            // Cスレッドから呼ばれる
            try
            {
                // Once the form is closed, the callback skips UI calls and only reports
                // m_cancelValue.
                if (!this.m_isFormClosed)
                {
                    // Invoke blocks the calling thread until the UI thread has applied the value.
                    this.Invoke(new setProgressValueDelegate(this.setProgressValue), new object[] { iPercentage });
                }
            }
            // ユーザによるダイアログのキャンセル(×ボタン)時の対処
            catch
            {
                // Any failure of the UI update, including an exception rethrown by
                // setProgressValue, turns into this value.
                this.m_cancelValue = -2;        // キャンセル
            }

            // Sends the cancel state back to the caller: 0 until a cancel, then 255 or -2.
            return this.m_cancelValue;
        }

        /// <summary>
        /// 画像毎の保存処理を開始します。
        /// </summary>
        private void imageEdit()
        {
            ImageFileInfo fileInfo;
            // 画像処理を開始する
            String filePathName = String.Empty;
            try
            {

                fileInfo = m_saveX3fItemList[m_imageIndex].imageFileInfoItem.imageFileInfo;
                filePathName = m_saveJpgItemList[m_imageIndex];

                // Edit処理
                Int32 ret = 0;

                // 画像を保存（JPEG抜き出し）する
                ret = m_mainProcess.extractMainImage(fileInfo, filePathName);

                // Progress counts finished images with integer division: with 3 images it goes 33,
                // 66, 100. An empty list never enters the loop, so the division is never reached
                // with a zero count.
                m_imageIndex++;
                if (!this.m_isFormClosed)
                {
                    // BeginInvoke does not wait, so the worker goes straight on to the next image.
                    this.BeginInvoke(new setProgressValueDelegate(this.setProgressValue), new object[] { (100 * m_imageIndex) / m_maxIndex });
                }
            }
            catch (LanveNorException spe)
            {
                // Adds the output path to the exception so the error dialog can name the file.
                spe.strFileName = filePathName;
                throw spe;
            }
            catch (Exception e)
            {
                // Other exceptions are rethrown as a LanveNorException carrying the output
                // path.
                LanveNorException.throwDortanexException(e, filePathName, null);
            }
        }

        /// <summary>
        /// プログレスバーに進捗状況をセットする
        /// </summary>
        /// <param name="iPercentage"></param>
        private void setProgressValue(Int32 iPercentage)
        {
            try
            {
                this.pgbProgressBar.Value = iPercentage;

                // Refresh repaints the child controls at once, which raises btnCancel's Paint
                // handler and its completion check.
                this.Refresh();
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region 仮記載
        /// <summary>
        /// 画面描画イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgressStatusDialogExtractionOfJpegDatae_Paint(object sender, PaintEventArgs e)
        {
            // Reaching 100 percent or a cancel starts the close sequence; because Timer is only
            // enabled here, repeated paints keep starting the same single timer.
            if (this.pgbProgressBar.Value == 100 || 255 == m_cancelValue)
            {
                //①キャンセルクローズを無効にする
                m_isCancelClosing = false;

                //②1秒待って実行
                Timer.Enabled = true;
            }
        }

        /// <summary>
        /// タイマーイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Stopping the timer first makes it fire only once.
            Timer.Enabled = false;

            this.Close();
        }
        #endregion

        #region キャンセル処理
        /// <summary>
        /// キャンセルボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The worker loop sees this before its next image, and the callback returns it to its
            // caller.
            m_cancelValue = 255;

            m_isCancelClosing = false;
        }

        /// <summary>
        /// フォームクローズ処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A close while the flag is set is blocked and turned into a cancel; the next
            // btnCancel repaint then starts the timed close.
            if (m_isCancelClosing)
            {
                m_cancelValue = 255;

                m_isCancelClosing = false;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// [処理概要] フォームクローズ処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Set before the base call so the worker stops touching the disposed form.
            this.m_isFormClosed = true;
            base.OnFormClosed(e);
        }
        #endregion

    }
}
