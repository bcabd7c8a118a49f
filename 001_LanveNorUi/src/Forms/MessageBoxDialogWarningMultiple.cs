/*
 * Builds warning dialogs on MessageBoxDialogBase with a second message label, Yes, No and Cancel
 * buttons and a "do not display" checkbox, plus a singular variant that reuses them with a one-row
 * layout. The base constructor runs first, then each class's own InitializeComponent adjusts the
 * inherited OK button and first label. Each constructor ends by setting TabIndex 0 and TabStop
 * false on every direct child control.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Ui.Control;

namespace LanveNor.Ui.Forms
{
    public class MessageBoxDialogWarningMultiple : MessageBoxDialogBase
    {
        private IContainer components;

        protected CtmCmnButton ctmCmnButtonMessageBoxCancel;
        protected CtmCmnButton ctmCmnButtonMessageBoxYes;
        protected CtmCmnButton ctmCmnButtonMessageBoxNo;
        protected CtmShadowLabel ctmShadowLabelDialogMessage2;
        public CtmCheckBox ctmCheckBoxNoDisplayWarning;

        public MessageBoxDialogWarningMultiple() : base()
        {
            InitializeComponent();
            foreach (System.Windows.Forms.Control ctrl in Controls)
            {
                ctrl.TabIndex = 0;
                ctrl.TabStop = false;
            }
        }
        /// <summary>
        /// Passes null as the base's second argument; the message label stays as the designer left
        /// it.
        /// </summary>
        public MessageBoxDialogWarningMultiple(string sStringTextEnums) : base(sStringTextEnums, null)
        {
            InitializeComponent();
            foreach (System.Windows.Forms.Control ctrl in Controls)
            {
                ctrl.TabIndex = 0;
                ctrl.TabStop = false;
            }
        }
        /// <summary>
        /// The base still gets null; sMessage goes only into the second label, which this class
        /// owns.
        /// </summary>
        public MessageBoxDialogWarningMultiple(string sStringTextEnums, string sMessage) : base(sStringTextEnums, null)
        {
            InitializeComponent();
            this.ctmShadowLabelDialogMessage2.Text = sMessage;
            // Runs after InitializeComponent so the buttons and checkbox added there are covered
            // too. Only direct children are touched, not nested controls.
            foreach (System.Windows.Forms.Control ctrl in Controls)
            {
                ctrl.TabIndex = 0;
                ctrl.TabStop = false;
            }
        }

        ~MessageBoxDialogWarningMultiple()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out two button rows: Yes (22,98) and No (330,98) on top, the inherited OK (22,129)
        /// and Cancel (330,129) below. The SetChildIndex calls each move a control to the front, so
        /// the final front-to-back order is checkbox, OK, first label, No, Yes, Cancel, second
        /// label.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageBoxDialogWarningMultiple));
            this.ctmShadowLabelDialogMessage2 = new CtmShadowLabel();
            this.ctmCmnButtonMessageBoxCancel = new CtmCmnButton();
            this.ctmCmnButtonMessageBoxYes = new CtmCmnButton();
            this.ctmCmnButtonMessageBoxNo = new CtmCmnButton();
            this.ctmCheckBoxNoDisplayWarning = new CtmCheckBox();
            this.SuspendLayout();

            this.ctmCmnButtonMessageBoxOK.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonMessageBoxOK.FlatAppearance.CheckedBackColor= System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxOK.FlatAppearance.MouseDownBackColor= System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxOK.Location = new System.Drawing.Point(22, 129);
            this.ctmCmnButtonMessageBoxOK.TabIndex = 2;
            this.ctmCmnButtonMessageBoxOK.Text = "E_STR_MSGDLG_OVERWRITE_ALL";

            this.ctmShadowLabelDialogMessage1.Location = new System.Drawing.Point(9, 17);
            this.ctmShadowLabelDialogMessage1.Size = new System.Drawing.Size(451, 29);
            this.ctmShadowLabelDialogMessage1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;

            // 
            // ctmShadowLabelDialogMessage2
            // 
            this.ctmShadowLabelDialogMessage2.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelDialogMessage2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelDialogMessage2.Location = new System.Drawing.Point(9, 55);
            this.ctmShadowLabelDialogMessage2.Name = "ctmShadowLabelDialogMessage2";
            this.ctmShadowLabelDialogMessage2.Shadow = true;
            this.ctmShadowLabelDialogMessage2.Size = new System.Drawing.Size(451, 25);
            this.ctmShadowLabelDialogMessage2.TabIndex = 0;
            this.ctmShadowLabelDialogMessage2.TabStop = false;
            this.ctmShadowLabelDialogMessage2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelDialogMessage2.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelDialogMessage2.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmCmnButtonMessageBoxCancel
            // 
            this.ctmCmnButtonMessageBoxCancel.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxCancel.bSeton = false;
            this.ctmCmnButtonMessageBoxCancel.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxCancel.clickImage")));
            this.ctmCmnButtonMessageBoxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ctmCmnButtonMessageBoxCancel.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonMessageBoxCancel.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonMessageBoxCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonMessageBoxCancel.ForeColor = System.Drawing.Color.White;
            this.ctmCmnButtonMessageBoxCancel.Location = new System.Drawing.Point(330, 129);
            this.ctmCmnButtonMessageBoxCancel.Name = "ctmCmnButtonMessageBoxCancel";
            this.ctmCmnButtonMessageBoxCancel.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxCancel.nonactive")));
            this.ctmCmnButtonMessageBoxCancel.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxCancel.onrolloverImage")));
            this.ctmCmnButtonMessageBoxCancel.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxCancel.onStayImage")));
            this.ctmCmnButtonMessageBoxCancel.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxCancel.rolloverImage")));
            this.ctmCmnButtonMessageBoxCancel.Size = new System.Drawing.Size(109, 22);
            this.ctmCmnButtonMessageBoxCancel.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxCancel.stayImage")));
            this.ctmCmnButtonMessageBoxCancel.Tab = false;
            this.ctmCmnButtonMessageBoxCancel.TabIndex = 3;
            this.ctmCmnButtonMessageBoxCancel.TabStop = false;
            this.ctmCmnButtonMessageBoxCancel.Text = "E_STR_MSGDLG_CANCEL";
            this.ctmCmnButtonMessageBoxCancel.ticked = false;
            this.ctmCmnButtonMessageBoxCancel.ToneDown = false;
            this.ctmCmnButtonMessageBoxCancel.Universal = true;
            this.ctmCmnButtonMessageBoxCancel.UseVisualStyleBackColor = false;
            // 
            // ctmCmnButtonMessageBoxYes
            // 
            this.ctmCmnButtonMessageBoxYes.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxYes.bSeton = false;
            this.ctmCmnButtonMessageBoxYes.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxYes.clickImage")));
            this.ctmCmnButtonMessageBoxYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.ctmCmnButtonMessageBoxYes.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonMessageBoxYes.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonMessageBoxYes.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxYes.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxYes.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonMessageBoxYes.ForeColor = System.Drawing.Color.White;
            this.ctmCmnButtonMessageBoxYes.Location = new System.Drawing.Point(22, 98);
            this.ctmCmnButtonMessageBoxYes.Name = "ctmCmnButtonMessageBoxYes";
            this.ctmCmnButtonMessageBoxYes.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxYes.nonactive")));
            this.ctmCmnButtonMessageBoxYes.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxYes.onrolloverImage")));
            this.ctmCmnButtonMessageBoxYes.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxYes.onStayImage")));
            this.ctmCmnButtonMessageBoxYes.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxYes.rolloverImage")));
            this.ctmCmnButtonMessageBoxYes.Size = new System.Drawing.Size(109, 22);
            this.ctmCmnButtonMessageBoxYes.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxYes.stayImage")));
            this.ctmCmnButtonMessageBoxYes.Tab = false;
            this.ctmCmnButtonMessageBoxYes.TabIndex = 0;
            this.ctmCmnButtonMessageBoxYes.TabStop = false;
            this.ctmCmnButtonMessageBoxYes.Text = "E_STR_MSGDLG_YES";
            this.ctmCmnButtonMessageBoxYes.ticked = false;
            this.ctmCmnButtonMessageBoxYes.ToneDown = false;
            this.ctmCmnButtonMessageBoxYes.Universal = true;
            this.ctmCmnButtonMessageBoxYes.UseVisualStyleBackColor = false;
            // 
            // ctmCmnButtonMessageBoxNo
            // 
            this.ctmCmnButtonMessageBoxNo.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxNo.bSeton = false;
            this.ctmCmnButtonMessageBoxNo.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxNo.clickImage")));
            this.ctmCmnButtonMessageBoxNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.ctmCmnButtonMessageBoxNo.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonMessageBoxNo.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonMessageBoxNo.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxNo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxNo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonMessageBoxNo.ForeColor = System.Drawing.Color.White;
            this.ctmCmnButtonMessageBoxNo.Location = new System.Drawing.Point(330, 98);
            this.ctmCmnButtonMessageBoxNo.Name = "ctmCmnButtonMessageBoxNo";
            this.ctmCmnButtonMessageBoxNo.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxNo.nonactive")));
            this.ctmCmnButtonMessageBoxNo.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxNo.onrolloverImage")));
            this.ctmCmnButtonMessageBoxNo.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxNo.onStayImage")));
            this.ctmCmnButtonMessageBoxNo.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxNo.rolloverImage")));
            this.ctmCmnButtonMessageBoxNo.Size = new System.Drawing.Size(109, 22);
            this.ctmCmnButtonMessageBoxNo.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxNo.stayImage")));
            this.ctmCmnButtonMessageBoxNo.Tab = false;
            this.ctmCmnButtonMessageBoxNo.TabIndex = 1;
            this.ctmCmnButtonMessageBoxNo.TabStop = false;
            this.ctmCmnButtonMessageBoxNo.Text = "E_STR_MSGDLG_NO";
            this.ctmCmnButtonMessageBoxNo.ticked = false;
            this.ctmCmnButtonMessageBoxNo.ToneDown = false;
            this.ctmCmnButtonMessageBoxNo.Universal = true;
            this.ctmCmnButtonMessageBoxNo.UseVisualStyleBackColor = false;
            // 
            // ctmCheckBoxNoDisplayWarning
            // 
            this.ctmCheckBoxNoDisplayWarning.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxNoDisplayWarning.Checked = false;
            this.ctmCheckBoxNoDisplayWarning.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxNoDisplayWarning.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxNoDisplayWarning.Image")));
            this.ctmCheckBoxNoDisplayWarning.Location = new System.Drawing.Point(22, 75);
            this.ctmCheckBoxNoDisplayWarning.Name = "ctmCheckBoxNoDisplayWarning";
            this.ctmCheckBoxNoDisplayWarning.Size = new System.Drawing.Size(417, 21);
            this.ctmCheckBoxNoDisplayWarning.TabIndex = 4;
            this.ctmCheckBoxNoDisplayWarning.Text = "E_STR_CAUTIONDLG_NODISPLAY_MSG";
            // 
            // MessageBoxDialogWarningMultiple
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(462, 161);
            this.Controls.Add(this.ctmCheckBoxNoDisplayWarning);
            this.Controls.Add(this.ctmCmnButtonMessageBoxNo);
            this.Controls.Add(this.ctmCmnButtonMessageBoxYes);
            this.Controls.Add(this.ctmCmnButtonMessageBoxCancel);
            this.Controls.Add(this.ctmShadowLabelDialogMessage2);
            this.Name = "MessageBoxDialogWarningMultiple";
            this.Text = "E_STR_ADJ_HIST_WARNING";
            this.Controls.SetChildIndex(this.ctmShadowLabelDialogMessage2, 0);
            this.Controls.SetChildIndex(this.ctmCmnButtonMessageBoxCancel, 0);
            this.Controls.SetChildIndex(this.ctmCmnButtonMessageBoxYes, 0);
            this.Controls.SetChildIndex(this.ctmCmnButtonMessageBoxNo, 0);
            this.Controls.SetChildIndex(this.ctmShadowLabelDialogMessage1, 0);
            this.Controls.SetChildIndex(this.ctmCmnButtonMessageBoxOK, 0);
            this.Controls.SetChildIndex(this.ctmCheckBoxNoDisplayWarning, 0);
            this.ResumeLayout(false);
        }
   }
   /// <summary>
   /// Keeps only Yes and No by default, both moved to the bottom row (Y 129); Cancel and OK are
   /// hidden by its InitializeComponent.
   /// </summary>
   public class MessageBoxDialogWarningSingular : MessageBoxDialogWarningMultiple
   {
        /// <summary>
        /// Private, so it is separate from the parent's field; each Dispose releases its own
        /// container and then chains to the base.
        /// </summary>
        private IContainer components;

        public MessageBoxDialogWarningSingular() : base()
        {
            InitializeComponent();
            foreach (System.Windows.Forms.Control ctrl in Controls)
            {
                ctrl.TabIndex = 0;
                ctrl.TabStop = false;
            }
        }
        public MessageBoxDialogWarningSingular(string sStringTextEnums) : base(sStringTextEnums)
        {
            InitializeComponent();
            this.ctmShadowLabelDialogMessage2.Visible = false;
            // With the second label hidden, the checkbox drops 28 pixels, from Y 75 to 103, just
            // above the buttons at 129.
            this.ctmCheckBoxNoDisplayWarning.Location = new System.Drawing.Point(this.ctmCheckBoxNoDisplayWarning.Location.X, this.ctmCheckBoxNoDisplayWarning.Location.Y + 28);
            foreach (System.Windows.Forms.Control ctrl in Controls)
            {
                ctrl.TabIndex = 0;
                ctrl.TabStop = false;
            }
        }
        public MessageBoxDialogWarningSingular(string sStringTextEnums,bool bMode) : base(sStringTextEnums)
        {
            InitializeComponent();
            this.ctmShadowLabelDialogMessage2.Visible = false;
            // When true, Cancel returns at (22,129) returning DialogResult.OK under new text, and
            // Yes shifts to (150,129). The bottom row then reads Cancel 22, Yes 150, No 330.
            if (bMode == true) {
                this.ctmCmnButtonMessageBoxCancel.Location = new System.Drawing.Point(22, 129);
                this.ctmCmnButtonMessageBoxCancel.Visible = true;
                this.ctmCmnButtonMessageBoxCancel.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.ctmCmnButtonMessageBoxCancel.Text = "E_STR_CAUTIONDLG_AUTO_UPDATE";
                this.ctmCmnButtonMessageBoxYes.Location = new System.Drawing.Point(150, 129);
            }
           this.ctmCheckBoxNoDisplayWarning.Location = new System.Drawing.Point(this.ctmCheckBoxNoDisplayWarning.Location.X, this.ctmCheckBoxNoDisplayWarning.Location.Y + 28);
            foreach (System.Windows.Forms.Control ctrl in Controls)
            {
                ctrl.TabIndex = 0;
                ctrl.TabStop = false;
            }
        }
        public MessageBoxDialogWarningSingular(string sStringTextEnums, string sMessage) : base(sStringTextEnums, sMessage)
        {
            InitializeComponent();
            // The checkbox still drops to Y 103 although the second label stays visible with
            // sMessage.
            this.ctmCheckBoxNoDisplayWarning.Location = new System.Drawing.Point(this.ctmCheckBoxNoDisplayWarning.Location.X, this.ctmCheckBoxNoDisplayWarning.Location.Y + 28);
            foreach (System.Windows.Forms.Control ctrl in Controls)
            {
                ctrl.TabIndex = 0;
                ctrl.TabStop = false;
            }
        }

        ~MessageBoxDialogWarningSingular()
        {
        }


        /// <summary>
        /// Set-only; forwards to the inherited first label.
        /// </summary>
        public System.Drawing.Point lblDialogMessageLocation
        {
            set
            {
                this.ctmShadowLabelDialogMessage1.Location = value;
            }
        }

        public HorizontalAlignment lblDialogMessageTextAlign
        {
            set
            {
                this.ctmShadowLabelDialogMessage1.TextAlign = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ctmCmnButtonMessageBoxCancel.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonMessageBoxCancel.FlatAppearance.CheckedBackColor= System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxCancel.FlatAppearance.MouseDownBackColor= System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxCancel.Visible = false;

            this.ctmCmnButtonMessageBoxYes.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonMessageBoxYes.FlatAppearance.CheckedBackColor= System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxYes.FlatAppearance.MouseDownBackColor= System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxYes.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxYes.Location = new System.Drawing.Point(22, 129);

            this.ctmCmnButtonMessageBoxNo.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonMessageBoxNo.FlatAppearance.CheckedBackColor= System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxNo.FlatAppearance.MouseDownBackColor= System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxNo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxNo.Location = new System.Drawing.Point(330, 129);

            this.ctmCmnButtonMessageBoxOK.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonMessageBoxOK.FlatAppearance.CheckedBackColor= System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxOK.FlatAppearance.MouseDownBackColor= System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxOK.Visible = false;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(462, 161);
            this.Name = "MessageBoxDialogWarningSingular";
            this.ResumeLayout(false);
        }
   }
}
