/*
 * A view controller for a five-position selector on a single-row NSMatrix, with a title field and
 * background, less and more images. The view's plus and minus events step the selection within
 * columns 0 to 4. A step, like a click in the matrix, goes through SelectionChanged, which raises
 * MatrixSelectionChanged with this controller as sender and then tells the view. The title's text,
 * font and colour come from Utility.GetStringTxt4Control. While the matrix is disabled, the title
 * turns gray.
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
	public partial class CtmHorizon5RadioButtonController : NSViewController
	{
		internal event EventHandler MatrixSelectionChanged;

		/// <summary>
		/// Only stored and returned through Id, for callers to identify this control.
		/// </summary>
		private EAdjustmentParameters m_id;
		/// <summary>
		/// Holds the title's colour so it can be put back when the matrix becomes enabled again
		/// after being shown gray.
		/// </summary>
		private NSColor m_titleColor;

		#region Constructors

		// Called when created from unmanaged code
		public CtmHorizon5RadioButtonController(IntPtr handle) : base(handle)
		{
			Initialize();
		}

		// Called when created directly from a XIB file
		[Export("initWithCoder:")]
		public CtmHorizon5RadioButtonController(NSCoder coder) : base(coder)
		{
			Initialize();
		}

		// Call to load from the XIB/NIB file
		public CtmHorizon5RadioButtonController() : base("CtmHorizon5RadioButton", NSBundle.MainBundle)
		{
			Initialize();
		}

		// Shared initialization code
		void Initialize()
		{
		}

		#endregion

		// strongly typed view accessor
		public new CtmHorizon5RadioButton View
		{
			get
			{
				return (CtmHorizon5RadioButton)base.View;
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

            // Runs after the event so the view learns of the change whichever path caused it.
            this.View.ActiveMatrixChanged();
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            // Subscribes after the base call, when the view from the nib exists. Dispose removes
            // the same two handlers.
            this.View.HandleButtonActivatedPlus += HandleButtonActivatedPlus;
            this.View.HandleButtonActivatedMinus += HandleButtonActivatedMinus;
        }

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

            if (imgLess.Image != null)
            {
                imgLess.Image.Dispose();
                imgLess.Image = null;
            }

            if (imgMore.Image != null)
            {
                imgMore.Image.Dispose();
                imgMore.Image = null;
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
			
				// If no text data comes back, base.Title still changes but the title field keeps
				// its old text.
				StringTxtData data = Utility.GetStringTxt4Control(value);
			
				if(data != null)
				{
					textFieldTitle.StringValue = data.Text;
					textFieldTitle.Font = data.StringFont;
					m_titleColor = data.StringColor;
					// A disabled matrix always gets a gray title, whatever colour was supplied.
					if (m_titleColor != null && this.matrix.Enabled)
					{
						textFieldTitle.TextColor = m_titleColor;
					}
					if (!(this.matrix.Enabled))
					{
						textFieldTitle.TextColor = NSColor.Gray;
					}
				}
			}

		}

		public new nint Value
		{
			get
			{
                return matrix.SelectedColumn;
			}
			set
			{
                matrix.SelectCell(0, value);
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
				// Acts only on a real change, so the background image is not reloaded and the
				// title colour not reset for an assignment that changes nothing.
				if (matrix.Enabled != value)
				{
					matrix.Enabled = value;
					if(imgBk.Image!=null){
						imgBk.Image.Dispose();
					}
					imgBk.Image = NSImage.ImageNamed(value ? "NR_Selecter_Pal.png" : "NR_Selecter_NonActive.png");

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

		public bool HiddenLabels
		{
			set
			{
                // Set-only. It hides or shows the less and more images together.
                imgLess.Hidden = value;
                imgMore.Hidden = value;
			}
		}

        public void HandleButtonActivatedPlus(object sender, EventArgs e)
        {
			// Column 4 is the last of the five. For example, at 3 a plus step moves to 4 and
			// raises the change, and at 4 it returns with no event.
			if (Value >= 4)
            {
                return;
            }

            Value += 1;

			SelectionChanged(this);

        }

        public void HandleButtonActivatedMinus(object sender, EventArgs e)
        {
            // The lower bound is column 0, and nothing is raised when a minus step is ignored.
            if (Value <= 0)
            {
                return;
            }

            Value -= 1;

            SelectionChanged(this);
		}
	}
}
