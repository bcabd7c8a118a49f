/*
 * Holds the state behind the palette dialog's tone-curve panel and talks to its view only through
 * the public delegate fields. The CapabilityData setter fills two limit tables, keyed Color and
 * Mono, each covering four tone sliders, five range sliders and a set of preset-enable bits. The
 * AdjustParam setter then picks the active mode and rebuilds the preset combo box through the
 * delegates. It then copies that mode's limits, together with the current values, into
 * RangeSliderDatas and ToneSliderDatas. When the user picks a preset,
 * OnPresetComboBoxSelectedIndexChanged sends that preset's value out through
 * sendAdjustParamChangeMessage. Selection changes raised while AdjustParam is still running are
 * dropped. CapabilityData should be set before AdjustParam, because until then the tables hold
 * only default limits.
 */
namespace LanveNor.PaletteDialog.Logic
{
    using global::System;
    using System.Collections.Generic;
    using LanveNor.Common;
    using LanveNor.Manager.ImageProcessingManager;
    using LanveNor.Ui.AdustPalette;

    internal class ToneCurvePanelLogic
    {
        #region Event

        /// <summary>
        /// Every delegate is called with ?. so one the view leaves unset is simply skipped;
        /// addPresetList is called once per enabled preset, in combo box order.
        /// </summary>
        public Action<Const.ToneCurvePresetData> addPresetList;
        public Action resetPresetList;
        /// <summary>
        /// Receives -1 when the preset to select is not among the added items.
        /// </summary>
        public Action<int> setSelectIndexPreset;
        /// <summary>
        /// A null result, or no delegate at all, is treated as no selection.
        /// </summary>
        public Func<int> getSelectIndexPreset;

        public Action<bool> setEnablePresetComboBox;
        public Action<EAdjustmentParameters> setIdPresetComboBox;

        /// <summary>
        /// The AdjustChangeParam passed here is disposed as soon as the call returns, so a handler
        /// should copy what it needs rather than keep the object.
        /// </summary>
        public Action<EAdjustmentParameters, AdjustChangeParam> sendAdjustParamChangeMessage;

        #endregion

        #region Data

        /// <summary>
        /// Always holds five entries, created by the constructor; AdjustParam overwrites their
        /// fields in place and never replaces the list, so the view can keep a reference to it.
        /// </summary>
        public List<RangeSliderData> RangeSliderDatas { get; private set; } = new List<RangeSliderData>();

        /// <summary>
        /// One entry per ToneType, created by the constructor and updated in place by AdjustParam.
        /// </summary>
        public Dictionary<ToneType, ToneSliderData> ToneSliderDatas { get; private set; } = new Dictionary<ToneType, ToneSliderData>();

        /// <summary>
        /// Only the Color and Mono keys exist, so any other resolved ProcessMode would make the
        /// lookups in AdjustParam throw KeyNotFoundException.
        /// </summary>
        private Dictionary<EProcessMode, RangeSliderCapabilityData> rangeSliderCapabilityDatas = new Dictionary<EProcessMode, RangeSliderCapabilityData>();
        private Dictionary<EProcessMode, ToneSliderCapabilityData> toneSliderCapabilityDatas = new Dictionary<EProcessMode, ToneSliderCapabilityData>();

        public EPaletteProcessMode ProcessModeLogic = EPaletteProcessMode.E_PROCESS_MODE_Both;

        /// <summary>
        /// In Both mode, the mode follows the last value assigned from the settings. Otherwise the
        /// palette mode decides it: any nonzero value gives Mono and zero gives Color.
        /// </summary>
        public EProcessMode ProcessMode
        {
            get
            {
                if (this.ProcessModeLogic == EPaletteProcessMode.E_PROCESS_MODE_Both)
                {
                    return this.processModeAdjust;
                }

                return ((ushort)this.ProcessModeLogic != 0) ?
                    EProcessMode.E_PROCESS_MODE_MONO : EProcessMode.E_PROCESS_MODE_COLOR;
            }

            set
            {
                this.processModeAdjust = value;
            }
        }

        private EProcessMode processModeAdjust;

