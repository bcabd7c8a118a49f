/*
 * Fills the GPU, tooltip, background-slider, reset-mode and movie-application parts of the
 * preference dialog from stored state, and writes the dialog's controls back to the preference XML
 * on save. The Initialize methods copy static PreferenceManager data and dialog fields
 * (m_bCheckBoxGPU, m_sTextBoxsGPUName, m_sTextBoxsGPUIndex and the reset-mode flags) into
 * controls. SetPreferenceDialogInformation works the other way: it turns each control's state into
 * a short code string such as "0" or "1" and passes it to setSPhotoproXMLFileValue. The GPU list
 * links the two directions, because the save path looks up GPUInfo by the combo box's
 * SelectedIndex, so the rows must first have been added in GPUInfo order. The save also leaves the
 * chosen icon size and memory codes in afterCharSize and afterRichMemory.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Timers;

using LanveNor.Ui.Control;
using LanveNor.Ui.Common;
using LanveNor.Ui.Utilities;
using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;


namespace LanveNor.Ui.Forms
{
    public partial class PreferenceDialog : CtmDialog
    {
        // GPUListを反映 2013.1.17
        private void InitializePreferenceDialogPanelGPU()
        {
            // Stays -1 unless one GPUInfo entry matches both the saved name and the saved index;
            // -1 later falls back to row 0.
            int selectedIndex = -1; // 選択されているGPUのインデックス

            // Each row is added with the loop index i as its key, so combo box row i always
            // corresponds to GPUInfo[i], which the save path relies on when it indexes GPUInfo by
            // SelectedIndex.
            for (int i = 0; i < Manager.PreferenceManager.PreferenceManager.GPUInfo.Count; i++)
            {
                // Each GPUInfo entry is read by the keys 4139, 4141 and 4127; key 4139 is read
                // again when saving, so the saved name comes from the same place it is compared
                // against here.
                String gpuName = Manager.PreferenceManager.PreferenceManager.GPUInfo[i][4139];
                String driverVer = Manager.PreferenceManager.PreferenceManager.GPUInfo[i][4141];
                String sVramSize = Manager.PreferenceManager.PreferenceManager.GPUInfo[i][4127];
                // ulong.Parse throws on text that is not a non-negative integer, so an entry with
                // a missing or malformed value under 4127 stops the whole list from being built.
                ulong vramSize = ulong.Parse(sVramSize); //VRAMサイズ

                // 右詰めで並ぶように、文字列を組み合わせる
                string nameStr = this.PaddingInBytes(gpuName, PreferenceDialog.PadType.Char, 40);
                string verStr = this.PaddingInBytes(driverVer, PreferenceDialog.PadType.Char, 40);
                // "{0,10}" right-aligns the number in ten characters, for example 4096 becomes six
                // spaces followed by "4096", before PaddingInBytes pads it with the Number type to
                // width 10.
                string vramStr = this.PaddingInBytes(String.Format("{0,10}", vramSize), PreferenceDialog.PadType.Number, 10);

                // The third column gets the plain decimal value with no padding; its right
                // alignment comes from the vram column's cell style set below.
                ctmComboBoxViewColor.CtmAdd(i, new string[] { gpuName, driverVer, ((ulong)vramSize).ToString() });

                // 前回起動時の選択状況を反映
                if (m_sTextBoxsGPUName != null && m_sTextBoxsGPUName.Equals(gpuName) && int.Parse(m_sTextBoxsGPUIndex) == i)
                {
                    // Both the name and the index must match. With a saved name equal to entry 1
                    // and saved index "1", row 1 is chosen; the same name with index "0" does not
                    // match. int.Parse runs only after the name check succeeds, because &&
                    // short-circuits.
                    selectedIndex = i;
                }
            }
            // The checkbox is restored before the styling below, which reads Checked to decide
            // whether the list is greyed out.
            ctmCheckBoxUseGPU.Checked = m_bCheckBoxGPU;

            // 3colmn Aligned
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            // All three column styles use the movie-application textbox font. The white selection
            // background with black text keeps the selected row from looking highlighted, and the
            // name column gets a left indent of 9 pixels.
            dataGridViewCellStyle1.Font = this.textBoxPreferenceMovieApplication.Font;
            dataGridViewCellStyle1.Padding = new Padding(9, 0, 0, 3);
            dataGridViewCellStyle1.SelectionBackColor = Color.White;
            dataGridViewCellStyle1.SelectionForeColor = Color.Black;
            this.ctmComboBoxViewColor.name.DefaultCellStyle = dataGridViewCellStyle1;
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            dataGridViewCellStyle2.Font = this.textBoxPreferenceMovieApplication.Font;
            dataGridViewCellStyle2.Padding = new Padding(0, 0, 0, 3);
            dataGridViewCellStyle2.SelectionBackColor = Color.White;
            dataGridViewCellStyle2.SelectionForeColor = Color.Black;
            this.ctmComboBoxViewColor.ver.DefaultCellStyle = dataGridViewCellStyle2;
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            dataGridViewCellStyle3.Font = this.textBoxPreferenceMovieApplication.Font;
            // Only the VRAM column is right-aligned, with 10 pixels of right padding, so the sizes
            // line up at their last digit.
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Padding = new Padding(0, 0, 10, 3);
            dataGridViewCellStyle3.SelectionBackColor = Color.White;
            dataGridViewCellStyle3.SelectionForeColor = Color.Black;
            this.ctmComboBoxViewColor.vram.DefaultCellStyle = dataGridViewCellStyle3;

            // 前回起動時のGPUを再現
            if (selectedIndex != -1)
            {
                ctmComboBoxViewColor.SelectedIndex = selectedIndex;
            }
            else
            {
                // With no match, including the case where nothing was saved, the first row is
                // selected.
                ctmComboBoxViewColor.SelectedIndex = 0;
            }

            // GPUチェックボックスの状態にあわせて選択できなくする
            if (!ctmCheckBoxUseGPU.Checked)
            {
                // 3colmn Aligned
                DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
                // When GPU use is off, the same three column layouts are replaced with a light
                // grey selection and grey text, and the list is disabled, so no choice can be made
                // until the checkbox is turned on.
                dataGridViewCellStyle4.Font = this.textBoxPreferenceMovieApplication.Font;
                dataGridViewCellStyle4.Padding = new Padding(9, 0, 0, 3);
                dataGridViewCellStyle4.SelectionBackColor = Color.LightGray;
                dataGridViewCellStyle4.SelectionForeColor = Color.FromArgb(109, 109, 109);
                this.ctmComboBoxViewColor.name.DefaultCellStyle = dataGridViewCellStyle4;
                DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
                dataGridViewCellStyle5.Font = this.textBoxPreferenceMovieApplication.Font;
                dataGridViewCellStyle5.Padding = new Padding(0, 0, 0, 3);
                dataGridViewCellStyle5.SelectionBackColor = Color.LightGray;
                dataGridViewCellStyle5.SelectionForeColor = Color.FromArgb(109, 109, 109);
                this.ctmComboBoxViewColor.ver.DefaultCellStyle = dataGridViewCellStyle5;
                DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
                dataGridViewCellStyle6.Font = this.textBoxPreferenceMovieApplication.Font;
                dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleRight;
                dataGridViewCellStyle6.Padding = new Padding(0, 0, 10, 3);
                dataGridViewCellStyle6.SelectionBackColor = Color.LightGray;
                dataGridViewCellStyle6.SelectionForeColor = Color.FromArgb(109, 109, 109);
                this.ctmComboBoxViewColor.vram.DefaultCellStyle = dataGridViewCellStyle6;

                ctmComboBoxViewColor.Enabled = false;
            }

            // GPUが認識できないときは、GPUを使用できないようにする
            if (Manager.PreferenceManager.PreferenceManager.GPUInfo.Count == 0)
            {
                // With an empty GPUInfo the checkbox is forced off and disabled. As a result the
                // save writes "0" for GPU use and never indexes the empty list.
                ctmCheckBoxUseGPU.Checked = false;
                ctmCheckBoxUseGPU.Enabled = false;

                // Applies the same greyed styles as the unchecked case; when GPU use was already
                // off, both blocks run and the result is the same.
                DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
                dataGridViewCellStyle4.Font = this.textBoxPreferenceMovieApplication.Font;
                dataGridViewCellStyle4.Padding = new Padding(9, 0, 0, 3);
                dataGridViewCellStyle4.SelectionBackColor = Color.LightGray;
                dataGridViewCellStyle4.SelectionForeColor = Color.FromArgb(109, 109, 109);
                this.ctmComboBoxViewColor.name.DefaultCellStyle = dataGridViewCellStyle4;
                DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
                dataGridViewCellStyle5.Font = this.textBoxPreferenceMovieApplication.Font;
                dataGridViewCellStyle5.Padding = new Padding(0, 0, 0, 3);
                dataGridViewCellStyle5.SelectionBackColor = Color.LightGray;
                dataGridViewCellStyle5.SelectionForeColor = Color.FromArgb(109, 109, 109);
                this.ctmComboBoxViewColor.ver.DefaultCellStyle = dataGridViewCellStyle5;
                DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
                dataGridViewCellStyle6.Font = this.textBoxPreferenceMovieApplication.Font;
                dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleRight;
                dataGridViewCellStyle6.Padding = new Padding(0, 0, 10, 3);
                dataGridViewCellStyle6.SelectionBackColor = Color.LightGray;
                dataGridViewCellStyle6.SelectionForeColor = Color.FromArgb(109, 109, 109);
                this.ctmComboBoxViewColor.vram.DefaultCellStyle = dataGridViewCellStyle6;

                ctmComboBoxViewColor.Enabled = false;
            }
        }

        /// <summary>
        /// Attaches localized tooltips to four checkboxes through one ToolTip instance. Each text
        /// and colour is looked up by Utility.getStringTxt, using the enum member's name string as
        /// the key.
        /// </summary>
        private void InitializePreferenceDialogPopupHelp()
        {
            /* ポップアップメッセージ設定 */
            ToolTip popupHelpMsg = new ToolTip();
            // A tip appears after one second of hovering, takes one second to reappear when moving
            // to another control, and stays visible for ten seconds.
            popupHelpMsg.InitialDelay = 1000;      // 表示開始時間
            popupHelpMsg.ReshowDelay = 1000;       // 再表示時間
            popupHelpMsg.AutoPopDelay = 10000;     // 消去開始時間
            // With ShowAlways false, tips show only while the dialog is the active window.
            popupHelpMsg.ShowAlways = false;       // 自身がフォーカスを持っていない時にツールヒントを表示するか

            StringTxtData strData;
            // DORTANEX laboratory Dataで編集
            strData = Utility.getStringTxt(StringTextEnums.E_STR_TOOLTIP_X3IEDIT.ToString());
            popupHelpMsg.SetToolTip(this.ctmCheckBoxX3IEdit, strData.Text);
            // ForeColor belongs to the whole ToolTip rather than to one control, so each
            // assignment replaces the previous one, and the value in effect is the colour of the
            // last string fetched.
            popupHelpMsg.ForeColor = strData.StringColor;       // フォント色

            // 表示言語に合わせた表記 - WFEN
            strData = Utility.getStringTxt(StringTextEnums.E_STR_TOOLTIP_SCPLINKAGE.ToString());
            popupHelpMsg.SetToolTip(this.ctmCheckBoxPreferenceSCPLinkage, strData.Text);
            popupHelpMsg.ForeColor = strData.StringColor;       // フォント色

            // GPU使用可否のポップアップメッセージ
            strData = Utility.getStringTxt(StringTextEnums.E_STR_TOOLTIP_USEGPU.ToString());
            popupHelpMsg.SetToolTip(this.ctmCheckBoxUseGPU, strData.Text);
            popupHelpMsg.ForeColor = strData.StringColor;       // フォント色

            // Binning機能有効のポップアップメッセージ
            strData = Utility.getStringTxt(StringTextEnums.E_STR_BINNING.ToString());
            popupHelpMsg.SetToolTip(this.ctmCheckBoxBinning, strData.Text);
            popupHelpMsg.ForeColor = strData.StringColor;       // フォント色
        }

        /// <summary>
        /// "Preference" Display Background MultiSlider Config
        /// </summary>
        private void InitializePreferenceDialogPanelBaseReviewWindowBackground()
        {
            // イベント時に Low/Highを計算し、プレビューを更新するためにフックしておく
            this.ctmMultiSliderPreferenceReviewWindowBackground.ctmSlider.ValueChanged += new System.EventHandler(this.ctmMultiSliderPreferenceReviewWindowBackgroundValueChange);

            // 一旦、Valueを固定して設定する
            this.ctmMultiSliderPreferenceReviewWindowBackground.ctmSlider.Maximum = Const.bBgColorTable.Length - 1;   // 多段カラー定義の最大値が設定可能な値
            // Minimum is fixed at 0 and Maximum is the last index of Const.bBgColorTable, so each
            // slider position maps to one table entry; a table of 5 colours gives positions 0 to
            // 4.
            this.ctmMultiSliderPreferenceReviewWindowBackground.ctmSlider.Minimum = 0;          // 0固定
            // One page step moves two entries through the colour table.
            this.ctmMultiSliderPreferenceReviewWindowBackground.ctmSlider.LargeChange = 2;      // 飛ばすステップ
            // The ValueChanged handler is attached above, so this assignment can already run
            // ctmMultiSliderPreferenceReviewWindowBackgroundValueChange if the stored value
            // differs from the current one.
            this.ctmMultiSliderPreferenceReviewWindowBackground.ctmSlider.Value = Ui.Common.CommonPreference.iReviewBackground;
        }

        /// <summary>
        /// "Preference" Behavior Option Config
        /// </summary>
        private void InitializePreferenceDialogPanelBaseResetMode()
        {
            // Copies the stored flags into the two reset-mode radio buttons; saving reads them
            // back as "0" for the setting mode and "1" for zero reset.
            this.ctmRadioButtonPreferenceResetModeSetting.Checked    = m_bRadioButtonResetModeSetting;
            this.ctmRadioButtonPreferenceResetMode0Reset.Checked     = m_bRadioButtonResetMode0Reset;
        }

        /// <summary>
        /// OpenFIleDialogの初期化
        /// </summary>
        private void InitializeopenFileDialog()
        {
            // Title
            this.openFileDialogPreferenceMovieApplication.Title = ctmRadioButtonPreferenceChooseApplication.Text;	// 動画保存用ソフト名

            // Dialog にセットする文字列を生成。この設定値は、各言語毎に設定を行う 2009.06.03
            StringTxtData selApp = Utility.GetStringTxt4Control(StringTextEnums.E_FILEDLG_EXE.ToString());
            // Both filter labels are fetched for the current display language through
            // GetStringTxt4Control.
            StringTxtData allFiles = Utility.GetStringTxt4Control(StringTextEnums.E_STR_EXPLORERFILE_ALL_FILES.ToString());
            // Clears any file name left from an earlier use of the dialog.
            this.openFileDialogPreferenceMovieApplication.FileName = "";
            // The filter is the localized executable label,
            // constsDialogMovieApplicationFilterExtension1, the all-files label and
            // constsDialogMovieApplicationFilterExtension2 joined in that order, so the two
            // constants must supply the patterns and separators that OpenFileDialog.Filter
            // expects.
            this.openFileDialogPreferenceMovieApplication.Filter = selApp.Text + constsDialogMovieApplicationFilterExtension1 + allFiles.Text + constsDialogMovieApplicationFilterExtension2;
            // FilterIndex is 1-based, so 1 selects the first filter pair, the executable one.
            this.openFileDialogPreferenceMovieApplication.FilterIndex = 1;
        }

        /// <summary>
        /// GET-PARAM:該当ファイルよりパラメータを取得
        /// </summary>
        private void SetPreferenceDialogInformation()
        {
            // These are the default values to be saved. A setting whose buttons are all unchecked
            // keeps its default: no colour-space radio saves "0", the same as EXIF, and no
            // adjustment radio saves "1" for general files and "2" for X3I.
            String sSplash = "0";
            String sAllWarning = "0";
            String sAnimationApp = "0";
            String sSelAppName = "";
            String sX3FColorSpace = "0";
            String sSavePlace = "0";
            String sDisplayAdjust = "1";
            String sDisplayAdjustX3I = "2";
            String sCharIconSize = "0";
            String sFullResolutionMode = "0";
            String sFullResolutionMode2 = "0";
            String sFullResolutionPre = "0";
            // Despite the i prefix this is a string; it receives the slider position as text
            // further down.
            String iReviewBackground = "";
            String sResetMode = "0";
            String sCopyrightSave = "0";
            String sRichMemory = "0";
            String sX3IEdit = "0";
            String sBinning = "0";
            String sSCPLinkage = "0";
            String sUseGPU = "0";
            // Without GPU use the name is saved empty and the index as "-1". Because row indices
            // start at 0, the load path never matches an index of "-1".
            String sGPUName = "";
            String iGPUIndex = "-1";
            String sLenUpdate = "0";

            if (this.ctmCheckBoxPreferenceDisplaySplash.Checked)
            {
                sSplash = "1";
            }

            if (this.ctmCheckBoxPreferenceDisplayAllWarning.Checked)
            {
                sAllWarning = "1";

                // 全ての警告が押下された場合は保存用のXMLファイルへの値をすべて再有効化させる
                const string conststag_Folder_Del = "Warning/FolderDeleteAlert";
                // Turning on all warnings also writes "1" to each of these ten Warning/ entries
                // before the main values are written, so every individual alert is switched back
                // on. Leaving the box unchecked does not touch them.
                Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_Folder_Del, "1", true);
                const string conststag_File_Del = "Warning/FileDeleteAlert";
                Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_File_Del, "1", true);
                const string conststag_File_LockDel = "Warning/FileDeleteAlertWithLock";
                Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_File_LockDel, "1", true);
                const string conststag_File_Overwrite = "Warning/FileOverWriteAlert";
                Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_File_Overwrite, "1", true);
                const string conststag_JPEG = "Warning/JPEGAlert";
                Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_JPEG, "1", true);
                const string conststag_X3FSave = "Warning/X3FSaveAlert";
                Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3FSave, "1", true);
                const string conststag_X3FNotSave = "Warning/X3FNotSaveAlert";
                Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3FNotSave, "1", true);
                const string conststag_RichMemoryAlert = "Warning/RichMemoryAlert";
                Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_RichMemoryAlert, "1", true);
                const string conststag_Compose_Del = "Warning/ComposeFlagOverWriteAlert";
                Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_Compose_Del, "1", true);   //2017.1.23 連続RAW展開機能を追加
                const string conststag_Update_Alert = "Warning/UpdateAlert";
                Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_Update_Alert, "1", true);// 修正CR-00423-003 add 2018/05/16 BUG-002：すべての警告を表示するにチェックが入ったままOKボタンを押してもアップデートテーブルファイルが最新化にならない
            }

            // The application path is saved as typed, even when the application radio is not
            // selected.
            sSelAppName = textBoxPreferenceMovieApplication.Text;
            // sAnimationApp becomes "1" only when a path is entered and the choose-application
            // radio is checked; an empty path with the radio checked still saves "0".
            if (sSelAppName != "" && ctmRadioButtonPreferenceChooseApplication.Checked)
            {
                sAnimationApp = "1";
            }

            // Colour space codes are EXIF 0, sRGB 1, Apple 2, Adobe 3 and ProPhoto 4; the first
            // checked button in this order wins.
            if (this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.Checked)
            {
                sX3FColorSpace = "0";
            }
            else if (this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB.Checked)
            {
                sX3FColorSpace = "1";
            }
            else if (this.ctmRadioButtonPreferenceWorkingColorSpaceApple.Checked)
            {
                sX3FColorSpace = "2";
            }
            else if (this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe.Checked)	//add 2004/06/14
            {
                sX3FColorSpace = "3";
            }
            else if (this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.Checked)	//add 2004/06/14
            {
                sX3FColorSpace = "4";
            }

            // If neither saving option is checked, "0" is kept.
            if (this.ctmRadioButtonPreferenceDefaultSavingSame.Checked)
            {
                sSavePlace = "0";
            }
            else if (this.ctmRadioButtonPreferenceDefaultSavingLast.Checked)
            {
                sSavePlace = "1";
            }

            // Codes here start at 1: default 1, auto 2, previous 3.
            if (this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.Checked)
            {
                sDisplayAdjust = "1";
            }
            else if (this.ctmRadioButtonPreferenceApplicableAdjustmentAuto.Checked)
            {
                sDisplayAdjust = "2";
            }
            else if (this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious.Checked)
            {
                sDisplayAdjust = "3";
            }

            // X3I has only two codes, and the default "2" is the same as the auto option.
            if (this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.Checked)
            {
                sDisplayAdjustX3I = "1";
            }
            else if (this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.Checked)
            {
                sDisplayAdjustX3I = "2";
            }

            // Icon size codes are normal 0, medium 1 and large 2; this value is also copied to
            // afterCharSize at the end.
            if (this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.Checked)
            {
                sCharIconSize = "0";
            }
            else if (this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.Checked)
            {
                sCharIconSize = "1";
            }
            else if (this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.Checked)
            {
                sCharIconSize = "2";
            }

            if (this.ctmCheckBoxPreferenceDisplayModeFullRes.Checked)  // 1:Full resolution | 0:Review Window
            {
                sFullResolutionMode = "1";
            }

            // The Merrill full-resolution box is saved under its own key, independent of the
            // general full-resolution box.
            if (this.ctmCheckBoxMerrillFullRes.Checked)
            {
                sFullResolutionMode2 = "1";
            }

            if (this.ctmCheckBoxPreferenceDisplayModePre.Checked)
            {
                sFullResolutionPre = "1";
            }

            // The slider position is saved as decimal text, within the range set up in
            // InitializePreferenceDialogPanelBaseReviewWindowBackground.
            iReviewBackground = ctmMultiSliderPreferenceReviewWindowBackground.SliderValue.ToString();

            if (this.ctmRadioButtonPreferenceResetModeSetting.Checked)
            {
                sResetMode = "0";
            }
            else if (this.ctmRadioButtonPreferenceResetMode0Reset.Checked)
            {
                sResetMode = "1";
            }

            if (this.ctmCheckBoxCopyrightSave.Checked)  // EXIF
            {
                sCopyrightSave = "1";
            }
            if (this.ctmCheckBoxRichMemory.Checked)
            {
                sRichMemory = "1";
            }

            // The explicit else branches reassign the defaults, so each of these three values
            // always follows its box.
            if (this.ctmCheckBoxX3IEdit.Checked) {
                sX3IEdit = "1";
            } else {
                sX3IEdit = "0";
            }

            if (this.ctmCheckBoxBinning.Checked) {
                sBinning = "1";
            } else {
                sBinning = "0";
            }

            //レンズ情報自動更新チェックボックスがチェックしていたら
            if (this.ctmCheckBoxLensUpdate.Checked) {
                sLenUpdate = "1";
            } else {
                sLenUpdate = "0";
            }

            // Uses the same "1"/"0" encoding as the branches above, in conditional form.
            sSCPLinkage = this.ctmCheckBoxPreferenceSCPLinkage.Checked ? "1" : "0";
            sUseGPU = this.ctmCheckBoxUseGPU.Checked ? "1" : "0";

            // GPUInfo is read only when GPU use is on. SelectedIndex must then be a valid index,
            // and the initializer always selects a row whenever the checkbox can be on.
            if (this.ctmCheckBoxUseGPU.Checked)
            {
                // The name is read again from GPUInfo by key 4139 rather than from the combo box
                // text, so it is exactly the string that the load path compares against.
                sGPUName = Manager.PreferenceManager.PreferenceManager.GPUInfo[this.ctmComboBoxViewColor.SelectedIndex][4139];
                iGPUIndex = ctmComboBoxViewColor.SelectedIndex.ToString();
            }

            // Each value is written under its conststag_ key. Every call passes true as the third
            // argument except CharIconSize and RichMemory, which pass false.
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_Splash, sSplash, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_AllWarning, sAllWarning, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_AnimationApp, sAnimationApp, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_SelAppName, sSelAppName, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3FColorSpace, sX3FColorSpace, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_SavePlace, sSavePlace, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_DisplayAdjust, sDisplayAdjust, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_DisplayAdjustX3I, sDisplayAdjustX3I, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_CharIconSize, sCharIconSize, false);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_FullResolutionMode, sFullResolutionMode, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_FullResolutionMode2, sFullResolutionMode2, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_FullResolutionPre, sFullResolutionPre, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_ReviewBackground, iReviewBackground, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_ResetMode, sResetMode, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_CopyrightSave, sCopyrightSave, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_RichMemory, sRichMemory, false);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3IEdit, sX3IEdit, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_Binning, sBinning, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_SCPLinkage, sSCPLinkage, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_GPU, sUseGPU, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_GPUName, sGPUName, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_GPUIndex, iGPUIndex, true);
            Manager.PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_LensAutoUpdate, sLenUpdate, true);

            // Process Run-time
            // Preliminary Processing
            CommonPreference.iPreliminary_HDD = ctmComboBoxPreliminary_HDD.SliderValue;
            // Preliminary processing options go straight into CommonPreference fields rather than
            // into the XML file.
            CommonPreference.iPreliminary_PRI = ctmComboBoxPreliminary_PRI.SelectedIndex;
            // The expression just yields Checked itself.
            CommonPreference.bPreliminary_SELECT = ctmCheckBoxPreliminary_SELECT.Checked ? true : false;

            // The saved character-size and memory codes are kept in afterCharSize and
            // afterRichMemory for class code that runs after the save.
            afterCharSize = sCharIconSize;
            afterRichMemory = sRichMemory;
        }
        /// <summary>
        /// Chooses how PaddingInBytes pads: Char is passed for the GPU name and driver text at
        /// width 40, and Number for the VRAM figure at width 10.
        /// </summary>
        private enum PadType
        {
            Char,
            Number
        }
    }
}
