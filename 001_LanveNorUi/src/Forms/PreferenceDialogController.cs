/*
 * Shows the preferences dialog, loads the stored settings into its controls, and writes them back
 * when OK is pressed. AwakeFromNib sets up the buttons and swaps the placeholder view for a slider
 * controller. It then hooks up the event handlers, fills the GPU labels and calls
 * LoadPreferenceDialogInformation, which reads every tag through PreferenceManager and sets the
 * checkboxes, radio matrices and slider. On OK, SetPreferenceDialogInformation turns the control
 * states back into strings such as "0", "1" or a row-derived number and stores them under the same
 * tags. The pre/after copies of icon size and rich memory are shared between load, save and
 * dialogOk, which compares them to decide whether to ask for a restart.
 */
using System;
using System.Linq;

using Foundation;
using AppKit;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using CoreGraphics;

using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Forms
{
    #region snippet_PreferenceDialogController

    /// <summary>	
    /// Synopsis
    /// PreferenceDialog controller
    /// </summary>
    /// <returns>none.</returns>
    /// <remarks>
    /// <para>none.</para>
    /// </remarks>
    /// <seealso cref="None.">
    /// </seealso>
    [Register("PreferenceDialogController")]
    public class PreferenceDialogController : CtmDialogController
    {
        #region Constant Preferenceタグ名定義
        /// <summary>
        /// スプラッシュ表示
        /// </summary>
        public const string conststag_Splash = "Preference/Splash";
        /// <summary>
        /// 警告メッセージ全て表示
        /// </summary>
        public const string conststag_AllWarning = "Preference/AllWarning";
        /// <summary>
        /// フル解像度モード
        /// </summary>
        public const string conststag_FullResolutionMode = "Preference/FullResolutionMode";
        /// <summary>
        /// 動画生成対象アプリ
        /// </summary>
        public const string conststag_AnimationApp = "Preference/AnimationApp";
        /// <summary>
        /// 選択アプリ
        /// </summary>
        public const string conststag_SelAppName = "Preference/SelAppName";
        /// <summary>
        /// X3Fカラースペース
        /// </summary>
        public const string conststag_X3FColorSpace = "Preference/X3FColorSpace";
        /// <summary>
        /// 画像保存基本位置
        /// </summary>
        public const string conststag_SavePlace = "Preference/SavePlace";
        /// <summary>
        /// 画像開く時の初期基本設定
        /// </summary>
        public const string conststag_DisplayAdjust = "Preference/DisplayAdjust";
        /// <summary>
        /// X3I読込時の初期設定
        /// </summary>
        public const string conststag_DisplayAdjustX3I = "Preference/DisplayAdjustX3I";
        /// <summary>
        /// アイコンサイズ
        /// </summary>
        public const string conststag_CharIconSize = "Preference/CharIconSize";
        /// <summary>
        /// 背景白色度
        /// </summary>
        public const string conststag_ReviewBackground = "Preference/ReviewBackground";
        /// <summary>
        /// リセットモード
        /// </summary>
        public const string conststag_ResetMode = "Preference/ResetMode";
        /// <summary>
        /// Schema_1_0_JPEGにコピーライトを保存する
        /// </summary>
        public const string conststag_CopyrightSave = "Preference/CopyrightSave";
        /// <summary>
        /// リッチメモリー
        /// </summary>
        public const string conststag_RichMemory = "Preference/RichMemory";
        /// <summary>
        /// X3I編集設定
        /// </summary>
        public const string conststag_X3IEdit = "Preference/X3IEdit";
        /// <summary>
        /// Dortanex Binning
        /// </summary>
        public const string conststag_Binning = "Preference/Binning";
        /// <summary>
        /// XLens自動更新
        /// </summary>
        public const string conststag_Lens = "Preference/LensAutoUpdate";
        /// <summary>
        /// SCP連携
        /// </summary>
        public const string conststag_SCPLinkage = "Preference/SCPLinkage";
        /// <summary>
        /// GPU
        /// </summary>
        public const string conststag_GPU = "Preference/GPU";
        /// <summary>
        /// GPU名
        /// </summary>
        public const string conststag_GPUName = "Preference/GPUName";
        /// <summary>
        /// GPUIndex
        /// </summary>
        public const string conststag_GPUIndex = "Preference/GPUIndex";
        #endregion

        #region snippet_Constants
        const string constsDialogMovieApplicationFileName = "";
        const string constsDialogMovieApplicationFilterExtension1 = "|*.exe|";
        const string constsDialogMovieApplicationFilterExtension2 = "|*.*";
        #endregion

        #region snippet_Fields

        /// <summary>
        /// Created by setupSlider from the frame of the multiSliderRevbgCol placeholder. Its range
        /// covers the indices of Const.bBgColorTable, so its IntValue is always used as an index
        /// into that table.
        /// </summary>
        CtmMultiSliderController sliderBackColController;
        /// <summary>
        /// Last background slider index. HandleSliderValueChanged and setMatrixRevBGColSetting
        /// write it, and SetPreferenceDialogInformation saves it as the ReviewBackground tag.
        /// </summary>
        int iSliderColValue;

        /// <summary>
        /// Preferenceダイアログアイコンサイズの値を保存する変数
        /// </summary>
        private string preCharIconSize;
        /// <summary>
        /// 設定変更後のアイコンサイズの値を保存する変数
        /// </summary>
        private string afterCharIconSize;
        /// <summary>
        /// リッチメモリーの値を保存する変数
        /// </summary>
        private string preRichMemory;
        /// <summary>
        /// 設定変更後のリッチメモリーの値を保存する変数
        /// </summary>
        private string afterRichMemory;

        #endregion

        #region snippet_Property

        /// <summary>	
        /// Synopsis
        /// Set/Get btnAnimeApp.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private LanveNor.Ui.Control.CtmButton btnAnimeApp { get; set; }

        /// <summary>	
        /// Synopsis
        /// Set/Get ctmButtonCancel.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private LanveNor.Ui.Control.CtmButton btnCancel { get; set; }

        /// <summary>	
        /// Synopsis
        /// Get/Set ctmButtonOk.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private LanveNor.Ui.Control.CtmButton btnOk { get; set; }

        /// <summary>	
        /// Synopsis
        /// ctmCheckBoxDisplayJrealt.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSButton CheckBocDisplayJrealt { get; set; }

        /// <summary>	
        /// Synopsis
        /// ctmCheckBoxBinning.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSButton CheckBoxBinning { get; set; }

        /// <summary>	
        /// Synopsis
        /// Get/Set ctmCheckBoxCopyrightSave.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSButton CheckBoxCopyrightSave { get; set; }

        /// <summary>	
        /// Synopsis
        /// ctmCheckBoxDisplayAlert.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSButton CheckBoxDisplayBwalt { get; set; }

        /// <summary>	
        /// Synopsis
        /// ctmCheckBoxDisplaySplash.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSButton CheckBoxDisplaySplash { get; set; }

        /// <summary>	
        /// Synopsis
        /// ctmCheckBoxDisplayGPU.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSButton CheckBoxGPU { get; set; }

        /// <summary>	
        /// Synopsis
        /// ctmCheckBoxRichMemory.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSButton CheckBoxRichMemory { get; set; }

        /// <summary>	
        /// Synopsis
        /// ctmCheckBoxDisplaySCP.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSButton CheckBoxSCP { get; set; }

        /// <summary>	
        /// Synopsis
        /// ctmCheckBoxX3IEdit.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSButton CheckBoxX3IEdit { get; set; }

         /// <summary>	
        /// Synopsis
        /// ctmCheckBoxDisplayXLens.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSButton CheckBoxXLens { get; set; }

        /// <summary>	
        /// Synopsis
        /// lblGPUName.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSTextField lblGPUName { get; set; }

        /// <summary>	
        /// Synopsis
        /// lblGPUVer.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSTextField lblGPUVer { get; set; }

        /// <summary>	
        /// Synopsis
        /// lblGPUVram.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSTextField lblGPUVram { get; set; }

        /// <summary>	
        /// Synopsis
        /// Get/Set matrixAnimationApp.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSMatrix matrixAnimationApp { get; set; }

        /// <summary>	
        /// Synopsis
        /// Get/Set matrixDefaultSavePlace.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSMatrix matrixDefaultSavePlace { get; set; }

        /// <summary>	
        /// Synopsis
        /// Get/Set matrixIconSize.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSMatrix matrixIconSize { get; set; }

        /// <summary>	
        /// Synopsis
        /// Set matrixOpeningSetting.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSMatrix matrixOpeningSetting { get; set; }

        /// <summary>	
        /// Synopsis
        /// Get/Set matrixOpeningSettingX3I.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSMatrix matrixOpeningSettingX3I { get; set; }

        /// <summary>	
        /// Synopsis
        /// Get/Set matrixResetMode.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSMatrix matrixResetMode { get; set; }

        /// <summary>	
        /// Synopsis
        /// Assignment matrixX3FXS.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSMatrix matrixX3FXS { get; set; }

        /// <summary>	
        /// Synopsis
        /// Multi SliderControl 背景白用.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSView multiSliderRevbgCol { get; set; }

        /// <summary>	
        /// Synopsis
        /// Get/Set AnimationApp TextField.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSTextField textAnimeApp { get; set; }

        /// <summary>	
        /// Synopsis
        /// 輝度を表示する NSTextField
        /// </summary>
        /// <returns>none.</returns>
        [Outlet]
        private AppKit.NSTextField textBrunk { get; set; }

        /// <summary>	
        /// Synopsis
        /// textGPU.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private LanveNor.Ui.Control.CtmCmbDropDown2 textGPU { get; set; }

        /// <summary>	
        /// Synopsis
        /// Get/Set TextRebBgCol TextField.
        /// </summary>
        /// <returns>none.</returns>
        /// <remarks>
        /// <para>none.</para>
        /// </remarks>
        /// <seealso cref="None.">
        /// </seealso>
        [Outlet]
        private AppKit.NSTextField textRebBgCol { get; set; }

        #endregion

        #region format char number pad enum
        private enum PadType
        {
            Char = 0,
            Number = 1,
        }
        #endregion

        #region Enums
        /// <summary>
        /// Values equal the row indices of matrixAnimationApp. Row 0 is the default choice; row 1
        /// means the application whose path is in textAnimeApp.
        /// </summary>
        private enum enumAnimationApp
        {
            Default = 0,
            App = 1,
        }

        /// <summary>
        /// Values are stored as-is and used directly as row indices of matrixDefaultSavePlace.
        /// </summary>
        private enum enumDefaultSavePlace
        {
            Equal = 0,
            Last = 1,
        }

        /// <summary>
        /// Values are stored as-is and used directly as row indices of matrixResetMode.
        /// </summary>
        private enum enumResetMode
        {
            Capt = 0,
            Zero = 1,
        }

        /// <summary>
        /// Five values that are both the stored number and the row index in matrixX3FXS, so a
        /// stored "3" selects the fourth row.
        /// </summary>
        private enum enumX3FColor
        {
            EXIF = 0,
            SRGB = 1,
            Apple = 2,
            Adobe = 3,
            ProPhoto = 4,
        }
        #endregion Enums

        #region snippet_Constructors
        // Called when created from unmanaged code
        public PreferenceDialogController(IntPtr handle)
            : base(handle)
        {
            Initialize();
        }
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public PreferenceDialogController(NSCoder coder)
            : base(coder)
        {
            Initialize();
        }
        // Call to load from the XIB/NIB file
        public PreferenceDialogController()
            : base("PreferenceDialog")
        {
            // Passes the nib name to the base controller; all three constructors end in the same
            // empty Initialize.
            Initialize();
        }
        // Shared initialization code
        void Initialize()
        {
        }
        #endregion snippet_Constructors

        //strongly typed window accessor
        public new PreferenceDialog Window
        {
            get
            {
                // The cast throws InvalidCastException if the base window is not a
                // PreferenceDialog.
                return (PreferenceDialog)base.Window;
            }
        }

        /// <summary>
        /// Disposes each outlet that is still set and nulls it. Dispose calls this only after the
        /// event handlers are detached, because the detaching code dereferences these same outlets.
        /// multiSliderRevbgCol is normally already null here, because AwakeFromNib released it
        /// after building the slider.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (btnAnimeApp != null)
            {
                btnAnimeApp.Dispose();
                btnAnimeApp = null;
            }
            if (btnCancel != null)
            {
                btnCancel.Dispose();
                btnCancel = null;
            }
            if (btnOk != null)
            {
                btnOk.Dispose();
                btnOk = null;
            }
            if (CheckBocDisplayJrealt != null)
            {
                CheckBocDisplayJrealt.Dispose();
                CheckBocDisplayJrealt = null;
            }
            if (CheckBoxBinning != null)
            {
                CheckBoxBinning.Dispose();
                CheckBoxBinning = null;
            }
            if (CheckBoxCopyrightSave != null)
            {
                CheckBoxCopyrightSave.Dispose();
                CheckBoxCopyrightSave = null;
            }
            if (CheckBoxDisplayBwalt != null)
            {
                CheckBoxDisplayBwalt.Dispose();
                CheckBoxDisplayBwalt = null;
            }
            if (CheckBoxDisplaySplash != null)
            {
                CheckBoxDisplaySplash.Dispose();
                CheckBoxDisplaySplash = null;
            }
            if (CheckBoxGPU != null)
            {
                CheckBoxGPU.Dispose();
                CheckBoxGPU = null;
            }
            if (CheckBoxRichMemory != null)
            {
                CheckBoxRichMemory.Dispose();
                CheckBoxRichMemory = null;
            }
            if (CheckBoxSCP != null)
            {
                CheckBoxSCP.Dispose();
                CheckBoxSCP = null;
            }
            if (CheckBoxX3IEdit != null)
            {
                CheckBoxX3IEdit.Dispose();
                CheckBoxX3IEdit = null;
            }
            if (CheckBoxXLens != null)
            {
                CheckBoxXLens.Dispose();
                CheckBoxXLens = null;
            }
            if (lblGPUName != null)
            {
                lblGPUName.Dispose();
                lblGPUName = null;
            }
            if (lblGPUVer != null)
            {
                lblGPUVer.Dispose();
                lblGPUVer = null;
            }
            if (lblGPUVram != null)
            {
                lblGPUVram.Dispose();
                lblGPUVram = null;
            }
            if (matrixAnimationApp != null)
            {
                matrixAnimationApp.Dispose();
                matrixAnimationApp = null;
            }
            if (matrixDefaultSavePlace != null)
            {
                matrixDefaultSavePlace.Dispose();
                matrixDefaultSavePlace = null;
            }
            if (matrixIconSize != null)
            {
                matrixIconSize.Dispose();
                matrixIconSize = null;
            }
            if (matrixOpeningSetting != null)
            {
                matrixOpeningSetting.Dispose();
                matrixOpeningSetting = null;
            }
            if (matrixOpeningSettingX3I != null)
            {
                matrixOpeningSettingX3I.Dispose();
                matrixOpeningSettingX3I = null;
            }
            if (matrixResetMode != null)
            {
                matrixResetMode.Dispose();
                matrixResetMode = null;
            }
            if (matrixX3FXS != null)
            {
                matrixX3FXS.Dispose();
                matrixX3FXS = null;
            }
            if (multiSliderRevbgCol != null)
            {
                multiSliderRevbgCol.Dispose();
                multiSliderRevbgCol = null;
            }
            if (textAnimeApp != null)
            {
                textAnimeApp.Dispose();
                textAnimeApp = null;
            }
            if (textBrunk != null)
            {
                textBrunk.Dispose();
                textBrunk = null;
            }
            if (textGPU != null)
            {
                textGPU.Dispose();
                textGPU = null;
            }
            if (textRebBgCol != null)
            {
                textRebBgCol.Dispose();
                textRebBgCol = null;
            }
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            // btnAnimeApp gets its own return code, and its real work is done through the
            // Activated handler wired below.
            SetupTextButton(this.btnOk, RETURN_CODE.OK);
            SetupTextButton(this.btnCancel, RETURN_CODE.CANCEL);
            SetupTextButton(this.btnAnimeApp, RETURN_CODE.ERROR);
            // The nib view is only a placeholder that supplies a frame. A slider controller view
            // is added at the same frame and the placeholder is then disposed.
            // LoadPreferenceDialogInformation later writes to sliderBackColController, so this
            // setup has to run before the load.
            if (this.multiSliderRevbgCol != null)
            {
                setupSlider(multiSliderRevbgCol, ref sliderBackColController);
                sliderBackColController.SliderValueChanged += HandleSliderValueChanged;
                // The range is 0..Length-1, with one tick mark per table entry. For example, a
                // table with 11 entries gives MaxValue 10, MinValue 0 and TickMarksCount 10 - 0 +
                // 1 = 11.
                sliderBackColController.MaxValue = Const.bBgColorTable.Length - 1;
                sliderBackColController.MinValue = 0;
                sliderBackColController.TickMarksCount = sliderBackColController.MaxValue - sliderBackColController.MinValue + 1;
                sliderBackColController.bUseValueLabel = false;
                multiSliderRevbgCol.Dispose();
                multiSliderRevbgCol = null;
            }

            // These subscriptions are removed in Dispose, which expects the same five controls to
            // still be present.
            this.matrixAnimationApp.Activated += HandleMatrixAnimeAppActivated;
            this.btnAnimeApp.Activated += HandleBtnAnimeAppActivated;
            this.CheckBoxRichMemory.Activated += HandleCheckBoxRichMemory;
            this.CheckBoxGPU.Activated += HandleCheckBoxGPU;

            this.textGPU.CmbSelectMenuItem += HandleCmbGPUChanged;

            // GPU情報はアプリ起動時の設定ファイル読み込み時に行われているのでそれを使う。
            setInitGPULabel();
            // Runs after setInitGPULabel, because the load step needs PreferenceManager.GPUInfo to
            // decide whether the GPU checkbox may be on.
            LoadPreferenceDialogInformation();

            // 初期化最後にツールチップ初期化
            InitializePreferenceDialogPopupHelp();
        }

        /// <summary>
        /// Only forwards the key event to the base controller.
        /// </summary>
        public override void KeyDown(NSEvent theEvent) 
        {
            base.KeyDown(theEvent);
        }

        //---------------------------------------------------------------------------
        /// <summary>	
        /// 新規作成
        /// PURPOSE　：指定したByte数で、文字列に半角スペースやタブ文字で埋めて返す
        /// RETURN   ：パディングされた文字列
        /// IMPORTANT：なし
        /// REMARKS　：なし
        /// </summary>
        /// <param name="value">対象文字列</param>             
        /// <param name="type">半角中央寄せ、半角右寄せ、半角左寄せ指定</param>             
		/// <param name="byteCount">合計バイト数：全半角混じりだと46～48のところ</param>             
        /// <returns>パディングされた文字列</returns>
        //---------------------------------------------------------------------------
        private string PaddingInBytes(string value, PadType type, int byteCount)
        {
            // Works in UTF-8 byte counts. If the text is longer than byteCount bytes, it is cut
            // with Substring and ".." is appended. It then appends ceil((byteCount - bytes)/4) tab
            // characters, but at least one. Example with ASCII and byteCount 20: "GeForce" is 7
            // bytes, (20 - 7)/4 = 3.25, which rounds up to 4 tabs. A 25-character name is cut to
            // 18 characters plus "..", which is 20 bytes, so the count is 0 and becomes 1 tab.
            System.Text.Encoding enc = System.Text.Encoding.UTF8;

            var byteCnt = enc.GetByteCount(value);
            if (byteCount < byteCnt)
            {
                // Substring takes a character count, so for ASCII the result is exactly byteCount
                // - 2 characters before the ".." is added.
                value = value.Substring(0, byteCount - enc.GetByteCount(".."));
                value = value + "..";
            }
            // If the string is still longer than byteCount bytes, the quotient is negative.
            // Ceiling then gives a negative or zero count. A negative count adds no tabs, while
            // zero is raised to one below.
            var count = (byteCount - enc.GetByteCount(value)) / 4.0;
            count = Math.Ceiling(count);

            if ((int)count == 0)
            {
                count = 1;
            }

            for (int i = 0; i < (int)count; i++)
            {
                value = value + "\t";
            }
            return (value);
        }

        /// <summary>
        /// Detaches the handlers first, while the outlets still refer to the controls, then removes
        /// the slider's view from the window. After that it disposes the window and the outlets and
        /// finally calls the base class. Running ReleaseDesignerOutlets first would null the
        /// outlets that the unsubscribe lines dereference.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
#region Unregister Event Handlers
            this.sliderBackColController.SliderValueChanged -= HandleSliderValueChanged;
            this.matrixAnimationApp.Activated -= HandleMatrixAnimeAppActivated;
            this.btnAnimeApp.Activated -= HandleBtnAnimeAppActivated;
            this.CheckBoxRichMemory.Activated -= HandleCheckBoxRichMemory;
            this.CheckBoxGPU.Activated -= HandleCheckBoxGPU;
            this.textGPU.CmbSelectMenuItem -= HandleCmbGPUChanged;
#endregion Unregister Event Handlers
            
            // Clean up any child controllers.
            if (sliderBackColController != null)
            {
                sliderBackColController.View.RemoveFromSuperview();
                sliderBackColController.Dispose();
                sliderBackColController = null;
            }

            // Window is the strongly typed accessor, so this disposes the PreferenceDialog
            // instance held by the base controller.
            Window.Dispose();
            ReleaseDesignerOutlets();
            base.Dispose(disposing);
        }
        
        #region SliderController
        /// <summary>
        /// Copies the placeholder's frame into a new CtmMultiSliderController and adds its view to
        /// the window's content view. With no title, the title becomes a single space and the
        /// method returns. Otherwise the title is looked up with Utility.GetStringTxt4Control and
        /// left unset if the lookup gives null. When resView is null, target is left unchanged.
        /// </summary>
        protected void setupSlider(NSView resView, ref CtmMultiSliderController target, string title = null)
        {
            StringTxtData StrTxt = null;
            if (resView != null)
            {
                CGRect frame = resView.Frame;
                target = new CtmMultiSliderController();
                target.View.Frame = frame;
                Window.ContentView.AddSubview(target.View);

                if (title == null)
                {
                    target.Title = " ";
                    return;
                }

                StrTxt = Utility.GetStringTxt4Control(title);
                if (StrTxt != null)
                {
                    target.Title = StrTxt.Text;
                }
            }
        }
        /// <summary>
        /// Stores the new index and recolors the preview field. The preview reads the slider
        /// itself, so it always matches the knob.
        /// </summary>
        void HandleSliderValueChanged(object sender, EventArgs e)
        {
            CtmMultiSliderController slider = sender as CtmMultiSliderController;
            iSliderColValue = slider.IntValue;
            ctmMultiSliderBackgroundValueChange();
        }
        #endregion SliderController

        /// <summary>
        /// Opens the application picker whenever the browse button is pressed, whatever row is
        /// selected.
        /// </summary>
        void HandleBtnAnimeAppActivated(object sender, EventArgs e)
        {
            ShowAnimeAppSelectDialog();
        }

        /// <summary>
        /// Updates the enablement of the path field and button at once. It then schedules
        /// matrixSelectionChanged: with a 0.05 second delay, only for the modal-panel run loop
        /// mode, so it fires while the run loop runs in that mode.
        /// </summary>
        void HandleMatrixAnimeAppActivated(object sender, EventArgs e)
        {
            UpdateAnimationAppText();
            // ShowAnimeAppSelectDialog()を直接呼ぶと画像開く時の初期設定が見えなくなる不具合が再現する。
            NSString[] runLoopModes = new NSString[]{NSRunLoop.NSRunLoopModalPanelMode};
            this.PerformSelector(new ObjCRuntime.Selector("matrixSelectionChanged:"), sender as NSObject, 0.05, runLoopModes);
        }

        /// <summary>
        /// Opens the picker only when the user has switched away from the default row and no path
        /// is set yet. If a path already exists, selecting the App row just keeps it.
        /// </summary>
        [Action ("matrixSelectionChanged:")]
        private void matrixSelectionChanged (NSObject sender) 
        {
            if ( String.IsNullOrEmpty(this.textAnimeApp.StringValue)
                 && this.matrixAnimationApp.SelectedRow != (nint)enumAnimationApp.Default
               ) { 
                ShowAnimeAppSelectDialog();
            }
        }

        /// <summary>
        /// Acts only when the box is being turned on; turning it off never shows the warning.
        /// </summary>
        void HandleCheckBoxRichMemory(object sender, EventArgs e) 
        {
            if (this.CheckBoxRichMemory.State == NSCellStateValue.On)
            {
                string configName = "Warning/RichMemoryAlert";
                // A value of "1" means the rich memory warning is still enabled. Any other value,
                // including a missing tag, skips the dialog.
                string displayFlag = PreferenceManager.getSPhotoproXMLFileStringValue(configName);
                
                if (displayFlag == "1")
                {
                    MessageBoxDialogWarningSingular messageBoxDialog = new MessageBoxDialogWarningSingular(StringTextEnums.ERROR_RICH_MEMORY_CAUTION.ToString(),
                        StringTextEnums.WARN_SYS_ANS_SAIKIDOWO.ToString());
                    DialogResult messageBoxResult = messageBoxDialog.RunModal();
                    if (DialogResult.No == messageBoxResult)
                    {
                        // Answering No undoes the click, so the box stays off.
                        this.CheckBoxRichMemory.State = NSCellStateValue.Off;
                    }
                    if (messageBoxDialog.ctmCheckBoxNoDisplayWarning.State == NSCellStateValue.On)
                    {
                        // This writes to the preference store at once, not on OK, so it also stays
                        // if the dialog is later cancelled. After this one warning is switched
                        // off, not all ten warning tags are "1". The all-warnings box is therefore
                        // unchecked and enabled, so the user can turn every warning back on.
                        PreferenceManager.setSPhotoproXMLFileValue(configName, "0");
                        this.CheckBocDisplayJrealt.State = NSCellStateValue.Off;
                        this.CheckBocDisplayJrealt.Enabled = true;
                    }
                    messageBoxDialog.Dispose();
                }
            }
        }

        /// <summary>
        /// Turning GPU on enables the dropdown and the three labels and paints the labels white.
        /// Turning it off disables and grays them. textBrunk is disabled in both branches, and only
        /// its background color follows the checkbox.
        /// </summary>
        void HandleCheckBoxGPU(object sender, EventArgs e)
        {
            if (this.CheckBoxGPU.State == NSCellStateValue.On)
            {
                this.textGPU.Enabled = true;
                this.lblGPUName.Enabled = true;
                this.lblGPUVram.Enabled = true;
                this.lblGPUVer.Enabled = true;

                this.textBrunk.Enabled = false;

                lblGPUName.BackgroundColor = NSColor.White;
                lblGPUVer.BackgroundColor = NSColor.White;
                lblGPUVram.BackgroundColor = NSColor.White;
                textBrunk.BackgroundColor = NSColor.White;
            }
            else
            {
                this.textGPU.Enabled = false;
                this.lblGPUName.Enabled = false;
                this.lblGPUVer.Enabled = false;
                this.lblGPUVram.Enabled = false;

                this.textBrunk.Enabled = false;

                lblGPUName.BackgroundColor = NSColor.LightGray;
                lblGPUVer.BackgroundColor = NSColor.LightGray;
                lblGPUVram.BackgroundColor = NSColor.LightGray;
                textBrunk.BackgroundColor = NSColor.LightGray;
            }
        }

        /// <summary>
        /// The dropdown index is used as a row index into PreferenceManager.GPUInfo.
        /// </summary>
        public void HandleCmbGPUChanged(object sender, EventArgs e)
        {
            setGPULabel(this.textGPU.Index);
        }

        /// <summary>	
        /// 新規作成
        /// PURPOSE　：起動時のGPU名、GPUバージョン、VRAMの表示を行う
        /// RETURN   ：なし。
        /// IMPORTANT：なし
        /// REMARKS　：なし
        /// </summary>
        /// <param name="なし">　：なし。</param>
        //---------------------------------------------------------------------------
        private void setInitGPULabel()
        {
            // PreferenceManager.getSelectGPUInfo returns the index of the GPU chosen earlier, or
            // -1. The labels are then filled from the GPUInfo row at that index, using the name,
            // driver version and VRAM columns.
            string tmpGPUName = "";
            string tmpDriverVer = "";
            UInt16 tmpVramSize = 0;
            string tmpVramVal = "";
            string tmpCrytVal = "";
            int tmpBrt = 0;
            int tmpIndex = 0;

            int result;

            result = PreferenceManager.getSelectGPUInfo(ref tmpIndex, ref tmpGPUName, ref tmpDriverVer, ref tmpVramSize, ref tmpBrt, ref tmpVramVal, ref tmpCrytVal);

            if (result == -1)
            {
                // With no GPUs at all, the labels are cleared, the GPU checkbox is forced off and
                // disabled, and the method returns before any GPUInfo row is read.
                if (PreferenceManager.GPUInfo.Count == 0)
                {
                    this.lblGPUName.StringValue = "";
                    this.lblGPUVer.StringValue = "";
                    this.lblGPUVram.StringValue = "";

                    this.CheckBoxGPU.State = NSCellStateValue.Off;
                    this.CheckBoxGPU.Enabled = false;

                    this.lblGPUName.BackgroundColor = NSColor.LightGray;
                    this.lblGPUVer.BackgroundColor = NSColor.LightGray;
                    this.lblGPUVram.BackgroundColor = NSColor.LightGray;

                    this.textBrunk.Enabled = false;
                    this.textBrunk.Alignment = NSTextAlignment.Right;

                    return;
                }
                else
                {
                    // With GPUs present but no usable earlier choice, row 0 is shown instead.
                    result = 0;     // 前回のGPU情報を使用できなかった場合、リストの先頭にあるGPUを使う
                }
            }

            tmpGPUName = PreferenceManager.GPUInfo[result][(int)StringTextEnums.GPU_NAME_TAGVALUE];
            tmpDriverVer = PreferenceManager.GPUInfo[result][(int)StringTextEnums.DRIVER_VERSION_TAGVALUE];
            tmpVramVal = PreferenceManager.GPUInfo[result][(int)StringTextEnums.VRAM_VALUE];

            // The name gets two leading spaces and both name and version are padded to 20 bytes
            // with tabs. For example, "GeForce" becomes two spaces, "GeForce" and four tabs. VRAM
            // is shown as stored, followed by two spaces.
            string GPUNameValue = "  " + PaddingInBytes(tmpGPUName, PadType.Char, 20);
            string DriverVerValue = PaddingInBytes(tmpDriverVer, PadType.Char, 20);
            string StrVramValue = tmpVramVal + "  ";

            this.lblGPUName.StringValue = GPUNameValue;
            this.lblGPUVer.StringValue = DriverVerValue;
            this.lblGPUVram.StringValue = StrVramValue;
        }

        /// <summary>
        /// Shows the GPU at the given dropdown index. The check Count &gt;= index + 1 lets through
        /// only indices below Count, so with 2 GPUs, indices 0 and 1 update the labels and 2 leaves
        /// them as they were.
        /// </summary>
        private void setGPULabel(int index)
        {
            if (PreferenceManager.GPUInfo.Count >= index + 1)
            {
                string tmpGPUName = PreferenceManager.GPUInfo[index][(int)StringTextEnums.GPU_NAME_TAGVALUE];
                string tmpDriverVer = PreferenceManager.GPUInfo[index][(int)StringTextEnums.DRIVER_VERSION_TAGVALUE];
                string tmpVramVal = PreferenceManager.GPUInfo[index][(int)StringTextEnums.VRAM_VALUE];

                string GPUNameValue = "  " + PaddingInBytes(tmpGPUName, PadType.Char, 20);
                string DriverVerValue = PaddingInBytes(tmpDriverVer, PadType.Char, 20);
                string StrVramValue = tmpVramVal + "  ";

                this.lblGPUName.StringValue = GPUNameValue;
                this.lblGPUVer.StringValue = DriverVerValue;
                this.lblGPUVram.StringValue = StrVramValue;
            }
        }

        /// <summary>
        /// Sets localized tooltips on four checkboxes. Running last in AwakeFromNib means the
        /// controls are already loaded and configured.
        /// </summary>
        private void InitializePreferenceDialogPopupHelp()
        {
            //S_Preference_specialCorrectionのヘルプテキスト設定	
            StringTxtData strTxt = Utility.GetStringTxt4Control(StringTextEnums.PREFERENCE_X3I_HELP.ToString());
            this.CheckBoxX3IEdit.ToolTip = strTxt.Text;

            //S_Preference_SCP_Linkageのヘルプテキスト設定		
            StringTxtData strTxt2 = Utility.GetStringTxt4Control(StringTextEnums.PREFERENCE_SCP_HELP.ToString());
            this.CheckBoxSCP.ToolTip = strTxt2.Text;

            //S_Preference_GPUのヘルプテキスト設定	
            StringTxtData strTxt3 = Utility.GetStringTxt4Control(StringTextEnums.PREFERENCE_GPU_HELP.ToString());
            this.CheckBoxGPU.ToolTip = strTxt3.Text;

            //S_Preference_BinningのヘルプテキストText設定		
            StringTxtData strTxt4 = Utility.GetStringTxt4Control(StringTextEnums.PREFERENCE_BINNING_HELP.ToString());
            this.CheckBoxBinning.ToolTip = strTxt4.Text;

           
        }

        /// <summary>
        /// OKボタンがクリックされた時の措置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void dialogOk(object sender, EventArgs e)
        {
            //S_Preferenceのメッセージ、および部品に設定されている値をXMLファイルに設定する。
            SetPreferenceDialogInformation();

            //アイコンサイズが変わった時は再起動を促すメッセージを表示
            if (this.preCharIconSize != this.afterCharIconSize || preRichMemory != afterRichMemory)
            {
                // Reached only when the saved icon size or rich memory string differs from the one
                // read at load. SetPreferenceDialogInformation must run first, because it sets the
                // after values compared here. A tag that was missing at load leaves the pre value
                // null, which never equals the saved "0" or "1", so the message also appears in
                // that case.
                MessageBoxDialogOK messageBoxDialog = new MessageBoxDialogOK(StringTextEnums.WARN_INFO_SAIKIDOMSG.ToString(),
                    "", null, false);
                messageBoxDialog.RunModal();
                messageBoxDialog.Dispose();
            }

            // The base OK handling runs only after the restart message, if any, has been
            // dismissed.
            base.dialogOk(sender, e);
        }

        /// <summary>
        /// Cancelボタンがクリックされた時の措置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void dialogCancel(object sender, EventArgs e)
        {
            // Nothing is written here. The one exception is the rich memory warning tag, which
            // HandleCheckBoxRichMemory may already have changed.
            base.dialogCancel(sender, e);
        }

        #region u4Monitor プロセス監視
        //~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~

        /// <summary> 
        /// 新規・プロセス開始		S_Pre_animated		ｿﾌﾄﾌｪｰｽﾞ 
        /// PURPOSE ：ｱﾌﾟﾘｹｰｼｮﾝ選択ﾀﾞｲｱﾛｸﾞを開く
        /// RETURN  ：なし
        /// </summary> 
        /// <param name="なし">　：なし</param>
        //~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~
        private void ShowAnimeAppSelectDialog()
        {
            // アプリケーション選択ボタンがクリックされた時の動作、
            // （操作）アプリケーション選択ボタンをクリックする

            //このボタンが押下された時に選択されていたリストボタンが目的のアニメーション生成アプリケーションのはずなので、
            //それが持つメッセージを得る。

            string messageText = this.matrixAnimationApp[1, 0].Title;



            //このオブジェクトでないとビルドが通らない。
            NSOpenPanel openPanel = NSOpenPanel.OpenPanel;
            // The panel title is copied from the cell in row 1, column 0 of the animation matrix,
            // which is the application choice. Only .app bundles can be picked.
            openPanel.Title = messageText;
            openPanel.AllowedFileTypes = new string[] { "app" };
            // A result of 1 is the OK response. Any other result goes to the cancel branch below.
            nint result = openPanel.RunModal();

            //OKボタンがクリックされたらSelectedFileNameをここで格納する。
            if (result == 1)
            {
                //選択したファイルのURLを得る
                NSUrl URL = openPanel.Url;
                //キャンセルされた場合はURLがnullになる。
                if (URL == null)
                {
                    //処理を行わない。
                    return;
                }
                //選択したファイルのURLをパスを得る
                string newPath = URL.Path;

                //生成ファイル格納フォルダパスに、上記ファイル選択ダイアログで選択したアプリケーションのパスを代入。

                this.textAnimeApp.StringValue = newPath;
            }
            //キャンセルボタンがクリックされたときは、
            //生成ファイル格納フォルダパスがセットされていない場合はラジオボタンを元に戻す。
            else
            {
                //生成ファイル格納フォルダパスがセットされている場合は何もしない。
                if (string.IsNullOrEmpty(this.textAnimeApp.StringValue))
                {

                    // After a cancel with no path, the selection goes back to the default row, so
                    // the App row is never left chosen without an application.
                    this.matrixAnimationApp.SelectCell(0, 0);
                }

            }
        }
        #endregion u4Monitor プロセス監視

        #region u32Component  表示仕様(Ｓ_表示仕様)
        //~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~

        #region BackgroundColor
        private void ctmMultiSliderBackgroundValueChange()
        {
            // Maps the slider index to a gray level relative to the last table entry. For example,
            // an entry of 128 with a last entry of 255 gives 128 / 255 ≈ 0.502, so the preview is
            // mid gray with full alpha. Because the division uses the last entry, that entry
            // always shows as white.
            byte gColor = Const.bBgColorTable[sliderBackColController.IntValue];
            int maxColor = Const.bBgColorTable[Const.bBgColorTable.Length - 1];

            float white = (float)gColor / maxColor;
            NSColor color = NSColor.FromDeviceRgba((nfloat)white, (nfloat)white, (nfloat)white, 1.0f);
            this.textRebBgCol.BackgroundColor = color;
        }
        #endregion BackgroundColor
        #endregion u32Component  表示仕様(Ｓ_表示仕様)

        #region u32Component  表示仕様(Ｓ_表示仕様) PreferenceDialogのPreferenceファイルから
        //~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~


        #region 起動時メッセージのデフォルト表示状態をＰｒｅｆｅｒｅｎｃｅファイルから復元する処理
        //~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~
        private void LoadPreferenceDialogInformation()
        {
            //S_Preference.pngの部品である起動時のスプラッシュ表示チェックボックスの値をSCFファイルから取得する。
            String ctmCheckBoxDisplaySplash = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_Splash);
            //S_Preference.pngの部品である警告メッセージ全て表示チェックボックスの値をSCFファイルから取得する。
            String ctmCheckBoxDisplayJrealt = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_AllWarning);
            //S_Preference.pngの部品であるフル解像度モードチェックボックスの値をSCFファイルから取得する。
            String ctmCheckBoxDisplayBwalt = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_FullResolutionMode);

            //動画生成対象ラジオボタンの値をSCFファイルから取得する
            String animationApp = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_AnimationApp);
            //S_Preference.pngの部品である動画生成対象ラジオボタンの選択ファイル名テキストの値をSCFファイルから取得する。
            String textAnimeApp = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_SelAppName);

            // X3Fカラースペース (S_Preference.pngの部品であるＸ３Ｆカラースペース：
            String X3FColorSpace = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3FColorSpace);

            // 画像保存基本位置(保存先指定)
            String savePlace = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_SavePlace);
            // 画像開く時の初期基本設定
            String displayAdjust = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_DisplayAdjust);
            // X3I読込時の初期設定
            String displayAdjustX3I = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_DisplayAdjustX3I);
            //アイコンサイズ
            String charIconSize = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_CharIconSize);
            //背景白色度
            String reviewBackground = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_ReviewBackground);
            // リセットモード
            String Reset = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_ResetMode);
            // Schema_1_0_JPEGにコピーライトを保存する
            String CopyrightSave = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_CopyrightSave);
            // リッチメモリー
            String RichMemory = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_RichMemory);
            // X3I編集設定
            String X3IEdit = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3IEdit);
            // Dortanex Binning
            String Binning = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_Binning);
            // XLens自動更新
            String XLens = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_Lens);
            // SCP_Linkage
            String SCP = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_SCPLinkage);
            // GPU
            String GPU = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_GPU);
            // GPU Name
            String GPUName = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_GPUName);
            // GPU Index
            String GPUIndex = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_GPUIndex);

            //S_Preference.pngの部品である起動時のスプラッシュ表示チェックボックスの値を代入する。
            this.CheckBoxDisplaySplash.State = this.changeStringToBool(ctmCheckBoxDisplaySplash) ? NSCellStateValue.On : NSCellStateValue.Off;
            //S_Preference.pngの部品である警告メッセージ全て表示チェックボックスの値を代入する。
            this.CheckBocDisplayJrealt.State = this.changeStringToBool(ctmCheckBoxDisplayJrealt) ? NSCellStateValue.On : NSCellStateValue.Off;
            //S_Preference.pngの部品であるフル解像度モードチェックボックスの値を代入する。
            this.CheckBoxDisplayBwalt.State = this.changeStringToBool(ctmCheckBoxDisplayBwalt) ? NSCellStateValue.On : NSCellStateValue.Off;

            // Runs after the all-warnings box has been set from its tag, because it may then
            // disable that box.
            LoadPreferenceDialogPanelBaseDisplaySettings();

            //動画生成対象のText

            this.textAnimeApp.StringValue = textAnimeApp;

            //動画生成対象のRadio
            this.setMatrixAnimationApp(animationApp);

            // Must follow setMatrixAnimationApp, so that the enablement of the path field and
            // browse button matches the restored row.
            this.UpdateAnimationAppText();

            // X3Fカラースペース (S_Preference.pngの部品であるＸ３Ｆカラースペース：ラジオボタン
            this.setMatrixX3FColorSetting(X3FColorSpace);
            // Each matrix setter accepts only its known values and falls back to a fixed row, or
            // to -1, for anything else, including a missing tag.
            this.setMatrixDefaultSaveSetting(savePlace);
            //画像開く時の初期基本設定
            this.setMatrixOpeningSetting(displayAdjust);
            //X3I読込み時
            this.setMatrixOpeningSettingX3I(displayAdjustX3I);
            //アイコンサイズ
            this.setMatrixIconSizeSetting(charIconSize);
            //背景白色度
            this.setMatrixRevBGColSetting(reviewBackground);
            //背景白色度
            this.ctmMultiSliderBackgroundValueChange();
            //リセットモード
            this.setMatrixResetModeSetting(Reset);
           
            //ALLシリーズのみ
            this.CheckBoxCopyrightSave.State = this.changeStringToBool(CopyrightSave) ? NSCellStateValue.On : NSCellStateValue.Off;
            // The rich memory state is restored from its tag, but the box is only clickable when
            // PreferenceManager.EnableRichMemory allows it.
            this.CheckBoxRichMemory.State = this.changeStringToBool(RichMemory) ? NSCellStateValue.On : NSCellStateValue.Off;
            this.CheckBoxRichMemory.Enabled = PreferenceManager.EnableRichMemory;
            this.CheckBoxX3IEdit.State = this.changeStringToBool(X3IEdit) ? NSCellStateValue.On : NSCellStateValue.Off;
            this.CheckBoxBinning.State = this.changeStringToBool(Binning) ? NSCellStateValue.On : NSCellStateValue.Off;
            this.CheckBoxXLens.State = this.changeStringToBool(XLens) ? NSCellStateValue.On : NSCellStateValue.Off;
            // A missing XLens tag leaves the box off, the same as "0".
            if (XLens == null)
            {
                this.CheckBoxXLens.State = NSCellStateValue.Off;
            }
            // Binning is the only checkbox that defaults to on when its tag is missing. "0" still
            // turns it off, and only "1" or a missing tag turns it on.
            if (Binning == null)
            {
                this.CheckBoxBinning.State = NSCellStateValue.On;
            }

            this.CheckBoxSCP.State = this.changeStringToBool(SCP) ? NSCellStateValue.On : NSCellStateValue.Off;
            // GPU is checked only when the tag is "1" and at least one GPU was found. For example,
            // a stored "1" on a machine with an empty GPUInfo list is shown as off.
            this.CheckBoxGPU.State = (this.changeStringToBool(GPU) && PreferenceManager.GPUInfo.Count > 0) ? NSCellStateValue.On : NSCellStateValue.Off;

            // GPUチェックボタンがOFFの場合はGPUドロップダウン、GPU名、GPUバージョン、GPUメモリサイズ、輝度を使用不可にする。
            if (this.CheckBoxGPU.State == NSCellStateValue.Off)
            {
                // This matches the off branch of HandleCheckBoxGPU. The on state is not set here,
                // so the dropdown and labels keep their nib state when GPU is checked.
                this.textGPU.Enabled = false;
                this.lblGPUName.Enabled = false;
                this.lblGPUVer.Enabled = false;
                this.lblGPUVram.Enabled = false;

                this.textBrunk.Enabled = false;

                lblGPUName.BackgroundColor = NSColor.LightGray;
                lblGPUVer.BackgroundColor = NSColor.LightGray;
                lblGPUVram.BackgroundColor = NSColor.LightGray;
                textBrunk.BackgroundColor = NSColor.LightGray;
            }

            // These snapshots are the raw tag strings that dialogOk compares with the saved values
            // to decide on the restart message.
            this.preCharIconSize = charIconSize;
            this.preRichMemory = RichMemory;

        }
        #endregion 起動時メッセージのデフォルト表示状態をＰｒｅｆｅｒｅｎｃｅファイルから復元する処理

        #region 位置情報方式をＰｒｅｆｅｒｅｎｃｅファイルから復元する処理
        //~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~
        private void LoadPreferenceDialogPanelBaseDisplaySettings()
        {

            // ^|警告メッセージ全て表示のチェック状態を、Preferenceから得る。|^
            //S_Preference.pngの部品である警告メッセージ全て表示チェックボックスの値をSCFファイルから取得する。		

            String ctmCheckBoxDisplayFolderDeleteAlert = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/FolderDeleteAlert");
            // These are the same ten warning tags that SetPreferenceDialogInformation sets to "1"
            // when the all-warnings box is checked.
            String ctmCheckBoxDisplayFileDeleteAlert = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/FileDeleteAlert");
            String ctmCheckBoxDisplayFileDeleteAlertWithLock = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/FileDeleteAlertWithLock");
            String ctmCheckBoxDisplayFileOverWriteAlert = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/FileOverWriteAlert");

            String ctmCheckBoxDisplayJPEGAlert = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/JPEGAlert");
            String ctmCheckBoxDisplayX3FSaveAlert = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/X3FSaveAlert");
            String ctmCheckBoxDisplayX3FNotSaveAlert = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/X3FNotSaveAlert");

            String ctmCheckBoxDisplayRichMemoryAlert = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/RichMemoryAlert");
            String ctmCheckBoxDisplayComposeFlagOverWriteAlert = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/ComposeFlagOverWriteAlert");
            String ctmCheckBoxDisplayUpdateAlert = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/UpdateAlert");

            //各フォルダ削除の確認の全て警告メッセージ			

            if ("1" == ctmCheckBoxDisplayFolderDeleteAlert && "1" == ctmCheckBoxDisplayFileDeleteAlert
                && "1" == ctmCheckBoxDisplayFileDeleteAlertWithLock && "1" == ctmCheckBoxDisplayFileOverWriteAlert
                && "1" == ctmCheckBoxDisplayJPEGAlert
                && "1" == ctmCheckBoxDisplayX3FSaveAlert && "1" == ctmCheckBoxDisplayX3FNotSaveAlert
                && "1" == ctmCheckBoxDisplayRichMemoryAlert
                && "1" == ctmCheckBoxDisplayComposeFlagOverWriteAlert
                && "1" == ctmCheckBoxDisplayUpdateAlert
                )
            {
                // When every warning is already on, the all-warnings box has nothing left to do,
                // so it is disabled. If any tag is missing or not "1", the box is left enabled.
                this.CheckBocDisplayJrealt.Enabled = false;
            }

        }
        #endregion 位置情報方式をＰｒｅｆｅｒｅｎｃｅファイルから復元する処理
        #endregion u32Component  表示仕様(Ｓ_表示仕様) PreferenceDialogのPreferenceファイルから

        #region ユーティリティ他
        #region u32Component  表示仕様(Ｓ_表示仕様) PreferenceDialogのPreferenceファイルから
        //~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~

        private bool changeStringToBool(string fileValue)
        {
            // Only the exact string "1" is true. Null, "", "0", "true" and " 1" are all false.
            bool controlValue = false;
            if (fileValue == "1")
            {
                controlValue = true;
            }
            return controlValue;
        }

        private int changeBoolToInt(bool controlValue)
        {
            // Gives 1 for true and 0 for false. Callers turn the result into the "1"/"0" strings
            // that changeStringToBool reads back.
            return controlValue == false ? 0 : 1;
        }
        #endregion u32Component  表示仕様(Ｓ_表示仕様) PreferenceDialogのPreferenceファイルから
        //~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~	~

        #region 動画生成対象選択ラジオボタン
        private void setMatrixAnimationApp(string fileValue)
        {
            // Accepts only 0 or 1. For example, "1" selects row 1, while "7", "abc" or null select
            // row 0.
            var defaultValue = 0;
            int sr;
            if (int.TryParse(fileValue, out sr))
            {
                var esr = (enumAnimationApp)sr;
                switch (esr)
                {
                    case enumAnimationApp.Default:
                    case enumAnimationApp.App:
                        defaultValue = sr;
                        break;
                    default:
                        break;
                }
            }
            this.matrixAnimationApp.SelectCell(defaultValue, 0);
        }

        /// <summary>
        /// Saves App only when a path is present and row 1 is selected. An App selection with an
        /// empty path is stored as Default, which keeps the stored pair consistent.
        /// </summary>
        private enumAnimationApp getMatrixAnimationApp(string sValueSelAppName)
        {
            var sr = enumAnimationApp.Default;
            if(!String.IsNullOrEmpty(sValueSelAppName))
            {
                if(this.matrixAnimationApp.SelectedRow == (int)enumAnimationApp.App)
                {
                    sr = enumAnimationApp.App;
                }
            }
            return sr;
        }
        #endregion 動画生成対象選択ラジオボタン

        #region X3F color
        /// <summary>
        /// Valid values 0 to 4 select the matching row. Anything else, including a missing tag,
        /// passes -1 to SelectCell.
        /// </summary>
        private void setMatrixX3FColorSetting(string fileValue)
        {
            var defaultValue = -1;
            int sr;
            if (int.TryParse(fileValue, out sr))
            {
                var esr = (enumX3FColor)sr;
                switch (esr)
                {
                    case enumX3FColor.EXIF:
                    case enumX3FColor.SRGB:
                    case enumX3FColor.Apple:
                    case enumX3FColor.Adobe:
                    case enumX3FColor.ProPhoto:
                        defaultValue = sr;
                        break;
                    default:
                        break;
                }
            }
            this.matrixX3FXS.SelectCell(defaultValue, 0);
        }

        private enumX3FColor getMatrixX3FColorSetting()
        {
            // The selected row is cast straight to the enum, so the stored value is the row
            // number.
            return (enumX3FColor)(int)this.matrixX3FXS.SelectedRow;
        }
        #endregion X3F color

        #region 画像保存基本位置(保存先指定)
        private void setMatrixDefaultSaveSetting(string fileValue)
        {
            // Invalid or missing values fall back to Equal, row 0.
            var defaultValue = (int)enumDefaultSavePlace.Equal;
            int sr;
            if (int.TryParse(fileValue, out sr))
            {
                var esr = (enumDefaultSavePlace)sr;
                switch (esr)
                {
                    case enumDefaultSavePlace.Equal:
                    case enumDefaultSavePlace.Last:
                        defaultValue = sr;
                        break;
                    default:
                        break;
                }
            }
            this.matrixDefaultSavePlace.SelectCell(defaultValue, 0);
        }

        private enumDefaultSavePlace getMatrixDefaultSaveSetting()
        {
            // The row index is stored directly as the save-place value.
            return (enumDefaultSavePlace)(int)this.matrixDefaultSavePlace.SelectedRow;
        }
        #endregion 画像保存基本位置(保存先指定)

        #region 画像開く時の初期基本設定
        /// <summary>
        /// Maps stored filter modes to rows: AdjustSystemStandard to 0, AdjustSaved to 1,
        /// AdjustSaveMode to 2. AdjustInitialValue, any other number or unparsable text gives -1.
        /// </summary>
        private void setMatrixOpeningSetting(string fileValue)
        {
            var defaultValue = -1;
            int sr;
            if (int.TryParse(fileValue, out sr))
            {
                var esr = (EmFilterMode)sr;
                switch (esr)
                {
                    case EmFilterMode.AdjustInitialValue:
                        break;
                    case EmFilterMode.AdjustSystemStandard:
                        defaultValue = 0;
                        break;
                    case EmFilterMode.AdjustSaved:
                        defaultValue = 1;
                        break;
                    case EmFilterMode.AdjustSaveMode:
                        defaultValue = 2;
                        break;
                    default:
                        break;
                }
            }
            this.matrixOpeningSetting.SelectCell(defaultValue, 0);
        }
        /// <summary>
        /// Same mapping as setMatrixOpeningSetting but with only two rows, so AdjustSaveMode also
        /// gives -1 here.
        /// </summary>
        private void setMatrixOpeningSettingX3I(string fileValue)
        {
            var defaultValue = -1;
            int sr;
            if (int.TryParse(fileValue, out sr))
            {
                var esr = (EmFilterMode)sr;
                switch (esr)
                {
                    case EmFilterMode.AdjustInitialValue:
                        break;
                    case EmFilterMode.AdjustSystemStandard:
                        defaultValue = 0;
                        break;
                    case EmFilterMode.AdjustSaved:
                        defaultValue = 1;
                        break;
                    default:
                        break;
                }
            }
            this.matrixOpeningSettingX3I.SelectCell(defaultValue, 0);
        }

        /// <summary>
        /// The inverse of setMatrixOpeningSetting: rows 0, 1 and 2 map back to their modes, and any
        /// other row gives AdjustInitialValue. A stored AdjustSaved therefore goes to row 1 and
        /// back to AdjustSaved unchanged.
        /// </summary>
        private EmFilterMode getMatrixOpeningSetting()
        {
            var defaultValue = EmFilterMode.AdjustInitialValue;
            switch ((long)this.matrixOpeningSetting.SelectedRow)
            {
                case 0:
                    defaultValue = EmFilterMode.AdjustSystemStandard;
                    break;
                case 1:
                    defaultValue = EmFilterMode.AdjustSaved;
                    break;
                case 2:
                    defaultValue = EmFilterMode.AdjustSaveMode;
                    break;
                default:
                    break;
            }
            return defaultValue;
        }
        /// <summary>
        /// The inverse of setMatrixOpeningSettingX3I for its two rows. Any other row is saved as
        /// AdjustInitialValue.
        /// </summary>
        private EmFilterMode getMatrixOpeningSettingX3I()
        {
            var defaultValue = EmFilterMode.AdjustInitialValue;
            switch ((long)this.matrixOpeningSettingX3I.SelectedRow)
            {
                case 0:
                    defaultValue = EmFilterMode.AdjustSystemStandard;
                    break;
                case 1:
                    defaultValue = EmFilterMode.AdjustSaved;
                    break;
                default:
                    break;
            }
            return defaultValue;
        }
        #endregion 画像開く時の初期基本設定

        #region アイコンサイズ
        /// <summary>
        /// Maps EmButtonSize Small, Medium and Large to rows 0, 1 and 2. Other values give -1.
        /// </summary>
        private void setMatrixIconSizeSetting(string fileValue)
        {
            var defaultValue = -1;
            int sr;
            if (int.TryParse(fileValue, out sr))
            {
                var esr = (EmButtonSize)sr;
                switch (esr)
                {
                    case EmButtonSize.Small:
                        defaultValue = 0;
                        break;
                    case EmButtonSize.Medium:
                        defaultValue = 1;
                        break;
                    case EmButtonSize.Large:
                        defaultValue = 2;
                        break;
                    default:
                        break;
                }
            }
            this.matrixIconSize.SelectCell(defaultValue, 0);
        }

        private EmButtonSize getMatrixIconSizeSetting()
        {
            // An unknown row is saved as Small.
            var defaultValue = EmButtonSize.Small;
            switch ((long)this.matrixIconSize.SelectedRow)
            {
                case 0:
                    defaultValue = EmButtonSize.Small;
                    break;
                case 1:
                    defaultValue = EmButtonSize.Medium;
                    break;
                case 2:
                    defaultValue = EmButtonSize.Large;
                    break;
                default:
                    break;
            }
            return defaultValue;
        }
        #endregion アイコンサイズ

        #region 背景白色度
        private void setMatrixRevBGColSetting(string fileValue)
        {
            // Only a successful parse updates iSliderColValue. TryParse overwrites iColtmp either
            // way. On failure the field keeps its current value, which is 0 on first load unless
            // the slider has already reported a change. The slider is then set to that value
            // without a range check.
            int iColtmp = Common.CommonPreference.iReviewBackground;
            if (Int32.TryParse(fileValue, out iColtmp))
            {
                iSliderColValue = iColtmp;
            }
            this.sliderBackColController.IntValue = iSliderColValue;
        }
        #endregion 背景白色度

        #region リセットモード
        private void setMatrixResetModeSetting(string fileValue)
        {
            // Invalid or missing values fall back to Capt, row 0.
            var defaultValue = (int)enumResetMode.Capt;
            int sr;
            if (int.TryParse(fileValue, out sr))
            {
                var esr = (enumResetMode)sr;
                switch (esr)
                {
                    case enumResetMode.Capt:
                    case enumResetMode.Zero:
                        defaultValue = sr;
                        break;
                    default:
                        break;
                }
            }
            this.matrixResetMode.SelectCell(defaultValue, 0);
        }

        private enumResetMode getMatrixResetModeSetting()
        {
            // The row index is stored directly as the reset mode.
            return (enumResetMode)(int)this.matrixResetMode.SelectedRow;
        }
        #endregion リセットモード
        #endregion ユーティリティ他
        
        #region PreferenceDialog内のコンポーネントが保持する文字列の取得セット
        #region Animation

        /// <summary>
        /// u4Movie 動画生成対象		S_Pre_Movie_RBtnA
        /// </summary>
        private void UpdateAnimationAppText()
        {
            //アニメーションラジオ選択
            if (this.matrixAnimationApp.SelectedRow == (nint)enumAnimationApp.Default)
            {
                //テキストとボタンを使用不可にする。
                this.btnAnimeApp.Enabled = false;
                // The default row needs no application, so the path field and browse button are
                // disabled and grayed. Their content is kept and is still saved on OK.
                this.textAnimeApp.Enabled = false;

                //ダイアログの打ち込み欄を暗くする。
                this.textAnimeApp.BackgroundColor = NSColor.LightGray;
            }
            else
            {

                //テキストとボタンを使用可能にする。
                this.btnAnimeApp.Enabled = true;
                // Any non-default row enables the path field and browse button so the user can set
                // an application.
                this.textAnimeApp.Enabled = true;

                this.textAnimeApp.BackgroundColor = NSColor.White;
            }

            // Redraws any of the three views that are marked as needing display, so the change is
            // visible at once.
            this.matrixAnimationApp.DisplayIfNeeded();
            this.textAnimeApp.DisplayIfNeeded();
            this.btnAnimeApp.DisplayIfNeeded();
        }
        #endregion Animation

        /// <summary>
        /// Fills local strings with defaults, then replaces each one from its control and writes
        /// all of them with PreferenceManager.setSPhotoproXMLFileValue. The icon size and rich
        /// memory strings are kept for dialogOk's restart check. Values are stored as text:
        /// checkboxes as "0"/"1" and matrices as enum numbers.
        /// </summary>
        private void SetPreferenceDialogInformation()
        {
            //以下、Preferenceファイルに記載するタグに値を代入する。

            //S_Preferenceのチェックボックスの値を格納する。
            String ctmCheckBoxDisplaySplash = "0";
            String ctmCheckBoxDisplayJrealt = "0";
            String ctmCheckBoxDisplayBwalt = "0";
            String animationApp = "0";
            String textAnimeApp = "";

            // X3Fカラースペース
            String X3FColorSpace = "0";

            // 画像保存基本位置(保存先指定)
            String savePlace = "0";
            // 画像開く時の初期基本設定
            String preferenceDialogDisplayAdjust = "1";
            // X3I読込時の初期設定
            String preferenceDialogDisplayAdjustX3I = "1";
            //ボタンのサイズ
            String charIconSize = "0";
            //背景白色度
            String reviewBackground = "";
            //リセットモード
            String Reset = "0";
            //// Schema_1_0_JPEGにコピーライトを保存する
            String CopyrightSave = "0";
            //// リッチメモリー
            String RichMemory = "0";
            // X3I編集設定
            String XrawEdit = "0";
            // Binning
            String Binning = "0";
            // XLens自動更新
            String Lens = "0";
            // SCP_Linkage
            String SCP = "0";
            // GPU
            String GPU = "0";
            // GPU Name
            String GPUName = "";
            // GPU Index
            String GPUIndex = "-1";

            //起動時スプラッシュ表示チェックボックスの値を代入する。
            ctmCheckBoxDisplaySplash = this.changeBoolToInt(this.CheckBoxDisplaySplash.State == NSCellStateValue.On).ToString();

            //警告メッセージ全て表示チェックボックスの値を代入する。
            if (this.CheckBocDisplayJrealt.State == NSCellStateValue.On)
            {
                // Checking the box writes "1" to all ten warning tags, so the next load disables
                // the box. Leaving it unchecked saves "0" for AllWarning and leaves the individual
                // warning tags as they are.
                ctmCheckBoxDisplayJrealt = "1";
                PreferenceManager.setSPhotoproXMLFileValue("Warning/FolderDeleteAlert", "1");
                PreferenceManager.setSPhotoproXMLFileValue("Warning/FileDeleteAlert", "1");
                PreferenceManager.setSPhotoproXMLFileValue("Warning/FileDeleteAlertWithLock", "1");
                PreferenceManager.setSPhotoproXMLFileValue("Warning/FileOverWriteAlert", "1");
                PreferenceManager.setSPhotoproXMLFileValue("Warning/JPEGAlert", "1");
                PreferenceManager.setSPhotoproXMLFileValue("Warning/X3FSaveAlert", "1");
                PreferenceManager.setSPhotoproXMLFileValue("Warning/X3FNotSaveAlert", "1");
                PreferenceManager.setSPhotoproXMLFileValue("Warning/RichMemoryAlert", "1");
                PreferenceManager.setSPhotoproXMLFileValue("Warning/ComposeFlagOverWriteAlert", "1");
                PreferenceManager.setSPhotoproXMLFileValue("Warning/UpdateAlert", "1");
            }

            //フル解像度モードの値を代入する。
            ctmCheckBoxDisplayBwalt = this.changeBoolToInt(this.CheckBoxDisplayBwalt.State == NSCellStateValue.On).ToString();

            //動画生成対象dキーバリューの値を代入する
            textAnimeApp = this.textAnimeApp.StringValue;



            //動画生成対象ラジオボタンの値を代入する。
            animationApp = ((int)this.getMatrixAnimationApp(textAnimeApp)).ToString();

            // X3Fカラースペース
            X3FColorSpace = ((int)this.getMatrixX3FColorSetting()).ToString();
            // 画像保存基本位置(保存先指定)
            savePlace = ((int)this.getMatrixDefaultSaveSetting()).ToString();
            //起動時初期設定
            preferenceDialogDisplayAdjust = ((int)this.getMatrixOpeningSetting()).ToString();
            //起動時初期設定x3i
            preferenceDialogDisplayAdjustX3I = ((int)this.getMatrixOpeningSettingX3I()).ToString();
            //charIconSize
            charIconSize = ((int)this.getMatrixIconSizeSetting()).ToString();
            //reviewBackground
            reviewBackground = this.iSliderColValue.ToString();
            //リセットモードラジオボタン
            Reset = ((int)this.getMatrixResetModeSetting()).ToString();
            
            // Schema_1_0_JPEGにコピーライトを保存する
            CopyrightSave = this.changeBoolToInt(this.CheckBoxCopyrightSave.State == NSCellStateValue.On).ToString();
            // リッチメモリー表示
            RichMemory = this.changeBoolToInt(this.CheckBoxRichMemory.State == NSCellStateValue.On).ToString();
            // X3I編集設定
            XrawEdit = this.changeBoolToInt(this.CheckBoxX3IEdit.State == NSCellStateValue.On).ToString();
            // Binning
            Binning = this.changeBoolToInt(this.CheckBoxBinning.State == NSCellStateValue.On).ToString();
            // XLens自動更新
            Lens = this.changeBoolToInt(this.CheckBoxXLens.State == NSCellStateValue.On).ToString();
            // SCP_Linkage
            SCP = this.changeBoolToInt(this.CheckBoxSCP.State == NSCellStateValue.On).ToString();
            // GPU
            GPU = this.changeBoolToInt(this.CheckBoxGPU.State == NSCellStateValue.On).ToString();
            // Name and index are saved only while GPU is on. Otherwise they stay "" and "-1", the
            // same -1 that setInitGPULabel treats as having no earlier choice. The dropdown index
            // selects the GPUInfo row whose name is saved.
            if (this.CheckBoxGPU.State == NSCellStateValue.On)
            {
                // GPU名
                GPUName = PreferenceManager.GPUInfo[this.textGPU.Index][(int)StringTextEnums.GPU_NAME_TAGVALUE];
                // GPU Index
                GPUIndex = (this.textGPU.Index).ToString();
            }

            //値が取れたので、Preferenceファイルに値を入れて書き込む
            PreferenceManager.setSPhotoproXMLFileValue(conststag_Splash, ctmCheckBoxDisplaySplash);
            PreferenceManager.setSPhotoproXMLFileValue(conststag_AllWarning, ctmCheckBoxDisplayJrealt);
            PreferenceManager.setSPhotoproXMLFileValue(conststag_FullResolutionMode, ctmCheckBoxDisplayBwalt);

            PreferenceManager.setSPhotoproXMLFileValue(conststag_AnimationApp, animationApp);
            PreferenceManager.setSPhotoproXMLFileValue(conststag_SelAppName, textAnimeApp);

            PreferenceManager.setSPhotoproXMLFileValue(conststag_X3FColorSpace, X3FColorSpace);
            PreferenceManager.setSPhotoproXMLFileValue(conststag_SavePlace, savePlace);
            PreferenceManager.setSPhotoproXMLFileValue(conststag_DisplayAdjust, preferenceDialogDisplayAdjust);
            PreferenceManager.setSPhotoproXMLFileValue(conststag_DisplayAdjustX3I, preferenceDialogDisplayAdjustX3I);
            // Icon size and rich memory are the two values checked for the restart message, and
            // these are the two calls that pass false as a third argument.
            PreferenceManager.setSPhotoproXMLFileValue(conststag_CharIconSize, charIconSize, false);
            PreferenceManager.setSPhotoproXMLFileValue(conststag_ReviewBackground, reviewBackground);
            PreferenceManager.setSPhotoproXMLFileValue(conststag_ResetMode, Reset);
            
            PreferenceManager.setSPhotoproXMLFileValue(conststag_CopyrightSave, CopyrightSave);
            PreferenceManager.setSPhotoproXMLFileValue(conststag_RichMemory, RichMemory, false);
            PreferenceManager.setSPhotoproXMLFileValue(conststag_X3IEdit, XrawEdit);
            PreferenceManager.setSPhotoproXMLFileValue(conststag_Binning, Binning);
            PreferenceManager.setSPhotoproXMLFileValue(conststag_Lens, Lens);
            PreferenceManager.setSPhotoproXMLFileValue(conststag_SCPLinkage, SCP);
            PreferenceManager.setSPhotoproXMLFileValue(conststag_GPU, GPU);
            PreferenceManager.setSPhotoproXMLFileValue(conststag_GPUName, GPUName);
            PreferenceManager.setSPhotoproXMLFileValue(conststag_GPUIndex, GPUIndex);

            // Paired with preCharIconSize and preRichMemory. dialogOk reads these right after this
            // method returns.
            this.afterCharIconSize = charIconSize;      //変更後のアイコンサイズを保存しておく
            this.afterRichMemory = RichMemory;
        }
         #endregion snippet_Methods
    }
    #endregion snippet_PreferenceDialogController
}