        /// <summary>
        /// The parameter id sent with preset changes; AdjustParam switches it between the colour
        /// and monochrome ids, and the colour id is used before the first AdjustParam.
        /// </summary>
        public EAdjustmentParameters presetComboBoxId = EAdjustmentParameters.E_FID_eToneCurveEditorStringColor;

        /// <summary>
        /// True only while the AdjustParam setter runs, so that combo box selection events raised
        /// by refilling the list are not sent back out as user changes.
        /// </summary>
        private bool isAdjustParamUpdateSelf;

        /// <summary>
        /// The presets added to the combo box, in combo box order.
        /// </summary>
        private List<Const.ToneCurvePresetData> presetItems = new List<Const.ToneCurvePresetData>();

        #endregion

        #region 構造体
        /// <summary>
        /// The constructor casts 0 to Count-1 into this enum, so its members must stay contiguous
        /// from zero.
        /// </summary>
        public enum ToneType
        {
            SHADOW = 0,
            DARK,
            LIGHT,
            HIGHLIGHT
        }

        /// <summary>
        /// One tone slider: its parameter id, its limits and step taken from the capability table,
        /// and its current value.
        /// </summary>
        public class ToneSliderData
        {
            /// <summary>ID</summary>
            public EAdjustmentParameters Id;

            /// <summary>誘導する相対補正最大値</summary>
            public int max;

            /// <summary>誘導する相対補正最小値</summary>
            public int min;

            /// <summary>誘導する相対補正ステップ</summary>
            public int step;

            /// <summary>
            /// Filled only in the ToneSliderDatas entries; the copies held in the capability tables
            /// leave it at its default.
            /// </summary>
            public ClassAdjustmentParameters.SRATIONAL adjustValue;
        }

        /// <summary>
        /// トーンカーブスライダーのCapabilityっぽいもの
        /// </summary>
        public class ToneSliderCapabilityData
        {
            /// <summary>プリセットの使用可否ビット</summary>
            public ushort toneCurveEditorString;

            /// <summary>
            /// Starts with a default entry for every ToneType, so the CapabilityData setter can
            /// index any tone without adding one.
            /// </summary>
            public Dictionary<ToneType, ToneSliderData> sliderData = new Dictionary<ToneType, ToneSliderData>();

            public ToneSliderCapabilityData()
            {
                foreach (ToneType type in Enum.GetValues(typeof(ToneType)))
                {
                    this.sliderData.Add(type, new ToneSliderData());
                }
            }
        }

        /// <summary>隣接スライダー取得用変数</summary>
        public class RangeSliderData
        {
            /// <summary>ID</summary>
            public EAdjustmentParameters adjustmentParameterId;

            /// <summary>
            /// Set only in the RangeSliderDatas entries, from the matching ushort field of the
            /// adjustment parameters.
            /// </summary>
            public ushort adjustValue;

            /// <summary>誘導する相対補正最小値</summary>
            public int min;

            /// <summary>誘導する相対補正最大値</summary>
            public int max = 255;
        }

        /// <summary>
        /// Sliderのデータ保持用
        /// </summary>
        public class RangeSliderCapabilityData
        {
            /// <summary>
            /// Five entries, for range sliders 1st to 5th at indices 0 to 4, the same index order
            /// that CapabilityData and AdjustParam use.
            /// </summary>
            public List<RangeSliderData> sliderData = new List<RangeSliderData>();

            public RangeSliderCapabilityData()
            {
                for (int i = 0; i < 5; i++)
                {
                    this.sliderData.Add(new RangeSliderData());
                }
            }
        }
        #endregion

        #region Cons/Dest

        /// <summary>
        /// Creates every entry in advance, and both mode keys, so the setters only overwrite fields
        /// and never need to add entries.
        /// </summary>
        public ToneCurvePanelLogic()
        {
            for (int i = 0; i < 5; i++)
            {
                RangeSliderDatas.Add(new RangeSliderData());
            }

            int countToneType = Enum.GetValues(typeof(ToneType)).Length;
            for (int i = 0; i < countToneType; i++)
            {
                ToneSliderDatas.Add((ToneType)i, new ToneSliderData());
            }

            this.rangeSliderCapabilityDatas.Add(EProcessMode.E_PROCESS_MODE_COLOR, new RangeSliderCapabilityData());
            this.rangeSliderCapabilityDatas.Add(EProcessMode.E_PROCESS_MODE_MONO, new RangeSliderCapabilityData());

            this.toneSliderCapabilityDatas.Add(EProcessMode.E_PROCESS_MODE_COLOR, new ToneSliderCapabilityData());
            this.toneSliderCapabilityDatas.Add(EProcessMode.E_PROCESS_MODE_MONO, new ToneSliderCapabilityData());
        }
        #endregion

