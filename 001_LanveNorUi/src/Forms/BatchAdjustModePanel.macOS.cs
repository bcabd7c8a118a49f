/*
 * Panel that shows the batch-adjust mode and is built on the base palette type. Most of its
 * setters and the event-handler methods do nothing with their arguments. Only ProcessMode has an
 * effect: it switches the panel's selected item type to BaseInfo.
 */
using System;
using LanveNor.Ui.Common;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.Forms
{
    public class BatchAdjustModePanel : CtmPalettePanel
    {
        /// <summary>
        /// The base class is given PALETTE_TYPE.BASE, which marks this panel as the base palette
        /// rather than the color or mono one.
        /// </summary>
        public BatchAdjustModePanel()
            : base(PALETTE_TYPE.BASE)
        {
            //==========================================
            // UI Initialize
            //==========================================
            Initialize();
        }

        private void Initialize()
        {

        }

        #region プロパティ

        /// <summary>
        /// The assigned mode is never stored or compared. Any value moves SelectItemType to
        /// BaseInfo. The check skips the assignment when it already holds BaseInfo.
        /// </summary>
        public EPaletteProcessMode ProcessMode
        {
            set
            {
                if (SelectItemType != ESelectItemType.BaseInfo)
                {
                    SelectItemType = ESelectItemType.BaseInfo;
                }
            }
        }

        #endregion

        public override void AwakeFromNib()
        {
        }

        protected override void Dispose(bool disposing)
        {
        }

        #region New
        public override bool BatchDisplay
        {
            set
            {

            }
        }
        #endregion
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

        #region スライダイベントハンドラ+=-=
        public void PlusEqualEventHandlers(CustomNameEditEventHandler func1, EventHandler func2)
        {
        }
        public void MinusEqualEventHandlers(CustomNameEditEventHandler func1, EventHandler func2)
        {
        }
        #endregion

        public string SelectName
        {
            set
            {
            }
        }
    }
}
