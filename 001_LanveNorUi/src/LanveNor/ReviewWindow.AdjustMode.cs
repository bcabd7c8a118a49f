/*
 * Switches a review window's adjustment mode between automatic and custom, and handles the aspect,
 * crop and zoom work that follows. Each mode button clears the window's undo/redo buffer and
 * reloads the shared m_AdjustParam, from the main process in auto mode or from a backup or named
 * setting in custom mode. It then stores a snapshot as the window's old parameters and has
 * BusinessLogic recompute the six field-presence masks from a pre-switch copy and a post-switch
 * copy. When the aspect field is flagged, changeAspectComboAndDisplayArea syncs the aspect combo
 * and recomputes the crop size. It may then call callMainProcessDecision, which uses
 * getParamCallDecision to derive the zoom rectangle and ratio before asking the main process for a
 * decision. Smaller helpers toggle the histogram warning, rebuild the X3f adjust menu items, sync
 * the aspect combo without user-action handling, and set the loupe context text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;

namespace LanveNor
{
	public partial class ReviewWindow : Form
	{
		/// <summary>
		/// Does nothing when the mid control is already in AUTO_MODE, so repeated clicks neither
		/// clear undo history nor request a new image. Window numbers are 1-based, so the undo
		/// buffer and the review window info array are indexed with m_reviewWindowNo - 1.
		/// </summary>
		public void buttonAdjustAuto()
		{
			if (this.m_MultiCtrlMid.FilterMode != EmFilterMode.AUTO_MODE)
			{
				m_mainProcess.clearUndoRedoBuffer(this.m_reviewWindowNo - 1);
				this.m_MultiCtrlMid.FilterMode = EmFilterMode.AUTO_MODE;
				if (this.pnlAdjustMode != null)
				{
					// In auto mode the adjust panel is disabled and rebound to the mid control; it
					// is skipped entirely when the panel has not been created.
					this.pnlAdjustMode.Enable = false;
					this.pnlAdjustMode.setControl(this.m_MultiCtrlMid);
				}
				// This copy is taken before getAdjustmentParameters overwrites m_AdjustParam by
				// ref. It supplies the aspect and trim values restored below and is the before
				// side of the field-presence comparison.
				ClassAdjustmentParameters classAdjustmentParameters = this.m_AdjustParam.clone();
				AdjustmentParametersIF ipAdjustmentParam = new AdjustmentParametersIF(this.m_item.imageFileInfoItem.imageFileInfo);
				m_mainProcess.getAdjustmentParameters(EmFilterMode.AUTO_MODE, this.m_reviewWindowNo, this.m_MultiCtrlMid.cmbSetting.SelectedText, ipAdjustmentParam, ref this.m_AdjustParam);
				// The aspect ratio and the four trimming edges are put back from the pre-switch
				// copy, so switching to auto keeps the current crop while every other value comes
				// from the auto set.
				this.m_AdjustParam.eAspectRatio = classAdjustmentParameters.eAspectRatio;
				this.m_AdjustParam.usTrimmingLeft = classAdjustmentParameters.usTrimmingLeft;
				this.m_AdjustParam.usTrimmingTop = classAdjustmentParameters.usTrimmingTop;
				this.m_AdjustParam.usTrimmingRight = classAdjustmentParameters.usTrimmingRight;
				this.m_AdjustParam.usTrimmingBottom = classAdjustmentParameters.usTrimmingBottom;
				// The snapshot is taken after the crop restore, so the window's stored old
				// parameters include the kept crop and the auto values.
				m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[this.m_reviewWindowNo - 1].clsOldAdjustmentParameters = this.m_AdjustParam.clone();
				// The interface object is needed only for the fetch above and is disposed here.
				ipAdjustmentParam.Dispose();
				// The after copy starts from the new values, and BusinessLogic writes its masks by
				// ref. The colour or mono variant is chosen by the process mode of the new
				// parameters.
				ClassAdjustmentParameters clsAdjustParamAfter = this.m_AdjustParam.clone();
				bool isResist = false;
				if (this.m_AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
				{
					isResist = BusinessLogic.UpdateFiledPresentsColor(classAdjustmentParameters, false, ref clsAdjustParamAfter, true);
				}
				else
				{
					isResist = BusinessLogic.UpdateFiledPresentsMono(classAdjustmentParameters, false, ref clsAdjustParamAfter, true);
				}
				// Only the six mask words are copied back; all other values in m_AdjustParam stay
				// as fetched and restored above.
				this.m_AdjustParam.ulFieldPresents0 = clsAdjustParamAfter.ulFieldPresents0;
				this.m_AdjustParam.ulFieldPresents1 = clsAdjustParamAfter.ulFieldPresents1;
				this.m_AdjustParam.ulFieldPresents2 = clsAdjustParamAfter.ulFieldPresents2;
				this.m_AdjustParam.ulFieldPresents3 = clsAdjustParamAfter.ulFieldPresents3;
				this.m_AdjustParam.ulFieldPresents4 = clsAdjustParamAfter.ulFieldPresents4;
				this.m_AdjustParam.ulFieldPresents5 = clsAdjustParamAfter.ulFieldPresents5;
				// The aspect combo and crop area are refreshed only when the recomputed masks mark
				// the aspect ratio field.
				if (SetAdjustmentParameters.IsFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_eAspectRatio))
				{
					this.changeAspectComboAndDisplayArea(true);
				}
				// The histogram flag is computed from the new parameters before the palette image
				// request is made.
				this.m_bHistogramUpdate = this.isHistogramUpdate(this.m_AdjustParam);
				this.getEditImageRequest(E_RPEventID.E_RP_EVENT_PALETTE, false);
			}
		}

		/// <summary>
		/// Custom mode differs from auto in four ways. The panel is enabled, the values come from
		/// getCustomFilterModeAdjustParam, no crop is restored, and an image is requested only when
		/// some mask bit ends up set.
		/// </summary>
		public void buttonAdjustCustom()
		{
			if (this.m_MultiCtrlMid.FilterMode != EmFilterMode.CUSTOM_MODE)
			{
				m_mainProcess.clearUndoRedoBuffer(this.m_reviewWindowNo - 1);
				this.m_MultiCtrlMid.FilterMode = EmFilterMode.CUSTOM_MODE;
				if (this.pnlAdjustMode != null)
				{
					this.pnlAdjustMode.Enable = true;
					this.pnlAdjustMode.setControl(this.m_MultiCtrlMid);
				}
				ClassAdjustmentParameters classAdjustmentParameters = this.m_AdjustParam.clone();
				this.getCustomFilterModeAdjustParam();
				// The after copy and the stored snapshot both keep the masks as fetched, because
				// only the after copy's masks are cleared below.
				ClassAdjustmentParameters clsAdjustParamAfter = this.m_AdjustParam.clone();
				m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[this.m_reviewWindowNo - 1].clsOldAdjustmentParameters = this.m_AdjustParam.clone();
				// Clearing the after copy's six masks makes BusinessLogic build the presence set
				// from nothing rather than add to the fetched one.
				clsAdjustParamAfter.ulFieldPresents0 = 0U;
				clsAdjustParamAfter.ulFieldPresents1 = 0U;
				clsAdjustParamAfter.ulFieldPresents2 = 0U;
				clsAdjustParamAfter.ulFieldPresents3 = 0U;
				clsAdjustParamAfter.ulFieldPresents4 = 0U;
				clsAdjustParamAfter.ulFieldPresents5 = 0U;
				bool isResist = false;
				if (this.m_AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
				{
					isResist = BusinessLogic.UpdateFiledPresentsColor(classAdjustmentParameters, false, ref clsAdjustParamAfter, true);
				}
				else
				{
					isResist = BusinessLogic.UpdateFiledPresentsMono(classAdjustmentParameters, false, ref clsAdjustParamAfter, true);
				}
				this.m_AdjustParam.ulFieldPresents0 = clsAdjustParamAfter.ulFieldPresents0;
				this.m_AdjustParam.ulFieldPresents1 = clsAdjustParamAfter.ulFieldPresents1;
				this.m_AdjustParam.ulFieldPresents2 = clsAdjustParamAfter.ulFieldPresents2;
				this.m_AdjustParam.ulFieldPresents3 = clsAdjustParamAfter.ulFieldPresents3;
				this.m_AdjustParam.ulFieldPresents4 = clsAdjustParamAfter.ulFieldPresents4;
				this.m_AdjustParam.ulFieldPresents5 = clsAdjustParamAfter.ulFieldPresents5;
				if (SetAdjustmentParameters.IsFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_eAspectRatio))
				{
					this.changeAspectComboAndDisplayArea(true);
				}
				// When all six masks are zero after the comparison, the histogram flag and the
				// displayed image are left unchanged.
				if (this.m_AdjustParam.ulFieldPresents0 != 0U || this.m_AdjustParam.ulFieldPresents1 != 0U || this.m_AdjustParam.ulFieldPresents2 != 0U || this.m_AdjustParam.ulFieldPresents3 != 0U || this.m_AdjustParam.ulFieldPresents4 != 0U || this.m_AdjustParam.ulFieldPresents5 != 0U)
				{
					this.m_bHistogramUpdate = this.isHistogramUpdate(this.m_AdjustParam);
					this.getEditImageRequest(E_RPEventID.E_RP_EVENT_PALETTE, false);
				}
			}
		}

		/// <summary>
		/// Flips m_GuideCtl.bWarning and redraws the warning image, so two calls restore the
		/// original state.
		/// </summary>
		private void executeAdjuctDispWarn()
		{
			if (this.m_GuideCtl.bWarning)
			{
				this.m_GuideCtl.bWarning = false;
			}
			else
			{
				this.m_GuideCtl.bWarning = true;
			}
			this.changeHistWarningImage();
		}

		/// <summary>
		/// Fills m_AdjustParam for custom mode from one of three sources. These are the backed-up
		/// custom values, the main process with an empty setting name, or the main process with the
		/// setting name selected in the combo. The current colour and mono sections travel on the
		/// interface object.
		/// </summary>
		private void getCustomFilterModeAdjustParam()
		{
			AdjustmentParametersIF ipAdjustmentParam = new AdjustmentParametersIF(this.m_item.imageFileInfoItem.imageFileInfo);
			ipAdjustmentParam.eColorSec = this.m_eColorSection;
			ipAdjustmentParam.eMonoSec = this.m_eMonoSection;
			// For NON and DNG files only the colour backup flag decides the source, and the
			// setting combo is ignored.
			if (this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON || this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG)
			{
				if (this.m_bAdjustParamCustomBackupColor)
				{
					this.getCustomAdjustParamFromBuckup();
					return;
				}
				m_mainProcess.getAdjustmentParameters(EmFilterMode.CUSTOM_MODE, this.m_reviewWindowNo, "", ipAdjustmentParam, ref this.m_AdjustParam);
				return;
			}
			else
			{
				// For FOVb files the source depends on the process mode and the setting name
				// selected in the combo. Any file type not matched by either branch returns at the
				// end without changing m_AdjustParam.
				if (this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb || this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG || this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG || this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG)
				{
					// The localised no-title text is resolved here; when the lookup gives null, s
					// becomes "" and the no-title test reduces to the empty or null check.
					string s = StringTextUtility.GetStringText("E_STR_COMMON_SETTING_NOTITLE");
					StringTxtData stringTxtData = PreferenceManager.getStringTxtData(s);
					if (stringTxtData != null)
					{
						s = stringTxtData.Text;
					}
					else
					{
						s = "";
					}
					if (this.m_AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_MONO)
					{
						// An empty, null or no-title selection counts as no named setting. Mono
						// then uses the backup when m_bAdjustParamCustomBackupBw is set, and
						// otherwise an empty name.
						if (this.m_MultiCtrlMid.cmbSetting.SelectedText == "" || this.m_MultiCtrlMid.cmbSetting.SelectedText == null || this.m_MultiCtrlMid.cmbSetting.SelectedText == s)
						{
							if (this.m_bAdjustParamCustomBackupBw)
							{
								this.getCustomAdjustParamFromBuckup();
								return;
							}
							m_mainProcess.getAdjustmentParameters(EmFilterMode.CUSTOM_MODE, this.m_reviewWindowNo, "", ipAdjustmentParam, ref this.m_AdjustParam);
							return;
						}
						else
						{
							// A named setting is passed through so the main process loads that
							// setting for custom mode.
							m_mainProcess.getAdjustmentParameters(EmFilterMode.CUSTOM_MODE, this.m_reviewWindowNo, this.m_MultiCtrlMid.cmbSetting.SelectedText, ipAdjustmentParam, ref this.m_AdjustParam);
						}
					}
					else
					{
						// The colour path mirrors the mono one but tests the colour backup flag
						// instead.
						if (this.m_MultiCtrlMid.cmbSetting.SelectedText == "" || this.m_MultiCtrlMid.cmbSetting.SelectedText == null || this.m_MultiCtrlMid.cmbSetting.SelectedText == s)
						{
							if (this.m_bAdjustParamCustomBackupColor)
							{
								this.getCustomAdjustParamFromBuckup();
								return;
							}
							m_mainProcess.getAdjustmentParameters(EmFilterMode.CUSTOM_MODE, this.m_reviewWindowNo, "", ipAdjustmentParam, ref this.m_AdjustParam);
							return;
						}
						else
						{
							m_mainProcess.getAdjustmentParameters(EmFilterMode.CUSTOM_MODE, this.m_reviewWindowNo, this.m_MultiCtrlMid.cmbSetting.SelectedText, ipAdjustmentParam, ref this.m_AdjustParam);
						}
					}
				}
				return;
			}
		}

		/// <summary>
		/// Converts m_AdjustParamCustom into a float struct and writes it back through the palette
		/// conversion, limited by m_Capability. The values are written into the existing
		/// m_AdjustParam object rather than replacing it.
		/// </summary>
		private void getCustomAdjustParamFromBuckup()
		{
			StructAdjustmentParametersFloat adjustParam = default(StructAdjustmentParametersFloat);
			SetAdjustmentParametersUI.AdjustmentParametersStrucClassDataTotFloatData(this.m_AdjustParamCustom, ref adjustParam);
			SetAdjustmentParametersUI.AdjustmentParametersStructFloatDataToClassDataOfPalette(this.m_AdjustParam, adjustParam, this.m_Capability);
		}

		private bool checkX3fSettingMenuViewAdjust()
		{
			bool ret = false;
			// All four X3f items are removed before any are inserted, so repeated calls do not
			// stack copies in the menu.
			this.menuAdjut.DropDownItems.Remove(this.mAdjustX3fG1);
			this.menuAdjut.DropDownItems.Remove(this.mAdjustX3fG2);
			this.menuAdjut.DropDownItems.Remove(this.mAdjustX3fG3);
			this.menuAdjut.DropDownItems.Remove(this.mAdjustX3f);
			// FOVb files whose version is at least 262144U, and DNG files, get the three group
			// items; every other file gets the single item.
			if ((this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb && 262144U <= this.m_item.imageFileInfoItem.imageFileInfo.version) || this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG || this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG || this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG)
			{
				// Each item is inserted at index 0, so inserting G3, G2 and G1 in that order
				// leaves them listed G1, G2, G3 at the top of the menu.
				this.menuAdjut.DropDownItems.Insert(0, this.mAdjustX3fG3);
				this.menuAdjut.DropDownItems.Insert(0, this.mAdjustX3fG2);
				this.menuAdjut.DropDownItems.Insert(0, this.mAdjustX3fG1);
			}
			else
			{
				this.menuAdjut.DropDownItems.Insert(0, this.mAdjustX3f);
			}
			return ret;
		}

		/// <summary>
		/// For each effect switch that is unchanged between before and after, copies the switch
		/// into m_AdjustParam and clears the presence flags of its dependent values.
		/// </summary>
		private void checkSwitch(ClassAdjustmentParameters clsAdjustParameterBefore, ClassAdjustmentParameters clsAdjustParameterAfter)
		{
			if (clsAdjustParameterBefore.eDefringeSwitch == clsAdjustParameterAfter.eDefringeSwitch)
			{
				// E_DEFRINGE_GM matches both conditions, so the green group and the magenta group
				// are both reset for it.
				if (clsAdjustParameterAfter.eDefringeSwitch == EFringeCorrectionSwitch.E_DEFRINGE_GM || clsAdjustParameterAfter.eDefringeSwitch == EFringeCorrectionSwitch.E_DEFRINGE_G)
				{
					this.m_AdjustParam.eDefringeSwitch = clsAdjustParameterAfter.eDefringeSwitch;
					SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_ssDefringeGreenHue);
					SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srDefringeGreenRange);
					SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srDefringeGreenFuzziness);
					SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srDefringeGreenFuzziness);
				}
				if (clsAdjustParameterAfter.eDefringeSwitch == EFringeCorrectionSwitch.E_DEFRINGE_GM || clsAdjustParameterAfter.eDefringeSwitch == EFringeCorrectionSwitch.E_DEFRINGE_M)
				{
					this.m_AdjustParam.eDefringeSwitch = clsAdjustParameterAfter.eDefringeSwitch;
					SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_ssDefringeGreenHue);
					SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_ssDefringeMagentaHue);
					SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srDefringeMagentaRange);
					SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srDefringeMagentaFuzziness);
				}
			}
			// Film grain and vignetting flags are cleared only when the switch is off both before
			// and after.
			if (clsAdjustParameterBefore.bFilmGrainSwitch == clsAdjustParameterAfter.bFilmGrainSwitch && !clsAdjustParameterBefore.bFilmGrainSwitch)
			{
				this.m_AdjustParam.bFilmGrainSwitch = clsAdjustParameterAfter.bFilmGrainSwitch;
				SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srFilmGrainSize);
				SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srFilmGrainRoughness);
				SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srFilmGrainRoughness);
			}
			if (clsAdjustParameterBefore.bVignettingEffectSwitch == clsAdjustParameterAfter.bVignettingEffectSwitch && !clsAdjustParameterBefore.bVignettingEffectSwitch)
			{
				this.m_AdjustParam.bVignettingEffectSwitch = clsAdjustParameterAfter.bVignettingEffectSwitch;
				SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srVignettingEffectAmount);
				SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srVignettingEffectMidpoint);
				SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srVignettingEffectAmount);
			}
			// Colour aberration flags depend on the switch. PROFILE clears red, blue, profile and
			// control. MANUAL clears red, profile and control but keeps blue. OFF clears red and
			// blue. The early returns only skip the remaining aberration checks.
			if (clsAdjustParameterBefore.eColorAberrationSwitch == clsAdjustParameterAfter.eColorAberrationSwitch)
			{
				if (clsAdjustParameterAfter.eColorAberrationSwitch == EColorAberrationSwitch.E_ABERRATION_PROFILE)
				{
					this.m_AdjustParam.eColorAberrationSwitch = clsAdjustParameterAfter.eColorAberrationSwitch;
					SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srColorAberrationRed);
					SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srColorAberrationBlue);
					SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srColorAberrationProfile);
					SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srColorAberrationControl);
					return;
				}
				if (clsAdjustParameterAfter.eColorAberrationSwitch == EColorAberrationSwitch.E_ABERRATION_MANUAL)
				{
					this.m_AdjustParam.eColorAberrationSwitch = clsAdjustParameterAfter.eColorAberrationSwitch;
					SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srColorAberrationRed);
					SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srColorAberrationProfile);
					SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srColorAberrationControl);
					return;
				}
				if (clsAdjustParameterAfter.eColorAberrationSwitch == EColorAberrationSwitch.E_ABERRATION_OFF)
				{
					this.m_AdjustParam.eColorAberrationSwitch = clsAdjustParameterAfter.eColorAberrationSwitch;
					SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srColorAberrationRed);
					SetAdjustmentParameters.ReSetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_srColorAberrationBlue);
				}
			}
		}

		/// <summary>
		/// Selects the combo entry for m_AdjustParam.eAspectRatio; when no entry matches, the index
		/// is negative and nothing else happens. The crop is computed from the header's image rows
		/// and columns.
		/// </summary>
		private void changeAspectComboAndDisplayArea(bool is_mode = true)
		{
			int aspectIndex = this.m_MultiCtrlLeft.ctmCmbAspectSetting1.CtmGetSelectItem<E_ASPECT_RATIO_SETTING>(this.m_AdjustParam.eAspectRatio);
			if (0 <= aspectIndex)
			{
				this.m_MultiCtrlLeft.ctmCmbAspectSetting1.SelectedIndex = aspectIndex;
				ushort cropLeft = 0;
				ushort cropTop = 0;
				ushort cropRight = 0;
				ushort cropBottom = 0;
				// The tag is read into a four-element buffer, but only the first value selects the
				// crop source.
				ushort[] sceneMode = new ushort[4];
				this.Item.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.TAG_SCENEMODE, ref sceneMode);
				// Scene mode 8 uses a constant table, and scene mode 7 uses a table chosen by file
				// type. Any other value calculates the crop from the aspect ratio and then passes
				// it through checkDngVer.
				if (sceneMode[0] == 8)
				{
					LanveNorUtility.getCropPosFromAspectRateTable(Const.BAYER_BF_IMAGE_NOMAL_DATAS, (int)this.Item.imageFileInfoItem.imageFileInfo.FileHeader.imageRows, (int)this.Item.imageFileInfoItem.imageFileInfo.FileHeader.imageColumns, this.m_AdjustParam.eAspectRatio, ref cropLeft, ref cropTop, ref cropRight, ref cropBottom);
				}
				else if (sceneMode[0] == 7)
				{
					LanveNorUtility.getCropPosFromAspectRateTable(FileIOUtility.getCropZoomNomalSizeDataTables(this.imageFileInfo.FileType), (int)this.Item.imageFileInfoItem.imageFileInfo.FileHeader.imageRows, (int)this.Item.imageFileInfoItem.imageFileInfo.FileHeader.imageColumns, this.m_AdjustParam.eAspectRatio, ref cropLeft, ref cropTop, ref cropRight, ref cropBottom);
				}
				else
				{
					LanveNorUtility.getCropPosFromAspectRate((int)this.Item.imageFileInfoItem.imageFileInfo.FileHeader.imageRows, (int)this.Item.imageFileInfoItem.imageFileInfo.FileHeader.imageColumns, this.m_AdjustParam.eAspectRatio, ref cropLeft, ref cropTop, ref cropRight, ref cropBottom);
					FileIOUtility.checkDngVer(this.Item.imageFileInfoItem.imageFileInfo, this.m_AdjustParam.eAspectRatio, (int)this.Item.imageFileInfoItem.imageFileInfo.FileHeader.imageRows, (int)this.Item.imageFileInfoItem.imageFileInfo.FileHeader.imageColumns, ref cropLeft, ref cropTop, ref cropRight, ref cropBottom);
				}
				// The crop size is right minus left by bottom minus top. For example, a crop of 0,
				// 0, 6000, 4000 gives 6000 x 4000. getParamCallDecision later scales this
				// unrotated size.
				this.m_ImageBaseSizeOffRotateOnAspect = new Size(cropRight - cropLeft, cropBottom - cropTop);
				// The decision rerun happens only when uiDevelopingDesignation is 10 and is_mode
				// is true. m_QuickAdjustParam is cloned before the nine bits are OR-ed into
				// ulFieldPresents3, so the quick copy lacks them.
				if (this.m_AdjustParam.uiDevelopingDesignation == 10U & is_mode)
				{
					this.m_isMove = false;
					this.callMainProcessDecision(ref this.m_AdjustParam, false);
					this.m_QuickAdjustParam = this.m_AdjustParam.clone();
					this.m_AdjustParam.ulFieldPresents3 |= 512U;
					this.m_AdjustParam.ulFieldPresents3 |= 1024U;
					this.m_AdjustParam.ulFieldPresents3 |= 2048U;
					this.m_AdjustParam.ulFieldPresents3 |= 4096U;
					this.m_AdjustParam.ulFieldPresents3 |= 67108864U;
					this.m_AdjustParam.ulFieldPresents3 |= 134217728U;
					this.m_AdjustParam.ulFieldPresents3 |= 268435456U;
					this.m_AdjustParam.ulFieldPresents3 |= 536870912U;
					this.m_AdjustParam.ulFieldPresents3 |= 32U;
				}
			}
		}

		/// <summary>
		/// Derives the zoom rectangle, ratio and fit, and writes usWidth and usHeight into the
		/// parameters. It stores fit on the main process and requests a zoom-event decision, then
		/// copies the zoom and display fields back into m_AdjustParam. When the caller passes
		/// m_AdjustParam itself, as changeAspectComboAndDisplayArea does, those copies leave the
		/// values unchanged.
		/// </summary>
		public ushort callMainProcessDecision(ref ClassAdjustmentParameters paramAdjustmentParam, bool isSavePreValue)
		{
			float ratio = 1f;
			float fit = 1f;
			Rectangle zoomRect = this.getParamCallDecision(ref paramAdjustmentParam, ref ratio, ref fit, true);
			m_mainProcess.m_pre_fitin_ratio = fit;
			ushort edevelopingDesignation = m_mainProcess.decision(E_RPEventID.E_RP_EVENT_ZOOM, (double)ratio, zoomRect, this.m_item.imageFileInfoItem.imageFileInfo, ref paramAdjustmentParam, false, this.isZoomReviewMode(), isSavePreValue, this.m_bFullResMode, this.btnFullres.Visible, this.m_mode == EReviewMode.Fitin, this.m_GuideCtl.eLoupeLockStatus);
			// Full-res mode latches: once true it stays true, and it becomes true when the
			// full-res button is visible and the designation returned is 1.
			this.m_bFullResMode = (this.m_bFullResMode || (this.btnFullres.Visible && paramAdjustmentParam.uiDevelopingDesignation == 1U));
			this.m_AdjustParam.uiDevelopingDesignation = paramAdjustmentParam.uiDevelopingDesignation;
			this.m_AdjustParam.usZoomBottom = paramAdjustmentParam.usZoomBottom;
			this.m_AdjustParam.usZoomLeft = paramAdjustmentParam.usZoomLeft;
			this.m_AdjustParam.usZoomRight = paramAdjustmentParam.usZoomRight;
			this.m_AdjustParam.usZoomTop = paramAdjustmentParam.usZoomTop;
			this.m_AdjustParam.usZoomDisplayBottom = paramAdjustmentParam.usZoomDisplayBottom;
			this.m_AdjustParam.usZoomDisplayRight = paramAdjustmentParam.usZoomDisplayRight;
			this.m_AdjustParam.usZoomDisplayTop = paramAdjustmentParam.usZoomDisplayTop;
			this.m_AdjustParam.usZoomDisplayLeft = paramAdjustmentParam.usZoomDisplayLeft;
			this.m_AdjustParam.srDisplayRatio = paramAdjustmentParam.srDisplayRatio;
			return edevelopingDesignation;
		}

		/// <summary>
		/// fit is the smaller of the view-to-image ratios for width and height, capped at 1. For
		/// example, a 1000 x 800 view and a 4000 x 3000 image give 0.25 and 0.267, so fit is 0.25.
		/// An image smaller than the view keeps fit at 1.
		/// </summary>
		private Rectangle getParamCallDecision(ref ClassAdjustmentParameters paramAdjustmentParam, ref float ratio, ref float fit, bool bInitScroll = true)
		{
			float scale = 1f;
			fit = (float)this.pictBox.ViewSize.Width / (float)this.ImageBaseSizeRotate.Width;
			if (fit > (float)this.pictBox.ViewSize.Height / (float)this.ImageBaseSizeRotate.Height)
			{
				fit = (float)this.pictBox.ViewSize.Height / (float)this.ImageBaseSizeRotate.Height;
			}
			if (fit > 1f)
			{
				fit = 1f;
			}
			// scale is the zoom combo's step capped at 1, or fit when nothing is selected.
			if (this.m_MultiCtrlRight.ctmCmbZoom.SelectedIndex >= 0)
			{
				scale = this.m_fDisplayMagnificationStepRw[this.m_MultiCtrlRight.ctmCmbZoom.SelectedIndex];
				if (scale > 1f)
				{
					scale = 1f;
				}
			}
			else
			{
				scale = fit;
			}
			// The width and height are halved as integers before scaling. For a 6000 x 4000 crop
			// at scale 0.25, the centre is 750, 500 and the size written is 1500 x 1000.
			int centerX = (int)((float)(this.m_ImageBaseSizeOffRotateOnAspect.Width / 2) * scale);
			int centerY = (int)((float)(this.m_ImageBaseSizeOffRotateOnAspect.Height / 2) * scale);
			paramAdjustmentParam.usWidth = (ushort)Math.Round((double)((float)this.m_ImageBaseSizeOffRotateOnAspect.Width * scale));
			paramAdjustmentParam.usHeight = (ushort)Math.Round((double)((float)this.m_ImageBaseSizeOffRotateOnAspect.Height * scale));
			// When the rotated image is taller than it is wide, the axes swap. The same example
			// then gives a centre of 500, 750 and a size of 1000 x 1500.
			if (this.m_ImageBaseSizeOnRotateOffAspect.Height > this.m_ImageBaseSizeOnRotateOffAspect.Width)
			{
				centerY = (int)((float)(this.m_ImageBaseSizeOffRotateOnAspect.Width / 2) * scale);
				centerX = (int)((float)(this.m_ImageBaseSizeOffRotateOnAspect.Height / 2) * scale);
				paramAdjustmentParam.usHeight = (ushort)Math.Round((double)((float)this.m_ImageBaseSizeOffRotateOnAspect.Width * scale));
				paramAdjustmentParam.usWidth = (ushort)Math.Round((double)((float)this.m_ImageBaseSizeOffRotateOnAspect.Height * scale));
			}
			// The one call in this code passes true, so that path always resets both scroll
			// positions to -99.
			if (bInitScroll)
			{
				this.m_posX = -99;
				this.m_posY = -99;
			}
			RectangleF rectangleF = this.pictBox.getZoomRect();
			Rectangle rectangle = new Rectangle((int)rectangleF.X, (int)rectangleF.Y, (int)rectangleF.Width, (int)rectangleF.Height);
			ratio = (float)rectangle.Width / (float)this.ImageBaseSizeRotate.Width;
			// Outside fit-in mode the ratio is the combo step without the cap applied to scale, so
			// it can exceed 1. That path reads the step by SelectedIndex, so a zoom selection must
			// exist there.
			if (this.m_mode != EReviewMode.Fitin)
			{
				ratio = this.m_fDisplayMagnificationStepRw[this.m_MultiCtrlRight.ctmCmbZoom.SelectedIndex];
			}
			else
			{
				ratio = fit;
			}
			// The rectangle is widened and heightened to at least the picture box bounds.
			if (rectangle.Width < this.pictBox.Bounds.Width)
			{
				rectangle.Width = this.pictBox.Bounds.Width;
			}
			if (rectangle.Height < this.pictBox.Bounds.Height)
			{
				rectangle.Height = this.pictBox.Bounds.Height;
			}
			// At a ratio of 1 or more the view size is divided by the ratio. For example, width
			// 1000 at ratio 2 with centre 3000 gives X = 3000 - 250 = 2750. Below 1 the half width
			// is subtracted directly, so 750 - 500 = 250. X and Y can come out negative.
			if (ratio >= 1f)
			{
				rectangle.X = centerX - (int)((float)rectangle.Width / ratio / 2f);
				rectangle.Y = centerY - (int)((float)rectangle.Height / ratio / 2f);
			}
			else
			{
				rectangle.X = centerX - rectangle.Width / 2;
				rectangle.Y = centerY - rectangle.Height / 2;
			}
			return rectangle;
		}

		/// <summary>
		/// Syncs the aspect combo to AdjustParam.eAspectRatio while PaletteParam.bUserAct is false,
		/// and does so only when the capability's trimming mode is above 0. When
		/// isNeedBeforeCallback is false, the palette callback is detached during the change and
		/// CallBack is attached afterwards. When it is true, the existing callback stays attached
		/// throughout.
		/// </summary>
		public void setAspectParam(ClassAdjustmentParameters AdjustParam, ClassDllCapabilityData Capability, cbClassPaletteParamChange CallBack, bool isNeedBeforeCallback)
		{
			PaletteParam.bUserAct = false;
			if (!isNeedBeforeCallback)
			{
				this.m_MultiCtrlLeft.ctmCmbAspectSetting1.CbPaletteParam = null;
			}
			if (0 < (int)Capability.usTrimmingMode)
			{
				int selectedIndex = this.m_MultiCtrlLeft.ctmCmbAspectSetting1.SelectedIndex;
				int aspectIndex = this.m_MultiCtrlLeft.ctmCmbAspectSetting1.CtmGetSelectItem<E_ASPECT_RATIO_SETTING>(AdjustParam.eAspectRatio);
				// The index is assigned only when it differs from the current selection.
				if (selectedIndex != aspectIndex)
				{
					this.m_MultiCtrlLeft.ctmCmbAspectSetting1.SelectedIndex = aspectIndex;
				}
			}
			if (!isNeedBeforeCallback)
			{
				this.m_MultiCtrlLeft.ctmCmbAspectSetting1.CbPaletteParam = CallBack;
			}
			PaletteParam.bUserAct = true;
		}

		/// <summary>
		/// Picks the loupe on or off string key from m_loupe, resolves the display text through
		/// PreferenceManager, then updates the menu item's checked state.
		/// </summary>
		private void setEnableDispLoupeConText()
		{
			string text = null;
			if (this.m_loupe == ELoupeMode.E_LOUPE_MODE_ON)
			{
				text = StringTextUtility.GetStringText("E_STR_REVIEW_CONTEXT_LOUPE_ON");
			}
			else
			{
				text = StringTextUtility.GetStringText("E_STR_REVIEW_CONTEXT_LOUPE_OFF");
			}
			if (text != null)
			{
				StringTxtData stringTxtData = PreferenceManager.getStringTxtData(text);
				this.mDispLoupeConText.Text = stringTxtData.Text;
			}
			this.updateDispLoupeConTextChecked();
		}
	}
}
