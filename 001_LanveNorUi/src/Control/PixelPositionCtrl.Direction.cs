/*
 * Shows a pixel position and its RGB value in five title/value label pairs. AwakeFromNib reads
 * each title's text, colour and font from preference text data, and gives the matching value label
 * the same colour and font with empty text. PositionAndColor then truncates the point to whole
 * numbers and writes X, Y, R, G and B into the value labels.
 */
using System;
using System.Drawing;
using AppKit;
using CoreGraphics;
using Foundation;
using LanveNor.Common;
using PreferenceManager = LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Control
{
	public partial class PixelPositionCtrlController : NSViewController
	{
		#region Constructors

		// Called when created from unmanaged code
		public PixelPositionCtrlController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public PixelPositionCtrlController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		
		// Call to load from the XIB/NIB file
		public PixelPositionCtrlController () : base ("PixelPositionCtrl", NSBundle.MainBundle)
		{
			Initialize ();
		}
		
		// Shared initialization code
		void Initialize ()
		{
        }


        #endregion

        //strongly typed view accessor
        public new PixelPositionCtrl View {
			get {
				return (PixelPositionCtrl)base.View;
			}
		}





        #region === field ===
        /// <summary>
        /// Write-only, and the setter ignores the value.
        /// </summary>
        public CtmPictureBoxController PictureBoxController
        {
            set
            {
            }
        }
        #endregion

        public override void AwakeFromNib ()
        {
            base.AwakeFromNib ();
            // ToolTips
            LanveNor.Manager.PreferenceManager.StringTxtData ReadStringTxtData;

            //set PixelPos and Color Value Title Tooltips forecolor after loading file with special mode with dark or black
            ReadStringTxtData = PreferenceManager.PreferenceManager.getStringTxtData(StringTextUtility.GetStringText("E_STR_ADJ_PIXELINFO_X"));
            // Each key is looked up on its own; when one returns null, that title/value pair keeps
            // its XIB text, colour and font.
            if (ReadStringTxtData != null)
            {
                lblXTitle.StringValue       = ReadStringTxtData.Text;
                lblXTitle.TextColor         = ReadStringTxtData.StringColor;
                lblXTitle.Font              = ReadStringTxtData.StringFont;

                lblXTitle.TextColor         = ReadStringTxtData.StringColor;

                // Value labels start empty and only get text from setHighFrequencyInfo.
                lblXValue.StringValue       = "";
                lblXValue.TextColor         = ReadStringTxtData.StringColor;
                lblXValue.Font              = ReadStringTxtData.StringFont;
            }
            ReadStringTxtData = PreferenceManager.PreferenceManager.getStringTxtData(StringTextUtility.GetStringText("E_STR_ADJ_PIXELINFO_Y"));
            if (ReadStringTxtData != null)
            {
                lblYTitle.StringValue = ReadStringTxtData.Text;
                lblYTitle.TextColor = ReadStringTxtData.StringColor;
                lblYTitle.Font = ReadStringTxtData.StringFont;

                lblYValue.StringValue = "";
                lblYValue.TextColor = ReadStringTxtData.StringColor;
                lblYValue.Font = ReadStringTxtData.StringFont;
            }

            ReadStringTxtData = PreferenceManager.PreferenceManager.getStringTxtData(StringTextUtility.GetStringText("E_STR_ADJ_PIXELINFO_R"));
            if (ReadStringTxtData != null)
            {
                lblRTitle.StringValue = ReadStringTxtData.Text;
                lblRTitle.TextColor = ReadStringTxtData.StringColor;
                lblRTitle.Font = ReadStringTxtData.StringFont;

                lblRValue.StringValue = "";
                lblRValue.TextColor = ReadStringTxtData.StringColor;
                lblRValue.Font = ReadStringTxtData.StringFont;
            }

            ReadStringTxtData = PreferenceManager.PreferenceManager.getStringTxtData(StringTextUtility.GetStringText("E_STR_ADJ_PIXELINFO_G"));
            if (ReadStringTxtData != null)
            {
                lblGTitle.StringValue = ReadStringTxtData.Text;
                lblGTitle.TextColor = ReadStringTxtData.StringColor;
                lblGTitle.Font = ReadStringTxtData.StringFont;

                lblGValue.StringValue = "";
                lblGValue.TextColor = ReadStringTxtData.StringColor;
                lblGValue.Font = ReadStringTxtData.StringFont;
            }

            ReadStringTxtData = PreferenceManager.PreferenceManager.getStringTxtData(StringTextUtility.GetStringText("E_STR_ADJ_PIXELINFO_B"));
            if (ReadStringTxtData != null)
            {
                lblBTitle.StringValue = ReadStringTxtData.Text;
                lblBTitle.TextColor = ReadStringTxtData.StringColor;
                lblBTitle.Font = ReadStringTxtData.StringFont;

                lblBValue.StringValue = "";
                lblBValue.TextColor = ReadStringTxtData.StringColor;
                lblBValue.Font = ReadStringTxtData.StringFont;
            }
             // Runs after the per-label setup, so any values it applies to these labels take
             // precedence over the ones set above.
             NSUtility.SetupResourceTxt(this.View.Subviews);
        }

        /// <summary>
        /// Releases the view first, then the designer outlets, then the base controller.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            this.View.Dispose ();
            ReleaseDesignerOutlets ();
            base.Dispose (disposing);
        }

        /// <summary>
        /// X and Y are written as numbers; R, G and B are the colour's byte components, each from 0
        /// to 255.
        /// </summary>
        private void setHighFrequencyInfo(CGPoint pos, System.Drawing.Color posColor)
        {
            lblXValue.StringValue = pos.X.ToString ();
            lblYValue.StringValue = pos.Y.ToString ();
		
            lblRValue.StringValue = posColor.R.ToString ();
            lblGValue.StringValue = posColor.G.ToString ();
            lblBValue.StringValue = posColor.B.ToString ();
        }

        public void PositionAndColor( CGPoint ptNoFlip, System.Drawing.Color rgb )
        {
            // Casting to int truncates toward zero, so (12.7, -3.4) is shown as (12, -3).
            var ptPosition = new CGPoint( (int)(ptNoFlip.X) , (int)(ptNoFlip.Y) );
            setHighFrequencyInfo( ptPosition , rgb );
        }
    }
}
