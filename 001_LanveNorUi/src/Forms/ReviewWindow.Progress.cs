/*
 * Relays progress from image rendering to the review window's UI on the main thread, and does the
 * completion work when a render finishes. setProgressValue sends the percentage either to a
 * full-resolution dialog or to the progRender bar, and treats the value m_MP.iDll2AppCancelDoneID
 * as a cancel signal. At 100 or more it may rebuild the guide navigation image, then works out
 * whether to refresh the tone-curve histogram from flags carried over between calls.
 * updatePickerCursor is a polling loop that refreshes the picture box cursor until
 * _bCancelCursorWatch is set under lock4CursorWatch.
 */
using DownloadManager_MAUI;
using FileIOManager_MAUI;
using ImageProcessingManager_MAUI;
using MainProcess_MAUI;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Platform;
using MsgViewer;
using PreferenceManager_MAUI;
using NorvaTro.ExceptionCustom;
using NorvaTro.File;
using NorvaTro.MAUI;
using NorvaTro.Ui.Control;
using NorvaTro.Ui.Form;
using NorvaTro.Ui.Guide;
using NorvaTro.Ui.Utilities;
using LanveNor.Ui.MAUI;
using LanveNor.Common;
using LanveNor.File;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.Guide;
using LanveNor.Ui.Utilities;
using SkiaSharp;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;
using DoubleArray = System.Collections.Generic.List<double>;
using IntArray = System.Collections.Generic.List<int>;
using Point = Microsoft.Maui.Graphics.Point;
using Rect = Microsoft.Maui.Graphics.Rect;
using Size = Microsoft.Maui.Graphics.Size;

namespace LanveNor.Ui.Forms;

