/*
 * Hosts a ghost adjustment control in a palette panel and ties the panel's process mode to the
 * ghost type. The constructor runs Initialize, which sets color mode and calls AwakeFromNib.
 * AwakeFromNib creates a GhostCtrl with the current m_type, adds it as content and sets the title
 * key. Capability data, adjustment parameters and batch display are passed through to the control.
 * Change handlers are attached to and detached from its AdjustParamChanged event.
 */
using System;
using Foundation;
using UIKit;
using CoreGraphics;
using LanveNor.Ui.Control;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;

namespace LanveNor.Ui.Forms
{
	public class GhostPanel : CtmPalettePanel
	{
		#region Variables

        /// <summary>
        /// Type copied to the control when AwakeFromNib creates it; starts as REGURA, matching the
        /// color mode set in Initialize.
        /// </summary>
        private GhostCtrl.TYPES m_type = GhostCtrl.TYPES.REGURA;
        private GhostCtrl m_controller = null;

		#endregion

		#region Constructors
        public GhostPanel()  {
            Initialize();
		}

		private void Initialize () {
            m_controller = null;
			eProcessMode = EPaletteProcessMode.E_PROCESS_MODE_COLOR;

            AwakeFromNib();
		}
        #endregion

        public override void AwakeFromNib()
        {
            // コントローラの作成

            base.AwakeFromNib();
            this.m_controller = new GhostCtrl();
            // The type is copied only at creation. Setting GhostType later updates m_type and the
            // process mode, but not this control's Type.
            this.m_controller.Type = m_type;

            // パレットの中に ゴースト を挿入する

            this.AddContent(this.m_controller);

            this.Title = "E_STR_ADJ_GHOST_TITLE";
        }

        protected override void Dispose(bool disposing) {
            if (m_controller != null)
            {
                m_controller = null;
            }
            base.Dispose(disposing);
        }

        public override bool BatchDisplay {
          set {
              // The base panel is updated first, then the control receives the same value.
              base.BatchDisplay = value;
              m_controller.BatchDisplay = value;
          }
        }

        public override ClassDllCapabilityData CapabilityData {
            set   {
                // Unlike the aspect panel, capability data is passed by calling the control's
                // CapabilityData method.
                m_controller.CapabilityData(value);
            }
        }
        public override ClassAdjustmentParameters AdjustParams {
			set {
                m_isEnable = m_controller.AdjustParams(value);
			}
		}

		/// <summary>
		/// ゴーストの種類を切り替えます
		/// </summary>
		public GhostCtrl.TYPES GhostType
		{
			set
			{
                m_type = value;
                // REGURA maps to color mode and MONO to mono mode; any other type leaves
                // eProcessMode unchanged.
                if (m_type == GhostCtrl.TYPES.REGURA)
                {
                    eProcessMode = EPaletteProcessMode.E_PROCESS_MODE_COLOR;
                }
                else if (m_type == GhostCtrl.TYPES.MONO)
                {
                    eProcessMode = EPaletteProcessMode.E_PROCESS_MODE_MONO;
                }
            }
		}

        /// <summary>
        /// 現在の調整値が変更される時に呼び出されます（加算）
        /// </summary>
        public override void PlusEqualAdjustParamChanged(AdjustParamChangedEventHandler func) {
			// Handlers go straight onto the control's event, so each one stays attached until
			// MinusEqualAdjustParamChanged removes it.
			m_controller.AdjustParamChanged += func;
        }

        /// <summary>
        /// 現在の調整値が変更される時に呼び出されます（減算）
        /// </summary>
        public override void MinusEqualAdjustParamChanged(AdjustParamChangedEventHandler func) {
            m_controller.AdjustParamChanged -= func;
        }

        /// <summary>
        /// ゴーストの有効／無効を設定します
        /// </summary>
        public void setEnableGhost(bool enable) {
            // Does nothing when m_controller is null, for example after Dispose has cleared it.
            if (m_controller != null) {
                m_controller.setGccEnabled(enable);
            }
        }
	}
}
