using System;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Main.MainProcess
{
    public partial class MainProcess
    {
        /// <summary>
        /// 編集画像の取得（Windows フォームの進捗コールバック：進捗と objData を受け取る形）.
        /// The progress reports go to progressBarCallBack together with objData.
        /// </summary>
        public int getEditImage(E_RPEventID eRpEventId,
                                ClassAdjustmentParameters clsAdjustmentParameters,
                                ImageFileInfo fileInfo,
                                funcPtrPercentage progressBarCallBack,
                                IntPtr objData,
                                funcImageEditEndPtr imageEditEndCallBack,
                                IntPtr cpInputImage,
                                IntPtr cpLensInfo,
                                stRECT rcInputImagePixel,
                                Object oRevForm)
        {
            funcProgressBarPtr progress = (progressBarCallBack == null) ? null : new funcProgressBarPtr(iPercentage => progressBarCallBack(iPercentage, objData));
            return this.getEditImage(eRpEventId, clsAdjustmentParameters, fileInfo, progress, imageEditEndCallBack, cpInputImage, cpLensInfo, rcInputImagePixel, oRevForm);
        }

        /// <summary>
        /// 編集画像の取得（フィルター指定、Windows フォームの進捗コールバック）.
        /// </summary>
        public int getEditImage(E_RPEventID eRpEventId,
                                ClassAdjustmentParameters clsAdjustmentParameters,
                                ImageFileInfo fileInfo,
                                funcPtrPercentage progressBarCallBack,
                                IntPtr objData,
                                funcImageEditEndPtr imageEditEndCallBack,
                                IntPtr cpInputImage,
                                IntPtr cpLensInfo,
                                stRECT rcInputImagePixel,
                                EmFilterMode filterMode,
                                ref ClassAdjustmentParameters clsAutoAdjustmentParameters,
                                Object oRevForm)
        {
            funcProgressBarPtr progress = (progressBarCallBack == null) ? null : new funcProgressBarPtr(iPercentage => progressBarCallBack(iPercentage, objData));
            return this.getEditImage(eRpEventId, clsAdjustmentParameters, fileInfo, progress, imageEditEndCallBack, cpInputImage, cpLensInfo, rcInputImagePixel, filterMode, ref clsAutoAdjustmentParameters, oRevForm);
        }
    }
}
