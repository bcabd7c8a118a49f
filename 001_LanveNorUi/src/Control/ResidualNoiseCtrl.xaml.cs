/*
 * Wraps a radio-button matrix that edits one residual-noise adjustment, either the color or the
 * monochrome field as chosen by Type. AdjustParams loads a parameter set into the matrix by
 * setting its value and Id, enables it only when that field is present, and returns whether the
 * control is in use. When the user changes the selection, MatrixSelectionChanged forwards the
 * matrix Id and value through AdjustParamChanged. The handler-changed callback runs AwakeFromNib,
 * which hooks the selection event and sets the tooltip and resource text, and Dispose unhooks it.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using UIKit;

using LanveNor.Manager;

using LanveNor.Common;

namespace LanveNor.Ui.Control
{
    public partial class ResidualNoiseCtrl : ContentView
    {
        public enum TYPES : uint
        {
            COLOR = 0,
            MONO = 1
        }

        /// <summary>
        /// Decides which adjustment field AdjustParams reads and which Id the matrix is given; it
        /// starts as COLOR.
        /// </summary>
        private TYPES m_type;

        private bool m_bBatchDisplay;

        internal event AdjustParamChangedEventHandler AdjustParamChanged;

        // ***********************************
        public ResidualNoiseCtrl()
        {
            InitializeComponent();
            Initialize();
        }

        // ***********************************
        private void Initialize()
        {
            this.m_type = TYPES.COLOR;
            this.m_bBatchDisplay = false;
        }

        // ***********************************
        public TYPES Type
        {
            get
            {
                return m_type;
            }

            set
            {
                m_type = value;

                // Gives each mode its own radio group name on the matrix.
                switch (m_type)
                {
                    case TYPES.COLOR:
                        this.residualNoise.RadioGrougName = "RNColor";
                        break;

                    case TYPES.MONO:
                        this.residualNoise.RadioGrougName = "RNMono";
                        break;
                }
            }
        }

        /// <summary>
        /// Setup waits until a handler exists because AwakeFromNib reads Handler.PlatformView.
        /// </summary>
        public void OnHandlerChanged(object sender, EventArgs evt)
        {
            AwakeFromNib();
        }

        // ***********************************
        public void AwakeFromNib()
        {
            residualNoise.MatrixSelectionChanged += MatrixSelectionChanged;

            residualNoise.Title = "";
            LanveNor.Manager.PreferenceManager.StringTxtData objTxtData = Ui.Utilities.Utility.GetStringTxt4Control(StringTextEnums.E_STR_ADJ_ACUUTANCE.ToString());
            residualNoise.ToolTip = objTxtData.Text;

            // Before the layout has a handler, the null-conditional yields null and the resource
            // text setup is skipped.
            UIKit.UIView platformView = this.AbsLayout.Handler?.PlatformView as UIKit.UIView;
            if (platformView != null)
                NSUtility.SetupResourceTxt(platformView.Subviews);
        }

        // ***********************************
        protected void Dispose(bool disposing)
        {
            if (residualNoise != null)
            {
                residualNoise.MatrixSelectionChanged -= MatrixSelectionChanged;
                residualNoise = null;
            }
        }

        // ***********************************
        public bool BatchDisplay
        {
            private get
            {
                return m_bBatchDisplay;
            }

            set
            {
                m_bBatchDisplay = value;
                // In batch display mode the matrix labels are hidden.
                residualNoise.HiddenLabels = m_bBatchDisplay;
            }
        }

        // ***********************************
        public void CapabilityData(ImageProcessingManager.ClassDllCapabilityData value)
        {

        }

        // ***********************************
        public bool AdjustParams(ImageProcessingManager.ClassAdjustmentParameters value)
        {
            bool bCtrl = false;

            if (m_type == TYPES.COLOR)
            {
                // The assignment inside the condition first sets Enabled to whether the color
                // field is present in value and then branches on that result, so a missing field
                // leaves the matrix disabled.
                if (this.residualNoise.Enabled = (ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.OFFSET_RESIDUAL_COLOR)))
                {
                    this.residualNoise.Value = value.srResidualColor.slNum;
                    this.residualNoise.Id = EAdjustmentParameters.OFFSET_RESIDUAL_COLOR;
                    bCtrl = true;

                    lblL.TextColor = Colors.White;
                    lblR.TextColor = Colors.White;
                }

                else if ((long)value.eProcessVersion == -562949953421312L || (long)value.eProcessVersion == -281474976710656L)
                {
                    // The field is missing and the process version is one of the two tested
                    // values, so the control reports false and the label colors are left
                    // unchanged.
                    bCtrl = false;
                }
                else
                {
                    // The field is missing for any other version, so the control still counts as
                    // in use, but it stays disabled with grayed labels.
                    bCtrl = true;

                    lblL.TextColor = Colors.Gray;
                    lblR.TextColor = Colors.Gray;
                }
            }

            else
            {
                // This mirrors the color branch, using the monochrome field, value and Id.
                if (this.residualNoise.Enabled = (ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.OFFSET_RESIDUAL_MONOCHROME)))
                {
                    this.residualNoise.Value = value.srResidualMonochrome.slNum;
                    this.residualNoise.Id = EAdjustmentParameters.OFFSET_RESIDUAL_MONOCHROME;
                    bCtrl = true;

                    lblL.TextColor = Colors.White;
                    lblR.TextColor = Colors.White;
                }

                else if ((long)value.eProcessVersion == -562949953421312L || (long)value.eProcessVersion == -281474976710656L)
                {
                    bCtrl = false;
                }
                else
                {
                    bCtrl = true;

                    lblL.TextColor = Colors.Gray;
                    lblR.TextColor = Colors.Gray;
                }
            }

            // The result is true when the matrix holds a value or is shown grayed, and false only
            // when the field is absent under one of the two tested versions.
            return bCtrl;
        }

        // ***********************************
        private void MatrixSelectionChanged(object sender, EventArgs e)
        {
            // With no subscribers, no change payload is built.
            if (AdjustParamChanged != null)
            {
                CtmHorizon7RadioButton sendor = sender as CtmHorizon7RadioButton;

                AdustPalette.AdjustChangeParam adjustChangeParam = new AdustPalette.AdjustChangeParam();

                // The matrix value is narrowed to ushort for the payload, and the sender's Id
                // tells the listener whether the color or the monochrome field changed.
                adjustChangeParam.usValue = (ushort)(sendor.Value);

                AdjustParamChanged(sendor.Id, adjustChangeParam);
            }
        }
    }
}