        #region get/set

        /// <summary>
        /// Write-only. It fills both the Color and the Mono tables whatever the current mode, so a
        /// later mode change in AdjustParam needs no new capability data. Only the slNum member of
        /// each rational limit and step is kept.
        /// </summary>
        public ClassDllCapabilityData CapabilityData
        {
            set
            {
                // Writes one range slider's parameter id and limits into the table for the given
                // mode; the ushort limits are widened to int.
                void updateAreaCapability(EProcessMode mode, int index, EAdjustmentParameters parameters, ushort max, ushort min)
                {
                    this.rangeSliderCapabilityDatas[mode].sliderData[index].max = max;
                    this.rangeSliderCapabilityDatas[mode].sliderData[index].min = min;
                    this.rangeSliderCapabilityDatas[mode].sliderData[index].adjustmentParameterId = parameters;
                }

                // The Color table takes the plain curve parameters and the colour
                // preset bits.
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_COLOR].sliderData[ToneType.SHADOW].Id = EAdjustmentParameters.E_FID_srShadowCurve;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_COLOR].sliderData[ToneType.SHADOW].max = value.srShadowCurveMax.slNum;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_COLOR].sliderData[ToneType.SHADOW].min = value.srShadowCurveMin.slNum;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_COLOR].sliderData[ToneType.SHADOW].step = value.srShadowCurveStep.slNum;

                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_COLOR].sliderData[ToneType.DARK].Id = EAdjustmentParameters.E_FID_srDarkCurve;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_COLOR].sliderData[ToneType.DARK].max = value.srDarkCurveMax.slNum;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_COLOR].sliderData[ToneType.DARK].min = value.srDarkCurveMin.slNum;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_COLOR].sliderData[ToneType.DARK].step = value.srDarkCurveStep.slNum;

                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_COLOR].sliderData[ToneType.LIGHT].Id = EAdjustmentParameters.E_FID_srLightCurve;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_COLOR].sliderData[ToneType.LIGHT].max = value.srLightCurveMax.slNum;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_COLOR].sliderData[ToneType.LIGHT].min = value.srLightCurveMin.slNum;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_COLOR].sliderData[ToneType.LIGHT].step = value.srLightCurveStep.slNum;

                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_COLOR].sliderData[ToneType.HIGHLIGHT].Id = EAdjustmentParameters.E_FID_srHighlightCurve;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_COLOR].sliderData[ToneType.HIGHLIGHT].max = value.srHighlightCurveMax.slNum;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_COLOR].sliderData[ToneType.HIGHLIGHT].min = value.srHighlightCurveMin.slNum;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_COLOR].sliderData[ToneType.HIGHLIGHT].step = value.srHighlightCurveStep.slNum;

                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_COLOR].toneCurveEditorString = value.usToneCurveEditorStringColor;

                // The Mono key takes the monochrome parameters and preset bits. AdjustParam reads
                // them back under the same key.
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_MONO].sliderData[ToneType.SHADOW].Id = EAdjustmentParameters.E_FID_srToneCurveEditorShadowMonochrome;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_MONO].sliderData[ToneType.SHADOW].max = value.srToneCurveEditorShadowMonochromeMax.slNum;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_MONO].sliderData[ToneType.SHADOW].min = value.srToneCurveEditorShadowMonochromeMin.slNum;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_MONO].sliderData[ToneType.SHADOW].step = value.srToneCurveEditorShadowMonochromeStep.slNum;

                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_MONO].sliderData[ToneType.DARK].Id = EAdjustmentParameters.E_FID_srToneCurveEditorDarkMonochrome;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_MONO].sliderData[ToneType.DARK].max = value.srToneCurveEditorDarkMonochromeMax.slNum;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_MONO].sliderData[ToneType.DARK].min = value.srToneCurveEditorDarkMonochromeMin.slNum;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_MONO].sliderData[ToneType.DARK].step = value.srToneCurveEditorDarkMonochromeStep.slNum;

                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_MONO].sliderData[ToneType.LIGHT].Id = EAdjustmentParameters.E_FID_srToneCurveEditorLightMonochrome;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_MONO].sliderData[ToneType.LIGHT].max = value.srToneCurveEditorLightMonochromeMax.slNum;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_MONO].sliderData[ToneType.LIGHT].min = value.srToneCurveEditorLightMonochromeMin.slNum;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_MONO].sliderData[ToneType.LIGHT].step = value.srToneCurveEditorLightMonochromeStep.slNum;

                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_MONO].sliderData[ToneType.HIGHLIGHT].Id = EAdjustmentParameters.E_FID_srToneCurveEditorHighlightMonochrome;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_MONO].sliderData[ToneType.HIGHLIGHT].max = value.srToneCurveEditorHighlightMonochromeMax.slNum;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_MONO].sliderData[ToneType.HIGHLIGHT].min = value.srToneCurveEditorHighlightMonochromeMin.slNum;
                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_MONO].sliderData[ToneType.HIGHLIGHT].step = value.srToneCurveEditorHighlightMonochromeStep.slNum;

                this.toneSliderCapabilityDatas[EProcessMode.E_PROCESS_MODE_MONO].toneCurveEditorString = value.usToneurveEditorStringMonochrome;

                // Colour range sliders 1st to 5th go to indices 0 to 4.
                updateAreaCapability(EProcessMode.E_PROCESS_MODE_COLOR, 0, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider1st, value.usToneCurveEditorRangeSlider1stMax, value.usToneCurveEditorRangeSlider1stMin);
                updateAreaCapability(EProcessMode.E_PROCESS_MODE_COLOR, 1, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider2nd, value.usToneCurveEditorRangeSlider2ndMax, value.usToneCurveEditorRangeSlider2ndMin);
                updateAreaCapability(EProcessMode.E_PROCESS_MODE_COLOR, 2, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider3rd, value.usToneCurveEditorRangeSlider3rdMax, value.usToneCurveEditorRangeSlider3rdMin);
                updateAreaCapability(EProcessMode.E_PROCESS_MODE_COLOR, 3, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider4th, value.usToneCurveEditorRangeSlider4thMax, value.usToneCurveEditorRangeSlider4thMin);
                updateAreaCapability(EProcessMode.E_PROCESS_MODE_COLOR, 4, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider5th, value.usToneCurveEditorRangeSlider5thMax, value.usToneCurveEditorRangeSlider5thMin);

                // The monochrome range sliders use the same index order under the Mono key.
                updateAreaCapability(EProcessMode.E_PROCESS_MODE_MONO, 0, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider1stMonochrome, value.usToneCurveEditorRangeSlider1stMonochromeMax, value.usToneCurveEditorRangeSlider1stMonochromeMin);
                updateAreaCapability(EProcessMode.E_PROCESS_MODE_MONO, 1, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider2ndMonochrome, value.usToneCurveEditorRangeSlider2ndMonochromeMax, value.usToneCurveEditorRangeSlider2ndMonochromeMin);
                updateAreaCapability(EProcessMode.E_PROCESS_MODE_MONO, 2, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider3rdMonochrome, value.usToneCurveEditorRangeSlider3rdMonochromeMax, value.usToneCurveEditorRangeSlider3rdMonochromeMin);
                updateAreaCapability(EProcessMode.E_PROCESS_MODE_MONO, 3, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider4thMonochrome, value.usToneCurveEditorRangeSlider4thMonochromeMax, value.usToneCurveEditorRangeSlider4thMonochromeMin);
                updateAreaCapability(EProcessMode.E_PROCESS_MODE_MONO, 4, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider5thMonochrome, value.usToneCurveEditorRangeSlider5thMonochromeMax, value.usToneCurveEditorRangeSlider5thMonochromeMin);
            }
        }

        /// <summary>
        /// Write-only. The steps run in this order: set the flag, resolve the mode, rebuild the
        /// preset combo box, set its enabled state, copy the range sliders, copy the tone sliders,
        /// then clear the flag.
        /// </summary>
        public ClassAdjustmentParameters AdjustParam
        {
            set
            {
                this.isAdjustParamUpdateSelf = true;

                // Set first so that every lookup below uses the new mode. The stored value only
                // matters in Both mode; in the other palette modes the getter ignores it, and the
                // tables used follow ProcessModeLogic instead.
                ProcessMode = value.eProcessMode;

                // Tells the view which id the combo box now edits, refills the items (which also
                // sets the selection), and then records the id that later preset changes are sent
                // under.
                void presetCurveInit(enTornCurveEditorPreset selectPreset, EAdjustmentParameters Id, ushort capabilityPreset)
                {
                    this.setIdPresetComboBox?.Invoke(Id);
                    this.initCurveModeItems(selectPreset, capabilityPreset);
                    this.presetComboBoxId = Id;
                }

                // Colour takes the colour preset and id; every other resolved mode takes the
                // monochrome ones.
                if (this.ProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
                {
                    presetCurveInit(value.eToneCurveEditorStringColor, EAdjustmentParameters.E_FID_eToneCurveEditorStringColor,
                                this.toneSliderCapabilityDatas[this.ProcessMode].toneCurveEditorString);
                }
                else
                {
                    presetCurveInit(value.eToneurveEditorStringMonochrome, EAdjustmentParameters.E_FID_eToneurveEditorStringMonochrome,
                            this.toneSliderCapabilityDatas[this.ProcessMode].toneCurveEditorString);
                }

                // The combo box is enabled only when the mode's preset bits differ from the NONE
                // value cast to ushort.
                this.setEnablePresetComboBox?.Invoke(
                    this.toneSliderCapabilityDatas[this.ProcessMode].toneCurveEditorString != (ushort)enTornCurveEditorPreset.TORN_CURVE_EDITOR_PRESET_NONE);

                // Captured once for the resolved mode; updateBoundaryDatas reads it for each
                // index.
                var capability = this.rangeSliderCapabilityDatas[this.ProcessMode].sliderData;

                // Copies the id and limits from the capability entry at the same index, along with
                // the current value, into the live list entry.
                void updateBoundaryDatas(int index, ushort adjustvalue)
                {
                    this.RangeSliderDatas[index].adjustmentParameterId = capability[index].adjustmentParameterId;
                    this.RangeSliderDatas[index].adjustValue = adjustvalue;
                    this.RangeSliderDatas[index].max = capability[index].max;
                    this.RangeSliderDatas[index].min = capability[index].min;
                }

                if (this.ProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
                {
                    updateBoundaryDatas(0, value.usToneCurveEditorRangeSlider1st);
                    updateBoundaryDatas(1, value.usToneCurveEditorRangeSlider2nd);
                    updateBoundaryDatas(2, value.usToneCurveEditorRangeSlider3rd);
                    updateBoundaryDatas(3, value.usToneCurveEditorRangeSlider4th);
                    updateBoundaryDatas(4, value.usToneCurveEditorRangeSlider5th);
                }
                else
                {
                    updateBoundaryDatas(0, value.usToneCurveEditorRangeSlider1stMonochrome);
                    updateBoundaryDatas(1, value.usToneCurveEditorRangeSlider2ndMonochrome);
                    updateBoundaryDatas(2, value.usToneCurveEditorRangeSlider3rdMonochrome);
                    updateBoundaryDatas(3, value.usToneCurveEditorRangeSlider4thMonochrome);
                    updateBoundaryDatas(4, value.usToneCurveEditorRangeSlider5thMonochrome);
                }

                // The mode's tone capability entries, read by updateToneAdjustDatas.
                var sliderData = this.toneSliderCapabilityDatas[this.ProcessMode].sliderData;

                // Copies the id, max, min and step from the capability entry and stores the
                // current rational value for one tone.
                void updateToneAdjustDatas(ToneType type, ClassAdjustmentParameters.SRATIONAL adjustvalue)
                {
                    this.ToneSliderDatas[type].Id = sliderData[type].Id;
                    this.ToneSliderDatas[type].adjustValue = adjustvalue;
                    this.ToneSliderDatas[type].max = sliderData[type].max;
                    this.ToneSliderDatas[type].min = sliderData[type].min;
                    this.ToneSliderDatas[type].step = sliderData[type].step;
                }

                if (this.ProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
                {
                    updateToneAdjustDatas(ToneType.SHADOW, value.srShadowCurve);
                    updateToneAdjustDatas(ToneType.DARK, value.srDarkCurve);
                    updateToneAdjustDatas(ToneType.LIGHT, value.srLightCurve);
                    updateToneAdjustDatas(ToneType.HIGHLIGHT, value.srHighlightCurve);
                }
                else
                {
                    updateToneAdjustDatas(ToneType.SHADOW, value.srToneCurveEditorShadowMonochrome);
                    updateToneAdjustDatas(ToneType.DARK, value.srToneCurveEditorDarkMonochrome);
                    updateToneAdjustDatas(ToneType.LIGHT, value.srToneCurveEditorLightMonochrome);
                    updateToneAdjustDatas(ToneType.HIGHLIGHT, value.srToneCurveEditorHighlightMonochrome);
                }

                // Cleared here so that later selections made by the user reach
                // OnPresetComboBoxSelectedIndexChanged.
                this.isAdjustParamUpdateSelf = false;
            }
        }
        #endregion

        #region プライベートメソッド

        /// <summary>
        /// カーブ編集画面Combobox初期化
        /// </summary>
        /// <param name="capability"></param>
        public void initCurveModeItems(enTornCurveEditorPreset selectPreset, ushort capability)
        {
            this.resetPresetList?.Invoke();
            this.presetItems.Clear();

            int selectIndex = -1;
            int disableItemCount = 0;
            int presetDataListCount = Const.TONE_CURVE_PRESET_DATA_MAP.Count;
            for (int i = 0; i < presetDataListCount; i++)
            {
                // TORN_CURVE_EDITOR_PRESET_NONEは含んでいないのでマイナス
                bool isDisable = Const.TONE_CURVE_PRESET_DATA_MAP[i].eCurveMode == enTornCurveEditorPreset.TORN_CURVE_EDITOR_PRESET_NONE ||
                                (capability & (0x01 << ((int)Const.TONE_CURVE_PRESET_DATA_MAP[i].eCurveMode - 1))) == 0;

                // 未使用のアイテムはスキップ
                if (isDisable)
                {
                    disableItemCount++;
                    continue;
                }

                // The view's list and presetItems are extended in the same order, so combo box
                // index k always matches presetItems[k]; the selection handler relies on this.
                this.addPresetList?.Invoke(Const.TONE_CURVE_PRESET_DATA_MAP[i]);
                this.presetItems.Add(Const.TONE_CURVE_PRESET_DATA_MAP[i]);

                // コンボボックスに使用していないアイテムがある場合は、選択しているプリセット番号より前にあるアイテムの使用/未使用を計算する
                if (Const.TONE_CURVE_PRESET_DATA_MAP[i].eCurveMode == selectPreset)
                {
                    selectIndex = i - disableItemCount;
                }
            }
            // Passes -1 when the selected preset is disabled or absent from the map.
            this.setSelectIndexPreset?.Invoke(selectIndex);
        }

        /// <summary>
        /// カーブ編集モードコンボボックス選択変更イベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">イベント引数</param>
        public void OnPresetComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            int? selectedIndex = this.getSelectIndexPreset?.Invoke();

            // Returns early while AdjustParam is refilling the list, when no getter is set, or
            // when nothing is selected, for example after initCurveModeItems has passed -1.
            if (this.isAdjustParamUpdateSelf || selectedIndex is null || selectedIndex < 0)
            {
                return;
            }

            // This looks up the preset at the combo box position among the presets that were
            // added to the list.
            var value = new AdjustChangeParam()
            {
                iValue = this.presetItems[selectedIndex.Value].GetAdjustParamValue(),
            };

            this.sendAdjustParamChangeMessage?.Invoke(this.presetComboBoxId, value);

            value.Dispose();

        }

        #endregion

    }
}
