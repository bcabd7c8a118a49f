/*
 * A custom-painted radio button that draws an optional background image, a selection image when
 * checked, and text beside them that wraps and can have a shadow. A click checks this control and
 * unchecks every other CtmRadioButton under the same parent. It then raises evtHandlerChangeValue
 * with the item number and checked state. Left and Right arrow keys are passed to a CtmGroupBox
 * parent. When Text is set in a process whose name starts with the configured executable name, a
 * value starting with "E_STR_" is swapped for looked-up text, font and color. Painting runs
 * OnPaint, then innerStringDraw, then writeString once for each drawn line.
 */
#nullable disable

using LanveNor.Common;
using System.Diagnostics;
using LanveNor.Properties;
using LanveNor.Ui.Utilities;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Control
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class CtmRadioButton : UserControl
    {
        /// <summary>
        /// The selection image sets the control's size in the constructor and in SelectImage, and
        /// its width shifts the text to the right when painting.
        /// </summary>
        private Image m_SelectImg = Resources.Select_Pos;
        private bool m_Checked;
        /// <summary>
        /// Copied into CtmRadioButtonEventArgs on click, so handlers can tell which button raised
        /// the event.
        /// </summary>
        private ushort m_iItemNo;
        // ADD START  2017 2/17  CL FUN-PP2
        private bool m_bBackGroundImage = false;
        private HorizontalAlignment m_TextAlignment;
        public delegate void CtmRadioButtonEventHandler(object sender, CtmRadioButtonEventArgs e);
        public event CtmRadioButtonEventHandler evtHandlerChangeValue;
        private bool m_Shadow = true;
        /// <summary>
        /// Gap in pixels between the selection image and the text; it is also added to the width
        /// when AutoSize is on.
        /// </summary>
        private const int m_iMargin = 7;
        // ADD  END    2017 2/17  CL FUN-PP2
        private IContainer components = null;

        protected override void WndProc(ref Message m)
        {
            // Messages the utility flags are answered with a result of 0 and never reach base
            // handling.
            if (LanveNorUtility.isUiPartsUnavailableWMMsg(m.Msg))
            {
                m.Result = (IntPtr)0;
                return;
            }
            base.WndProc(ref m);
        }

        [Category("Behavior"), Description("Gets or sets Text"), Browsable(true)]
        public bool Shadow
        {//ADD
            get { return m_Shadow; }
            set { m_Shadow = value; }
        }

        public bool Checked
        {
            get { return m_Checked; }
            set
            {
                m_Checked = value;
                // Refresh repaints at once, so the selection image appears or disappears as soon
                // as the value changes.
                this.Refresh();
            }
        }

        public ushort usItemNo
        {
            get { return m_iItemNo; }
            set { m_iItemNo = value; }
        }

        //FUN-G2
        public Image SelectImage
        {
            get { return m_SelectImg; }
            set 
            { 
                m_SelectImg = value;
                // The control takes the new image's size, so a null image throws here.
                this.Size = m_SelectImg.Size;
            }
        }

        public HorizontalAlignment TextAlign
        {
            get { return m_TextAlignment; }
            set { m_TextAlignment = value; }
        }

        // ADD START 2016 6/15 CL FUN-PP2 Change log of REQ 4526 for setting string.txt
        [Category("Behavior"), Description("Gets or sets Text"), Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                // The base text is stored first; substitution only happens when the current
                // process name matches, and the Process object is disposed afterwards.
                Process oProcess = Process.GetCurrentProcess();
                //ADD START Group dll change from USUAL to PRIORITY
                if (oProcess != null)
                {
                    if(oProcess.ProcessName.StartsWith(LanveNorUtility.ExeProcessname.sExeProcessName))
                    {
                        setStringTxt(value);
                    }
                }
                if (oProcess != null)
                {
                    oProcess.Dispose();
                }
                //ADD END Group dll change from USUAL to PRIORITY
            }
        }

        /// <summary>
        /// Assigning Text below runs the Text setter again, which calls this method with the
        /// looked-up string. A null lookup result clears the text to an empty string.
        /// </summary>
        private void setStringTxt(String member)
        {
            if (member != null && member.StartsWith("E_STR_"))
            {
                StringTxtData oStringTxtData = Utility.GetStringTxt4Control(member);

                if (oStringTxtData != null)
                {
                    if (oStringTxtData.Text != null)
                    {
                        Text = oStringTxtData.Text;
                    }
                    if (oStringTxtData.StringFont != null)
                    {
                        Font = oStringTxtData.StringFont;
                    }
                    if (oStringTxtData.StringColor != null)
                    {
                        ForeColor = oStringTxtData.StringColor;
                    }
                }
                else
                {
                    Text = "";
                }
               
            }
        }
        // ADD  END  2016 6/15 CL FUN-PP2 Change log of REQ 4526

        public bool bBackGroundImage
        {
            get { return m_bBackGroundImage; }
            set
            {
                m_bBackGroundImage = value;
                // Setting the flag to false leaves BackgroundImage as it was, but OnPaint checks
                // the flag and then skips drawing it.
                if (value)
                {
                    this.BackgroundImage = Resources.radio_btn;

                } 

            }
        }

        public CtmRadioButton()
        {
            InitializeComponent();
            // SupportsTransparentBackColor must be enabled before BackColor is set to Transparent;
            // WinForms rejects a transparent back color otherwise.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            BackColor = Color.Transparent;

            //ADD FUN-2
            this.Size = m_SelectImg.Size;
            this.Font = new Font("Verdana", 7f);
            this.ForeColor = Color.FromArgb(255, 255, 255);
            // OnPaint draws the background image itself at the origin, so layout is set to None.
            this.BackgroundImageLayout = ImageLayout.None;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // Swaps between active and inactive background images, but only in background-image
            // mode.
            if(bBackGroundImage)
            {
                if (Enabled)
			    {
                    this.BackgroundImage = Resources.radio_btn;
            
                }
                else
                {
                    this.BackgroundImage = Resources.radio_btn_nonActive;
                }
            }

            base.OnEnabledChanged(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Clicking an already-checked button still raises the event, with bChecked true. The
            // loop dereferences Parent, so the control must be placed in a container.
            Checked = true;

            for (int i = 0; i < this.Parent.Controls.Count; ++i)
            {
                // Siblings are matched by reference, so every other CtmRadioButton is unchecked.
                // A Parent is required.
                if ((this.Parent.Controls[i] is CtmRadioButton) && !object.ReferenceEquals(this.Parent.Controls[i], this))
                {
                    ((CtmRadioButton)this.Parent.Controls[i]).Checked = false;
                    this.Parent.Controls[i].Invalidate();
                }
            }
            
            // ADD START 2016 8/05 CL FUN-PP2 Change for set image and text 3-line.
            if (evtHandlerChangeValue != null)
            {
                // The event fires only when a handler is attached, and it fires before base click
                // handling.
                CtmRadioButtonEventArgs oCtmRadioButtonEventArgs = new CtmRadioButtonEventArgs();
                oCtmRadioButtonEventArgs.usItemNo = usItemNo;
                oCtmRadioButtonEventArgs.bChecked = Checked;
                evtHandlerChangeValue(this, oCtmRadioButtonEventArgs);
            }
            // ADD  END  2016 8/05 CL FUN-PP2 Change for set image and text 3-line.
            
            base.OnMouseClick(e);
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // ADD START 2017 2/17  CL FUN-PP2
            if (this.BackgroundImage != null && bBackGroundImage)
            {
                // The background is drawn at its natural size from the top-left corner.
                pe.Graphics.DrawImage(this.BackgroundImage, 0, 0, this.BackgroundImage.Size.Width, this.BackgroundImage.Size.Height);
            }

            if (m_SelectImg != null && Checked)
            {
                if (this.BackgroundImage != null && bBackGroundImage)
                {
                    // Over a background image, the selection image is offset 3 pixels right and
                    // down from the corner.
                    pe.Graphics.DrawImage(m_SelectImg, 3, 3, m_SelectImg.Size.Width, m_SelectImg.Size.Height);
                }
                else
                {
                    pe.Graphics.DrawImage(m_SelectImg, 0, 0, m_SelectImg.Size.Width, m_SelectImg.Size.Height);
                }
                    
            }

            if ("" != Text)
            {
                // Available text width is the control width minus the selection image width minus
                // 2. For example, a 100-pixel control with a 16-pixel image gives 82. Text is
                // measured and drawn from this.Text, not from the str argument.
                innerStringDraw(Text, pe.Graphics, new Size(this.Width - m_SelectImg.Size.Width - 2, this.Size.Height));
            }
            // ADD  END  2017 2/17  CL FUN-PP2
        }

        // ADD START 2017 2/17  CL FUN-PP2
        /// <summary>
        /// Set string and auto change line
        /// </summary>
        /// <param name="str">String of text</param>
        /// <param name="g">Graphic</param>
        /// <param name="dummyCtrlSize">Size of dummy control</param>
        private void innerStringDraw(String str, Graphics g, Size dummyCtrlSize)
        {
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            SizeF SSize;
            float fLength;

            // Measured with a layout width of 1000, so a width above 1000 is not expected here.
            SSize = g.MeasureString(this.Text, this.Font, 1000);

            if (this.AutoSize)
            {
                // With AutoSize, width = text width + 1 + image width + 7. For example, 50.4
                // becomes 51 + 16 + 7 = 74. Changing Size during painting can cause another paint.
                this.Size = new Size((int)(SSize.Width + 1) + m_SelectImg.Size.Width + m_iMargin, (int)(SSize.Height + 1));
            }

            fLength = 1.0f;
            // Wrapping is used only when the one-line width exceeds the available width; otherwise
            // the text is drawn once at y = 1.
            if (SSize.Width > dummyCtrlSize.Width)
            {
                String strBuffer = "";
                int StrCount = 0;
                SizeF Size;

                // Characters are added to a buffer one by one. When the buffer width plus the next
                // character's width (truncated to int) reaches the available width, the buffer is
                // drawn as a line and y moves down by its height. For example, with a width of 82,
                // a buffer of 78 and a next character of 5 gives 83, so the line is drawn.
                for (int i = 0; i < this.Text.Length; i++)
                {
                    strBuffer += this.Text[i].ToString();

                    Size = g.MeasureString(strBuffer, this.Font);

                    if (i + 1 < this.Text.Length)
                    {
                        if (Size.Width + (int)g.MeasureString(this.Text[i + 1].ToString(), this.Font).Width >= dummyCtrlSize.Width)
                        {
                            writeString(g, strBuffer, g.MeasureString(strBuffer, this.Font), dummyCtrlSize, fLength);
                            StrCount += strBuffer.Length;
                            strBuffer = "";
                            fLength += Size.Height;

                            // Stops producing lines once y passes the control height.
                            if (fLength > dummyCtrlSize.Height)
                            {
                                break;
                            }
                        }
                    }
                }
                // Draws the remaining partial line at the current y; this is skipped when every
                // character has already been drawn.
                if (StrCount != this.Text.Length)
                {

                    writeString(g, strBuffer, g.MeasureString(strBuffer, this.Font), dummyCtrlSize, fLength);
                }
            }
            else
            {
                writeString(g, this.Text, SSize, dummyCtrlSize, fLength);
            }
        }

        /// <summary>
        ///  Draw string summary.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="str"></param>
        /// <param name="strSize"></param>
        /// <param name="ctrlSize"></param>
        /// <param name="y"></param>
        private void writeString(Graphics g, String str, SizeF strSize, Size ctrlSize, float y)
        {
            float x = 0.0f;
            Color color = this.ForeColor;

            if (!this.Enabled)
            {
                // When disabled, each RGB channel is halved and alpha is kept, so white 255
                // becomes 127.
                color = Color.FromArgb(this.ForeColor.A, this.ForeColor.R / 2, this.ForeColor.G / 2, this.ForeColor.B / 2);
            }
            SolidBrush iBrush = new SolidBrush(color);

            // TextAlign
            switch (TextAlign)
            {
                case HorizontalAlignment.Left:
                    x = 0.0f;
                    break;
                case HorizontalAlignment.Center:
                    // Centered within the passed width. For example, a width of 82 and a string
                    // width of 40 gives x = 21.
                    x = (ctrlSize.Width / 2.0f) - (strSize.Width / 2.0f);
                    break;
                case HorizontalAlignment.Right:
                    x = ctrlSize.Width - strSize.Width;
                    break;
                default:
                    // Any alignment value other than the three handled ones draws nothing.
                    return;
            }

            if (m_Shadow)
            {
                // The shadow is drawn in black at x + image width + margin. The colored text goes
                // 1 pixel right and down, so with a 16-pixel image and x = 0 the shadow is at 23
                // and the text at 24.
                g.DrawString(str, this.Font, Brushes.Black, x + m_SelectImg.Size.Width + m_iMargin, y);
            }
            g.DrawString(str, this.Font, iBrush, x + 1f + m_SelectImg.Size.Width + m_iMargin, y + 1f);
        }
        // ADD  END  2017 2/17  CL FUN-PP2

        //Arrow key is high speed in compare with tab.
        //Because of avoid it, it adds.
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Every key returns true, so it counts as handled. Left and Right move the selection
            // by -1 or +1 through a CtmGroupBox parent and are swallowed under any other parent.
            // For other keys the base result is discarded.
            switch (keyData)
            {
                case Keys.Left:
                    if (this.Parent is CtmGroupBox)
                    {
                        ((CtmGroupBox)Parent).setCheckFromKey(-1);
                    }
                    break;
                case Keys.Right:
                    if (this.Parent is CtmGroupBox)
                    {
                        ((CtmGroupBox)Parent).setCheckFromKey(1);
                    }
                    break;
                default:
                    base.ProcessDialogKey(keyData);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Carries the clicked button's item number and its checked state to evtHandlerChangeValue
        /// subscribers.
        /// </summary>
        public class CtmRadioButtonEventArgs : EventArgs
        {
            public ushort usItemNo;
            public bool bChecked;
            public CtmRadioButtonEventArgs()
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on explicit disposal, and only when one exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Turns on double buffering and sets the control name, with layout suspended while it does
        /// so.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.DoubleBuffered = true;
            // 
            // CtmRadioButton
            // 
            this.Name = "CtmRadioButton";
            this.ResumeLayout(false);
        }
    }
}
