/*
 * Turns the editor's range and adjust values into pixel points for drawing the tone curve. Values
 * come either in one go through AdjustParam, chosen by process mode, or one at a time through the
 * update methods. The limits come from CapabilityData. Both setters recompute the limits, so the
 * mode and the capability can be given in either order. Every point query builds a fresh six-point
 * array from the current state through curvePoints. The upper and lower queries work on a copy of
 * the adjust values, so the stored ones stay as they are.
 */
using System;
using System.Drawing;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.UiParts.ToneCurve.Logics
{
    /// <summary>
    /// トーンカーブの座標計算
    /// </summary>
    /// <remarks>
    /// The curve runs through six points in the drawing area: the start of the range (range slider
    /// 1, black), the middle of each of the four areas (shadow, dark, light, highlight) and the end
    /// of the range (range slider 5, white). Range values run 0-255 across the width. An area's
    /// point sits on the straight line from start to end and moves with its adjust value: a
    /// positive value moves it toward the line's height at the area's right border, a negative one
    /// toward the height at its left border, reaching 70% of that way at the capability's maximum
    /// or minimum.
    /// </remarks>
    public class CtmToneCurveLogic
    {
        /// <summary>調整エリア(0-3の値で描画側から指定される)</summary>
        public enum AreaAdjustType
        {
            Shadow = 0,
            Dark,
            Light,
            HighLight,
        }

        /// <summary>範囲スライダー(境界)</summary>
        public enum AreaRangeType
        {
            /// <summary>
            /// UnKnown maps to index -1 in updateAreaAdjust and is dropped there; Start to End map
            /// to rangeValues indexes 0 to 4.
            /// </summary>
            UnKnown = 0,
            Start,
            ShadowDark,
            DarkLight,
            LightHighLight,
            End,
        }

        /// <summary>範囲スライダーの最大値</summary>
        private const int RANGE_MAX = 255;

        /// <summary>最大調整値で境界の高さまで動かす割合</summary>
        private const float ADJUST_RATE = 0.7f;

        /// <summary>範囲スライダーの初期値</summary>
        private static readonly int[] DEF_RANGE_VALUES = { 0, 64, 128, 192, 255 };

        /// <summary>
        /// Drawing area size, at least 1 in each direction so the width-1 and height-1 terms below
        /// never go negative.
        /// </summary>
        private readonly int width;
        private readonly int height;

        /// <summary>
        /// Own copy of the defaults, so updates never change DEF_RANGE_VALUES or another instance's
        /// ranges.
        /// </summary>
        private readonly int[] rangeValues = (int[])DEF_RANGE_VALUES.Clone();
        /// <summary>
        /// Indexed by AreaAdjustType. The limit arrays stay 0 until a capability is set, and with a
        /// limit of 0 curvePoints ignores adjust values of that sign, so the curve stays straight.
        /// </summary>
        private readonly int[] adjustValues = new int[4];
        private readonly int[] adjustMin = new int[4];
        private readonly int[] adjustMax = new int[4];

        /// <summary>
        /// Null until CapabilityData is set; updateAdjustLimits does nothing while it is null.
        /// </summary>
        private ClassDllCapabilityData capability;
        private EProcessMode processMode = EProcessMode.E_PROCESS_MODE_COLOR;
        private enTornCurveEditorPreset preset = enTornCurveEditorPreset.TORN_CURVE_EDITOR_PRESET_NONE;

        /// <param name="size">描画領域の幅(X)と高さ(Y)</param>
        public CtmToneCurveLogic(Point size)
        {
            width = Math.Max(1, size.X);
            height = Math.Max(1, size.Y);
        }

        /// <summary>一括表示(プリセットカーブを描かない)</summary>
        public bool IsBatchDisplay { get; set; }

        public ClassDllCapabilityData CapabilityData
        {
            set
            {
                // The limits also depend on processMode, so they are read here and read again
                // whenever AdjustParam changes the mode.
                capability = value;
                updateAdjustLimits();
            }
        }

        /// <summary>
        /// Takes the process mode, the preset, the four adjust values and the five range values of
        /// the curve that the mode edits (the plain curve for the colour process, the monochrome
        /// editor curve otherwise).
        /// </summary>
        public ClassAdjustmentParameters AdjustParam
        {
            set
            {
                // A null parameter leaves mode, preset, adjusts and ranges as they were.
                if (value == null)
                {
                    return;
                }
                processMode = value.eProcessMode;
                if (processMode == EProcessMode.E_PROCESS_MODE_COLOR)
                {
                    preset = value.eToneCurveEditorStringColor;
                    adjustValues[0] = value.srShadowCurve.slNum;
                    adjustValues[1] = value.srDarkCurve.slNum;
                    adjustValues[2] = value.srLightCurve.slNum;
                    adjustValues[3] = value.srHighlightCurve.slNum;
                    // Five range values, each capped at 255 by setRanges.
                    setRanges(value.usToneCurveEditorRangeSlider1st, value.usToneCurveEditorRangeSlider2nd, value.usToneCurveEditorRangeSlider3rd,
                        value.usToneCurveEditorRangeSlider4th, value.usToneCurveEditorRangeSlider5th);
                }
                else
                {
                    preset = value.eToneurveEditorStringMonochrome;
                    adjustValues[0] = value.srToneCurveEditorShadowMonochrome.slNum;
                    adjustValues[1] = value.srToneCurveEditorDarkMonochrome.slNum;
                    adjustValues[2] = value.srToneCurveEditorLightMonochrome.slNum;
                    adjustValues[3] = value.srToneCurveEditorHighlightMonochrome.slNum;
                    setRanges(value.usToneCurveEditorRangeSlider1stMonochrome, value.usToneCurveEditorRangeSlider2ndMonochrome, value.usToneCurveEditorRangeSlider3rdMonochrome,
                        value.usToneCurveEditorRangeSlider4thMonochrome, value.usToneCurveEditorRangeSlider5thMonochrome);
                }
                // The mode may have switched between colour and monochrome, so the limits are read
                // again for the new mode.
                updateAdjustLimits();
            }
        }

        /// <summary>
        /// 範囲スライダーの初期位置(X:範囲値 0-255, Y:その範囲値での直線の出力値)
        /// </summary>
        public Point[] resetRangePoints
        {
            get
            {
                Point[] points = new Point[DEF_RANGE_VALUES.Length];
                for (int i = 0; i < DEF_RANGE_VALUES.Length; i++)
                {
                    // X and Y are both the range value because the default straight line maps each
                    // input to itself: (0,0), (64,64), (128,128), (192,192), (255,255). These are
                    // range values, not pixels.
                    points[i] = new Point(DEF_RANGE_VALUES[i], DEF_RANGE_VALUES[i]);
                }
                return points;
            }
        }

        /// <summary>プリセットカーブを描くか(一括表示でなく、プリセットが選ばれているとき)</summary>
        public bool isDrawPresetCurve
        {
            get { return !IsBatchDisplay && preset != enTornCurveEditorPreset.TORN_CURVE_EDITOR_PRESET_NONE; }
        }

        /// <summary>プリセットカーブ(標準の直線)の座標</summary>
        public Point[] PresetCurvePoints
        {
            // All four adjusts are zero, so every middle point lies on the straight line from
            // start to end at the current ranges.
            get { return curvePoints(new int[4]); }
        }

        /// <summary>エリアの調整値を更新する</summary>
        public void updateAdjustSlider(AreaAdjustType type, int value)
        {
            // Indexes outside 0-3 are ignored. The value is stored unclamped, and curvePoints caps
            // its effect at the limit.
            int index = (int)type;
            if (0 <= index && index < adjustValues.Length)
            {
                adjustValues[index] = value;
            }
        }

        /// <summary>範囲スライダーの値を更新する(UnKnownは無視)</summary>
        public void updateAreaAdjust(AreaRangeType type, int value)
        {
            // Start is 1, so subtracting 1 gives the rangeValues index. UnKnown gives -1 and is
            // dropped, as are negative values; larger values are capped at 255. Example:
            // (DarkLight, 300) stores 255 at index 2.
            int index = (int)type - 1;
            if (0 <= index && index < rangeValues.Length && 0 <= value)
            {
                rangeValues[index] = Math.Min(value, RANGE_MAX);
            }
        }

        /// <summary>現在の調整値でのカーブの座標</summary>
        public Point[] AdjustCurvePoints()
        {
            return curvePoints(adjustValues);
        }

        /// <summary>エリアの調整値が最大のときのカーブの座標(調整範囲の上端)</summary>
        public Point[] UpperCurvePoints(AreaAdjustType type)
        {
            // Works on a copy, so showing the upper bound does not change the stored adjust
            // values.
            int[] adjusts = (int[])adjustValues.Clone();
            int index = (int)type;
            if (0 <= index && index < adjusts.Length)
            {
                adjusts[index] = adjustMax[index];
            }
            return curvePoints(adjusts);
        }

        /// <summary>エリアの調整値が最小のときのカーブの座標(調整範囲の下端)</summary>
        public Point[] LowerCurvePoints(AreaAdjustType type)
        {
            // Works on a copy as UpperCurvePoints does, with the area's minimum in place of its
            // adjust.
            int[] adjusts = (int[])adjustValues.Clone();
            int index = (int)type;
            if (0 <= index && index < adjusts.Length)
            {
                adjusts[index] = adjustMin[index];
            }
            return curvePoints(adjusts);
        }

        /// <summary>
        /// Needs at least five values. Each is capped at 255 but not raised at the low end.
        /// </summary>
        private void setRanges(params int[] values)
        {
            for (int i = 0; i < rangeValues.Length; i++)
            {
                rangeValues[i] = Math.Min(values[i], RANGE_MAX);
            }
        }

        /// <summary>処理モードに応じた調整値の範囲をCapabilityから取る</summary>
        private void updateAdjustLimits()
        {
            if (capability == null)
            {
                return;
            }
            if (processMode == EProcessMode.E_PROCESS_MODE_COLOR)
            {
                // Indexes 0-3 follow AreaAdjustType: shadow, dark, light, highlight.
                setLimit(0, capability.srShadowCurveMin.slNum, capability.srShadowCurveMax.slNum);
                setLimit(1, capability.srDarkCurveMin.slNum, capability.srDarkCurveMax.slNum);
                setLimit(2, capability.srLightCurveMin.slNum, capability.srLightCurveMax.slNum);
                setLimit(3, capability.srHighlightCurveMin.slNum, capability.srHighlightCurveMax.slNum);
            }
            else
            {
                setLimit(0, capability.srToneCurveEditorShadowMonochromeMin.slNum, capability.srToneCurveEditorShadowMonochromeMax.slNum);
                setLimit(1, capability.srToneCurveEditorDarkMonochromeMin.slNum, capability.srToneCurveEditorDarkMonochromeMax.slNum);
                setLimit(2, capability.srToneCurveEditorLightMonochromeMin.slNum, capability.srToneCurveEditorLightMonochromeMax.slNum);
                setLimit(3, capability.srToneCurveEditorHighlightMonochromeMin.slNum, capability.srToneCurveEditorHighlightMonochromeMax.slNum);
            }
        }

        private void setLimit(int index, int min, int max)
        {
            adjustMin[index] = min;
            adjustMax[index] = max;
        }

        /// <summary>範囲値からX座標</summary>
        private float toX(double rangeValue)
        {
            // Maps 0-255 onto 0 to width-1. Example: width 511 and range 128 give 128*510/255 =
            // 256.
            return (float)(rangeValue * (width - 1) / RANGE_MAX);
        }

        /// <summary>始点(下端)から終点(上端)への直線上のY座標</summary>
        private float lineY(float x)
        {
            float x0 = toX(rangeValues[0]);
            float x1 = toX(rangeValues[4]);
            // When the start is at or past the end there is no line to follow, so every point on
            // it gets the middle height.
            if (x1 <= x0)
            {
                return (height - 1) / 2f;
            }
            // Y runs downward, so the line goes from the bottom (height-1) at the start to 0 at
            // the end. Example: height 256, width 256, start 0, end 255: x 32 gives 255-32 = 223.
            return (height - 1) - (height - 1) * (x - x0) / (x1 - x0);
        }

        private Point[] curvePoints(int[] adjusts)
        {
            Point[] points = new Point[6];
            // The first and last points pin the start to the bottom edge and the end to the top
            // edge.
            points[0] = new Point((int)Math.Round(toX(rangeValues[0])), height - 1);
            for (int i = 0; i < 4; i++)
            {
                float left = toX(rangeValues[i]);
                float right = toX(rangeValues[i + 1]);
                // Before its adjust is applied, the middle point of area i lies halfway between
                // range slider i and range slider i+1.
                float x = (left + right) / 2f;
                float y = lineY(x);
                int adjust = adjusts[i];
                if (0 < adjust && 0 < adjustMax[i])
                {
                    // A positive adjust moves the point toward the line's height at the right
                    // border, by adjust/max (capped at 1) times 0.7. Example with width and height
                    // 256, default ranges, shadow area: x 32, y 223, right border y 191. At the
                    // maximum, y becomes 223-32*0.7 = 200.6 and is drawn at 201. At half the
                    // maximum it becomes 211.8, drawn at 212.
                    y += (lineY(right) - y) * Math.Min(1f, (float)adjust / adjustMax[i]) * ADJUST_RATE;
                }
                else if (adjust < 0 && adjustMin[i] < 0)
                {
                    // For a negative adjust, adjust/min is positive because both are negative. The
                    // point moves the same share of the way toward the left border's height, which
                    // is lower on screen.
                    y += (lineY(left) - y) * Math.Min(1f, (float)adjust / adjustMin[i]) * ADJUST_RATE;
                }
                points[i + 1] = new Point((int)Math.Round(x), (int)Math.Round(y));
            }
            points[5] = new Point((int)Math.Round(toX(rangeValues[4])), 0);
            return points;
        }
    }
}
