/*
 * Writes the color and monochrome adjustment settings held in a ClassAdjustmentParameters object
 * into the SPPA tag sections of an image's IFD, using one section kind per mode. The public entry
 * method sets clsAdjustment.eProcessMode and the 0x0002 bit of the file tag mark before each pass,
 * and the color writer picks its section from that mode. If either pass returns EmReturn.EXIST,
 * entry values are rolled back. All three sections of both modes are then rewritten through
 * fileIoManager from entry lists built by the two Ifd helpers, and both passes run again on the
 * sections that were selected before the call. At the end, the caller's process mode and the
 * matching mark bit are put back.
 */
using System.Collections.Generic;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ParameterManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.VersionCheckManager;

namespace LanveNor.Main.MainProcess
{
    public partial class SetAdjustmentParametersFileIO
    {
        /// <summary>
        /// ifd is passed by ref to both per-mode writers and collects the entries they write.
        /// fileIoManager is used only on the duplicate-tag path, where it flushes each rebuilt
        /// section to the file.
        /// </summary>
        public static void AdjustmentParametersStructDataToClassDataSpecificV4(ref ImageFileInfo imageFileInfo, ClassAdjustmentParameters clsAdjustment, ref Ifd ifd, FileIOManager fileIoManager)
        {
            // MainProcess is a shared instance. The section selection it keeps per image and mode
            // is read and changed throughout this method, so every pass depends on the most recent
            // setSppaLastSectionMain call.
            MainProcess mainProcess = MainProcess.getInstance();
            // The section selected for each mode is captured before any write, so the
            // duplicate-tag path can reselect it after cycling through groups 1 to 3.
            E_SPPA_SELECT_GROUP originalGroupColor = mainProcess.getSppaLastSection(imageFileInfo, EProcessMode.E_PROCESS_MODE_COLOR);
            E_SPPA_SELECT_GROUP originalGroupMono = mainProcess.getSppaLastSection(imageFileInfo, EProcessMode.E_PROCESS_MODE_MONO);
            // Saved so the mode can be restored at the end. The passes below overwrite
            // eProcessMode, and the color writer also receives this value to decide whether the
            // crop area is written.
            EProcessMode originalProcessMode = clsAdjustment.eProcessMode;

            // localIfd is filled from imageFileInfo.IfdInfo before any write. If a duplicate tag
            // is reported, the values it holds can be written back over the edited entries.
            Ifd localIfd = new Ifd();
            localIfd.copyEntry(imageFileInfo.IfdInfo);

            // Reused for the mono pass result. The color result is kept in its own variable so
            // that both can be tested for EXIST.
            EmReturn retSetEntryToImageV4 = EmReturn.OK;
            // Starts at 0 and is refilled by each getFileTagMarkValue call before it is masked, so
            // no masked value carries over between steps.
            uint tagMarkValue = 0;
            // The mark is changed only when getFileTagMarkValue succeeds. If the read fails, the
            // bit stays as it was and the write below still runs.
            if (FileIOUtility.getFileTagMarkValue(imageFileInfo, ref tagMarkValue))
            {
                // The 0x0002 bit is cleared before each color write and set before each mono
                // write. The mask 0xfffd also drops every bit above the low 16, e.g. 0x00010003
                // becomes 0x0001.
                tagMarkValue &= 0xfffd;
                FileIOUtility.setFileTagMarkValue(imageFileInfo, tagMarkValue);
            }
            // The color writer looks up its section from clsAdjustment.eProcessMode, so the mode
            // must be set to color before this call, not after it.
            clsAdjustment.eProcessMode = EProcessMode.E_PROCESS_MODE_COLOR;
            // Stored separately because retSetEntryToImageV4 is overwritten by the mono pass, and
            // both results are tested for EXIST below.
            EmReturn retSetEntryToImageV4Color = AdjustmentParametersStructDataToClassDataSpecificV4Color(ref imageFileInfo, clsAdjustment, ref ifd, originalProcessMode);
            if (FileIOUtility.getFileTagMarkValue(imageFileInfo, ref tagMarkValue))
            {
                // ORing with 0x0002 sets only that bit and keeps the others, e.g. 0x0001 becomes
                // 0x0003.
                tagMarkValue |= 0x0002;
                FileIOUtility.setFileTagMarkValue(imageFileInfo, tagMarkValue);
            }
            // The order is the same as in the color pass: mark bit first, then mode, then the
            // write. The mono writer also receives the saved original mode.
            clsAdjustment.eProcessMode = EProcessMode.E_PROCESS_MODE_MONO;
            retSetEntryToImageV4 = AdjustmentParametersStructDataToClassDataSpecificV4Mono(ref imageFileInfo, clsAdjustment, ref ifd, originalProcessMode);

            // SPPAタグが重複してる場合
            if (EmReturn.EXIST == retSetEntryToImageV4Color ||
                EmReturn.EXIST == retSetEntryToImageV4)
            {
                // 編集前に戻す
                foreach (KeyValuePair<uint, IfdEntry> data in localIfd.list)
                {
                    // Each snapshot tag is looked up in the live IfdInfo. Tags created during the
                    // passes above are not in localIfd, so they keep their new values.
                    IfdEntry localIfdEntry = imageFileInfo.IfdInfo.findIfdEntry((EmTagID)data.Key);
                    // 編集前に無いTagの場合はnull
                    if (null != localIfdEntry)
                    {
                        // Only Value is copied back; the live IFD keeps its own entry objects.
                        localIfdEntry.Value = ((IfdEntry)data.Value).Value;
                    }
                }

                // tmpIfd is reused for all six section rewrites. Each Ifd helper clears it before
                // filling it, so no entries carry over from one section to the next.
                Ifd tmpIfd = new Ifd();

                // タグをそれぞれ再度削除し、SPPA1,2,3で書き込み直し
                if (FileIOUtility.getFileTagMarkValue(imageFileInfo, ref tagMarkValue))
                {
                    // The mark bit is cleared for color mode before the three color section
                    // rewrites, as in the first color pass.
                    tagMarkValue &= 0xfffd;
                    FileIOUtility.setFileTagMarkValue(imageFileInfo, tagMarkValue);
                }
                // Selecting group 1 here is what makes the helper below gather group 1 tags,
                // because the helper asks getSppaLastSection for the color section.
                mainProcess.setSppaLastSectionMain(imageFileInfo, E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1, EProcessMode.E_PROCESS_MODE_COLOR);

                // Gathers the color entries that imageFileInfo already holds for the selected
                // section. No values from clsAdjustment are involved.
                AdjustmentParametersStructDataToClassDataSpecificV4ColorIfd(ref imageFileInfo, ref tmpIfd);
                // This write must come before the next helper call, which clears tmpIfd and
                // refills it for the next group.
                fileIoManager.writeFileInfo(imageFileInfo, tmpIfd);

                // Group 2 follows the same select, gather, write order.
                mainProcess.setSppaLastSectionMain(imageFileInfo, E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2, EProcessMode.E_PROCESS_MODE_COLOR);

                AdjustmentParametersStructDataToClassDataSpecificV4ColorIfd(ref imageFileInfo, ref tmpIfd);
                fileIoManager.writeFileInfo(imageFileInfo, tmpIfd);

                // Group 3 completes the color sections. The color selection now points at group 3
                // until it is restored further down.
                mainProcess.setSppaLastSectionMain(imageFileInfo, E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3, EProcessMode.E_PROCESS_MODE_COLOR);

                AdjustmentParametersStructDataToClassDataSpecificV4ColorIfd(ref imageFileInfo, ref tmpIfd);
                fileIoManager.writeFileInfo(imageFileInfo, tmpIfd);

                if (FileIOUtility.getFileTagMarkValue(imageFileInfo, ref tagMarkValue))
                {
                    // The mark bit is set before the mono section rewrites, matching the mono pass
                    // above.
                    tagMarkValue |= 0x0002;
                    FileIOUtility.setFileTagMarkValue(imageFileInfo, tagMarkValue);
                }
                // Mono sections are rewritten in the same group 1, 2, 3 order through the mono
                // helper, which reads the mono selection.
                mainProcess.setSppaLastSectionMain(imageFileInfo, E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1, EProcessMode.E_PROCESS_MODE_MONO);

                AdjustmentParametersStructDataToClassDataSpecificV4MonoIfd(ref imageFileInfo, ref tmpIfd);
                fileIoManager.writeFileInfo(imageFileInfo, tmpIfd);

                mainProcess.setSppaLastSectionMain(imageFileInfo, E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2, EProcessMode.E_PROCESS_MODE_MONO);

                AdjustmentParametersStructDataToClassDataSpecificV4MonoIfd(ref imageFileInfo, ref tmpIfd);
                fileIoManager.writeFileInfo(imageFileInfo, tmpIfd);

                mainProcess.setSppaLastSectionMain(imageFileInfo, E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3, EProcessMode.E_PROCESS_MODE_MONO);

                AdjustmentParametersStructDataToClassDataSpecificV4MonoIfd(ref imageFileInfo, ref tmpIfd);
                // After this call, each of the six sections has been passed to writeFileInfo once.
                fileIoManager.writeFileInfo(imageFileInfo, tmpIfd);

                // 編集前のカラー、モノに戻す
                if (FileIOUtility.getFileTagMarkValue(imageFileInfo, ref tagMarkValue))
                {
                    // The color mark state is restored before the color pass is rerun on the
                    // section selected when the method started.
                    tagMarkValue &= 0xfffd;
                    FileIOUtility.setFileTagMarkValue(imageFileInfo, tagMarkValue);
                }
                clsAdjustment.eProcessMode = EProcessMode.E_PROCESS_MODE_COLOR;
                // Puts back the color section captured on entry, so the rerun writes the current
                // settings there rather than into group 3.
                mainProcess.setSppaLastSectionMain(imageFileInfo, originalGroupColor, EProcessMode.E_PROCESS_MODE_COLOR);

                // This result overwrites retSetEntryToImageV4 and is not tested again, so a second
                // EXIST does not trigger another rewrite.
                retSetEntryToImageV4 = AdjustmentParametersStructDataToClassDataSpecificV4Color(ref imageFileInfo, clsAdjustment, ref ifd, originalProcessMode);
                if (FileIOUtility.getFileTagMarkValue(imageFileInfo, ref tagMarkValue))
                {
                    tagMarkValue |= 0x0002;
                    FileIOUtility.setFileTagMarkValue(imageFileInfo, tagMarkValue);
                }
                clsAdjustment.eProcessMode = EProcessMode.E_PROCESS_MODE_MONO;
                // The mono section is restored to the one captured on entry before the mono pass
                // reruns.
                mainProcess.setSppaLastSectionMain(imageFileInfo, originalGroupMono, EProcessMode.E_PROCESS_MODE_MONO);

                retSetEntryToImageV4 = AdjustmentParametersStructDataToClassDataSpecificV4Mono(ref imageFileInfo, clsAdjustment, ref ifd, originalProcessMode);
            }

            // 編集前のモードEnableにして書き込み
            clsAdjustment.eProcessMode = originalProcessMode;
            // Runs on both paths. The caller's process mode is restored first, then the mark bit
            // follows it: cleared for color, set for any other mode.
            if (FileIOUtility.getFileTagMarkValue(imageFileInfo, ref tagMarkValue))
            {
                if (EProcessMode.E_PROCESS_MODE_COLOR == clsAdjustment.eProcessMode)
                {
                    tagMarkValue &= 0xfffd;
                }
                else
                {
                    tagMarkValue |= 0x0002;
                }
                FileIOUtility.setFileTagMarkValue(imageFileInfo, tagMarkValue);
            }
        }

