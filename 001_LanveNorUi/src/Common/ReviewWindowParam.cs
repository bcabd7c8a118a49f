using LanveNor.Common;

namespace LanveNor.Ui.Common
{
    /// <summary>
    /// Holds the review window's picker choice for one session. The exposure flag and the
    /// gray-point mode are kept apart so that leaving exposure mode can restore the last colour
    /// adjust or defringe picker.
    /// </summary>
    public class ReviewWindowParam
    {
        public bool bPicerInit { get; set; }
        public bool bExposurePickerMode { get; set; }
        public E_SELF_ADJ eGrayPointMode { get; set; }

        public ReviewWindowParam()
        {
            bPicerInit = false;
            bExposurePickerMode = false;
            eGrayPointMode = E_SELF_ADJ.eDefault;
        }

        /// <summary>
        /// Returns the picker to show for the given process mode, falling back to eDefault whenever
        /// the capability data does not offer the remembered tool.
        /// </summary>
        public E_SELF_ADJ getPickerStatus(EProcessMode eProcMode, Manager.ImageProcessingManager.ClassDllCapabilityData clsCapability)
        {
            E_SELF_ADJ eStatus = eGrayPointMode;

            // The first call seeds the state from the saved preferences. Later calls use only the
            // in-memory fields, so preference changes made after that are not picked up.
            if (bPicerInit == false)
            {

                eStatus = getInitPickerStatus(eProcMode, clsCapability);

                // The result of this first call is not written back to eGrayPointMode, so a later
                // call still starts from the constructor's eDefault unless setPickerStatus has
                // run.
                bPicerInit = true;
            }
            else
            {
                // Exposure mode wins over the gray-point mode. A process mode that is neither BW
                // nor Color returns the stored gray-point mode unchanged.
                if (bExposurePickerMode)
                {
                    if (eProcMode == EProcessMode.EPM_BW)
                    {
                        if (!clsCapability.IsSpecialUiBwExposure())
                        {
                            eStatus = E_SELF_ADJ.eDefault;
                        }
                        else
                        {
                            eStatus = E_SELF_ADJ.eBwManualExposure;
                        }
                    }
                    else if (eProcMode == EProcessMode.EPM_Color)
                    {
                        if (!clsCapability.IsSpecialUiColorExposure())
                        {
                            eStatus = E_SELF_ADJ.eDefault;
                        }
                        else
                        {
                            eStatus = E_SELF_ADJ.eManualExposure;
                        }
                    }
                    return eStatus;
                }

                // Only color adjust and defringe survive here, and only outside BW mode. Exposure
                // values stored in eGrayPointMode are never shown while the exposure flag is off.
                switch (eStatus)
                {
                    case E_SELF_ADJ.eManualExposure:
                    case E_SELF_ADJ.eBwManualExposure:
                        eStatus = E_SELF_ADJ.eDefault;
                        break;
                    case E_SELF_ADJ.eColorAdjust:
                        if (!(clsCapability.IsSpecialUiColorAdjust() && eProcMode != EProcessMode.EPM_BW))
                        {
                            eStatus = E_SELF_ADJ.eDefault;
                        }
                        break;
                    case E_SELF_ADJ.eDefringe:
                        if (!(clsCapability.IsSpecialUiDefringe() && eProcMode != EProcessMode.EPM_BW))
                        {
                            eStatus = E_SELF_ADJ.eDefault;
                        }
                        break;
                    default:
                        eStatus = E_SELF_ADJ.eDefault;
                        break;
                }
            }

            return eStatus;
        }

