/*
 * Manages a combo-box drop-down that lists either white balance presets or color modes.
 * AwakeFromNib picks the data source from the type passed to the constructor; nib-created
 * instances keep WHITEBALANCE, the zero value. AdjustParams loads a parameter set into the list,
 * and user selections raise AdjustParamChanged with the value behind the chosen row. Certain
 * selected values are swapped for the recorded original value. Capability rebuilds the color-mode
 * list from that original value, so ColorModeOriginalValue should be set before Capability is
 * called.
 */
using System;

using Foundation;
using AppKit;

using LanveNor.Common;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Utilities;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Control
{
    [Register("DropDownlistCtrlController")]
    public class DropDownlistCtrlController : NSViewController
    {
		public enum TYPES : uint{
			WHITEBALANCE 	= 	0,
			COLORMODE 		= 	1,
		}
        private TYPES m_type;
        /// <summary>
        /// False while the selection is changed in code; HandleSelectionChanged raises nothing
        /// until it is true again.
        /// </summary>
        private bool m_bInitialized;
        private EAdjustmentParameters m_id;
        private DropDownDataSource m_dataSource;
        private EColorMode m_eColorModeOriginalValue;
        private EWhiteBalancePreset m_eWhiteBalanceOriginalValue;
        private ClassDllCapabilityData m_capability;
        /// <summary>
        /// The pending delayed reselect; any earlier timer is invalidated before a new one starts,
        /// so at most one is kept.
        /// </summary>
        private NSTimer m_Timer;

        [Outlet]
        private CtmDropDownlist lst { get; set; }

        public DropDownlistCtrlController(IntPtr handle) : base(handle)
        {
            Initialize ();
        }
        [Export ("initWithCoder:")]
        public DropDownlistCtrlController(NSCoder coder) : base(coder)
        {
            Initialize ();
        }
        public DropDownlistCtrlController(TYPES type) : base("DropDownlistCtrl", NSBundle.MainBundle)
        {
            Initialize ();
            // Set after Initialize and before the nib loads, so AwakeFromNib sees the requested
            // type.
            this.m_type = type;
        }
        void Initialize()
        {
            m_dataSource = null;
            m_bInitialized = false;
            m_eColorModeOriginalValue = (EColorMode)0x0000;
            m_eWhiteBalanceOriginalValue = (EWhiteBalancePreset)0x0000;
        }
        public new DropDownlistCtrl View {
			get 
			{
				return (DropDownlistCtrl)base.View;
			}
		}
		public override void AwakeFromNib ()
        {
            base.AwakeFromNib ();
			if( TYPES.WHITEBALANCE == m_type ) {
                m_dataSource = new WhiteBalanaceDataSource();
                this.lst.UsesDataSource = true;
                this.lst.DataSource = m_dataSource;
			} else {
                m_dataSource = new ColorModeDataSource();
                this.lst.UsesDataSource = true;
                this.lst.DataSource = m_dataSource;
			}
			
			this.lst.SelectionChanged += new EventHandler(HandleSelectionChanged);
        }
        protected override void Dispose (bool disposing)
        {
			// A new delegate instance still removes the earlier one, because delegates compare
			// equal by target and method.
			this.lst.SelectionChanged -= new EventHandler(HandleSelectionChanged);
            this.View.Dispose();
            ReleaseDesignerOutlets ();
            
            base.Dispose (disposing);
        }
        private void ReleaseDesignerOutlets()
        {
            if ( null != this.lst ) {
                this.lst.Dispose();
                this.lst = null;
            }
        }
		/// <summary>
		/// Works in list indices, not in the enum values the data source maps them to.
		/// </summary>
		public nint IntValue
		{	
			get { return this.lst.SelectedIndex; }
			set {
				this.lst.SelectItem((nint)value);
			}
		}
		
		public EAdjustmentParameters Id
		{
		    get { return m_id; }
		    private set { m_id = value; }
		}
		
        public EColorMode ColorModeOriginalValue
        {
            set { this.m_eColorModeOriginalValue = value; }
        }

        public EWhiteBalancePreset WhiteBalanceOriginalValue
        {
            set { this.m_eWhiteBalanceOriginalValue = value; }
        }
		
		public Boolean AdjustParams( ClassAdjustmentParameters value )
		{
			bool enabled = false;
			EAdjustmentParameters id;
			if( TYPES.WHITEBALANCE == m_type ) {
                id = EAdjustmentParameters.ACID_WHITEBALANCEPRESET;
				// For white balance, the list is enabled exactly when the field is present, and
				// that is also the return value.
				enabled = lst.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg( value, id );
				
			} else {
                 id = EAdjustmentParameters.ACID_COLORMODE;
                // For color mode, the list also needs a supported process version. If the field is
                // absent, the list's enabled state is left as it was, while the return value still
                // reports only whether the field is present.
                if( enabled = SetAdjustmentParameters.IsFieldPresentsOrg( value, EAdjustmentParameters.ACID_COLORMODE ) )
                {
                    lst.Enabled = LanveNor.Main.MainProcess.MainProcess.getInstance().checkColorModeProcessVersion(value.eProcessVersion);
                }
			}
			// Cleared so the selections below do not raise AdjustParamChanged.
			m_bInitialized = false;
			if( lst.Enabled )
			{
				if( TYPES.WHITEBALANCE == m_type )
				{
                    int eWhiteBalanceIndex = (int)value.eWhiteBalancePreset;
					int index = m_dataSource.IndexOfValue (eWhiteBalanceIndex);
                    // A value not found in the data source gives an out-of-range index, which
                    // leaves the current selection unchanged.
                    if ((0 <= index) && (index < lst.Count))
                    {
						lst.SelectItem((nint)index);
					}
                }
				else
				{
					int eColorModeIndex = (ushort)value.eColorMode;
					int index = m_dataSource.IndexOfValue (eColorModeIndex);
					if( (0<=index) && (index < lst.Count) )
					{
						lst.SelectItem((nint)index);
					}
				}
                // Id is updated only when the list is enabled.
                Id = id;
			} 
            m_bInitialized = true;
			return enabled;
		}
		private void HandleSelectionChanged(object sender, EventArgs e)
		{
            if (null != AdjustParamChanged && m_bInitialized)
            {
				NSComboBox cmbox = sender as NSComboBox;
				
                AdjustChangeParam param = new AdjustChangeParam();
                param.iValue = m_dataSource.ValueAt((int)cmbox.SelectedIndex);
                if (TYPES.WHITEBALANCE == m_type)
                {
                    // A selected white balance value of 8 is replaced by the recorded original
                    // preset. The row is reselected with the flag cleared, so the event carries
                    // the original value instead.
                    if( (ushort)(param.iValue) == (ushort)8 )
                    {
                        int eWhiteBalanceIndex = (int)m_eWhiteBalanceOriginalValue;
						int index = m_dataSource.IndexOfValue (eWhiteBalanceIndex);
	                    if ((0 <= index) && (index < lst.Count))
	                    {
	                        m_bInitialized = false;
	                        cmbox.SelectItem((nint)index);
							param.iValue = m_dataSource.ValueAt (index);
	                        m_bInitialized = true;
	                    }
                    }
                }
                else
                {
                    // Likewise, a color mode value of 0 is replaced by the original color mode.
                    if( (ushort)(param.iValue) == (ushort)0x0000 )
                    {
						int eColorModeIndex = (ushort)m_eColorModeOriginalValue;
						int index = m_dataSource.IndexOfValue (eColorModeIndex);
	                    if( (0<=index) && (index < lst.Count) )
	                    {
	                        m_bInitialized = false;
	                        cmbox.SelectItem((nint)index);
                            param.iValue = m_dataSource.ValueAt(index);
	                        m_bInitialized = true;
	                    }
                    }
                }
                
                AdjustParamChanged(Id, param);
                // Runs for either type. When an original color mode is recorded and the selected
                // row's text equals the MESSAGE_34 string, the original color mode is reselected
                // after 0.5 s.
                if( (ushort)0x0000 != (ushort)this.m_eColorModeOriginalValue )
                {
                    StringTxtData stringTxt = Utility.GetStringTxt4Control(StringTextEnums.MESSAGE_34.ToString());
                    if( null != stringTxt && m_dataSource.IndexOfItem (cmbox, stringTxt.Text) == (int)cmbox.SelectedIndex )
                    {
                        if (null != m_Timer)
                        {
                            m_Timer.Invalidate();
                            m_Timer.Dispose();
                        }
                        m_Timer = NSTimer.CreateRepeatingScheduledTimer(0.5f, delegate(NSTimer obj) { timerDelayDisplayChange_Tick(sender); });
                    }
                }
			}
		}
        private void timerDelayDisplayChange_Tick(Object sender )
        {
            // The repeating timer is stopped on its first tick, so the reselect happens once.
            if (null != m_Timer)
            {
                m_Timer.Invalidate();
                m_Timer.Dispose();
                m_Timer = null;
            }

            LanveNorUtility.Log("@@@ timer fired "  );
			NSComboBox cmbox = sender as NSComboBox;
			int index = m_dataSource.IndexOfValue ((ushort)m_eColorModeOriginalValue);
			cmbox.SelectItem ((nint)index);
        }
        public Boolean Capability(ClassDllCapabilityData capbility)
		{
            m_capability = capbility;
            // Only the color-mode list depends on capability: the old source is disposed and
            // replaced by one built from the capability's color modes and the original value.
            // Always returns true.
            if (TYPES.WHITEBALANCE != m_type)
			{
                m_dataSource.Dispose();
                m_dataSource = new ColorModeDataSource(m_capability.usColorMode, m_eColorModeOriginalValue);
                this.lst.DataSource = m_dataSource;
            }
			
			return true;
		}
		internal event AdjustParamChangedEventHandler AdjustParamChanged;
	}

}
