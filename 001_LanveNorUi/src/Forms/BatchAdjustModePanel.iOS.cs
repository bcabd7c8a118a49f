/*
 * A panel that takes part in the palette and batch-adjust settings, but whose only working
 * behaviour is showing or hiding itself. Setting ProcessMode writes BatchDisplay, and the
 * BatchDisplay override sets IsVisible. The other overrides and the handler-registration methods
 * accept their arguments and keep nothing.
 */
using Microsoft.Maui.Layouts;
using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.ImageProcessingResponder;

namespace LanveNor.Ui.Forms
{
    public class BatchAdjustModePanel : CtmPalettePanel
    {
        public BatchAdjustModePanel()
        {
            Initialize();
        }

        private void Initialize()
        {
            HandlerChanged += OnHandlerChanged;
            SizeChanged += OnSizeChanged;
        }

        //外部からバッチ調整モードを指定する
        public EPaletteProcessMode ProcessMode
        {
            set
            {
                // BATCH maps to true and every other mode maps to false, so the panel is visible
                // only in batch mode.
                this.BatchDisplay = (value == EPaletteProcessMode.BATCH) ? true : false;
            }
        }

        public override void AwakeFromNib()
        {

        }

        protected override void Dispose(bool disposing)
        {

        }

        public override bool BatchDisplay
        {
            set
            {
                // This setter replaces the base behaviour, so visibility follows the flag exactly.
                this.IsVisible = value;
            }
        }

        public override Manager.ImageProcessingManager.ClassDllCapabilityData CapabilityData
        {
            set
            {
            }
        }

        public override Manager.ImageProcessingManager.ClassAdjustmentParameters AdjustParams
        {
            set
            {
            }
        }

        public void PlusEqualEventHandlers(CustomNameEditEventHandler func1, EventHandler func2)
        {
        }

        public void MinusEqualEventHandlers(CustomNameEditEventHandler func1, EventHandler func2)
        {
        }

        public string SelectName
        {
            set
            {
            }
        }
    }
}
