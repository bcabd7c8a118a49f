/*
 * Shows a small borderless popup with six image buttons for choosing a rating from 0 to 5 for one
 * list item. A single click handler serves all six buttons. It maps the clicked button's Name to a
 * number and to one of six public callbacks, writes the number to the item given at construction,
 * runs the callback, and closes the form. Paired hover handlers nudge each button up and left on
 * enter and put it back on leave.
 */
using LanveNor.Ui.Control;
using Properties = LanveNor.Properties;
using LanveNor.Ui.View;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanveNor.Ui.Forms
{
    public class CtmPopupRate : Form
    {
        /// <summary>
        /// Item whose RatingNo a click overwrites. Only the item constructor sets it, so with the
        /// parameterless constructor a click fails at the assignment.
        /// </summary>
        private CtmListViewItem mCtmListViewItem;
        /// <summary>
        /// handle0 to handle5 match ratings 0 to 5. The click handler invokes the chosen one
        /// without a null check, so any button the user can click needs its callback assigned
        /// first.
        /// </summary>
        public EventHandler handle0;
        public EventHandler handle1;
        public EventHandler handle2;
        public EventHandler handle3;
        public EventHandler handle4;
        public EventHandler handle5;
        private IContainer components;
        private Panel pnlMain;
        public CtmButtonRepair ctmBtnRateNone;
        public CtmButtonRepair ctmBtnRateOne;
        public CtmButtonRepair ctmBtnRateTwo;
        public CtmButtonRepair ctmBtnRateThree;
        public CtmButtonRepair ctmBtnRateFour;
        public CtmButtonRepair ctmBtnRateFive;
        public CtmPopupRate()
        {
            this.InitializeComponent();
            // Pins the minimum to the designer size (110 by 22, with no border) so the popup
            // cannot be shrunk.
            this.MinimumSize = this.Size;
            // All buttons share one handler, which tells them apart by Name, not by reference.
            this.ctmBtnRateNone.Click += new EventHandler(this.ctmRating_Click);
            this.ctmBtnRateOne.Click += new EventHandler(this.ctmRating_Click);
            this.ctmBtnRateTwo.Click += new EventHandler(this.ctmRating_Click);
            this.ctmBtnRateThree.Click += new EventHandler(this.ctmRating_Click);
            this.ctmBtnRateFour.Click += new EventHandler(this.ctmRating_Click);
            this.ctmBtnRateFive.Click += new EventHandler(this.ctmRating_Click);
        }

        /// <summary>
        /// Chains to the parameterless constructor so the buttons are built and wired before the
        /// item is stored.
        /// </summary>
        public CtmPopupRate(CtmListViewItem item) : this()
        {
            this.mCtmListViewItem = item;
        }

        private void ctmRating_Click(object sender, EventArgs e)
        {
            CtmButtonRepair ctmButtonRepair = (CtmButtonRepair)sender;
            EventHandler eventHandler = null;
            int ratingNo = 0;
            // Cases must match the Name strings set in InitializeComponent. A name with no case
            // leaves the callback null and the rating 0.
            switch (ctmButtonRepair.Name)
            {
                case "ctmBtnRateNone":
                {
                    eventHandler = this.handle0;
                    ratingNo = 0;
                    break;
                }
                case "ctmBtnRateOne":
                {
                    eventHandler = this.handle1;
                    ratingNo = 1;
                    break;
                }
                case "ctmBtnRateTwo":
                {
                    eventHandler = this.handle2;
                    ratingNo = 2;
                    break;
                }
                case "ctmBtnRateThree":
                {
                    eventHandler = this.handle3;
                    ratingNo = 3;
                    break;
                }
                case "ctmBtnRateFour":
                {
                    eventHandler = this.handle4;
                    ratingNo = 4;
                    break;
                }
                case "ctmBtnRateFive":
                {
                    eventHandler = this.handle5;
                    ratingNo = 5;
                    break;
                }
            }

            // The rating is stored before the callback runs, so the callback already sees the new
            // RatingNo. Close runs only after the callback returns.
            this.mCtmListViewItem.RatingNo = ratingNo;
            eventHandler(sender, e);
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The clear button sits at (10,5) and is 10 by 10. The five star buttons are 6 by 6 at y
        /// 7, with x running from 31 to 91 in steps of 15.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CtmPopupRate));
            this.pnlMain = new Panel();
            this.ctmBtnRateNone = new CtmButtonRepair();
            this.ctmBtnRateOne = new CtmButtonRepair();
            this.ctmBtnRateTwo = new CtmButtonRepair();
            this.ctmBtnRateThree = new CtmButtonRepair();
            this.ctmBtnRateFour = new CtmButtonRepair();
            this.ctmBtnRateFive = new CtmButtonRepair();
            base.SuspendLayout();
            this.ctmBtnRateNone.AutoSize = true;
            this.ctmBtnRateNone.BackgroundImage = Properties.Resources.rate_delete;
            this.ctmBtnRateNone.BackgroundImageLayout = ImageLayout.None;
            this.ctmBtnRateNone.bFocusedMouseOperation = false;
            this.ctmBtnRateNone.bSwitch = true;
            this.ctmBtnRateNone.bSwitchStatus = false;
            this.ctmBtnRateNone.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBtnRateNone.ImageClick = Properties.Resources.rate_delete;
            this.ctmBtnRateNone.ImageNonActive = Properties.Resources.rate_delete;
            this.ctmBtnRateNone.ImageRollover = Properties.Resources.rate_delete_rollover;
            this.ctmBtnRateNone.ImageRolloverOn = Properties.Resources.rate_delete_rollover;
            this.ctmBtnRateNone.ImageStay = Properties.Resources.rate_delete;
            this.ctmBtnRateNone.ImageStayOn = Properties.Resources.rate_delete;
            this.ctmBtnRateNone.IsIsSpecialUiEnable = false;
            this.ctmBtnRateNone.IsIsSpecialUiEnableEx = false;
            this.ctmBtnRateNone.MouseEnter += new EventHandler(this.RateNone_mouseMove);
            this.ctmBtnRateNone.MouseLeave += new EventHandler(this.RateNone_mouseLeave);
            this.ctmBtnRateNone.Location = new Point(10, 5);
            this.ctmBtnRateNone.Name = "ctmBtnRateNone";
            this.ctmBtnRateNone.Size = new Size(10, 10);
            this.ctmBtnRateNone.TabIndex = 0;
            this.ctmBtnRateNone.TabStop = false;
            this.ctmBtnRateNone.ToolTipText = null;
            this.ctmBtnRateOne.AutoSize = true;
            this.ctmBtnRateOne.BackgroundImage = Properties.Resources.rate_on;
            this.ctmBtnRateOne.BackgroundImageLayout = ImageLayout.None;
            this.ctmBtnRateOne.bFocusedMouseOperation = false;
            this.ctmBtnRateOne.bSwitch = true;
            this.ctmBtnRateOne.bSwitchStatus = false;
            this.ctmBtnRateOne.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBtnRateOne.ImageClick = Properties.Resources.rate_on;
            this.ctmBtnRateOne.ImageNonActive = Properties.Resources.rate_on;
            this.ctmBtnRateOne.ImageRollover = Properties.Resources.rate_on_rollover;
            this.ctmBtnRateOne.ImageRolloverOn = Properties.Resources.rate_on_rollover;
            this.ctmBtnRateOne.ImageStay = Properties.Resources.rate_on;
            this.ctmBtnRateOne.ImageStayOn = Properties.Resources.rate_on;
            this.ctmBtnRateOne.IsIsSpecialUiEnable = false;
            this.ctmBtnRateOne.IsIsSpecialUiEnableEx = false;
            this.ctmBtnRateOne.MouseEnter += new EventHandler(this.RateOne_mouseMove);
            this.ctmBtnRateOne.MouseLeave += new EventHandler(this.RateOne_mouseLeave);
            this.ctmBtnRateOne.Location = new Point(31, 7);
            this.ctmBtnRateOne.Name = "ctmBtnRateOne";
            this.ctmBtnRateOne.Size = new Size(6, 6);
            this.ctmBtnRateOne.TabIndex = 0;
            this.ctmBtnRateOne.TabStop = false;
            this.ctmBtnRateOne.ToolTipText = null;
            this.ctmBtnRateTwo.AutoSize = true;
            this.ctmBtnRateTwo.BackgroundImage = Properties.Resources.rate_on;
            this.ctmBtnRateTwo.BackgroundImageLayout = ImageLayout.None;
            this.ctmBtnRateTwo.bFocusedMouseOperation = false;
            this.ctmBtnRateTwo.bSwitch = true;
            this.ctmBtnRateTwo.bSwitchStatus = false;
            this.ctmBtnRateTwo.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBtnRateTwo.ImageClick = Properties.Resources.rate_on;
            this.ctmBtnRateTwo.ImageNonActive = Properties.Resources.rate_on;
            this.ctmBtnRateTwo.ImageRollover = Properties.Resources.rate_on_rollover;
            this.ctmBtnRateTwo.ImageRolloverOn = Properties.Resources.rate_on_rollover;
            this.ctmBtnRateTwo.ImageStay = Properties.Resources.rate_on;
            this.ctmBtnRateTwo.ImageStayOn = Properties.Resources.rate_on;
            this.ctmBtnRateTwo.IsIsSpecialUiEnable = false;
            this.ctmBtnRateTwo.IsIsSpecialUiEnableEx = false;
            this.ctmBtnRateTwo.MouseEnter += new EventHandler(this.RateTwo_mouseMove);
            this.ctmBtnRateTwo.MouseLeave += new EventHandler(this.RateTwo_mouseLeave);
            this.ctmBtnRateTwo.Location = new Point(46, 7);
            this.ctmBtnRateTwo.Name = "ctmBtnRateTwo";
            this.ctmBtnRateTwo.Size = new Size(6, 6);
            this.ctmBtnRateTwo.TabIndex = 0;
            this.ctmBtnRateTwo.TabStop = false;
            this.ctmBtnRateTwo.ToolTipText = null;
            this.ctmBtnRateThree.AutoSize = true;
            this.ctmBtnRateThree.BackgroundImage = Properties.Resources.rate_on;
            this.ctmBtnRateThree.BackgroundImageLayout = ImageLayout.None;
            this.ctmBtnRateThree.bFocusedMouseOperation = false;
            this.ctmBtnRateThree.bSwitch = true;
            this.ctmBtnRateThree.bSwitchStatus = false;
            this.ctmBtnRateThree.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBtnRateThree.ImageClick = Properties.Resources.rate_on;
            this.ctmBtnRateThree.ImageNonActive = Properties.Resources.rate_on;
            this.ctmBtnRateThree.ImageRollover = Properties.Resources.rate_on_rollover;
            this.ctmBtnRateThree.ImageRolloverOn = Properties.Resources.rate_on_rollover;
            this.ctmBtnRateThree.ImageStay = Properties.Resources.rate_on;
            this.ctmBtnRateThree.ImageStayOn = Properties.Resources.rate_on;
            this.ctmBtnRateThree.IsIsSpecialUiEnable = false;
            this.ctmBtnRateThree.IsIsSpecialUiEnableEx = false;
            this.ctmBtnRateThree.MouseEnter += new EventHandler(this.RateThree_mouseMove);
            this.ctmBtnRateThree.MouseLeave += new EventHandler(this.RateThree_mouseLeave);
            this.ctmBtnRateThree.Location = new Point(61, 7);
            this.ctmBtnRateThree.Name = "ctmBtnRateThree";
            this.ctmBtnRateThree.Size = new Size(6, 6);
            this.ctmBtnRateThree.TabIndex = 0;
            this.ctmBtnRateThree.TabStop = false;
            this.ctmBtnRateThree.ToolTipText = null;
            this.ctmBtnRateFour.AutoSize = true;
            this.ctmBtnRateFour.BackgroundImage = Properties.Resources.rate_on;
            this.ctmBtnRateFour.BackgroundImageLayout = ImageLayout.None;
            this.ctmBtnRateFour.bFocusedMouseOperation = false;
            this.ctmBtnRateFour.bSwitch = true;
            this.ctmBtnRateFour.bSwitchStatus = false;
            this.ctmBtnRateFour.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBtnRateFour.ImageClick = Properties.Resources.rate_on;
            this.ctmBtnRateFour.ImageNonActive = Properties.Resources.rate_on;
            this.ctmBtnRateFour.ImageRollover = Properties.Resources.rate_on_rollover;
            this.ctmBtnRateFour.ImageRolloverOn = Properties.Resources.rate_on_rollover;
            this.ctmBtnRateFour.ImageStay = Properties.Resources.rate_on;
            this.ctmBtnRateFour.ImageStayOn = Properties.Resources.rate_on;
            this.ctmBtnRateFour.IsIsSpecialUiEnable = false;
            this.ctmBtnRateFour.IsIsSpecialUiEnableEx = false;
            this.ctmBtnRateFour.MouseEnter += new EventHandler(this.RateFour_mouseMove);
            this.ctmBtnRateFour.MouseLeave += new EventHandler(this.RateFour_mouseLeave);
            this.ctmBtnRateFour.Location = new Point(76, 7);
            this.ctmBtnRateFour.Name = "ctmBtnRateFour";
            this.ctmBtnRateFour.Size = new Size(6, 6);
            this.ctmBtnRateFour.TabIndex = 0;
            this.ctmBtnRateFour.TabStop = false;
            this.ctmBtnRateFour.ToolTipText = null;
            this.ctmBtnRateFive.AutoSize = true;
            this.ctmBtnRateFive.BackgroundImage = Properties.Resources.rate_on;
            this.ctmBtnRateFive.BackgroundImageLayout = ImageLayout.None;
            this.ctmBtnRateFive.bFocusedMouseOperation = false;
            this.ctmBtnRateFive.bSwitch = true;
            this.ctmBtnRateFive.bSwitchStatus = false;
            this.ctmBtnRateFive.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBtnRateFive.ImageClick = Properties.Resources.rate_on;
            this.ctmBtnRateFive.ImageNonActive = Properties.Resources.rate_on;
            this.ctmBtnRateFive.ImageRollover = Properties.Resources.rate_on_rollover;
            this.ctmBtnRateFive.ImageRolloverOn = Properties.Resources.rate_on_rollover;
            this.ctmBtnRateFive.ImageStay = Properties.Resources.rate_on;
            this.ctmBtnRateFive.ImageStayOn = Properties.Resources.rate_on;
            this.ctmBtnRateFive.IsIsSpecialUiEnable = false;
            this.ctmBtnRateFive.IsIsSpecialUiEnableEx = false;
            this.ctmBtnRateFive.MouseEnter += new EventHandler(this.RateFive_mouseMove);
            this.ctmBtnRateFive.MouseLeave += new EventHandler(this.RateFive_mouseLeave);
            this.ctmBtnRateFive.Location = new Point(91, 7);
            this.ctmBtnRateFive.Name = "ctmBtnRateFive";
            this.ctmBtnRateFive.Size = new Size(6, 6);
            this.ctmBtnRateFive.TabIndex = 0;
            this.ctmBtnRateFive.TabStop = false;
            this.ctmBtnRateFive.ToolTipText = null;
            this.pnlMain.BackColor = Color.FromArgb(40, 38, 34);
            this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMain.Controls.Add(this.ctmBtnRateNone);
            this.pnlMain.Controls.Add(this.ctmBtnRateOne);
            this.pnlMain.Controls.Add(this.ctmBtnRateTwo);
            this.pnlMain.Controls.Add(this.ctmBtnRateThree);
            this.pnlMain.Controls.Add(this.ctmBtnRateFour);
            this.pnlMain.Controls.Add(this.ctmBtnRateFive);
            this.pnlMain.Dock = DockStyle.Fill;
            this.pnlMain.Location = new Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size(110, 22);
            this.pnlMain.TabIndex = 0;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(62, 60, 59);
            base.ClientSize = new Size(110, 22);
            base.Controls.Add(this.pnlMain);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "CtmPopupRate";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// On enter, the clear button moves up and left by 1 pixel; the star buttons move by 3, for
        /// example (31,7) to (28,4). The leave handlers restore the designer location, so any
        /// position change must update both handlers and InitializeComponent.
        /// </summary>
        private void RateNone_mouseMove(object sender, EventArgs e)
        {
            this.ctmBtnRateNone.Location = new Point(9, 4);
        }

        private void RateNone_mouseLeave(object sender, EventArgs e)
        {
            this.ctmBtnRateNone.Location = new Point(10, 5);
        }

        private void RateOne_mouseMove(object sender, EventArgs e)
        {
            this.ctmBtnRateOne.Location = new Point(28, 4);
        }

        private void RateOne_mouseLeave(object sender, EventArgs e)
        {
            this.ctmBtnRateOne.Location = new Point(31, 7);
        }

        private void RateTwo_mouseMove(object sender, EventArgs e)
        {
            this.ctmBtnRateTwo.Location = new Point(43, 4);
        }

        private void RateTwo_mouseLeave(object sender, EventArgs e)
        {
            this.ctmBtnRateTwo.Location = new Point(46, 7);
        }

        private void RateThree_mouseMove(object sender, EventArgs e)
        {
            this.ctmBtnRateThree.Location = new Point(58, 4);
        }

        private void RateThree_mouseLeave(object sender, EventArgs e)
        {
            this.ctmBtnRateThree.Location = new Point(61, 7);
        }

        private void RateFour_mouseMove(object sender, EventArgs e)
        {
            this.ctmBtnRateFour.Location = new Point(73, 4);
        }

        private void RateFour_mouseLeave(object sender, EventArgs e)
        {
            this.ctmBtnRateFour.Location = new Point(76, 7);
        }

        private void RateFive_mouseMove(object sender, EventArgs e)
        {
            this.ctmBtnRateFive.Location = new Point(88, 4);
        }

        private void RateFive_mouseLeave(object sender, EventArgs e)
        {
            this.ctmBtnRateFive.Location = new Point(91, 7);
        }
    }
}
