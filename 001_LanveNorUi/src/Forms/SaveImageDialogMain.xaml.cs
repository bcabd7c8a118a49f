/*
 * Save dialog opened from the main window. It builds selectedMainWindowItems from the main
 * window's selection in main-list order, or for the folder target decides whether the fullway TIFF
 * color link applies. The IF and X3F-adjustment radio groups start from Core.Environment, and the
 * If and X3fAdj setters write changes back. OnHandlerChangedMain styles the page and then calls
 * Initialize, which runs the base panel setup, the target list, IsXEWindow and InitializePanelAdj
 * in that order. Changing the target radio rebuilds the list, and GetIfdSetting turns the controls
 * and that list into an Ifd.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.WebSockets;
using LanveNor.Common;
using LanveNor.Main;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Control;
using LanveNor.View;
using CoreGraphics;
using LanveNor.Ui.View;
using System.Text;
using UIKit;

namespace LanveNor.Ui.Forms
{
    public partial class SaveImageDialogMain : SaveImageDialogBaseController
    {

        /// <summary>
        /// Every main-window item in display order; its indices give the sort order for
        /// selectedMainWindowItems.
        /// </summary>
        private IList<CtmListViewItem> mainWindowItems;
        /// <summary>
        /// The user's selection; InitializeTargetItems may replace it with mainWindowItems.
        /// </summary>
        private IList<CtmListViewItem> mainWindowSelectedItems;
        /// <summary>
        /// Rebuilt on each InitializeTargetItems call for target 0 and read by GetIfdSetting to
        /// make one multi-TIFF entry per item.
        /// </summary>
        private IList<CtmListViewItem> selectedMainWindowItems = new List<CtmListViewItem>();

        private UITextField txtMultiTiffOutputFolder;
        private UITextField txtMultiTiffOutputFilename;
        /// <summary>
        /// Set only by the folder-target branch of InitializeTargetItems.
        /// </summary>
        private bool bFullwayTiffAndBrirerel;

        /// <summary>
        /// Border color saved just before the frames are recoloured; OnHandlerChangedPane and
        /// OnHandlerChangedPane2 both write it, so the later call wins.
        /// </summary>
        private UIColor colFrameNormal;

        public int If
        {
            set
            {
                // Keeps the IF radio and the stored WB_METHOD setting equal.
                this.matrixIf.SelectedIndex = value;
                Core.Environment.WB_METHOD = value;
            }
        }
        public int X3fAdj
        {
            set
            {
                // Keeps the X3F-adjustment radio and SPPA_AT_X3F_OUTPUT equal.
                this.matrixX3FAdj.SelectedIndex = value;
                Core.Environment.SPPA_AT_X3F_OUTPUT = value;
            }
        }

        public SaveImageDialogMain()
        {
        }

        public SaveImageDialogMain(List<CtmListViewItem> mainWindowItems, List<CtmListViewItem> mainWindowSelectedItems)
        {
            this.mainWindowItems = mainWindowItems;
            this.mainWindowSelectedItems = mainWindowSelectedItems;
        }

        /// <summary>
        /// Reads mainWindowItems[0] and the last item, so the list must be non-empty or the indexer
        /// throws.
        /// </summary>
        private void Initialize()
        {
            // 起動時の設定
            this.bFullwayTiffAndBrirerel = false;
	        // Changes the global Conf font, which affects everything else that reads it
	        // afterwards.
	        Conf.FONT_BASE_FAMILY							=	Conf.DEFAULT_FONT_JAPANESE;
	        Conf.FONT_BASE_SIZE								=	12;    

            // Whether the file-type list offers X3F depends only on the first main-window item.
            InitializePanelOP(lstOutputImageSize, lstColorSpace, lstOutputFileType,
                                this.sliderJpegQuality, this.lblJpegQuality, this.mainWindowItems[0].isX3fFile);
            InitializePanelSP(this.btnSelectFolder, this.txtFolder);

            // 対象の更新
            this.radioTarget0.IsSelected = true;
            // Runs once before the target handlers are attached, so the initial state is not set
            // through an event.
            this.InitializeTargetItems();
            this.radioTarget0.SelectionChanged += new EventHandler(this.SelectionChanged);
            this.radioTarget1.SelectionChanged += new EventHandler(this.SelectionChanged);



            // 画像調整の初期化
            this.IsXEWindow = ("CDP 作業ウィンドウ" == this.mainWindowItems[this.mainWindowItems.Count - 1].fileName);
            // Runs after IsXEWindow and ends with EnableX3FAdj(false), so the X3F group starts
            // disabled whatever IsXEWindow set.
            InitializePanelAdj();


            this.updateEnalbeSppaSelector();
            this.sppaSelector.Initialize();

        }

        /// <summary>
        /// Enables or disables both the IF and X3F groups; when false it also shows the mode name
        /// for the current mode index.
        /// </summary>
        public bool IsXEWindow
        {
            set
            {
                this.EnableIf(value);
                this.EnableX3FAdj(value);
                if (value == false)
                {
                    this.lblAdjustmentModeSetting.Text = NameDef.Instance.getName(this.getRadioModeIndex());
                }
            }
        }

		public void OnHandlerChangedMain(Object sender, EventArgs evt)
		{
            this.SetPanelSize();
            this.SetPanelSize();
            this.setStandardControlColors(this.pane1);
            this.setStandardControlColors(this.pane2);
            this.setStandardControlColors(this.pane3);
            this.setStandardControlColors(this.pane4);
            this.AbsLayout.BackgroundColor = Conf.BACKGROUND_COLOR_APP();
            this.imgExtension.ChangeImage(Conf.IMAGE_DAT_CHANGE_NORMAL_STYLE, "change_thin.png");
            this.lblIfSourcesizeText.TextColor = Conf.SAVE_IMAGEDIALOG_IF_TEXTFIELD_COLOR();

            this.userSelColor.HexColor(Conf.SAVE_IMAGEDIALOG_USERSELECTED_COLOR());
            this.userNotSelColor.HexColor(Conf.SAVE_IMAGEDIALOG_USERNOTSELECTED_COLOR());


            // Initialize runs each time this handler is called, after the colours and panel sizes
            // are set.
            Initialize();
        }

		public void OnHandlerChangedPane(Object sender, EventArgs evt)
		{
            matrixIf.RadioButton[0].setStyle(CtmRadioButton.STYLE_RADIOBUTTON);
            matrixIf.RadioButton[1].setStyle(CtmRadioButton.STYLE_RADIOBUTTON);
            matrixIf.RadioButton[2].setStyle(CtmRadioButton.STYLE_RADIOBUTTON);

            // The folder path cannot be typed in this field, and it is drawn in the disabled font
            // colour.
            txtFolder.TextField.Enabled = false;
            txtFolder.TextField.TextColor = Conf.FONT_COLOR_DISABLED();

            // フレームの色保存
            colFrameNormal = this.matrixIf0.Layer.BorderColor;
            // Frames are recoloured only after their original colour is saved above.
            this.matrixIf0.Layer.BorderColor = Conf.BASETONE_NORMAL();
            this.matrixIf1.Layer.BorderColor = Conf.BASETONE_NORMAL();
            this.matrixIf2.Layer.BorderColor = Conf.BASETONE_NORMAL();

            updateEnalbeSppaSelector();

        }

		public void OnHandlerChangedPane2(Object sender, EventArgs evt)
		{
            matrixX3FAdj.RadioButton[0].setStyle(CtmRadioButton.STYLE_RADIOBUTTON);
            matrixX3FAdj.RadioButton[1].setStyle(CtmRadioButton.STYLE_RADIOBUTTON);
            matrixX3FAdj.RadioButton[2].setStyle(CtmRadioButton.STYLE_RADIOBUTTON);

            // Uses the IfList[0] name unless the current file is X3F and the custom camera mode is
            // not SD, in which case it uses IfList[1].
            if( (this.Environment as LanveNor.View.Environment4Osx).isX3fFile(Core.MainVariable.currentFileInfo.FilePath) == false ||
                   Core.Environment.CUSTOM_X3F_CAMERA_MODE == (int)Core.CustomX3fCameraMode.SD )
            {
                List<StringLong> ifList = Core.Conf.IfList[0];
                this.chkSaveX3f.Text = ifList[1].name.ToString();
            }
            else
            {
                List<StringLong> ifList = Core.Conf.IfList[1];
                this.chkSaveX3f.Text = ifList[1].name.ToString();
            }

            // Enables the X3F group here, independently of what InitializePanelAdj left.
            this.EnableX3FAdj(true);
            this.chkSaveX3f.Encoding = Core.Conf.DEFAULT_LOCALE;

            // フレームの色保存
            colFrameNormal = this.matrixX3fAdj0.Layer.BorderColor;
            this.matrixX3fAdj0.Layer.BorderColor = Conf.BASETONE_NORMAL();
            this.matrixX3fAdj1.Layer.BorderColor = Conf.BASETONE_NORMAL();
            this.matrixX3fAdj2.Layer.BorderColor = Conf.BASETONE_NORMAL();

        }

		public void OnHandlerChangedPane3(Object sender, EventArgs evt)
		{
            this.chkSaveX3f.SetStyle(CtmCheckBox.STYLE_CHECKBOX);

            this.chkSaveX3f.MouseClick += new System.EventHandler(this.HandleChkChanged);
            // Replaces the checkbox text, including any text set by OnHandlerChangedPane2 if that
            // ran earlier.
            this.chkSaveX3f.Text = NameDef.Instance.getName(NameDef.TERM_SAVE_X3F);

            this.lblJpegQuality.TextColor = Conf.FONT_COLOR_ENABLED();
            this.lblPress.TextColor = Conf.FONT_COLOR_ENABLED();
        }

        // ---
        // --- Coreanimation  -----------------------------
        // ---
        public void AwakeFromNib()
        {
            // 対象の更新
            this.radioTarget0.IsSelected = true;
            this.InitializeTargetItems();
            this.radioTarget0.SelectionChanged += new EventHandler(this.SelectionChanged);
            this.radioTarget1.SelectionChanged += new EventHandler(this.SelectionChanged);

            // 複数TIFF保存関係初期化
            this.txtMultiTiffOutputFolder = this.txtFolder;
            // Aliases of the base folder and name fields; dialogOk reads txtMultiTiffOutputFolder,
            // so AwakeFromNib must run before OK is pressed or that field is still null.
            this.txtMultiTiffOutputFilename = this.txtFileName;
            this.CheckWritable();

            this.updateEnalbeSppaSelector();

        }

        protected override void Dispose(bool disposing)
        {
            Debug.WriteLine("SaveImageDialogMain.Dispose");
            if (disposing)
            {
                // マネージド状態を破棄します (マネージド オブジェクト)。
                this.Controls.Clear();
            }

        }

        // ---
        // --- イベントのバインド  -----------------------------
        // ---
        public override void dialogOk(Object sender, EventArgs e)
        {
            // Persists the chosen folder as the output path for later dialogs.
            Core.Environment.OUTPUT_PATH = this.txtMultiTiffOutputFolder.Text;
        }

        public override void dialogCancel(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Locks the output controls while preferences are open; closePreference re-enables all
        /// four regardless of the selected file type.
        /// </summary>
        protected override void openPreference()
        {
            this.sliderJpegQuality.IsEnabled = false;
            this.lstOutputFileType.Enabled = false;
            this.lstOutputImageSize.Enabled = false;
            this.btnSelectFolder.Enabled = false;
        }
        protected override void closePreference()
        {
            this.sliderJpegQuality.IsEnabled = true;
            this.lstOutputFileType.Enabled = true;
            this.lstOutputImageSize.Enabled = true;
            this.btnSelectFolder.Enabled = true;
        }

        // ---
        // --- メソッド  ----------------------------
        // ---
        private void InitializeTargetItems()
        {
            // Index 0 is the selection shown in the main window; any other index is every image in
            // the folder.
            switch (this.getRadioTargetIndex())
            {
                case 0:		// 画面に表示している画像ファイル
                    this.labelTarget0.IsSelected = true;
                    this.labelTarget1.IsSelected = true;
                    // Exactly one selected item shows "1 file"; any other count, zero included,
                    // shows "<n> files".
                    if (1 == this.mainWindowSelectedItems.Count)
                    {
                        this.lblTargetCnt.Text = "1 file";
                    }
                    else
                    {
                        this.lblTargetCnt.Text = this.mainWindowSelectedItems.Count + " files";
                    }

                    // ソート条件に従った検索位置にリスト要素を挿入する(昇順)
                    if (this.CUSTUM_SORT == this.mainWindowSelectedItems.Count)
                    {
                        // When the selection count equals CUSTUM_SORT, every main-window item is
                        // used as the selection.
                        this.mainWindowSelectedItems = this.mainWindowItems;
                    }

                    selectedMainWindowItems.Clear();
                    int i = 0;
                    bool bMultiTiff = false;
                    bool bMenu21 = false;
                    // If the first item is multi-TIFF, only it is taken and the next item ends the
                    // loop. Otherwise each item is inserted at its main-list position. A leading
                    // "CDP RAW" item is replaced by the first main item with the same groupHead,
                    // and i stays 0, so the next item is also treated as first and inserted at the
                    // front.
                    foreach (var item in this.mainWindowSelectedItems)
                    {
                        if (i == 0 && item.bMultiTiff)
                        {
                            bMultiTiff = true;
                            this.selectedMainWindowItems.Add(item);
                        }
                        else
                        {
                            if (bMultiTiff == true)
                            {
                                break;
                            }

                            if (i == 0)
                            {
                                // Substring test on the file name decides whether the group head
                                // stands in for the item.
                                bMenu21 = item.fileName.Contains("CDP RAW");

                                if (bMenu21 == true)
                                {
                                    foreach (var mainItem in this.mainWindowItems)
                                    {
                                        // Takes the first main-window item in the same group, not
                                        // the selected item itself.
                                        if (item.groupHead == mainItem.groupHead)
                                        {
                                            this.selectedMainWindowItems.Insert(0, mainItem);
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (var mainItem in this.mainWindowItems)
                                    {
                                        // Matches by reference, so only the same item object from
                                        // mainWindowItems is inserted.
                                        if (item == mainItem)
                                        {
                                            this.selectedMainWindowItems.Insert(0, mainItem);
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // j ends as the item's index in mainWindowItems, counted by the
                                // else branch below.
                                int j = 0;
                                foreach (var mainItem in this.mainWindowItems)
                                {
                                    if (item == mainItem)
                                    {
                                        bool isFind = false;
                                        int k = 0;
                                        foreach (var selected in this.selectedMainWindowItems)
                                        {
                                            if (mainItem == selected)
                                                break;
                                            else
                                            {
                                                // j is the item's position in the main list. It is
                                                // inserted before the first entry whose main-list
                                                // position is past j, which keeps the list ascending, or
                                                // appended at the end if there is none.
                                                k++;
                                                // Example: main [A,B,C,D], collected [B,D], item C
                                                // with j=2: B at index 1 is not past 2 (k=1); D at
                                                // index 3 is, so C goes in at k-1=1, giving [B,C,D].
                                                if (j < this.mainWindowItems.IndexOf(selected))
                                                {
                                                    this.selectedMainWindowItems.Insert(k - 1, mainItem);
                                                    isFind = true;
                                                    break;
                                                }
                                            }
                                        }
                                        if (isFind == false)
                                        {
                                            // No collected entry lies after j in the main list, so
                                            // the item goes last.
                                            this.selectedMainWindowItems.Insert(this.selectedMainWindowItems.Count, mainItem);
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        ++j;
                                    }

                                }
                            }
                        }

                        // i stays 0 while bMenu21 is true, so the next item also takes the i==0
                        // path.
                        if(bMenu21 == false)
                            ++i;
                    }

                    // Two or more collected items enable multi-TIFF saving and the folder button.
                    if (this.selectedMainWindowItems.Count > 1)
                    {
                        this.chkSaveMultiTiff.EnableIs(true);
                        this.btnSelectFolder.Enabled = true;
                        this.lblTargetCnt.Text = "1 folder";    // メインウィンドウ上の選択 + 複数TIFF保存だと0.5枚起票扱いになってしまい、ダイアログ上の件数表示が誤解を受けるリスクを除去する
                    }
                    else
                    {
                        this.chkSaveMultiTiff.EnableIs(false);
                        this.btnSelectFolder.Enabled = false;
                    }

                    // With multi-TIFF saving on, the file name is cleared and editable and the
                    // folder starts at the stored output path.
                    if (Core.Environment.SAVE_MULTI_TIFF == 1)
                    {
                        this.txtFileName.Enabled = true;
                        this.btnOk.Enabled = true;
                        this.txtFileName.StringValue = "";
                        this.txtFolder.Enabled = true;
                        this.txtFolder.StringValue = Core.Environment.OUTPUT_PATH;
                        this.txtFileName.Selectable = true;
                        this.txtFolder.Selectable = true;

                        this.btnSelectFolder.Enabled = true;
                        this.btnOk.Enabled = true;

                    }
                    break;
                // Folder target: multi-TIFF saving is always disabled here, and the fullway link
                // flag is decided from the first selected item's optionName.
                default:		// フォルダ内の全画像ファイル
                    this.labelTarget0.IsSelected = true;
                    this.labelTarget1.IsSelected = false;
                    if (1 == this.mainWindowItems.Count)
                    {
                        this.lblTargetCnt.Text = "1 file";
                    }
                    else
                    {
                        this.lblTargetCnt.Text = this.mainWindowItems.Count + " files";
                    }

                    // フルウェイTIFFにするかどうか
                    string keyword = "FULLWAY";
                    string termBcv = NameDef.Instance.getName(NameDef.TERM_IFD_BCV);
                    string termCvcAdj = NameDef.Instance.getName(NameDef.TERM_IFD_CVC_ADJ);
                    string termBcvAdj = NameDef.Instance.getName(NameDef.TERM_IFD_BCV_ADJ);
                    // Applies when the optionName does not start with "FULLWAY" and has at most 3
                    // commas.
                    if ((0 < this.mainWindowSelectedItems.Count) &&
                         (0 != this.mainWindowSelectedItems[0].optionName.IndexOf(keyword)) &&
                         (3 >= this.mainWindowSelectedItems[0].optionName.Count(f => f == ',')))
                    {
                        string optionName = this.mainWindowSelectedItems[0].optionName;
                        // With exactly 3 commas Split yields 4 fields, so words[2] always exists;
                        // e.g. "a,b,<BCV term>,d" sets isBCV true.
                        if ((3 == optionName.Count(f => f == ',')) &&
                             ((-1 != optionName.IndexOf(termBcv)) || (-1 != optionName.IndexOf(termCvcAdj)) || (-1 != optionName.IndexOf(termBcvAdj))))
                        {
                            keyword = "";
                            this.bFullwayTiffAndBrirerel = true;

                            char[] spit = { ',' };
                            string[] words = optionName.Split(spit);
                            bool isBCV = (-1 != words[2].IndexOf(termBcv));
                            this.resetMultiTiffSamplesperpixel(isBCV);
                            this.lblColorSettingInterlockMsg.IsSelected = true;

                        }
                        else
                        {
                            this.bFullwayTiffAndBrirerel = false;
                            this.resetMultiTiffSamplesperpixel(false);
                            this.lblColorSettingInterlockMsg.IsSelected = false;
                        }
                    }
                    else if((0 < this.mainWindowSelectedItems.Count) && (0 == this.mainWindowSelectedItems[0].optionName.IndexOf(keyword)))
                    {
                        // An optionName that starts with "FULLWAY" turns the link on and resets
                        // samples per pixel with true.
                        this.bFullwayTiffAndBrirerel = true;
                        this.resetMultiTiffSamplesperpixel(true);
                        this.lblColorSettingInterlockMsg.IsSelected = true;
                    }
                    else
                    {
                        // An empty selection or one with more than 3 commas turns the link off
                        // without calling resetMultiTiffSamplesperpixel, so its previous setting
                        // stays.
                        this.bFullwayTiffAndBrirerel = false;
                        this.lblColorSettingInterlockMsg.IsSelected = false;
                    }



                    this.chkSaveMultiTiff.EnableIs(false);
                    this.btnSelectFolder.Enabled = false;
                    // With multi-TIFF saving on, the fields are locked to the stored output path
                    // while OK stays enabled.
                    if (Core.Environment.SAVE_MULTI_TIFF == 1)
                    {
                        this.txtFileName.Enabled = false;
                        this.txtFolder.Enabled = false;
                        this.txtFolder.StringValue = Core.Environment.OUTPUT_PATH;
                        this.txtFileName.Selectable = false;
                        this.txtFolder.Selectable = false;
                        this.btnSelectFolder.Enabled = false;
                        this.btnOk.Enabled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// CUSTOM_IF is used directly as the radio index, so it must be a valid button index. BCV
        /// with WB DAIRY selects button 1. Any other BCV case forces WB_METHOD to CAMERA, e.g. BCV
        /// with AUTO becomes CAMERA.
        /// </summary>
        private void InitializePanelAdj()
        {
            // IF
            this.matrixIf.RadioButton[0].Initialize(NameDef.TERM_IFD_CVC); // 原画維持
            this.matrixIf.RadioButton[1].Initialize(NameDef.TERM_IFD_CVC_ADJ); // 原画調整
            this.matrixIf.RadioButton[2].Initialize(NameDef.TERM_IFD_BCV); // フェアモデル

            if ((Core.Environment.CUSTOM_IF == (int)Core.CustomIf.BCV) &&
                    (Core.Environment.WB_METHOD == (int)Core.WhiteBalanceMethod.DAIRY))
            {
                this.matrixIf.SelectedIndex = 1;
                Core.Environment.WB_METHOD = (int)Core.WhiteBalanceMethod.DAIRY;
            }
            else
            {
                this.matrixIf.SelectedIndex = Core.Environment.CUSTOM_IF;
                if (Core.Environment.CUSTOM_IF == (int)Core.CustomIf.BCV)
                {
                    Core.Environment.WB_METHOD = (int)Core.WhiteBalanceMethod.CAMERA;
                }
            }

            // SX3FADJ
            if (this.IsNx160())
            {
                //6線機
                this.matrixX3FAdj.RadioButton[0].Initialize(Core._(Core.C.EXPORT_WB_X3F_6IN));
                this.matrixX3FAdj.RadioButton[1].Initialize(Core._(Core.C.EXPORT_WB_X3F_APP_6IN));
            }
            else
            {
                   this.matrixX3FAdj.RadioButton[0].Initialize(Core._(Core.C.EXPORT_WB_X3F));
                   this.matrixX3FAdj.RadioButton[1].Initialize(Core._(Core.C.EXPORT_WB_X3F_APP));
            }
            // The third button's label is the same for both camera types; the selection comes from
            // SPPA_AT_X3F_OUTPUT, and the group is left disabled.
            this.matrixX3FAdj.RadioButton[2].Initialize(NameDef.TERM_SAVE_X3F_APP_MANUAL);

            this.matrixX3FAdj.SelectedIndex = Core.Environment.SPPA_AT_X3F_OUTPUT;
            this.EnableX3FAdj(false);

        }

        /// <summary>
        /// Both selector slots, 0 and 1, get the same mode index.
        /// </summary>
        private void updateEnalbeSppaSelector()
        {
            this.sppaSelector.setFunctional(0, this.getRadioModeIndex());
            this.sppaSelector.setFunctional(1, this.getRadioModeIndex());
        }

        private void HandleChkChanged(Object sender, EventArgs e)
        {
            // Checked selects button 2 and enables the group; unchecked selects button 1 and
            // disables it.
            this.matrixX3FAdj.SelectedIndex = (this.chkSaveX3f.Checked() ? 2 : 1);
            this.matrixX3FAdj.EnableIs(this.chkSaveX3f.Checked());
        }

        /// <summary>
        /// Either target radio changing rebuilds the target list and labels.
        /// </summary>
        private void SelectionChanged(Object sender, EventArgs e)
        {
            this.InitializeTargetItems();
        }

        /// <summary>
        /// For target 0, each entry takes ifd.outPath, outFileName, outFileType and
        /// x3fAdjustmentMode as they are when this runs, so the caller must fill those first.
        /// Entries follow the order of selectedMainWindowItems. The folder target leaves
        /// ifd4MultiTiff as it was.
        /// </summary>
        public override void GetIfdSetting(ref Ifd ifd)
        {
            // IFD
            ifd.nIf = this.matrixIf.SelectedIndex;

            // 書き出し
            ifd.nOutputImageSize = (int)this.lstOutputImageSize.SelectedItem;
            // The drop-down item values are stored directly as the Ifd codes.
            ifd.nOutputColorSpace = (int)this.lstColorSpace.SelectedItem;
            ifd.nOutputFileType = (int)this.lstOutputFileType.SelectedItem;       // ファイルフォーマット

            switch (this.getRadioTargetIndex())
            {
                case 0:
                    // 画面に表示している画像ファイル
                    ifd.ifd4MultiTiff = new List<Ifd4MultiTiff>();
                    foreach (var item in this.selectedMainWindowItems)
                    {
                        Ifd4MultiTiff imageInfo = new Ifd4MultiTiff();
                        imageInfo.sourcePath = item.filePath;
                        imageInfo.outputPath = ifd.outPath;
                        imageInfo.outputName = ifd.outFileName;
                        imageInfo.outputExtension = ifd.outFileType;
                        imageInfo.classAdjustParam = item.adjustmentParameters.copy();
                        imageInfo.x3fAdjustmentMode = ifd.x3fAdjustmentMode;
                        ifd.ifd4MultiTiff.Add(imageInfo);
                    }
                    break;
                default:
                    // フォルダ内の全画像ファイル
                    break;
            }

            // The SPPA mode is set for both targets.
            ifd.sppaMode = this.sppaSelector.getMode();

        }
    }
}
