/*
 * Prepares a review window for one image file, and reacts when that file disappears from disk.
 * initReviewWindow first stops background processing, rejects files that fail type checks, and
 * rereads the file info. It then loads a preview bitmap, scaled down in a 32-bit process, and
 * fetches camera capability data. Next it builds the adjustment parameter sets, the reset snapshot
 * and the palette state, in an order where later steps read fields set by earlier ones. Last it
 * replaces the folder watcher; its Deleted and Renamed handlers close every open review window
 * whose file path matches the removed file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LanveNor.Ui.View;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.FileIOManager;
using System.IO;
using System.Runtime.InteropServices;
using LanveNor.Ui.Common;
using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.Forms;


namespace LanveNor
{
    /// <summary>
    /// Reviewウィンドウのイニシャライズ
    /// </summary>
    public partial class ReviewWindow
    {

        /// <summary>
        /// Reviewウインドウのイニシャライズ
        /// </summary>
        /// <param name="ssEProcessMode">カメラ調整タブで指定するProcessMode項目</param>
        /// <param name="eFileLoadFilterMode">読込時のフィルターモード</param>
        private void initReviewWindow(short ssEProcessMode, BusinessLogic.emumFileLoadFilterMode eFileLoadFilterMode)
        {
            System.Console.WriteLine($"{DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff")}{"★★★★★★★★★★★ start initReviewWindow"}");
            //-----------------------------------------------------
            // プロセスストップ
            // 2014/08/14 クラス構成変更に対応
            m_mainProcess.preliminaryStop(true, true, false);
            // 2010/12/28 他アプリから立ち上がるViewの反映速度向上のため排他制御を外す

            // 2008/08/05 書庫ファイルは処理しないように変更
            if (!checkReviewImageFile(m_item.imageFileInfoItem.imageFileInfo.version, m_item.imageFileInfoItem.imageFileInfo.FileType))
            {
                // 2014/08/19 CloseボタンではなくFormのCloseメソッドを直接呼ぶように変更
                // 2015/01/30 エラーメッセージ追加
                m_reviewWindowErrorClose = true;
                LanveNorException spe = new LanveNorException(E_ErrMsgID.E_ERRMSG_C_07);
                spe.oWindow = this;
                spe.strFileName = "[" + imageFileInfo.FileName + "]";
                throw spe;
            }

            //SIGMAファイル以外だったらエラー
            if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON &&
                m_item.imageFileInfoItem.imageFileInfo.IsDortanexImage == false)
            {
                // 2014/08/19 CloseボタンではなくFormのCloseメソッドを直接呼ぶように変更
                // 2015/01/30 エラーメッセージ追加
                m_reviewWindowErrorClose = true;
                LanveNorException spe = new LanveNorException(E_ErrMsgID.E_ERRMSG_C_07);
                spe.oWindow = this;
                spe.strFileName = "[" + imageFileInfo.FileName + "]";
                throw spe;
            }
            //X3Fのサムネイル失敗時, 予備プレビューが画像終端にあるファイルで, dummyファイル化されている可能性が有るため再読込
            EmReturn emRtn;
            ImageFileInfo retFileInfo = null;
            // For a skipped X3F read, retFileInfo may come back with a replacement info object. It
            // is swapped in below only when it is non-null, so every later step uses the refreshed
            // data.
            emRtn = m_mainProcess.reReadFileInfoIfSkip(m_item.imageFileInfoItem.imageFileInfo, ref retFileInfo, false);
            if (emRtn != EmReturn.OK)
            {
                //想定されたファイル種別が保障されないためException
                //ただし, X3Fの想定される拡張子でのみ, 再度の使用ファイルの調査が発生することが想定されるため, メッセージはタイプ固定
                // 2014/08/19 CloseボタンではなくFormのCloseメソッドを直接呼ぶように変更
                // 2015/01/30 エラーメッセージ追加
                m_reviewWindowErrorClose = true;
                LanveNorException spe = new LanveNorException(E_ErrMsgID.E_ERRMSG_C_07);
                spe.oWindow = this;
                spe.strFileName = "[" + imageFileInfo.FileName + "]";
            }

            if (retFileInfo != null)
            {
                m_item.imageFileInfoItem.imageFileInfo = retFileInfo;
            }

            // Copies the file's DuplicateImage flag into this window's enum. The title choice
            // further down branches on it.
            if (m_item.imageFileInfoItem.imageFileInfo.DuplicateImage == true)
            {
                this.duplicateImage = DuplicateImage.Duplicate;
            }
            else
            {
                this.duplicateImage = DuplicateImage.Non;
            }

            m_item.valueChanged += new CtmListViewItem.ValueChangedHandler(item_valueChanged);

            // All three file checks are done, so the error-close flag is cleared before the rest
            // of the setup runs.
            m_reviewWindowErrorClose = false;

            // Finalize 未呼出しフラグを初期化
            m_isFinalizeCalled = false;

            m_FirstRequestDone = false;
            m_PaletteInitialized = false;

            // The status stays UNINITIALIZED until near the end of this method. The early return
            // on missing capability data leaves it in that state.
            m_eRevWindowSts = E_RevWindowStatus.E_REVWINDOW_UNINITIALIZED;
            LanveNorUtility.Log("m_eRevWindowSts["+ m_eRevWindowSts.ToString() + "]", false);   // ログ追加
            m_ImageBaseSizeBinning = Size.Empty;  // v6.6.2.1とv6.7.2.1の新規機能を反映

            // 2017/02/07 高感度画像編集 //v6.5.1.1 高ISO編集機能 //v6.8.2.1 高ISO編集機能のマージ
            // 2017/01/11 ビニング表示切替対応 0:表示切替なし 1:ビニングあり表示
            if (PreferenceManager.getSPhotoproXMLFileStringValue("Preference/Binning") == null)
            {
                m_eBinningSetting = EBinningSettingParameters.E_BINNING_ALWAYS_OFF;  // ビニング表示切替なし
            }
            else if (PreferenceManager.getSPhotoproXMLFileIntValue("Preference/Binning") != 0)
            {
                m_eBinningSetting = EBinningSettingParameters.E_BINNING_ALWAYS_OFF;  // ビニング表示切替なし
            }
            else
            {
                m_eBinningSetting = EBinningSettingParameters.E_BINNING_ALWAYS_ON;  // ビニング表示
            }

            //GPU処理
            if ((PreferenceManager.getSPhotoproXMLFileStringValue("Preference/GPU") == null) || (PreferenceManager.getSPhotoproXMLFileIntValue("Preference/GPU") != 0))
            {
                m_bGPUProcessing = true;
                // Any earlier native block in m_stbGPU is freed and the pointer zeroed before a
                // new one is fetched. Repeated initialization therefore releases the old block
                // first.
                if (m_stbGPU != IntPtr.Zero) { Marshal.FreeHGlobal(m_stbGPU); m_stbGPU = IntPtr.Zero; }
                m_stbGPU = m_mainProcess.getGPUCardStructre();
            }
            else
            {
                m_bGPUProcessing = false;
                if (m_stbGPU != IntPtr.Zero) { Marshal.FreeHGlobal(m_stbGPU); m_stbGPU = IntPtr.Zero; }
            }
            //↓ウィンドウの種類がレビューウィンドウだったら、タイトルをレビューに変更した為
            //② 同一画像チェック
            if (this.duplicateImage == DuplicateImage.Duplicate)
            {
                //同一ファイル名を開いた際のエラーメッセージ
                //早期対応の為、メッセージIDを流用
                //2015/09/29 同一ファイル名を開いた際のエラーメッセージを変更
                StringTxtData strTxtData = Utility.GetStringTxt4Control(StringTextEnums.emCtl_Message_Code7500.ToString());
                this.Text = strTxtData.Text;
            }
            else
            {
                this.Text = m_item.Text;
            }
            //↑ウィンドウの種類がレビューウィンドウだったら、タイトルをレビューに変更した為
            m_ssEProcessMode = ssEProcessMode;

            // The short goes through ushort before the enum cast, so a negative value wraps; for
            // example -1 becomes 65535.
            m_PrevProcessMode = (EProcessMode)(ushort)ssEProcessMode;
            m_loupe = ELoupeMode.E_LOUPE_MODE_OFF;
            m_MultiCtrlRight.btnLoupe.bSwitchStatus = false;

            // 2017/02/23 ビニング追加 v6.5.1.1 高ISO編集機能 //v6.8.2.1 高ISO編集機能のマージ
            m_ImageBaseSizeOffRotateOffAspect = m_ImageBaseSizeOffRotateOnAspect = getRevImageSize();

            //メインコントロールのアスペクト、フルサイズの設定も行う
            UInt16[] pusVal = new UInt16[4];
            imageFileInfo.IfdInfo.getTagValue(EmTagID.TAG_PHOTOPROVERSION, ref pusVal);
            // Packs the four 16-bit version words into one 64-bit value, first word highest. For
            // example {8,1,2,3} gives 0x0008000100020003. pusVal[0] is read again later to pick
            // the DNG/JPEG data-format call.
            ulong version = ((ulong)pusVal[0]) << 48 | ((ulong)pusVal[1]) << 32 | ((ulong)pusVal[2]) << 16 | (ulong)pusVal[3];

            m_MultiCtrlLeft.ctmCmbAspectSetting1.SetFileType(imageFileInfo.FileType, version);
            m_MultiCtrlLeft.ctmCmbAspectSetting1.InputBaseSize = m_ImageBaseSizeOffRotateOffAspect;

            // Display starts fitted to the panel, with both drag flags cleared.
            pictBox.ePictureBoxSizeMode = PictureBoxSizeMode.Zoom;
            m_mode = EReviewMode.Fitin;
            m_bDragged = false;
            m_bRequestDragged = false;

            m_MultiCtrlMid.btnPltSave.Enabled = false;

            m_MultiCtrlMid.Extension = m_item.imageFileInfoItem.imageFileInfo.FileType;
            m_MultiCtrlMid.uiFileVer = m_item.imageFileInfoItem.imageFileInfo.version;
            //---------------プレビュー表示--------------------

             //この処理をここに置く(ユーザ優先のため)
            //↓jpeg or dortanex or dngの場合に先にプレビュー表示し、操作性アップを図る
            //2013/01/04 SG800対応 for DNG
            if (((EmFileType.NON == m_item.imageFileInfoItem.imageFileInfo.FileType)
                || (EmFileType.JPEG == m_item.imageFileInfoItem.imageFileInfo.FileType)
                || (EmFileType.DNG == m_item.imageFileInfoItem.imageFileInfo.FileType)
                ))
            {
                System.Console.WriteLine($"{DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff")}{"★★★★★★★★★★★ start jpegイメージを先に表示"}");

                // jpg, dortanex, dng対応処理
                EmReturn getPreview_emRtn = (EmReturn)m_mainProcess.getPreviewImage(m_item.imageFileInfoItem.imageFileInfo, ref m_ImageBase);

                // v6.6.1.1 TIFF仕様変更(精細度の調整機能が追加)への対応
                //----------------------------------
                if ((getPreview_emRtn != EmReturn.OK) &&
                    (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG) &&
                    (m_item.imageFileInfoItem.imageFileInfo.FileMode != "DNG-S")
                    )
                {
                    // 取得失敗： mixed DNG 空プレビューの特例対応
                    this.makeDngFrameFixPreview(ref m_ImageBase);
                }
                //----------------------------------

                m_mainProcess.getInputImageDataformat(m_item.imageFileInfoItem.imageFileInfo);//光源色推定で使う為、入力データフォーマットを取得しておく

                System.Console.WriteLine($"{DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff")}{"★★★★★★★★★★★    end jpegイメージを先に表示"}");
            }
            else if (EmFileType.NON == m_item.imageFileInfoItem.imageFileInfo.FileType)
            {
                //　2013/04/09 3枚合成X3F対応
                int skipcount = 0;

                skipcount = m_item.imageFileInfoItem.imageFileInfo.x3fDataList.Count() / 2;
                m_mainProcess.getPreviewImage(m_item.imageFileInfoItem.imageFileInfo, ref m_ImageBase, skipcount);
            }
            else if (IntPtr.Size == 4)
            {
                if (EmFileType.NON == m_item.imageFileInfoItem.imageFileInfo.FileType)
                {
                    Size fileSize = FileIOUtility.GetImageSize(m_item.imageFileInfoItem.imageFileInfo);//画像サイズ
                    Size rev_ImageBaseSize = CalcuImageSize(fileSize.Width, fileSize.Height);//パネルサイズ
                    m_ImageBase = new Bitmap(rev_ImageBaseSize.Width, rev_ImageBaseSize.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    Graphics imageGraphics = Graphics.FromImage(m_ImageBase);
                    SolidBrush imageBrsh = new SolidBrush(pictBox.BackColor);
                    imageGraphics.FillRectangle(imageBrsh, this.DisplayRectangle);
                    imageBrsh.Dispose();
                }
                else
                {
                    //ビットマップリソース不足対応
                    //32Bit OSの場合、サムネイル表示とする
                    Size fileSize = FileIOUtility.GetImageSize(m_item.imageFileInfoItem.imageFileInfo);//画像サイズ
                    int fileRegulation = fileSize.Width * fileSize.Height * 3;
                    ushort uswData = 0;
                    m_item.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.TAG_BITSPERSAMPLE, ref uswData);

                    if (uswData == 16)
                    {
                        fileRegulation = fileRegulation * 2;
                    }

                    //約56MB以上のファイルはサムネイル表示とする
                    if (58839552 < fileRegulation)
                    {
                        m_mainProcess.getThumbnailImage(m_item.imageFileInfoItem.imageFileInfo.FileName, ref m_ImageBase, m_item.imageFileInfoItem.imageFileInfo);//サムネイルイメージ取得
                    }
                    else
                    {
                        m_mainProcess.getPreviewImage(m_item.imageFileInfoItem.imageFileInfo, ref m_ImageBase);
                    }
                }
            }
            else
            {
                // In a 64-bit process, any type not handled above always loads the full preview.
                m_mainProcess.getPreviewImage(m_item.imageFileInfoItem.imageFileInfo, ref m_ImageBase);
            }

            // On a 32-bit process every obtained preview is rescaled to display size, and the full
            // bitmap is released to keep bitmap memory low.
            if (IntPtr.Size == 4 && m_ImageBase != null)
            {
                // For a portrait file the panel size is computed with width and height swapped.
                // The target bound is then taken from its height instead of its width, so the
                // scaled image still fits after rotation.
                Size fileSize = FileIOUtility.GetImageSize(m_item.imageFileInfoItem.imageFileInfo);//画像サイズ

                //パネルサイズ取得
                Size rev_ImagBaseSsize = CalcuImageSize(fileSize.Width, fileSize.Height);
                int dispHeight = 0;
                int dispWidth = 0;

                if (fileSize.Height > fileSize.Width)
                {
                    rev_ImagBaseSsize = CalcuImageSize(fileSize.Height, fileSize.Width);
                    //回転しても良いように，表示画像より横長の画像を作れる枠を作る．
                    FileIOUtility.calculationThumbnailImageRatio(rev_ImagBaseSsize.Height, m_ImageBase.Width, m_ImageBase.Height, ref dispWidth, ref dispHeight, false);
                }
                else
                {
                    //表示領域に合わせたサイズ
                    FileIOUtility.calculationThumbnailImageRatio(rev_ImagBaseSsize.Width, m_ImageBase.Width, m_ImageBase.Height, ref dispWidth, ref dispHeight, false);
                }
                Image displayBmp = null;
                // The scaled copy is made first, then the large source bitmap is disposed and
                // replaced by it. Only the display-sized bitmap is kept.
                displayBmp = new Bitmap(m_ImageBase, new Size(dispWidth, dispHeight));

                //ビットマップ領域確保を最小に抑える
                m_ImageBase.Dispose();
                m_ImageBase = null;

                m_ImageBase = displayBmp;
            }

            // Rotation is applied according to the file info before display. If no image was
            // obtained, the picture box keeps whatever it held.
            if (m_ImageBase != null)
            {
                // ImageBaseの回転処理
                BusinessLogic.ImageRotate(m_ImageBase, m_item.imageFileInfoItem.imageFileInfo);
                pictBox.Image = m_ImageBase;
            }
            m_cancelValue = 0;

            // The three callback delegates are created only when their field is null. Later
            // initializations reuse the same instances.
            if (m_funcCancelCallBack == null)
            {
                m_funcCancelCallBack = new CancelManager.funcCancelPtr(cancelCallBack);
            }

            if (m_funcProgressBarCallBack == null)
            {
                m_funcProgressBarCallBack = new funcPtrPercentage(progressBarCallBack);
            }
            if (m_funcImageEditEndCallBack == null)
            {
                m_funcImageEditEndCallBack = new funcImageEditEndPtr(imageEditEndCallBack);
            }

            // Window numbers are 1-based here: window 1 uses array slot 0. A window number of 0
            // would index -1 and throw.
            m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].imageFileInfo = m_item.imageFileInfoItem.imageFileInfo;

            m_AdjustParam = m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].clsAdjustmentParameters;

            ClassAdjustmentParameters myClass = new ClassAdjustmentParameters();
            myClass.copy(ref m_AdjustParam);
            myClass.Dispose();
            myClass = null;
            m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].strFileName = m_item.imageFileInfoItem.imageFileInfo.FileName;

            //キャパビリティの取得
            System.Console.WriteLine($"{DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff")}{"★★★★★★★★★★★ start capabilityの取得"}");
            //2019/09/04 Quattro 追加
            if (EmFileType.FOVi == m_item.imageFileInfoItem.imageFileInfo.FileType)
            {
                m_Capability = m_mainProcess.getClassDllCapabilityData(m_item.imageFileInfoItem.imageFileInfo.x3fDataList[0]);
            }
            else
            {
                m_Capability = m_mainProcess.getClassDllCapabilityData(m_item.imageFileInfoItem.imageFileInfo);
            }

            System.Console.WriteLine($"{DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff")}{"★★★★★★★★★★★   end capabilityの取得"}");
            // Without capability data the window cannot be adjusted. The error dialog is shown,
            // the form is closed, and the method returns before any adjustment parameters are
            // built.
            if (m_Capability == null)
            {
                // 2014/08/19 CloseボタンではなくFormのCloseメソッドを直接呼ぶように変更
                m_reviewWindowErrorClose = true;
                string cameraModel = null;
                ulong processVersion = 0;
                uint x3fVersion = 0;
                m_mainProcess.checkX3FFileVersion(m_item.imageFileInfoItem.imageFileInfo, ref cameraModel, ref processVersion, ref x3fVersion);

                ErrDialog.showErrDialog(E_ErrMsgID.E_ERRMSG_C_07, null, null, null);//カメラタイプに対応していません。
                Close();
                return;
            }

            // Allocates a fresh 128-byte tone-curve histogram buffer, then passes a zero pointer
            // to setToneCurveHistogramData.
            m_pToneCurveHistogramData = new byte[128];
            setToneCurveHistogramData((IntPtr)0x0);

            newAdjustParamForToneCurve();


            System.Console.WriteLine($"{DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff")}{"★★★★★★★★★★★ start フィルターモードの初期設定"}");

            //grid settings
            initComSettingItem();

            // The filter mode is chosen from the item, the load filter mode and the current
            // settings combo. Right after, eProcessMode is overwritten with the mode the caller
            // passed in.
            m_MultiCtrlMid.FilterMode = BusinessLogic.InitFilterMode(m_item, ref this.mX3fSettingClickFilterMode, eFileLoadFilterMode, FilterMode, m_AdjustParam, m_MultiCtrlMid.cmbSetting.SelectedText);
            initFullResStatus();

            m_AdjustParam.eProcessMode = (EProcessMode)(ushort)ssEProcessMode;

            //環境設定から取得したら、調整パレット、ガイドにも反映しておく
            System.Console.WriteLine($"{DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff")}{"★★★★★★★★★★★ start #1313 環境設定から取得したら、調整パレット、ガイドにも反映しておく"}");
            // The picker mode depends on the process mode just stored and on the capability data,
            // so it must come after both.
            m_eSelfAdjMode = revParam.getPickerStatus(this.m_AdjustParam.eProcessMode, m_Capability);
            this.changedPickerMode();

            //v6.5.1.1 高感度編集 //v6.8.2.1 高感度編集のマージ
            //セクションの情報を取得する
            System.Console.WriteLine($"{DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff")}{"★★★★★★★★★★★ start セクション情報の取得"}");
            // Sets m_eColorSection and m_eMonoSection, which are copied into the parameter
            // interface object right below.
            this.setX3FSection((EProcessMode)(ushort)ssEProcessMode);

            //いったんわける
            AdjustmentParametersIF tmpAdjParamIF = null;
            if (EmFileType.NON == m_item.imageFileInfoItem.imageFileInfo.FileType)
            {
                tmpAdjParamIF = new AdjustmentParametersIF(m_item.imageFileInfoItem.imageFileInfo);
            }
            else
            {
                tmpAdjParamIF = new AdjustmentParametersIF(m_item.imageFileInfoItem.imageFileInfo);
            }
            tmpAdjParamIF.eColorSec = m_eColorSection;
            tmpAdjParamIF.eMonoSec = m_eMonoSection;

            // 2014.09.03 TIFF のセーブガードを解除
            // TIFF の時だけ Preview を表示させる処置を除去 ( 2023.02.20 )
            // TIFF の時だけ Preview を表示させる処置を設定 ( 2023.03.09 )
            if ((m_item.imageFileInfoItem.imageFileInfo.getImageLimitStatus() == false) || BusinessLogic.IsTiff16bit(m_item.imageFileInfoItem.imageFileInfo))
            {
                //Dataが無い時は何も表示しないようにする
                m_MultiCtrlMid.Enabled = false;
            }
            else
            {
                m_MultiCtrlMid.Enabled = true;
            }
            //グリッド表示を今の解像度に合わせて初期化
            //Manager-> FileData -> AdjustmentParametersFloatを作成
            System.Console.WriteLine($"{DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff")}{"★★★★★★★★★★★ start getAdjustmentParametersFirstGeneration"}");
            // Fills m_AdjustParam using the chosen filter mode and the selected setting text. The
            // next call fills a separate custom-mode set with an empty setting name, reusing the
            // same interface object.
            m_mainProcess.getAdjustmentParametersFirstGeneration(m_MultiCtrlMid.FilterMode, m_reviewWindowNo, m_MultiCtrlMid.cmbSetting.SelectedText, tmpAdjParamIF, ref m_AdjustParam);

            System.Console.WriteLine($"{DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff")}{"★★★★★★★★★★★   end getAdjustmentParametersFirstGeneration"}");

            //顔C-PID調整用の構造体作成
            m_mainProcess.getAdjustmentParametersFirstGeneration(EmFilterMode.CUSTOM_MODE, m_reviewWindowNo, String.Empty, tmpAdjParamIF, ref m_AdjustParamCustom);

            //----------------------
            //カラーモードにあわせて色調を変える
            setColorModeOfView(m_AdjustParam.eColorSpace);



            //DNG or JPEGであれば拡張子 番号情報だけ更新
            if ((m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.JPEG) ||
                (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG))
            {
                // The top version word selects the data-format call. For 0x07 the v7 variant is
                // used. For 0x08 and all other values, byte 2 of IFD entry 524431 is read as a
                // flag: it is true when that byte is nonzero.
                if (pusVal[0] == 0x08)
                {
                    //拡張子番号の反映
                    IfdEntry ifdEntryValue = (imageFileInfo.IfdInfo.list.ContainsKey(524431)) ? imageFileInfo.IfdInfo.list[524431] : null;

                    //2012/02/20 2.4.0対応
                    m_MultiCtrlLeft.ctmCmbAspectSetting1.SetImageInfoDataFormatDNG(((byte)ifdEntryValue.Value[2] > 0), m_item.imageFileInfoItem.imageFileInfo.FileType, m_item.imageFileInfoItem.imageFileInfo.DataFormat);
                }
                else if (pusVal[0] == 0x07)
                {
                    m_MultiCtrlLeft.ctmCmbAspectSetting1.SetImageInfoDataFormatDNGv7(m_item.imageFileInfoItem.imageFileInfo.FileType, m_item.imageFileInfoItem.imageFileInfo.DataFormat);
                }
                else
                {
                    //拡張子番号の反映
                    IfdEntry ifdEntryValue = (imageFileInfo.IfdInfo.list.ContainsKey(524431)) ? imageFileInfo.IfdInfo.list[524431] : null;

                    m_MultiCtrlLeft.ctmCmbAspectSetting1.SetImageInfoDataFormatDNG(((byte)ifdEntryValue.Value[2] > 0), m_item.imageFileInfoItem.imageFileInfo.FileType, m_item.imageFileInfoItem.imageFileInfo.DataFormat);
                }
            }
            else
            {
                m_MultiCtrlLeft.ctmCmbAspectSetting1.SetImageInfoDataFormat(m_item.imageFileInfoItem.imageFileInfo.DataFormat);//v7 WinAPI化

            }

            // b_FirstLoad_SkipVisu is true when checkFuncImage returns false. It controls the
            // initial update, the guide setup and the palette reset block further down.
            bool b_FirstLoad_SkipVisu = (!m_mainProcess.checkFuncImage());
            UpdateReviewWindowInitial(b_FirstLoad_SkipVisu);

            // The shared palette and its adjust-mode panel are picked up only when the global
            // palette already exists.
            if (PaletteParam.Palette1 != null)
            {
                palette1 = PaletteParam.Palette1;
                pnlAdjustMode = palette1.PnlAdjustMode;
            }

            //---------- 20211214 DTA----
            //多段撮影初期化
            multipleStepFileNo();
            //---------------------------

            m_eRevWindowSts = E_RevWindowStatus.E_REVWINDOW_INITIALIZED;
            LanveNorUtility.Log("m_eRevWindowSts[" + m_eRevWindowSts.ToString() + "]", false);   // ログ追加

            // The backup starts from the current parameters, and all six ulFieldPresents words on
            // it are set to zero.
            m_AdjustParamBackup = m_AdjustParam.clone();

            //協調動作防止
            m_AdjustParamBackup.ulFieldPresents0 = (UInt32)0;
            m_AdjustParamBackup.ulFieldPresents1 = (UInt32)0;
            m_AdjustParamBackup.ulFieldPresents2 = (UInt32)0;
            m_AdjustParamBackup.ulFieldPresents3 = (UInt32)0;
            m_AdjustParamBackup.ulFieldPresents4 = (UInt32)0;
            m_AdjustParamBackup.ulFieldPresents5 = (UInt32)0;
            //---------------ガイド表示--------------------
            initGuideParam(b_FirstLoad_SkipVisu);

            //---------------カメラ合わせ----------
            //カメラ初期値保存
            // 正解イメージボタン、元に戻す機能追加対応
            if (m_clsAdjustParam_forCaptReset != null)
            {
                // Any earlier reset snapshot is disposed before a new empty one is created, so
                // repeated initialization does not keep two snapshots.
                m_clsAdjustParam_forCaptReset.Dispose();
                m_clsAdjustParam_forCaptReset = null;
            }
            this.m_clsAdjustParam_forCaptReset = new ClassAdjustmentParameters();
            //DNG or JPEGであれば処理追加
            if (((m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG) ||
                (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.JPEG)))
            {
                //2023.02.27 パレットの未適用の際の初期化処理追加
                StructAdjustmentParametersFloat reCaptStutucturFloat = new StructAdjustmentParametersFloat();
                // For DNG and JPEG the snapshot is read from the file header into a float struct.
                // The process mode is set on that struct before the header read. Other types use
                // the camera adjustment info instead.
                reCaptStutucturFloat.eProcessMode = (int)m_AdjustParam.eProcessMode;

                m_mainProcess.getAdjustmentParametersFromHeader(tmpAdjParamIF, ref reCaptStutucturFloat);
                SetAdjustmentParametersUI.AdjustmentParametersStructFloatDataToClassData(m_clsAdjustParam_forCaptReset, reCaptStutucturFloat, m_Capability);
            }
            else if (EmFileType.NON == m_item.imageFileInfoItem.imageFileInfo.FileType)
            {
                SetAdjustmentParametersUI.getCameraAdjustInfo(Item.imageFileInfoItem.imageFileInfo, ref m_clsAdjustParam_forCaptReset);
            }
            else
            {
                SetAdjustmentParametersUI.getCameraAdjustInfo(Item.imageFileInfoItem.imageFileInfo, ref m_clsAdjustParam_forCaptReset);
            }
            // The interface object is disposed here because the header read above is its last use.
            tmpAdjParamIF.Dispose();

            //-----------------------------------
            if (b_FirstLoad_SkipVisu == true)
            {
                // m_bActiveUninitialized is a one-shot flag: it is cleared before activating the
                // window, so this branch runs at most once per set.
                if (this.m_bActiveUninitialized == true)
                {
                    this.m_bActiveUninitialized = false;
                    this.changeActiveWindow(eFileLoadFilterMode);
                }
                // アクティブが決定しているならここ
                else
                {
                    //本当はパレットが開かれていた時に行いたい処理だが
                    //この段階ではどのウインドウが開かれているか調べるのが困難なので障害にならない範囲内で
                    //すべてのウインドウに実施して後から分別する

                    //色調整
                    if (PaletteParam.Palette1 != null
                        && PaletteParam.Palette1.PnlColorMode != null)
                    {
                        PaletteParam.Palette1.PnlColorMode.usWindowID = this.m_reviewWindowNo;
                        PaletteParam.Palette1.PnlColorMode.clearSliderValue();
                    }
                    //まんなか
                    if (PaletteParam.Palette1 != null
                        && PaletteParam.Palette1.PnlTotalAdjust != null)
                    {
                        PaletteParam.Palette1.PnlTotalAdjust.usWindowID = this.m_reviewWindowNo;
                        PaletteParam.Palette1.PnlTotalAdjust.clearPrevValue();
                    }

                    if (PaletteParam.Palette1 != null
                        && PaletteParam.Palette1.PnlWhiteBalance != null)
                    {
                        PaletteParam.Palette1.PnlWhiteBalance.usWindowID = this.m_reviewWindowNo;
                        PaletteParam.Palette1.PnlWhiteBalance.clearPrevValue();
                    }
                    //柔軟ダイレクトパレットのトーンカーブと共用                        
                    if (PaletteParam.Palette1 != null
                        && PaletteParam.Palette1.PnlColorAdjust != null)
                    {
                        PaletteParam.Palette1.PnlColorAdjust.usWindowID = this.m_reviewWindowNo;
                        PaletteParam.Palette1.PnlColorAdjust.clearPrevColor();
                    }//レビューウィンドウ毎に管理が必要
                    if (PaletteParam.Palette1 != null
                        && PaletteParam.Palette1.PnlToneCurve != null)
                    {
                        PaletteParam.Palette1.PnlToneCurve.usWindowID = this.m_reviewWindowNo;
                        PaletteParam.Palette1.PnlToneCurve.clearPrevStatus();
                    }
                    this.changeActiveWindow(eFileLoadFilterMode);
                }
            }

            //-----------Ruler----------
            if (this.pnlRulerUpper.Visible == true || this.pnlRulerLeft.Visible == true)
            {
                this.pnlRulerLeft.Refresh();
                this.pnlRulerUpper.Refresh();
            }
            eRulerMode = RevWindowPreference.eRulerMode;

            lblReviewUpper.Text = m_item.Text;
            // The undo/redo history for this window's slot is cleared, so undo cannot step back
            // past the newly loaded file.
            m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].undoRedo.ClearHistoy();
            // レビューパレットテーブル初期化
            PaletteParam.setOriginalValuePalettePanelItem(m_clsAdjustParam_forCaptReset.eColorMode, m_clsAdjustParam_forCaptReset.eWhiteBalancePreset);
            PaletteParam.setOriginalValuePalettePanelColorSlider(m_clsAdjustParam_forCaptReset.srColorModeEffectSlider.slNum, m_clsAdjustParam_forCaptReset.srColorModeEffectSlider.slDen);
            PaletteParam.eOriginalValuePalettePanelItemDuoTone = m_clsAdjustParam_forCaptReset.eDuoTonePreset;

            m_MultiCtrlLeft.ctmCmbAspectSetting1.OrigAspectRatioEnum = m_clsAdjustParam_forCaptReset.eAspectRatio;

            // 2016.12.07 除霧強度対応 都度表示位置が異なるため位置調整
            this.setLocationAndClientSize();

            updateRevItemInfo();

            //プレビュー解像度が1:1の場合, DRAWペイントの場合, 表示ウィンドウサイズが800*800未満の場合の補正
            this.item_valueChanged(null, null);

            //8の比率が保存できない画像の場合、X3F保存しない設定にする
            if (eFileLoadFilterMode == BusinessLogic.emumFileLoadFilterMode.PIC_SAVE_SAME_JPEG_TIFF)
            {
                // With the PIC_SAVE_SAME_JPEG_TIFF load mode, X3F saving is turned off for this
                // window.
                this.btnX3fSaveDisable = true;
            }


            //REVファイルウォッチャー初期化
            if (m_RevItemWatcher != null)
            {
                // An existing watcher has raising turned off and both handlers removed before it
                // is disposed. Re-initialization therefore never leaves two watchers, or duplicate
                // handlers, on the folder.
                m_RevItemWatcher.EnableRaisingEvents = false;
                m_RevItemWatcher.Deleted -= new FileSystemEventHandler(revItemWatcher_Deleted);
                m_RevItemWatcher.Renamed -= new RenamedEventHandler(revItemWatcher_Renamed);
                m_RevItemWatcher.Dispose();
                m_RevItemWatcher = null;
            }

            // A watcher is created only when the item's folder exists. Otherwise m_RevItemWatcher
            // stays null.
            if (Directory.Exists(Item.FilePath))
            {
                m_RevItemWatcher = new FileSystemWatcher();
                m_RevItemWatcher.Path = Item.FilePath;
                m_RevItemWatcher.Filter = "";
                m_RevItemWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess;
                m_RevItemWatcher.Deleted += new FileSystemEventHandler(revItemWatcher_Deleted);
                m_RevItemWatcher.Renamed += new RenamedEventHandler(revItemWatcher_Renamed);
                // SynchronizingObject is set to this form, so Deleted and Renamed events are
                // raised on the UI thread and the handlers can call Close directly.
                m_RevItemWatcher.SynchronizingObject = this;
                m_RevItemWatcher.EnableRaisingEvents = true;
            }

        }

        private void revItemWatcher_Renamed(object sender, RenamedEventArgs e)
        {
            // The handler scans every review window slot, not just this window. A rename seen by
            // one window's watcher can close any other window showing the same file.
            MainProcess m_main = MainProcess.getInstance();

            ReviewWindowInfoItem[] reviewWindowInfoArray = m_main.reviewWindowInfoManagement.reviewWindowInfoItemArray;
            foreach (ReviewWindowInfoItem r in reviewWindowInfoArray)
            {
                if (r.ReviewWindowForm != null)
                {
                    string filename = ((ReviewWindow)r.ReviewWindowForm).imageFileInfo.FileName;
                    // The window is closed only when its file name equals the old path and that
                    // path no longer exists on disk. If a file is re-created under the old name,
                    // the window stays open.
                    if ((e.OldFullPath.Equals(filename)) && (File.Exists(filename) == false))
                    {
                        ((ReviewWindow)r.ReviewWindowForm).Close();
                    }
                }
            }
        }

        /// <summary>
        /// Works like the rename handler but compares against the deleted path. The string
        /// comparison is ordinal and case-sensitive, so a path differing only in letter case does
        /// not match.
        /// </summary>
        private void revItemWatcher_Deleted(object sender, FileSystemEventArgs e)
        {
            MainProcess m_main = MainProcess.getInstance();

            ReviewWindowInfoItem[] reviewWindowInfoArray = m_main.reviewWindowInfoManagement.reviewWindowInfoItemArray;
            foreach (ReviewWindowInfoItem r in reviewWindowInfoArray)
            {
                if (r.ReviewWindowForm != null)
                {
                    string filename = ((ReviewWindow)r.ReviewWindowForm).imageFileInfo.FileName;
                    // The File.Exists check stops a window from closing when the file is present
                    // again by the time the event is handled.
                    if ((e.FullPath.Equals(filename)) && (File.Exists(filename) == false))
                    {
                        ((ReviewWindow)r.ReviewWindowForm).Close();
                    }
                }
            }
        }
    }
}
