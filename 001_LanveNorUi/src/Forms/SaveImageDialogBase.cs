/*
 * Loads saved choices for output size, colour space, file type, JPEG quality and folder from the
 * preference store, shows them in combo boxes, a slider and a folder box, and turns the user's
 * picks into IFD entries. The constructors that take arguments run InitSaveImageDialogBase, which
 * reads the preferences, fills the combos and then restores each selection by matching the stored
 * string against the stCmbData tables. setSaveDlgPreference writes the current positions back.
 * getIfdSetting encodes them into an Ifd and sets m_extension as a side effect. The file-type
 * combo decides whether the JPEG quality slider and its labels are visible.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.View;
using DataFormats = LanveNor.Common.DataFormat;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// Derived dialogs reach the controls, the preference fields and the key constants through
    /// protected members, and can override setSaveDlgPreference and getIfdSetting to add their own
    /// entries.
    /// </summary>
    public class SaveImageDialogBase : CtmDialog
    {
        /// <summary>
        /// Folder returned by saveDirPath. It is set from the stored preference in
        /// getSaveDlgPreference and overwritten only when the folder browser closes with OK, so
        /// text typed into txbChoose does not reach it in this class.
        /// </summary>
        protected string m_lastDirPath;
        protected CtmListView m_clv;

        #region Const Strings

        /// <summary>
        /// Preference keys read by getSaveDlgPreference; the output size, colour space, file format
        /// and JPEG keys are also written back by setSaveDlgPreference. cstagSavePlace sits under
        /// the Preference section rather than SaveDlg.
        /// </summary>
        protected const string cstagSettingName = "SaveDlg/SettingName";
        protected const string cstagSettingBWName = "SaveDlg/SettingBWName";
        protected const string cstagSettingRB = "SaveDlg/SettingRB";
        protected const string cstagChkX3F = "SaveDlg/ChkX3F";
        protected const string cstagOutputImagesize = "SaveDlg/OutputImagesize";
        protected const string cstagColorSpace = "SaveDlg/ColorSpace";
        protected const string cstagFileFormat = "SaveDlg/FileFormat";

        protected const string cstagJPEG = "SaveDlg/JPEG";
        protected const string cstagLastDirPath = "SaveDlg/LastDirPath";
        protected const string cstagSavePlace = "Preference/SavePlace";

        protected const string cstagSppaApd = "SaveDlg/SppaSelectGroup";

        /// <summary>
        /// Raw strings read from the preference store, one per key above. Only the output size,
        /// colour space, file format and JPEG values are applied to controls, by initBaseControl.
        /// The folder is stored in m_lastDirPath, not in m_stLastDirPath.
        /// </summary>
        protected string m_stSettingName;
        protected string m_stSettingBWName;
        protected string m_stSettingRb;
        protected string m_stChkX3b;
        protected string m_stOutputImagesize;
        protected string m_stColorSpace;
        protected string m_stFileFormat;
        protected string m_stJpeg;
        protected string m_stLastDirPath;
        protected string m_stgSavePlace;
        protected string m_stSppaApd;



        /// <summary>
        /// ダイアログコンボ値 出力イメージサイズ定義 [0:E_STR_SAVEDLG_OP_SAMESIZE]
        /// </summary>
        protected const string OUTPUTIMAGESIZE_NORMAL = "0";
        /// <summary>
        /// ダイアログコンボ値 出力イメージサイズ定義 [1:E_STR_SAVEDLG_OP_HALFSIZE]
        /// </summary>
        protected const string OUTPUTIMAGESIZE_HALF = "1";
        /// <summary>
        /// ダイアログコンボ値 出力イメージサイズ定義 [2:E_STR_SAVEDLG_OP_DOUBLESIZE]
        /// </summary>
        protected const string OUTPUTIMAGESIZE_DOUBLE = "2";
        /// <summary>
        /// ダイアログコンボ値 出力イメージサイズ定義 [3:E_STR_SAVEDLG_OP_SHI]
        /// </summary>
        protected const string OUTPUTIMAGESIZE_SHI = "3";

        /// <summary>
        /// ダイアログコンボ値 カラースペース定義 [0:E_STR_SAVEDLG_OP_SRGB]
        /// </summary>
        protected const string COLORSPACE_SRGB = "0";
        /// <summary>
        /// ダイアログコンボ値 カラースペース定義 [1:E_STR_SAVEDLG_OP_APRGB]
        /// </summary>
        protected const string COLORSPACE_APPLERGB = "1";
        /// <summary>
        /// ダイアログコンボ値 カラースペース定義 [2:E_STR_SAVEDLG_OP_ADRGB]
        /// </summary>
        protected const string COLORSPACE_ADOBERGB = "2";
        /// <summary>
        /// ダイアログコンボ値 カラースペース定義 [3:E_STR_SAVEDLG_OP_CMRGB]
        /// </summary>
        protected const string COLORSPACE_COLORMATCHRGB = "3";
        /// <summary>
        /// ダイアログコンボ値 カラースペース定義 [4:E_STR_SAVEDLG_OP_PRORGB]
        /// </summary>
        protected const string COLORSPACE_PROPHOTORGB = "4";

        /// <summary>
        /// ダイアログコンボ値 出力ファイル形式 [0:E_STR_SAVEDLG_OP_JPEG]
        /// </summary>
        protected const string FILEFORMAT_JPEG = "0";
        /// <summary>
        /// ダイアログコンボ値 出力ファイル形式 [1:E_STR_SAVEDLG_OP_8TIFF]
        /// </summary>
        protected const string FILEFORMAT_TIFF8 = "1";
        /// <summary>
        /// ダイアログコンボ値 出力ファイル形式 [2:E_STR_SAVEDLG_OP_16TIFF]
        /// </summary>
        protected const string FILEFORMAT_TIFF16 = "2";

        /// <summary>
        /// 圧縮品質 最小位置
        /// </summary>
        protected const int JPEGQUALITY_MIN = 0;
        /// <summary>
        /// 圧縮品質 最大位置
        /// </summary>
        protected const int JPEGQUALITY_MAX = 12;

        /// <summary>
        /// 拡張子:JPEG
        /// </summary>
        public const string EXTENSION_JPEG = ".jpg";
        /// <summary>
        /// 拡張子:TIFF
        /// </summary>
        public const string EXTENSION_TIFF = ".tif";

        /// <summary>
        /// These hold the same key strings as the cstag constants above. kLastDirPath and
        /// kSppaSelectGroup are public, so code outside the class hierarchy can address those two
        /// preference entries.
        /// </summary>
        protected const string kSettingName = "SaveDlg/SettingName";
        protected const string kSettingBWName = "SaveDlg/SettingBWName";
        protected const string kSettingRB = "SaveDlg/SettingRB";
        protected const string kChkX3F = "SaveDlg/ChkX3F";
        protected const string kOutputImagesize = "SaveDlg/OutputImagesize";
        protected const string kColorSpace = "SaveDlg/ColorSpace";
        protected const string kFileFormat = "SaveDlg/FileFormat";
        protected const string kJPEG = "SaveDlg/JPEG";
        public const string kLastDirPath = "SaveDlg/LastDirPath";
        protected const string kSavePlace = "Preference/SavePlace";
        public const string kSppaSelectGroup = "SaveDlg/SppaSelectGroup";

        /// <summary>
        /// X3F設定チェック ON
        /// </summary>
        protected const string CHKX3F_ON = "1";

        #endregion

        /// <summary>
        /// Extension for the saved file. It stays .jpg until getIfdSetting runs and switches it to
        /// .tif for either TIFF depth, so read it only after that call.
        /// </summary>
        protected string m_extension = EXTENSION_JPEG;

        /// <summary>
        /// Pairs a combo box position with the string form stored in the preferences, so
        /// initBaseControl can turn a saved value back into a selection.
        /// </summary>
        protected struct stCmbData
        {
            public int index;
            public string stData;
        };

        /// <summary>
        /// Lookup tables for initBaseControl: stData is the stored text and index is the combo
        /// position it selects, for example stored "2" in the colour space table selects position
        /// 2. Keep the entries in the same order as the CtmAdd calls in InitSaveImageDialogBase,
        /// because index is used directly as SelectedIndex.
        /// </summary>
        protected stCmbData[] stCmbDataOutput = new stCmbData[]
        {
            new stCmbData {index = 0, stData = SaveImageDialogBase.OUTPUTIMAGESIZE_NORMAL},
            new stCmbData {index = 1, stData = SaveImageDialogBase.OUTPUTIMAGESIZE_HALF},
            new stCmbData {index = 2, stData = SaveImageDialogBase.OUTPUTIMAGESIZE_DOUBLE},
            new stCmbData {index = 3, stData = SaveImageDialogBase.OUTPUTIMAGESIZE_SHI}
        };

        protected stCmbData[] stCmbDataColorSpace = new stCmbData[]
        {
            new stCmbData {index = 0, stData = SaveImageDialogBase.COLORSPACE_SRGB},
            new stCmbData {index = 1, stData = SaveImageDialogBase.COLORSPACE_APPLERGB},
            new stCmbData {index = 2, stData = SaveImageDialogBase.COLORSPACE_ADOBERGB},
            new stCmbData {index = 3, stData = SaveImageDialogBase.COLORSPACE_COLORMATCHRGB},
            new stCmbData {index = 4, stData = SaveImageDialogBase.COLORSPACE_PROPHOTORGB}
        };

        protected stCmbData[] stCmbDataFileFormat = new stCmbData[]
        {
            new stCmbData {index = 0, stData = SaveImageDialogBase.FILEFORMAT_JPEG},  
            new stCmbData {index = 1, stData = SaveImageDialogBase.FILEFORMAT_TIFF8},
            new stCmbData {index = 2, stData = SaveImageDialogBase.FILEFORMAT_TIFF16}
        };

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SaveImageDialogBase()
        {
            InitializeComponent();
            initialzeMinMaxControl();
            // Unlike the other constructors, this one does not run InitSaveImageDialogBase, so
            // preferences are not read and the combo boxes stay empty with the designer's
            // SelectedIndex of -1.
            this.ShowInTaskbar = false;
            this.DoubleBuffered = true;
            // Toggles the JPEG quality controls whenever the file type changes. The first
            // visibility update comes from the direct call at the end of initBaseControl.
            this.ctmComboBoxOutputFileType.SelectedIndexChanged += new EventHandler(this.ctmComboBoxOutputFileTypeSelectedIndexChanged);
            // Every direct child of the form is taken out of the tab order, including the combos
            // the designer gave TabIndex 1 to 3. Controls nested inside those children are not
            // touched.
            foreach (System.Windows.Forms.Control ctrl in this.Controls)
            {
                ctrl.TabIndex = 0;
                ctrl.TabStop = false;
            }
        }

        /// <summary>
        /// コンストラクタ（ListView用）
        /// </summary>
        public SaveImageDialogBase(CtmListView clv)
        {
            // This constructor and the two below leave ShowInTaskbar and DoubleBuffered at their
            // defaults; only the parameterless constructor changes them.
            InitializeComponent();
            initialzeMinMaxControl();
            // Reads preferences and restores selections before the file-type handler is attached
            // below, so the SelectedIndex changes made during the restore do not reach that
            // handler.
            this.InitSaveImageDialogBase();
            this.ctmComboBoxOutputFileType.SelectedIndexChanged += new EventHandler(this.ctmComboBoxOutputFileTypeSelectedIndexChanged);
            foreach (System.Windows.Forms.Control ctrl in this.Controls)
            {
                ctrl.TabIndex = 0;
                ctrl.TabStop = false;
            }
        }

        /// <summary>
        /// コンストラクタ（フィルタモード指定）
        /// </summary>
        public SaveImageDialogBase(ImageFileInfo fileInfo, ClassAdjustmentParameters clAdjustParam, Image image, Image imageThumb, EmFilterMode filterMode, string customName)
        {
            InitializeComponent();
            initialzeMinMaxControl();
            this.InitSaveImageDialogBase();
            this.ctmComboBoxOutputFileType.SelectedIndexChanged += new EventHandler(this.ctmComboBoxOutputFileTypeSelectedIndexChanged);
            foreach (System.Windows.Forms.Control ctrl in this.Controls)
            {
                ctrl.TabIndex = 0;
                ctrl.TabStop = false;
            }
        }

        /// <summary>
        /// コンストラクタ（画像指定）
        /// </summary>
        public SaveImageDialogBase(ImageFileInfo fileInfo, ClassAdjustmentParameters clAdjustParam, Image image, Image imageThumb)
        {
            InitializeComponent();
            initialzeMinMaxControl();
            this.InitSaveImageDialogBase();
            this.ctmComboBoxOutputFileType.SelectedIndexChanged += new EventHandler(this.ctmComboBoxOutputFileTypeSelectedIndexChanged);
            foreach (System.Windows.Forms.Control ctrl in this.Controls)
            {
                ctrl.TabIndex = 0;
                ctrl.TabStop = false;
            }
        }

        #endregion

        #region ダイアログ保存先ディレクトリ Getter

        /// <summary>
        /// ダイアログ保存先ディレクトリ Getter
        /// </summary>
        public string saveDirPath
        {
            // Returns the stored folder or the one picked in the folder browser, whichever was set
            // last, exactly as the preference store or the browser supplied it.
            get { return m_lastDirPath; }
        }

        #endregion

        /// <summary>
        /// X3F設定チェック状態
        /// </summary>
        public bool X3FChk
        {
            // Reads the check box each time it is called. The designer leaves the box unchecked,
            // and this class does not set it from the stored ChkX3F value.
            get { return this.ckbX3fSetting.Checked; }
        }

        #region メソッド郡

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void InitSaveImageDialogBase()
        {
            // Preference取得

            this.getSaveDlgPreference();

            // Comboボックスに設定
            this.ctmComboBoxOutputImageSize.CtmAdd(ESavedlgOutputSize.E_SAVEDLG_OP_SAMESIZE, "E_STR_SAVEDLG_OP_SAMESIZE");
            this.ctmComboBoxOutputImageSize.CtmAdd(ESavedlgOutputSize.E_SAVEDLG_OP_HALFSIZE, "E_STR_SAVEDLG_OP_HALFSIZE");
            this.ctmComboBoxOutputImageSize.CtmAdd(ESavedlgOutputSize.E_SAVEDLG_OP_DOUBLESIZE, "E_STR_SAVEDLG_OP_DOUBLESIZE");

            this.ctmComboBoxColorSpace.CtmAdd(ESavedlgColorSpace.E_SAVEDLG_OP_SRGB, "E_STR_SAVEDLG_OP_SRGB");
            this.ctmComboBoxColorSpace.CtmAdd(ESavedlgColorSpace.E_SAVEDLG_OP_APRGB, "E_STR_SAVEDLG_OP_APRGB");
            this.ctmComboBoxColorSpace.CtmAdd(ESavedlgColorSpace.E_SAVEDLG_OP_ADRGB, "E_STR_SAVEDLG_OP_ADRGB");
            this.ctmComboBoxColorSpace.CtmAdd(ESavedlgColorSpace.E_SAVEDLG_OP_CMRGB, "E_STR_SAVEDLG_OP_CMRGB");
            this.ctmComboBoxColorSpace.CtmAdd(ESavedlgColorSpace.E_SAVEDLG_OP_PRORGB, "E_STR_SAVEDLG_OP_PRORGB");

            this.ctmComboBoxOutputFileType.CtmAdd(ESavedlgFileType.E_SAVEDLG_OP_JPEG, "E_STR_SAVEDLG_OP_JPEG");
            this.ctmComboBoxOutputFileType.CtmAdd(ESavedlgFileType.E_SAVEDLG_OP_8TIFF, "E_STR_SAVEDLG_OP_8TIFF");
            this.ctmComboBoxOutputFileType.CtmAdd(ESavedlgFileType.E_SAVEDLG_OP_16TIFF, "E_STR_SAVEDLG_OP_16TIFF");

            // Must run after the preferences are read and the items are added, because it selects
            // items by position and compares them against the strings just loaded.
            this.initBaseControl();
        }

        /// <summary>
        /// フォルダ選択ボタンクリックイベント
        /// </summary>
        private void btnChoose_ClickEvent()
        {
            // フォルダブラウザ呼び出し
            FolderBrowserDialog folderDlg = new FolderBrowserDialog
                                                {
                                                    RootFolder = Environment.SpecialFolder.Desktop,
                                                    SelectedPath = this.txbChoose.Text,
                                                    ShowNewFolderButton = true
                                                };

            // フォルダ選択ダイアログの表示
            if (folderDlg.ShowDialog(this) == DialogResult.OK)
            {
                // 最終保存先フォルダを上書きする
                this.txbChoose.Text = this.m_lastDirPath = folderDlg.SelectedPath;
            }
            // The browser is created on each click and is not added to a container, so it is
            // disposed here. Cancelling leaves both the text box and m_lastDirPath unchanged.
            folderDlg.Dispose();
        }

        /// <summary>
        /// キャンセルボタンクリックイベント
        /// </summary>
        protected void btnCancel_ClickEvent()
        {
            // Setting DialogResult before Close lets the caller of ShowDialog see Cancel.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// プリファレンスアクセスメソッド
        /// </summary>
        private void getSaveDlgPreference()
        {
            // Fills each m_st field plus m_lastDirPath. This must run before initBaseControl,
            // which compares the combo tables against these strings.
            this.m_stSettingName = PreferenceManager.getSPhotoproXMLFileStringValue(cstagSettingName);
            this.m_stSettingBWName = PreferenceManager.getSPhotoproXMLFileStringValue(cstagSettingBWName);

            this.m_stSettingRb = PreferenceManager.getSPhotoproXMLFileStringValue(cstagSettingRB);
            this.m_stChkX3b = PreferenceManager.getSPhotoproXMLFileStringValue(cstagChkX3F);
            this.m_stOutputImagesize = PreferenceManager.getSPhotoproXMLFileStringValue(cstagOutputImagesize);
            this.m_stColorSpace = PreferenceManager.getSPhotoproXMLFileStringValue(cstagColorSpace);
            this.m_stFileFormat = PreferenceManager.getSPhotoproXMLFileStringValue(cstagFileFormat);

            this.m_stJpeg = PreferenceManager.getSPhotoproXMLFileStringValue(cstagJPEG);
            // The last folder goes straight into m_lastDirPath, so saveDirPath returns it even if
            // the user never opens the folder browser.
            this.m_lastDirPath = PreferenceManager.getSPhotoproXMLFileStringValue(cstagLastDirPath);
            this.m_stgSavePlace = PreferenceManager.getSPhotoproXMLFileStringValue(cstagSavePlace);
            // SPPA
            this.m_stSppaApd = PreferenceManager.getSPhotoproXMLFileStringValue(cstagSppaApd);
        }
        /// <summary>
        /// Saveプリファレンス設定メソッド
        /// </summary>
        protected virtual void setSaveDlgPreference()
        {
            // Stores positions rather than display text, as decimal strings; for example, colour
            // space position 2 is saved as "2". initBaseControl reads them back by matching
            // against the stCmbData tables. The folder and the check box are not written here.
            PreferenceManager.setSPhotoproXMLFileValue(cstagOutputImagesize, this.ctmComboBoxOutputImageSize.SelectedIndex.ToString(), true);
            PreferenceManager.setSPhotoproXMLFileValue(cstagColorSpace, this.ctmComboBoxColorSpace.SelectedIndex.ToString(), true);
            PreferenceManager.setSPhotoproXMLFileValue(cstagFileFormat, this.ctmComboBoxOutputFileType.SelectedIndex.ToString(), true);

            // The JPEG quality is saved even when a TIFF type is selected and the slider is
            // hidden.
            PreferenceManager.setSPhotoproXMLFileValue(cstagJPEG, this.ctmMultiSliderJpegQuality.SliderValue.ToString(), true);
        }

        /// <summary>
        /// コンボ初期化
        /// </summary>
        private void initBaseControl()
        {
            #region 出力イメージサイズ
            int jpegQuality = 0;
            // Starts at position 0, so a missing or unmatched stored value falls back to the first
            // item. The loop overrides it on the first exact string match.
            this.ctmComboBoxOutputImageSize.SelectedIndex = 0;
            foreach (stCmbData cmbdata in this.stCmbDataOutput)
            {
                // This is plain string equality, so a null value or one with extra spaces matches
                // nothing and the fallback stays.
                if (this.m_stOutputImagesize == cmbdata.stData)
                {
                    this.ctmComboBoxOutputImageSize.SelectedIndex = cmbdata.index;
                    break;
                }
            }
            #endregion

            #region カラースペース
            // Same fallback pattern: an unmatched value leaves sRGB, the first item added,
            // selected.
            this.ctmComboBoxColorSpace.SelectedIndex = 0;
            foreach (stCmbData cmbdata in this.stCmbDataColorSpace)
            {
                if (this.m_stColorSpace == cmbdata.stData)
                {
                    this.ctmComboBoxColorSpace.SelectedIndex = cmbdata.index;
                    break;
                }
            }
            #endregion

            #region 出力ファイル種別
            // Falls back to JPEG at position 0, which makes the quality controls visible once the
            // handler is called at the end of this method.
            this.ctmComboBoxOutputFileType.SelectedIndex = 0;
            foreach (stCmbData cmbdata in this.stCmbDataFileFormat)
            {
                if (this.m_stFileFormat == cmbdata.stData)
                {
                    this.ctmComboBoxOutputFileType.SelectedIndex = cmbdata.index;
                    break;
                }
            }
            #endregion

            #region JPEG品質設定
            // Replaces the designer's range of 0 to 10 with JPEGQUALITY_MIN to JPEGQUALITY_MAX, 0
            // to 12, in steps of 1. Setting the range before SliderValue lets a stored 11 or 12
            // fall inside it.
            this.ctmMultiSliderJpegQuality.SliderMin = JPEGQUALITY_MIN;
            this.ctmMultiSliderJpegQuality.SliderMax = JPEGQUALITY_MAX;
            this.ctmMultiSliderJpegQuality.SliderStep = 1;
            // An empty, missing or non-numeric stored value leaves jpegQuality at 0, the slider's lowest
            // position.
            int.TryParse(this.m_stJpeg, out jpegQuality);
            this.ctmMultiSliderJpegQuality.SliderValue = jpegQuality;

            // The label shows the stored text itself, not the parsed number, until the slider
            // first moves; for a stored "7" both agree.
            this.lblJpegValue.Text = this.m_stJpeg;

            // Attached after SliderValue is set, so restoring the stored value does not run the
            // label refresh handler.
            this.ctmMultiSliderJpegQuality.ctmSlider.ValueChanged += new EventHandler(this.MultiSliderValueChangeJpegQuality);
            // Called directly with null arguments because the SelectedIndexChanged handler is
            // attached only after this method returns. Without this call, the quality controls
            // would keep their designer visibility whatever file type was restored.
            ctmComboBoxOutputFileTypeSelectedIndexChanged(null, null);
            #endregion
        }
        #endregion

        #region イベント
        /// <summary>
        /// JPEG品質設定
        /// </summary>
        private void MultiSliderValueChangeJpegQualityEvent()
        {
            // Refresh forces an immediate repaint of the label instead of waiting for the next
            // paint cycle.
            this.lblJpegValue.Text = this.ctmMultiSliderJpegQuality.SliderValue.ToString();
            this.lblJpegValue.Refresh();
        }

        /// <summary>
        /// フォルダ選択ボタンクリック
        /// </summary>
        private void btnChoose_Click(object sender, EventArgs e)
        {
            this.btnChoose_ClickEvent();
        }

        /// <summary>
        /// キャンセルボタンクリック
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.btnCancel_ClickEvent();
        }

        /// <summary>
        /// JPEG品質スライダー値変更
        /// </summary>
        private void MultiSliderValueChangeJpegQuality(object sender, EventArgs e)
        {
            this.MultiSliderValueChangeJpegQualityEvent();
        }

        /// <summary>
        /// 出力ファイル種別変更（JPEG時のみ品質設定を表示）
        /// </summary>
        private void ctmComboBoxOutputFileTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            // Position 0 is JPEG in the order used by InitSaveImageDialogBase. Both TIFF depths
            // and an empty selection of -1 hide the slider and its two labels.
            if (this.ctmComboBoxOutputFileType.SelectedIndex == 0)
            {
                this.ctmMultiSliderJpegQuality.Visible = true;
                this.lblJpegValue.Visible = true;
                this.lblJpegQuality.Visible = true;
            }
            else
            {
                this.ctmMultiSliderJpegQuality.Visible = false;
                this.lblJpegValue.Visible = false;
                this.lblJpegQuality.Visible = false;
            }
        }

        #endregion

        /// <summary>
        /// 保存設定をIFDに格納する
        /// </summary>
        /// <param name="ifd">格納先IFD</param>
        protected virtual void getIfdSetting(ref Ifd ifd)
        {
            #region 出力イメージサイズ
            int Res = 0;
            IfdEntry entry = new IfdEntry();
            // The chosen output size goes into the scaling rate entry as one SLONG code:
            // index 0 gives 0, 1 gives 2, 2 gives 1, and anything else gives 3.
            if (this.ctmComboBoxOutputImageSize.SelectedIndex == 0)
            {
                Res = 0;
            }
            else if (this.ctmComboBoxOutputImageSize.SelectedIndex == 1)
            {
                Res = 2;
            }
            else if (this.ctmComboBoxOutputImageSize.SelectedIndex == 2)
            {
                Res = 1;
            }
            else
            {
                Res = 3;
            }
            entry.count = 1;
            entry.fieldType = EmFieldType.SLONG;
            entry.tagId = (uint)EmTagID.TAG_PRM_SCALING_RATE;
            entry.Value.Add(Res);
            ifd.addEntry(entry);
            #endregion

            #region 色空間
            //ColorSpaceタグの書き込み追加
            string stColorSpace = "";
            // Positions follow the CtmAdd order, so position 2 writes "AdobeRGB(1998)". The else
            // branch also catches -1 and any position past 3, writing the last name.
            if (this.ctmComboBoxColorSpace.SelectedIndex == 0)
            {
                stColorSpace = "sRGB";
            }
            else if (this.ctmComboBoxColorSpace.SelectedIndex == 1)
            {
                stColorSpace = "AppleRGB";
            }
            else if (this.ctmComboBoxColorSpace.SelectedIndex == 2)
            {
                stColorSpace = "AdobeRGB(1998)";
            }
            else if (this.ctmComboBoxColorSpace.SelectedIndex == 3) 
            {
                stColorSpace = "Colormatch RGB";
            }
            else
            {
                stColorSpace = "ROMM RGB";
            }
            // The colour space is stored as ASCII text in the maker colour space entry, not as a numeric
            // code.
            BusinessLogic.AddIfdEntryAscii(ifd, EmTagID.TAG_MAKERCOLORSPACE, stColorSpace);
            #endregion

            #region 出力ファイル種別

            // 0 stands for JPEG, and 8 and 16 are the TIFF bit depths. The value is written to
            // the TIFF bit entry as a SHORT, hence ushort.
            ushort tiffBitCount = 0;  //0:JPEG, else:TIFF

            // Maps position 0 to 0, position 1 to 8, and any other value, including -1, to 16.
            if (this.ctmComboBoxOutputFileType.SelectedIndex == 0)
            {
                tiffBitCount = 0;  //0：JPEG
            }
            else
            {
                if (this.ctmComboBoxOutputFileType.SelectedIndex == 1)
                {
                    tiffBitCount = 8;
                }
                else
                {
                    tiffBitCount = 16;
                }
            }
            string fileFormat = null;
            if ( tiffBitCount == (UInt16)0 )
            { /*JPEG*/
                // The quality text is "Qual:" plus the slider value for JPEG, for example
                // "Qual:8" at position 8. For TIFF it is "8bit TIFF" or "16bit TIFF".
                fileFormat = "Qual:" + this.ctmMultiSliderJpegQuality.SliderValue.ToString();
                // Each branch sets m_extension, so the extension matches the format written into
                // the Ifd.
                m_extension = EXTENSION_JPEG;
                #region compressionQuality
                IfdEntry lentry = new IfdEntry();
                lentry.count = 1;
                // The quality number carries the raw slider position, 0 to 12, as a 4-byte SLONG.
                lentry.valueSize = 4;
                lentry.fieldType = EmFieldType.SLONG;
                lentry.tagId = (uint)EmTagID.TAG_PRM_QUALITYNO;
                lentry.Value.Add(ctmMultiSliderJpegQuality.SliderValue);
                ifd.addEntry(lentry);
                #endregion
            }
            else if( 8 == tiffBitCount )
            {
                fileFormat = "8bit TIFF";
                // A fresh object, so the scaling entry already added to the Ifd keeps its value.
                // Only TIFF output gets a TAG_PRM_TIFF_BIT entry, while JPEG gets
                // TAG_PRM_QUALITYNO instead.
                entry = new IfdEntry();
                entry.count = 1;
                entry.fieldType = EmFieldType.SHORT;
                entry.tagId = (uint)EmTagID.TAG_PRM_TIFF_BIT;
                entry.Value.Add(tiffBitCount);
                ifd.addEntry(entry);
                m_extension = EXTENSION_TIFF;
            }
            else if( 16 == tiffBitCount )
            {
                // Same as the 8-bit branch except for the value 16 and the quality text.
                fileFormat = "16bit TIFF";
                entry = new IfdEntry();
                entry.count = 1;
                entry.fieldType = EmFieldType.SHORT;
                entry.tagId = (uint)EmTagID.TAG_PRM_TIFF_BIT;
                entry.Value.Add(tiffBitCount);
                ifd.addEntry(entry);
                m_extension = EXTENSION_TIFF;
            }
            #endregion

            #region application version
            
            // The version comes from the file version resource of the assembly that contains this
            // class, read from its location on disk.
            Assembly asm = Assembly.GetExecutingAssembly();
            FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(asm.Location);
            entry = new IfdEntry();
            entry.count = 1;
            entry.fieldType = EmFieldType.ASCII;
            entry.tagId = (uint)EmTagID.TAG_PRM_PHOTOPROVERSIONE;
            const string appName = "DORTANEX Photo Pro";
            // Written as one ASCII entry made of the fixed name, a space, then FileVersion. A null
            // FileVersion leaves just the name and the trailing space.
            string appVersion = appName + " " + fileInfo.FileVersion;
            entry.Value.Add(appVersion);
            ifd.addEntry(entry);
            // tiffBitCount can only be 0, 8 or 16 here, so fileFormat is always set and the quality text
            // is written on every call.
            if (!string.IsNullOrEmpty(fileFormat))
            {
                // Added last, so the calls add entries in this order: scaling rate, colour space,
                // quality number or TIFF depth, version, then this quality text.
                BusinessLogic.AddIfdEntryAscii(ifd, EmTagID.TAG_JPEGQUALITY, fileFormat);                
            }
            #endregion
        }

        #region Windows フォーム デザイナ

        /// <summary>
        /// Container for designer components. InitializeComponent never creates it, so Dispose
        /// skips it and passes straight to the base class.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected CtmDialogPanelBase ctmDialogPanelBaseAdjustmentMode;
        protected CtmCheckBox ckbX3fSetting;
        protected CtmDialogPanelBase ctmDialogPanelBaseSource;
        protected CtmDialogPanelBase ctmDialogPanelBaseOption;
        protected CtmDialogPanelBase ctmDialogPanelBaseDestination;
        protected CtmShadowLabel lblIfSourcesize;
        protected CtmShadowLabel lblIfSourcesizeText;
        protected CtmShadowLabel lblOutputImageSize;
        protected CtmShadowLabel lblColorSpace;
        protected CtmShadowLabel lblOutputFileType;
        protected CtmShadowLabel lblJpegQuality;
        protected CtmMultiSlider ctmMultiSliderJpegQuality;
        protected CtmCmnButton btnChoose;
        protected System.Windows.Forms.TextBox txbChoose;
        protected CtmCmnButton btnOk;
        protected CtmCmnButton btnCancel;
        protected CtmShadowLabel lblJpegValue;
        protected CtmComboBox ctmComboBoxColorSpace;
        protected CtmComboBox ctmComboBoxOutputImageSize;
        protected CtmComboBox ctmComboBoxOutputFileType;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls, loading button and panel images from this form's
        /// resources. Several values set here change later: SliderMax 10 becomes 12 in
        /// initBaseControl, each combo's SelectedIndex of -1 is replaced once items exist, and
        /// TabIndex and TabStop are reset by the constructor loop. The four panels are added last,
        /// so they sit behind the labels, combos and buttons, which are drawn on top.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveImageDialogBase));
            this.txbChoose = new System.Windows.Forms.TextBox();
            this.btnCancel = new CtmCmnButton();
            this.btnOk = new CtmCmnButton();
            this.btnChoose = new CtmCmnButton();
            this.ctmMultiSliderJpegQuality = new CtmMultiSlider();
            this.lblJpegQuality = new CtmShadowLabel();
            this.lblOutputFileType = new CtmShadowLabel();
            this.lblColorSpace = new CtmShadowLabel();
            this.lblOutputImageSize = new CtmShadowLabel();
            this.ckbX3fSetting = new CtmCheckBox();
            this.lblIfSourcesizeText = new CtmShadowLabel();
            this.lblIfSourcesize = new CtmShadowLabel();
            this.ctmDialogPanelBaseDestination = new CtmDialogPanelBase();
            this.ctmDialogPanelBaseOption = new CtmDialogPanelBase();
            this.ctmDialogPanelBaseAdjustmentMode = new CtmDialogPanelBase();
            this.ctmDialogPanelBaseSource = new CtmDialogPanelBase();
            this.lblJpegValue = new CtmShadowLabel();
            this.ctmComboBoxColorSpace = new CtmComboBox();
            this.ctmComboBoxOutputImageSize = new CtmComboBox();
            this.ctmComboBoxOutputFileType = new CtmComboBox();
            this.SuspendLayout();
            // 
            // txbChoose
            // 
            this.txbChoose.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txbChoose.Location = new System.Drawing.Point(158, 450);
            this.txbChoose.Name = "txbChoose";
            this.txbChoose.ReadOnly = false;
            this.txbChoose.Size = new System.Drawing.Size(270, 19);
            this.txbChoose.TabIndex = 0;
            this.txbChoose.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.bSeton = false;
            this.btnCancel.clickImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.clickImage")));
            this.btnCancel.ePicerMode = E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(241, 506);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.nonactive = ((System.Drawing.Image)(resources.GetObject("btnCancel.nonactive")));
            this.btnCancel.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.onrolloverImage")));
            this.btnCancel.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.onStayImage")));
            this.btnCancel.rolloverImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.rolloverImage")));
            this.btnCancel.Size = new System.Drawing.Size(109, 22);
            this.btnCancel.stayImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.stayImage")));
            this.btnCancel.Tab = false;
            this.btnCancel.TabIndex = 0;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "E_STR_SAVEDLG_CANCEL";
            this.btnCancel.ticked = false;
            this.btnCancel.ToneDown = false;
            this.btnCancel.Universal = true;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.Transparent;
            this.btnOk.bSeton = false;
            this.btnOk.clickImage = ((System.Drawing.Image)(resources.GetObject("btnOk.clickImage")));
            this.btnOk.ePicerMode = E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(110, 506);
            this.btnOk.Name = "btnOk";
            this.btnOk.nonactive = ((System.Drawing.Image)(resources.GetObject("btnOk.nonactive")));
            this.btnOk.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnOk.onrolloverImage")));
            this.btnOk.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnOk.onStayImage")));
            this.btnOk.rolloverImage = ((System.Drawing.Image)(resources.GetObject("btnOk.rolloverImage")));
            this.btnOk.Size = new System.Drawing.Size(109, 22);
            this.btnOk.stayImage = ((System.Drawing.Image)(resources.GetObject("btnOk.stayImage")));
            this.btnOk.Tab = false;
            this.btnOk.TabIndex = 0;
            this.btnOk.TabStop = false;
            this.btnOk.Text = "E_STR_SAVEDLG_OK";
            this.btnOk.ticked = false;
            this.btnOk.ToneDown = false;
            this.btnOk.Universal = true;
            this.btnOk.UseVisualStyleBackColor = false;
            // 
            // btnChoose
            // 
            this.btnChoose.BackColor = System.Drawing.Color.Transparent;
            this.btnChoose.bSeton = false;
            this.btnChoose.clickImage = ((System.Drawing.Image)(resources.GetObject("btnChoose.clickImage")));
            this.btnChoose.ePicerMode = E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnChoose.FlatAppearance.BorderSize = 0;
            this.btnChoose.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnChoose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnChoose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnChoose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChoose.ForeColor = System.Drawing.Color.White;
            this.btnChoose.Location = new System.Drawing.Point(39, 450);
            this.btnChoose.Name = "btnChoose";
            this.btnChoose.nonactive = ((System.Drawing.Image)(resources.GetObject("btnChoose.nonactive")));
            this.btnChoose.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnChoose.onrolloverImage")));
            this.btnChoose.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnChoose.onStayImage")));
            this.btnChoose.rolloverImage = ((System.Drawing.Image)(resources.GetObject("btnChoose.rolloverImage")));
            this.btnChoose.Size = new System.Drawing.Size(109, 22);
            this.btnChoose.stayImage = ((System.Drawing.Image)(resources.GetObject("btnChoose.stayImage")));
            this.btnChoose.Tab = false;
            this.btnChoose.TabIndex = 0;
            this.btnChoose.TabStop = false;
            this.btnChoose.Text = "E_STR_SAVEDLG_SP_SELECTBTN";
            this.btnChoose.ticked = false;
            this.btnChoose.ToneDown = false;
            this.btnChoose.Universal = true;
            this.btnChoose.UseVisualStyleBackColor = false;
            this.btnChoose.Click += new System.EventHandler(this.btnChoose_Click);
            // 
            // ctmMultiSliderJpegQuality
            // 
            this.ctmMultiSliderJpegQuality.AutoSize = true;
            this.ctmMultiSliderJpegQuality.BackColor = System.Drawing.Color.Transparent;
            this.ctmMultiSliderJpegQuality.CtmButtonLclickImage = global::LanveNor.Properties.Resources.Slider_Minus_Pal_click;
            this.ctmMultiSliderJpegQuality.CtmButtonLnonactive = global::LanveNor.Properties.Resources.Slider_Minus_Pal_NonActive;
            this.ctmMultiSliderJpegQuality.CtmButtonLrolloverImage = global::LanveNor.Properties.Resources.Slider_Minus_Pal_rollover;
            this.ctmMultiSliderJpegQuality.CtmButtonLstayImage = global::LanveNor.Properties.Resources.Slider_Minus_Pal_Stay;
            this.ctmMultiSliderJpegQuality.CtmButtonRclickImage = global::LanveNor.Properties.Resources.Slider_Plus_Pal_click;
            this.ctmMultiSliderJpegQuality.CtmButtonRnonactive = global::LanveNor.Properties.Resources.Slider_Plus_Pal_NonActive;
            this.ctmMultiSliderJpegQuality.CtmButtonRrolloverImage = global::LanveNor.Properties.Resources.Slider_Plus_Pal_rollover;
            this.ctmMultiSliderJpegQuality.CtmButtonRstayImage = global::LanveNor.Properties.Resources.Slider_Plus_Pal_Stay;
            this.ctmMultiSliderJpegQuality.CtmSliderBackimage = global::LanveNor.Properties.Resources.AdjSlider_Pal;
            this.ctmMultiSliderJpegQuality.Location = new System.Drawing.Point(158, 379);
            this.ctmMultiSliderJpegQuality.Name = "ctmMultiSliderJpegQuality";
            this.ctmMultiSliderJpegQuality.Size = new System.Drawing.Size(178, 22);
            this.ctmMultiSliderJpegQuality.SliderMax = 10;
            this.ctmMultiSliderJpegQuality.SliderMin = 0;
            this.ctmMultiSliderJpegQuality.SliderStep = 1;
            this.ctmMultiSliderJpegQuality.SliderValue = 0;
            this.ctmMultiSliderJpegQuality.TabIndex = 0;
            this.ctmMultiSliderJpegQuality.TabStop = false;
            // 
            // lblJpegQuality
            // 
            this.lblJpegQuality.BackColor = System.Drawing.Color.Transparent;
            this.lblJpegQuality.Location = new System.Drawing.Point(3, 378);
            this.lblJpegQuality.Name = "lblJpegQuality";
            this.lblJpegQuality.Shadow = true;
            this.lblJpegQuality.Size = new System.Drawing.Size(150, 22);
            this.lblJpegQuality.TabIndex = 0;
            this.lblJpegQuality.TabStop = false;
            this.lblJpegQuality.Text = "E_STR_SAVEDLG_OP_JPEGQLTY";
            this.lblJpegQuality.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblJpegQuality.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblJpegQuality.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblOutputFileType
            // 
            this.lblOutputFileType.BackColor = System.Drawing.Color.Transparent;
            this.lblOutputFileType.Location = new System.Drawing.Point(3, 351);
            this.lblOutputFileType.Name = "lblOutputFileType";
            this.lblOutputFileType.Shadow = true;
            this.lblOutputFileType.Size = new System.Drawing.Size(150, 22);
            this.lblOutputFileType.TabIndex = 0;
            this.lblOutputFileType.TabStop = false;
            this.lblOutputFileType.Text = "E_STR_SAVEDLG_OP_FILEFORMAT";
            this.lblOutputFileType.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblOutputFileType.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblOutputFileType.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblColorSpace
            // 
            this.lblColorSpace.BackColor = System.Drawing.Color.Transparent;
            this.lblColorSpace.Location = new System.Drawing.Point(3, 327);
            this.lblColorSpace.Name = "lblColorSpace";
            this.lblColorSpace.Shadow = true;
            this.lblColorSpace.Size = new System.Drawing.Size(150, 22);
            this.lblColorSpace.TabIndex = 0;
            this.lblColorSpace.TabStop = false;
            this.lblColorSpace.Text = "E_STR_SAVEDLG_OP_COLORSPACE";
            this.lblColorSpace.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblColorSpace.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblColorSpace.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblOutputImageSize
            // 
            this.lblOutputImageSize.BackColor = System.Drawing.Color.Transparent;
            this.lblOutputImageSize.Location = new System.Drawing.Point(3, 303);
            this.lblOutputImageSize.Name = "lblOutputImageSize";
            this.lblOutputImageSize.Shadow = true;
            this.lblOutputImageSize.Size = new System.Drawing.Size(150, 22);
            this.lblOutputImageSize.TabIndex = 0;
            this.lblOutputImageSize.TabStop = false;
            this.lblOutputImageSize.Text = "E_STR_SAVEDLG_OP_OUTPUTIMAGE";
            this.lblOutputImageSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblOutputImageSize.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblOutputImageSize.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ckbX3fSetting
            // 
            this.ckbX3fSetting.BackColor = System.Drawing.Color.Transparent;
            this.ckbX3fSetting.Checked = false;
            this.ckbX3fSetting.ForeColor = System.Drawing.Color.Gray;
            this.ckbX3fSetting.Image = ((System.Drawing.Image)(resources.GetObject("ckbX3fSetting.Image")));
            this.ckbX3fSetting.Location = new System.Drawing.Point(31, 242);
            this.ckbX3fSetting.Name = "ckbX3fSetting";
            this.ckbX3fSetting.Size = new System.Drawing.Size(325, 13);
            this.ckbX3fSetting.TabIndex = 0;
            this.ckbX3fSetting.TabStop = false;
            // 
            // lblIfSourcesizeText
            // 
            this.lblIfSourcesizeText.BackColor = System.Drawing.Color.Transparent;
            this.lblIfSourcesizeText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIfSourcesizeText.Location = new System.Drawing.Point(154, 98);
            this.lblIfSourcesizeText.Name = "lblIfSourcesizeText";
            this.lblIfSourcesizeText.Shadow = true;
            this.lblIfSourcesizeText.Size = new System.Drawing.Size(220, 15);
            this.lblIfSourcesizeText.TabIndex = 0;
            this.lblIfSourcesizeText.TabStop = false;
            this.lblIfSourcesizeText.Text = "E_STR_SAVEDLG_FI_MP";
            this.lblIfSourcesizeText.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblIfSourcesizeText.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblIfSourcesizeText.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblIfSourcesize
            // 
            this.lblIfSourcesize.BackColor = System.Drawing.Color.Transparent;
            this.lblIfSourcesize.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIfSourcesize.Location = new System.Drawing.Point(49, 98);
            this.lblIfSourcesize.Name = "lblIfSourcesize";
            this.lblIfSourcesize.Shadow = true;
            this.lblIfSourcesize.Size = new System.Drawing.Size(100, 15);
            this.lblIfSourcesize.TabIndex = 0;
            this.lblIfSourcesize.TabStop = false;
            this.lblIfSourcesize.Text = "E_STR_SAVEDLG_FI_SOURCESIZE";
            this.lblIfSourcesize.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblIfSourcesize.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblIfSourcesize.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmDialogPanelBaseDestination
            // 
            this.ctmDialogPanelBaseDestination.BackColor = System.Drawing.Color.FromArgb(44, 44, 44);
            this.ctmDialogPanelBaseDestination.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmDialogPanelBaseDestination.BackgroundImage")));
            this.ctmDialogPanelBaseDestination.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmDialogPanelBaseDestination.bEndLine = true;
            this.ctmDialogPanelBaseDestination.bRightLine = false;
            this.ctmDialogPanelBaseDestination.bTab = true;
            this.ctmDialogPanelBaseDestination.Location = new System.Drawing.Point(0, 410);
            this.ctmDialogPanelBaseDestination.Name = "ctmDialogPanelBaseDestination";
            this.ctmDialogPanelBaseDestination.Size = new System.Drawing.Size(438, 76);
            this.ctmDialogPanelBaseDestination.TabIndex = 0;
            this.ctmDialogPanelBaseDestination.TabStop = false;
            this.ctmDialogPanelBaseDestination.Title = "E_STR_SAVEDLG_SP_TITLE";
            // 
            // ctmDialogPanelBaseOption
            // 
            this.ctmDialogPanelBaseOption.BackColor = System.Drawing.Color.FromArgb(44, 44, 44);
            this.ctmDialogPanelBaseOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmDialogPanelBaseOption.BackgroundImage")));
            this.ctmDialogPanelBaseOption.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmDialogPanelBaseOption.bEndLine = false;
            this.ctmDialogPanelBaseOption.bRightLine = false;
            this.ctmDialogPanelBaseOption.bTab = true;
            this.ctmDialogPanelBaseOption.Location = new System.Drawing.Point(0, 272);
            this.ctmDialogPanelBaseOption.Name = "ctmDialogPanelBaseOption";
            this.ctmDialogPanelBaseOption.Size = new System.Drawing.Size(438, 138);
            this.ctmDialogPanelBaseOption.TabIndex = 0;
            this.ctmDialogPanelBaseOption.TabStop = false;
            this.ctmDialogPanelBaseOption.Title = "E_STR_SAVEDLG_OP_TITLE";
            // 
            // ctmDialogPanelBaseAdjustmentMode
            // 
            this.ctmDialogPanelBaseAdjustmentMode.BackColor = System.Drawing.Color.FromArgb(44, 44, 44);
            this.ctmDialogPanelBaseAdjustmentMode.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmDialogPanelBaseAdjustmentMode.BackgroundImage")));
            this.ctmDialogPanelBaseAdjustmentMode.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmDialogPanelBaseAdjustmentMode.bEndLine = false;
            this.ctmDialogPanelBaseAdjustmentMode.bRightLine = false;
            this.ctmDialogPanelBaseAdjustmentMode.bTab = true;
            this.ctmDialogPanelBaseAdjustmentMode.Location = new System.Drawing.Point(0, 122);
            this.ctmDialogPanelBaseAdjustmentMode.Name = "ctmDialogPanelBaseAdjustmentMode";
            this.ctmDialogPanelBaseAdjustmentMode.Size = new System.Drawing.Size(438, 147);
            this.ctmDialogPanelBaseAdjustmentMode.TabIndex = 0;
            this.ctmDialogPanelBaseAdjustmentMode.TabStop = false;
            this.ctmDialogPanelBaseAdjustmentMode.Title = "E_STR_SAVEDLG_TITLE";
            // 
            // ctmDialogPanelBaseSource
            // 
            this.ctmDialogPanelBaseSource.BackColor = System.Drawing.Color.FromArgb(44, 44, 44);
            this.ctmDialogPanelBaseSource.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmDialogPanelBaseSource.BackgroundImage")));
            this.ctmDialogPanelBaseSource.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmDialogPanelBaseSource.bEndLine = false;
            this.ctmDialogPanelBaseSource.bRightLine = false;
            this.ctmDialogPanelBaseSource.bTab = true;
            this.ctmDialogPanelBaseSource.Location = new System.Drawing.Point(0, 0);
            this.ctmDialogPanelBaseSource.Name = "ctmDialogPanelBaseSource";
            this.ctmDialogPanelBaseSource.Size = new System.Drawing.Size(438, 121);
            this.ctmDialogPanelBaseSource.TabIndex = 0;
            this.ctmDialogPanelBaseSource.TabStop = false;
            this.ctmDialogPanelBaseSource.Title = "E_STR_SAVEDLG_FI_TITLE";
            // 
            // lblJpegValue
            // 
            this.lblJpegValue.BackColor = System.Drawing.Color.Transparent;
            this.lblJpegValue.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblJpegValue.Location = new System.Drawing.Point(343, 379);
            this.lblJpegValue.Name = "lblJpegValue";
            this.lblJpegValue.Shadow = true;
            this.lblJpegValue.Size = new System.Drawing.Size(20, 20);
            this.lblJpegValue.TabIndex = 0;
            this.lblJpegValue.TabStop = false;
            this.lblJpegValue.Text = "0";
            this.lblJpegValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblJpegValue.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblJpegValue.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmComboBoxColorSpace
            // 
            this.ctmComboBoxColorSpace.AllLineDisp = true;
            this.ctmComboBoxColorSpace.BackColor = System.Drawing.Color.Transparent;
            this.ctmComboBoxColorSpace.CbPaletteParam = null;
            this.ctmComboBoxColorSpace.CbPaletteParamBatch = null;
            this.ctmComboBoxColorSpace.DropDownLines = 1;
            this.ctmComboBoxColorSpace.eIconSize = ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmComboBoxColorSpace.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmComboBoxColorSpace.IconSizeFix = true;
            this.ctmComboBoxColorSpace.Location = new System.Drawing.Point(158, 327);
            this.ctmComboBoxColorSpace.Name = "ctmComboBoxColorSpace";
            this.ctmComboBoxColorSpace.SelectedIndex = -1;
            this.ctmComboBoxColorSpace.SelectedItem = null;
            this.ctmComboBoxColorSpace.SelectedText = "ctmShadowLabel1";
            this.ctmComboBoxColorSpace.Size = new System.Drawing.Size(267, 21);
            this.ctmComboBoxColorSpace.TabIndex = 1;
            // 
            // ctmComboBoxOutputImageSize
            // 
            this.ctmComboBoxOutputImageSize.AllLineDisp = true;
            this.ctmComboBoxOutputImageSize.BackColor = System.Drawing.Color.Transparent;
            this.ctmComboBoxOutputImageSize.CbPaletteParam = null;
            this.ctmComboBoxOutputImageSize.CbPaletteParamBatch = null;
            this.ctmComboBoxOutputImageSize.DropDownLines = 1;
            this.ctmComboBoxOutputImageSize.eIconSize = ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmComboBoxOutputImageSize.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmComboBoxOutputImageSize.IconSizeFix = true;
            this.ctmComboBoxOutputImageSize.Location = new System.Drawing.Point(158, 302);
            this.ctmComboBoxOutputImageSize.Name = "ctmComboBoxOutputImageSize";
            this.ctmComboBoxOutputImageSize.SelectedIndex = -1;
            this.ctmComboBoxOutputImageSize.SelectedItem = null;
            this.ctmComboBoxOutputImageSize.SelectedText = "ctmShadowLabel1";
            this.ctmComboBoxOutputImageSize.Size = new System.Drawing.Size(267, 21);
            this.ctmComboBoxOutputImageSize.TabIndex = 2;
            // 
            // ctmComboBoxOutputFileType
            // 
            this.ctmComboBoxOutputFileType.AllLineDisp = true;
            this.ctmComboBoxOutputFileType.BackColor = System.Drawing.Color.Transparent;
            this.ctmComboBoxOutputFileType.CbPaletteParam = null;
            this.ctmComboBoxOutputFileType.CbPaletteParamBatch = null;
            this.ctmComboBoxOutputFileType.DropDownLines = 1;
            this.ctmComboBoxOutputFileType.eIconSize = ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmComboBoxOutputFileType.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmComboBoxOutputFileType.IconSizeFix = true;
            this.ctmComboBoxOutputFileType.Location = new System.Drawing.Point(158, 353);
            this.ctmComboBoxOutputFileType.Name = "ctmComboBoxOutputFileType";
            this.ctmComboBoxOutputFileType.SelectedIndex = -1;
            this.ctmComboBoxOutputFileType.SelectedItem = null;
            this.ctmComboBoxOutputFileType.SelectedText = "ctmShadowLabel1";
            this.ctmComboBoxOutputFileType.Size = new System.Drawing.Size(267, 21);
            this.ctmComboBoxOutputFileType.TabIndex = 3;
            // 
            // SaveImageDialogBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(44, 44, 44);
            this.ClientSize = new System.Drawing.Size(437, 535);
            this.Controls.Add(this.ctmComboBoxOutputFileType);
            this.Controls.Add(this.ctmComboBoxOutputImageSize);
            this.Controls.Add(this.ctmComboBoxColorSpace);
            this.Controls.Add(this.lblJpegValue);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txbChoose);
            this.Controls.Add(this.btnChoose);
            this.Controls.Add(this.ctmMultiSliderJpegQuality);
            this.Controls.Add(this.lblJpegQuality);
            this.Controls.Add(this.lblOutputFileType);
            this.Controls.Add(this.lblColorSpace);
            this.Controls.Add(this.lblOutputImageSize);
            this.Controls.Add(this.ckbX3fSetting);
            this.Controls.Add(this.lblIfSourcesizeText);
            this.Controls.Add(this.lblIfSourcesize);
            this.Controls.Add(this.ctmDialogPanelBaseDestination);
            this.Controls.Add(this.ctmDialogPanelBaseOption);
            this.Controls.Add(this.ctmDialogPanelBaseSource);
            this.Controls.Add(this.ctmDialogPanelBaseAdjustmentMode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SaveImageDialogBase";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
