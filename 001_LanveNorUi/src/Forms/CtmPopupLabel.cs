/*
 * A small borderless popup lets the user pick one of six color labels for a list-view item. Every
 * button's Click goes into one shared handler. That handler turns the button's Name into a color
 * number from 0 to 5 and writes it to the item given at construction. It then calls the matching
 * public handler field and closes the popup. Mouse enter and leave handlers nudge each button one
 * pixel and back as a hover effect. Before any button is clicked, callers need to build the popup
 * with the item constructor and assign the handler fields.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Common = LanveNor.Common;
using PhotoPro = LanveNor;
using Ctrl = LanveNor.Ui.Control;
using View = LanveNor.Ui.View;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// XO磁 遙 碞 VC搨 撱擊
    /// </summary>
    public class CtmPopupLabel : Form
    {

        #region FIELDS////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// ListViewItem
        /// </summary>
        private View.CtmListViewItem mCtmListViewItem;
        #endregion

        #region Events
        /// <summary>
        /// No-Label click handler
        /// </summary>
        public EventHandler handleNone;

        /// <summary>
        /// Red-Label click handler
        /// </summary>
        public EventHandler handleRed;

        /// <summary>
        /// Yellow-Label click handler
        /// </summary>
        public EventHandler handleYellow;

        /// <summary>
        /// Green-Label click handler
        /// </summary>
        public EventHandler handleGreen;

        /// <summary>
        /// Blue-Label click handler
        /// </summary>
        public EventHandler handleBlue;

        /// <summary>
        /// Purple-Label click handler
        /// </summary>
        public EventHandler handlePurple;
        #endregion

        #region Controls
        /// <summary>
        /// Container that Dispose releases along with the form when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Fills the form through docking and hosts all six label buttons.
        /// </summary>
        private System.Windows.Forms.Panel pnlMain;
        /// <summary>
        /// The shared click handler tells these buttons apart only by the Name strings set in
        /// InitializeComponent, so a renamed Name no longer matches its case.
        /// </summary>
        public Control.CtmButtonRepair ctmBtnLabelNone;
        public Control.CtmButtonRepair ctmBtnLabelRed;
        public Control.CtmButtonRepair ctmBtnLabelYellow;
        public Control.CtmButtonRepair ctmBtnLabelGreen;
        public Control.CtmButtonRepair ctmBtnLabelBlue;
        public Control.CtmButtonRepair ctmBtnLabelPurple;
        #endregion

        #region Constractor
        /// <summary>
        /// Γ天函
        /// </summary>
        public CtmPopupLabel()
        {
            // Must run first, because the buttons stay null until InitializeComponent creates them
            // and the Click subscriptions below would fail.
            InitializeComponent();

            // Pins the minimum size to the 110 by 22 size that InitializeComponent gives the
            // borderless form.
            MinimumSize = this.Size;

            // All six buttons share one Click handler, which uses the sender's Name to pick the
            // color number and the handler field.
            ctmBtnLabelNone.Click += new EventHandler(this.ctmColorLabel_Click);
            ctmBtnLabelRed.Click += new EventHandler(this.ctmColorLabel_Click);
            ctmBtnLabelYellow.Click += new EventHandler(this.ctmColorLabel_Click);
            ctmBtnLabelGreen.Click += new EventHandler(this.ctmColorLabel_Click);
            ctmBtnLabelBlue.Click += new EventHandler(this.ctmColorLabel_Click);
            ctmBtnLabelPurple.Click += new EventHandler(this.ctmColorLabel_Click);            
        }

        /// <summary>
        /// Γ天函
        /// </summary>
        public CtmPopupLabel(View.CtmListViewItem item)
            : this()
        {
            // This is the item whose LabeleColorNo the click handler writes; the parameterless
            // constructor leaves it unset.
            this.mCtmListViewItem = item;
        }
        #endregion

        #region METHODS///////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// 逆高VC
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctmColorLabel_Click(object sender, EventArgs e)
        {
            // The cast holds because this handler is attached only to the six CtmButtonRepair
            // buttons.
            PhotoPro.Ui.Control.CtmButtonRepair btn = (PhotoPro.Ui.Control.CtmButtonRepair)sender;
            EventHandler handler = null;
            int labelColorNo = 0;

            // Example: the yellow button's Name is "ctmBtnLabelYellow", so handler becomes
            // handleYellow and labelColorNo becomes 2.
            switch (btn.Name)
            { 
                case "ctmBtnLabelNone":
                    handler = this.handleNone;
                    // Color numbers run from 0 for none to 5 for purple, in the same left-to-right
                    // order the buttons sit on the panel.
                    labelColorNo = 0;
                    break; 

                case "ctmBtnLabelRed":
                    handler = this.handleRed; 
                    labelColorNo = 1; 
                    break;
                
                case "ctmBtnLabelYellow":
                    handler = this.handleYellow;
                    labelColorNo = 2;
                    break; 
        
                case "ctmBtnLabelGreen":
                    handler = this.handleGreen;
                    labelColorNo = 3;
                    break; 
        
                case "ctmBtnLabelBlue": 
                    handler = this.handleBlue; 
                    labelColorNo = 4;
                    break;

                case "ctmBtnLabelPurple": 
                    handler = this.handlePurple; 
                    labelColorNo = 5;
                    break;
            }
            // The item is updated before the caller's handler runs, so that handler already sees
            // the new color number.
            this.mCtmListViewItem.LabeleColorNo = labelColorNo;

            // The caller's handler receives the clicked button as sender and the original click
            // arguments.
            handler(sender, e);
            
            // The popup closes only after the handler returns, so the handler runs while the form
            // is still open.
            this.Close();
        }



        #region Components
        /// <summary>
        /// 2珸
        /// </summary>
        /// <param name="disposing">真硄翴start.System.Windows.Forms.AxHost.State end.0螟莉磅c/param>
        protected override void Dispose(bool disposing)
        {
            // When disposing is true, the call came through Dispose() and the managed components
            // are released here; otherwise only the base cleanup below runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call runs in both cases so the form's window and child controls are
            // released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// ど砰0+瘇off4+瘇on2+噿rollover780+噿off980+瘇rollover1098n
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtmPopupLabel));
            this.pnlMain = new System.Windows.Forms.Panel();
            this.SuspendLayout();

            /*********************************************************************/
            //Label(None)
            this.ctmBtnLabelNone = new Control.CtmButtonRepair();
            this.ctmBtnLabelNone.AutoSize = true;
            this.ctmBtnLabelNone.BackgroundImage = global::LanveNor.Properties.Resources.rabel_off;
            this.ctmBtnLabelNone.BackgroundImageLayout = ImageLayout.None;
            this.ctmBtnLabelNone.bFocusedMouseOperation = false;
            this.ctmBtnLabelNone.bSwitch = true;
            this.ctmBtnLabelNone.bSwitchStatus = false;
            this.ctmBtnLabelNone.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBtnLabelNone.ImageClick = LanveNor.Properties.Resources.rabel_off;
            this.ctmBtnLabelNone.ImageNonActive = LanveNor.Properties.Resources.rabel_off;
            this.ctmBtnLabelNone.ImageRollover = LanveNor.Properties.Resources.rabel_off_rollover;
            this.ctmBtnLabelNone.ImageRolloverOn = LanveNor.Properties.Resources.rabel_off_rollover;
            this.ctmBtnLabelNone.ImageStay = LanveNor.Properties.Resources.rabel_off;
            this.ctmBtnLabelNone.ImageStayOn = LanveNor.Properties.Resources.rabel_off;
            this.ctmBtnLabelNone.IsIsSpecialUiEnable = false;
            this.ctmBtnLabelNone.IsIsSpecialUiEnableEx = false;
            this.ctmBtnLabelNone.MouseEnter += new System.EventHandler(this.LabelNone_mouseMove);
            this.ctmBtnLabelNone.MouseLeave += new System.EventHandler(this.LabelNone_mouseLeave);
            this.ctmBtnLabelNone.Location = new System.Drawing.Point(10, 5);
            this.ctmBtnLabelNone.Name = "ctmBtnLabelNone";
            this.ctmBtnLabelNone.Size = new System.Drawing.Size(10, 10);
            this.ctmBtnLabelNone.TabIndex = 0;
            this.ctmBtnLabelNone.TabStop = false;
            this.ctmBtnLabelNone.ToolTipText = null;
            /*********************************************************************/
            //Label(Red)
            this.ctmBtnLabelRed = new Control.CtmButtonRepair();
            this.ctmBtnLabelRed.AutoSize = true;
            this.ctmBtnLabelRed.BackgroundImage = LanveNor.Properties.Resources.rabel_red;
            this.ctmBtnLabelRed.BackgroundImageLayout = ImageLayout.None;
            this.ctmBtnLabelRed.bFocusedMouseOperation = false;
            this.ctmBtnLabelRed.bSwitch = true;
            this.ctmBtnLabelRed.bSwitchStatus = false;
            this.ctmBtnLabelRed.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBtnLabelRed.ImageClick = LanveNor.Properties.Resources.rabel_red;
            this.ctmBtnLabelRed.ImageNonActive = LanveNor.Properties.Resources.rabel_red;
            this.ctmBtnLabelRed.ImageRollover = LanveNor.Properties.Resources.rabel_red_rollover;
            this.ctmBtnLabelRed.ImageRolloverOn = LanveNor.Properties.Resources.rabel_red_rollover;
            this.ctmBtnLabelRed.ImageStay = LanveNor.Properties.Resources.rabel_red;
            this.ctmBtnLabelRed.ImageStayOn = LanveNor.Properties.Resources.rabel_red;
            this.ctmBtnLabelRed.IsIsSpecialUiEnable = false;
            this.ctmBtnLabelRed.IsIsSpecialUiEnableEx = false;
            this.ctmBtnLabelRed.MouseEnter += new System.EventHandler(this.LabelRed_mouseMove);
            this.ctmBtnLabelRed.MouseLeave += new System.EventHandler(this.LabelRed_mouseLeave);
            this.ctmBtnLabelRed.Location = new System.Drawing.Point(29, 5);
            this.ctmBtnLabelRed.Name = "ctmBtnLabelRed";
            this.ctmBtnLabelRed.Size = new System.Drawing.Size(10, 10);
            this.ctmBtnLabelRed.TabIndex = 0;
            this.ctmBtnLabelRed.TabStop = false;
            this.ctmBtnLabelRed.ToolTipText = null;
            /*********************************************************************/
            //Label(Yellow)
            this.ctmBtnLabelYellow = new Control.CtmButtonRepair();
            this.ctmBtnLabelYellow.AutoSize = true;
            this.ctmBtnLabelYellow.BackgroundImage = LanveNor.Properties.Resources.rabel_yellow;
            this.ctmBtnLabelYellow.BackgroundImageLayout = ImageLayout.None;
            this.ctmBtnLabelYellow.bFocusedMouseOperation = false;
            this.ctmBtnLabelYellow.bSwitch = true;
            this.ctmBtnLabelYellow.bSwitchStatus = false;
            this.ctmBtnLabelYellow.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBtnLabelYellow.ImageClick = LanveNor.Properties.Resources.rabel_yellow;
            this.ctmBtnLabelYellow.ImageNonActive = LanveNor.Properties.Resources.rabel_yellow;
            this.ctmBtnLabelYellow.ImageRollover = LanveNor.Properties.Resources.rabel_yellow_rollover;
            this.ctmBtnLabelYellow.ImageRolloverOn = LanveNor.Properties.Resources.rabel_yellow_rollover;
            this.ctmBtnLabelYellow.ImageStay = LanveNor.Properties.Resources.rabel_yellow;
            this.ctmBtnLabelYellow.ImageStayOn = LanveNor.Properties.Resources.rabel_yellow;
            this.ctmBtnLabelYellow.IsIsSpecialUiEnable = false;
            this.ctmBtnLabelYellow.IsIsSpecialUiEnableEx = false;
            this.ctmBtnLabelYellow.MouseEnter += new System.EventHandler(this.LabelYellow_mouseMove);
            this.ctmBtnLabelYellow.MouseLeave += new System.EventHandler(this.LabelYellow_mouseLeave);
            this.ctmBtnLabelYellow.Location = new System.Drawing.Point(44, 5);
            this.ctmBtnLabelYellow.Name = "ctmBtnLabelYellow";
            this.ctmBtnLabelYellow.Size = new System.Drawing.Size(10, 10);
            this.ctmBtnLabelYellow.TabIndex = 0;
            this.ctmBtnLabelYellow.TabStop = false;
            this.ctmBtnLabelYellow.ToolTipText = null;
            /*********************************************************************/
            //Label(Green)
            this.ctmBtnLabelGreen = new Control.CtmButtonRepair();
            this.ctmBtnLabelGreen.AutoSize = true;
            this.ctmBtnLabelGreen.BackgroundImage = LanveNor.Properties.Resources.rabel_green;
            this.ctmBtnLabelGreen.BackgroundImageLayout = ImageLayout.None;
            this.ctmBtnLabelGreen.bFocusedMouseOperation = false;
            this.ctmBtnLabelGreen.bSwitch = true;
            this.ctmBtnLabelGreen.bSwitchStatus = false;
            this.ctmBtnLabelGreen.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBtnLabelGreen.ImageClick = LanveNor.Properties.Resources.rabel_green;
            this.ctmBtnLabelGreen.ImageNonActive = LanveNor.Properties.Resources.rabel_green;
            this.ctmBtnLabelGreen.ImageRollover = LanveNor.Properties.Resources.rabel_green_rollover;
            this.ctmBtnLabelGreen.ImageRolloverOn = LanveNor.Properties.Resources.rabel_green_rollover;
            this.ctmBtnLabelGreen.ImageStay = LanveNor.Properties.Resources.rabel_green;
            this.ctmBtnLabelGreen.ImageStayOn = LanveNor.Properties.Resources.rabel_green;
            this.ctmBtnLabelGreen.IsIsSpecialUiEnable = false;
            this.ctmBtnLabelGreen.IsIsSpecialUiEnableEx = false;
            this.ctmBtnLabelGreen.MouseEnter += new System.EventHandler(this.LabelGreen_mouseMove);
            this.ctmBtnLabelGreen.MouseLeave += new System.EventHandler(this.LabelGreenw_mouseLeave);
            this.ctmBtnLabelGreen.Location = new System.Drawing.Point(59, 5);
            this.ctmBtnLabelGreen.Name = "ctmBtnLabelGreen";
            this.ctmBtnLabelGreen.Size = new System.Drawing.Size(10, 10);
            this.ctmBtnLabelGreen.TabIndex = 0;
            this.ctmBtnLabelGreen.TabStop = false;
            this.ctmBtnLabelGreen.ToolTipText = null;
            /*********************************************************************/
            //Label(Blue)
            this.ctmBtnLabelBlue = new Control.CtmButtonRepair();
            this.ctmBtnLabelBlue.AutoSize = true;
            this.ctmBtnLabelBlue.BackgroundImage = LanveNor.Properties.Resources.rabel_blue;
            this.ctmBtnLabelBlue.BackgroundImageLayout = ImageLayout.None;
            this.ctmBtnLabelBlue.bFocusedMouseOperation = false;
            this.ctmBtnLabelBlue.bSwitch = true;
            this.ctmBtnLabelBlue.bSwitchStatus = false;
            this.ctmBtnLabelBlue.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBtnLabelBlue.ImageClick = LanveNor.Properties.Resources.rabel_blue;
            this.ctmBtnLabelBlue.ImageNonActive = LanveNor.Properties.Resources.rabel_blue;
            this.ctmBtnLabelBlue.ImageRollover = LanveNor.Properties.Resources.rabel_blue_rollover;
            this.ctmBtnLabelBlue.ImageRolloverOn = LanveNor.Properties.Resources.rabel_blue_rollover;
            this.ctmBtnLabelBlue.ImageStay = LanveNor.Properties.Resources.rabel_blue;
            this.ctmBtnLabelBlue.ImageStayOn = LanveNor.Properties.Resources.rabel_blue;
            this.ctmBtnLabelBlue.IsIsSpecialUiEnable = false;
            this.ctmBtnLabelBlue.IsIsSpecialUiEnableEx = false;
            this.ctmBtnLabelBlue.MouseEnter += new System.EventHandler(this.LabelBlue_mouseMove);
            this.ctmBtnLabelBlue.MouseLeave += new System.EventHandler(this.LabelBlue_mouseLeave);
            this.ctmBtnLabelBlue.Location = new System.Drawing.Point(74, 5);
            this.ctmBtnLabelBlue.Name = "ctmBtnLabelBlue";
            this.ctmBtnLabelBlue.Size = new System.Drawing.Size(10, 10);
            this.ctmBtnLabelBlue.TabIndex = 0;
            this.ctmBtnLabelBlue.TabStop = false;
            this.ctmBtnLabelBlue.ToolTipText = null;
            /*********************************************************************/
            //Label(Purple)
            this.ctmBtnLabelPurple = new Control.CtmButtonRepair();
            this.ctmBtnLabelPurple.AutoSize = true;
            this.ctmBtnLabelPurple.BackgroundImage = LanveNor.Properties.Resources.rabel_purple;
            this.ctmBtnLabelPurple.BackgroundImageLayout = ImageLayout.None;
            this.ctmBtnLabelPurple.bFocusedMouseOperation = false;
            this.ctmBtnLabelPurple.bSwitch = true;
            this.ctmBtnLabelPurple.bSwitchStatus = false;
            this.ctmBtnLabelPurple.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBtnLabelPurple.ImageClick = LanveNor.Properties.Resources.rabel_purple;
            this.ctmBtnLabelPurple.ImageNonActive = LanveNor.Properties.Resources.rabel_purple;
            this.ctmBtnLabelPurple.ImageRollover = LanveNor.Properties.Resources.rabel_purple_rollover;
            this.ctmBtnLabelPurple.ImageRolloverOn = LanveNor.Properties.Resources.rabel_purple_rollover;
            this.ctmBtnLabelPurple.ImageStay = LanveNor.Properties.Resources.rabel_purple;
            this.ctmBtnLabelPurple.ImageStayOn = LanveNor.Properties.Resources.rabel_purple;
            this.ctmBtnLabelPurple.IsIsSpecialUiEnable = false;
            this.ctmBtnLabelPurple.IsIsSpecialUiEnableEx = false;
            this.ctmBtnLabelPurple.MouseEnter += new System.EventHandler(this.LabelPurple_mouseMove);
            this.ctmBtnLabelPurple.MouseLeave += new System.EventHandler(this.LabelPurple_mouseLeave);
            this.ctmBtnLabelPurple.Location = new System.Drawing.Point(89, 5);
            this.ctmBtnLabelPurple.Name = "ctmBtnLabelPurple";
            this.ctmBtnLabelPurple.Size = new System.Drawing.Size(10, 10);
            this.ctmBtnLabelPurple.TabIndex = 0;
            this.ctmBtnLabelPurple.TabStop = false;
            this.ctmBtnLabelPurple.ToolTipText = null;
            /*********************************************************************/


            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.FromArgb(40, 38, 34);
            this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMain.Controls.Add(this.ctmBtnLabelNone);
            this.pnlMain.Controls.Add(this.ctmBtnLabelRed);
            this.pnlMain.Controls.Add(this.ctmBtnLabelYellow);
            this.pnlMain.Controls.Add(this.ctmBtnLabelGreen);
            this.pnlMain.Controls.Add(this.ctmBtnLabelBlue);
            this.pnlMain.Controls.Add(this.ctmBtnLabelPurple);

            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(110, 22);
            this.pnlMain.TabIndex = 0;
            // 
            // CtmPopupLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(62, 60, 59);
            this.ClientSize = new System.Drawing.Size(110, 22);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CtmPopupLabel";

            this.ResumeLayout(false);
            this.PerformLayout();


        } 
        #endregion

        #region Control
        /// <summary>
        /// Label(None) mouse move
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LabelNone_mouseMove(object sender, EventArgs e)
        {
            // On hover the button moves one pixel left and one pixel up from its resting point
            // (10,5); the leave handler puts it back.
            this.ctmBtnLabelNone.Location = new System.Drawing.Point(9, 4);
        }

        /// <summary>
        /// Label(None) mouse leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LabelNone_mouseLeave(object sender, EventArgs e)
        {
            // Restores the resting point set in InitializeComponent; if the two values differ, the
            // button ends up somewhere new after each hover.
            this.ctmBtnLabelNone.Location = new System.Drawing.Point(10, 5);
        }

        /// <summary>
        /// Label(Red) mouse move
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LabelRed_mouseMove(object sender, EventArgs e)
        {
            // Red rests at (29,5) and moves to (28,4) on hover.
            this.ctmBtnLabelRed.Location = new System.Drawing.Point(28, 4);
        }

        /// <summary>
        /// Label(Red) mouse leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LabelRed_mouseLeave(object sender, EventArgs e)
        {
            // Puts red back at its resting point (29,5).
            this.ctmBtnLabelRed.Location = new System.Drawing.Point(29, 5);
        }
        /// <summary>
        /// Label(Yellow) mouse move
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LabelYellow_mouseMove(object sender, EventArgs e)
        {
            // Yellow rests at (44,5) and moves to (43,4) on hover.
            this.ctmBtnLabelYellow.Location = new System.Drawing.Point(43, 4);
        }

        /// <summary>
        /// Label(Yellow) mouse leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LabelYellow_mouseLeave(object sender, EventArgs e)
        {
            // Puts yellow back at its resting point (44,5).
            this.ctmBtnLabelYellow.Location = new System.Drawing.Point(44, 5);
        }

        /// <summary>
        /// Label(Green) mouse move
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LabelGreen_mouseMove(object sender, EventArgs e)
        {
            // Green rests at (59,5) and moves to (58,4) on hover.
            this.ctmBtnLabelGreen.Location = new System.Drawing.Point(58, 4);
        }

        /// <summary>
        /// Label(Green) mouse leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LabelGreenw_mouseLeave(object sender, EventArgs e)
        {
            // Wired to the green button's MouseLeave in InitializeComponent; it restores (59,5).
            this.ctmBtnLabelGreen.Location = new System.Drawing.Point(59, 5);
        }

        /// <summary>
        /// Label(Blue) mouse move
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LabelBlue_mouseMove(object sender, EventArgs e)
        {
            // Blue rests at (74,5) and moves to (73,4) on hover.
            this.ctmBtnLabelBlue.Location = new System.Drawing.Point(73, 4);
        }

        /// <summary>
        /// Label(Blue) mouse leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LabelBlue_mouseLeave(object sender, EventArgs e)
        {
            // Puts blue back at its resting point (74,5).
            this.ctmBtnLabelBlue.Location = new System.Drawing.Point(74, 5);
        }

        /// <summary>
        /// Label(Purple) mouse move
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LabelPurple_mouseMove(object sender, EventArgs e)
        {
            // Purple moves from its resting point (89,5) to (87,4) on hover, two pixels left and
            // one pixel up.
            this.ctmBtnLabelPurple.Location = new System.Drawing.Point(87, 4);
        }

        /// <summary>
        /// Label(Purple) mouse leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LabelPurple_mouseLeave(object sender, EventArgs e)
        {
            // Puts purple back at its resting point (89,5), the value set in InitializeComponent.
            this.ctmBtnLabelPurple.Location = new System.Drawing.Point(89, 5);
        }
        #endregion

        #endregion //METHODS
    }
}
