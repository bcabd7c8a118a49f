/*
 * Adapts the Windows-forms progress callback, which takes a percentage and an objData pointer, to
 * the engine's one-argument progress callback. Each public method here wraps the caller's callback
 * with formsProgress. It then passes that wrapper and the rest of its arguments to the same-named
 * overload that takes a funcProgressBarPtr. That lets forms code use the editing, retry and
 * eyedropper calls with its own callback shape.
 */
using System;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Main.MainProcess
{
    public partial class MainProcess
    {
        /// <summary>
        /// The engine's progress callback made from the Windows forms' one, which also takes objData.
        /// </summary>
        private static funcProgressBarPtr formsProgress(funcPtrPercentage progressBarCallBack, IntPtr objData)
        {
            // The lambda captures both arguments, so an engine report of 40 becomes
            // progressBarCallBack(40, objData); a null callback yields null, so the engine gets no
            // progress delegate at all.
            return (progressBarCallBack == null) ? null : new funcProgressBarPtr(iPercentage => progressBarCallBack(iPercentage, objData));
        }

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
            // The wrapper is built anew on each call and carries this call's objData.
            funcProgressBarPtr progress = formsProgress(progressBarCallBack, objData);
            // Since progress is a funcProgressBarPtr, overload resolution picks the engine
            // overload here, not this method again.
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
            // Same wrapping as the plain overload; objData is bound into the delegate, not passed
            // on.
            funcProgressBarPtr progress = formsProgress(progressBarCallBack, objData);
            // clsAutoAdjustmentParameters is passed by ref, so any object the inner overload
            // assigns to it reaches this method's caller.
            return this.getEditImage(eRpEventId, clsAdjustmentParameters, fileInfo, progress, imageEditEndCallBack, cpInputImage, cpLensInfo, rcInputImagePixel, filterMode, ref clsAutoAdjustmentParameters, oRevForm);
        }

        /// <summary>
        /// 編集画像の取得（ウィンドウ、フィルター指定、Windows フォームの進捗コールバック）.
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
                                Object oRevForm,
                                EmFilterMode mode)
        {
            // Differs from the filter overload above only in taking oRevForm before the filter
            // mode and having no auto-adjustment parameter.
            funcProgressBarPtr progress = formsProgress(progressBarCallBack, objData);
            // The argument order oRevForm, mode selects the matching inner overload; swapping them
            // would pick a different signature or fail to compile.
            return this.getEditImage(eRpEventId, clsAdjustmentParameters, fileInfo, progress, imageEditEndCallBack, cpInputImage, cpLensInfo, rcInputImagePixel, oRevForm, mode);
        }

        /// <summary>
        /// 初めの要求の退避（Windows フォームの進捗コールバック）.
        /// </summary>
        public void setOrDerParamFirstRetry(ClassAdjustmentParameters clsAdjustmentParameters,
                                            ImageFileInfo fileInfo,
                                            funcPtrPercentage progressBarCallBack,
                                            IntPtr objData,
                                            funcImageEditEndPtr imageEditEndCallBack,
                                            IntPtr cpInputImage,
                                            IntPtr cpLensInfo,
                                            stRECT rcInputImagePixel,
                                            EmFilterMode filterMode,
                                            ClassAdjustmentParameters clsAutoAdjustmentParameters,
                                            Object oRevForm)
        {
            // Wrapped the same way, so the retry later reports progress with this objData.
            funcProgressBarPtr progress = formsProgress(progressBarCallBack, objData);
            // Unlike getEditImage's filter overload, clsAutoAdjustmentParameters goes by value
            // here, so the caller's reference is not replaced.
            this.setOrDerParamFirstRetry(clsAdjustmentParameters, fileInfo, progress, imageEditEndCallBack, cpInputImage, cpLensInfo, rcInputImagePixel, filterMode, clsAutoAdjustmentParameters, oRevForm);
        }

        /// <summary>
        /// 編集画像の取得（スポイト指定、Windows フォームの進捗コールバック）.
        /// </summary>
        public int getEditImage(ClassAdjustmentParameters clsAdjustmentParameters,
                                ImageFileInfo fileInfo,
                                funcPtrPercentage progressBarCallBack,
                                funcImageEditEndPtr imageEditEndCallBack,
                                IntPtr cpInputImage,
                                IntPtr cpLensInfo,
                                stRECT rcInputImagePixel,
                                E_SELF_ADJ eType,
                                ushort usPositionX,
                                ushort usPositionY)
        {
            // This overload has no objData parameter, so every progress report reaches the forms
            // callback with IntPtr.Zero.
            funcProgressBarPtr progress = formsProgress(progressBarCallBack, IntPtr.Zero);
            // The eyedropper type and the X/Y pixel position pass through unchanged.
            return this.getEditImage(clsAdjustmentParameters, fileInfo, progress, imageEditEndCallBack, cpInputImage, cpLensInfo, rcInputImagePixel, eType, usPositionX, usPositionY);
        }
    }
}
