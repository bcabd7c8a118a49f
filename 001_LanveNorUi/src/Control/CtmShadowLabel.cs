#nullable disable
using LanveNor.Common;
using LanveNor.Ui.Utilities;
using LanveNor.Manager.PreferenceManager;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;


namespace LanveNor.Ui.Control
{

    /// <summary>
    /// Text is drawn with TextFont and TextColor rather than the inherited Font and ForeColor,
    /// wrapped to the control's own size.
    /// </summary>
    public class CtmShadowLabel : UserControl
    {
        private HorizontalAlignment m_TextAlignment;
        private bool m_Shadow = true;
        private Font m_Font = new Font("Verdana", 7f);
        private Color m_TextColor = Color.FromArgb(255, 255, 255);
        private IContainer components = null;

        /// <summary>
        /// Set or get text string.
        /// </summary>
        [Category("Behavior"), Description("Gets or sets Text"), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                // Keys are looked up only inside the process whose name starts with the exe name;
                // elsewhere the raw text is kept.
                Process oProcess = Process.GetCurrentProcess();
                //ADD START Group dll change from USUAL to PRIORITY
                if (oProcess != null)
                {
                    if (oProcess.ProcessName.StartsWith(LanveNorUtility.ExeProcessname.sExeProcessName))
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

        // ADD START 2016 4/1 CL FUN-PP2 Change for shadow for text expression ON/OFF.
        /// <summary>
        /// Set or get shadow valid.
        /// </summary>
        [Category("Behavior"), Description("Gets or sets Text"), Browsable(true)]
        public bool Shadow
        {
            get { return m_Shadow; }
            set { m_Shadow = value; }
        }
        // ADD  END  2016 4/1 CL FUN-PP2 Change for shadow for text expression ON/OFF.

        /// <summary>
        /// Set or get text font.
        /// </summary>
        public Font TextFont
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        /// <summary>
        /// Set or get text color.
        /// </summary>
        public Color TextColor
        {
            get { return m_TextColor; }
            set { m_TextColor = value; }
        }

        /// <summary>
        /// Set text alignment.
        /// </summary>
        public HorizontalAlignment TextAlign
        {
            get { return m_TextAlignment; }
            set { m_TextAlignment = value; }
        }

        // ADD START 2016 4/1 CL FUN-PP2 add setting for Y from property.
        public float fAlignment { get; set; }
        // ADD  END  2016 4/1 CL FUN-PP2 add setting for Y from property.
        #region Override Method

        /// <summary>
        /// Redo processing when WndProc process.
        /// </summary>
        /// <param name="message"></param>
        protected override void WndProc(ref Message message)
        {
            // ADD START 2016 8/19 CL FUN-PP2 Change log for display PCC Load Error.
            if (LanveNorUtility.isUiPartsUnavailableWMMsg(message.Msg))
            {
                message.Result = (IntPtr)0;
                return;
            }
            // ADD  END  2016 8/19 CL FUN-PP2 Change log for display PCC Load Error.

            base.WndProc(ref message);
        }
        #endregion
        // ADD START 2016 6/15 CL FUN-PP2 Change log of REQ 4526 for setting string.txt
        #region Public Method

        /// <summary>
        /// Set string infomation for control.
        /// </summary>
        /// <param name="member">Header string member</param>
        private void setStringTxt(String member)
        {
            // Any exception during lookup is swallowed. base.Text was already set, so the key
            // itself stays as the text.
            try
            {
                if (member != null)
                {
                    if (member.StartsWith("E_STR_"))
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
                            // An unknown key clears the text.
                            Text = "";
                        }
                    }
                }
            }
            catch (Exception) { }

        }
        #endregion
        // ADD  END  2016 6/15 CL FUN-PP2 Change log of REQ 4526
        // KEEP START 2017 2/17  CL FUN-PP2 Change log for line feed not include opposite direction.
        #region Constructor

