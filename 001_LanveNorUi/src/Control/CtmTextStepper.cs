/*
 * Implements a stepper control: a label between a left and a right arrow button, where each press
 * moves an integer index m_value down or up by TickMarksCount and rebuilds the label from it.
 * Mouse events and dialog keys lead to HandleButtonActivated or changeValueNormalFunc. These
 * change m_value, and in the two magnification modes also m_fMagnification from one of two step
 * tables, then call update to refresh the arrows and label and raise ClickBtnEvt. Setting
 * fMagnification from outside maps it back to a table index and sets AfterFitIn, so the next
 * magnification-mode press first snaps to a neighbouring table entry instead of stepping. With
 * bClickLoop set, holding the left mouse button repeats the step through timClickLoop until the
 * button is released, left or clicked.
 */
using LanveNor.Common;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace LanveNor.Ui.Control
{
    public partial class CtmTextStepper : System.Windows.Forms.UserControl
    {


        #region enum
        /// <summary>
        /// Chooses how updateLabel renders m_value: INDEX fills a format string, PLANE shows the
        /// number with Suffix, INDEX_CPPPP shows the current magnification as a percentage, and
        /// SCALE (and any other value) shows a step table entry times 100.
        /// </summary>
        public enum TYPES : byte
        {
            INDEX = 0,
            INDEX_CPPPP,
            PLANE,
            SCALE,
        };

        /// <summary>
        /// Direction of a step; changeValueNormal maps a sender to it, and ProcessDialogKey passes
        /// it directly for arrow, Enter and Space keys.
        /// </summary>
        private enum BTNTYPE : byte
        {
            LEFT = 0,
            RIGHT,
        };
        #endregion
        #region define
        public delegate void ClickBtnHandler(object sender);
        /// <summary>
        /// Raised with this control as sender after a press changes the value, and in the snap path
        /// after every snap, even when the index stays the same.
        /// </summary>
        public event ClickBtnHandler ClickBtnEvt;
        #endregion

        //拡大率表示ステップ  
        private float[] m_fDisplayMagnificationStep = new float[] 
        { 
            1.0f / 12.0f, 
            1.0f / 11.0f, 
            1.0f / 10.0f, 
            1.0f / 9.0f, 
            1.0f / 8.0f, 
            1.0f / 7.0f, 
            1.0f / 6.0f, 
            1.0f / 5.0f, 
            1.0f / 4.0f, 
            1.0f / 3.0f, 
            1.0f / 2.0f, 
            100.0f/ 100.0f, 
            200.0f/ 100.0f,
            3.000f,
            4.000f,
            5.000f,
            6.000f,
            7.000f,
            8.000f,
            9.000f,
            10.000f,
            11.000f,
            12.000f,
            13.000f,
            14.000f,
            15.000f,
            16.000f
        };

        // 拡大率メイン表示ステップ  
        //12.5%/25    /50 /100/200/400/800
        private float[] m_fMainDisplayMagnificationStep = new float[] 
        { 
            1.0f / 8.0f, 
            1.0f / 4.0f, 
            1.0f / 2.0f, 
            1.0f, 
            2.0f, 
            4.0f, 
            8.0f
        };

        /// <summary>
        /// Written to lblMid.TextColor by its setter and to lblMid.ForeColor when ctmEnabled is
        /// switched on.
        /// </summary>
        private Color m_ForeColorBase = Color.White;
        /// <summary>
        /// Two disabled label colors: this one can be changed through ForeColorDisabled and is used
        /// while ctmViewStatus is true; the next one is fixed and is used while it is false.
        /// </summary>
        private Color m_ForeColordisabled = Color.FromArgb(71, 71, 71);
        private Color m_ConstForeColordisabled = Color.FromArgb(71, 71, 71);
        private Color m_ForeColorEnabled = Color.White;
        private bool m_bViewStatus = true;
        /// <summary>
        /// Separate from Control.Enabled: while false, both arrows stay disabled because
        /// updateButtons leaves them alone.
        /// </summary>
        private bool m_bCtmEnabled = true;
        private CtmTextStepper.TYPES m_type;
        private int m_minValue;
        private int m_maxValue;
        /// <summary>
        /// Current index. In INDEX and PLANE modes it is the shown number; in magnification modes
        /// it indexes m_fDisplayMagnificationStep (27 entries from 1/12 to 16, with 1.0 at index
        /// 11) or m_fMainDisplayMagnificationStep (7 entries from 1/8 to 8, with 1.0 at index 3).
        /// </summary>
        private int m_value;
        /// <summary>
        /// Amount added or subtracted per press in both stepping paths.
        /// </summary>
        private int m_numberOfTickMarks;
        private String m_suffix;
        private string m_index_str;
        /// <summary>
        /// Scratch Size reused by lblWidth and thisSizeChage to build each child's size; it carries
        /// no state between calls.
        /// </summary>
        private Size m_cntSize;
        private int m_lblSideMargin;
        private EmButtonSize m_buttonSize;
        private bool m_bStepPointMode;
        /// <summary>
        /// Magnification shown in magnification modes; stepping sets it to a table entry, while a
        /// set through fMagnification may leave it between entries.
        /// </summary>
        private float m_fMagnification;
        private float m_fMagnificationOut;
        /// <summary>
        /// Set by an external fMagnification set; the next magnification-mode press snaps to a
        /// table entry instead of stepping, then clears it.
        /// </summary>
        private bool m_bAfterFitIn;
        private bool m_bClickLoop;
        /// <summary>
        /// Button that started the hold-to-repeat loop, replayed by each timer tick and cleared
        /// when the loop stops.
        /// </summary>
        private object m_OldObject;
        private bool m_bMwStepMode;
        private float m_fTxtRate;
        /// <summary>
        /// Magnification last written into the label text by updateLabel or
        /// updateLabelMagnification.
        /// </summary>
        public float fTxtRate
        {
            get
            {
                return m_fTxtRate;
            }
        }


        /// <summary>
        /// In INDEX_CPPPP with a step mode, this is the table entry at m_value when that entry is
        /// at least 1, otherwise the current fMagnification; only updateLabel sets it.
        /// </summary>
        public float fMagnificationOut
        {
            get
            {
                return m_fMagnificationOut;
            }
        }
        /// <summary>
        /// Enables press-and-hold repetition: when true, a press acts on MouseDown and repeats by
        /// timer, and MouseClick no longer acts.
        /// </summary>
        public bool bClickLoop
        {
            set
            {
                m_bClickLoop = value;
            }
            get
            {
                return m_bClickLoop;
            }
        }
        /// <summary>
        /// The setter recomputes m_value and the label from the tables first and sets AfterFitIn
        /// only after that, so the following arrow press snaps relative to this value. Example in
        /// main-table mode: 0.3 maps to index 2 (0.5) for the arrows, while the label shows the raw
        /// value.
        /// </summary>
        public float fMagnification
        {
            set
            {
                m_fMagnification = value;
                updateLabelMagnification();
                m_bAfterFitIn = true;
            }
            get
            {
                return m_fMagnification;
            }
        }

        /// <summary>
        /// Selects magnification stepping over m_fDisplayMagnificationStep; HandleButtonActivated
        /// and updateLabel test it before bMwStepMode.
        /// </summary>
        public bool bStepPointMode
        {
            set
            {
                m_bStepPointMode = value;
            }
            get
            {
                return m_bStepPointMode;
            }
        }

        /// <summary>
        /// Selects magnification stepping over m_fMainDisplayMagnificationStep;
        /// setNowmMagnification, changeValueSkip0 and updateLabelMagnification choose their table
        /// from this flag alone.
        /// </summary>
        public bool bMwStepMode
        {
            set
            {
                m_bMwStepMode = value;
            }
            get
            {
                return m_bMwStepMode;
            }
        }

        /// <summary>
        /// Write-only; the label is rebuilt at once but the arrows are not re-evaluated.
        /// </summary>
        public TYPES DisplayType
        {
            set
            {
                m_type = value;
                updateLabel();
            }
        }

        /// <summary>
        /// Swaps the arrow and label images, resizes and lays out the control, then refreshes the
        /// arrows and label.
        /// </summary>
        public EmButtonSize ButtonSize
        {
            set
            {
                m_buttonSize = value;
                setIconbySize();
                update();
            }
            get
            {
                return m_buttonSize;
            }
        }

        /// <summary>
        /// MinValue, MaxValue, IntValue and TickMarksCount are stored without clamping or checks
        /// against each other; each setter only refreshes the arrows and label, so an out-of-range
        /// value disables the matching arrow.
        /// </summary>
        public int MinValue
        {
            set
            {
                m_minValue = value;
                update();
            }
            get
            {
                return m_minValue;
            }
        }

        public int MaxValue
        {
            set
            {
                m_maxValue = value;
                update();
            }
            get
            {
                return m_maxValue;
            }
        }

        public int IntValue
        {
            set
            {
                m_value = value;
                update();
            }
            get
            {
                return m_value;
            }
        }

        public int TickMarksCount
        {
            set
            {
                m_numberOfTickMarks = value;
                update();
            }
            get
            {
                return m_numberOfTickMarks;
            }
        }

        /// <summary>
        /// Appended to PLANE and magnification labels; the label is rebuilt at once.
        /// </summary>
        public String Suffix
        {
            set
            {
                m_suffix = value;
                updateLabel();
            }
        }

        public System.Drawing.Color ForeColorBase
        {
            set
            {
                m_ForeColorBase = value;
                lblMid.TextColor = m_ForeColorBase;
            }
            get
            {
                return m_ForeColorBase;
            }
        }
        /// <summary>
        /// Takes effect the next time ctmEnabled is set to false.
        /// </summary>
        public System.Drawing.Color ForeColorDisabled
        {
            set
            {
                m_ForeColordisabled = value;
            }
            get
            {
                return m_ForeColordisabled;
            }
        }
        public System.Drawing.Color ForeColorEnabled
        {
            set
            {
                m_ForeColorEnabled = value;
            }
            get
            {
                return m_ForeColorEnabled;
            }
        }
        /// <summary>
        /// Picks which disabled color changeCtmEnabled applies; it has no effect until the next
        /// disable.
        /// </summary>
        public bool ctmViewStatus
        {
            set
            {
                m_bViewStatus = value;
            }
            get
            {
                return m_bViewStatus;
            }
        }

        /// <summary>
        /// Replaces the label font with a new one built from the current family name and the given
        /// size.
        /// </summary>
        public float TextSize
        {
            set
            {
                lblMid.TextFont = new Font(lblMid.TextFont.Name, value);
            }
            get
            {
                return lblMid.TextFont.Size;
            }
        }
        public Font TextName
        {
            set
            {
                lblMid.TextFont = value;
            }
            get
            {
                return lblMid.TextFont;
            }
        }
        /// <summary>
        /// Write-only and not laid out at once; it widens the control on the next thisSizeChage,
        /// which lblWidth or ButtonSize runs.
        /// </summary>
        public int lblSideMargin
        {
            set
            {
                m_lblSideMargin = value;
            }
        }
        /// <summary>
        /// Keeps the label height and sets only its width, then recomputes the whole layout so the
        /// right arrow moves and the control widens.
        /// </summary>
        public int lblWidth
        {
            set
            {
                m_cntSize.Width = value;
                m_cntSize.Height = lblMid.Size.Height;
                lblMid.Size = m_cntSize;

                thisSizeChage();
            }
            get
            {
                return lblMid.Width;
            }

        }
        /// <summary>
        /// Used by INDEX mode: the first %d becomes IntValue and every remaining %d becomes
        /// MaxValue, so "%d/%d" with value 3 and max 10 shows "3/10". Not applied until the next
        /// label update.
        /// </summary>
        public string IndexStr
        {
            set
            {
                m_index_str = value;
            }
        }
        /// <summary>
        /// Setting it re-evaluates the arrows and the label color; the getter also gates
        /// updateButtons.
        /// </summary>
        public bool ctmEnabled
        {
            get
            {
                return m_bCtmEnabled;
            }
            set
            {
                m_bCtmEnabled = value;
                changeCtmEnabled();
            }
        }
        public bool AfterFitIn
        {
            get
            {
                return m_bAfterFitIn;
            }
            set
            {
                m_bAfterFitIn = value;
            }
        }
        /// <summary>
        /// Enabling recomputes each arrow from the value bounds rather than turning both on;
        /// disabling turns both arrows off and greys the label with one of the two disabled colors.
        /// </summary>
        private void changeCtmEnabled()
        {
            if (ctmEnabled)
            {

                updateButtons();
                lblMid.ForeColor = ForeColorBase;
            }
            else
            {

                ctmBtnR.Enabled = ctmEnabled;
                ctmBtnL.Enabled = ctmEnabled;
                if (m_bViewStatus)
                {
                    lblMid.ForeColor = m_ForeColordisabled;
                }
                else
                {
                    lblMid.ForeColor = m_ConstForeColordisabled;
                }


            }
        }
        /// <summary>
        /// Loads the image set for the current size. X125 and X150 also set the label's fAlignment,
        /// while X100 leaves it as it was.
        /// </summary>
        private void setIconbySize()
        {
            switch (m_buttonSize)
            {
                case EmButtonSize.X100:

                    ctmBtnR.clickImage = global::LanveNor.Properties.Resources.uArrowR_Click;
                    ctmBtnR.stayImage = global::LanveNor.Properties.Resources.uArrowR_Stay;
                    ctmBtnR.rolloverImage = global::LanveNor.Properties.Resources.uArrowR_Rollover;
                    ctmBtnR.nonactive = global::LanveNor.Properties.Resources.uArrowR_NonActive;

                    ctmBtnL.clickImage = global::LanveNor.Properties.Resources.uArrowL_Click;
                    ctmBtnL.stayImage = global::LanveNor.Properties.Resources.uArrowL_Stay;
                    ctmBtnL.rolloverImage = global::LanveNor.Properties.Resources.uArrowL_Rollover;
                    ctmBtnL.nonactive = global::LanveNor.Properties.Resources.uArrowL_NonActive;

                    lblMid.BackgroundImage = global::LanveNor.Properties.Resources.uStrAreaLR_S_Active;
                    break;
                case EmButtonSize.X125:
                    ctmBtnR.clickImage = global::LanveNor.Properties.Resources.X125_uArrowR_Click;
                    ctmBtnR.stayImage = global::LanveNor.Properties.Resources.X125_uArrowR_Stay;
                    ctmBtnR.rolloverImage = global::LanveNor.Properties.Resources.X125_uArrowR_Rollover;
                    ctmBtnR.nonactive = global::LanveNor.Properties.Resources.X125_uArrowR_NonActive;

                    ctmBtnL.clickImage = global::LanveNor.Properties.Resources.X125_uArrowL_Click;
                    ctmBtnL.stayImage = global::LanveNor.Properties.Resources.X125_uArrowL_Stay;
                    ctmBtnL.rolloverImage = global::LanveNor.Properties.Resources.X125_uArrowL_Rollover;
                    ctmBtnL.nonactive = global::LanveNor.Properties.Resources.X125_uArrowL_NonActive;

                    lblMid.BackgroundImage = global::LanveNor.Properties.Resources.X125_uStrAreaLR_S_Active;
                    lblMid.fAlignment = 1;
                    break;
                case EmButtonSize.X150:
                    ctmBtnR.clickImage = global::LanveNor.Properties.Resources.X150_uArrowR_Click;
                    ctmBtnR.stayImage = global::LanveNor.Properties.Resources.X150_uArrowR_Stay;
                    ctmBtnR.rolloverImage = global::LanveNor.Properties.Resources.X150_uArrowR_Rollover;
                    ctmBtnR.nonactive = global::LanveNor.Properties.Resources.X150_uArrowR_NonActive;

                    ctmBtnL.clickImage = global::LanveNor.Properties.Resources.X150_uArrowL_Click;
                    ctmBtnL.stayImage = global::LanveNor.Properties.Resources.X150_uArrowL_Stay;
                    ctmBtnL.rolloverImage = global::LanveNor.Properties.Resources.X150_uArrowL_Rollover;
                    ctmBtnL.nonactive = global::LanveNor.Properties.Resources.X150_uArrowL_NonActive;

                    lblMid.BackgroundImage = global::LanveNor.Properties.Resources.X150_uStrAreaLR_S_Active;
                    lblMid.fAlignment = 3;
                    break;
                default:
                    // An unknown size is replaced by X100 and the switch is rerun; thisSizeChage
                    // then runs in that call and again below.
                    m_buttonSize = EmButtonSize.X100;
                    setIconbySize();
                    break;
            }

            thisSizeChage();
        }
        /// <summary>
        /// Sizes each arrow to its stay image, gives the label the right arrow's image height while
        /// keeping its width, and places left arrow, label and right arrow edge to edge from x = 0.
        /// The control is as tall as the right arrow and as wide as all three plus twice
        /// lblSideMargin; nothing is offset by the margin, so the extra width sits after the right
        /// arrow. Example: arrows 61 wide, label 100, margin 5 gives width 232, with the right
        /// arrow ending at 222.
        /// </summary>
        private void thisSizeChage()
        {
            m_cntSize.Height = ctmBtnL.stayImage.Height;
            m_cntSize.Width = ctmBtnL.stayImage.Width;
            ctmBtnL.Size = m_cntSize;

            m_cntSize.Height = ctmBtnR.stayImage.Height;
            m_cntSize.Width = ctmBtnR.stayImage.Width;
            ctmBtnR.Size = m_cntSize;


            m_cntSize.Height = ctmBtnR.stayImage.Height;
            m_cntSize.Width = lblMid.Size.Width;
            lblMid.Size = m_cntSize;

            m_cntSize.Height = ctmBtnR.Size.Height;
            m_cntSize.Width = ctmBtnR.Size.Width + ctmBtnL.Size.Width + lblMid.Width + m_lblSideMargin * 2;
            this.Size = m_cntSize;

            ctmBtnL.Location = new Point(0, 0);
            lblMid.Location = new Point(ctmBtnL.Right, 0);
            ctmBtnR.Location = new Point(lblMid.Right, 0);

            this.Invalidate();
        }

        /// <summary>
        /// アイコンを選択したときの処理
        /// </summary>
        /// <param name="sender"></param>
        private void HandleButtonActivated(object sender)
        {
            // Step-point mode is tested before MW mode, so with both flags set the first branch
            // runs. In either branch, a pending AfterFitIn makes this press snap to the table
            // entry next to the current magnification, clear the flag and always raise
            // ClickBtnEvt; otherwise it steps by TickMarksCount within bounds.
            if (m_bStepPointMode)
            {
                if (m_bAfterFitIn)
                {
                    // 選択した場所に近し方へ拡大
                    setNowmMagnification(sender);

                    m_bAfterFitIn = false;
                    // m_value is whatever setNowmMagnification chose, or its old value when the
                    // magnification lies outside the table, and the magnification is set to that
                    // entry.
                    m_fMagnification = (m_fDisplayMagnificationStep[m_value]);
                    update();
                    if (ClickBtnEvt != null)
                    {
                        ClickBtnEvt(this);
                    }
                }
                else
                {
                    // 0にはしないように動作
                    changeValueSkip0(sender);
                }
            }
            else if (m_bMwStepMode)
            {
                if (m_bAfterFitIn)
                {
                    // 選択した場所に近し方へ拡大
                    setNowmMagnification(sender);

                    m_bAfterFitIn = false;
                    m_fMagnification = (m_fMainDisplayMagnificationStep[m_value]);
                    update();
                    if (ClickBtnEvt != null)
                    {
                        ClickBtnEvt(this);
                    }
                }
                else
                {
                    // 0にはしないように動作
                    changeValueSkip0(sender);
                }
            }
            else
            {
                // Without a magnification mode, a press is a plain integer step bounded only by
                // MinValue and MaxValue.
                changeValueNormal(sender);
            }
        }

        /// <summary>
        /// 今までの拡大率から表示上拡大率を求める
        /// </summary>
        /// <param name="sender"></param>
        private void setNowmMagnification(object sender)
        {
            if (m_bMwStepMode)
            {
                // Finds loop with table[loop] <= magnification < table[loop+1]; the left arrow
                // takes the lower entry and the right arrow the upper one. Example: 0.3 lies in
                // [0.25, 0.5), so left gives index 1 and right index 2; an exact 1.0 gives index 3
                // for left, leaving the magnification unchanged, and 4 for right. Below the first
                // entry, at or above the last, or for any other sender, m_value is not touched.
                for (int loop = 0; loop < m_fMainDisplayMagnificationStep.Length - 1; loop++)
                {
                    if (m_fMainDisplayMagnificationStep[loop] <= m_fMagnification && m_fMagnification < m_fMainDisplayMagnificationStep[loop + 1])
                    {
                        if (sender.Equals(ctmBtnL))
                        {
                            m_value = loop;
                        }
                        else if (sender.Equals(ctmBtnR))
                        {
                            m_value = loop + 1;
                        }

                        break;
                    }
                }

            }
            else
            {
                // Same search over the 27-entry table; for example, 0.3 lies in [1/4, 1/3), giving
                // index 8 for left and 9 for right.
                for (int loop = 0; loop < m_fDisplayMagnificationStep.Length - 1; loop++)
                {
                    if (m_fDisplayMagnificationStep[loop] <= m_fMagnification && m_fMagnification < m_fDisplayMagnificationStep[loop + 1])
                    {
                        if (sender.Equals(ctmBtnL))
                        {
                            m_value = loop;
                        }
                        else if (sender.Equals(ctmBtnR))
                        {
                            m_value = loop + 1;
                        }

                        break;
                    }
                }
            }

        }

        /// <summary>
        /// 0と1以下になるときの増減値を決める //m_fMagnificationを代入する
        /// </summary>
        /// <param name="sender"></param>
        private void changeValueSkip0(object sender)
        {
            int oldValue = m_value;
            // The table length bounds the right step, so a step never leaves the active table's
            // index range.
            int tableLength = m_bMwStepMode ? m_fMainDisplayMagnificationStep.Length : m_fDisplayMagnificationStep.Length;
            // The buttons are compared by reference. A step is taken only if it stays within
            // MinValue, MaxValue and the active table's index range. updateButtons relies on
            // those bounds to disable the arrow at each end.
            if (ctmBtnL == sender)
            {
                int tmpValue = m_value - m_numberOfTickMarks;
                // With the default MinValue of 1, a left step never reaches index 0: from 1 with
                // one tick, 0 fails the first check and the value stays.
                if (m_minValue <= tmpValue && 0 <= tmpValue)
                {
                    m_value = tmpValue;
                }
            }
            else if (ctmBtnR == sender)
            {
                int tmpValue = m_value + m_numberOfTickMarks;
                if (tmpValue <= m_maxValue && tmpValue < tableLength)
                {
                    m_value = tmpValue;
                }
            }

            // Only an actual move reloads the magnification from the table and raises ClickBtnEvt,
            // after update has refreshed the arrows and label.
            if (oldValue != m_value)
            {
                if (m_bMwStepMode)
                {
                    m_fMagnification = (m_fMainDisplayMagnificationStep[m_value]);
                }
                else
                {
                    m_fMagnification = (m_fDisplayMagnificationStep[m_value]);
                }
                update();
                if (ClickBtnEvt != null)
                {
                    ClickBtnEvt(this);
                }
            }
        }

        /// <summary>
        /// 増減値を決める
        /// </summary>
        /// <param name="sender"></param>
        private void changeValueNormal(object sender)
        {
            // Any sender that is not the right arrow, null included, counts as a left press.
            BTNTYPE btntype = BTNTYPE.LEFT;

            if (ctmBtnR == sender)
            {
                btntype = BTNTYPE.RIGHT;
            }

            changeValueNormalFunc(btntype);
        }

        /// <summary>
        /// ラベルの情報を更新
        /// </summary>
        private void updateLabel()
        {
            // Builds the label text from m_type and m_value, then repaints synchronously with
            // Refresh.
            if (m_type == TYPES.INDEX)
            {
                if (null != m_index_str)
                {
                    lblMid.Text = m_index_str;
                    Regex rg = new Regex("%d", RegexOptions.Multiline);
                    lblMid.Text = rg.Replace(m_index_str, m_value.ToString(), 1);
                    lblMid.Text = lblMid.Text.Replace("%d", m_maxValue.ToString());
                }
                else
                {
                    // Shown while IndexStr has not been set.
                    lblMid.Text = "Null";
                }
            }
            else
            {
                if (m_type == TYPES.PLANE)
                {
                    // Example: value 8 with suffix "%" gives "8 %".
                    lblMid.Text = m_value.ToString() + " " + m_suffix;
                }
                else
                {
                    // Only the magnification modes write text here; with neither flag set, or an
                    // index past the table, the label keeps its previous text.
                    if (TYPES.INDEX_CPPPP == m_type)
                    {
                        if (m_bStepPointMode)
                        {
                            if (m_value < m_fDisplayMagnificationStep.Length)
                            {
                                // The threshold comes from the table entry at m_value, but the
                                // text comes from fMagnification: entries of 1 and above format
                                // with no decimals and smaller ones with one, so 0.125 shows
                                // "12.5" and 2 shows "200".
                                if (1 <= m_fDisplayMagnificationStep[m_value])
                                {
                                    //選択場所からClickした場所へ近づける宣言 認識用
                                    m_fMagnificationOut = m_fDisplayMagnificationStep[m_value];

                                    m_fTxtRate = fMagnification;
                                    lblMid.Text = ((m_fTxtRate) * 100).ToString("0") + " " + m_suffix;
                                }
                                else
                                {
                                    //選択場所からClickした場所へ近づける宣言 認識用
                                    m_fMagnificationOut = fMagnification;
                                    m_fTxtRate = fMagnification;
                                    lblMid.Text = ((m_fTxtRate) * 100).ToString("0.0") + " " + m_suffix;
                                }
                            }
                        }
                        else if (m_bMwStepMode)
                        {
                            if (m_value < m_fMainDisplayMagnificationStep.Length)
                            {
                                if (1 <= m_fMainDisplayMagnificationStep[m_value])
                                {
                                    //選択場所からClickした場所へ近づける宣言 認識用
                                    m_fMagnificationOut = m_fMainDisplayMagnificationStep[m_value];

                                    m_fTxtRate = fMagnification;
                                    lblMid.Text = ((m_fTxtRate) * 100).ToString("0") + " " + m_suffix;
                                }
                                else
                                {
                                    //選択場所からClickした場所へ近づける宣言 認識用
                                    m_fMagnificationOut = fMagnification;
                                    m_fTxtRate = fMagnification;
                                    lblMid.Text = ((m_fTxtRate) * 100).ToString("0.0") + " " + m_suffix;
                                }
                            }
                        }
                    }
                    else
                    {
                        // 十字ガイド（倍率）
                        if (m_bMwStepMode)
                        {
                            // Shows the table entry itself with default formatting and no space
                            // before the suffix; m_value is used directly as the index, so it must
                            // lie within that table's range in this mode.
                            lblMid.Text = (m_fMainDisplayMagnificationStep[m_value] * 100).ToString() + m_suffix;
                        }
                        else
                        {
                            lblMid.Text = (m_fDisplayMagnificationStep[m_value] * 100).ToString() + m_suffix;
                        }
                    }
                }
            }

            this.Refresh();
        }

        /// <summary>
        /// Ctmで保存している拡大率からメニュー上の表示拡大率に反映させる
        /// </summary>
        private void updateLabelMagnification()
        {
            // In a magnification mode the label first shows the raw magnification with one
            // decimal; updateLabel at the end may overwrite it.
            if (m_bStepPointMode || m_bMwStepMode)
            {
                m_fTxtRate = m_fMagnification;
                lblMid.Text = (m_fMagnification * 100).ToString("0.0") + " " + m_suffix;
            }
            
            if (m_bMwStepMode)
            {
                // The main table rounds up: an exact match keeps its index and anything between
                // two entries takes the upper one, so 0.3 gives index 2 (0.5).
                for (int loop = 0; loop < m_fMainDisplayMagnificationStep.Length - 1; loop++)
                {
                    if (m_fMainDisplayMagnificationStep[loop] <= m_fMagnification && m_fMagnification < m_fMainDisplayMagnificationStep[loop + 1])
                    {
                        if (m_fMainDisplayMagnificationStep[loop] == m_fMagnification)
                        {
                            m_value = loop;
                        }
                        else
                        {
                            m_value = loop + 1;
                        }
                        updateButtons();
                        break;
                    }
                }
                // Clamps the ends: at or below 1/8 gives index 0, at or above 8 gives 6, and
                // anything from 4 up to 8 ends at 5, overriding the loop's round-up; for example,
                // 6.0 ends at index 5 (4.0).
                if (m_fMainDisplayMagnificationStep[0] >= m_fMagnification)
                {
                    m_value = 0;
                    updateButtons();
                }
                else if (m_fMainDisplayMagnificationStep[m_fMainDisplayMagnificationStep.Length - 1] <= m_fMagnification)
                {
                    m_value = m_fMainDisplayMagnificationStep.Length - 1;
                    updateButtons();
                }
                else if (m_fMainDisplayMagnificationStep[m_fMainDisplayMagnificationStep.Length - 2] <= m_fMagnification)
                {
                    m_value = m_fMainDisplayMagnificationStep.Length - 2;
                    updateButtons();
                }
            }
            else
            {
                // The 27-entry table rounds down, so 0.3 gives index 8 (1/4); values below 1/12 or
                // at or above 16 leave m_value as it was.
                for (int loop = 0; loop < m_fDisplayMagnificationStep.Length - 1; loop++)
                {
                    if (m_fDisplayMagnificationStep[loop] <= m_fMagnification && m_fMagnification < m_fDisplayMagnificationStep[loop + 1])
                    {
                        m_value = loop;
                        updateButtons();
                        break;
                    }
                }
            }

            updateLabel();
        }

        /// <summary>
        /// 左右のアイコンを選択できるように更新
        /// </summary>
        private void updateButtons()
        {
            // Does nothing while ctmEnabled is false, so the arrows stay disabled. Example: min 1,
            // max 100 and value 1 disable only the left arrow.
            if (ctmEnabled)
            {
                ctmBtnL.Enabled = m_minValue < m_value;
                ctmBtnR.Enabled = m_maxValue > m_value;
            }

        }

        /// <summary>
        /// 左右のアイコンを選択できるようにラベルの情報を更新
        /// </summary>
        private void update()
        {
            // Called after every value change; in magnification modes updateLabel also recomputes
            // fTxtRate and fMagnificationOut.
            updateButtons();
            updateLabel();
        }

        public CtmTextStepper()
        {
            // Initialize sets the value defaults without refreshing the label; setIconbySize then
            // loads images and lays out the control using m_buttonSize at its default value, which
            // the switch either matches or replaces with X100.
            InitializeComponent();
            lblMid.BackgroundImageLayout = ImageLayout.Stretch;
            Initialize();
            setIconbySize();
            lblMid.Enabled = true;
        }
        /// <summary>
        /// Has no body; the timer is released through the components container by Dispose in the
        /// designer part.
        /// </summary>
        ~CtmTextStepper()
        {

        }
        private void Initialize()
        {
            // Defaults are INDEX display, range 1 to 100, value 8, step 1 and an empty suffix.
            // IndexStr stays null, so INDEX mode shows "Null" until it is set.
            m_type = TYPES.INDEX;
            m_minValue = 1;
            m_maxValue = 100;
            m_value = 8;
            m_numberOfTickMarks = 1;
            m_suffix = "";
        }

        /// <summary>
        /// 枠内の拡大率を画面サイズ等倍でいのになるように変更する
        /// </summary>
        public void changeValueZoomSameSize()
        {
            // Jumps straight to a fixed index: 4 in the main table, whose entry is 2.0, or 11 in
            // the 27-entry table, whose entry is 1.0. It clears AfterFitIn and refreshes, but does
            // not raise ClickBtnEvt.
            if (m_bMwStepMode)
            {
                m_value = 4;
                m_fMagnification = (m_fMainDisplayMagnificationStep[m_value]);
            }
            else
            {
                m_value = 11;
                m_fMagnification = (m_fDisplayMagnificationStep[m_value]);
            }

            m_bAfterFitIn = false;
            update();
        }

        #region イベント
        /// <summary>
        /// Ctmボタンを押下しているときの動作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctmBtn_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left mouse button starts a loop, and only with bClickLoop set; the press
            // acts immediately, then the timer repeats it.
            if (bClickLoop)
            {
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        HandleButtonActivated(sender);
                        m_OldObject = sender;
                        timClickLoop.Interval = 160;
                        // This handler is added on each press and removed by whichever of click,
                        // leave or release stops the timer.
                        timClickLoop.Tick += new EventHandler(timClickLoop_Tick);
                        timClickLoop.Enabled = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Ctmボタンを押下しているときの動作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timClickLoop_Tick(object sender, EventArgs e)
        {
            // The first tick comes after 160 ms; from then on the interval is 50 ms.
            if (timClickLoop.Enabled)
            {
                timClickLoop.Interval = 50;
            }

            // Replays the press on the button stored at MouseDown.
            HandleButtonActivated(m_OldObject);
        }

        /// <summary>
        /// Ctmボタンをクリックしたときの動作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctmBtn_MouseClick(object sender, MouseEventArgs e)
        {
            // With bClickLoop set the press already acted on MouseDown, so the click must not step
            // again.
            if (!bClickLoop)
            {
                HandleButtonActivated(sender);
            }

            if (timClickLoop.Enabled)
            {
                timClickLoop.Enabled = false;
                timClickLoop.Tick -= new EventHandler(timClickLoop_Tick);
                m_OldObject = null;
            }
        }

        /// <summary>
        /// Ctmボタンの上から外へ移動したときの動作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctmBtn_MouseLeave(object sender, EventArgs e)
        {
            // Moving off the button ends the repeat even while it is still held.
            if (timClickLoop.Enabled)
            {
                timClickLoop.Enabled = false;
                timClickLoop.Tick -= new EventHandler(timClickLoop_Tick);
                m_OldObject = null;
            }
        }

        /// <summary>
        /// Ctmボタンから手を離したときの動作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctmBtn_MouseUp(object sender, MouseEventArgs e)
        {
            if (timClickLoop.Enabled)
            {
                timClickLoop.Enabled = false;
                timClickLoop.Tick -= new EventHandler(timClickLoop_Tick);
                m_OldObject = null;
            }
        }


        /// <summary>
        /// 通常時のアイコン選択動作
        /// </summary>
        /// <param name="btntype"></param>
        private void changeValueNormalFunc(BTNTYPE btntype)
        {
            // Bounded only by MinValue and MaxValue, not by any table. Focus goes to the arrow
            // just used when the step succeeds and to the other one when it is refused.
            int oldValue = m_value;
            if (BTNTYPE.LEFT == btntype)
            {
                int tmpValue = m_value - m_numberOfTickMarks;
                if (m_minValue <= tmpValue)
                {
                    m_value = tmpValue;
                    ctmBtnL.Focus();
                }
                else
                {
                    ctmBtnR.Focus();
                }
            }
            else if (BTNTYPE.RIGHT == btntype)
            {
                int tmpValue = m_value + m_numberOfTickMarks;
                if (tmpValue <= m_maxValue)
                {
                    m_value = tmpValue;
                    ctmBtnR.Focus();
                }
                else
                {
                    ctmBtnL.Focus();
                }
            }

            // ClickBtnEvt is raised before update here, so a handler sees the new IntValue while
            // the arrows and label still show the old state.
            if (oldValue != m_value)
            {
                if (ClickBtnEvt != null)
                {
                    ClickBtnEvt(this);
                }
                update();
            }

            // Keeps focus off a disabled arrow. Example: value 99, max 100, step 1: a right press
            // gives 100, update disables the right arrow, and focus moves left.
            if (ctmBtnL.Enabled == false)
            {
                ctmBtnR.Focus();
            }
            if (ctmBtnR.Enabled == false)
            {
                ctmBtnL.Focus();
            }
        }
        #endregion

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // While TabStop is false, every dialog key is swallowed without action. Left and Right
            // always use plain stepping, even in the magnification modes; Enter and Space act on
            // whichever arrow has focus; vertical and page keys are swallowed; the rest go to the
            // base class, but the method still returns true, so they count as handled.
            if (TabStop == false)
            {
                return true;
            }

            switch (keyData)
            {
                case Keys.Left:
                    changeValueNormalFunc(BTNTYPE.LEFT);
                    break;
                case Keys.Right:
                    changeValueNormalFunc(BTNTYPE.RIGHT);
                    break;
                case Keys.Enter:
                case Keys.Space:
                    {
                        if (ctmBtnL.Focused)
                        {
                            changeValueNormalFunc(BTNTYPE.LEFT);
                        }
                        else if (ctmBtnR.Focused)
                        {
                            changeValueNormalFunc(BTNTYPE.RIGHT);
                        }
                        break;
                    }
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Up:
                case Keys.Down:
                    break;
                case Keys.End:
                case Keys.Home:
                default:
                    base.ProcessDialogKey(keyData);
                    break;
            }

            return true;
        }

    }
}
