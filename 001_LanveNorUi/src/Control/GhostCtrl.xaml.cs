using Microsoft.Maui.Controls.PlatformConfiguration;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Utilities;
using static LanveNor.Manager.ImageProcessingManager.SetAdjustmentParameters;
using static Microsoft.Maui.Controls.VisualElement;
using Microsoft.Maui.Controls;

namespace LanveNor.Ui.Control
{
    public partial class GhostCtrl : ContentView
    {
        /// <summary>
        /// Selects how AdjustParams treats the checkbox; only COLOR changes the checkbox, and MONO
        /// always returns false.
        /// </summary>
        public enum TYPES : uint
        {
            COLOR,
            MONO,
        }
        private bool m_bBatchDisplay;
        private TYPES m_type;
        internal event AdjustParamChangedEventHandler AdjustParamChanged;
        /// <summary>
        /// Parameter id sent with AdjustParamChanged. It is set only when AdjustParams finds the
        /// remove-colour field, so a click before that reports the enum's default value.
        /// </summary>
        EAdjustmentParameters m_chkId;
        /// <summary>
        /// Written only by setGccEnabled. It starts false, so until that is called AdjustParams
        /// shows the checkbox as disabled and checked.
        /// </summary>
        protected bool isEnable = false;

        /// <summary>
        /// The class constructor.
        /// </summary>
        public GhostCtrl()
        {
            //Create the UI elements.
            InitializeComponent();
            //Initialize settings.
            Initialize();
        }

        /// <summary>
        /// Initializes the local settings.
        /// </summary>
        private void Initialize()
        {
            //Default type is COLOR.
            m_type = TYPES.COLOR;
            //Adjustment Panel.
            //The batch fields don't have a border under normal Display state (not at batch Display).
            m_bBatchDisplay = false;
        }

        /// <summary>
        /// The method that is called when the iOS handler is changed. It is used instead of awakeFromNib in Xamarin.Mac.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="evt">The parameters of the event.</param>
        public void OnHandlerChanged(object sender, EventArgs evt)
        {
            //Connect the iOS native controls with this UI element.
            AwakeFromNib();
        }


        /// <summary>
        /// Connect the iOS native controls with this UI element.
        /// </summary>
        public void AwakeFromNib()
        {
            //Connect to the handler.
            chkGreen.Activated += HandleStateChanged;

            //20210607 Tooltip display add.
            chkGreen.ToolTip = Utility.GetStringTxt4Control(StringTextEnums.E_STR_TOOLTIP_ADJ_GHOST.ToString()).Text;
        }

        /// <summary>
        /// Disconnect from handlers.
        /// </summary>
        /// <param name="disposing">Value indicating whether this DLL is disposing.</param>
        protected void Dispose(bool disposing)
        {
            //Disconnect from handler.
            chkGreen.Activated -= HandleStateChanged;
        }

        /// <summary>
        /// Property gets/sets BatchDisplay.
        /// </summary>
        public bool BatchDisplay
        {
            // The getter is private, so other classes can only set the flag, and nothing in this
            // class reads it.
            private get
            {
                return m_bBatchDisplay;
            }

            set
            {
                m_bBatchDisplay = value;
            }
        }

        public TYPES Type
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }

        /// <summary>
        /// Gets the capability data.
        /// </summary>
        /// <param name="value"></param>
        public void CapabilityData(ClassDllCapabilityData value)
        {
        }

        /// <summary>
        /// Adjust the Processing parameters.
        /// </summary>
        /// <param name="value">The Adjustment params Value.</param>
        public bool AdjustParams(ClassAdjustmentParameters value)
        {
            bool b = false;

            // For MONO the checkbox is left as it is and the method returns false.
            if (m_type == TYPES.COLOR)
            {
                // The checkbox value is loaded only when the remove-colour field is present in the
                // parameters.
                if (IsFieldPresentsOrg(value, EAdjustmentParameters.EAdjP_GCRemoveColor))
                {
                    m_chkId = EAdjustmentParameters.EAdjP_GCRemoveColor;
                    // The stored value 1 means checked; any other value means unchecked.
                    if (value.usGCRemovalColor == 1)
                    {
                        chkGreen.State = true;
                    }
                    else
                    {
                        chkGreen.State = false;
                    }

                    //Grayの場合は、灰点消去 無効にする
                    if (isEnable)
                    {
                        chkGreen.Enabled = true;
                    }
                    else  
                    {
                        // When the correction is switched off, the box is always shown checked,
                        // whatever value was stored.
                        chkGreen.Enabled = false;
                        // This overrides the state set above, so the stored value does not show
                        // while the box is disabled.
                        chkGreen.State = true;
                    }
                    b = true;
                }
                else if (value.eProcessVersion == PhotoProImageProcessing.EImageProcClass.EIPC_RAW || value.eProcessVersion == PhotoProImageProcessing.EImageProcClass.EIPC_RAW_MONO)
                {//対象固有調整項目未設定だけでカット条件としてはいけない
                    //RAW の場合は、灰点消去 無効にする
                    b = false;
                }
                else  //RAW以外は常にチェックonの無効
                {
                    // For non-RAW input without the field, the box is disabled, its check state is
                    // left as it was, and the method returns true.
                    chkGreen.Enabled = false;
                    b = true;
                }
            }
            // True when this method has set the checkbox up for the given parameters, false when
            // it has not.
            return b;
        }

        /// <summary>
        /// Handles the event triggered by check was changed.
        /// </summary>
        /// <param name="sender">The object.</param>
        /// <param name="e">The parameters of the event.</param>
        private void HandleStateChanged(object sender, EventArgs e)
        {
            // The cast assumes the sender is a CtmCheckButton; only chkGreen is wired to this
            // handler.
            CtmCheckButton button = sender as CtmCheckButton;
            if (AdjustParamChanged != null)
            {
                Ui.AdustPalette.AdjustChangeParam cp = new Ui.AdustPalette.AdjustChangeParam();
                //Checked value.
                if (button.State)
                {
                    // Sent as 1 for checked and 0 for unchecked, the same encoding AdjustParams
                    // reads from usGCRemovalColor.
                    cp.usValue = 1;
                }
                else
                {
                    cp.usValue = 0;
                }
                //Notification of Adjust Param Change.
                AdjustParamChanged(m_chkId, cp);
                
            }
            
        }

        /// <summary>
        /// Sets the live enabled state and also stores it for the next AdjustParams call. Call it
        /// before AdjustParams so the stored value is applied.
        /// </summary>
        public void setGccEnabled(bool enable)
        {
            chkGreen.Enabled = enable;
            isEnable = enable;
        }
    }
}
