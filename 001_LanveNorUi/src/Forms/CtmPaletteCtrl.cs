/*
 * A view that stacks CtmPalettePanel instances and mirrors each one as an item in a section bar,
 * kept in the same order as panels.storage. Assigning PanelControllers replaces both lists, adds
 * every panel, resizes the panels in RecalcLayout, and then restores the section bar's open and
 * closed state. When a panel's open state changes, the matching section item is updated by
 * caption, MyLayoutChanged is raised and the layout is recalculated. Process-mode changes are
 * forwarded through ProcessModeChanged. A non-right click on the section bar raises PaletteRemove
 * with this control's index.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;
using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.ImageProcessingResponder;

namespace LanveNor.Ui.Forms
{
    public partial class CtmPaletteCtrl : ContentView
    {
        internal event PaletteRemoveEventHandler PaletteRemove;
        internal event AdjustParamChangedEventHandler ProcessModeChanged;
        internal event LayoutChangedEventHandler MyLayoutChanged;

        /// <summary>
        /// Set through Index. It is copied into each panel when AddPanel runs and is passed with
        /// PaletteRemove, so panels added before Index is assigned keep the earlier value.
        /// </summary>
        private int _Index;

        public int Index
        {
            set => _Index = value;
        }

        public CtmPaletteCtrl()
        {
            Initialize();
        }

        public CtmSectionBar.PALETTE_TYPE PaletteType
        {
            set
            {
                section.PaletteType = value;
            }
        }

        private void Initialize()
        {
            InitializeComponent();
            // On unload, Dispose detaches the section-bar handler that is attached just below.
            Unloaded += (s, e) => Dispose();

            // The section bar's mouse-down event drives the removal logic in
            // HandleSectionBarMouseUp.
            section.SectionBarMouseDown += HandleSectionBarMouseUp;
            HandlerChanged += OnHandlerChanged;
            SizeChanged += OnSizeChanged;
        }

        public void OnHandlerChanged(object? sender, EventArgs evt)
        {
            AwakeFromNib();
        }

        public void OnSizeChanged(object? sender, EventArgs evt)
        {
            double height = this.Height;
            // Before the view has a measured height (0 or negative), c_iMinimumHeight is used, so
            // HeightRequest is never set to zero or below.
            if (height <= 0)
            {
                height = c_iMinimumHeight;
            }

            int myFrame_Height = (int)height;
            this.HeightRequest = myFrame_Height;
        }
        
        public void AwakeFromNib()
        {
            Debug.WriteLine("CtmPaletteCtrl -> AwakeFromNib()");

            // Focus comes first, then the section bar is set up, then AwakeFromNib2 runs;
            // AwakeFromNib2 has an empty body.
            this.Focus();
            InitializeSection();

            AwakeFromNib2();
        }
        
        protected void Dispose()
        {
            section.SectionBarMouseDown -= HandleSectionBarMouseUp;
        }

        private void HandleSectionBarMouseUp(object? sender, SectionBarMouseUpEventArgs e)
        {
            // A right click is ignored; any other button asks the owner to remove the palette at
            // _Index.
            bool isRight = e.Button == CustomControlMouseEventArgs.ButtonType.Right;
            if (isRight == true)
            {
                return;
            }

            PaletteRemove?.Invoke(_Index);
        }

        public List<CtmPalettePanel> PanelControllers
        {
            set
            {
                var pc = value;
                // A null list returns early and leaves the current panels and section items
                // unchanged.
                if (pc == null)
                {
                    return;
                }

                // Storage and section items are cleared together so that section item i keeps
                // pairing with panel i.
                panels.storage.Clear();

                section.Items.Clear();

                foreach (var panel in value)
                {
                    this.AddPanel(panel);
                }
                // Layout runs only after every panel has been added, because the section-height
                // share is divided by the panel count.
                RecalcLayout();
                ResotreOpenCloseState();
            }
        }

        public void AddPanel(CtmPalettePanel panel)
        {
            this.panelsView.Children.Add(panel);
            panels.storage.Add(panel);
            // Each section item is built from the panel's closed-state icon, caption and current
            // open state.
            section.Items.Add(
                new CtmSectionBar.SectionBarValueItem(
                        panel.IconForClosed,
                        panel.Caption,
                        panel.IsOpened
                    )
                );

            panel.Index = _Index;
            panel.OpenCloseChanged += HandleOpenCloseChanged;
            panel.ProcessModeChanged += HandleProcessModeChange;
        }

        public bool ScrollStop
        {
            set
            {
            }
        }
        public void AwakeFromNib2()
        {


        }

        protected void Dispose2()
        {

        }

        /// <summary>
        /// 再レイアウト要求
        /// show/hide 要求 に対する処理の後、aware 等を apply するまでの間に行う。
        /// </summary>
        public void RecalcLayout()
        {
            // A zero or negative layout height falls back to c_iMinimumHeight before the optional
            // scroll state adjusts the bounds by ref.
            var bounds = AbsLayout.Bounds;
            if ((int)bounds.Height <= 0)
            {
                bounds.Height = c_iMinimumHeight;
            }

            if (scrollViewLayoutState != null)
            {
                scrollViewLayoutState.Apply(AbsLayout, ref bounds);
            }
            // Spreads the total section-bar height across the panels. For example, 3 items with a
            // bar height of 24 and 3 panels gives 24, so with a bounds height of 400 each panel is
            // sized to height 376.
            var heightOfSection =
                (double)(section.Items.Count * section.BarHeight)
                / this.panels.storage.Count;

            foreach (var panel in panels.storage)
            {
                panel.SetFrameSize(
                    new Size(
                        0,
                        (int)(bounds.Height - heightOfSection)));
            }
        }

        public void ResotreOpenCloseState()
        {
            section.Restore();
        }

        private void HandleOpenCloseChanged(object? sender, EventArgs e)
        {
            if (!(sender is CtmPalettePanel))
            {
                return;
            }
            var panel = sender as CtmPalettePanel;

            // Items are matched by caption text, so every item whose label equals the panel's
            // caption takes its open state.
            foreach (var item in section.Items)
            {
                if (item.LabelText == panel.Caption)
                {
                    item.Opened = panel.IsOpened;
                }
            }
            // Scroll state is cleared and listeners are notified before the heights are
            // recalculated for the new open state.
            updateButtons();

            MyLayoutChanged?.Invoke(this, null);
            RecalcLayout();
        }

        private void HandleProcessModeChange(object sender, EventArgs e)
        {
            if (!(sender is CtmPalettePanel))
            {
                return;
            }
            // Only the fact of the change is forwarded; the sender and args are not passed on.
            ProcessModeChanged?.Invoke();
        }

        private void updateButtons()
        {
            CtmClearScroll();
        }

        public void UpdateProcessMode(EProcessMode eMode)
        {
            foreach (var panel in panels.storage)
            {
                panel.UpdateProcessMode(eMode);
            }
        }

        public bool EnableModeChange { set => this.btnColor.IsEnabled = value; }

        public bool IsDocking
        {
            set
            {
                _IMG_WAIT_CHV = 55;
            }
        }

        /// <summary>
        /// 高さ方向の表示範囲を設定
        /// </summary>
        /// <param name="size">新しい高さ</param>
        public void SetFrameSize(Size size)
        {
            // The layout starts 12 below the top and its height loses both c_iMinimumHeight and
            // those 12, clamped at 0. For example, a height of 300 gives 288 minus
            // c_iMinimumHeight.
            AbsLayout.SetValue(AbsoluteLayout.LayoutBoundsProperty,
                new Rect(
                    0, 12, size.Width, Math.Max(size.Height - c_iMinimumHeight - 12, 0)
                )
            );
        }
    }
}