        // MARK: AdjustmentParametersStructDataToClassDataSpecificV4ColorIfd
        private static void AdjustmentParametersStructDataToClassDataSpecificV4ColorIfd(ref ImageFileInfo imageFileInfo, ref Ifd ifd)
        {
            // Fills ifd with the color entries that imageFileInfo already holds for the section
            // currently selected for color mode. It reads no adjustment values, only existing
            // entries found with fineIfdEntry.
            MainProcess mainProcess = MainProcess.getInstance();
            // Reads the color selection directly, so callers choose the section only through
            // setSppaLastSectionMain.
            E_SPPA_SELECT_GROUP updateGroupColor = mainProcess.getSppaLastSection(imageFileInfo, EProcessMode.E_PROCESS_MODE_COLOR);

            // カラー情報
            EmTagKind emTagKindColor = EmTagKind.TAG_KIND_BRIREREL1;
            // Groups 2 and 3 map to their own tag kinds. Group 1, or any other value, keeps
            // TAG_KIND_BRIREREL1, which was set above.
            switch (updateGroupColor)
			{

			case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2:

				emTagKindColor = EmTagKind.TAG_KIND_BRIREREL2;
				break;
			case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3:

				emTagKindColor = EmTagKind.TAG_KIND_BRIREREL3;
				break;
            case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1:
               break;
			}

            // Cleared first because the caller reuses one Ifd for every group.
            ifd.clear();
            // カラー
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_EXPOSURE_ADJUST));
            // Each key is the section kind ORed with the tag ID, so the same tag list addresses
            // whichever section the switch chose.
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_EXPOSURE_ADJUST));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_CONTRAST_ADJUST));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_SHADOW_ADJUST));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_HIGHLIGHT_ADJUST));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_SATURATION_ADJUST));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_SHARPNESS_ADJUST));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_X3_FILL_LIGHT_ADJUST));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_HIGHLIGHT_BLEND_LVL));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ADJUST_RED));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ADJUST_GREEN));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ADJUST_BLUE));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_WHITEBALANCE));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_TEMPARTURE));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_MODE));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_CHROMA_NOISE_REDUC_LVL));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_LUMA_NOISE_REDUCTION_LVL));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_BANDING_NOISE_REDUC_LVL));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_RESIDUAL_NOISE_REDUC_LVL_COLOR));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ABER_CORREC_ONOFF_SW));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ABER_CORREC_LENS_SW));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ABER_CORREC_ONOFF_SW));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ABER_CORREC_LENS_SW));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ABER_CORREC_ONOFF_SW));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ABER_CORREC_LENS_SW));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ABER_CORREC_LENS_SW));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ABER_CORREC_RED));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ABER_CORREC_BLUE));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_DEFRINGE_CORREC_SW));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_DEFRINGE_GREEN_HUE));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_DEFRINGE_GREEN_HUE_RANGE));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_DEFRINGE_GREEN_FUZZINESS));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_DEFRINGE_MAGENT_HUE));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_DEFRINGE_MAGENT_HUE_RANGE));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_DEFRINGE_MAGENT_FUZZINESS));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_GHOST_CRRECTION_COLOR));
        }

        #region AdjustmentParametersStructDataToClassDataSpecificV4MonoIfd
        /// <summary>
        /// Mono counterpart of the color helper. It picks the section selected for mono mode and
        /// gathers the existing mono entries of that section into ifd.
        /// </summary>
        private static void AdjustmentParametersStructDataToClassDataSpecificV4MonoIfd(ref ImageFileInfo imageFileInfo, ref Ifd ifd)
        {
            MainProcess mainProcess = MainProcess.getInstance();
            E_SPPA_SELECT_GROUP updateGroupMono = mainProcess.getSppaLastSection(imageFileInfo, EProcessMode.E_PROCESS_MODE_MONO);

            // モノ情報
            EmTagKind emTagKindMono = EmTagKind.TAG_KIND_BRIREREL1;
            // Same mapping as the color helper: groups 2 and 3 pick their own kind, and anything
            // else stays on group 1.
            switch (updateGroupMono)
			{

			case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2:

				emTagKindMono = EmTagKind.TAG_KIND_BRIREREL2;
				break;
			case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3:

				emTagKindMono = EmTagKind.TAG_KIND_BRIREREL3;
				break;
            case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1:
               break;
			}

            // Cleared first so entries from the previous section rewrite do not remain in the
            // shared tmpIfd.
            ifd.clear();
            // モノ
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_FILM_GRAIN_ONOFF_SW));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_EXPOSURE_ADJUST));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_CONTRAST_ADJUST));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_SHADOW_ADJUST));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_HIGHLIGHT_ADJUST));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_COLOR_MIXING_BLUE));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_SHARPNESS_ADJUST));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_X3_FILL_LIGHT_ADJUST));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_FILM_GRAIN_SIZE));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_LUMA_NOISE_REDUC_LVL));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_BANDING_NOISE_REDUC_LVL));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_HPC_SW));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_VIGNETTING_SW));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_TONING_COLORS_RED));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_COLOR_MIXING_RED));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_COLOR_MIXING_GREEN));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_TONING_COLORS_GREEN));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_TONING_COLORS_BLUE));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_RESIDUAL_NOISE_REDUC_LVL_MONO));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_HPC_VALUE));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_FILM_GRAIN_ROUGHNESS));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_VIGNETTING_ADJUST));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_VIGNETTING_POSITION));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_VIGNETTING_POSITION));
            ifd.addEntry(imageFileInfo.fineIfdEntry((uint)emTagKindMono | (uint)EmTagID.TAG_BRIREREL_BW_COLOR_MIXING_RED));
        }
        #endregion

        #region AdjustmentParametersStructDataToClassDataSpecificV4Color
        /// <summary>
        /// Writes each color setting from clsAdjustment into the tags of one section and returns
        /// the result of the last write, which the entry method tests for EmReturn.EXIST. The
        /// section comes from clsAdjustment.eProcessMode. mode is the process mode the caller had
        /// before its passes, and it only decides whether the crop area is written.
        /// </summary>
        private static EmReturn AdjustmentParametersStructDataToClassDataSpecificV4Color(ref ImageFileInfo imageFileInfo,
                                                                                         ClassAdjustmentParameters clsAdjustment,
                                                                                         ref Ifd ifd,
                                                                                         EProcessMode mode)
        {
            MainProcess mainProcess = MainProcess.getInstance();
            // Uses the mode stored on clsAdjustment, which the entry method sets to color before
            // every call here.
            E_SPPA_SELECT_GROUP updateGroupColor = mainProcess.getSppaLastSection(imageFileInfo, clsAdjustment.eProcessMode);

            EmTagKind emTagKindColor = EmTagKind.TAG_KIND_BRIREREL1;
            // Only the residual and ghost correction writes assign this value. The results of all
            // earlier writes are dropped.
            EmReturn retSetEntryToImageV4 = EmReturn.OK;

            // Groups 2 and 3 select their own tag kind. Group 1, or any other value, keeps
            // TAG_KIND_BRIREREL1.
            switch (updateGroupColor)
			{

			case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2:

				emTagKindColor = EmTagKind.TAG_KIND_BRIREREL2;
				break;

			case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3:

				emTagKindColor = EmTagKind.TAG_KIND_BRIREREL3;
				break;

            case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1:
               break;
			}

            // カラー設定のパラメータの書き換え
            // 露出補正
            setAdjustmentParameterToImageFileInfoV4_SRATIONAL(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_EXPOSURE_ADJUST,
                clsAdjustment.srExposureColor,
                ref ifd);

            // コントラスト
            setAdjustmentParameterToImageFileInfoV4_SRATIONAL(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_CONTRAST_ADJUST,
                clsAdjustment.srContrastColor,
                ref ifd);

            // シャドウ調整
            setAdjustmentParameterToImageFileInfoV4_SRATIONAL(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_SHADOW_ADJUST,
                clsAdjustment.srShadowColor,
                ref ifd);

            // ハイライト調整
            setAdjustmentParameterToImageFileInfoV4_SRATIONAL(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_HIGHLIGHT_ADJUST,
                clsAdjustment.srHighlightColor,
                ref ifd);

            // 彩度
            setAdjustmentParameterToImageFileInfoV4_SRATIONAL(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_SATURATION_ADJUST,
                clsAdjustment.srSaturationColor,
                ref ifd);

            // シャープネス
            setAdjustmentParameterToImageFileInfoV4_SRATIONAL(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_SHARPNESS_ADJUST,
                clsAdjustment.srSharpnessColor,
                ref ifd);

            // X3フィルライト
            setAdjustmentParameterToImageFileInfoV4_SRATIONAL(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_X3_FILL_LIGHT_ADJUST,
                clsAdjustment.srX3FillLightColor,
                ref ifd);

            // For files of type NON, highlight correction is forced to 10/10, a ratio of 1, before
            // it is written.
            if (imageFileInfo.FileType == EmFileType.NON)
            {
                // This assigns into clsAdjustment itself, so the caller's object keeps the forced
                // value after the call.
                clsAdjustment.srHighlightCorrection.slDen = 10;
                clsAdjustment.srHighlightCorrection.slNum = 10;
            }

            // ハイライト補正
            setAdjustmentParameterToImageFileInfoV4_SRATIONAL(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_HIGHLIGHT_BLEND_LVL,
                clsAdjustment.srHighlightCorrection,
                ref ifd);

            // 色調整赤
            setAdjustmentParameterToImageFileInfoV4(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ADJUST_RED,
                clsAdjustment.usColorAdjustRed,
                ref ifd);

            // 色調整緑
            setAdjustmentParameterToImageFileInfoV4(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ADJUST_GREEN,
                clsAdjustment.usColorAdjustGreen,
                ref ifd);

            // 色調整青
            setAdjustmentParameterToImageFileInfoV4(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ADJUST_BLUE,
                clsAdjustment.usColorAdjustBlue,
                ref ifd);

            // プリセットホワイトバランス
            setAdjustmentParameterToImageFileInfoV4(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_WHITEBALANCE,
                clsAdjustment.eWhiteBalancePreset,
                ref ifd);

            // ホワイトバランス色温度
            setAdjustmentParameterToImageFileInfoV4(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_TEMPARTURE,
                (ushort)clsAdjustment.srWhiteBalanceTemperature.slNum,
                ref ifd);

            // カラーモード
            setAdjustmentParameterToImageFileInfoV4(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_MODE,
                clsAdjustment.eColorMode,
                ref ifd);

            // クロマノイズリダクション
            setAdjustmentParameterToImageFileInfoV4_SRATIONAL(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_CHROMA_NOISE_REDUC_LVL,
                clsAdjustment.srChromaNoiseColor,
                ref ifd);

            // ルマノイズリダクション
            setAdjustmentParameterToImageFileInfoV4_SRATIONAL(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_LUMA_NOISE_REDUCTION_LVL,
                clsAdjustment.srLumaNoiseColor,
                ref ifd);

            // バンディングノイズリダクション
            setAdjustmentParameterToImageFileInfoV4_SRATIONAL(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_BANDING_NOISE_REDUC_LVL,
                clsAdjustment.srBandingNoiseColor,
                ref ifd);

            // 色収差補正スイッチ
            if (EColorAberrationSwitch.E_ABERRATION_MANUAL == clsAdjustment.eColorAberrationSwitch)
            {
                // The switch is written as a float of its enum value. Manual and profile are
                // written as themselves.
                setAdjustmentParameterToImageFileInfoV4(
                    ref imageFileInfo,
                    (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ABER_CORREC_ONOFF_SW,
                    (float)EColorAberrationSwitch.E_ABERRATION_MANUAL,
                    ref ifd);
            }
            else if (EColorAberrationSwitch.E_ABERRATION_PROFILE == clsAdjustment.eColorAberrationSwitch)
            {
                setAdjustmentParameterToImageFileInfoV4(
                    ref imageFileInfo,
                    (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ABER_CORREC_ONOFF_SW,
                    (float)EColorAberrationSwitch.E_ABERRATION_PROFILE,
                    ref ifd);
            }
            else
            {
                // Fallback for every other switch value, including off itself, so the tag is
                // always written.
                setAdjustmentParameterToImageFileInfoV4(
                    ref imageFileInfo,
                    (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ABER_CORREC_ONOFF_SW,
                    (float)EColorAberrationSwitch.E_ABERRATION_OFF,
                    ref ifd);
            }

            // 色収差補正：プロファイル
            setAdjustmentParameterToImageFileInfoV4_SRATIONAL(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ABER_CORREC_LENS_SW,
                clsAdjustment.srColorAberrationProfile,
                ref ifd);

            // 色収差補正：赤
            setAdjustmentParameterToImageFileInfoV4_SRATIONAL(
                 ref imageFileInfo,
                 (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ABER_CORREC_RED,
                 clsAdjustment.srColorAberrationRed,
                 ref ifd);

            // 色収差補正：青
            setAdjustmentParameterToImageFileInfoV4_SRATIONAL(
                 ref imageFileInfo,
                 (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_COLOR_ABER_CORREC_BLUE,
                 clsAdjustment.srColorAberrationBlue,
                 ref ifd);

            // デフリンジスイッチ
            setAdjustmentParameterToImageFileInfoV4(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_DEFRINGE_CORREC_SW,
                clsAdjustment.eDefringeSwitch,
                ref ifd);

            // デフリンジ色相：緑
            setAdjustmentParameterToImageFileInfoV4(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_DEFRINGE_GREEN_HUE,
                clsAdjustment.ssDefringeGreenHue,
                ref ifd);

            // デフリンジ範囲：緑
            setAdjustmentParameterToImageFileInfoV4_SRATIONAL(
                 ref imageFileInfo,
                 (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_DEFRINGE_GREEN_HUE_RANGE,
                 clsAdjustment.srDefringeGreenRange,
                 ref ifd);

            // デフリンジあいまいさ：緑
            setAdjustmentParameterToImageFileInfoV4_SRATIONAL(
                 ref imageFileInfo,
                 (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_DEFRINGE_GREEN_FUZZINESS,
                 clsAdjustment.srDefringeGreenFuzziness,
                 ref ifd);

            // デフリンジ色相：マゼンタ
            setAdjustmentParameterToImageFileInfoV4(
                ref imageFileInfo,
                (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_DEFRINGE_MAGENT_HUE,
                clsAdjustment.ssDefringeMagentaHue,
                ref ifd);

            // デフリンジ範囲：マゼンタ
            setAdjustmentParameterToImageFileInfoV4_SRATIONAL(
                 ref imageFileInfo,
                 (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_DEFRINGE_MAGENT_HUE_RANGE,
                 clsAdjustment.srDefringeMagentaRange,
                 ref ifd);

            // デフリンジあいまいさ：マゼンタ
            setAdjustmentParameterToImageFileInfoV4_SRATIONAL(
                 ref imageFileInfo,
                 (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_DEFRINGE_MAGENT_FUZZINESS,
                 clsAdjustment.srDefringeMagentaFuzziness,
                 ref ifd);

            // 切り抜き
            if (EProcessMode.E_PROCESS_MODE_COLOR == mode)
            {
                // カラー設定の場合のみ設定する
                stRECT TmClsAdjustmentRECT = new stRECT((int)(clsAdjustment.usTrimmingLeft),
                                                        (int)(clsAdjustment.usTrimmingTop),
                                                        (int)(clsAdjustment.usTrimmingRight),
                                                        (int)(clsAdjustment.usTrimmingBottom));
                // Crop is written only when mode, the caller's original process mode, is color, so
                // a mono edit leaves the section's crop tag untouched. The unsigned trimming edges
                // are widened to int for stRECT.
                setAdjustmentParameterToImageFileInfoV4_RECT(
                    ref imageFileInfo,
                    (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_CROP_AREA,
                    TmClsAdjustmentRECT,
                    ref ifd);
            }

            // カラー：色調再現モード
            if (0 == imageFileInfo.DataFormat)
            {
                // When DataFormat is 0, the input format is fetched through MainProcess before the
                // switch below reads DataFormat.
                mainProcess.getInputImageDataformat(imageFileInfo);
            }
            // Formats 37 to 42 force the HPC switch off. Other formats keep the value already in
            // clsAdjustment.
            switch (imageFileInfo.DataFormat)
            {
                case 37: // Quattro DNG
                case 38: // Quattro DNG
                case 39: // Quattro DNG
                case 40: // Quattro DNG
                case 41: // Quattro DNG
                case 42: // Quattro DNG
                    // Written into clsAdjustment, so the caller's object also shows the switch as
                    // off afterwards.
                    clsAdjustment.bColorHPCorrectionSwitch = false;
                    break;
            }

            // The flag is written as the integer 1 or 0 rather than as a bool.
            if (true == clsAdjustment.bColorHPCorrectionSwitch)
            {
                setAdjustmentParameterToImageFileInfoV4(
                    ref imageFileInfo,
                    (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_HPC_SW,
                    1,
                    ref ifd);
            }
            else
            {
                setAdjustmentParameterToImageFileInfoV4(
                    ref imageFileInfo,
                    (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_HPC_SW,
                    0,
                    ref ifd);
            }

            // カラー：残留収差設定
            retSetEntryToImageV4 = setAdjustmentParameterToImageFileInfoV4_SRATIONAL(
                                   ref imageFileInfo,
                                   (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_RESIDUAL_NOISE_REDUC_LVL_COLOR,
                                   clsAdjustment.srResidualColor,
                                   ref ifd);

            // カラー：ガンクリ量
            if (0 == imageFileInfo.DataFormat)
            {
                // Checked again because this block does its own format lookup. Once DataFormat is
                // nonzero, the call is skipped.
                mainProcess.getInputImageDataformat(imageFileInfo);
            }
            // Formats 37 to 42 force ghost correction on, the opposite direction to the HPC switch
            // above. As before, the value is written into clsAdjustment.
            switch (imageFileInfo.DataFormat)
            {
                case 37: // Quattro DNG
                case 38: // Quattro DNG
                case 39: // Quattro DNG
                case 40: // Quattro DNG
                case 41: // Quattro DNG
                case 42: // Quattro DNG
                    clsAdjustment.usGCRemovalColor = (ushort)E_COLOR_REMOVAL.ON;
                    break;
            }

            // Any value other than E_COLOR_REMOVAL.ON is written as 0.
            if ((ushort)E_COLOR_REMOVAL.ON == clsAdjustment.usGCRemovalColor)
            {
                // This is the last write in the method, so its result is the value returned.
                retSetEntryToImageV4 = setAdjustmentParameterToImageFileInfoV4(
                                       ref imageFileInfo,
                                       (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_GHOST_CRRECTION_COLOR,
                                       1,
                                       ref ifd);
            }
            else
            {
                // The same tag is written with 0, so it is written on every call whatever the
                // setting.
                retSetEntryToImageV4 = setAdjustmentParameterToImageFileInfoV4(
                                       ref imageFileInfo,
                                       (uint)emTagKindColor | (uint)EmTagID.TAG_BRIREREL_GHOST_CRRECTION_COLOR,
                                       0,
                                       ref ifd);
            }
            // An EXIST from any write before the ghost correction tag is not carried into this
            // value.
            return retSetEntryToImageV4;
        }

        #endregion
    }
}
