/*
 * Shows one diffraction-correction checkbox and connects it to a DiffractionCorrectionPanelLogic
 * through delegate callbacks. AwakeFromNib routes checkbox activation to the logic and attaches
 * local handlers to each logic callback, and Dispose detaches the same set. The logic reads and
 * writes the checkbox's enabled and checked state through those handlers. Its requests to report a
 * change are re-raised as adjustParamChanged. CapabilityData, AdjustParams and eProcessMode pass
 * values into the logic, and AdjustParams returns the checkbox's resulting enabled state.
 */
using System;
using LanveNor.Ui.AdustPalette;
using LanveNor.PaletteDialog.Logic;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Common;
using LanveNor.Ui.Utilities;


namespace LanveNor.Ui.Control
{
    public partial class DiffractionCorrectionCtrl : ContentView
    {
        public void OnHandlerChanged(object sender, EventArgs evt)
        {
            // Runs on every handler change; earlier subscriptions are removed first so each event
            // fires once.
            Dispose(true);
            AwakeFromNib();
        }

        /// <summary>
        /// Raised with the id and value the logic passes to sendAdjustParamChangeMessage; with no
        /// subscriber the request is dropped.
        /// </summary>
        internal event AdjustParamChangedEventHandler adjustParamChanged;
        /// <summary>
        /// One logic instance per control, so the removals in Dispose match the additions in
        /// AwakeFromNib on the same object.
        /// </summary>
        DiffractionCorrectionPanelLogic logic = new DiffractionCorrectionPanelLogic();

        public DiffractionCorrectionCtrl()
        {
            InitializeComponent();

        }

        public void AwakeFromNib()
        {
            // Activation goes straight to the logic, which then reads and sets the checkbox
            // through the getter and setter handlers attached below.
            chkDiffraction.Activated += logic.DiffractionCorrection_CheckedChanged;
            // The tooltip text is looked up by the enum member's name as a string.
            LanveNor.Manager.PreferenceManager.StringTxtData text = Utility.GetStringTxt4Control(StringTextEnums.E_STR_ADJ_DC_ON.ToString());
            chkDiffraction.ToolTip = text.Text;

            logic.paletteViewChange += paletteViewChange;
            logic.setPaletteEnable += setPaletteEnable;
            logic.invalidate += invalidate;
            logic.getDiffractionCorrectionCheckBoxEnable += getDiffractionCorrectionCheckBoxEnable;
            logic.getDiffractionCorrectionCheckBoxCheckd += getDiffractionCorrectionCheckBoxCheckd;
            logic.setDiffractionCorrectionCheckBoxEnable += setDiffractionCorrectionCheckBoxEnable;
            logic.setDiffractionCorrectionCheckBoxChecked += setDiffractionCorrectionCheckBoxChecked;
            logic.sendAdjustParamChangeMessage += sendAdjustParamChangeMessage;
        }

        private void paletteViewChange()
        {

        }

        private void setPaletteEnable(bool enable)
        {

        }

        private void invalidate()
        {

        }

        private bool getDiffractionCorrectionCheckBoxEnable()
        {
            return chkDiffraction.Enabled;
        }

        private bool getDiffractionCorrectionCheckBoxCheckd()
        {
            return chkDiffraction.State;
        }
        /// <summary>
        /// Enabled and visible move together, so a disabled checkbox is hidden rather than greyed
        /// out.
        /// </summary>
        private void setDiffractionCorrectionCheckBoxEnable(bool enable)
        {
            chkDiffraction.Enabled = enable;

            chkDiffraction.IsVisible = enable;
        }
        private void setDiffractionCorrectionCheckBoxChecked(bool value)
        {
            chkDiffraction.State = value;
        }
        private void sendAdjustParamChangeMessage(EAdjustmentParameters id, AdjustChangeParam param)
        {

            adjustParamChanged?.Invoke(id, param);
        }

        /// <summary>
        /// Removes exactly what AwakeFromNib adds; the disposing flag is not read.
        /// </summary>
        protected void Dispose(bool disposing)
        {

            chkDiffraction.Activated -= logic.DiffractionCorrection_CheckedChanged;

            logic.paletteViewChange -= paletteViewChange;
            logic.setPaletteEnable -= setPaletteEnable;
            logic.invalidate -= invalidate;
            logic.getDiffractionCorrectionCheckBoxEnable -= getDiffractionCorrectionCheckBoxEnable;
            logic.getDiffractionCorrectionCheckBoxCheckd -= getDiffractionCorrectionCheckBoxCheckd;
            logic.setDiffractionCorrectionCheckBoxEnable -= setDiffractionCorrectionCheckBoxEnable;
            logic.setDiffractionCorrectionCheckBoxChecked -= setDiffractionCorrectionCheckBoxChecked;
            logic.sendAdjustParamChangeMessage -= sendAdjustParamChangeMessage;
        }

        public void CapabilityData(ClassDllCapabilityData value)
        {
            try
            {
                // An exception from the logic's setter is logged and swallowed, so the caller
                // continues.
                logic.CapabilityData = value;
            }
            catch (Exception e)
            {
                LanveNorUtility.Log(e.ToString(), false);
            }
        }

        /// <summary>
        /// The result is read after the logic has processed the parameters, and it is returned even
        /// when the setter threw.
        /// </summary>
        public bool AdjustParams(ClassAdjustmentParameters value)
        {
            try
            {
                logic.AdjustParam = value;

            }
            catch (Exception e)
            {
                LanveNorUtility.Log(e.ToString(), false);
            }
            return chkDiffraction.Enabled;
        }

        /// <summary>
        /// Write-only; the mode is only forwarded to the logic.
        /// </summary>
        public EPaletteProcessMode eProcessMode
        {
            set
            {
                logic.ProcessModeLogic = value;
            }
        }
    }
}
