/*
 * Runs MainProcess's adjustment-parameter operations. It computes automatic and colour-picker
 * values through the parameter manager and reads values from image headers, SPPA sections, custom
 * presets and camera settings. It exports and imports presets as XML, keeps a review window's undo
 * snapshot in step, builds a native GPU description for the developer and reads image file info.
 * The auto and picker paths share one flow: read model ID, process version, X3F version and
 * firmware from the file, select the matching capability record, call the manager, then fill field
 * counts on success. Shared state used here includes m_clsDllCapabilityDataList,
 * m_adjustmentParametersSettingFile, m_reviewWindowInfoManagement and m_block.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LanveNor.Common;
using LanveNor.Manager.VersionCheckManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ParameterManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;

namespace LanveNor.Main.MainProcess
{
    public partial class MainProcess
    {
        //*****************************************************************************
        // 機能    ：自動値設定
        // 関数名  ：getAutoAdjustmentParametersMainProcess
        // 引数    ：LanveNor.Manager.FileIOManager.ImageFileInfo fileInfo：イメージファイル情報
        //         ：IntPtr cpInputImage：画像データの設定ポインタ
        //         ：LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters adjustmentParameters：自動値を設定するInstance
        // 戻り値  ：0：成功、0以外：失敗
        //*****************************************************************************
        public int getAutoAdjustmentParametersMainProcess(ImageFileInfo fileInfo
            , IntPtr cpInputImage
            , ref ClassAdjustmentParameters clsAdjustmentParameters,
            funcPtrPercentage funcProgressBarCallBack
            , UInt32 uiDevelopingDesignation)
        {
            // The result is the manager's code or -1. It is -1 when file info or the capability
            // list is missing or empty, or when the manager returned 0 but no capability record
            // matched. errorCode keeps ERROR_CODE_C_14 throughout, so every log line and wrapped
            // exception from this method carries that code.
            int iRet = 0;
            String strModelID = "";
            ulong processVersion = 0;
            UInt32 x3fVersion = 0;
            String errorCode = ERROR_CODE_C_14;
            // The value given here is replaced below from the process mode. usCurrntInfo and
            // usCurrntInfoEx stay 0; they fill the two slots where getPickerAdjustmentParameters
            // passes a pixel position.
            E_SELF_ADJ selfadj = E_SELF_ADJ.E_SELF_ADJ_AUTO_COLOR;

            UInt16 usCurrntInfo = 0;
            UInt16 usCurrntInfoEx = 0;

            ClassDllCapabilityData classDllCapabilityData = null;
            try
            {
                // All three conditions must hold before anything is read from the file. If any
                // fails, the manager is never called, the result is -1, and the finally block logs
                // errorCode.
                if (fileInfo != null && m_clsDllCapabilityDataList != null && m_clsDllCapabilityDataList.Count != 0)
                {
                    String camFWVersion = null;

                    // An SL3 file is read through its first x3fDataList element, so that list must
                    // hold at least one entry; if it is empty the indexing throws and the catch
                    // below returns -1 through a rethrown LanveNorException.
                    if (fileInfo.FileType == EmFileType.FOVi )
                    {
                        //X3F処理
                        checkX3FFileVersion(fileInfo.x3fDataList[0], ref strModelID, ref processVersion, ref x3fVersion);
                        // Version data and firmware are both read from the same source: the first
                        // x3fDataList element for FOVi, and the file info itself for other types.
                        camFWVersion = getCamFWVersion(fileInfo.x3fDataList[0]);
                    }
                    else
                    {
                        // Every type other than FOVi, FOVb included, passes the whole fileInfo to
                        // the overloads instead of a list element.
                        checkX3FFileVersion(fileInfo, ref strModelID, ref processVersion, ref x3fVersion);
                        camFWVersion = getCamFWVersion(fileInfo);
                    }

                    //DLLの機能情報ファイルから現在モデルに合った情報を検索する
                    classDllCapabilityData = SelectDllCapabilityData.selectDllCapabilityData(clsDllCapabilityDataList, x3fVersion, strModelID, processVersion, camFWVersion, fileInfo.getImageLimitStatus());

                    //自動値を設定する
                    if (clsAdjustmentParameters.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
                    {
                        // Only E_PROCESS_MODE_COLOR selects the automatic colour mode; every other
                        // process mode, not only monochrome, falls to E_SELF_ADJ_AUTO_MONOCHROME.
                        selfadj = E_SELF_ADJ.E_SELF_ADJ_AUTO_COLOR;
                    }
                    else
                    {
                        selfadj = E_SELF_ADJ.E_SELF_ADJ_AUTO_MONOCHROME;
                    }

                    // The manager is called even when selection returned null. That null is acted
                    // on only afterwards, and only if the manager reported success.
                    iRet = m_clsParameterManager.getAutoAdjustmentParameters(clsAdjustmentParameters
                          , classDllCapabilityData
                          , cpInputImage
                          , selfadj
                          , usCurrntInfo
                          , usCurrntInfoEx
                          , funcProgressBarCallBack
                          , uiDevelopingDesignation);

                    // Field counts are filled only when the manager returns 0. Any other code,
                    // such as 1, is returned to the caller unchanged and SetNumberOfFields is
                    // skipped.
                    if (iRet == 0)
                    {
                        if (classDllCapabilityData == null)
                        {
                            // Example: the manager returns 0 but selectDllCapabilityData found no
                            // record, so the result becomes -1 and the finally block logs
                            // errorCode.
                            iRet = -1;
                        }
                        else
                        {
                            SetAdjustmentParameters.SetNumberOfFields(clsAdjustmentParameters);
                        }
                    }
                }
                else
                {
                    iRet = -1;
                }
            }
            catch (LanveNorException e)
            {
                // Exceptions that are already LanveNorException are rethrown as they are.
                // Any other exception is wrapped with errorCode and thrown again, so this method
                // never returns -1 for an exception.
                throw e;
            }
            catch (Exception e)
            {
                // Setting -1 first lets the finally block log errorCode while the wrapped
                // exception leaves the method.
                iRet = -1;
                LanveNorException.throwDortanexException(e, ref errorCode);
            }
            finally
            {
                // 1 is treated as a non-error result alongside 0, so a manager return of 1 is
                // neither logged nor turned into -1.
                if (iRet != 0 && iRet != 1)
                {
                    logOut(errorCode);
                }
            }
            return iRet;
        }

        //*****************************************************************************
        // 機能    ：エクスポート
        // 関数名  ：export
        // 引数    ：string xmlPath：保存先
        // 戻り値  ：0：正常　0以外は異常
        //*****************************************************************************
        public int export(string xmlPath)
        {
            int iRet = 0;

            // Writes the presets currently held by m_adjustmentParametersSettingFile to xmlPath.
            // Nothing from this call is checked, so the method always returns 0.
            m_adjustmentParametersSettingFile.writeSettingXml(xmlPath);

            return iRet;
        }

        //*****************************************************************************
        // 機能    ：インポート
        // 関数名  ：import
        // 引数    ：String xmlPath 取得するファイル
        //           CustomAdjust customAdjust  取得するカスタム値データ
        // 戻り値  ：0：正常
        //         ：-1：異常
        //*****************************************************************************
        public int import(string xmlPath, ref CustomAdjust customAdjust)
        {
            int iRet = 0;

            // getAdjustmentParameters fills customAdjust through the ref and reports success as a
            // bool; false becomes -1 and true leaves 0.
            if (!m_adjustmentParametersSettingFile.getAdjustmentParameters(xmlPath, ref customAdjust))
            {
                iRet = -1;
             }
            return iRet;
        }

        //*****************************************************************************
        // 機能    ：現像パラメータを取得する
        // 関数名  ：getCustomAdjustmentParameters
        // 引数    ：String customName：現像パラメータの名称
        //         ：LanveNor.Manager.FileIOManager.ImageFileInfo imageFileInfo イメージファイル情報
        //           StructAdjustmentParametersFloat stAdjustment現像パラメータ
        // 戻り値  ：無し
        //*****************************************************************************
        private void getCustomAdjustmentParameters(String customName, ImageFileInfo imageFileInfo, ref StructAdjustmentParametersFloat stAdjustment)
        {
            //sppaファイル、brirerel12ファイルの場合はファイルヘッダから取得する
            if (imageFileInfo.FileType == EmFileType.DNG ||
                     imageFileInfo.FileType == EmFileType.DNG)
            {
                // DNG files always take values from the file's own XML through
                // AdjustmentParametersBrirerelXmlToStructFloatData, with no custom-name lookup.
                // Types other than DNG, FOVb and FOVi fall through every branch and leave
                // stAdjustment as the caller passed it.
                SetAdjustmentParametersXml.AdjustmentParametersBrirerelXmlToStructFloatData(imageFileInfo, ref stAdjustment);
            }
            else if (imageFileInfo.FileType == EmFileType.FOVb ||
                     imageFileInfo.FileType == EmFileType.FOVi)
            {
                // The localized "no title" label is the name that means no preset was chosen. When
                // no text entry exists, the label becomes "", so only an empty customName then
                // counts as no preset.
                String strNameOriginal = StringTextUtility.GetStringText("E_STR_COMMON_SETTING_NOTITLE");
                StringTxtData stringText = PreferenceManager.getStringTxtData(strNameOriginal);
                if (stringText != null)
                {
                    strNameOriginal = stringText.Text;
                }
                else
                {
                    strNameOriginal = "";
                }

                // Any eProcessMode other than 1 goes to the colour branch, which mirrors this one
                // using conststag_X3F_Name and isMono false.
                if (stAdjustment.eProcessMode == 1) // 白黒処理形
                {
                    if ((customName == "") || (customName == strNameOriginal)) // カスタム値無し
                    {
                        //X3FファイルのMONOカスタム名称の取得
                        String strGetName = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_NameBW);
                        // Example: customName is "" and the stored monochrome name is "MyMono", so
                        // "MyMono" goes to getAdjustParamFromXML with isMono true. A stored name
                        // that is empty, null or the no-title label instead takes the file's XML
                        // values.
                        if ((strGetName == "") || (strGetName == null) || (strGetName == strNameOriginal))
                        {
                            SetAdjustmentParametersXml.AdjustmentParametersBrirerelXmlToStructFloatData(imageFileInfo, ref stAdjustment);
                        }
                        else
                        {
                            getAdjustParamFromXML(strGetName, true, imageFileInfo, ref stAdjustment);
                        }
                    }
                    else	// カスタム値選択
                    {
                        // An explicit name goes straight to the preset lookup, and that lookup
                        // does its own fallback when the name is not in bwList.
                        getAdjustParamFromXML(customName, true, imageFileInfo, ref stAdjustment);
                    }
                }
                else // カラー処理形
                {
                    if ((customName == "") || (customName == strNameOriginal))
                    {
                        //X3Fファイルのカラーカスタム名称の取得
                        String strGetName = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_Name);
                        // Same rule as the monochrome branch: a stored colour name that is empty,
                        // null or the no-title label means the file's XML values are used.
                        if ((strGetName == "") || (strGetName == null) || (strGetName == strNameOriginal))
                        {
                            SetAdjustmentParametersXml.AdjustmentParametersBrirerelXmlToStructFloatData(imageFileInfo, ref stAdjustment);
                        }
                        else
                        {
                            getAdjustParamFromXML(strGetName, false, imageFileInfo, ref stAdjustment);
                        }
                    }
                    else
                    {
                        getAdjustParamFromXML(customName, false, imageFileInfo, ref stAdjustment);
                    }
                }
            }
        }

        //*****************************************************************************
        // 機能    ：スポイト適用
        // 関数名  ：getPickerAdjustmentParameters
        // 引数    ：LanveNor.Manager.FileIOManager.ImageFileInfo fileInfo：イメージファイル情報
        //         ：IntPtr cpInputImage：画像データの設定ポインタ
        //         ：LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters adjustmentParameters：自動値を設定するInstance
        // 戻り値  ：0：成功、0以外：失敗
        //*****************************************************************************
        public int getPickerAdjustmentParameters(ImageFileInfo fileInfo
            , IntPtr cpInputImage
            , ref ClassAdjustmentParameters clsAdjustmentParameters,
            E_SELF_ADJ eType,
            UInt16 usPositionX,
            UInt16 usPositionY,
            funcProgressBarPtr progressBarCallBack)
        {
            // Follows the same flow and return rules as getAutoAdjustmentParametersMainProcess,
            // except that the caller picks eType and supplies a pixel position. The developing
            // designation is taken from clsAdjustmentParameters rather than from a parameter.
            int iRet = 0;
            String strModelID = "";
            ulong processVersion = 0;
            UInt32 x3fVersion = 0;
            String errorCode = ERROR_CODE_C_14;

            ClassDllCapabilityData classDllCapabilityData = null;
            try
            {
                if (fileInfo != null && m_clsDllCapabilityDataList != null && m_clsDllCapabilityDataList.Count != 0)
                {
                    // FirmWare取得
                    if (fileInfo.FileType == EmFileType.FOVi )
                    {    //X3F処理
                        // FOVi is again read through x3fDataList[0], so that list needs at least
                        // one element. An empty list throws, and the catch blocks below handle it.
                        checkX3FFileVersion(fileInfo.x3fDataList[0], ref strModelID, ref processVersion, ref x3fVersion);
                    }
                    else
                    {
                        checkX3FFileVersion(fileInfo, ref strModelID, ref processVersion, ref x3fVersion);
                    }

                    String camFWVersion = null;
                    // Firmware is chosen by the same FOVi test in a second branch, so both reads
                    // use the same source object.
                    if (fileInfo.FileType == EmFileType.FOVi )
                    {
                        camFWVersion = getCamFWVersion(fileInfo.x3fDataList[0]);
                    }
                    else
                    {
                        camFWVersion = getCamFWVersion(fileInfo);
                    }

                    //DLLの機能情報ファイルから現在モデルに合った情報を検索する
                    classDllCapabilityData = SelectDllCapabilityData.selectDllCapabilityData(clsDllCapabilityDataList, x3fVersion, strModelID, processVersion, camFWVersion, fileInfo.getImageLimitStatus());

                    // スポイト適用
                    funcPtrPercentage pfunc = new funcPtrPercentage((iPercentage, objData) => progressBarCallBack(iPercentage));
                    // pfunc adapts progressBarCallBack to funcPtrPercentage: the percentage is
                    // forwarded and the second argument is dropped. usPositionX and usPositionY
                    // fill the two slots that the auto path fills with zeros.
                    iRet = m_clsParameterManager.getAutoAdjustmentParameters(clsAdjustmentParameters
                          , classDllCapabilityData
                          , cpInputImage
                          , eType
                          , usPositionX
                          , usPositionY
                          , pfunc
                          , clsAdjustmentParameters.uiDevelopingDesignation);

                    if (iRet == 0)
                    {
                        if (classDllCapabilityData == null)
                        {
                            // As in the auto path, a missing capability record turns a successful
                            // manager call into -1, and the finally block logs it.
                            iRet = -1;
                        }
                        else
                        {
                            SetAdjustmentParameters.SetNumberOfFields(clsAdjustmentParameters);
                        }
                    }
                }
                else
                {
                    iRet = -1;
                }
            }
            catch (LanveNorException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                iRet = -1;
                LanveNorException.throwDortanexException(e, ref errorCode);
            }
            finally
            {
                // A result of 1 from the manager passes through unlogged, the same as 0.
                if (iRet != 0 && iRet != 1)
                {
                    logOut(errorCode);
                }
            }
            return iRet;
        }

        //*****************************************************************************
        // 機能    ：エクスポートポップアップに渡しパラメータを取得する
        // 関数名  ：setCustomAdjustColorEntry
        // 引数    ：String customName：カスタムパラメータ名称
        //           ClassAdjustmentParameters adjustmentParameters：取得した値
        // 戻り値　：CustomAdjustColorEntry customAdjustEntry：カスタムパラメータ
        //*****************************************************************************
        public void setCustomAdjustColorEntry(String customName, ClassAdjustmentParameters clsAdjustmentParameters, ref CustomAdjustColorEntry colorEntry)
        {
            // Conversion runs in two steps: the class is flattened into a float struct, then the
            // struct is written into colorEntry for the export popup. colorEntry is filled in
            // place through the ref.
            StructAdjustmentParametersFloat stAdjustmentParameters = new StructAdjustmentParametersFloat();
            SetAdjustmentParametersUI.AdjustmentParametersStrucClassDataTotFloatData(clsAdjustmentParameters, ref stAdjustmentParameters);
            SetAdjustmentParametersXml.AdjustmentParametersStructDataToSettingXmlColorData(stAdjustmentParameters, ref colorEntry);
        }

        //*****************************************************************************
        // 機能    ：エクスポートポップアップに渡しパラメータを取得する
        // 関数名  ：setCustomAdjustBwEntry
        // 引数    ：String customName：カスタムパラメータ名称
        //           ClassAdjustmentParameters clsAdjustmentFloatParameters：取得した値
        // 戻り値　：CustomAdjustBWEntry customAdjustEntry：カスタムパラメータ
        //*****************************************************************************
        public void setCustomAdjustBwEntry(String customName, ClassAdjustmentParameters clsAdjustmentParameters, ref CustomAdjustBWEntry BWEntry)
        {
            // Same two-step conversion as the colour version, but the float struct is written into
            // a CustomAdjustBWEntry for monochrome presets.
            StructAdjustmentParametersFloat stAdjustmentParameters = new StructAdjustmentParametersFloat();
            SetAdjustmentParametersUI.AdjustmentParametersStrucClassDataTotFloatData(clsAdjustmentParameters, ref stAdjustmentParameters);
            SetAdjustmentParametersXml.AdjustmentParametersStructDataToSettingXmlBWData(stAdjustmentParameters, ref BWEntry);
        }

        //*****************************************************************************
        // 機能    ：現像パラメータを取得する
        // 関数名  ：setAjustmentValue
        // 引数    ：int reviewWindowNo レビューウインドウ番号
        // 戻り値  ：0：成功、0以外：失敗
        //*****************************************************************************
        public int setAjustmentValue(int reviewWindowNo)
        {
            // Returns 0 after syncing, or -1 when reviewWindowNo lies outside 0 to
            // reviewwindowlimit-1 or the window holds no current parameters. Example: with a limit
            // of 4, window 4 gives -1 before any array access.
            int iRet = 0;
            String errorCode = ERROR_CODE_C_14;

            // If checkOldAdjustmentParameters returns false, a history entry may be pushed and the
            // snapshot is always re-cloned from the current values. If it returns true, only
            // UpdateTrimmingPos runs with the current values and the snapshot is kept.
            try
            {
                //指定したレビュアーウィンドウ番号の現像パラメータ取得
                if (0 <= reviewWindowNo && reviewWindowNo < m_reviewWindowInfoManagement.reviewwindowlimit)
                {
                    //レビュアーウィンドウ情報があるか？
                    if (m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters != null)
                    {
                        //Undo/Redoスタック情報をチェック
                        if (!m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].undoRedo.checkOldAdjustmentParameters(
                            m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters,
                            m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters))
                        {
                            //画像ファイルを開いて、最初にUndoスタックに積み込む情報があまりにも古いため
                            //Undoスタック情報に積んだ時の値と、レビューウインドウで保持している現像パラメータを比較して
                            //処理対象項目がNGのとき以外は直近に対して差分がありそうであるので通知
                            if (m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].undoRedo.getUndoStackListCount() == 0 ||
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.ulFieldPresents0 !=
                                  m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.ulFieldPresents0 ||
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.ulFieldPresents1 !=
                                  m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.ulFieldPresents1 ||
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.ulFieldPresents2 !=
                                  m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.ulFieldPresents2 ||
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.ulFieldPresents3 !=
                                  m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.ulFieldPresents3)
                            {
                                // Runs only when the undo stack is empty or any of the four
                                // presence masks differ. Before the push, the snapshot takes the
                                // current masks with their Org copies, loupe-lock rectangle,
                                // trimming edges, aspect ratio, width and height. The pushed entry
                                // therefore keeps the older adjustment values but the current
                                // masks and geometry. Example: on the first edit after opening,
                                // the stack is empty, so a push always happens.
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.ulFieldPresents0 = m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.ulFieldPresents0;
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.ulFieldPresents0Org = m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.ulFieldPresents0Org;
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.ulFieldPresents1 = m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.ulFieldPresents1;
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.ulFieldPresents1Org = m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.ulFieldPresents1Org;
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.ulFieldPresents2 = m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.ulFieldPresents2;
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.ulFieldPresents2Org = m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.ulFieldPresents2Org;
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.ulFieldPresents3 = m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.ulFieldPresents3;
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.ulFieldPresents3Org = m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.ulFieldPresents3Org;
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.rcLoupeLockImagePixel = m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.rcLoupeLockImagePixel;
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.usTrimmingLeft = m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.usTrimmingLeft;
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.usTrimmingTop = m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.usTrimmingTop;
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.usTrimmingRight = m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.usTrimmingRight;
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.usTrimmingBottom = m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.usTrimmingBottom;
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.eAspectRatio = m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.eAspectRatio;
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.usWidth = m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.usWidth;
                                // After this block, whether or not a push happened, the snapshot
                                // is replaced by a clone of the current parameters. The next call
                                // then compares against the values shown now, not against the
                                // object just pushed.
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters.usHeight = m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.usHeight;
                                // Undo/Redoスタックに保持する
                                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].undoRedo.AddHistoy(m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters);
                            }

                            //保存先のUndo/Redoスタックに保持した値を更新する
                            m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters =
                                 m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters.clone();
                        }
                        else
                        {
                            //Undoスタックに保存した最新情報のOld値を参照
                            //現在表示値と比べて、トリミング情報のみ違う場合（回転・反転にて変動）
                            //回転・反転にて値が違い、かつ差分がトリミング情報だけだったとき
                            //Undoスタックの情報を更新する処理を行わない
                            m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].undoRedo.UpdateTrimmingPos(m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAdjustmentParameters);
                        }
                    }
                    else
                    {
                        // The index was in range but the window has no current parameters, so
                        // nothing is compared and -1 is logged.
                        iRet = -1;
                    }
                }
                else
                {
                    iRet = -1;
                }
            }
            catch (LanveNorException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                iRet = -1;
                LanveNorException.throwDortanexException(e, ref errorCode);
            }
            finally
            {
                // Unlike the auto and picker methods, only 0 counts as success here, so every
                // nonzero result is logged.
                if (iRet != 0)
                {
                    logOut(errorCode);
                }
            }
            return iRet;
        }

        // 現象パラメータの取得
        private void getAdjustParamFromXML(String customName, bool isMono, ImageFileInfo imageFileInfo, ref StructAdjustmentParametersFloat stAdjustment)
        {
            // The loop does not stop at the first match, so every entry whose key equals
            // customName is applied in enumeration order. bFlag records whether any entry matched
            // at all.
            bool bFlag = false;

            if (isMono)
            {
                // Monochrome lookups search only bwList and colour lookups only colorList, so a
                // name saved as a colour preset is not found when isMono is true.
                foreach (System.Collections.Generic.KeyValuePair<string, CustomAdjustBWEntry> keyValue in m_adjustmentParametersSettingFile.customAdjust.bwList)
                {
                    if (customName == keyValue.Key)
                    {
                        SetAdjustmentParametersXml.AdjustmentParametersSettingXmlBWToStructFloatData(keyValue.Value, imageFileInfo, ref stAdjustment);
                        bFlag = true;
                    }
                }
            }
            else
            {
                foreach (System.Collections.Generic.KeyValuePair<string, CustomAdjustColorEntry> keyValue in m_adjustmentParametersSettingFile.customAdjust.colorList)
                {
                    if (customName == keyValue.Key)
                    {
                        SetAdjustmentParametersXml.AdjustmentParametersSettingXmlColorToStructFloatData(keyValue.Value, imageFileInfo, ref stAdjustment);
                        bFlag = true;
                    }
                }
            }
            // A name not found in the custom list is compared with the localized "camera original"
            // label. If it matches, the camera's own settings are used; otherwise the file's BRIREREL
            // XML values are used.
            if (!bFlag)
            {
                // If either text lookup fails, strGetName stays "", and only an empty customName
                // then matches the camera-original case.
                String strGetName = "";
                String strNameCameraOriginal = StringTextUtility.GetStringText("E_STR_COMMON_SETTING_ORIGINAL");
                if (strNameCameraOriginal != null)
                {
                    StringTxtData stringTxtData = PreferenceManager.getStringTxtData(strNameCameraOriginal);
                    if (stringTxtData != null)
                    {
                        strGetName = stringTxtData.Text;
                    }
                }
                if (customName == strGetName)	// カメラオリジナルの場合
                {
                    // The camera-original path builds a fresh ClassAdjustmentParameters from the
                    // file's camera info. It then converts that object into stAdjustment through
                    // the same class-to-float routine used for export.
                    ClassAdjustmentParameters clAdjustParam = new ClassAdjustmentParameters();
                    SetAdjustmentParametersUI.getCameraAdjustInfo(imageFileInfo, ref clAdjustParam);
                    SetAdjustmentParametersUI.AdjustmentParametersStrucClassDataTotFloatData(clAdjustParam, ref stAdjustment);
                }
                else
                {
                    // The fallback: the name is unknown and is not the camera-original label, so
                    // the file's XML values are used.
                    SetAdjustmentParametersXml.AdjustmentParametersBrirerelXmlToStructFloatData(imageFileInfo, ref stAdjustment);
                }
            }
        }

        /// <summary>
        /// Fills stAdjustParam from the file header. FOVb files with version 262144 or higher, and
        /// every FOVi file whatever its version, run the Common reader and then FromHeader. Older
        /// FOVb files use the V3 reader and all other types the JpegTiff reader. Where both readers
        /// set a field, the FromHeader value remains. The result is always 0 cast to EmMainReturn.
        /// </summary>
        public EmMainReturn getAdjustmentParametersFromHeader(AdjustmentParametersIF IfParam, ref StructAdjustmentParametersFloat stAdjustParam)
        {
            int iRet = 0;
            if (EmFileType.FOVb == IfParam.cFileInfo.FileType ||
                EmFileType.FOVi == IfParam.cFileInfo.FileType)
            {
                if(262144 <= IfParam.cFileInfo.version ||
                   IfParam.cFileInfo.FileType == EmFileType.FOVi)
                {
                    SetAdjustmentParametersFileIO.AdjustmentParametersFileIOToStructFloatDataV4Common(IfParam.cFileInfo, ref stAdjustParam);
                    SetAdjustmentParametersFileIO.AdjustmentParametersFileIOToStructFloatDataV4FromHeader(IfParam.cFileInfo, ref stAdjustParam);
                }
                else
                {
                    SetAdjustmentParametersFileIO.AdjustmentParametersFileIOToStructFloatDataV3(IfParam.cFileInfo, ref stAdjustParam);
                }
            }
            else
            {
                SetAdjustmentParametersFileIO.AdjustmentParametersFileIOToStructFloatDataJpegTiff(IfParam.cFileInfo, ref stAdjustParam);
            }

            return (EmMainReturn)iRet;
        }

        /// <summary>
        /// Returns OTHER_ERROR for types other than FOVb and FOVi, and for FOVb below version
        /// 262144. It also returns OTHER_ERROR when the directory holds no entry of type "SPPA".
        /// Otherwise it fills stAdjustParam and returns OK.
        /// </summary>
        public EmMainReturn getAdjustmentParametersFromSppa(AdjustmentParametersIF IfParam, ref StructAdjustmentParametersFloat stAdjustParam)
        {
            EmMainReturn iRet = EmMainReturn.OTHER_ERROR;

            if (EmFileType.FOVb != IfParam.cFileInfo.FileType &&
                EmFileType.FOVi != IfParam.cFileInfo.FileType)
            {
                return iRet;
            }

            if (262144 <= IfParam.cFileInfo.version ||
                    IfParam.cFileInfo.FileType == EmFileType.FOVi)
            {
                // The loop does not stop at the first "SPPA" entry; with two such entries, both
                // readers run twice with the same IfParam.
                foreach (DirectorySectionEntry findEntry in IfParam.cFileInfo.Directory.entry)
                {
                    if (findEntry.Type.CompareTo("SPPA") == 0)
                    {
                        SetAdjustmentParametersFileIO.AdjustmentParametersFileIOToStructFloatDataV4Common(IfParam.cFileInfo, ref stAdjustParam);
                        SetAdjustmentParametersFileIO.AdjustmentParametersFileIOToStructFloatDataV4FromSppa(IfParam, ref stAdjustParam);
                        iRet = EmMainReturn.OK;
                    }
                }
            }

            return iRet;
        }

        //*****************************************************************************
        // 機能    ：現像処理で使用するGPU情報構造体を返却する
        // 関数名  ：getGPUCardStructre
        // 返却値  ：GPU情報構造体 IntPtr
        // 引数    ：
        // 戻り値  ：
        //*****************************************************************************
        public IntPtr getGPUCardStructre()
        {
            // Returns IntPtr.Zero when getSelectGPUInfo reports a negative result. Otherwise it
            // returns an AllocHGlobal block holding a SAVED_GPU_CARD whose three string fields
            // point to separate CoTaskMem buffers.
            IntPtr GPUInfo = IntPtr.Zero;

            
            int iDeviceId = 0;
            string pDeviceName = null;
            string pDriverVersion = null;
            string pPlatformVersion = null;
            string pPlatformVendor = null;
            UInt16 usVRAMSize = 0;
	        int iPlatformId = 0;

            if (PreferenceManager.getSelectGPUInfo(ref iDeviceId, ref pDeviceName, ref pDriverVersion, ref usVRAMSize, ref iPlatformId, ref pPlatformVendor, ref pPlatformVersion) < 0)
            {
                return GPUInfo;
            }

            SAVED_GPU_CARD stGPUinfo = new SAVED_GPU_CARD();

            // The int device and platform IDs are narrowed to Char. In an unchecked context only
            // the low 16 bits are kept.
            stGPUinfo.cDeviceId = (Char)iDeviceId;
            Char[] arryDriverVersion = new Char[64];
            // Marshal.SizeOf(typeof(Char)) is 1 because char marshals as a one-byte ANSI char by
            // default, so the three buffers are 64, 256 and 256 bytes. Example: a 10-byte encoded
            // driver version first zeroes bytes 0 to 10 from a fresh zero array, then overwrites
            // bytes 0 to 9, leaving byte 10 as the terminator.
            stGPUinfo.pDriverVersion = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(Char)) * arryDriverVersion.Length);
            byte[] array1 = System.Text.Encoding.GetEncoding(ClassImageProcessingConst.iGetEncodingCode).GetBytes(pDriverVersion);
            Marshal.Copy(new byte[Marshal.SizeOf(typeof(Byte)) * arryDriverVersion.Length], 0, stGPUinfo.pDriverVersion, array1.Length + 1);
            Marshal.Copy(array1, 0, stGPUinfo.pDriverVersion, array1.Length);

            stGPUinfo.usVRAMSize = usVRAMSize;

            //	iPlatformId
            stGPUinfo.cPlatformId = (char)iPlatformId;
            Char[] arryPlatformVersion = new Char[256];
            // The platform version follows the same zero-then-copy pattern in a 256-byte buffer,
            // encoded with the same code page constant.
            stGPUinfo.pPlatformVersion = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(Char)) * arryPlatformVersion.Length);
            byte[] array2 = System.Text.Encoding.GetEncoding(ClassImageProcessingConst.iGetEncodingCode).GetBytes(pPlatformVersion);
            Marshal.Copy(new byte[Marshal.SizeOf(typeof(Byte)) * arryPlatformVersion.Length], 0, stGPUinfo.pPlatformVersion, array2.Length + 1);
            Marshal.Copy(array2, 0, stGPUinfo.pPlatformVersion, array2.Length);

            //	ClPlatformVendor
            Char[] arryPlatformVendor = new Char[256];
            // The platform vendor goes into its own 256-byte buffer the same way. It has no ID
            // field of its own.
            stGPUinfo.pPlatformVendor = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(Char)) * arryPlatformVendor.Length);
            byte[] array3 = System.Text.Encoding.GetEncoding(ClassImageProcessingConst.iGetEncodingCode).GetBytes(pPlatformVendor);
            Marshal.Copy(new byte[Marshal.SizeOf(typeof(Byte)) * arryPlatformVendor.Length], 0, stGPUinfo.pPlatformVendor, array3.Length + 1);
            Marshal.Copy(array3, 0, stGPUinfo.pPlatformVendor, array3.Length);

            // The struct, including its three pointers, is marshaled into new global memory.
            // Nothing here frees that block or the three string buffers, so the caller receives
            // all four allocations.
            IntPtr pp = Marshal.AllocHGlobal(Marshal.SizeOf(stGPUinfo));
            Marshal.StructureToPtr(stGPUinfo, pp, true);	

        	return pp;
         }

        //*****************************************************************************
        // 機能    ：イメージファイル情報取得
        // 関数名  ：getFileInfo
        // 引数    ：string fileName：イメージファイル名
        //           ImageFileInfoItem imageFileInfoItem：イメージファイル情報の格納先
        // 戻り値  ：0：成功、-1：失敗、-2：認証失敗
        //*****************************************************************************
        public int getFileInfo(String fileName, ImageFileInfoItem imageFileInfoItem)
        {
            // Returns -2 when readFileInfo reports NOT_SUPPORT and -1 when imageFileInfoItem is
            // null. Otherwise it returns 0, including when readFileInfo reports any status other
            // than OK or NOT_SUPPORT.
            int iRet = 0;
            EmReturn emReturn = EmReturn.OK;
            String errorCode = ERROR_CODE_C_14;
            try
            {
                if (imageFileInfoItem != null)
                {
                    // Common -> FileIO リーダーコメンド 引数設定 クラスを作成（このクラスの型はFileioのクラスと同じである必要）
                    imageFileInfoItem.imageFileInfo = new ImageFileInfo();
                    // イメージファイル情報をファイルよりイメージファイル情報クラスへ読み出します。
                    emReturn = m_fileIoManager.readFileInfo(fileName, imageFileInfoItem.imageFileInfo);
                    // A new ImageFileInfo is attached to the item before the read, so earlier info
                    // on the item is replaced even when the read fails.
                    if (emReturn != EmReturn.OK)
                    {
                        //認証失敗時 
                        if(EmReturn.NOT_SUPPORT == emReturn)
                        {
                            // The early return leaves iRet at 0, so the finally block does not log
                            // when this method returns -2.
                            return -2;
                        }
                    }
                }
                else
                {
                    // A null item skips the read entirely, and the finally block logs errorCode
                    // for it.
                    iRet = -1;
                }
            }
            catch (LanveNorException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                iRet = -1;
                LanveNorException.throwDortanexException(e, ref errorCode);
            }
            finally
            {
                if (iRet != 0)
                {
                    logOut(errorCode);
                }
            }
            return iRet;
        }

        //*****************************************************************************
        // 機能    ：イメージファイル生成
        // 関数名  ：saveImageFile
        // 引数    ：fileInfo：元画像
        //           outFileName：保存先ファイル名
        //           image：保存する画像情報
        //           param：IFD情報
        //           clAdjustParam：現像パラメータ
        // 戻り値  ：正常：０
        //         ：異常：０以外
        //*****************************************************************************
        public int saveImageFile(ImageFileInfo fileInfo, String outFileName, Image image, Ifd param, ClassAdjustmentParameters clAdjustParam, bool block)
        {
            // m_block is assigned first so that it holds the new value while the five-argument
            // overload runs. It stays set after that overload returns.
            m_block = block;

            return saveImageFile(fileInfo, outFileName, image, param, clAdjustParam);
        }
    }
}
