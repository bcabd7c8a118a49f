/*
 * Drives one checkbox in an adjustment palette. AdjustParams reads a parameter set, decides
 * whether the P_MONOCOLOR_GCC field applies, and sets the box's checked and enabled state. A user
 * click then raises AdjustParamChanged with 1 for on or 0 for off. The id sent with that event is
 * the one stored by the last AdjustParams call that found the field. setGccEnabled records a flag
 * that AdjustParams reads, so calling it first decides whether the next load leaves the box
 * editable or forces it on and disabled.
 */
using System;
using Foundation;
using AppKit;
using ObjCRuntime;
using CoreGraphics;
using LanveNor.Ui.Common;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.UiParts;
using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Ui.Utilities;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Control
{
    [Register ("GhostCtrlController")]
    public class GhostCtrlController : CtmPaletteControllerCommon
    {
        #region Outlet Define
        [Outlet]
        private NSButton chkGreen { get; set; }
        #endregion

        #region Models
        /// <summary>
        /// Set through Type. AdjustParams acts only for COLOR; for MONO it returns false without
        /// touching the checkbox.
        /// </summary>
        public enum TYPES : uint
        {
            COLOR,
            MONO
        }
        #endregion

        #region Delegate Define
#pragma warning disable 0067
        internal event AdjustParamChangedEventHandler AdjustParamChanged;
#pragma warning restore 0067
        #endregion

        #region Variable
        private   bool m_bBatchDisplay;
        private   TYPES m_type;
        /// <summary>
        /// Id sent with AdjustParamChanged. It is assigned only when AdjustParams finds the field,
        /// so before that it holds the enum's zero value.
        /// </summary>
        private EAdjustmentParameters m_chkId;

        /// <summary>
        /// Written by setGccEnabled and read in AdjustParams. It is false by default, so a load
        /// before setGccEnabled(true) disables the box and forces it on.
        /// </summary>
        protected bool isEnable;

        private void ReleaseDesignerOutlets()
        {
            if (chkGreen != null) {
                chkGreen.Dispose ();
                chkGreen = null;
            }
        }
        #endregion

        #region Constructors
        public GhostCtrlController (IntPtr handle) : base (handle)
        {
            Initialize ();
        }
        [Export ("initWithCoder:")]
        public GhostCtrlController (NSCoder coder) : base (coder)
        {
            Initialize ();
        }
        public GhostCtrlController () : base ("GhostCtrl", NSBundle.MainBundle)
        {
            Initialize ();
        }

        void Initialize ()
        {
            m_type = TYPES.COLOR;
            m_bBatchDisplay = false;
        }
        #endregion

        #region property
        new public GhostCtrl View {
            get {
                    return (GhostCtrl)base.View;
            }
        }

        public TYPES Type {
            get {
                    return m_type;
            }
            set {
                    m_type = value;
            }
        }

        #endregion

        #region override public method
        public override void AwakeFromNib ()
        {
            base.AwakeFromNib ();
            chkGreen.Activated += HandleStateChanged;
            this.View.Subviews.SetupResourceTxt();

            LanveNor.Manager.PreferenceManager.StringTxtData resText = Utility.GetStringTxt4Control (StringTextEnums.IDD_ADJUSTAL_GCC.ToString());
            chkGreen.ToolTip = resText.Text;
        }
        /// <summary>
        /// The handler is removed before ReleaseDesignerOutlets, because that call nulls chkGreen
        /// and the unsubscribe could not run afterwards.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            chkGreen.Activated -= HandleStateChanged;
            this.View.Dispose();
            ReleaseDesignerOutlets ();
            base.Dispose (disposing);
        }

        #endregion

        #region other public method

        public bool BatchDisplay {
            private get
            {
                    return m_bBatchDisplay;
            }
            set
            {
                    m_bBatchDisplay = value;
            }
        }

        public void CapabilityData(Manager.ImageProcessingManager.ClassDllCapabilityData value)
        {
        }

        /// <summary>
        /// Returns true when the field is present, or when it is absent outside the PRESET
        /// versions. Returns false for MONO, or for PRESET or PRESETBAT without the field. Example:
        /// COLOR, field present, usGCRemovalColor 1 and isEnable false leave the box disabled and
        /// On, and the result is true.
        /// </summary>
        public Boolean AdjustParams(Manager.ImageProcessingManager.ClassAdjustmentParameters value)
        {
            Boolean rc = false;

            // カラーの場合のみ有効
            if (m_type == TYPES.COLOR )
            {
                // 補正値にGCCパラメータがあるかチェック
                if ( SetAdjustmentParameters.IsFieldPresentsOrg ( value, EAdjustmentParameters.P_MONOCOLOR_GCC ) ) // GCCパラメータ
                {
                    m_chkId = EAdjustmentParameters.P_MONOCOLOR_GCC;	// ID type chk
                    // Only the value 1 checks the box; any other value, including 0, clears it.
                    if ( value.usGCRemovalColor == 1 ) {
                        chkGreen.State = NSCellStateValue.On;
                    } else {
                        chkGreen.State = NSCellStateValue.Off;
                    }
                    // After setGccEnabled(false), the loaded value is overridden and the box shows
                    // On whatever usGCRemovalColor holds.
                    if( isEnable == true ){
                        chkGreen.Enabled = true;
                    }else{
                        chkGreen.Enabled = false;
                        chkGreen.State = NSCellStateValue.On;
                    }
                    rc = true;
                }
                // ソフトウェア現像時は、カラー、モノクロ共にGCC無効
                else if( (value.eProcessVersion == (EImageProcessingVersion.PRESET   ) ) ||
                         (value.eProcessVersion == (EImageProcessingVersion.PRESETBAT)) )
                {
                    // The checkbox's enabled state and value stay as they were; only the return
                    // value reports the field as not applicable.
                    rc = false;
                }
                else // その他はすべて無効
                {
                    // The box is disabled but its checked state is left unchanged, and true is
                    // still returned.
                    chkGreen.Enabled = false;
                    rc = true;
                }
            }
            
            return rc;
        }
        #endregion

        #region private method
        /// <summary>
        /// Nothing is sent without subscribers. The value is 1 when the box is on and 0 otherwise,
        /// tagged with the id stored in m_chkId.
        /// </summary>
        void HandleStateChanged (object sender, EventArgs e)
        {
            NSButton check = sender as NSButton;

            if (AdjustParamChanged != null)
            {
                AdjustChangeParam param = new AdjustChangeParam();

                if (check.State == NSCellStateValue.On)
                {
                    param.usValue = (ushort)1;
                }
                else
                {
                    param.usValue = (ushort)0;
                }
                AdjustParamChanged(m_chkId, param);
            }
        }
        #endregion

        /// <summary>
        /// Takes effect on the checkbox at once and is remembered for the next AdjustParams, which
        /// may disable the box again if the field is missing.
        /// </summary>
        public void setGccEnabled( bool enable ){
            chkGreen.Enabled = enable;
            isEnable = enable;
        }
    }

}