        public CtmShadowLabel()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint, true);
            // This must precede BackColor = Transparent, or WinForms rejects the transparent
            // colour.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            BackColor = Color.Transparent;
            // fAlignment is added to the y of every drawn line; a negative value moves the text
            // up.
            this.fAlignment = 0;
        }
        #endregion

        #region Override Method

        /// <summary>
        /// Overwrite Paint procedure.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            SizeF SSize = e.Graphics.MeasureString(this.Text, m_Font, 1000);

            if (this.AutoSize)
            {
                // AutoSize rounds the measured size up by 1, e.g. 63.2 x 11.5 becomes 64 x 12, so
                // the wrap branch is then not taken.
                this.Size = new Size((int)(SSize.Width + 1), (int)(SSize.Height + 1));
            }

            float fLength = 1.0f;
            // Wrapping happens only when the single-line width exceeds the control's width.
            if (SSize.Width > this.Size.Width)
            {
                String strBuffer = "";
                int StrCount = 0;
                SizeF Size;
                for (int i = 0; i < Text.Length; i++)
                {
                    strBuffer += Text[i].ToString();
                    Size = e.Graphics.MeasureString(strBuffer, m_Font);
                    if (i + 1 < Text.Length)
                    {
                        // Same per-character rule as the radio button: flush once the buffer plus
                        // the next character's truncated width reaches the width.
                        if (Size.Width + (int)e.Graphics.MeasureString(Text[i + 1].ToString(), m_Font).Width >= this.Size.Width)
                        {
                            writeString(e.Graphics, strBuffer, e.Graphics.MeasureString(strBuffer, m_Font), this.Size, fLength);
                            StrCount += strBuffer.Length;
                            strBuffer = "";
                            fLength += Size.Height;

                            // Lines whose y passes the control height are dropped.
                            if (fLength > this.Size.Height)
                            {
                                break;
                            }
                        }
                    }
                }
                if (StrCount != Text.Length)
                {
                    writeString(e.Graphics, strBuffer, e.Graphics.MeasureString(strBuffer, m_Font), this.Size, fLength);
                }
                else
                {
                    // When every character is already drawn, base.OnPaint is skipped.
                    return;
                }
            }
            else
            {
                writeString(e.Graphics, this.Text, SSize, this.Size, fLength);
            }

            // Paint subscribers run after the text, so they draw on top of it.
            base.OnPaint(e);
        }

        private void writeString(Graphics g, String str, SizeF strSize, Size ctrlSize, float y)
        {
            float x = 0.0f;
            Color color = m_TextColor;

            // ADD START 2016 4/1 CL FUN-PP2 add setting for Y from property.
            y += this.fAlignment;
            // ADD  END  2016 4/1 CL FUN-PP2 add setting for Y from property.

            if (!this.Enabled)
            {
                // Disabled text halves each channel of TextColor and keeps alpha, e.g. 200 becomes
                // 100.
                color = Color.FromArgb(m_TextColor.A, m_TextColor.R / 2, m_TextColor.G / 2, m_TextColor.B / 2);
            }
            SolidBrush iBrush = new SolidBrush(color);

            // TextAlign
            switch (TextAlign)
            {
                case HorizontalAlignment.Left:
                    x = 0.0f;
                    break;
                case HorizontalAlignment.Center:
                    // Centred example: a width of 100 and text of 60 give x = 20.
                    x = (ctrlSize.Width / 2.0f) - (strSize.Width / 2.0f);
                    break;
                case HorizontalAlignment.Right:
                    x = ctrlSize.Width - strSize.Width;
                    break;
                default:
                    // Only the three defined alignments draw anything.
                    return;
            }

            if (m_Shadow)
            {
                // The shadow is drawn at (x, y) and the text 1 pixel right and down from it.
                g.DrawString(str, m_Font, Brushes.Black, x, y);
            }
            g.DrawString(str, m_Font, iBrush, x + 1f, y + 1f);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        // KEEP  END  2017 2/17  CL FUN-PP2 Change log for line feed not include opposite direction.

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        }
    }
}
