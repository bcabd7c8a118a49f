/*
 * Tracks which sample picker a review window should show, and falls back to auto colour whenever
 * the current process mode or capability data cannot support the wanted picker. The first
 * getPickerStatus call takes its answer from RevWindowPreference through getInitPickerStatus and
 * copies those preferences into the instance fields. Later calls work only from the fields, which
 * setPickerStatus updates. savePickerStatus writes only to RevWindowPreference, so the window
 * state and the saved preference change separately.
 */
using LanveNor.Common;

namespace LanveNor.Ui.Common
{
    public class ReviewWindowParam
    {
        /// <summary>
        /// Stays false until the first getPickerStatus call. setPickerStatus does not set it, so a
        /// picker set before that first call is overwritten when the preferences are copied in.
        /// </summary>
        public bool bPicerInit { get; set; }
        /// <summary>
        /// While true, getPickerStatus ignores eGrayPointMode and picks an exposure picker, or auto
        /// colour if the process mode's capability is missing.
        /// </summary>
        public bool bExposurePickerMode { get; set; }
        public E_SELF_ADJ eGrayPointMode { get; set; }

        public ReviewWindowParam()
        {
            bPicerInit = false;
            bExposurePickerMode = false;
            eGrayPointMode = E_SELF_ADJ.E_SELF_ADJ_AUTO_COLOR;
        }

        /// <summary>
        /// Before the first call completes, the result comes from the saved preferences. After
        /// that, it comes from the exposure flag or the remembered gray-point picker, always
        /// checked again against the current process mode and capability.
        /// </summary>
        public E_SELF_ADJ getPickerStatus(EProcessMode eProcMode, Manager.ImageProcessingManager.ClassDllCapabilityData clsCapability)
        {
            E_SELF_ADJ eStatus = eGrayPointMode;

            if (bPicerInit == false)
            {

                eStatus = getInitPickerStatus(eProcMode, clsCapability);

                // The saved preferences are copied into the fields, so a later call starts from
                // the remembered picker.
                bExposurePickerMode = RevWindowPreference.bExposurePickerMode;
                eGrayPointMode = RevWindowPreference.eGrayPointMode;
                bPicerInit = true;
            }
            else
            {
                // The exposure picker has to be supported by the current mode's capability check:
                // black-and-white exposure for mono, colour exposure for colour. For a process
                // mode that is neither, eStatus keeps eGrayPointMode and is returned without the
                // switch below checking it.
                if (bExposurePickerMode)
                {
                    if (eProcMode == EProcessMode.E_PROCESS_MODE_MONO)
                    {
                        if (!clsCapability.IsSpecialUiBwExposure())
                        {
                            eStatus = E_SELF_ADJ.E_SELF_ADJ_AUTO_COLOR;
                        }
                        else
                        {
                            eStatus = E_SELF_ADJ.E_SELF_ADJ_EXPOSURE_MONOCHROME;
                        }
                    }
                    else if (eProcMode == EProcessMode.E_PROCESS_MODE_COLOR)
                    {
                        if (!clsCapability.IsSpecialUiColorExposure())
                        {
                            eStatus = E_SELF_ADJ.E_SELF_ADJ_AUTO_COLOR;
                        }
                        else
                        {
                            eStatus = E_SELF_ADJ.E_SELF_ADJ_EXPOSURE_COLOR;
                        }
                    }
                    return eStatus;
                }

                // An exposure value left in eGrayPointMode becomes auto colour, because exposure
                // is signalled by the flag instead. Colour balance and defringe survive only if
                // the capability allows them and the mode is not mono. For example, defringe in
                // mono mode gives auto colour.
                switch (eStatus)
                {
                    case E_SELF_ADJ.E_SELF_ADJ_EXPOSURE_COLOR:
                    case E_SELF_ADJ.E_SELF_ADJ_EXPOSURE_MONOCHROME:
                        eStatus = E_SELF_ADJ.E_SELF_ADJ_AUTO_COLOR;
                        break;
                    case E_SELF_ADJ.E_SELF_ADJ_COLOR_BALANCE:
                        if (!(clsCapability.IsSpecialUiColorAdjust() && eProcMode != EProcessMode.E_PROCESS_MODE_MONO))
                        {
                            eStatus = E_SELF_ADJ.E_SELF_ADJ_AUTO_COLOR;
                        }
                        break;
                    case E_SELF_ADJ.E_SELF_ADJ_DEFRINGE:
                        if (!(clsCapability.IsSpecialUiDefringe() && eProcMode != EProcessMode.E_PROCESS_MODE_MONO))
                        {
                            eStatus = E_SELF_ADJ.E_SELF_ADJ_AUTO_COLOR;
                        }
                        break;
                    default:
                        eStatus = E_SELF_ADJ.E_SELF_ADJ_AUTO_COLOR;
                        break;
                }
            }

            return eStatus;
        }

