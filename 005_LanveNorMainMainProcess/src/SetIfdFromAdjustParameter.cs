using System;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// 保存画像のメーカーノート設定: puts the adjustment values an image was developed with into
    /// the maker-note entries of the IFD given to the JPEG and TIFF writers, the entries that
    /// SetAdjustmentParametersFileIO.AdjustmentParametersFileIOToStructFloatDataJpegTiff reads back.
    /// The colour or the monochrome values are written, after the process mode.
    /// </summary>
    public class SetIfdFromAdjustParameter
    {
        /// <summary>
        /// Image developed from a raw (X3F) file: the tone values and the noise reduction values.
        /// </summary>
        public void setIfdMakerNoteJpegTiffFromAdjustParam(Ifd ifd, ClassAdjustmentParameters clsAdjustParam, ImageFileInfo fileInfo)
        {
            setIfdJpegTiffFromAdjustParam(ifd, clsAdjustParam);

            if (EProcessMode.E_PROCESS_MODE_MONO == clsAdjustParam.eProcessMode)
            {
                addEntry(ifd, EmTagID.TAG_NOISEREDUCTIONLUMA, clsAdjustParam.srLumaNoiseMonochrome);
                addEntry(ifd, EmTagID.TAG_NOISEREDUCTIONBANDING, clsAdjustParam.srBandingNoiseMonochrome);
                addEntry(ifd, EmTagID.TAG_NOISEREDUCTIONRESIDUAL, clsAdjustParam.srResidualMonochrome);
            }
            else
            {
                addEntry(ifd, EmTagID.TAG_NOISEREDUCTIONCHROMA, clsAdjustParam.srChromaNoiseColor);
                addEntry(ifd, EmTagID.TAG_NOISEREDUCTIONLUMA, clsAdjustParam.srLumaNoiseColor);
                addEntry(ifd, EmTagID.TAG_NOISEREDUCTIONBANDING, clsAdjustParam.srBandingNoiseColor);
                addEntry(ifd, EmTagID.TAG_NOISEREDUCTIONRESIDUAL, clsAdjustParam.srResidualColor);
            }
        }

        /// <summary>
        /// Image developed from a JPEG or TIFF file: the tone values.
        /// </summary>
        public void setIfdJpegTiffFromAdjustParam(Ifd ifd, ClassAdjustmentParameters clsAdjustParam)
        {
            if (EProcessMode.E_PROCESS_MODE_MONO == clsAdjustParam.eProcessMode)
            {
                addEntry(ifd, EmTagID.TAG_EXPOSUREADJUSTMENT, clsAdjustParam.srExposureMonochrome);
                addEntry(ifd, EmTagID.TAG_MAKE_CONTRAST, clsAdjustParam.srContrastMonochrome);
                addEntry(ifd, EmTagID.TAG_SHADOW, clsAdjustParam.srShadowMonochrome);
                addEntry(ifd, EmTagID.TAG_HIGHLIGHT, clsAdjustParam.srHighlightMonochrome);
                addEntry(ifd, EmTagID.TAG_MAKE_SHARPNESS, clsAdjustParam.srSharpnessMonochrome);
                addEntry(ifd, EmTagID.TAG_FILLLIGHT, clsAdjustParam.srX3FillLightMonochrome);
            }
            else
            {
                addEntry(ifd, EmTagID.TAG_EXPOSUREADJUSTMENT, clsAdjustParam.srExposureColor);
                addEntry(ifd, EmTagID.TAG_MAKE_CONTRAST, clsAdjustParam.srContrastColor);
                addEntry(ifd, EmTagID.TAG_SHADOW, clsAdjustParam.srShadowColor);
                addEntry(ifd, EmTagID.TAG_HIGHLIGHT, clsAdjustParam.srHighlightColor);
                addEntry(ifd, EmTagID.TAG_MAKE_SATURATION, clsAdjustParam.srSaturationColor);
                addEntry(ifd, EmTagID.TAG_MAKE_SHARPNESS, clsAdjustParam.srSharpnessColor);
                addEntry(ifd, EmTagID.TAG_FILLLIGHT, clsAdjustParam.srX3FillLightColor);
            }
            addEntry(ifd, EmTagID.TAG_HIGHLIGHTBLENDLEVEL, clsAdjustParam.srHighlightCorrection);
        }

        /// <summary>
        /// One SRATIONAL entry (numerator, denominator); a value without a denominator is not
        /// written.
        /// </summary>
        private void addEntry(Ifd ifd, EmTagID tagId, ClassAdjustmentParameters.SRATIONAL srValue)
        {
            if (srValue.slDen == 0)
            {
                return;
            }
            IfdEntry entry = new IfdEntry();
            entry.tagId = (uint)tagId;
            entry.fieldType = EmFieldType.SRATIONAL;
            entry.count = 1;
            entry.valueSize = 8;
            entry.Value.Add(srValue.slNum);
            entry.Value.Add(srValue.slDen);
            ifd.addEntry(entry);
        }
    }
}