public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
{
    /// <summary>
    /// Called with a percentage and the render's parameters; param may be null, in which case only
    /// the progress display is updated.
    /// </summary>
    private void setProgressValue(int iPercentage, FuncImagePram param)
    {
        // All body work is marshalled to the main thread because it touches controls and window
        // state shared with the UI.
        UIKit.UIApplication.SharedApplication.InvokeOnMainThread(() =>
       {

           // While a full-resolution dialog exists and is not interrupted, progress goes to its
           // iStep and progRender is left untouched.
           if ((m_dialogFullResCtrl != null) && m_dialogFullResCtrl.isInterruptStart == false)
           {
               // A cancel value leaves iStep at its previous step.
               if (m_MP.iDll2AppCancelDoneID != iPercentage)    // ユーザーからのキャンセルではない
               {
                   m_dialogFullResCtrl.iStep = iPercentage;
               }
           }
           else if (progRender == null)
           {
               // With no dialog in use and no progress bar, the lambda exits here, so the
               // completion handling below is also skipped.
               return;
           }
           else if (m_MP.iDll2AppCancelDoneID != iPercentage)    // ユーザーからのキャンセルではない
           {
               // Maps the percentage onto the bar's 0 to 1 range; for example, 45 becomes 0.45.
               progRender.Progress = iPercentage / 100d;
           }
           else
           {
               progRender.Progress = 0;
               LanveNorUtility.Log("iPercentage[" + iPercentage.ToString() + "] m_cancelValue[" + m_cancelValue.ToString() + "]", false);
           }

           // Uses 100 or more, so any over-range completion value also triggers the completion
           // work.
           if (100 <= iPercentage)
           {
               MAUIUtility.WriteLine($"# iPercentage = {iPercentage}");

               if (param != null)
               {
                   // The navigation rebuild below runs only when at least one edge of
                   // rcLoupeLockImagePixel is negative.
                   if ((0 > param.clsAdjustmentParameters.rcLoupeLockImagePixel.top) || (0 > param.clsAdjustmentParameters.rcLoupeLockImagePixel.left)
                    || (0 > param.clsAdjustmentParameters.rcLoupeLockImagePixel.right) || (0 > param.clsAdjustmentParameters.rcLoupeLockImagePixel.bottom))
                   {
                       // Limited to the last active window, and skipped while the adjustment
                       // parameters are backed up or no base image is loaded.
                       if (this == LastActive && !m_bAdjustParamBackup && BaseImage != null)
                       {
                           bool bWarning = this.m_GuideCtlParam.bWarning;

                           // fRatio scales the rotated, aspect-applied base size down to BaseImage
                           // along its longer side. For example, with BaseImage at 1200x800 and a
                           // base size of 6000x4000, fSize is 6000 and fRatio is 1200/6000 = 0.2.
                           // It stays 1.0 if fSize is zero, which avoids dividing by zero.
                           float fRatio = 1.0f;
                           float fSize = (float)Math.Max(m_ImageBaseSizeOffRotateOnAspect.Width, m_ImageBaseSizeOffRotateOnAspect.Height);
                               if (BaseImage.Width > BaseImage.Height) {
                                   if (fSize != 0) { fRatio = this.BaseImage.Width / fSize; }
                               } else { if (fSize != 0) { fRatio = this.BaseImage.Height / fSize; } }

                           m_GuideCtlParam.createNaviImage(fRatio,
                                                           BaseImage,
                                                           param.clsAdjustmentParameters,
                                                           m_ImageBaseSizeOffRotateOnAspect);

                           // Records whether any white balance, exposure, shadow, highlight, black
                           // or white field is present in the parameters.
                           bool isExposureParam = false;
                           isExposureParam |= SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.WB);
                           isExposureParam |= SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.WB_K);
                           isExposureParam |= SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.GRGB);
                           isExposureParam |= SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.EXP);
                           isExposureParam |= SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.SHB);
                           isExposureParam |= SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.HLB);
                           isExposureParam |= SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.BLK);
                           isExposureParam |= SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.WHT);
                           bool isClampBlackWhite = SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.IPO_ADJUSTMENT_CLAMP_BLACK_WHITE);
                           bool isMkToneCurveSafeGuardOperated = SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.TONE_CURVE_RGB_SAFE_GUARD);

                           // The guide's source image is replaced whenever the designation is not
                           // 10. At 10 it is replaced only when an exposure-type field is present
                           // and neither the clamp nor the tone-curve safeguard field is.
                           if (10 != param.clsAdjustmentParameters.uiDevelopingDesignation
                               || (10 == param.clsAdjustmentParameters.uiDevelopingDesignation
                                   && isExposureParam == true && isClampBlackWhite == false && isMkToneCurveSafeGuardOperated == false))
                           {
                               // Holding Utility.m_CritSecBaseImage serialises this assignment
                               // with other code that takes the same lock. The finally block
                               // releases the lock even if the assignment throws.
                               System.Threading.Monitor.Enter(Utility.m_CritSecBaseImage);
                               try
                               {
                                   m_Guide.orgDlgImage = BaseImage;
                               }
                               catch (Exception e)
                               {
                                   System.Console.WriteLine(e.Message);
                               }
                               finally
                               {
                                   System.Threading.Monitor.Exit(Utility.m_CritSecBaseImage);
                               }
                           }
                           // The guide size is then reset to the current base image dimensions and
                           // pushed to m_Guide, whether or not the source image was replaced
                           // above.
                           m_GuideCtlParam.setSizeBaseImage(Rect.Zero, new Size(BaseImage.Width, BaseImage.Height));
                           m_Guide.setGuideNaviUpdate(m_GuideCtlParam);

                           // 仮想モニター表示専用の画面再描画
                           pictureBox.DispatchDispRectUpdated(visibleUpdate: false);

                       }
                   }

                   // isUpdate decides whether the tone-curve histogram is fetched and redrawn for
                   // this completion.
                   bool isUpdate = false;
                   // With designation 10 and quick-adjust parameters present, the histogram is not
                   // refreshed. Instead, the request flag is saved in m_bHistogramUpdateOnZoom so
                   // a later completion can merge it in.
                   if (10 == param.clsAdjustmentParameters.uiDevelopingDesignation && null != m_QuickAdjustParam)
                   {
                       isUpdate = false;
                       m_bPrevZoomDeveloping = true;    // 次回で使用するため
                       m_bHistogramUpdateOnZoom = param.bNeedToneCurveHistogramUpdate;
                       System.Console.WriteLine("isUpdate:{0}, m_bHistogramUpdate:{1}, m_bHistogramUpdateOnZoom:{2}, bNeedToneCurveH...:{3}, eNewRpOrder:{4}, eOldRpOrder:{5}",
                                                isUpdate,
                                                m_bHistogramUpdate,
                                                m_bHistogramUpdateOnZoom,
                                                param.bNeedToneCurveHistogramUpdate,
                                                m_MP.eNewRpOrder,
                                                m_MP.eOldRpOrder);
                   }
                   else
                   {
                       // When designation 9 follows a designation-10 completion, a histogram
                       // request saved during that completion is honoured here rather than lost.
                       if (m_bPrevZoomDeveloping && 9 == param.clsAdjustmentParameters.uiDevelopingDesignation)
                       {
                           // 直前フレームがズーム画像更新完了の場合は、通常画像更新のフラグをマージ
                           isUpdate = m_bHistogramUpdate || m_bHistogramUpdateOnZoom || param.bNeedToneCurveHistogramUpdate;
                       }
                       else
                       {
                           // Otherwise only the pending window flag and this render's own request
                           // count.
                           isUpdate = m_bHistogramUpdate || param.bNeedToneCurveHistogramUpdate;
                       }
                       System.Console.WriteLine("isUpdate:{0}, m_bHistogramUpdate:{1}, m_bHistogramUpdateOnZoom:{2}, bNeedToneCurveH...:{3}, eNewRpOrder:{4}, eOldRpOrder:{5}",
                                                isUpdate,
                                                m_bHistogramUpdate,
                                                m_bHistogramUpdateOnZoom,
                                                param.bNeedToneCurveHistogramUpdate,
                                                m_MP.eNewRpOrder,
                                                m_MP.eOldRpOrder);
                       // All carried-over flags are cleared here, so each pending request is
                       // consumed by at most one completion.
                       m_bPrevZoomDeveloping = false;   // リセットしておく
                       m_bHistogramUpdateOnZoom = false;   // リセットしておく
                       m_bHistogramUpdate = false;
                       m_MP.clearNeedToneCurveHistogramUpdateFlag();
                   }

                   if (3 == param.clsAdjustmentParameters.uiDevelopingDesignation)
                   {
                       // ステップ2条件が再現像の場合は、ステップ3のDLLから返却されるヒストグラムイメージは取得しない
                       isUpdate = false;
                   }

                   // Even when an update is due, the two listed process versions never fetch the
                   // histogram.
                   if (isUpdate &&
                       param.clsAdjustmentParameters.eProcessVersion != ClassAdjustmentParameters.EProcessVersion.DORTANEX_FILL_IN_MODEL_SIGMAFP_001 &&
                       param.clsAdjustmentParameters.eProcessVersion != ClassAdjustmentParameters.EProcessVersion.DORTANEX_FILL_IN_MODEL_SIGMAFP_002)
                   {
                       // iPhone対応に伴い、派生モデルのヒストグラムを取得しないように変更
                       System.IntPtr pToneCurveHistogram = System.IntPtr.Zero;
                       // Auto-adjustment results take precedence when present. In both cases the
                       // colour or monochrome histogram pointer is chosen by the current process
                       // mode.
                       if (param.clsAutoAdjustmentParameters != null)
                       {
                           pToneCurveHistogram =
                               (m_AdjustParam.eProcessMode == EProcessMode.COLOR) ?
                               param.clsAutoAdjustmentParameters.pToneCurveEditorHistogram :
                               param.clsAutoAdjustmentParameters.pToneCurveEditorHistogramMonochrome;
                       }
                       else
                       {
                           pToneCurveHistogram =
                               (m_AdjustParam.eProcessMode == EProcessMode.COLOR) ?
                               param.clsAdjustmentParameters.pToneCurveEditorHistogram :
                               param.clsAdjustmentParameters.pToneCurveEditorHistogramMonochrome;
                       }

                       // The native pointer is turned into m_pToneCurveHistogramData first, and
                       // the palette then redraws from that field, so the two calls must stay in
                       // this order.
                       setToneCurveHistogramData(pToneCurveHistogram);
                       m_AdjustPalette1Controller.UpdateHistgramImage(m_pToneCurveHistogramData);
                   }

                   // Cleared after every completion that carries parameters, whichever histogram
                   // path was taken.
                   isZoomMove = false;
               }

           }

           // Unlike the check above, this needs exactly 100. It resets the dialog step and
           // finishes the dialog only when the dialog was driving progress.
           if (100 == iPercentage && (null != m_dialogFullResCtrl && m_dialogFullResCtrl.isInterruptStart == false))
           {
               m_dialogFullResCtrl.iStep = 0;
               m_dialogFullResCtrl.FinishCtl();
           }
       });  // end :InvokeOnMainThread

    }

    /// <summary>
    /// Blocks the calling thread until _bCancelCursorWatch is set. The flag is read under
    /// lock4CursorWatch, so setting it under the same lock stops the loop at its next check.
    /// </summary>
    private void updatePickerCursor()
    {
        while (true)
        {
            lock (lock4CursorWatch)
            {
                // The flag is checked before each sleep, so the loop stops no later than one 150
                // ms interval after it is set.
                if (_bCancelCursorWatch) break;
            }

            // Sets the refresh rate at roughly once every 150 ms.
            System.Threading.Thread.Sleep(150);

            // SetCursor is called with a null sender and empty event args, and runs on the main
            // thread because it touches the picture box.
            UIKit.UIApplication.SharedApplication.InvokeOnMainThread(() =>
            {
                pictureBox.SetCursor(null, new EventArgs());
            });
        }
    }
}
