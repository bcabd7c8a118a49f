/*
 * Palette container view that hosts the adjustment panels in a scroll view. AwakeFromNib
 * subscribes OnHandlerChanged, which runs once the platform handler exists. That method builds the
 * color and mono button graphics, fills PanelControllers with the batch, color and mono panels in
 * that order, and refreshes panelsView on tab 0. Section-bar clicks map the tab index to
 * ImageView.FrontImagePalette. SetFrameSize and EnableModeChange size the view and enable or
 * disable the mode buttons.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using SkiaSharp;
using SkiaSharp.Views.Maui;
using LanveNor.Manager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Common;
using LanveNor.Ui.Forms.PointLightSource;

namespace LanveNor.Ui.Forms
{
    public partial class CtmPaletteCtrl : Microsoft.Maui.Controls.ContentView
    {
        #region プロパティ
        internal event PaletteRemoveEventHandler PaletteRemove;
        internal event AdjustParamChangedEventHandler ProcessModeChanged;
        internal event LayoutChangedEventHandler MyLayoutChanged;
        #endregion

        public int Index {
            set
            {
            }
        }

        #region Constractor
        public CtmPaletteCtrl()
        {
            InitializeComponent();
        }
        #endregion

        #region プロパティ

        public CtmSectionBar.PALETTE_TYPE PaletteType
        {
            set
            {
            }
        }

        #endregion

        #region Initialize
        private void Initialize()
        {
        }

        #endregion

        #region ハンドラ
        /// <summary>
        /// This handler needs the named XAML controls and a live platform handler, so it runs on
        /// HandlerChanged rather than in the constructor. Each time it fires, it appends three more
        /// panels to PanelControllers.
        /// </summary>
        public void OnHandlerChanged(object sender, EventArgs evt)
        {
            // color
            ColorButton.Content = new GraphicsView() { Drawable = new ImageButtonDrawable(imageColor) };
            //ColorButton.ImageSource はandroid不可）

            // mono
            MonoButton.Content = new GraphicsView() { Drawable = new ImageButtonDrawable(imageMono) };
            //MonoButton.ImageSource はandroid不可）

            // 追加の初期化

            PanelControllers.Add(new BatchAdjustModePanel());
            // The color and mono controllers are handed a null reconstruct command before they are
            // added. The mono controller also starts with IsHandlerAction off.
            ColorModeController clrView = new ColorModeController();
            clrView.SetReconstructCmd(null);
            PanelControllers.Add(clrView);
            MonoModeController monoView = new MonoModeController();
            monoView.SetReconstructCmd(null);
            monoView.IsHandlerAction = false;
            PanelControllers.Add(monoView);

            // RefreshViews runs only after all three panels are in PanelControllers, so it sees
            // the full list. Tab 0 is then selected.
            panelsView.RefreshViews(this);
            panelsView.SelectedTab = 0;
        }
        //********************************************************************************
        // スクロVIEW
        //********************************************************************************
        public void OnSizeChanged(object sender, EventArgs evt)
        {
            // The scroll view's content size follows panelsView's frame, so scrolling covers the
            // whole panel stack after a resize.
            scrollView.ContentSize = panelsView.Frame.Size;
        }
        #endregion

        #region 機能
        public void AwakeFromNib()
        {
            // Without this subscription OnHandlerChanged never runs and no panels are created. If
            // this method is called twice, the handler is subscribed twice and the panels are
            // added twice.
            this.HandlerChanged += OnHandlerChanged;
        }

        protected void Dispose()
        {
        }

        private void HandleSectionBarMouseUp(
            object sender, SectionBarMouseUpEventArgs e)
        {
            // Every exception raised while switching palettes is swallowed here, so a section-bar
            // mouse-up never propagates an error to its caller.
            try
            {
                if ((PanelsView.TABINDEX)e.tabIndex == PanelsView.TABINDEX.COLORTABINDEX)       // カラー(Noが合ってない動いてない)
                {
                    ImageView.FrontImagePalette = PALETTE_TYPE.COLOR;
                }
                else if ((PanelsView.TABINDEX)e.tabIndex == PanelsView.TABINDEX.MONOTABINDEX)   // 白黒(Noが合ってない動いてない)
                {
                    ImageView.FrontImagePalette = PALETTE_TYPE.MONO;
                }
                else if ((PanelsView.TABINDEX)e.tabIndex == PanelsView.TABINDEX.POINTLIGHTSOURCETABINDEX)   // ポイント光源 *10-17
                {
                    // The inner catch keeps a failure while reading the point light from stopping
                    // the palette switch on the line after this block.
                    try
                    {
                        PointLight point = OpenGlInterface.WebGLView.pointLight;

                        if (point != null)
                        {
                            // When a point light exists, its flags are set before
                            // FrontImagePalette changes: handler action on, after-setting on, and
                            // picture making off.
                            point.IsHandlerAction = true;
                            point.AfterSetting = true;
                            point.IsMakePic = false;
                        }
                    }
                    catch
                    {

                    }

                    ImageView.FrontImagePalette = PALETTE_TYPE.POINTLIGHTSOURCE;
                }
                else if ((PanelsView.TABINDEX)e.tabIndex == PanelsView.TABINDEX.NAVIERANALYSYS)   // ナビエ
                {
                    ImageView.FrontImagePalette = PALETTE_TYPE.NAVIER_ANALYSYS;

                    // The Navier palette is toggled open or closed only after FrontImagePalette
                    // has been set to NAVIER_ANALYSYS.
                    OpenGlInterface.WebGLView.NavierAnalysysPaletteOpenClose();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Assigning this property replaces the whole backing list. AddPanel and OnHandlerChanged
        /// then append to whichever list is current at that moment.
        /// </summary>
        public List<CtmPalettePanel> PanelControllers
        {
            get
            {
                return PanelsControllers;
            }
            set
            {
                PanelsControllers = value;
            }
        }
        public void AddPanel(CtmPalettePanel panel)
        {
            PanelsControllers.Add(panel);
        }

        public bool ScrollStop
        {
            set
            {
            }
        }
        //********************************************************************************
        // 2AwakeFromNib
        //********************************************************************************
        public void AwakeFromNib2()
        {
        }

        protected void Dispose2()
        {
        }

        public void RecalcLayout()
        {
        }

        private void HandleOpenCloseChanged(object sender, EventArgs e)
        {
        }

        private void HandleProcessModeChange(object sender, EventArgs e)
        {
        }

        private void updateButtons()
        {
        }

        public void UpdateProcessMode(EProcessMode eMode)
        {
            switch(eMode)
            {
                case EProcessMode.COLOR:
                    break;
                case EProcessMode.MONOCHROME:
                    break;
            }
        }

        #endregion

        public bool EnableModeChange
        {
            set
            {
                // Both mode buttons always follow the same value, so color and mono are enabled or
                // disabled together.
                if (value)
                {
                    ColorButton.IsEnabled = true;
                    MonoButton.IsEnabled = true;

                }
                else
                {
                    ColorButton.IsEnabled = false;
                    MonoButton.IsEnabled = false;
                }
            }
        }

        public bool IsDocking
        {
            set
            {
            }
        }

        /// <summary>
        /// For example, on a phone whose device in use is Label, a size of 400×800 gives a height
        /// of 700 to both the control and the scroll view. Otherwise, the control height is the
        /// display height minus the palette border width. The scroll view then gets size.Height
        /// when the window is docked, or size.Height minus Offset when it is not.
        /// </summary>
        public void SetFrameSize(Size size)
        {
            this.WidthRequest = size.Width;
            // height, width の手前
            scrollView.WidthRequest = this.WidthRequest;

            if (BuildDeviceMamager_MAUI.BuildDeviceManager.Instance.IsRequestPhone &&
                 BuildDeviceMamager_MAUI.BuildDeviceManager.Instance.BuildInUse == EUseDevice.Label)
            {
                this.HeightRequest = scrollView.HeightRequest = size.Height - 100;
            }
            else
            {
                this.HeightRequest = (float)BuildDeviceMamager_MAUI.BuildDeviceManager.Instance.DisplaySize.Height - (float)borderCustomPaletteArea.BorderWidth;
                scrollView.HeightRequest = BuildDeviceMamager_MAUI.BuildDeviceManager.Instance.IsWindowDocking ? size.Height : size.Height - Offset;
            }
            // This line reads WidthRequest after it was set at the top of the method, so
            // panelsView and panelbarSpace get the new width.
            panelsView.WidthRequest = panelbarSpace.WidthRequest = WidthRequest;
        }
    }
}
