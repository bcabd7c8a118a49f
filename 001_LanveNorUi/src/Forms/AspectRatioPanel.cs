/*
 * Wraps an aspect-ratio control in a palette panel. The constructor runs Initialize, which sets
 * the process mode to Both and calls AwakeFromNib. AwakeFromNib sets up the base panel, creates a
 * new AspectRatioCtrl, adds it as content and sets the title key. After that, the dialog type,
 * capability data, adjustment parameters and change-handler registration are passed through to
 * that control.
 */
using Foundation;
using UIKit;
using CoreGraphics;

namespace LanveNor.Ui.Forms
{
	public class AspectRatioPanel : CtmPalettePanel
	{
        private LanveNor.Ui.Control.AspectRatioCtrl m_controller = null;

        /// <summary>
        /// ダイアログ種別
        /// </summary>
        public Ui.Control.CtmCmbAspectSetting.ASPECT_SET_DIALOG_TYPE AspectSetDialogType {
            set {
                // The value goes straight to m_controller, so AwakeFromNib must already have
                // created the control.
                m_controller.AspectSetDialogType = value;
            }
        }


        #region Constructors
        public AspectRatioPanel()  {
            Initialize();
		}

		private void Initialize () {
			m_controller = null;
            eProcessMode = Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_Both;

            AwakeFromNib();
        }
		#endregion

        public override void AwakeFromNib()
        {
            // コントローラの作成

            base.AwakeFromNib();

            // The control is created here, not in the constructor, so every forwarding member
            // depends on this having run first.
            this.m_controller = new Control.AspectRatioCtrl();

            // パレットの中に アスペクト比 を挿入する
            this.AddContent(this.m_controller);

            this.Title = "E_STR_BATCH_ASPECT_TITLE";
        }
        protected override void Dispose(bool disposing) {
            if (m_controller != null)
            {
                // Only the reference is dropped; the control itself is not disposed here.
                m_controller = null;
            }
            base.Dispose(disposing);
        }
        public override Manager.ImageProcessingManager.ClassDllCapabilityData CapabilityData {
            set {
                m_controller.CapabilityData = value;
            }
        }

        public override Manager.ImageProcessingManager.ClassAdjustmentParameters AdjustParams {
            set   {
                // The control's boolean result is stored in the inherited m_isEnable flag.
                m_isEnable = m_controller.AdjustParams(value);
            }
        }

        /// <summary>
        /// 現在の調整値が変更される時に呼び出されます（加算）
        /// </summary>
        public override void PlusEqualAdjustParamChanged(Control.AdjustParamChangedEventHandler func) {
            m_controller.PlusEqualAdjustParamChanged(func);
        }

        /// <summary>
        /// 現在の調整値が変更される時に呼び出されます（減算）
        /// </summary>
        public override void MinusEqualAdjustParamChanged(Control.AdjustParamChangedEventHandler func) {
            m_controller.MinusEqualAdjustParamChanged(func);
        }

    }
}
