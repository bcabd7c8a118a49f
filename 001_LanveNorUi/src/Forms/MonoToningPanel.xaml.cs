/*
 * Toning panel for mono mode. It marks itself mono-only, so CtmPaletteCtrl lays it out only in
 * mono mode after its first pass, and it wraps a MonoTorningCtrl that AwakeFromNib creates and
 * adds as its content. Batch display, capability data, adjustment parameters and parameter-change
 * subscriptions are all forwarded to that inner control.
 */
using Drawing = System.Drawing;

using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.Control.FireSkia;

using Microsoft.Maui.Handlers;
using Foundation;
using UIKit;
using CoreGraphics;
using ObjCRuntime;

namespace LanveNor.Ui.Forms
{
    public class MonoToningPanel : CtmPalettePanel
    {
        private MonoTorningCtrl m_controller = null;

        public MonoToningPanel()
        {
            Initialize();
        }

        private void Initialize()
        {
            m_controller = null;
            this.eProcessMode = EPaletteProcessMode.E_PROCESS_MODE_MONO;

            // The inner controller exists only after this call, and every forwarding member below
            // depends on it.
            AwakeFromNib();
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            m_controller = new MonoTorningCtrl();
            AddContent(m_controller);
            this.Title = "E_STR_ADJ_TONING_TITLE";
        }

        protected override void Dispose(bool disposing)
        {
            if (m_controller != null)
            {
                m_controller = null;
            }
            base.Dispose(disposing);
        }

		public override bool BatchDisplay
		{
			set
            {
                base.BatchDisplay = value;
                // Both the panel itself and the inner control receive the value.
                m_controller.BatchDisplay = value;
			}
		}

        public override ClassDllCapabilityData CapabilityData
        {
            set
            {
                m_controller.CapabilityData(value);
            }
        }

        public override ClassAdjustmentParameters AdjustParams
        {
            set
            {
                // Whatever the inner control returns for these parameters becomes the panel's
                // enabled flag.
                m_isEnable = m_controller.AdjustParams(value);
            }
        }

        /// <summary>
        /// Adds or removes subscriptions on the inner control's event rather than on the panel, so
        /// callers must use the matching Minus method to detach.
        /// </summary>
        public override void PlusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
        {
            m_controller.AdjustParamChanged += func;
        }

        public override void MinusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
        {
            m_controller.AdjustParamChanged -= func;
        }
    }

}
