/*
 * Draws an image-backed button whose background swaps among prebuilt bitmaps as the mouse enters,
 * presses, releases and leaves. Each source image set through a property is copied into a matching
 * _Display bitmap by createButtonImage, which sizes it from BackgroundImageLayout and paints the
 * caption on top; reCreateImage rebuilds all six when the caption font is applied or AutoSize
 * changes. In tab mode a true bTabStatus holds the button on its on-stay image, and the mouse
 * handlers return early. Captions beginning with E_STR_ are resolved through
 * Utility.GetStringTxt4Control, and only when the running process name matches the configured
 * executable name.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
    public class CtmCommonButton : UserControl
    {
        /// <summary>
        /// In tab mode the button acts as one tab of a group, and m_bTabStatus marks it as the
        /// selected tab; both are read by every mouse handler.
        /// </summary>
        private bool m_bTabMode;
        private bool m_bTabStatus;
        private string m_sText = "";
        /// <summary>
        /// Source images default to palette tab resources, but the _Display fields below start
        /// null, so until a setter or reCreateImage fills them, handlers that check them leave
        /// BackgroundImage as it is.
        /// </summary>
        private Image m_imageClick = global::LanveNor.Properties.Resources.Palette_tab_click;
        private Image m_imageStay = global::LanveNor.Properties.Resources.Palette_tab_stay;
        private Image m_imageRollover = global::LanveNor.Properties.Resources.Palette_tab_rollover;
        private Image m_imageOnStay = global::LanveNor.Properties.Resources.Palette_tab_stay;
        private Image m_imageOnRollover = global::LanveNor.Properties.Resources.Palette_tab_rollover;
        private Image m_imageNoActive = global::LanveNor.Properties.Resources.Palette_tab_noactive;
        /// <summary>
        /// Display bitmaps hold the source resized and captioned; this control creates them and
        /// disposes each one before replacing it.
        /// </summary>
        private Image m_imageClick_Display;
        private Image m_imageStay_Display;
        private Image m_imageRollover_Display;
        private Image m_imageOnStay_Display;
        private Image m_imageOnRollover_Display;
        private Image m_imageNoActive_Display;
        /// <summary>
        /// Mid-grey caption color for the click, rollover, on-rollover and no-active bitmaps, while
        /// stay and on-stay use ForeColor.
        /// </summary>
        private Color m_ColorToneDown = Color.FromArgb(127, 127, 127);
        private System.ComponentModel.IContainer components;
        private enum BtmStatus : byte
        {
            Stay,
            Click,
            Rollover
        };
        /// <summary>
        /// Messages recognised by isUiPartsUnavailableWMMsg get result 0 and never reach the base
        /// handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // UIパーツ利用不可メッセージはスルーする
            if (LanveNor.Common.LanveNorUtility.isUiPartsUnavailableWMMsg(m.Msg)) { m.Result = (IntPtr)0; return; }

            base.WndProc(ref m);
        }
        public CtmCommonButton()
        {
            InitializeComponent();
        }
        [Category("Behavior"),
        Description("Gets or sets Text"),
        Browsable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text {
            get { return base.Text; }
            set
            {
                base.Text = value;

                // The caption lookup runs only when the process name starts with ExeProcessName;
                // in any other host base.Text is still stored but m_sText is left unchanged. The
                // Process object is disposed right after the check.
                Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                if (currentProcess != null && currentProcess.ProcessName.StartsWith(LanveNorUtility.ExeProcessname.sExeProcessName))
                {
                    setStringTxt(value);
                }
                if (currentProcess != null)
                {
                    currentProcess.Dispose();
                    currentProcess = null;
                }
            }
        }
        public bool bTabMode
        {
            get { return m_bTabMode; }
            set { m_bTabMode = value; }
        }
        public bool bTabStatus
        {
            get { return m_bTabStatus; }
            set
            {
                // Tab mode with status true shows the on-stay image; every other combination,
                // including tab mode off, shows the no-active image. Refresh then repaints at once
                // rather than waiting for the next paint.
                m_bTabStatus = value;
                if (m_bTabMode && m_bTabStatus)
                {
                    if (m_imageOnStay_Display != null)
                    {
                        this.BackgroundImage = m_imageOnStay_Display;
                    }
                }
                else
                {
                    if (m_imageNoActive_Display != null)
                    {
                        this.BackgroundImage = m_imageNoActive_Display;
                    }
                }
                this.Refresh();

            }
        }
        public Image imageClick
        {
            get
            {
                return m_imageClick;
            }
            set
            {
                // Each image setter stores the source, disposes the old display bitmap and builds
                // a new one from the current caption, size and layout; a null value leaves the
                // display bitmap null.
                m_imageClick = value;
                if (m_imageClick_Display != null)
                {
                    m_imageClick_Display.Dispose();
                    m_imageClick_Display = null;
                }
                m_imageClick_Display = createButtonImage(value, m_ColorToneDown);
            }
        }
        public Image imageStay
        {
            get
            {
                return m_imageStay;
            }
            set
            {
                m_imageStay = value;
                if (m_imageStay_Display != null)
                {
                    m_imageStay_Display.Dispose();
                    m_imageStay_Display = null;
                }
                m_imageStay_Display = createButtonImage(value, this.ForeColor);
            }
        }
        public Image imageRollover
        {
            get
            {
                return m_imageRollover;
            }
            set
            {
                m_imageRollover = value;
                if (m_imageRollover_Display != null)
                {
                    m_imageRollover_Display.Dispose();
                    m_imageRollover_Display = null;
                }
                m_imageRollover_Display = createButtonImage(value, m_ColorToneDown);
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Initial background: a selected tab starts on the stay image (not on-stay), an
            // unselected tab on no-active, and a plain button on stay.
            if (m_bTabMode)
            {
                if (m_bTabStatus)
                {
                    if (m_imageStay_Display != null)
                    {
                        this.BackgroundImage = m_imageStay_Display;
                    }
                }
                else
                {
                    if (m_imageNoActive_Display != null)
                    {
                        this.BackgroundImage = m_imageNoActive_Display;
                    }
                }
            }
            else if (m_imageStay_Display != null)
            {
                this.BackgroundImage = m_imageStay_Display;
            }
        }
        public Image imageOnStay
        {
            get
            {
                return m_imageOnStay;
            }
            set
            {
                m_imageOnStay = value;
                if (m_imageOnStay_Display != null)
                {
                    m_imageOnStay_Display.Dispose();
                    m_imageOnStay_Display = null;
                }
                m_imageOnStay_Display = createButtonImage(value, this.ForeColor);
            }
        }
        public Image imageOnRollover
        {
            get
            {
                return m_imageOnRollover;
            }
            set
            {
                m_imageOnRollover = value;
                if (m_imageOnRollover_Display != null)
                {
                    m_imageOnRollover_Display.Dispose();
                    m_imageOnRollover_Display = null;
                }
                m_imageOnRollover_Display = createButtonImage(value, m_ColorToneDown);
            }
        }
        public Image imageNoActive
        {
            get
            {
                return m_imageNoActive;
            }
            set
            {
                m_imageNoActive = value;
                if (m_imageNoActive_Display != null)
                {
                    m_imageNoActive_Display.Dispose();
                    m_imageNoActive_Display = null;
                }
                m_imageNoActive_Display = createButtonImage(value, m_ColorToneDown);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the left button is handled; other buttons skip base.OnMouseDown, so no
            // MouseDown event is raised for them.
            if (e.Button == MouseButtons.Left)
            {
                // A selected tab ignores presses and raises no MouseDown event.
                if ((m_bTabMode && m_bTabStatus))
                {
                    return;
                }

                if (m_imageClick_Display != null)
                {
                    this.BackgroundImage = m_imageClick_Display;
                    this.Invalidate();
                }
                base.OnMouseDown(e);
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // A selected tab returns before base, so no MouseUp event is raised; otherwise the
            // event fires first and the stay image is restored afterwards, for an unselected tab
            // as well until the mouse leaves.
            if (m_bTabMode && m_bTabStatus)
            {
                return;
            }
            else
            {
                base.OnMouseUp(e);
            }

            if (m_imageStay_Display != null)
            {
                this.BackgroundImage = m_imageStay_Display;
                this.Invalidate();
            }
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            // A selected tab keeps its image and raises no MouseEnter event.
            if ((m_bTabMode && m_bTabStatus))
            {
                return;
            }

            base.OnMouseEnter(e);
            if (m_imageRollover_Display != null)
            {
                this.BackgroundImage = m_imageRollover_Display;
                this.Invalidate();
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            if ((m_bTabMode && m_bTabStatus))
            {
                return;
            }

            // On leave an unselected tab returns to no-active and a plain button returns to stay;
            // base runs after the swap.
            if (m_bTabMode && !m_bTabStatus)
            {
                if (m_imageNoActive_Display != null)
                {
                    this.BackgroundImage = m_imageNoActive_Display;
                    this.Invalidate();
                }
            }
            else
            {
                if (m_imageStay_Display != null)
                {
                    this.BackgroundImage = m_imageStay_Display;
                    this.Invalidate();
                }
            }
            base.OnMouseLeave(e);
        }

        private void setStringTxt(string member)
        {
            // Only E_STR_-prefixed keys are looked up; any other value leaves m_sText unchanged. A
            // null lookup result clears m_sText, while a result with null Text leaves it as it
            // was.
            if (member.StartsWith("E_STR_"))
            {
                LanveNor.Manager.PreferenceManager.StringTxtData prefData = Utility.GetStringTxt4Control(member);
                if (prefData != null)
                {
                    if (prefData.Text != null)
                    {
                        m_sText = prefData.Text;
                        // Font, color and image rebuild happen only when StringFont is set;
                        // without it the new caption reaches the display bitmaps only at the next
                        // image setter call or AutoSize change.
                        if (prefData.StringFont != null)
                        {
                            this.Font = prefData.StringFont;
                            Color c = prefData.StringColor;
                            this.ForeColor = prefData.StringColor;
                            reCreateImage();
                        }
                    }
                }
                else {
                    m_sText = "";
                }
            }
        }
        private Image createButtonImage(Image inputImage, Color fColor)
        {
            if (inputImage == null)
            {
                return null;
            }

            int width = 0;
            int height = 0;
            // For example, a 100x30 source on an 80x24 control gives a 100x30 bitmap with None,
            // Tile or Center, and an 80x24 bitmap with the source squeezed to fit with Stretch,
            // Zoom or any other layout.
            switch (this.BackgroundImageLayout)
            {
                case ImageLayout.None:
                case ImageLayout.Tile:
                case ImageLayout.Center:
                    width = inputImage.Width;
                    height = inputImage.Height;
                    break;
                case ImageLayout.Stretch:
                case ImageLayout.Zoom:
                default:
                    width = this.Width;
                    height = this.Height;
                    break;
            }
            Bitmap createdImage = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(createdImage);
            g.DrawImage(inputImage, 0, 0, width, height);
            // An empty or null caption yields the plain resized image.
            if (m_sText != null && m_sText != "")
            {
                drawText(g, m_sText, fColor);
            }
            g.Dispose();
            return createdImage;
        }
        // 指定されたフォント、色でテキストを描画
        private void drawText(Graphics g,string txt, Color fColor)
        {
            System.Drawing.SolidBrush drawStringBrush = new System.Drawing.SolidBrush(fColor);

            // The caption is measured with a 1000-pixel wrap width and centred on the control
            // size, not the bitmap size: on an 80x24 control with 40x12 text the box starts at
            // (20, 5.5). A black copy is drawn there first, then the colored copy at (21, 6.5), so
            // the black one shows as a one-pixel shadow.
            System.Drawing.SizeF sizef = g.MeasureString(txt, this.Font, 1000);
            System.Drawing.RectangleF rectshade = new System.Drawing.RectangleF((this.Size.Width / 2) - (sizef.Width / 2)
                , (this.Size.Height / 2) - (sizef.Height / 2) - 0.5f, sizef.Width, sizef.Height);
            g.DrawString(txt, Font, System.Drawing.Brushes.Black, rectshade);
            rectshade.X = rectshade.X + 1;
            rectshade.Y = rectshade.Y + 1;
            g.DrawString(txt, Font, drawStringBrush, rectshade);
            drawStringBrush.Dispose();
        }
        protected override void OnAutoSizeChanged(EventArgs e)
        {
            base.OnAutoSizeChanged(e);
            // Size can change with AutoSize, so every display bitmap is rebuilt to match.
            reCreateImage();
        }
        private void reCreateImage()
        {
            // Each pair disposes the old bitmap, then rebuilds it only if a source exists, using
            // the same caption colors as the setters.
            if (m_imageClick_Display != null)
            {
                m_imageClick_Display.Dispose();
                m_imageClick_Display = null;
            }
            if (m_imageClick != null)
            {
                m_imageClick_Display = createButtonImage(m_imageClick, m_ColorToneDown);
            }
            if (m_imageStay_Display != null)
            {
                m_imageStay_Display.Dispose();
                m_imageStay_Display = null;
            }
            if (m_imageStay != null)
            {
                m_imageStay_Display = createButtonImage(m_imageStay, this.ForeColor);
            }
            if (m_imageOnStay_Display != null)
            {
                m_imageOnStay_Display.Dispose();
                m_imageOnStay_Display = null;
            }
            if (m_imageOnStay != null)
            {
                m_imageOnStay_Display = createButtonImage(m_imageOnStay, this.ForeColor);
            }
            if (m_imageRollover_Display != null)
            {
                m_imageRollover_Display.Dispose();
                m_imageRollover_Display = null;
            }
            if (m_imageRollover != null)
            {
                m_imageRollover_Display = createButtonImage(m_imageRollover, m_ColorToneDown);
            }
            if (m_imageOnRollover_Display != null)
            {
                m_imageOnRollover_Display.Dispose();
                m_imageOnRollover_Display = null;
            }
            if (m_imageOnRollover != null)
            {
                m_imageOnRollover_Display = createButtonImage(m_imageOnRollover, m_ColorToneDown);
            }
            if (m_imageNoActive_Display != null)
            {
                m_imageNoActive_Display.Dispose();
                m_imageNoActive_Display = null;
            }
            if (m_imageNoActive != null)
            {
                m_imageNoActive_Display = createButtonImage(m_imageNoActive, m_ColorToneDown);
            }
        }
        public void clickEventFake()
        {
            // Simulates a left press: shows the click image and raises MouseDown with a left click
            // at (10, 10), but raises no MouseUp, so this call never restores the stay image.
            if (m_bTabMode && m_bTabStatus)
            {
                return;
            }
            if (m_imageClick_Display != null)
            {
                this.BackgroundImage = m_imageClick_Display;
                this.Invalidate();
            }
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0);
            base.OnMouseDown(e);

        }

        protected override void Dispose(bool disposing)
        {
            // Source images and display bitmaps are released whether or not disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (m_imageClick != null)
            {
                m_imageClick.Dispose();
            }
            if (m_imageStay != null)
            {
                m_imageStay.Dispose();
            }
            if (m_imageRollover != null)
            {
                m_imageRollover.Dispose();
            }
            if (m_imageOnStay != null)
            {
                m_imageOnStay.Dispose();
            }
            if (m_imageOnRollover != null)
            {
                m_imageOnRollover.Dispose();
            }
            if (m_imageNoActive != null)
            {
                m_imageNoActive.Dispose();
            }
            if (m_imageClick_Display != null)
            {
                m_imageClick_Display.Dispose();
            }
            if (m_imageStay_Display != null)
            {
                m_imageStay_Display.Dispose();
            }
            if (m_imageRollover_Display != null)
            {
                m_imageRollover_Display.Dispose();
            }

            if (m_imageOnStay_Display != null)
            {
                m_imageOnStay_Display.Dispose();
            }

            if (m_imageOnRollover_Display != null)
            {
                m_imageOnRollover_Display.Dispose();
            }

            if (m_imageNoActive != null)
            {
                m_imageNoActive.Dispose();
            }

            if (m_imageNoActive_Display != null)
            {
                m_imageNoActive_Display.Dispose();
            }

            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CtmCommonButton
            // 
            this.DoubleBuffered = true;
            this.Name = "CtmCommonButton";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
