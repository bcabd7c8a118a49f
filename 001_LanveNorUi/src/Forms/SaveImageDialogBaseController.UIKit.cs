/*
 * Base page for the save dialogs. It supplies drop-down sources for output size, color space and
 * file type, and InitializePanelOP binds the three lists and the JPEG quality slider so the slider
 * follows the chosen file type. InitializePanelSP fills the output folder from Core.Environment.
 * Derived dialogs override GetIfdSetting, dialogOk, dialogCancel and the preference hooks to read
 * and save their own controls.
 */
using System;
using System.Diagnostics;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control;
using UIKit;



namespace LanveNor.Ui.Forms
{
    public partial class SaveImageDialogBaseController : CtmPage4Modal
    {

        private EmFileType m_saveFileType;

        /// <summary>
        /// Write-only; the value is kept in m_saveFileType.
        /// </summary>
        public EmFileType saveFileType
        {
            set
            {
                this.m_saveFileType = value;
            }
        }

        /// <summary>
        /// The first entry is full size with value 0, followed by fixed sizes from largest to
        /// smallest.
        /// </summary>
        protected class SaveSizeDataSource : DropDownDataSource
        {
            public SaveSizeDataSource()
            {
                //----------------------------
                //  ドロップダウンのアイテム設定
                //----------------------------
                this.InitItem("SAVE_IMAGEDIALOG_OUTPUT_SIZE_FULL", 0);
                this.AddSaveSize(8000);
                this.AddSaveSize(7000);
                this.AddSaveSize(6000);
                this.AddSaveSize(5000);
                this.AddSaveSize(4000);
                this.AddSaveSize(3000);
                this.AddSaveSize(2500);
                this.AddSaveSize(2000);
                this.AddSaveSize(1600);
                this.AddSaveSize(1000);
            }
            /// <summary>
            /// Uses a separate size set, 8100 down to 1100, and ends with an extra entry whose
            /// value is 2.
            /// </summary>
            public SaveSizeDataSource(bool isNeedSHI)
            {
                //----------------------------
                //  ドロップダウンのアイテム設定
                //----------------------------
                this.InitItem("SAVE_IMAGEDIALOG_OUTPUT_SIZE_FULL", 0);
                this.AddSaveSize(8100);
                this.AddSaveSize(7100);
                this.AddSaveSize(6100);
                this.AddSaveSize(5100);
                this.AddSaveSize(4100);
                this.AddSaveSize(3100);
                this.AddSaveSize(2600);
                this.AddSaveSize(2100);
                this.AddSaveSize(1700);
                this.AddSaveSize(1100);
                this.InitItem("SAVE_IMAGEDIALOG_OUTPUT_SHI", 2);

            }
        }

        /// <summary>
        /// Offers only sRGB, with the enum's integer value as the item value.
        /// </summary>
        protected class SaveColorDataSource : DropDownDataSource
        {
            public SaveColorDataSource()
            {
                //----------------------------
                //  ドロップダウンのアイテム設定
                //----------------------------
                this.InitItem(Core.ColorSpace.SRGB.ToString(), (int)Core.ColorSpace.SRGB);
            }
        }
        /// <summary>
        /// Item values are 0 for Tiff and 1 for Jpeg; value 2 for X3F is added only when bX3f is
        /// true, so non-X3F sources get two entries.
        /// </summary>
        protected class SaveTypeDataSource : DropDownDataSource
        {
            public SaveTypeDataSource(bool bX3f)
            {
                //----------------------------
                //  ドロップダウンのアイテム設定
                //----------------------------
                this.InitItem("Tiff", 0);
                this.InitItem("Jpeg", 1);
                if (bX3f == true)
                {
                    this.InitItem(EmFileType.X3fFILE.ToString(), 2);
                }
            }
        }
        public SaveImageDialogBaseController()
            : base()
        {
        }

        private void Initialize()
        {
            this.releaseSliderJpegQuality();
        }
        // ---
        // --- 破棄 -----------------------------------------
        // ---

        protected void releaseSliderJpegQuality()
        {

        }
        /// <summary>
        /// Only writes a trace line; derived dialogs override it to clear their controls.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            Debug.WriteLine("SaveImageDialogBaseController.Dispose");
            if (disposing)
            {
            }

        }



