/*
 * Shows a dialog for print options: whether basic info and capture info are printed, a print
 * position and a font with colour. The caller sets the properties before showing the dialog. The
 * Load handler copies the flags and position into the controls. The OK handler, reached by the OK
 * button or the Enter key, copies the controls back into the fields and closes with OK. Cancel
 * closes without copying. The Font button writes the chosen font and colour straight into the
 * fields, so they change even if the dialog is later cancelled.
 */
using System;

using System.Windows.Forms;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Control;
using LanveNor.Ui.Common;
using LanveNor.Manager;
using LanveNor.Common;
using System.Drawing;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// [E_STR_PODLG_TITLE]ダイアログボックス
    /// </summary>
    public partial class InfoPrintDialog : CtmDialog
    {
        /// <summary>基本情報印字フラグ</summary>
        private bool m_basicInfoPrint;
        /// <summary>撮影情報印字フラグ</summary>
        private bool m_capturInfoPrint;
        /// <summary>フォント大きさ</summary>
        private int m_fontSize = 4;
        /// <summary>フォント情報</summary>
        private Font m_fontInfoPrint;
        /// <summary>フォント色情報</summary>
        private Color m_fontColor;
        /// <summary>印字位置フラグ</summary>
        private int m_printingPosition;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InfoPrintDialog()
        {
            InitializeComponent();
            initialzeMinMaxControl();

            // Pressing Enter runs the same handler as the OK button, so it saves the checkbox and
            // combo state and closes with OK.
            this.EnterKeyDown += new EnterKeyEventHandler(ctmCmnButtonOK_Click);

			//全てのコントロールからのフォーカスを外す
			foreach (System.Windows.Forms.Control control in this.Controls)
			{
				// Every direct child gets TabIndex 0 and TabStop false, overriding the designer's
				// tab order, so the Tab key moves focus to none of them.
				control.TabIndex = 0;
				control.TabStop = false;
			}
        }


        /// <summary>
        /// 基本情報印字フラグ
        /// </summary>
        public bool BasicInfoPrint
        {
            get {
                return m_basicInfoPrint; 
            }
            set { 
                m_basicInfoPrint = value; 
            }            
        }

        /// <summary>
        /// 撮影情報印字フラグ
        /// </summary>
        public bool CaptureInfoPrint
        {
            get { 
                return m_capturInfoPrint; 
            }
            set { 
                m_capturInfoPrint = value; 
            }            
        }

        /// <summary>
        /// フォント大きさ
        /// </summary>
        public int FontSize
        {
            get { 
                return m_fontSize; 
            }
            set { 
                m_fontSize = value; 
            }            
        }

        /// <summary>
        /// フォント情報
        /// </summary>
        public Font FontInfoPrint
        {
            get { 
                return m_fontInfoPrint;
            }
            set { 
                m_fontInfoPrint = value; 
            }            
        }
        /// <summary>
        /// フォント色情報
        /// </summary>
        public Color FontColor
        {
            get { 
                return m_fontColor; 
            }
            set { 
                m_fontColor = value; 
            }            
        }
        
        /// <summary>
        /// 印字位置フラグ
        /// </summary>
        public int PrintPosition
        {
            get { 
                return m_printingPosition; 
            }
            set { 
                m_printingPosition = value; 
            }            
        }

        /// <summary>
        /// 画面情報読込処理
        /// </summary>
        /// <param name="sender">送り主（使わない）</param>
        /// <param name="e">イベント情報（使わない）</param>
        private void InfoPrintDialog_Load(object sender, EventArgs e)
        {
            // 各テキストの設定
            ctmCheckBoxBasicInfo.Text = "E_STR_PODLG_BASIC_BTN";
            ctmCheckBoxPhotoInfo.Text = "E_STR_PODLG_PHOTO_BTN";

            // The order of these seven keys sets the combo indexes stored in PrintPosition: index
            // 0 is the first key's text and index 6 the last. Reordering the keys changes what a
            // saved position means.
            string[] strHead = 
                {"E_STR_PODLG_IP_CMB_AUTO", "E_STR_PODLG_IP_CMB_BLIO", "E_STR_PODLG_IP_CMB_BCIO", "E_STR_PODLG_IP_CMB_BRIO",
                 "E_STR_PODLG_IP_CMB_BLII", "E_STR_PODLG_IP_CMB_BCII", "E_STR_PODLG_IP_CMB_BRII",};
            foreach (string text in strHead)
            {
                // Each key is resolved through StringTextUtility, and the result is then looked up
                // in PreferenceManager to get the display text.
                string strKey = StringTextUtility.GetStringText(text);
                LanveNor.Manager.PreferenceManager.StringTxtData strData = LanveNor.Manager.PreferenceManager.PreferenceManager.getStringTxtData(strKey);

                if (strData != null && !string.IsNullOrEmpty(strData.Text))
                {
                    ctmComboBoxPrintPosition.Items.Add(strData.Text);  
                }
                else
                {
                    // An empty item is still added when the lookup fails, so the combo always has
                    // seven items and the indexes stay aligned with the keys.
                    ctmComboBoxPrintPosition.Items.Add("");
                }
            }
            ctmCheckBoxBasicInfo.Checked = m_basicInfoPrint;
            ctmCheckBoxPhotoInfo.Checked = m_capturInfoPrint;
            // The stored position is used directly as a combo index; for example, 3 selects the
            // item for the fourth key.
            ctmComboBoxPrintPosition.SelectedIndex = m_printingPosition;
        }

        /// <summary>
        /// [E_STR_PODLG_FONT]ボタンが押下されたイベントを処理します。
        /// </summary>
        /// <param name="sender">送り主（使わない）</param>
        /// <param name="e">イベント情報（使わない）</param>
        private void ctmCmnButtonFont_Click(object sender, EventArgs e)
        {
            // FontInfoPrint must be set to a non-null font before this button is used, because its
            // Size is read below.
            FontDialog dlg = new FontDialog();
            dlg.Font = m_fontInfoPrint;             // フォント情報の設定
            dlg.Color = m_fontColor;                // フォント色情報の設定
            dlg.ShowColor = true;

            // フォント入力可能な大きさに設定
            dlg.MinSize = (int)m_fontInfoPrint.Size;
            // Min and max are both the current size truncated to an integer, so a 9.75 pt font
            // allows only size 9 in the dialog.
            dlg.MaxSize = (int)m_fontInfoPrint.Size;

            // Any result other than OK leaves the font and colour unchanged.
            if (DialogResult.OK != dlg.ShowDialog()) return;
            // フォント情報の設定
            m_fontInfoPrint = dlg.Font;
            m_fontColor = dlg.Color;
        }
        
        /// <summary>
        /// [E_STR_PREFERENCE_OK]ボタンが押下されたイベントを処理します。
        /// </summary>
        /// <param name="sender">送り主（使わない）</param>
        /// <param name="e">イベント情報（使わない）</param>
        private void ctmCmnButtonOK_Click(object sender, EventArgs e)
        {
            m_basicInfoPrint = ctmCheckBoxBasicInfo.Checked;
            m_capturInfoPrint = ctmCheckBoxPhotoInfo.Checked;
            // If no item is selected, SelectedIndex is -1 and that value is stored as the
            // position.
            m_printingPosition = ctmComboBoxPrintPosition.SelectedIndex;

            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// [E_STR_PREFERENCE_CANCEL]ボタンが押下されたイベントを処理します。
        /// </summary>
        /// <param name="sender">送り主（使わない）</param>
        /// <param name="e">イベント情報（使わない）</param>
        private void ctmCmnButtonCancel_Click(object sender, EventArgs e)
        {
            // No control state is copied, so the flags and position keep the values they had
            // before the dialog was shown.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