        /// <summary>
        /// Choosing an exposure picker only sets the flag and leaves eGrayPointMode alone, so
        /// turning exposure off later returns to the earlier gray-point picker. Any other picker
        /// resets eGrayPointMode only in colour mode. For example, a remembered defringe plus a set
        /// of auto colour in mono leaves defringe stored; getPickerStatus then filters it to auto
        /// colour while in mono.
        /// </summary>
        public void setPickerStatus(EProcessMode eProcMode, E_SELF_ADJ ePicker)
        {
            switch (ePicker)
            {
                case E_SELF_ADJ.E_SELF_ADJ_EXPOSURE_COLOR:
                case E_SELF_ADJ.E_SELF_ADJ_EXPOSURE_MONOCHROME:
                    bExposurePickerMode = true;
                    break;
                case E_SELF_ADJ.E_SELF_ADJ_COLOR_BALANCE:
                case E_SELF_ADJ.E_SELF_ADJ_DEFRINGE:
                    bExposurePickerMode = false;
                    eGrayPointMode = ePicker;
                    break;
                default:
                    bExposurePickerMode = false;
                    if (eProcMode == EProcessMode.E_PROCESS_MODE_COLOR)
                    {
                        eGrayPointMode = E_SELF_ADJ.E_SELF_ADJ_AUTO_COLOR;
                    }
                    break;
            }

        }
        /// <summary>
        /// Writes the preferences that the first getPickerStatus call of a window reads. Unlike
        /// setPickerStatus, the default case stores the given picker whatever the process mode.
        /// </summary>
        public void savePickerStatus(Manager.ImageProcessingManager.ClassDllCapabilityData clsCapability,
             E_SELF_ADJ ePicker)
        {
            switch (ePicker)
            {
                case E_SELF_ADJ.E_SELF_ADJ_EXPOSURE_COLOR:
                case E_SELF_ADJ.E_SELF_ADJ_EXPOSURE_MONOCHROME:
                    RevWindowPreference.bExposurePickerMode = true;
                    break;
                case E_SELF_ADJ.E_SELF_ADJ_COLOR_BALANCE:
                case E_SELF_ADJ.E_SELF_ADJ_DEFRINGE:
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
        /// Applies the same exposure and capability rules as the later-call branch of
        /// getPickerStatus, but reads them from RevWindowPreference and leaves the instance fields
        /// untouched. Both copies of the rules have to change together, or the first call and later
        /// calls will choose different pickers.
        /// </summary>
        private E_SELF_ADJ getInitPickerStatus(EProcessMode eProcMode,
           Manager.ImageProcessingManager.ClassDllCapabilityData clsCapability)
        {

            bool bExpMode = RevWindowPreference.bExposurePickerMode;
            E_SELF_ADJ ePickerPrefer = RevWindowPreference.eGrayPointMode;
            E_SELF_ADJ eStatus = ePickerPrefer;
            if (bExpMode)
            {
                if (eProcMode == EProcessMode.E_PROCESS_MODE_MONO)
                {
                    if (!clsCapability.IsSpecialUiBwExposure())
                    {
                        eStatus = E_SELF_ADJ.E_SELF_ADJ_AUTO_COLOR;
                    }
                    else
                    {
                        eStatus = E_SELF_ADJ.E_SELF_ADJ_EXPOSURE_MONOCHROME;
                    }
                }
                else if (eProcMode == EProcessMode.E_PROCESS_MODE_COLOR)
                {
                    if (!clsCapability.IsSpecialUiColorExposure())
                    {
                        eStatus = E_SELF_ADJ.E_SELF_ADJ_AUTO_COLOR;
                    }
                    else
                    {
                        eStatus = E_SELF_ADJ.E_SELF_ADJ_EXPOSURE_COLOR;
                    }
                }
                return eStatus;
            }
            // The switch filters the saved gray-point picker just as getPickerStatus filters
            // eGrayPointMode, turning any unsupported or unknown value into auto colour.
            switch (ePickerPrefer)
            {
                case E_SELF_ADJ.E_SELF_ADJ_EXPOSURE_COLOR:
                case E_SELF_ADJ.E_SELF_ADJ_EXPOSURE_MONOCHROME:
                    ePickerPrefer = E_SELF_ADJ.E_SELF_ADJ_AUTO_COLOR;
                    break;
                case E_SELF_ADJ.E_SELF_ADJ_COLOR_BALANCE:
                    if (!(clsCapability.IsSpecialUiColorAdjust() && eProcMode != EProcessMode.E_PROCESS_MODE_MONO))
                    {
                        ePickerPrefer = E_SELF_ADJ.E_SELF_ADJ_AUTO_COLOR;
                    }
                    break;
                case E_SELF_ADJ.E_SELF_ADJ_DEFRINGE:
                    if (!(clsCapability.IsSpecialUiDefringe() && eProcMode != EProcessMode.E_PROCESS_MODE_MONO))
                    {
                        ePickerPrefer = E_SELF_ADJ.E_SELF_ADJ_AUTO_COLOR;
                    }
                    break;
                default:
                    ePickerPrefer = E_SELF_ADJ.E_SELF_ADJ_AUTO_COLOR;
                    break;
            }
            eStatus = ePickerPrefer;
            return eStatus;
        }
    }
}
