using System;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// 「イメージ編集実行スレッド」に渡すパラメータ
    /// (the parameters of one image-edit request, handed to funcImage and back to the caller's
    /// callbacks)
    /// </summary>
    public class FuncImagePram
    {
        /// <summary>
        /// Adjustment parameters of the request. Public fields, because the developing code hands
        /// them on by ref.
        /// </summary>
        public ClassAdjustmentParameters m_clsAdjustmentParameters;
        public ClassAdjustmentParameters m_clsAutoAdjustmentParameters;

        public ImageFileInfo fileInfo;
        public funcProgressBarPtr progressBarCallBack;
        public funcImageEditEndPtr imageEditEndCallBack;
        public IntPtr cpInputImage;
        public IntPtr cpLensInfo;
        public IntPtr cpOutputImage;
        public stRECT rcInputImagePixel;
        public EmFilterMode filterMode;
        public object RevForm;
        public E_SELF_ADJ pickerMode;
        public ushort pickerPositionX;
        public ushort pickerPositionY;
        public bool bNeedToneCurveHistogramUpdate;

        public FuncImagePram()
        {
            m_clsAdjustmentParameters = null;
            m_clsAutoAdjustmentParameters = null;
            fileInfo = null;
            progressBarCallBack = null;
            imageEditEndCallBack = null;
            cpInputImage = IntPtr.Zero;
            cpLensInfo = IntPtr.Zero;
            cpOutputImage = IntPtr.Zero;
            rcInputImagePixel = new stRECT();
            RevForm = null;
        }

        /// <summary>
        /// 画像調整パラメータ
        /// </summary>
        public ClassAdjustmentParameters clsAdjustmentParameters
        {
            set { m_clsAdjustmentParameters = value; }
            get { return m_clsAdjustmentParameters; }
        }

        /// <summary>
        /// 自動調整パラメータ
        /// </summary>
        public ClassAdjustmentParameters clsAutoAdjustmentParameters
        {
            set { m_clsAutoAdjustmentParameters = value; }
            get { return m_clsAutoAdjustmentParameters; }
        }

        /// <summary>
        /// Takes over every value of source. The adjustment parameters are cloned, so a later
        /// change to the source request does not reach this one.
        /// </summary>
        public void Copy(FuncImagePram source)
        {
            m_clsAdjustmentParameters = (source.m_clsAdjustmentParameters != null) ? source.m_clsAdjustmentParameters.clone() : null;
            m_clsAutoAdjustmentParameters = (source.m_clsAutoAdjustmentParameters != null) ? source.m_clsAutoAdjustmentParameters.clone() : null;
            fileInfo = source.fileInfo;
            progressBarCallBack = source.progressBarCallBack;
            imageEditEndCallBack = source.imageEditEndCallBack;
            cpInputImage = source.cpInputImage;
            cpLensInfo = source.cpLensInfo;
            cpOutputImage = source.cpOutputImage;
            rcInputImagePixel = source.rcInputImagePixel;
            filterMode = source.filterMode;
            RevForm = source.RevForm;
            pickerMode = source.pickerMode;
            pickerPositionX = source.pickerPositionX;
            pickerPositionY = source.pickerPositionY;
            bNeedToneCurveHistogramUpdate = source.bNeedToneCurveHistogramUpdate;
        }
    }
}