        /// <summary>
        /// Each list starts at the selection stored in Core.Environment, and
        /// HandleTypeSelectionChanged is attached to all three and then run once with null
        /// arguments to set the initial state.
        /// </summary>
        protected void InitializePanelOP(
            CtmDropDownlist lstOutputImageSize,
            CtmDropDownlist lstColorSpace,
            CtmDropDownlist lstOutputFileType,
            CtmMultiSlider sliderJpegQuality, UILabel lblJpegQuality,
            bool bX3F)
        {
            // ドロップダウンの初期化
            lstOutputImageSize.Initialize(new SaveSizeDataSource(), (int)Core.Environment.SAVE_SIZE);
            lstOutputImageSize.SelectionChanged += new EventHandler(HandleTypeSelectionChanged);
            lstColorSpace.Initialize(new SaveColorDataSource(), (int)Core.Environment.OUTPUT_COLOR_SPACE);
            lstColorSpace.SelectionChanged += new EventHandler(HandleTypeSelectionChanged);
            lstOutputFileType.Initialize(new SaveTypeDataSource(bX3F), (int)Core.Environment.OUTPUT_FILE_TYPE);
            lstOutputFileType.SelectionChanged += new EventHandler(HandleTypeSelectionChanged);
            this.HandleTypeSelectionChanged(null, null);

            // スライダーの初期化
            EventHandler updateSlider = (sender, e) =>
            {
                // Jpeg shows the stored quality and enables the slider; X3F and every other type
                // pin the value at 100 and disable it, with the label "-----" for X3F and "100"
                // otherwise.
                if ((EmFileType)lstOutputFileType.SelectedItem == EmFileType.JpgFILE)
                {       // Jpeg
                    sliderJpegQuality.Value = Core.Environment.JPEG_QUALITY;
                    lblJpegQuality.Text = Core.Environment.JPEG_QUALITY.ToString();
                    sliderJpegQuality.IsEnabled = true;
                    sliderJpegQuality.ThumbImage.Image = Util.getAssetImage("slider_thumb.png");
                }
                else if ((EmFileType)lstOutputFileType.SelectedItem == EmFileType.X3fFILE)
                {       // x3f
                    sliderJpegQuality.Value = 100;
                    lblJpegQuality.Text = "-----";
                    sliderJpegQuality.IsEnabled = false;
                    sliderJpegQuality.ThumbImage.Image = Util.getAssetImage("slider_thumb_disable.png");
                }
                else
                {       // Tiff
                    sliderJpegQuality.Value = 100;
                    lblJpegQuality.Text = "100";
                    sliderJpegQuality.IsEnabled = false;
                    sliderJpegQuality.ThumbImage.Image = Util.getAssetImage("slider_thumb_disable.png");
                }
            };
            lstOutputFileType.SelectionChanged += updateSlider;
            // Sets the initial slider state for the selected file type, because the handler
            // above runs only on later changes.
            updateSlider(null, null);
        }

        protected void InitializePanelSP(
            CtmButton btnFolder,
            UITextField txtFolder,
            UITextField txtFileName = null)
        {
            // The folder box starts at the stored output path; txtFileName is accepted but not
            // touched here.
            txtFolder.Text = Core.Environment.OUTPUT_PATH;

            btnFolder.TouchUpInside += HandleShFolderClick;
        }

        protected virtual void openPreference()
        {

        }
        protected virtual void closePreference()
        {

        }
        // ---
        // --- イベントのバインド  -----------------------------
        // ---
        public void HandleShFolderClick(Object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Attached to every list change in InitializePanelOP and run once at setup.
        /// </summary>
        protected void HandleTypeSelectionChanged(Object sender, EventArgs e)
        {
            // アイテムが1つも無いときはユーザーが変更することは絶対にないのでreturn(ダイアログ起動直後のコードで通ってしまう件の対処)
            if (this.itemList.Count <= 0)
            {
                return;
            }

        }

        /// <summary>
        /// ifd is passed by ref, so an override's assignments to its fields reach the caller's
        /// variable.
        /// </summary>
        public virtual void GetIfdSetting(ref Ifd ifd)
        {

        }

        public virtual void dialogOk(Object sender, EventArgs e)
        {

        }

        public virtual void dialogCancel(Object sender, EventArgs e)
        {

        }

    }
}
