using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Control;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.View;
using System.ComponentModel;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Forms
{
    // パレットウィンドウに表示される画面モード設定パレットクラス
    public class AdjustModePanel : CtmPalettePanel
    {
        // メインプロセス
        private MainProcess mainProcess;
        // 表示アイテム
        private CtmListViewItem m_item;

        // --------------------------
        // 初期値インターフェイスプロパティ
        // --------------------------
        public bool Enable
        {
            set
            {
                ctmRvToolctrlMid1.cmbSetting.Enabled = value;
            }
        }

        public String CmbText
        {
            set
            {
                ctmRvToolctrlMid1.cmbSetting.SelectedText = value;
            }
        }

        public override ClassDllCapabilityData CapabilityData
        {
            set
            {
            }
        }

        public override ClassAdjustmentParameters AdjustParam
        {

            set
            {
                try
                {
                    paletteViewChange();
                    this.Invalidate();
                }
                catch (Exception)
                {
                }
            }
        }

        private enum EmColorMode : ushort
        {
            Color = 0,
            BlackWhite
        }
        // --------------------------

        private String Untitled = "";
        private String formerSetting = "";

        // コンボボックスのテキストを保存する変数。
        private String prevCmbText = "";

        public AdjustModePanel()
        {
            // このメソッドは、デザイナ サポートに必要です。
            // この呼び出しは削除しないでください。
            InitializeComponent();


            // パレットの最小の高さを求める
            m_HeightMaxSize = this.Size.Height;

            // 「タイトル指定なし」を取得する
            String strName = StringTextUtility.GetStringText("E_STR_COMMON_SETTING_NOTITLE");
            // When no localized text is found, Untitled stays "".
            StringTxtData curStrData = PreferenceManager.getStringTxtData(strName);

            if (curStrData != null)
                Untitled = curStrData.Text;

            String adjustOrgin = StringTextUtility.GetStringText("E_STR_COMMON_SETTING_ORIGINAL");
            if (adjustOrgin != null)
            {
                StringTxtData orginStrData = PreferenceManager.getStringTxtData(adjustOrgin);
                // When no localized text is found, formerSetting stays "" and that empty string
                // becomes combo item 0.
                if (orginStrData != null)
                    formerSetting = orginStrData.Text;
            }

            ctmRvToolctrlMid1.imageSizeChange(ECharIconSize.E_CHARICON_SIZE_NORMAL);
            // イベントハンドラを追加
            ctmRvToolctrlMid1.AdjustModeChanged += MultiCtrlMid_AdjustModeChanged;
            ctmRvToolctrlMid1.btnPltSave.Click += mX3fSetting_Click;
            // Click and ProcessKeyDown share one handler, so the keyboard path triggers the same
            // X3F settings action as the mouse.
            ctmRvToolctrlMid1.btnPltSave.ProcessKeyDown += mX3fSetting_Click;
            ctmRvToolctrlMid1.cmbSetting.DropDown += cmbSetting_DropDown;
            ctmRvToolctrlMid1.cmbSetting.DropDownClosed += cmbSetting_DropDownClosed;


            ctmRvToolctrlMid1.btnPltSave.TabStop = true;
            ctmRvToolctrlMid1.bPaletteMode = true;
            ctmRvToolctrlMid1.ChangeSelectedSection += ctmRvToolctrlMid1_ChangeSelectedSection;

            //Tabキーのイベントを登録
            BtnPaletteOpen.TabShiftKeyDownEvent += BtnPaletteOpen_TabKeyDownEvent;
        }

        private void BtnPaletteOpen_TabKeyDownEvent(object sender, EventArgs e)
        {
            // SHIFTキーが押されていた場合、末尾のコントロールへフォーカスを移動
            if (ModifierKeys == Keys.Shift)
            {
                // Only Shift alone wraps focus to the palette's last control. TabKeyFlag marks
                // that the Tab key was consumed here.
                PaletteParam.Palette1.TailControl.Focus();
                BtnPaletteOpen.TabKeyFlag = true;
            }
        }

        private void ctmRvToolctrlMid1_ChangeSelectedSection(E_SPPA_SELECT_GROUP eSelectedSection)
        {
            // The owner is re-read on every event so that the window current at that time receives
            // the section change.
            this.reviewWindow = this.PaletteParam.Owner;
            reviewWindow.m_MultiCtrlMid_ChangeSelectedSection(eSelectedSection);
        }

        public void setView(string selText)
        {
            // Without an owner window nothing is loaded, and mainProcess, reviewWindow and m_item
            // keep their earlier values.
            if (PaletteParam.Owner == null)
                return;

            this.mainProcess = MainProcess.getInstance();
            this.reviewWindow = this.PaletteParam.Owner;
            this.m_item = this.reviewWindow.Item;

            List<String> strList = null;
            String selectName = null;
            if (m_item.Mono)
            {
                strList = mainProcess.customAdjust.getBWNameList();
                var key = "Filter/X3F_NameBW";
                selectName = PreferenceManager.getSPhotoproXMLFileStringValue(key);
            }
            else
            {
                strList = mainProcess.customAdjust.getColorNameList();
                var key = "Filter/X3F_Name";
                selectName = PreferenceManager.getSPhotoproXMLFileStringValue(key);
            }

            ctmRvToolctrlMid1.cmbSetting.Items.Clear();
            // The original-settings label is always item 0, ahead of the saved presets. It is
            // excluded from the delete list, so it cannot be removed.
            ctmRvToolctrlMid1.cmbSetting.Items.Add(formerSetting);

            foreach (var strAdj in strList)
            {
                ctmRvToolctrlMid1.cmbSetting.Items.Add(strAdj);
            }

            // A non-empty caller-supplied name wins over the name stored in preferences. The
            // stored name is used only for null or "".
            if (selText != null && selText != "")
            {
                ctmRvToolctrlMid1.cmbSetting.SelectedText = selText;
                return;
            }
            ctmRvToolctrlMid1.cmbSetting.SelectedText = selectName;


        }

        /// <summary>
        /// ドロップダウンリストが表示する時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbSetting_DropDown(object sender, System.EventArgs e)
        {
            // The text at the moment the list opens is kept so that DropDownClosed can skip
            // chgSetting when the user reselects the same entry.
            prevCmbText = ctmRvToolctrlMid1.cmbSetting.SelectedText;
        }

        /// <summary>
        /// ドロップダウンリストが閉じた時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbSetting_DropDownClosed(object sender, System.EventArgs e)
        {
            String strNow = ctmRvToolctrlMid1.cmbSetting.SelectedText;

            // 選択テキストが空の場合は「タイトル指定なし」とする
            if (strNow == "")
            {
                // An empty selection becomes the untitled label before the comparison below.
                // Closing on an empty selection therefore counts as a change unless the previous
                // text was already the untitled label.
                strNow = Untitled;
                ctmRvToolctrlMid1.cmbSetting.SelectedText = Untitled;
            }

            // コンボボックスのテキストと前回選択したテキストが 違う場合
            if (prevCmbText != strNow)
                reviewWindow.chgSetting(strNow);
        }

        /// <summary>
        /// Ａボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveSetting_Click(object sender, EventArgs e)
        {
            // Mono selects the black-and-white preset names, otherwise the colour ones. The dialog
            // receives the list that matches the current image.
            List<String> strList = m_item.Mono ? mainProcess.customAdjust.getBWNameList() : mainProcess.customAdjust.getColorNameList();
            AdjustModeSaveDialog dialog = new AdjustModeSaveDialog(strList);

            //「キャンセル」ボタンが押されたとき何もせず抜ける
            if (dialog.ShowDialog() == DialogResult.Cancel)
            {
                // The focus flag is set on both the cancel and the OK path. This keeps the
                // button's focus state the same however the dialog closes.
                btnSaveSetting.bFocusedMouseOperation = true;
                return;
            }

            btnSaveSetting.bFocusedMouseOperation = true;

            //登録パラメータ名称文字列取得
            String addName = dialog.addName;
            // addName is read before Dispose, so the dialog is no longer needed after this point.
            dialog.Dispose();
            //登録名称に対するパラメータの登録・更新
            addSetting(addName);
            //パレット画面更新
            this.reviewWindow = this.PaletteParam.Owner;
            reviewWindow.addSetting(addName);
        }

        /// <summary>
        /// Ａボタンクリックするとき、データを保存することと、
        /// コンボボックスの項目を増やす機能
        /// </summary>
        /// <param name="addName"></param>
        private void addSetting(String addName)
        {
            int index = 0;


            //タイトルリストにすでに存在する場合
            for (index = 0; index < ctmRvToolctrlMid1.cmbSetting.Items.Count; index++)
            {
                // The match is an exact, case-sensitive string comparison, so names differing only
                // in case are stored separately.
                if (ctmRvToolctrlMid1.cmbSetting.Items[index].ToString() == addName)
                {
                    ctmRvToolctrlMid1.cmbSetting.SelectedIndex = index;
                    break;
                }
            }

            // The search loop leaves index equal to Count only when no item matched. Only then is
            // the name appended, so saving under an existing name never adds a second combo entry.
            if (index == ctmRvToolctrlMid1.cmbSetting.Items.Count)
            {
                ctmRvToolctrlMid1.cmbSetting.Items.Add(addName);
            }

            ctmRvToolctrlMid1.cmbSetting.SelectedText = addName;


            //登録名称に対するパラメータを登録・更新する処理
            int windowNo = mainProcess.reviewWindowInfoManagement.lastActiveWindowNo - 1;
            // lastActiveWindowNo is one-based, so subtracting 1 gives the array index. For
            // example, window 1 reads element 0 and window 3 reads element 2.
            ReviewWindowInfoItem reviewItem = mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[windowNo];

            ClassAdjustmentParameters nowParam = reviewItem.clsAdjustmentParameters;

            if (!m_item.Mono)
            {
                CustomAdjustColorEntry entry = null;

                // Saving under an existing name reuses and overwrites the stored entry. A new
                // entry is registered in the list first and then filled from the current
                // parameters through the ref argument.
                if (mainProcess.customAdjust.colorList.ContainsKey(addName))
                {
                    entry = mainProcess.customAdjust.colorList[addName];
                }
                else
                {
                    entry = new CustomAdjustColorEntry();
                    mainProcess.customAdjust.addColor(addName, entry);
                }

                mainProcess.setCustomAdjustColorEntry(addName, nowParam, ref entry);
            }
            else
            {
                CustomAdjustBWEntry entry = null;
                if (mainProcess.customAdjust.bwList.ContainsKey(addName))
                {
                    entry = mainProcess.customAdjust.bwList[addName];
                }
                else
                {
                    entry = new CustomAdjustBWEntry();
                    mainProcess.customAdjust.addBW(addName, entry);
                }

                mainProcess.setCustomAdjustBwEntry(addName, nowParam, ref entry);
            }
        }

        /// <summary>
        /// Ｄボタンクリックした時、データを削除する
        /// コンボボックスの項目も削除する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteSetting_Click(object sender, EventArgs e)
        {
            MainProcess mainProcess = MainProcess.getInstance();
            String nowName = ctmRvToolctrlMid1.cmbSetting.SelectedText;

            List<String> strList = new List<String>();

            foreach (String item in ctmRvToolctrlMid1.cmbSetting.Items)
            {
                // Offering the original-settings label for deletion is prevented here, so only
                // saved presets reach the delete dialog.
                if(item != formerSetting)
                    strList.Add(item);
            }

            AdjustModeDeleteDialog dlg = new AdjustModeDeleteDialog(strList);

            if (dlg.ShowDialog() == DialogResult.Cancel)
            {
                btnDeleteSetting.bFocusedMouseOperation = true;
                return;
            }

            btnDeleteSetting.bFocusedMouseOperation = true;

            // 削除したい登録パラメータ名称文字列取得
            String deleteName = dlg.deleteName;

            dlg.Dispose();

            // 削除したい名称を持つパラメータを削除する
            removeSetting(deleteName);

            // パレット画面更新
            this.reviewWindow = this.PaletteParam.Owner;
            // The owner window's list is updated before this panel's combo. Only the first entry
            // whose text matches deleteName is removed.
            reviewWindow.removeCmbSetting(deleteName);

            for (int index = 0; index < ctmRvToolctrlMid1.cmbSetting.Items.Count; index++)
            {
                if (ctmRvToolctrlMid1.cmbSetting.Items[index].ToString() == deleteName)
                {
                    ctmRvToolctrlMid1.cmbSetting.Items.RemoveAt(index);
                    break;
                }
            }
        }

        /// <summary>
        /// Ｄボタンクリックすると、登録データを削除する
        /// </summary>
        /// <param name="deleteName"></param>
        private void removeSetting(String deleteName)
        {
            MainProcess mainProcess = MainProcess.getInstance();

            // Which store is removed from depends on the current image's Mono flag. A name saved
            // under the other mode is not touched.
            if (!m_item.Mono)
            {
                mainProcess.customAdjust.removeColor(deleteName);
            }
            else
            {
                mainProcess.customAdjust.removeBW(deleteName);
            }
        }

        /// <summary>
        /// MultiCtrlのイベント・ハンドラ。
        /// デフォルト値に戻すためにデータを呼び出す
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MultiCtrlMid_AdjustModeChanged(object sender, ctmRvToolctrlMidS.AdjustModeEventArgs e)
        {
            // Events that repeat the current FilterMode are ignored. A mode of 0 is handled like
            // the X3F mode, and every mode other than X3F or auto falls through to custom.
            if (e.Mode != ctmRvToolctrlMid1.FilterMode)
            {
                this.mainProcess = MainProcess.getInstance();
                this.reviewWindow = this.PaletteParam.Owner;
                if (e.Mode == EmFilterMode.X3F_MODE || e.Mode == 0)
                {
                    reviewWindow.buttonAdjustX3f();
                }
                else if (e.Mode == EmFilterMode.AUTO_MODE)
                {
                    reviewWindow.buttonAdjustAuto();
                }
                else
                {
                    reviewWindow.buttonAdjustCustom();
                }
            }
        }

        // =============================================================================
        /// <summary>
        /// X3F設定ボタンがクリックされたときイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mX3fSetting_Click(object sender, System.EventArgs e)
        {
            reviewWindow = this.PaletteParam.Owner;
            reviewWindow.x3fSettingFunc();
            ctmRvToolctrlMid1.btnPltSave.bFocusedMouseOperation = true;
        }

        public void setAdjustMode(EmFilterMode mode)
        {
            ctmRvToolctrlMid1.FilterMode = mode;
        }

        /// <summary>
        /// 他のパレットからコントロールの値をコピーする
        /// </summary>
        /// <param name="ctrl"></param>
        public void setControl(ctmRvToolctrlMidS ctrl)
        {
            ctmRvToolctrlMid1.FilterMode = ctrl.FilterMode;
            ctmRvToolctrlMid1.btnPltSave.Enabled = ctrl.btnPltSave.Enabled;
            ctmRvToolctrlMid1.cmbSetting.Enabled = ctrl.cmbSetting.Enabled;
            ctmRvToolctrlMid1.ctmGroupBox1.Enabled = ctrl.ctmGroupBox1.Enabled;
            ctmRvToolctrlMid1.cmbSetting.Visible = ctrl.cmbSetting.Visible;
            ctmRvToolctrlMid1.Extension = ctrl.Extension;
            ctmRvToolctrlMid1.cmbSetting.Visible = ctrl.cmbSetting.Visible;
            ctmRvToolctrlMid1.uiFileVer = ctrl.uiFileVer;
            ctmRvToolctrlMid1.eSelectedSection = ctrl.eSelectedSection;
            ctmRvToolctrlMid1.Extension = ctrl.Extension;
            ctmRvToolctrlMid1.ctmSppaSelector.Enabled = ctrl.ctmSppaSelector.Enabled;

            // The save and delete buttons mirror the combo's visibility and enabled state copied
            // from the other palette.
            btnSaveSetting.Visible = ctmRvToolctrlMid1.cmbSetting.Visible;
            btnSaveSetting.Enabled = ctmRvToolctrlMid1.cmbSetting.Enabled;
            btnDeleteSetting.Visible = ctmRvToolctrlMid1.cmbSetting.Visible;
            btnDeleteSetting.Enabled = ctmRvToolctrlMid1.cmbSetting.Enabled;

            // The save and delete buttons are detached for JPEG and DNG files. Both buttons are
            // added or removed only when they are both present or both absent, which keeps them
            // paired.
            if (ctrl.Extension == EmFileType.JPEG || ctrl.Extension == EmFileType.DNG)
            {
                if (this.Controls.Contains(btnSaveSetting) && this.Controls.Contains(btnDeleteSetting))
                {
                    this.Controls.Remove(btnSaveSetting);
                    this.Controls.Remove(btnDeleteSetting);
                }
            }
            else
            {
                if (!this.Controls.Contains(btnSaveSetting) && !this.Controls.Contains(btnDeleteSetting))
                {
                    this.Controls.Add(btnSaveSetting);
                    this.Controls.Add(btnDeleteSetting);
                }
            }

            // The combo is rebuilt with the other palette's selected text, so that text takes
            // precedence over the stored preference.
            setView(ctrl.cmbSetting.SelectedText);
            paletteViewChange();
            ctmRvToolctrlMid1.btnPltSave.Refresh();
            ctmRvToolctrlMid1.Refresh();

            // The dialog is three levels up the parent chain. The refresh is skipped while the
            // panel is not yet attached that deeply.
            if (this.Parent != null && this.Parent.Parent != null && this.Parent.Parent.Parent != null)
                ((CtmPaletteDialog)this.Parent.Parent.Parent).PaletteOpenStatusChangeUpdate();
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdjustModePanel));
            this.btnSaveSetting = new LanveNor.Ui.Control.CtmCmnButton();
            this.btnDeleteSetting = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmRvToolctrlMid1 = new LanveNor.Ui.Control.ctmRvToolctrlMidS();
            this.SuspendLayout();
            // 
            // BtnPaletteOpen
            // 
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.TabIndex = 0;
            this.BtnPaletteOpen.TabStop = true;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));
            this.LblPaletteTilete.Text = "E_STR_ADJ_SETTING_TITLE";
            // 
            // btnSaveSetting
            // 
            this.btnSaveSetting.BackColor = System.Drawing.Color.Transparent;
            this.btnSaveSetting.bSeton = false;
            this.btnSaveSetting.clickImage = ((System.Drawing.Image)(resources.GetObject("btnSaveSetting.clickImage")));
            this.btnSaveSetting.ePicerMode = ((LanveNor.Common.E_SELF_ADJ)(-1));
            this.btnSaveSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveSetting.ForeColor = System.Drawing.Color.White;
            this.btnSaveSetting.Location = new System.Drawing.Point(8, 99);
            this.btnSaveSetting.Name = "btnSaveSetting";
            this.btnSaveSetting.nonactive = ((System.Drawing.Image)(resources.GetObject("btnSaveSetting.nonactive")));
            this.btnSaveSetting.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnSaveSetting.onrolloverImage")));
            this.btnSaveSetting.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnSaveSetting.onStayImage")));
            this.btnSaveSetting.rolloverImage = ((System.Drawing.Image)(resources.GetObject("btnSaveSetting.rolloverImage")));
            this.btnSaveSetting.Size = new System.Drawing.Size(108, 22);
            this.btnSaveSetting.stayImage = ((System.Drawing.Image)(resources.GetObject("btnSaveSetting.stayImage")));
            this.btnSaveSetting.Tab = false;
            this.btnSaveSetting.TabIndex = 2;
            this.btnSaveSetting.Text = "E_STR_ADJ_SETTING_SAVE_PARAM";
            this.btnSaveSetting.ticked = false;
            this.btnSaveSetting.ToneDown = false;
            this.btnSaveSetting.Universal = true;
            this.btnSaveSetting.UseVisualStyleBackColor = false;
            this.btnSaveSetting.Click += new System.EventHandler(this.btnSaveSetting_Click);
            // 
            // btnDeleteSetting
            // 
            this.btnDeleteSetting.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteSetting.bSeton = false;
            this.btnDeleteSetting.clickImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteSetting.clickImage")));
            this.btnDeleteSetting.ePicerMode = ((LanveNor.Common.E_SELF_ADJ)(-1));
            this.btnDeleteSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteSetting.ForeColor = System.Drawing.Color.White;
            this.btnDeleteSetting.Location = new System.Drawing.Point(118, 99);
            this.btnDeleteSetting.Name = "btnDeleteSetting";
            this.btnDeleteSetting.nonactive = ((System.Drawing.Image)(resources.GetObject("btnDeleteSetting.nonactive")));
            this.btnDeleteSetting.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteSetting.onrolloverImage")));
            this.btnDeleteSetting.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteSetting.onStayImage")));
            this.btnDeleteSetting.rolloverImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteSetting.rolloverImage")));
            this.btnDeleteSetting.Size = new System.Drawing.Size(108, 22);
            this.btnDeleteSetting.stayImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteSetting.stayImage")));
            this.btnDeleteSetting.Tab = false;
            this.btnDeleteSetting.TabIndex = 3;
            this.btnDeleteSetting.Text = "E_STR_ADJ_SETTING_DEL_PARAM";
            this.btnDeleteSetting.ticked = false;
            this.btnDeleteSetting.ToneDown = false;
            this.btnDeleteSetting.Universal = true;
            this.btnDeleteSetting.UseVisualStyleBackColor = false;
            this.btnDeleteSetting.Click += new System.EventHandler(this.btnDeleteSetting_Click);
            // 
            // ctmRvToolctrlMid1
            // 
            this.ctmRvToolctrlMid1.AutoSize = true;
            this.ctmRvToolctrlMid1.BackColor = System.Drawing.Color.Transparent;
            this.ctmRvToolctrlMid1.bPaletteMode = true;
            this.ctmRvToolctrlMid1.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmRvToolctrlMid1.eSelectedSection = LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG;
            this.ctmRvToolctrlMid1.Extension = LanveNor.Manager.FileIOManager.EmFileType.FOVb;
            this.ctmRvToolctrlMid1.FilterMode = LanveNor.Common.EmFilterMode.X3F_MODE;
            this.ctmRvToolctrlMid1.IconSizeFix = true;
            this.ctmRvToolctrlMid1.Location = new System.Drawing.Point(5, 28);
            this.ctmRvToolctrlMid1.MaximumSize = new System.Drawing.Size(226, 69);
            this.ctmRvToolctrlMid1.Name = "ctmRvToolctrlMid1";
            this.ctmRvToolctrlMid1.Size = new System.Drawing.Size(226, 69);
            this.ctmRvToolctrlMid1.TabIndex = 1;
            this.ctmRvToolctrlMid1.uiFileVer = ((uint)(0u));
            // 
            // AdjustModePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.btnDeleteSetting);
            this.Controls.Add(this.btnSaveSetting);
            this.Controls.Add(this.ctmRvToolctrlMid1);
            this.Name = "AdjustModePanel";
            this.Size = new System.Drawing.Size(236, 129);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.ctmRvToolctrlMid1, 0);
            this.Controls.SetChildIndex(this.btnSaveSetting, 0);
            this.Controls.SetChildIndex(this.btnDeleteSetting, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private CtmCmnButton btnSaveSetting;
        private CtmCmnButton btnDeleteSetting;
        private ctmRvToolctrlMidS ctmRvToolctrlMid1;

    }
}
