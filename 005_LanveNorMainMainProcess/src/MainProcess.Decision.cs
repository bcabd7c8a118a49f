using System;
using System.Drawing;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// 現像指定の決定 (decision): which developing a review window request gets.
    /// </summary>
    /// <remarks>
    /// A view at or below its fit-in ratio is developed as a preview (DECISION_OFF); a view zoomed
    /// past fit-in develops the shown part of the image (DECISION_ZOOM, the zoom rectangle and the
    /// display ratio set in the parameters); full-resolution mode develops the original
    /// (DECISION_ORG); a locked loupe its fixed frame (DECISION_FIXFRAME_LOUPE). A request that
    /// repeats the developing the same window is still running returns RET_PROC_SYNC_EDITING.
    /// A loupe request the window already gave a fixed frame (DECISION_FIXFRAME) keeps it.
    /// </remarks>
    public partial class MainProcess
    {
        /// <summary>表示領域に全体が収まる表示倍率（直前の要求）</summary>
        public float m_pre_fitin_ratio = 1.0f;

        /// <summary>ルーペロック時にエンジンが現像する拡大領域の幅（画素）</summary>
        public ushort m_thr_L_zoom_pix_W = 1024;

        /// <summary>ルーペロック時にエンジンが現像する拡大領域の高さ（画素）</summary>
        public ushort m_thr_L_zoom_pix_H = 1024;

        /// <summary>直前の簡易プレビュー現像（指定 9）の結果</summary>
        public Image quickImage { get; private set; }

        private uint m_preDecisionDesignation = uint.MaxValue;
        private Rectangle m_preDecisionZoomRect = Rectangle.Empty;
        private RectangleF m_preDecisionLoupeRect = RectangleF.Empty;

        /// <summary>
        /// 決定の前回値をクリアする（次の要求は必ず送られる）
        /// </summary>
        public void init_decision()
        {
            m_preDecisionDesignation = uint.MaxValue;
            m_preDecisionZoomRect = Rectangle.Empty;
            m_preDecisionLoupeRect = RectangleF.Empty;
        }

        /// <summary>
        /// 要求の現像指定を決める
        /// </summary>
        /// <returns>0, or RET_PROC_SYNC_EDITING when the same developing of the window is running</returns>
        public ushort decision(E_RPEventID eID, double fZoomRatio, Rectangle zoomRect, ImageFileInfo fileInfo, ref ClassAdjustmentParameters param,
                               bool bFirst, bool isZoomReviewMode, bool isSavePreValue, bool bFullResMode, bool bFullResVisible, bool bFitIn,
                               E_LOUPELOCK_STATUS eLoupeLockStatus)
        {
            if (eID == E_RPEventID.E_RP_EVENT_LOUPE
                && (param.uiDevelopingDesignation == (uint)E_DecisionProcessType.DECISION_FIXFRAME
                    || param.uiDevelopingDesignation == (uint)E_DecisionProcessType.DECISION_FIXFRAME_LOUPE))
            {
                // A loupe request keeps the fixed frame the window set (its loupe rectangle and
                // frame size); it is not a view of its own, so the previous view stays recorded.
                return 0;
            }
            if (eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
            {
                param.uiDevelopingDesignation = (uint)E_DecisionProcessType.DECISION_FIXFRAME_LOUPE;
            }
            else if (!bFitIn && isZoomReviewMode && fZoomRatio > m_pre_fitin_ratio)
            {
                decision_B((float)fZoomRatio, zoomRect, ref param, bFirst, isSavePreValue);
            }
            else
            {
                decision_A(m_pre_fitin_ratio, fileInfo, ref param, bFirst, isZoomReviewMode, isSavePreValue);
                if (bFullResMode && bFullResVisible)
                {
                    param.uiDevelopingDesignation = (uint)E_DecisionProcessType.DECISION_ORG;
                }
            }

            bool bSame = param.uiDevelopingDesignation == m_preDecisionDesignation && zoomRect == m_preDecisionZoomRect;
            if (!bFirst && bSame && m_lockTaken && (eID == E_RPEventID.E_RP_EVENT_ZOOM || eID == E_RPEventID.E_RP_EVENT_RESIZE))
            {
                return (ushort)E_RET_CODE.RET_PROC_SYNC_EDITING;
            }
            if (isSavePreValue || bFirst)
            {
                m_preDecisionDesignation = param.uiDevelopingDesignation;
                m_preDecisionZoomRect = zoomRect;
            }
            return 0;
        }

        /// <summary>
        /// 全体表示の現像指定（プレビュー）：拡大領域なし、表示倍率は全体表示の倍率
        /// </summary>
        public void decision_A(float fFitinRatio, ImageFileInfo fileInfo, ref ClassAdjustmentParameters param, bool bFirst, bool isZoomReviewMode, bool isSavePreValue)
        {
            param.uiDevelopingDesignation = (uint)E_DecisionProcessType.DECISION_OFF;
            param.usZoomLeft = param.usZoomTop = param.usZoomRight = param.usZoomBottom = 0xFFFF;
            param.usZoomDisplayLeft = param.usZoomDisplayTop = param.usZoomDisplayRight = param.usZoomDisplayBottom = 0xFFFF;
            setDisplayRatio(ref param, fFitinRatio);
            if (isSavePreValue)
            {
                m_preDecisionDesignation = param.uiDevelopingDesignation;
            }
        }

        /// <summary>
        /// 拡大表示の現像指定：表示する画像の領域とその表示倍率
        /// </summary>
        public void decision_B(float fZoomRatio, Rectangle zoomRect, ref ClassAdjustmentParameters param, bool bFirst, bool isSavePreValue)
        {
            param.uiDevelopingDesignation = (uint)E_DecisionProcessType.DECISION_ZOOM;
            param.usZoomLeft = param.usZoomDisplayLeft = toUShort(zoomRect.Left);
            param.usZoomTop = param.usZoomDisplayTop = toUShort(zoomRect.Top);
            param.usZoomRight = param.usZoomDisplayRight = toUShort(zoomRect.Right);
            param.usZoomBottom = param.usZoomDisplayBottom = toUShort(zoomRect.Bottom);
            setDisplayRatio(ref param, fZoomRatio);
            if (isSavePreValue)
            {
                m_preDecisionDesignation = param.uiDevelopingDesignation;
                m_preDecisionZoomRect = zoomRect;
            }
        }

        /// <summary>
        /// ルーペの再現像が要るか：ルーペ領域が前回と違えば true（isSave=false でも前回値を更新する）
        /// </summary>
        public bool decisionLoupe(RectangleF loupeRect, ImageFileInfo fileInfo, bool isSave)
        {
            bool bChanged = loupeRect != m_preDecisionLoupeRect;
            m_preDecisionLoupeRect = loupeRect;
            return bChanged;
        }

        /// <summary>
        /// DefaultCropSize（切り出し前の画像サイズ）のタグ
        /// </summary>
        public EmTagID getTagIDDefaultCropSize(ImageFileInfo fileInfo)
        {
            return EmTagID.DefaultCropSize;
        }

        /// <summary>
        /// 保留中の要求のトーンカーブヒストグラム更新要求を消す
        /// </summary>
        public void clearNeedToneCurveHistogramUpdateFlag()
        {
            foreach (stRpOrder order in m_stRpOrder)
            {
                if (order.m_OrderParam != null)
                {
                    order.m_OrderParam.bNeedToneCurveHistogramUpdate = false;
                }
            }
        }

        /// <summary>
        /// ファイルがカラーモード（カラー／モノクロ）の現像済み画像を持っているか
        /// </summary>
        public bool isExistDNGPrivateDataImageByColorMode(ImageFileInfo fileInfo, EProcessMode eProcessMode)
        {
            Image img = null;
            EmColor color = (eProcessMode == EProcessMode.E_PROCESS_MODE_MONO) ? EmColor.MONOCHROME : EmColor.COLOR;
            bool bExist = m_fileIoManager.readThumbnail(fileInfo.FileName, color, ref img, fileInfo) == EmReturn.OK && img != null;
            if (img != null)
            {
                img.Dispose();
            }
            return bExist;
        }

        /// <summary>簡易プレビュー現像の結果を残す（複製）</summary>
        private void setQuickImage(Bitmap image)
        {
            Image old = quickImage;
            quickImage = (image == null) ? null : (Bitmap)image.Clone();
            if (old != null)
            {
                old.Dispose();
            }
        }

        private static void setDisplayRatio(ref ClassAdjustmentParameters param, float fRatio)
        {
            param.srDisplayRatio.slNum = (int)Math.Round(fRatio * 10000);
            param.srDisplayRatio.slDen = 10000;
        }

        private static ushort toUShort(int value)
        {
            return (ushort)Math.Max(0, Math.Min(0xFFFE, value));
        }
    }
}
