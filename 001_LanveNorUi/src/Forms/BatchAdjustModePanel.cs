/*
 * Shows a drop-down of named custom adjustment presets, reads them from the MainProcess
 * singleton's color or black-and-white list, and offers buttons to save and delete presets.
 * setView fills the list and must run first, because it also stores the MainProcess reference that
 * the save path reads. Saving copies the shared adjustment parameters into a stored entry. Picking
 * a different preset in the drop-down writes that preset back into the same parameters and then
 * calls the batch callback. The drop-down handlers take the "Untitled" entry out while the list is
 * open and put it back when it closes, so the user can't pick it.
 */
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace LanveNor.Ui.Forms
{
    public class BatchAdjustModePanel : CtmPalettePanel
    {
        /// <summary>
        /// The live parameters supplied through AdjustParam. The same object is read when a preset
        /// is saved and written when a preset is applied.
        /// </summary>
        private ClassAdjustmentParameters m_clsAdjustmentParameters;

        private ClassDllCapabilityData m_clsDllCapabilityData;

        private cbClassAdjustParamChangeBatch m_CbAdjustParamBatch;

        private EAdjustmentParameters m_Id;

        public bool m_batchSetting;

        /// <summary>
        /// Chooses between the black-and-white preset list (true) and the color list (false) in
        /// every list operation.
        /// </summary>
        private bool Mono;

        /// <summary>
        /// Assigned only in setView. btnSaveSetting_Click and addSetting use this field, so they
        /// need setView to have run.
        /// </summary>
        private MainProcess mainProcess;

        /// <summary>
        /// Inside this class it is only ever set to true, in cmbSetting_DropDownClosed. The
        /// SettingChange setter is the way to clear it, and setUntitled skips its reset while it is
        /// true.
        /// </summary>
        private bool settingChange;

        /// <summary>
        /// Preset names from the current mode's list. They are handed to the save dialog and
        /// refreshed after each save or delete.
        /// </summary>
        private List<string> nameList;

        private IContainer components;

        private CtmCmnButton btnDeleteSetting;

        private CtmCmnButton btnSaveSetting;

        private CtmComboBox cmbSetting;
        public bool batchSetting
        {
            set
            {
                m_batchSetting = value;
                // Also passes the flag to the base member setting.
                setting = value;
            }
        }

        public bool mono
        {
            set
            {
                Mono = value;
                // Rebuilding here means that switching mode always reloads the matching preset
                // list and selects "Untitled".
                setView("");
            }
        }

        public bool Enable
        {
            set
            {
                cmbSetting.Enabled = value;
            }
        }

        public string CmbText
        {
            set
            {
                cmbSetting.SelectedText = value;
            }
        }

        public EAdjustmentParameters Id
        {
            get
            {
                return m_Id;
            }
            set
            {
                m_Id = value;
            }
        }

        public bool SettingChange
        {
            get
            {
                return settingChange;
            }
            set
            {
                settingChange = value;
            }
        }

        public override ClassDllCapabilityData CapabilityData
        {
            set
            {
                try
                {
                    m_clsDllCapabilityData = value;
                }
                catch (Exception)
                {
                }
            }
        }

        public override ClassAdjustmentParameters AdjustParam
        {
            set
            {
                try
                {
                    m_clsAdjustmentParameters = value;
                }
                catch (Exception)
                {
                }
            }
        }

        public cbClassAdjustParamChangeBatch CbAdjustParamBatch
        {
            get
            {
                return m_CbAdjustParamBatch;
            }
            set
            {
                try
                {
                    m_CbAdjustParamBatch = value;
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Localized label for the no-preset entry, filled in by the constructor. If the string
        /// lookup returns null, it keeps its initial empty value.
        /// </summary>
        private string Untitled = "";
        /// <summary>
        /// Selection captured when the drop-down opens. On close it is compared with the new pick
        /// so that reselecting the same preset does nothing.
        /// </summary>
        private string prevCmbText = "";

        public BatchAdjustModePanel()
        {
            InitializeComponent();
            cmbSetting.DropDown += cmbSetting_DropDown;
            cmbSetting.DropDownClosed += cmbSetting_DropDownClosed;
            // Records the designed height as the base class's maximum height.
            m_HeightMaxSize = base.Size.Height;
            // Stays disabled until setView has filled the list.
            cmbSetting.Enabled = false;
            string stringText = StringTextUtility.GetStringText("E_STR_COMMON_SETTING_NOTITLE");
            StringTxtData stringTxtData = PreferenceManager.getStringTxtData(stringText);
            if (stringTxtData != null)
            {
                Untitled = stringTxtData.Text;
            }
        }

        public void setUntitled()
        {
            // A preset applied from the drop-down is kept on display; the label goes back to
            // "Untitled" only when no preset change is recorded.
            if (!settingChange)
            {
                cmbSetting.SelectedText = Untitled;
            }
        }

        public void setView(string selText)
        {
            // Saving later relies on this stored reference.
            mainProcess = MainProcess.getInstance();
            if (Mono)
            {
                nameList = mainProcess.customAdjust.getBWNameList();
            }
            else
            {
                nameList = mainProcess.customAdjust.getColorNameList();
            }
            cmbSetting.Items.Clear();
            // "Untitled" goes first unless the list already starts with it. An empty list still
            // gets it.
            if (nameList.Count == 0 || nameList[0] != Untitled)
            {
                cmbSetting.Items.Add(Untitled);
            }
            foreach (string name in nameList)
            {
                cmbSetting.Items.Add(name);
            }
            // The selection always returns to "Untitled" after a rebuild, whatever was selected
            // before.
            cmbSetting.SelectedText = Untitled;
            cmbSetting.Enabled = true;
        }

        private void btnSaveSetting_Click(object sender, EventArgs e)
        {
            // The dialog gets the current mode's names; the chosen name is read from addName only
            // after a non-Cancel result.
            AdjustModeSaveDialog adjustModeSaveDialog = new AdjustModeSaveDialog(nameList);
            adjustModeSaveDialog.ShowDialog();
            if (adjustModeSaveDialog.DialogResult == System.Windows.Forms.DialogResult.Cancel)
            {
                adjustModeSaveDialog.Dispose();
                return;
            }
            string addName = adjustModeSaveDialog.addName;
            adjustModeSaveDialog.Dispose();
            addSetting(addName);
            if (Mono)
            {
                nameList = mainProcess.customAdjust.getBWNameList();
            }
            else
            {
                nameList = mainProcess.customAdjust.getColorNameList();
            }
            // The loop does not break, so if several items match, the last one is selected.
            for (int i = 0; i < cmbSetting.Items.Count; i++)
            {
                if (cmbSetting.Items[i].ToString() == addName)
                {
                    cmbSetting.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// Selects or appends addName in the combo, then creates or overwrites the stored entry of
        /// that name from the current parameters. An existing name is overwritten, not duplicated.
        /// </summary>
        private void addSetting(string addName)
        {
            int foundIndex = -1;
            for (int i = 0; i < cmbSetting.Items.Count; i++)
            {
                if (cmbSetting.Items[i].ToString() == addName)
                {
                    foundIndex = cmbSetting.SelectedIndex = i;
                    break;
                }
            }
            if (foundIndex == -1)
            {
                cmbSetting.Items.Add(addName);
            }
            cmbSetting.SelectedText = addName;
            if (!Mono)
            {
                CustomAdjustColorEntry entry = null;
                if (mainProcess.customAdjust.colorList.ContainsKey(addName))
                {
                    entry = mainProcess.customAdjust.colorList[addName];
                }
                else
                {
                    entry = new CustomAdjustColorEntry();
                    mainProcess.customAdjust.addColor(addName, entry);
                }
                // Color presets are built from a clone, so the resets below change only the stored
                // copy and not the live parameters.
                ClassAdjustmentParameters clsAdjustmentParameters = m_clsAdjustmentParameters.clone();
                // In standard color mode the stored preset gets fixed values instead of the
                // current ones: daylight white balance, zero saturation and fill light, 32768 for
                // each RGB adjust, a linear tone curve with range sliders at 0, 64, 128, 192 and
                // 255, and zero for all four curve points.
                if (clsAdjustmentParameters.eColorMode == EColorMode.E_COLOR_MODE_STANDARD)
                {
                    clsAdjustmentParameters.eWhiteBalancePreset = EWhiteBalancePreset.E_WB_DAYLIGHT;
                    clsAdjustmentParameters.srSaturationColor.slNum = 0;
                    clsAdjustmentParameters.srX3FillLightColor.slNum = 0;
                    clsAdjustmentParameters.usColorAdjustRed = 32768;
                    clsAdjustmentParameters.usColorAdjustGreen = 32768;
                    clsAdjustmentParameters.usColorAdjustBlue = 32768;
                    clsAdjustmentParameters.eToneCurveEditorStringColor = enTornCurveEditorPreset.E_TONE_CURVE_STANDARD_LINEAR;
                    clsAdjustmentParameters.usToneCurveEditorRangeSlider1st = 0;
                    clsAdjustmentParameters.usToneCurveEditorRangeSlider2nd = 64;
                    clsAdjustmentParameters.usToneCurveEditorRangeSlider3rd = 128;
                    clsAdjustmentParameters.usToneCurveEditorRangeSlider4th = 192;
                    clsAdjustmentParameters.usToneCurveEditorRangeSlider5th = 255;
                    clsAdjustmentParameters.srShadowCurve.slNum = 0;
                    clsAdjustmentParameters.srDarkCurve.slNum = 0;
                    clsAdjustmentParameters.srLightCurve.slNum = 0;
                    clsAdjustmentParameters.srHighlightCurve.slNum = 0;
                }
                else
                {
                    // In any other color mode only the duotone preset is reset before storing.
                    clsAdjustmentParameters.eDuoTonePreset = EColorModeDuoTone.E_DUOTONE_STD_RGB;
                }
                mainProcess.setCustomAdjustColorEntry(addName, clsAdjustmentParameters, ref entry);
                return;
            }
            CustomAdjustBWEntry entry2 = null;
            if (mainProcess.customAdjust.bwList.ContainsKey(addName))
            {
                entry2 = mainProcess.customAdjust.bwList[addName];
            }
            else
            {
                entry2 = new CustomAdjustBWEntry();
                mainProcess.customAdjust.addBW(addName, entry2);
            }
            // Black-and-white presets are stored from the live parameters directly, without a
            // clone.
            mainProcess.setCustomAdjustBwEntry(addName, m_clsAdjustmentParameters, ref entry2);
        }

        private void btnDeleteSetting_Click(object sender, EventArgs e)
        {
            MainProcess mainProcess = MainProcess.getInstance();
            // Remembered so the same preset can be reselected after the list is rebuilt.
            string selectedText = cmbSetting.SelectedText;
            List<string> list = new List<string>();
            // "Untitled" is left out so it can't be offered for deletion.
            foreach (string item in cmbSetting.Items)
            {
                if (!(item == Untitled))
                {
                    list.Add(item);
                }
            }
            AdjustModeDeleteDialog adjustModeDeleteDialog = new AdjustModeDeleteDialog(list);
            if (adjustModeDeleteDialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                string deleteName = adjustModeDeleteDialog.deleteName;
                adjustModeDeleteDialog.Dispose();
                removeSetting(deleteName);
                for (int i = 0; i < cmbSetting.Items.Count; i++)
                {
                    if (cmbSetting.Items[i].ToString() == deleteName)
                    {
                        cmbSetting.Items.RemoveAt(i);
                        break;
                    }
                }
                if (!Mono)
                {
                    nameList = mainProcess.customAdjust.getColorNameList();
                }
                else
                {
                    nameList = mainProcess.customAdjust.getBWNameList();
                }
                // As in setView, this rebuild puts "Untitled" first, also when no presets
                // remain.
                cmbSetting.Items.Clear();
                cmbSetting.Items.Add(Untitled);
                foreach (string name in nameList)
                {
                    cmbSetting.Items.Add(name);
                }
                // The earlier selection is restored if it still exists. Otherwise index 0, the
                // "Untitled" entry, is selected. For example, deleting the selected preset "A"
                // leaves "Untitled" selected.
                for (int j = 0; j < cmbSetting.Items.Count; j++)
                {
                    if (cmbSetting.Items[j].ToString() == selectedText)
                    {
                        cmbSetting.SelectedIndex = j;
                        return;
                    }
                }
                cmbSetting.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Removes the stored entry from the mode's list. The combo items are handled by the
        /// caller.
        /// </summary>
        private void removeSetting(string deleteName)
        {
            MainProcess mainProcess = MainProcess.getInstance();
            if (!Mono)
            {
                mainProcess.customAdjust.removeColor(deleteName);
            }
            else
            {
                mainProcess.customAdjust.removeBW(deleteName);
            }
        }

        private void cmbSetting_DropDown(object sender, EventArgs e)
        {
            prevCmbText = cmbSetting.SelectedText;
            if (cmbSetting.Items.Count > 0)
            {
                // Takes out the top item, which setView and the delete rebuild place as
                // "Untitled", so it is not a choice while the list is open.
                cmbSetting.Items.RemoveAt(0);
            }
        }

        private void cmbSetting_DropDownClosed(object sender, EventArgs e)
        {
            string text = cmbSetting.SelectedText;
            // Puts "Untitled" back at the top, unless it is already there.
            if (cmbSetting.Items.Count == 0 || cmbSetting.Items[0].ToString() != Untitled)
            {
                cmbSetting.Items.Insert(0, Untitled);
            }
            // Closing with no selection falls back to "Untitled".
            if (text == "")
            {
                text = Untitled;
                cmbSetting.SelectedText = Untitled;
            }
            // A preset is applied only when it is a real preset, differs from the one showing when
            // the drop-down opened, and a callback is set. For example, going from "A" to "B"
            // applies "B", while reselecting "A" does nothing.
            if (text != Untitled && prevCmbText != text && m_CbAdjustParamBatch != null)
            {
                settingChange = true;
                chgSetting(text);
                CbAdjustParamBatch();
            }
        }

        /// <summary>
        /// Shows selText and loads its stored entry into m_clsAdjustmentParameters through
        /// BusinessLogic, using the capability data. AdjustParam and CapabilityData must be set
        /// before this runs.
        /// </summary>
        public void chgSetting(string selText)
        {
            MainProcess mainProcess = MainProcess.getInstance();
            cmbSetting.SelectedText = selText;
            if (!Mono)
            {
                CustomAdjustColorEntry entry = null;
                if (mainProcess.customAdjust.colorList.ContainsKey(selText))
                {
                    entry = mainProcess.customAdjust.colorList[selText];
                }
                // entry stays null when the name is not in the color list, and it is passed on as
                // null.
                BusinessLogic.ChangeAdjustParamColor(m_clsAdjustmentParameters, entry, m_clsDllCapabilityData);
            }
            else
            {
                CustomAdjustBWEntry entry2 = null;
                if (mainProcess.customAdjust.bwList.ContainsKey(selText))
                {
                    entry2 = mainProcess.customAdjust.bwList[selText];
                }
                // As above, entry2 stays null when the name is not in the black-and-white list.
                BusinessLogic.ChangeAdjustParamBw(m_clsAdjustmentParameters, entry2, m_clsDllCapabilityData);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The button texts are string-table keys. Each SetChildIndex call to 0 moves a control to
        /// the front, so cmbSetting, set last, ends up in front of all the others.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanveNor.Ui.Forms.BatchAdjustModePanel));
            this.btnDeleteSetting = new LanveNor.Ui.Control.CtmCmnButton();
            this.btnSaveSetting = new LanveNor.Ui.Control.CtmCmnButton();
            this.cmbSetting = new LanveNor.Ui.Control.CtmComboBox();
            this.SuspendLayout();
            // 
            // BtnPaletteOpen
            // 
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));
            // 
            // btnDeleteSetting
            // 
            this.btnDeleteSetting.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteSetting.bSeton = false;
            this.btnDeleteSetting.clickImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteSetting.clickImage")));
            this.btnDeleteSetting.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnDeleteSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteSetting.ForeColor = System.Drawing.Color.White;
            this.btnDeleteSetting.Location = new System.Drawing.Point(111, 23);
            this.btnDeleteSetting.Name = "btnDeleteSetting";
            this.btnDeleteSetting.nonactive = ((System.Drawing.Image)(resources.GetObject("btnDeleteSetting.nonactive")));
            this.btnDeleteSetting.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteSetting.onrolloverImage")));
            this.btnDeleteSetting.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteSetting.onStayImage")));
            this.btnDeleteSetting.rolloverImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteSetting.rolloverImage")));
            this.btnDeleteSetting.Size = new System.Drawing.Size(108, 23);
            this.btnDeleteSetting.stayImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteSetting.stayImage")));
            this.btnDeleteSetting.Tab = false;
            this.btnDeleteSetting.TabIndex = 8;
            this.btnDeleteSetting.Text = "E_STR_ADJ_SETTING_DEL_PARAM";
            this.btnDeleteSetting.ticked = false;
            this.btnDeleteSetting.ToneDown = false;
            this.btnDeleteSetting.Universal = true;
            this.btnDeleteSetting.UseVisualStyleBackColor = false;
            this.btnDeleteSetting.Click += new System.EventHandler(this.btnDeleteSetting_Click);
            // 
            // btnSaveSetting
            // 
            this.btnSaveSetting.BackColor = System.Drawing.Color.Transparent;
            this.btnSaveSetting.bSeton = false;
            this.btnSaveSetting.clickImage = ((System.Drawing.Image)(resources.GetObject("btnSaveSetting.clickImage")));
            this.btnSaveSetting.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnSaveSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveSetting.ForeColor = System.Drawing.Color.White;
            this.btnSaveSetting.Location = new System.Drawing.Point(0, 23);
            this.btnSaveSetting.Name = "btnSaveSetting";
            this.btnSaveSetting.nonactive = ((System.Drawing.Image)(resources.GetObject("btnSaveSetting.nonactive")));
            this.btnSaveSetting.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnSaveSetting.onrolloverImage")));
            this.btnSaveSetting.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnSaveSetting.onStayImage")));
            this.btnSaveSetting.rolloverImage = ((System.Drawing.Image)(resources.GetObject("btnSaveSetting.rolloverImage")));
            this.btnSaveSetting.Size = new System.Drawing.Size(108, 23);
            this.btnSaveSetting.stayImage = ((System.Drawing.Image)(resources.GetObject("btnSaveSetting.stayImage")));
            this.btnSaveSetting.Tab = false;
            this.btnSaveSetting.TabIndex = 7;
            this.btnSaveSetting.Text = "E_STR_ADJ_SETTING_SAVE_PARAM";
            this.btnSaveSetting.ticked = false;
            this.btnSaveSetting.ToneDown = false;
            this.btnSaveSetting.Universal = true;
            this.btnSaveSetting.UseVisualStyleBackColor = false;
            this.btnSaveSetting.Click += new System.EventHandler(this.btnSaveSetting_Click);
            // 
            // cmbSetting
            // 
            this.cmbSetting.AllLineDisp = false;
            this.cmbSetting.BackColor = System.Drawing.Color.Transparent;
            this.cmbSetting.CbPaletteParam = null;
            this.cmbSetting.CbPaletteParamBatch = null;
            this.cmbSetting.DropDownLines = 3;
            this.cmbSetting.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.cmbSetting.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.cmbSetting.IconSizeFix = true;
            this.cmbSetting.Location = new System.Drawing.Point(0, 0);
            this.cmbSetting.Name = "cmbSetting";
            this.cmbSetting.SelectedIndex = -1;
            this.cmbSetting.SelectedItem = null;
            this.cmbSetting.SelectedText = "ctmShadowLabel1";
            this.cmbSetting.Size = new System.Drawing.Size(219, 21);
            this.cmbSetting.TabIndex = 9;
            // 
            // BatchAdjustModePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.cmbSetting);
            this.Controls.Add(this.btnDeleteSetting);
            this.Controls.Add(this.btnSaveSetting);
            this.Name = "BatchAdjustModePanel";
            this.Size = new System.Drawing.Size(239, 52);
            this.Controls.SetChildIndex(this.btnSaveSetting, 0);
            this.Controls.SetChildIndex(this.btnDeleteSetting, 0);
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.cmbSetting, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private enum EmColorMode : ushort
        {
            Color = 0,
            BlackWhite = 1
        }
    }
}
