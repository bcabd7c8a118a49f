/*
 * Shows six filter groups (mark, monochrome, lock, rating, color label, file format) and keeps
 * them in sync with six uint bitmasks on Common.MainWindowPreference. In each mask, bit 0 holds
 * the group's parent checkbox and the higher bits hold its child checkboxes. The constructor loads
 * the masks into the checkboxes and then wires every child's CheckedChanged to
 * setCheckboxCheckedCheck, which keeps each parent consistent with its children. It then runs that
 * check once. OK, or the dialog's EnterKeyDown event, packs the checkboxes back into the masks and
 * closes, while Cancel closes without writing anything. The All on and All off buttons set every
 * checkbox at once.
 */
using System;
using System.Windows.Forms;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// Filter設定用ダイアログに関する処理を実装する
    /// </summary>
    public partial class FilterDialog : CtmDialog
    {
        #region Constructors (1)

        /// <summary>
        /// FilterDialogのコンストラクタ
        /// </summary>
        public FilterDialog()
        {
            // This must run first, because it creates every checkbox field that the later calls
            // read or assign; before it they are null.
            InitializeComponent();
            //  最大値・最小値をアイコンのサイズをもとに算出して代入
            this.initialzeMinMaxControl();

            //  ラベル・品質フィルターの設定値に応じてボタンのチェックを更新
            this.getFilterDlgPreference();

            // フォーム直下のコントロールはタブで操作しない
            foreach (System.Windows.Forms.Control panel_control in this.Controls)
            {
                // Only the form's direct children are touched here: btnCancel, btnOK and
                // ctmDialogPanelBase. The checkboxes and All on/off buttons inside the panel
                // already get TabStop false and TabIndex 0 from InitializeComponent.
                panel_control.TabIndex = 0;
                panel_control.TabStop = false;
            }

            //EnterKeyDownイベントを上書きする
            //※AcceptButtonだと、Fnコマンドが実行中のときにEnterキーを無効にできない問題が発生したため、CtmDialogに追加したイベントを使用
            EnterKeyDown += btnOK_Click;

            // ChCkBoxマークフィルタ-ONのチェック状態が変わった時に連動して変更する
            this.ckbMarkOn.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBoxマークフィルタ-OFFのチェック状態が変わった時に連動して変更する
            this.ckbMarkOff.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBoxMonochromeフィルター-ONのチェック状態が変わった時に連動して変更する
            this.ckbMonochromeOn.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBoxMonochromeフィルター-OFFのチェック状態が変わった時に連動して変更する
            this.ckbMonochromeOff.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBoxロックフィルター-ONのチェック状態が変わった時に連動して変更する
            this.ckbLockOn.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBoxロックフィルター-OFFのチェック状態が変わった時に連動して変更する
            this.ckbLockOff.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBox星フィルター-FIVEのチェック状態が変わった時に連動して変更する
            this.ckbRateFive.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBox星フィルター-FOURのチェック状態が変わった時に連動して変更する
            this.ckbRateFour.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBox星フィルター-THREEのチェック状態が変わった時に連動して変更する
            this.ckbRateThree.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBox星フィルター-TWOのチェック状態が変わった時に連動して変更する
            this.ckbRateTwo.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBox星フィルター-ONEのチェック状態が変わった時に連動して変更する
            this.ckbRateOne.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBox星フィルター-NONEのチェック状態が変わった時に連動して変更する
            this.ckbRateNone.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBox色ラベル-REDのチェック状態が変わった時に連動して変更する
            this.ckbLabelRed.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBox色ラベル-YELLOWのチェック状態が変わった時に連動して変更する
            this.ckbLabelYellow.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBox色ラベル-GREENのチェック状態が変わった時に連動して変更する
            this.ckbLabelGreen.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBox色ラベル-BLUEのチェック状態が変わった時に連動して変更する
            this.ckbLabelBlue.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBox色ラベル-PURPLEのチェック状態が変わった時に連動して変更する
            this.ckbLabelPurple.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBox色ラベル-NONEの値が変わった時に連動して変更する
            this.ckbLabelNone.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBoxファイルフォーマット-X3Fのチェック状態が変わった時に連動して変更する
            this.ckbFileX3F.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBoxファイルフォーマット-X3Iのチェック状態が変わった時に連動して変更する
            this.ckbFileX3I.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBoxファイルフォーマット-TIFFのチェック状態が変わった時に連動して変更する
            this.ckbFileTIFF.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBoxファイルフォーマット-JPEGのチェック状態が変わった時に連動して変更する
            this.ckbFileJPEG.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBoxファイルフォーマット-DNGのチェック状態が変わった時に連動して変更する
            this.ckbFileDNG.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);
            // ChCkBoxファイルフォーマット-AVIのチェック状態が変わった時に連動して変更する
            this.ckbFileAVI.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(setCheckboxCheckedCheck);

            // The masks were applied before the handlers were attached, so this call reconciles
            // the loaded state by hand. With a null sender only the "all children off" branches
            // can act. Any group whose stored mask has no child bit set ends with its parent
            // unchecked and disabled, even if bit 0 was set. Example: eLockState = 0x1 leaves
            // ckbLock unchecked and disabled. The "turn parent back on" branches never match null.
            setCheckboxCheckedCheck(null, null);
        }

        #endregion Constructors

        #region  Private Methods (2)

        /// <summary>
        /// 保存された設定値に応じて各フィルタのチェック状態を更新する
        /// </summary>
        private void getFilterDlgPreference()
        {
            // All six masks are read up front. Each group below first checks every box, then
            // unchecks each box whose bit is zero, so the boxes end up equal to the mask bit for
            // bit. Bits above 0x40 are ignored.
            uint eMarkState = Common.MainWindowPreference.eMarkState;
            uint eMonoState = Common.MainWindowPreference.eMonoState;
            uint eLockState = Common.MainWindowPreference.eLockState;
            uint eRateState = Common.MainWindowPreference.eRateState;
            uint eLabelState = Common.MainWindowPreference.eLabelState;
            uint eFileState = Common.MainWindowPreference.eFileState;

            // マークフィルター
            this.ckbMark.Checked = true;
            this.ckbMarkOn.Checked = true;
            this.ckbMarkOff.Checked = true;
            // Example: eMarkState = 0x5 (0x1 | 0x4) leaves ckbMark and ckbMarkOff checked and
            // ckbMarkOn unchecked.
            if ((eMarkState & 0x00000001) == 0)
            {
                this.ckbMark.Checked = false;
            }
            if ((eMarkState & 0x00000002) == 0)
            {
                this.ckbMarkOn.Checked = false;
            }
            if ((eMarkState & 0x00000004) == 0)
            {
                this.ckbMarkOff.Checked = false;
            }

            // Monochromeフィルター
            this.ckbMonochrome.Checked = true;
            this.ckbMonochromeOn.Checked = true;
            this.ckbMonochromeOff.Checked = true;
            if ((eMonoState & 0x00000001) == 0)
            {
                this.ckbMonochrome.Checked = false;
            }
            if ((eMonoState & 0x00000002) == 0)
            {
                this.ckbMonochromeOn.Checked = false;
            }
            if ((eMonoState & 0x00000004) == 0)
            {
                this.ckbMonochromeOff.Checked = false;
            }

            // ロックフィルター
            this.ckbLock.Checked = true;
            this.ckbLockOn.Checked = true;
            this.ckbLockOff.Checked = true;
            if ((eLockState & 0x00000001) == 0)
            {
                this.ckbLock.Checked = false;
            }
            if ((eLockState & 0x00000002) == 0)
            {
                this.ckbLockOn.Checked = false;
            }
            if ((eLockState & 0x00000004) == 0)
            {
                this.ckbLockOff.Checked = false;
            }

            // 星フィルター
            this.ckbRate.Checked = true;
            // The rating bits run One = 0x2 up to Five = 0x20, then None = 0x40. The boxes are
            // laid out None first and Five last, so screen order is not bit order.
            // saveFilterDialogParameter uses the same mapping.
            this.ckbRateOne.Checked = true;
            this.ckbRateTwo.Checked = true;
            this.ckbRateThree.Checked = true;
            this.ckbRateFour.Checked = true;
            this.ckbRateFive.Checked = true;
            this.ckbRateNone.Checked = true;
            // Example: eRateState = 0x0B (0x1 | 0x2 | 0x8) leaves ckbRate, ckbRateOne and
            // ckbRateThree checked and the other four unchecked.
            if ((eRateState & 0x00000001) == 0)
            {
                this.ckbRate.Checked = false;
            }
            if ((eRateState & 0x00000002) == 0)
            {
                this.ckbRateOne.Checked = false;
            }
            if ((eRateState & 0x00000004) == 0)
            {
                this.ckbRateTwo.Checked = false;
            }
            if ((eRateState & 0x00000008) == 0)
            {
                this.ckbRateThree.Checked = false;
            }
            if ((eRateState & 0x00000010) == 0)
            {
                this.ckbRateFour.Checked = false;
            }
            if ((eRateState & 0x00000020) == 0)
            {
                this.ckbRateFive.Checked = false;
            }
            if ((eRateState & 0x00000040) == 0)
            {
                this.ckbRateNone.Checked = false;
            }

            // 色ラベルフィルター
            this.ckbLabel.Checked = true;
            this.ckbLabelRed.Checked = true;
            this.ckbLabelYellow.Checked = true;
            this.ckbLabelGreen.Checked = true;
            this.ckbLabelBlue.Checked = true;
            this.ckbLabelPurple.Checked = true;
            this.ckbLabelNone.Checked = true;
            // The label bits follow the same order as the declarations: Red 0x2, Yellow 0x4, Green
            // 0x8, Blue 0x10, Purple 0x20, None 0x40.
            if ((eLabelState & 0x00000001) == 0)
            {
                this.ckbLabel.Checked = false;
            }
            if ((eLabelState & 0x00000002) == 0)
            {
                this.ckbLabelRed.Checked = false;
            }
            if ((eLabelState & 0x00000004) == 0)
            {
                this.ckbLabelYellow.Checked = false;
            }
            if ((eLabelState & 0x00000008) == 0)
            {
                this.ckbLabelGreen.Checked = false;
            }
            if ((eLabelState & 0x00000010) == 0)
            {
                this.ckbLabelBlue.Checked = false;
            }
            if ((eLabelState & 0x00000020) == 0)
            {
                this.ckbLabelPurple.Checked = false;
            }
            if ((eLabelState & 0x00000040) == 0)
            {
                this.ckbLabelNone.Checked = false;
            }
            // ファイルフォーマットフィルター
            this.ckbFile.Checked = true;
            this.ckbFileX3F.Checked = true;
            this.ckbFileX3I.Checked = true;
            this.ckbFileTIFF.Checked = true;
            this.ckbFileJPEG.Checked = true;
            this.ckbFileDNG.Checked = true;
            this.ckbFileAVI.Checked = true;
            // The file format bits are X3F 0x2, X3I 0x4, TIFF 0x8, JPEG 0x10, DNG 0x20 and AVI
            // 0x40. This must stay the exact inverse of the packing in saveFilterDialogParameter.
            if ((eFileState & 0x00000001) == 0)
            {
                this.ckbFile.Checked = false;
            }
            if ((eFileState & 0x00000002) == 0)
            {
                this.ckbFileX3F.Checked = false;
            }
            if ((eFileState & 0x00000004) == 0)
            {
                this.ckbFileX3I.Checked = false;
            }
            if ((eFileState & 0x00000008) == 0)
            {
                this.ckbFileTIFF.Checked = false;
            }
            if ((eFileState & 0x00000010) == 0)
            {
                this.ckbFileJPEG.Checked = false;
            }
            if ((eFileState & 0x00000020) == 0)
            {
                this.ckbFileDNG.Checked = false;
            }
            if ((eFileState & 0x00000040) == 0)
            {
                this.ckbFileAVI.Checked = false;
            }
        }

        /// <summary>
        /// 各フィルタのチェック状態を設定値に保存する
        /// </summary>
        private void saveFilterDialogParameter()
        {
            // Each group is packed into a fresh mask and assigned whole, so every stored mask is
            // fully overwritten, including bits for boxes the user never touched. Only bits 0x1 to
            // 0x40 can ever be set.
            uint eState = 0;

            // マークフィルター
            eState = 0; // 一旦初期化
            // Bit 0 records the parent checkbox as it stands on screen, even when it is disabled.
            // After the all-off reconciliation a disabled parent is also unchecked, so its bit is
            // 0.
            if (this.ckbMark.Checked == true)
            {
                eState |= 0x00000001;
            }
            if (this.ckbMarkOn.Checked == true)
            {
                eState |= 0x00000002;
            }
            if (this.ckbMarkOff.Checked == true)
            {
                eState |= 0x00000004;
            }
            // Example: ckbMark and ckbMarkOn checked with ckbMarkOff unchecked gives 0x1 | 0x2 =
            // 0x3. getFilterDlgPreference turns 0x3 back into the same three states.
            Common.MainWindowPreference.eMarkState = eState;

            // Monochromeフィルター
            eState = 0; // 一旦初期化
            if (this.ckbMonochrome.Checked == true)
            {
                eState |= 0x00000001;
            }
            if (this.ckbMonochromeOn.Checked == true)
            {
                eState |= 0x00000002;
            }
            if (this.ckbMonochromeOff.Checked == true)
            {
                eState |= 0x00000004;
            }
            Common.MainWindowPreference.eMonoState = eState;

            // ロックフィルター
            eState = 0; // 一旦初期化
            if (this.ckbLock.Checked == true)
            {
                eState |= 0x00000001;
            }
            if (this.ckbLockOn.Checked == true)
            {
                eState |= 0x00000002;
            }
            if (this.ckbLockOff.Checked == true)
            {
                eState |= 0x00000004;
            }
            Common.MainWindowPreference.eLockState = eState;

            // 星フィルター
            eState = 0; // 一旦初期化
            // The bit mapping below must match getFilterDlgPreference (One 0x2 up to Five 0x20,
            // None 0x40). Swapping any pair would flip those ratings the next time the dialog
            // opens.
            if (this.ckbRate.Checked == true)
            {
                eState |= 0x00000001;
            }
            if (this.ckbRateOne.Checked == true)
            {
                eState |= 0x00000002;
            }
            if (this.ckbRateTwo.Checked == true)
            {
                eState |= 0x00000004;
            }
            if (this.ckbRateThree.Checked == true)
            {
                eState |= 0x00000008;
            }
            if (this.ckbRateFour.Checked == true)
            {
                eState |= 0x00000010;
            }
            if (this.ckbRateFive.Checked == true)
            {
                eState |= 0x00000020;
            }
            if (this.ckbRateNone.Checked == true)
            {
                eState |= 0x00000040;
            }
            // Example: only One and None checked, parent checked, gives 0x1 | 0x2 | 0x40 = 0x43.
            Common.MainWindowPreference.eRateState = eState;

            // 色ラベルフィルター
            eState = 0; // 一旦初期化
            if (this.ckbLabel.Checked == true)
            {
                eState |= 0x00000001;
            }
            if (this.ckbLabelRed.Checked == true)
            {
                eState |= 0x00000002;
            }
            if (this.ckbLabelYellow.Checked == true)
            {
                eState |= 0x00000004;
            }
            if (this.ckbLabelGreen.Checked == true)
            {
                eState |= 0x00000008;
            }
            if (this.ckbLabelBlue.Checked == true)
            {
                eState |= 0x00000010;
            }
            if (this.ckbLabelPurple.Checked == true)
            {
                eState |= 0x00000020;
            }
            if (this.ckbLabelNone.Checked == true)
            {
                eState |= 0x00000040;
            }
            Common.MainWindowPreference.eLabelState = eState;

            // ファイルフォーマットフィルター
            eState = 0; // 一旦初期化
            if (this.ckbFile.Checked == true)
            {
                eState |= 0x00000001;
            }
            if (this.ckbFileX3F.Checked == true)
            {
                eState |= 0x00000002;
            }
            if (this.ckbFileX3I.Checked == true)
            {
                eState |= 0x00000004;
            }
            if (this.ckbFileTIFF.Checked == true)
            {
                eState |= 0x00000008;
            }
            if (this.ckbFileJPEG.Checked == true)
            {
                eState |= 0x00000010;
            }
            if (this.ckbFileDNG.Checked == true)
            {
                eState |= 0x00000020;
            }
            if (this.ckbFileAVI.Checked == true)
            {
                eState |= 0x00000040;
            }
            // After this line all six preference masks reflect the dialog. Nothing here checks
            // that a group has at least one child on, so an all-off group is stored as 0.
            Common.MainWindowPreference.eFileState = eState;
        }
        /// <summary>
        /// Form生成時処理
        /// </summary>
        /// <param name="sender"> 未使用 </param>
        /// <param name="e"> 未使用 </param>
        private void FilterDialog_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// OKボタンのClickイベント : フィルター設定を保存し画面を閉じる
        /// </summary>
        /// <param name="sender"> 未使用 </param>
        /// <param name="e"> 未使用 </param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The masks are written before Close, and only on this path; Enter reaches the same
            // path through EnterKeyDown. Cancel skips the save, so any checkbox changes are
            // dropped and the preference keeps its previous values.
            this.saveFilterDialogParameter();
            this.Close();
        }
        /// <summary>
        /// Cancelボタンのクリックイベント : 画面を閉じる
        /// </summary>
        /// <param name="sender">このメソッドを呼び出したオブジェクト</param>
        /// <param name="e">クリックイベント生成原因</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without calling saveFilterDialogParameter. The next time the dialog is built,
            // getFilterDlgPreference restores the last saved masks.
            this.Close();
        }
        /// <summary>
        /// All onボタンのクリックイベント : 画面内のチェックボックスをすべてチェック状態にする
        /// </summary>
        /// <param name="sender"> 未使用 </param>
        /// <param name="e"> 未使用 </param>
        private void btnAllOn_Click(object sender, EventArgs e)
        {
            // Checks all 30 boxes, parents included, and re-enables the six parents through
            // setCheckboxChecked.
            this.setCheckboxChecked(true);
        }
        /// <summary>
        /// All offボタンのクリックイベント : 画面内のチェックボックスをすべてチェックを外した状態にする
        /// </summary>
        /// <param name="sender"> 未使用 </param>
        /// <param name="e"> 未使用 </param>
        private void btnAllOff_Click(object sender, EventArgs e)
        {
            // Unchecks all 30 boxes and disables the six parents. This is the same end state
            // setCheckboxCheckedCheck produces for a group whose children are all off.
            this.setCheckboxChecked(false);
        }
        /// <summary>
        /// 画面内のチェックボックスをすべて指定した状態にする
        /// </summary>
        /// <param name="bChecked">true:すべてチェック状態にする、false:すべてチェックを外した状態にする</param>
        private void setCheckboxChecked(bool bChecked)
        {
            // Parents and children are assigned the same value in one pass, so each group ends
            // consistent whether or not these assignments also raise CheckedChanged.
            this.ckbMark.Checked = bChecked;
            this.ckbMarkOn.Checked = bChecked;
            this.ckbMarkOff.Checked = bChecked;
            this.ckbMonochrome.Checked = bChecked;
            this.ckbMonochromeOn.Checked = bChecked;
            this.ckbMonochromeOff.Checked = bChecked;
            this.ckbLock.Checked = bChecked;
            this.ckbLockOn.Checked = bChecked;
            this.ckbLockOff.Checked = bChecked;
            this.ckbRate.Checked = bChecked;
            this.ckbRateFive.Checked = bChecked;
            this.ckbRateFour.Checked = bChecked;
            this.ckbRateThree.Checked = bChecked;
            this.ckbRateTwo.Checked = bChecked;
            this.ckbRateOne.Checked = bChecked;
            this.ckbRateNone.Checked = bChecked;
            this.ckbLabel.Checked = bChecked;
            this.ckbLabelRed.Checked = bChecked;
            this.ckbLabelYellow.Checked = bChecked;
            this.ckbLabelGreen.Checked = bChecked;
            this.ckbLabelBlue.Checked = bChecked;
            this.ckbLabelPurple.Checked = bChecked;
            this.ckbLabelNone.Checked = bChecked;
            this.ckbFile.Checked = bChecked;
            this.ckbFileX3F.Checked = bChecked;
            this.ckbFileX3I.Checked = bChecked;
            this.ckbFileTIFF.Checked = bChecked;
            this.ckbFileJPEG.Checked = bChecked;
            this.ckbFileDNG.Checked = bChecked;
            this.ckbFileAVI.Checked = bChecked;
            //親checkboxの制御
            this.ckbMark.Enabled = bChecked;
            // Parent Enabled follows bChecked. This keeps the rule used in
            // setCheckboxCheckedCheck: a parent is disabled exactly when none of its children is
            // checked.
            this.ckbMonochrome.Enabled = bChecked;
            this.ckbLock.Enabled = bChecked;
            this.ckbRate.Enabled = bChecked;
            this.ckbLabel.Enabled = bChecked;
            this.ckbFile.Enabled = bChecked;
        }
        /// <summary>
        /// チェックボックスのチェック状態に応じた子要素チェックボックス or 親要素のチェックボックスの状態を変更する
        /// </summary>
        /// <param name="sender">チェック状態の変更を通知したチェックボックス</param>
        /// <param name="e">チェックボックスの通知メッセージ</param>
        private void setCheckboxCheckedCheck(object sender, LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventArgs e)
        {
            //マークフィルタ処理
            if (this.ckbMarkOn.Checked == false && this.ckbMarkOff.Checked == false)
            {
                // マークフィルタ関連のチェックボックスが両方オフの場合は親チェックボックスをオフにしておく
                this.ckbMark.Checked = false;
                this.ckbMark.Enabled = false;
            }
            else
            {
                // The parent is forced back on only when the changed box belongs to this group.
                // Changes in other groups, and the constructor's null call, leave this parent
                // alone. A parent the user unchecked by hand therefore stays unchecked until one
                // of its own children changes while at least one child is still on.
                if (sender == this.ckbMarkOn || sender == this.ckbMarkOff)
                {
                    // マークフィルタ関連のいずれかがオンの場合は親チェックボックスをONにしておく
                    if (this.ckbMark.Checked == false)
                    {
                        // Enabled is restored here only when the parent was unchecked. A parent
                        // that is already checked keeps its current Enabled state.
                        this.ckbMark.Checked = true;
                        this.ckbMark.Enabled = true;
                    }
                }
            }

            //Monochromeフィルタ処理
            if (this.ckbMonochromeOn.Checked == false && this.ckbMonochromeOff.Checked == false)
            {
                // モノクロフィルタ関連のチェックボックスが両方オフの場合は親チェックボックスをオフにしておく
                this.ckbMonochrome.Checked = false;
                // Same rule as the mark group: with both monochrome children off, the parent is
                // unchecked and disabled.
                this.ckbMonochrome.Enabled = false;
            }
            else
            {
                // Only a change to ckbMonochromeOn or ckbMonochromeOff can re-check and re-enable
                // the monochrome parent.
                if (sender == this.ckbMonochromeOn || sender == this.ckbMonochromeOff)
                {
                    // モノクロフィルタ関連のいずれかがオンの場合は親チェックボックスをONにしておく
                    if (this.ckbMonochrome.Checked == false)
                    {
                        this.ckbMonochrome.Checked = true;
                        this.ckbMonochrome.Enabled = true;
                    }
                }
            }

            //ロック処理
            if (this.ckbLockOn.Checked == false && this.ckbLockOff.Checked == false)
            {
                // ロック関連のチェックボックスが両方オフの場合は親チェックボックスをオフにしておく
                this.ckbLock.Checked = false;
                this.ckbLock.Enabled = false;
            }
            else
            {
                // Only the lock children can bring ckbLock back on.
                if (sender == this.ckbLockOn || sender == this.ckbLockOff)
                {
                    // ロック関連のいずれかがオンの場合は親チェックボックスをONにしておく
                    if (this.ckbLock.Checked == false)
                    {
                        this.ckbLock.Checked = true;
                        this.ckbLock.Enabled = true;
                    }
                }
            }

            //星処理
            if (this.ckbRateFive.Checked == false && this.ckbRateFour.Checked == false &&
                this.ckbRateThree.Checked == false && this.ckbRateTwo.Checked == false &&
                this.ckbRateOne.Checked == false && this.ckbRateNone.Checked == false)
            {
                // 星関連のチェックボックスが全部オフの場合は親チェックボックスをオフにしておく
                this.ckbRate.Checked = false;
                // All six rating children must be off, ckbRateNone included, before the rating
                // parent is cleared. For example, None alone being on keeps ckbRate as it is.
                this.ckbRate.Enabled = false;
            }
            else
            {
                // Any of the six rating children counts as this group's sender. A single change
                // among them re-checks ckbRate as long as at least one rating box remains on.
                if (sender == this.ckbRateFive || sender == this.ckbRateFour || sender == this.ckbRateThree
                    || sender == this.ckbRateTwo || sender == this.ckbRateOne || sender == this.ckbRateNone)
                {
                    // 星関連のいずれかがオンの場合は親チェックボックスをONにしておく
                    if (this.ckbRate.Checked == false)
                    {
                        this.ckbRate.Checked = true;
                        this.ckbRate.Enabled = true;
                    }
                }
            }

            //色ラベル処理
            if (this.ckbLabelRed.Checked == false && this.ckbLabelYellow.Checked == false &&
                this.ckbLabelGreen.Checked == false && this.ckbLabelBlue.Checked == false &&
                this.ckbLabelPurple.Checked == false && this.ckbLabelNone.Checked == false)
            {
                // 色ラベル関連のチェックボックスが全部オフの場合は親チェックボックスをオフにしておく
                this.ckbLabel.Checked = false;
                // The label parent is cleared only when all six label children are off,
                // ckbLabelNone included.
                this.ckbLabel.Enabled = false;
            }
            else
            {
                // Any label child, including ckbLabelNone, can re-check and re-enable ckbLabel.
                if (sender == this.ckbLabelRed || sender == this.ckbLabelYellow || sender == this.ckbLabelGreen
                    || sender == this.ckbLabelBlue || sender == this.ckbLabelPurple || sender == this.ckbLabelNone)
                {
                    // 色ラベル関連のいずれかがオンの場合は親チェックボックスをONにしておく
                    if (this.ckbLabel.Checked == false)
                    {
                        this.ckbLabel.Checked = true;
                        this.ckbLabel.Enabled = true;
                    }
                }
            }

            // ファイルフォーマット処理
            if (this.ckbFileX3F.Checked == false && this.ckbFileX3I.Checked == false &&
                this.ckbFileTIFF.Checked == false && this.ckbFileJPEG.Checked == false &&
                this.ckbFileDNG.Checked == false && this.ckbFileAVI.Checked == false)
            {
                // ファイルフォーマット関連のチェックボックスが全部オフの場合は親チェックボックスをオフにしておく
                this.ckbFile.Checked = false;
                // The file format parent is cleared only when all six format children are off.
                this.ckbFile.Enabled = false;
            }
            else
            {
                // Any of the six format children counts as this group's sender, so toggling one
                // while another format is still on turns ckbFile back on if it was unchecked.
                if (sender == this.ckbFileX3F || sender == this.ckbFileX3I || sender == this.ckbFileTIFF
                    || sender == this.ckbFileJPEG || sender == this.ckbFileDNG || sender == this.ckbFileAVI)
                {
                    // ファイルフォーマット関連のいずれかがオンの場合は親チェックボックスをONにしておく
                    if (this.ckbFile.Checked == false)
                    {
                        this.ckbFile.Checked = true;
                        this.ckbFile.Enabled = true;
                    }
                }
            }
        }

        #endregion  Private Methods
    }
}