        /// <summary>
        /// Records the user's pick in memory only; savePickerStatus persists it.
        /// </summary>
        public void setPickerStatus(EProcessMode eProcMode, E_SELF_ADJ ePicker)
        {
            switch (ePicker)
            {
                // Choosing exposure keeps eGrayPointMode, so switching exposure off brings back
                // the earlier gray-point picker.
                case E_SELF_ADJ.eManualExposure:
                case E_SELF_ADJ.eBwManualExposure:
                    bExposurePickerMode = true;
                    break;
                case E_SELF_ADJ.eColorAdjust:
                case E_SELF_ADJ.eDefringe:
                    bExposurePickerMode = false;
                    eGrayPointMode = ePicker;
                    break;
                default:
                    bExposurePickerMode = false;
                    // A default pick clears the gray-point mode only in Color mode, so a BW
                    // session does not lose the colour picker chosen earlier.
                    if (eProcMode == EProcessMode.EPM_Color)
                    {
                        eGrayPointMode = E_SELF_ADJ.eDefault;
                    }
                    break;
            }

        }
        /// <summary>
        /// Persists the pick to the preferences. Unlike setPickerStatus, the default branch stores
        /// ePicker even in BW mode, and the process mode is not taken into account.
        /// </summary>
        public void savePickerStatus(Manager.ImageProcessingManager.ClassDllCapabilityData clsCapability,
             E_SELF_ADJ ePicker)
        {
            switch (ePicker)
            {
                case E_SELF_ADJ.eManualExposure:
                case E_SELF_ADJ.eBwManualExposure:
                    RevWindowPreference.bExposurePickerMode = true;
                    break;
                case E_SELF_ADJ.eColorAdjust:
                case E_SELF_ADJ.eDefringe:
                    RevWindowPreference.bExposurePickerMode = false;
                    RevWindowPreference.eGrayPointMode = ePicker;
                    break;
                default:
                    RevWindowPreference.bExposurePickerMode = false;
                    RevWindowPreference.eGrayPointMode = ePicker;
                    break;
            }

        }
        /// <summary>
        /// Same filtering as the later path of getPickerStatus, but read from the saved
        /// preferences. Keep both in step when adding a picker kind.
        /// </summary>
        private E_SELF_ADJ getInitPickerStatus(EProcessMode eProcMode,
           Manager.ImageProcessingManager.ClassDllCapabilityData clsCapability)
        {

            bool bExpMode = RevWindowPreference.bExposurePickerMode;
            E_SELF_ADJ ePickerPrefer = RevWindowPreference.eGrayPointMode;
            E_SELF_ADJ eStatus = ePickerPrefer;
            if (bExpMode)
            {
                if (eProcMode == EProcessMode.EPM_BW)
                {
                    if (!clsCapability.IsSpecialUiBwExposure())
                    {
                        eStatus = E_SELF_ADJ.eDefault;
                    }
                    else
                    {
                        eStatus = E_SELF_ADJ.eBwManualExposure;
                    }
                }
                else if (eProcMode == EProcessMode.EPM_Color)
                {
                    if (!clsCapability.IsSpecialUiColorExposure())
                    {
                        eStatus = E_SELF_ADJ.eDefault;
                    }
                    else
                    {
                        eStatus = E_SELF_ADJ.eManualExposure;
                    }
                }
                return eStatus;
            }
            switch (ePickerPrefer)
            {
                case E_SELF_ADJ.eManualExposure:
                case E_SELF_ADJ.eBwManualExposure:
                    ePickerPrefer = E_SELF_ADJ.eDefault;
                    break;
                case E_SELF_ADJ.eColorAdjust:
                    if (!(clsCapability.IsSpecialUiColorAdjust() && eProcMode != EProcessMode.EPM_BW))
                    {
                        ePickerPrefer = E_SELF_ADJ.eDefault;
                    }
                    break;
                case E_SELF_ADJ.eDefringe:
                    if (!(clsCapability.IsSpecialUiDefringe() && eProcMode != EProcessMode.EPM_BW))
                    {
                        ePickerPrefer = E_SELF_ADJ.eDefault;
                    }
                    break;
                default:
                    ePickerPrefer = E_SELF_ADJ.eDefault;
                    break;
            }
            eStatus = ePickerPrefer;
            return eStatus;
        }
    }
}
