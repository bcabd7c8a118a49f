/*
 * Links a draggable point on a two-axis color chart to four position values (green, blue, amber,
 * magenta), a CMY filter readout and an RGB result that is reported through palette callbacks.
 * Moving the chart point runs ChangePointValue, which turns pixel coordinates into positions, gets
 * CMY and RGB from the CalcurateAutoAdjustSetting helpers, refreshes the labels, and on mouse-up
 * sends the RGB scaled by the capability maxima. UpdateFromGBAMgains runs the other way, from RGB
 * gains to positions and a chart point, and uses m_bUpdating to hold off ChangePointValue
 * meanwhile. ResetValue either zeroes everything or rebuilds the state from the captured reset
 * values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;
using LanveNor;
using LanveNor.UiParts;
using System.Text;
using LanveNor.PaletteDialog.Logic;

namespace LanveNor.Ui.Control
{
    public partial class CtmColorChartRGBA : UserControl
    {
        /// <summary>
        /// The three Max values scale the RGB fractions into the ushort callback values and divide
        /// the captured reset values in ResetValue.
        /// </summary>
        public ushort usColorAdjustRedMax
        {
            get
            {
                return this.m_usCapabilityRedMax;
            }
            set
            {
                this.m_usCapabilityRedMax = value;
            }
        }
        public ushort usColorAdjustRedMin
        {
            get
            {
                return this.m_usCapabilityRedMin;
            }
            set
            {
                this.m_usCapabilityRedMin = value;
            }
        }
        public ushort usColorAdjustGreenMax
        {
            get
            {
                return this.m_usCapabilityGreenMax;
            }
            set
            {
                this.m_usCapabilityGreenMax = value;
            }
        }
        public ushort usColorAdjustGreenMin
        {
            get
            {
                return this.m_usCapabilityGreenMin;
            }
            set
            {
                this.m_usCapabilityGreenMin = value;
            }
        }
        public ushort usColorAdjustBlueMax
        {
            get
            {
                return this.m_usCapabilityBlueMax;
            }
            set
            {
                this.m_usCapabilityBlueMax = value;
            }
        }
        public ushort usColorAdjustBlueMin
        {
            get
            {
                return this.m_usCapabilityBlueMin;
            }
            set
            {
                this.m_usCapabilityBlueMin = value;
            }
        }
        /// <summary>
        /// The three CaptReset values feed only the non-zero branch of ResetValue, each divided by
        /// its channel's Max.
        /// </summary>
        public ushort usColorAdjustCaptResetRed
        {
            get
            {
                return this.m_usCaptResetRed;
            }
            set
            {
                this.m_usCaptResetRed = value;
            }
        }
        public ushort usColorAdjustCaptResetGreen
        {
            get
            {
                return this.m_usCaptResetGreen;
            }
            set
            {
                this.m_usCaptResetGreen = value;
            }
        }
        public ushort usColorAdjustCaptResetBlue
        {
            get
            {
                return this.m_usCaptResetBlue;
            }
            set
            {
                this.m_usCaptResetBlue = value;
            }
        }
        /// <summary>
        /// Passed unchanged as the first argument of whichever callback ChangePointValue invokes.
        /// </summary>
        public EAdjustmentParameters Id
        {
            get
            {
                return this.m_Id;
            }
            set
            {
                this.m_Id = value;
            }
        }
        /// <summary>
        /// Fallback callback, used on mouse-up only when CbPaletteParamBatch is null.
        /// </summary>
        public cbClassPaletteParamChange CbPaletteParam
        {
            get
            {
                return this.m_CbPaletteParam;
            }
            set
            {
                this.m_CbPaletteParam = value;
            }
        }
        /// <summary>
        /// Takes priority over CbPaletteParam, so at most one of the two fires per mouse-up.
        /// </summary>
        public cbClassPaletteParamChangeBatch CbPaletteParamBatch
        {
            get
            {
                return this.m_CbPaletteParamBatch;
            }
            set
            {
                this.m_CbPaletteParamBatch = value;
            }
        }

        /// <summary>
        /// The label texts must be captured before Reset runs, because Reset overwrites them with
        /// word-plus-value strings. Doing it the other way round would make the stored words
        /// already contain "0.0".
        /// </summary>
        public CtmColorChartRGBA()
        {
            InitializeComponent();

            this.m_ColorGreenWord = this.lblColorGreen.Text;
            this.m_ColorMagentaWord = this.lblColorMagenta.Text;
            // isInit is true here, so the zeroing branch always runs, whatever reset mode is
            // configured.
            this.Reset(true);

            // The handlers are wired after Reset, so resetting the chart during construction
            // cannot call back into this control.
            ctmColorChart1.ChangePointValue += new CtmColorChart.ChangeValueHandler(ChangePointValue);
            ctmColorChart1.SetTrancePointer += new CtmColorChart.TrancePointerHandler(SetTrancePointer);
        }

        /// <summary>
        /// Chart event handler for point moves. Positions, CMY text and m_RGB update on every move,
        /// but the palette callback fires only when bMouseUp is true.
        /// </summary>
        public void ChangePointValue(int pointX, int pointY, bool bMouseUp)
        {
            // Set by UpdateFromGBAMgains while it moves the chart point itself, so events raised
            // during that programmatic move are ignored.
            if (m_bUpdating)
            {
                return;
            }
           
            ChangePointToGBAM(pointX, pointY);

            // CMY comes from the positions and m_iMagnification, while RGB is Item2 of the
            // wrapper's result tuple. Both read the fields just written by ChangePointToGBAM.
            FColorFloat cmyColorFloat   = CalcurateAutoAdjustSetting.ChangeGBAMToCMY(this.m_dbGreenPosition, this.m_dbBluePosition, this.m_dbAmberPosition, this.m_dbMagentaPosition, this.m_iMagnification);
            this.m_RGB = CalcurateAutoAdjustSettingWrapper.calculatingRGBValues(this.m_dbGreenPosition, this.m_dbBluePosition, this.m_dbAmberPosition, this.m_dbMagentaPosition).Item2;

            SetValue(cmyColorFloat);

            if (bMouseUp)
            {
                if (this.m_CbPaletteParamBatch != null)
                {
                    AdjustChangeParam cbParam = new AdjustChangeParam();
                    // Each channel is the RGB fraction times its Max, truncated to ushort. For
                    // example, R = 0.5 with a RedMax of 1000 gives 500.
                    cbParam.usR = (ushort)(this.RGB.R * this.m_usCapabilityRedMax);
                    cbParam.usG = (ushort)(this.RGB.G * this.m_usCapabilityGreenMax);
                    cbParam.usB = (ushort)(this.RGB.B * this.m_usCapabilityBlueMax);
                    this.CbPaletteParamBatch(this.Id, cbParam);
                    cbParam.Dispose();
                }
                else if (this.m_CbPaletteParam != null)
                {
                    AdjustChangeParam cbParam = new AdjustChangeParam();
                    cbParam.usR = (ushort)(this.RGB.R * this.m_usCapabilityRedMax);
                    cbParam.usG = (ushort)(this.RGB.G * this.m_usCapabilityGreenMax);
                    cbParam.usB = (ushort)(this.RGB.B * this.m_usCapabilityBlueMax);
                    this.CbPaletteParam(this.Id, cbParam);
                    cbParam.Dispose();
                }
            }
        }

        /// <summary>
        /// Places the 7×7 transparent marker at the chart's offset plus the point, so the point is
        /// relative to the chart, and copies the chart's point color onto it.
        /// </summary>
        public void SetTrancePointer(int pointX, int pointY)
        {
            this.ctmTransControl1.Location = new Point(this.ctmColorChart1.Location.X + pointX, this.ctmColorChart1.Location.Y + pointY);
            this.ctmTransControl1.PointColor = this.ctmColorChart1.PointColor;
        }

        /// <summary>
        /// Sets positions, labels and the chart point from RGB gains. With bUpdate true, chart
        /// events raised meanwhile are dropped. The flag is cleared at the end either way.
        /// </summary>
        public void UpdateFromGBAMgains(FColorFloat RGBgains, bool bUpdate)
        {
            m_bUpdating = bUpdate;

            int pointX      = 0;
            int pointY      = 0;

            FColorFloat CMY = CalcurateAutoAdjustSetting.ChangeRGBToCMY(RGBgains);
            
            // The four position fields are filled through ref, and m_RGB becomes Item2 of the
            // returned tuple rather than the RGBgains argument.
            m_RGB = CalcurateAutoAdjustSettingWrapper.calculatingGBAMValues(ref this.m_dbGreenPosition, ref this.m_dbBluePosition, ref this.m_dbAmberPosition, ref this.m_dbMagentaPosition, RGBgains).Item2;

            SetValue(CMY);

            // The coordinates must be computed after the positions are written above, because
            // ChangeGBAMToCoordinate reads them.
            ChangeGBAMToCoordinate(ref pointX, ref pointY);
            this.ctmColorChart1.setPointPosition(pointX, pointY);

            m_bUpdating = false;
        }

        /// <summary>
        /// Each axis sets exactly one side of its pair and zeroes the other. X runs from blue
        /// (left) to amber (right), and Y from green (up) to magenta (down). A point exactly at the
        /// center goes to the else branch, giving blue or green 0.
        /// </summary>
        private void ChangePointToGBAM(int pointX, int pointY)
        {
            if (pointX - this.m_iCenterPosition > 0)
            {
                this.m_dbAmberPosition = CalculationCoordinate(pointX);
                this.m_dbBluePosition  = 0;
            }
            else
            {
                this.m_dbBluePosition  = CalculationCoordinate(pointX);
                this.m_dbAmberPosition = 0;
            }

            if (pointY - this.m_iCenterPosition > 0)
            {
                this.m_dbMagentaPosition = CalculationCoordinate(pointY);
                this.m_dbGreenPosition   = 0;
            }
            else
            {
                this.m_dbGreenPosition   = CalculationCoordinate(pointY);
                this.m_dbMagentaPosition = 0;
            }
        }

        /// <summary>
        /// Half the distance from the center, always non-negative. With the center at 200, points
        /// 260 and 140 both give 30.
        /// </summary>
        private double CalculationCoordinate(int point)
        {
            int centerPositionFromPoint = point - this.m_iCenterPosition;
            return Math.Abs(centerPositionFromPoint / 2.0);
        }
        
        /// <summary>
        /// Inverse of ChangePointToGBAM. The center is the literal 200 here, so it must stay equal
        /// to m_iCenterPosition. The cast truncates, so amber 30.25 maps to 260, not 260.5.
        /// </summary>
        private void ChangeGBAMToCoordinate(ref int pointX, ref int pointY)
        {                     
            pointX          = 200;
            pointY          = 200;

            if (0 < this.m_dbAmberPosition)
            {
                pointX = pointX + (int)(this.m_dbAmberPosition * 2);
            }
            else if (0 < this.m_dbBluePosition)
            {
                pointX = pointX - (int)(this.m_dbBluePosition * 2);
            }

            if (0 < this.m_dbGreenPosition)
            {
                pointY = pointY - (int)(this.m_dbGreenPosition * 2);
            }
            else if (0 < this.m_dbMagentaPosition)
            {
                pointY = pointY + (int)(this.m_dbMagentaPosition * 2);
            }
        }

        public void Reset(bool isInit)
        {
            this.ResetValue(isInit);
        }

        /// <summary>
        /// Always turns the chart point white first. Zero mode or isInit clears to 0; otherwise the
        /// state is rebuilt from the captured reset values.
        /// </summary>
        public void ResetValue(bool isInit)
        {
            this.ctmColorChart1.PointColor = EPointColor.White;

            if (CommonPreference.eResetMode == EPaletteReset.E_PALETTE_RESET_0_RESET || isInit)
            {
                this.m_RGB = new FColorFloat(0, 0, 0);

                this.lblColorGreen.Text = this.m_ColorGreenWord + " " + this.m_InitialValue;
                lblColorBlueValue.Text  = m_InitialValue;
                lblColorAmberValue.Text = m_InitialValue;
                this.lblColorMagenta.Text = this.m_ColorMagentaWord + " " + this.m_InitialValue;

                this.lblColorCMYValue.Text = m_InitialValue2;
                this.ctmColorChart1.resetPoint();
            }
            else
            {
                double dbGreenTemp   = 0.0;
                double dbBlueTemp    = 0.0;
                double dbAmberTemp   = 0.0;
                double dbMagentaTemp = 0.0;
                // If all four positions from the captured values are below 35, the chart gets
                // resetBase before its point is placed.
                double DbJudgementBorder = 35.0;

                // RGB fractions are each captured reset value divided by its channel Max, in float
                // arithmetic.
                m_RGB = new FColorFloat((float)this.m_usCaptResetRed / (float)usColorAdjustRedMax,
                    (float)this.m_usCaptResetGreen / (float)usColorAdjustGreenMax,
                    (float)this.m_usCaptResetBlue / (float)usColorAdjustBlueMax);

                CalcurateAutoAdjustSettingWrapper.calculatingGBAMValues(ref dbGreenTemp, ref dbBlueTemp, ref dbAmberTemp, ref dbMagentaTemp, m_RGB);

                if ((DbJudgementBorder > dbGreenTemp && DbJudgementBorder > dbBlueTemp && DbJudgementBorder > dbAmberTemp && DbJudgementBorder > dbMagentaTemp))
                {
                    this.ctmColorChart1.resetBase();
                }
               
                // Passing false leaves chart events live. This call also replaces m_RGB with the
                // calculator's Item2.
                UpdateFromGBAMgains(m_RGB, false);

            }
            Refresh();
        }

        /// <summary>
        /// Shows the current position fields. The CMY argument drives only the filter readout.
        /// Green and magenta keep their word prefix, while blue and amber show the bare number,
        /// like "12.5".
        /// </summary>
        public void SetValue(FColorFloat CMY)
        {
            lblColorGreen.TextColor      = checkRangeOfGBMA(m_dbGreenPosition);
            lblColorBlueValue.TextColor  = checkRangeOfGBMA(m_dbBluePosition);
            lblColorAmberValue.TextColor = checkRangeOfGBMA(m_dbAmberPosition);
            lblColorMagenta.TextColor    = checkRangeOfGBMA(m_dbMagentaPosition);

            lblColorGreen.Text      = this.m_ColorGreenWord   + " " + m_dbGreenPosition.ToString("0.0");
            lblColorBlueValue.Text  = m_dbBluePosition.ToString("0.0");
            lblColorAmberValue.Text = m_dbAmberPosition.ToString("0.0");
            lblColorMagenta.Text    = this.m_ColorMagentaWord + " " + m_dbMagentaPosition.ToString("0.0");

            lblColorCMYValue.TextColor = checkRangeOfCMY(CMY);
            lblColorCMYValue.Text      = GetFilterString(CMY);

            Refresh();
        }

        /// <summary>
        /// Values above 100 are greyed; exactly 100 stays white.
        /// </summary>
        private Color checkRangeOfGBMA(double gbma)
        {
            if (100.0 < gbma)
            {
                return Color.DarkGray;
            }
            return Color.White;
        }

        /// <summary>
        /// Greyed if any single component exceeds 150.
        /// </summary>
        private Color checkRangeOfCMY(FColorFloat CMY)
        {
            if (150.0 < CMY.R || 150.0 < CMY.G || 150.0 < CMY.B)
            {
                return Color.DarkGray;
            }
            return Color.White;
        }

        /// <summary>
        /// Each component whose default text is not "0" is appended with two decimals and its
        /// letter, joined by "+". For example, C 0, M 12.5 and Y 3 give "12.50M+3.00Y".
        /// </summary>
        public string GetFilterString(FColorFloat CMY)
        {
            StringBuilder strbResult = new StringBuilder();
            // A tiny value such as 0.001 does not print as "0", so it still appears, as "0.00C".
            if (!CMY.R.ToString().Equals("0"))
            {
                strbResult.Append(CMY.R.ToString("F2"));
                strbResult.Append("C");
            }

            if (!CMY.G.ToString().Equals("0"))
            {
                if (strbResult.Length > 0)
                {
                    strbResult.Append("+");
                }
                strbResult.Append(CMY.G.ToString("F2"));
                strbResult.Append("M");
            }

            if (!CMY.B.ToString().Equals("0"))
            {
                if (strbResult.Length > 0)
                {
                    strbResult.Append("+");
                }
                strbResult.Append(CMY.B.ToString("F2"));
                strbResult.Append("Y");
            }

            // When every component is zero, returns the same "0.00" shown after a reset.
            if (strbResult.Length == 0)
            {
                strbResult.Append(m_InitialValue2);
            }
            
            return strbResult.ToString();
        }

        /// <summary>
        /// Read-only. It is written by ChangePointValue, UpdateFromGBAMgains and ResetValue.
        /// </summary>
        public FColorFloat RGB
        {
            get
            {
                return this.m_RGB;
            }
        }

        #region リソース

        /// <summary>
        /// Matches the "0.0" format of the position labels; m_InitialValue2 matches the F2 CMY
        /// text.
        /// </summary>
        private string m_InitialValue  = "0.0";
        private string m_InitialValue2 = "0.00";
        private ushort m_usCapabilityRedMax;
        private ushort m_usCapabilityRedMin;	// no use
        private ushort m_usCapabilityGreenMax;
        private ushort m_usCapabilityGreenMin;	// no use
        private ushort m_usCapabilityBlueMax;
        private ushort m_usCapabilityBlueMin;	// no use
        private ushort m_usCaptResetRed;
        private ushort m_usCaptResetGreen;
        private ushort m_usCaptResetBlue;
        private FColorFloat m_RGB;
        
        #endregion リソース

        #region コーディング
        private EAdjustmentParameters m_Id;

        // コールバック
		private cbClassPaletteParamChange m_CbPaletteParam;
		private cbClassPaletteParamChangeBatch m_CbPaletteParamBatch;
        private string m_ColorGreenWord;
        private string m_ColorMagentaWord;
        /// <summary>
        /// Pixel position treated as the zero point on both axes when converting points to
        /// positions.
        /// </summary>
        private int m_iCenterPosition = 200;
        /// <summary>
        /// Passed only to ChangeGBAMToCMY.
        /// </summary>
        private int m_iMagnification  = 1;
        private double m_dbGreenPosition   = 0;
        private double m_dbBluePosition    = 0;
        private double m_dbAmberPosition   = 0;
        private double m_dbMagentaPosition = 0;

        /// <summary>
        /// True only inside UpdateFromGBAMgains when it is called with bUpdate true.
        /// </summary>
        private bool m_bUpdating = false;
        #endregion コーディング
    }
}
