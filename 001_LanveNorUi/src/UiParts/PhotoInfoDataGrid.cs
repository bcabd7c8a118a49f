/*
 * A photo-information panel. Two grids are stacked in panel1, gridFotoInfo docked at the top and
 * gridSettingInfo filling the rest, and panel1 is the scrolled content of ctmPaletteBaseScroll1.
 * The panel and grids are kept as wide as the control minus the vertical scrollbar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.UiParts
{
    /// <summary>
    /// Photo information grid
    /// </summary>
    public class PhotoInfoDataGrid : UserControl
    {

        #region //-- == Methods Imprementation ==

        /// <summary>
        /// Constructor
        /// </summary>
        public PhotoInfoDataGrid()
        {
            InitializeComponent();

            ctmPaletteBaseScroll1.InnerControls = panel1;
            ctmPaletteBaseScroll1.iSmallChangeSize = 15;
            // The width cap is the control width minus the scrollbar width, and the height is
            // capped at 1346.
            panel1.MaximumSize = new Size(this.Width - ctmPaletteBaseScroll1.VScroll.Width, 1346);

        }

        /// <summary>
        /// Events generated when a form or control is loaded
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Sets the same panel as the scrolled content again when the control loads.
            this.ctmPaletteBaseScroll1.InnerControls = this.panel1;

            base.OnLoad(e);
        }

        /// <summary>
        /// Resizes the panel when the scroll area size changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctmPaletteBaseScroll1_SizeChanged(object sender, EventArgs e)
        {
            // Narrows the panel to leave room for the vertical scrollbar and matches both grids to
            // it. checkViewScroll runs only after all widths are set, so it measures the new
            // layout.
            panel1.Width             = this.Width - ctmPaletteBaseScroll1.VScroll.Width;
            gridSettingInfo.Width    = panel1.Width;
            gridFotoInfo.Width       = panel1.Width;
            ctmPaletteBaseScroll1.checkViewScroll();
        }

        #endregion === Methods Implimentation ==

        #region Window Forms Design

        private System.ComponentModel.IContainer components = null;
        public CtmPaletteBaseScroll ctmPaletteBaseScroll1;
        public System.Windows.Forms.Panel panel1;
        public CtmGridView gridSettingInfo;
        public CtmGridView gridFotoInfo;
        private System.Windows.Forms.Splitter splitter1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for the design part. 
        /// Do not use code edit to change the content of the method.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1                 = new System.Windows.Forms.Panel();
            this.splitter1              = new System.Windows.Forms.Splitter();
            this.gridSettingInfo        = new CtmGridView();
            this.gridFotoInfo           = new CtmGridView();
            this.ctmPaletteBaseScroll1  = new CtmPaletteBaseScroll();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // panel1
            //
            this.panel1.BackColor   = System.Drawing.Color.FromArgb(44, 44, 44);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.gridSettingInfo);
            this.panel1.Controls.Add(this.gridFotoInfo);
            this.panel1.Location    = new System.Drawing.Point(0, 0);
            this.panel1.Margin      = new System.Windows.Forms.Padding(0);
            this.panel1.Name        = "panel1";
            this.panel1.Size        = new System.Drawing.Size(750, 871);
            this.panel1.TabIndex    = 2;
            //
            // splitter1
            //
            this.splitter1.BackColor    = System.Drawing.Color.FromArgb(44, 44, 44);
            this.splitter1.Cursor       = System.Windows.Forms.Cursors.Default;
            this.splitter1.Dock         = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location     = new System.Drawing.Point(0, 367);
            this.splitter1.Name         = "splitter1";
            this.splitter1.Size         = new System.Drawing.Size(750, 1);
            this.splitter1.TabIndex     = 2;
            this.splitter1.TabStop      = false;
            this.splitter1.Visible      = false;
            //
            // gridSettingInfo
            //
            this.gridSettingInfo.Dock       = System.Windows.Forms.DockStyle.Fill;
            this.gridSettingInfo.Location   = new System.Drawing.Point(0, 367);
            this.gridSettingInfo.Name       = "gridSettingInfo";
            this.gridSettingInfo.Size       = new System.Drawing.Size(750, 504);
            this.gridSettingInfo.TabIndex   = 1;
            //
            // gridFotoInfo
            //
            this.gridFotoInfo.Dock          = System.Windows.Forms.DockStyle.Top;
            this.gridFotoInfo.Location      = new System.Drawing.Point(0, 0);
            this.gridFotoInfo.Name          = "gridFotoInfo";
            this.gridFotoInfo.Size          = new System.Drawing.Size(750, 367);
            this.gridFotoInfo.TabIndex      = 0;
            //
            // ctmPaletteBaseScroll1
            //
            this.ctmPaletteBaseScroll1.BackColor        = System.Drawing.Color.FromArgb(44, 44, 44);
            this.ctmPaletteBaseScroll1.Dock             = System.Windows.Forms.DockStyle.Fill;
            this.ctmPaletteBaseScroll1.ImageRectangle   = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ctmPaletteBaseScroll1.Location         = new System.Drawing.Point(0, 0);
            this.ctmPaletteBaseScroll1.MinimumSize      = new System.Drawing.Size(253, 40);
            this.ctmPaletteBaseScroll1.Name             = "ctmPaletteBaseScroll1";
            this.ctmPaletteBaseScroll1.Size             = new System.Drawing.Size(733, 601);
            this.ctmPaletteBaseScroll1.TabIndex         = 1;
            this.ctmPaletteBaseScroll1.ViewRectangle    = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ctmPaletteBaseScroll1.SizeChanged     += new System.EventHandler(this.ctmPaletteBaseScroll1_SizeChanged);
            //
            // PhotoInfoDataGrid
            //
            this.AutoScaleMode  = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ctmPaletteBaseScroll1);
            this.DoubleBuffered = true;
            this.MaximumSize    = new System.Drawing.Size(733, 868);
            this.MinimumSize    = new System.Drawing.Size(454, 0);
            this.Name           = "PhotoInfoDataGrid";
            this.Size           = new System.Drawing.Size(733, 601);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
  }
}
