/*
 * Drives a modal dialog where the user enters header or footer text, picks its position from a
 * dropdown and chooses a font and colour. When the nib loads it wires the OK and Cancel buttons,
 * fills the dropdown from a position data source and points the shared font manager and colour
 * panel at this controller's own exported selectors. Choices in those panels therefore land in
 * PrintFont and AttributeColor. The caller reads TextHeadFoot and Position back after the dialog
 * returns.
 */
using System;

using AppKit;
using Foundation;
using ObjCRuntime;

using LanveNor.Ui.Control;

namespace LanveNor.Ui.Forms
{
	[Register ("PrintHeaderFooterDialogController")]
	public class PrintHeaderFooterDialogController : PhotoInfoFontBaseController
	{
		/// <summary>
		/// Created in AwakeFromNib, and Position reads and writes through it, so Position needs the
		/// nib to be loaded first.
		/// </summary>
		private PrintPositionHFDataSource m_dataSource = null;

		#region Outlets
		[Outlet]
		CtmButton btnCancel { get; set; }

		[Outlet]
		CtmButton btnFont { get; set; }

		[Outlet]
		CtmButton btnOk { get; set; }

		[Outlet]
		CtmDropDownlist lst { get; set; }

		[Outlet]
		NSTextField txt { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (btnOk != null) {
				btnOk.Dispose ();
				btnOk = null;
			}

			if (btnCancel != null) {
				btnCancel.Dispose ();
				btnCancel = null;
			}

			if (txt != null) {
				txt.Dispose ();
				txt = null;
			}

			if (lst != null) {
				lst.Dispose ();
				lst = null;
			}

			if (btnFont != null) {
				btnFont.Dispose ();
				btnFont = null;
			}
		}
		#endregion
		
		#region Constructors

        // Called when created from unmanaged code
        public PrintHeaderFooterDialogController(IntPtr handle) : base(handle)
		{
            Initialize();
        }
		[Export("initWithCoder:")]
		// Called when created directly from a XIB file
        public PrintHeaderFooterDialogController(NSCoder coder) : base(coder)
		{
            Initialize();
        }
        //Call to load from the XIB/NIB file
		public PrintHeaderFooterDialogController (NSFont font, NSColor attributeColor, bool attrIsBold, bool attrIsItaric, int attrStrokeOut, int attrUnderLinePtn) : base ("PrintHeaderFooterDialog")
		{
            Initialize();
            // These values live on the base class; AwakeFromNib later passes AttributeColor to
            // InitaliseFont, so they are the settings the dialog opens with.
            PrintFont = font;
            AttributeColor = attributeColor;
            AttrIsBold = attrIsBold;
            AttrIsItaric = attrIsItaric;
            AttrStrokeOut = attrStrokeOut;
            AttrUnderLinePtn = attrUnderLinePtn;
        }

		// Initialization
		void Initialize ()
		{
		}
		#endregion
		
		
		//strongly typed window accessor
		public new PrintHeaderFooterDialog Window
		{
			get
			{
				return (PrintHeaderFooterDialog)base.Window;
			}
		}

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            //Button setup click,stay,rollover
            SetupTextButton(btnOk, CtmDialogController.RETURN_CODE.OK, false);
            SetupTextButton(btnCancel, CtmDialogController.RETURN_CODE.CANCEL, false);
            ((AppDelegate)NSApplication.SharedApplication.Delegate).SetupButtonImage(
                this.btnFont, "Universal_Btn_stay108.png", "Universal_Btn_rollover108.png", "Universal_Btn_click108.png", ""
            );

            m_dataSource = new PrintPositionHFDataSource();
            // With UsesDataSource set, the combo box takes its rows from DataSource instead of its
            // own item list. SelectItem(0) makes the first position the default until Position is
            // assigned.
            lst.UsesDataSource = true;
            lst.DataSource = (INSComboBoxDataSource)m_dataSource;
            lst.SelectItem(0);

            InitaliseFont(AttributeColor);

            // Both shared panels are retargeted to this controller's selectors, so a choice in
            // either panel updates this dialog's font or colour.
            NSColorPanel.SharedColorPanel.SetAction(new Selector("changeHeadColor:"));
            NSFontManager.SharedFontManager.Action = new Selector("changeHeadFont:");

            this.btnFont.Activated += HandleBtnFontActivated;
        }
		
		#region changeFont implementation
		
		[Export ("changeHeadFont:")]
		private void changeHeadFont(NSObject sender)
		{
			NSFontManager sendingFontManager = sender as NSFontManager;

            // ConvertFont applies the panel's change to the current font, and the colour is then
            // re-read from the shared colour panel as well.
            PrintFont = sendingFontManager.ConvertFont(PrintFont);
            changeColor(NSColorPanel.SharedColorPanel);
        }
		
		#endregion
		#region change Attribute implementation

		[Export ("changeHeadAttributes:")]
		private void changeHeadAttributes(NSObject sender)
		{
			AttributeColor = nsColorPanal.Color;
		}
		
		#endregion

        protected override void Dispose(bool disposing)
        {
            // The handler must be removed before ReleaseDesignerOutlets sets btnFont to null; in
            // the other order this line would throw a NullReferenceException.
            btnFont.Activated -= HandleBtnFontActivated;

            this.Window.Dispose();
            this.ReleaseDesignerOutlets();
            base.Dispose(disposing);
        }

        private void HandleBtnFontActivated(object sender, EventArgs e)
        {
            btnFont.ResetButton();

            Window.MakeKeyAndOrderFront(this);

            ClickFontButton();
        }

        [Export("changeHeadColor:")]
        protected override void changeColor(NSObject sender)
        {
            AttributeColor = nsColorPanal.Color;
        }

        public string TextHeadFoot
        {
            get { return this.txt.StringValue; }
            set { this.txt.StringValue = value; }
        }

        public PrintDefine.HeaderFooterPosition Position
        {
            // The selected row index is mapped through the data source to its position value.
            get { return (PrintDefine.HeaderFooterPosition)(this.m_dataSource.ValueAt((int)this.lst.SelectedIndex)); }
            set
            {
                // A value the data source does not know gives an index outside 0 to Count-1 and
                // leaves the current selection unchanged.
                int idx = m_dataSource.IndexOfValue((int)value);
                if (0 <= idx && idx < this.lst.Count)
                    this.lst.SelectItem(idx);
            }
        }
	}
}
