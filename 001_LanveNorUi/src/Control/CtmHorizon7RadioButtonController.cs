/*
 * A view controller for a seven-position selector on a single-row NSMatrix, built like the
 * five-position one. Plus and minus events from the view move the selection within columns 0 to 6
 * and go through SelectionChanged, which raises MatrixSelectionChanged with this controller as
 * sender and then tells the view. Title applies the looked-up text, font and colour, and makes the
 * title gray while the matrix is disabled. Enabled here only switches the matrix state and the
 * background image.
 */
using System;

using Foundation;
using AppKit;
using CoreGraphics;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Common;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Control
{
	public partial class CtmHorizon7RadioButtonController : NSViewController
	{
		internal event EventHandler MatrixSelectionChanged;

		private EAdjustmentParameters m_id;
		/// <summary>
		/// Set by the Title setter and used only there, because Enabled in this class does not
		/// recolour the title.
		/// </summary>
		private NSColor m_titleColor;

		#region Constructors

		// Called when created from unmanaged code
		public CtmHorizon7RadioButtonController(IntPtr handle) : base(handle)
		{
			Initialize();
		}

		// Called when created directly from a XIB file
		[Export("initWithCoder:")]
		public CtmHorizon7RadioButtonController(NSCoder coder) : base(coder)
		{
			Initialize();
		}

		// Call to load from the XIB/NIB file
		public CtmHorizon7RadioButtonController() : base("CtmHorizon7RadioButton", NSBundle.MainBundle)
		{
			Initialize();
		}

		// Shared initialization code
		void Initialize()
		{
		}

		#endregion

		// strongly typed view accessor
		public new CtmHorizon7RadioButton View
		{
			get
			{
				return (CtmHorizon7RadioButton)base.View;
			}
		}

		/// <summary>
		/// SelectionChanged(matrix Action)
		/// </summary>
		/// <param name="sender"></param>
		partial void SelectionChanged(NSObject sender)
		{
			if (MatrixSelectionChanged != null)
			{
				MatrixSelectionChanged(this, null);
			}

			this.View.ActiveMatrixChanged();
		}

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
            // These handlers are removed again at the start of Dispose.
            this.View.HandleButtonActivatedPlus += HandleButtonActivatedPlus;
            this.View.HandleButtonActivatedMinus += HandleButtonActivatedMinus;
        }

		/// <summary>
		/// Only the background image is disposed here. The outlet wrappers are released after the
		/// view.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            this.View.HandleButtonActivatedPlus -= HandleButtonActivatedPlus;
            this.View.HandleButtonActivatedMinus -= HandleButtonActivatedMinus;
            matrix.Target = null;
			matrix.Action = null;
			if (imgBk.Image != null)
			{
				imgBk.Image.Dispose();
				imgBk.Image = null;
			}

			if (m_titleColor != null)
			{
				m_titleColor = null;
			}

			this.View.Dispose();
			ReleaseDesignerOutlets();
			base.Dispose(disposing);
		}

		public override string Title
		{
			set 
			{ 
				base.Title = value;

				// A null result leaves the title field unchanged even though base.Title has been
				// updated.
				StringTxtData data = Utility.GetStringTxt4Control(value);

				if (data != null)
				{
					textFieldTitle.StringValue = data.Text;
					textFieldTitle.Font = data.StringFont;
					m_titleColor = data.StringColor;
					if (m_titleColor != null && matrix.Enabled)
					{
						textFieldTitle.TextColor = m_titleColor;
					}
					if (!(matrix.Enabled))
					{
						textFieldTitle.TextColor = NSColor.Gray;
					}
				}
			}

		}

		/// <summary>
		/// Converts between int and the native column index of row 0.
		/// </summary>
		public int Value
		{
			get
			{
				return (int)matrix.SelectedColumn;
			}
			set
			{
				matrix.SelectCell (0 , (nint)value);
			}
		}

		/// <summary>
		/// Passes through to the matrix, so the tooltip appears over the buttons.
		/// </summary>
		public string ToolTip
		{
			get
			{
				return matrix.ToolTip;
			}
			set
			{
				matrix.ToolTip = value;
			}
		}

		public EAdjustmentParameters Id
		{
			get
			{
				return m_id;
			}
			set
			{
				m_id = value;
			}
		}

		public new bool Enabled
		{
			get
			{
				return matrix.Enabled;
			}
			set
			{
				// An assignment equal to the current state does nothing, which avoids reloading
				// the background.
				if (matrix.Enabled != value)
				{
					matrix.Enabled = value;
					if(imgBk.Image!=null){
						imgBk.Image.Dispose ();
					}
					imgBk.Image = NSImage.ImageNamed (value ? "RES_Selecter.png" : "RES_Selecter_NonActive.png");
				}
			}
		}

		public bool HiddenLabels
		{
			set
			{
			}
		}

        public void HandleButtonActivatedPlus(object sender, EventArgs e)
        {
            // Column 6 is the last of the seven. From 5, a plus step moves to 6 and notifies. At 6
            // it returns without raising anything.
            if (Value >= 6)
            {
                return;
            }

            Value += 1;

            SelectionChanged(this);

        }

        public void HandleButtonActivatedMinus(object sender, EventArgs e)
        {
            // The lower bound is column 0. Otherwise the step is the same as plus, including the
            // call to SelectionChanged.
            if (Value <= 0)
            {
                return;
            }

            Value -= 1;

            SelectionChanged(this);
        }
    }
}
