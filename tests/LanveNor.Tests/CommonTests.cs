/*
 * Each test calls the static helpers with values taken from the Const crop tables, or with small
 * made-up sizes, and compares the result with the table entry or with the ratio it should keep.
 * Several cases run one helper and then its inverse, so a change to either side shows up as a
 * mismatch. The float-parsing test changes the thread cultures and a private static cache through
 * reflection, and puts all three back in a finally block. The last tests build UI list views in
 * memory and need no window.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using LanveNor.Common;
using Xunit;

namespace LanveNor.Tests
{
    /// <summary>
    /// The rules of LanveNor.Common that the developing and saving jobs rest on: which data
    /// formats are DC cameras, which crop table an image width selects, the aspect ratio read
    /// back from a crop, the colour filter arithmetic of the white balance and the wrapping of
    /// errors.
    /// </summary>
    public class CommonTests
    {
        /// <summary>
        /// Zero as a data format stands for a file with none of the named DataFormat values used
        /// here; the cases pair it with the non-DC result unless DC cropping is switched on.
        /// </summary>
        private const uint PLAIN_FORMAT = 0;

        // ---- which raw data formats count as DC (single crop) cameras ----

        [Theory]
        [InlineData((uint)DataFormat.MERRILL, 0u, E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_16_9)]
        [InlineData((uint)DataFormat.DP, 0u, E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_16_9)]
        [InlineData(PLAIN_FORMAT, 1u, E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_16_9)]
        [InlineData((uint)DataFormat.TIFF_1_CROP_ON, 0u, E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_16_9)]
        [InlineData(PLAIN_FORMAT, 0u, E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_16_9)]
        public void AspectFromSize_DcOnlyForMerrillDpOrDcCropping(uint dataFormat, uint dcCroppingRaw, E_ASPECT_RATIO_SETTING expected)
        {
            // 1920x1080 is exactly 16:9, so only the DC/non-DC choice varies; a dcCroppingRaw of 1
            // makes even the plain format DC.
            Assert.Equal(expected, LanveNorUtility.getAspectRateFromCropPos(1920, 1080, dcCroppingRaw, dataFormat));
            // Portrait gives the same answer.
            Assert.Equal(expected, LanveNorUtility.getAspectRateFromCropPos(1080, 1920, dcCroppingRaw, dataFormat));
        }

        [Fact]
        public void AspectFromSize_SevenBySixCropOfTheTableIsReadBackAsSevenBySix_AndThumbnailedSo()
        {
            // The 7:6 row of the F23 Hi table; its width and height are right minus left and
            // bottom minus top.
            var c = Const.F23_HI_IMAGE_SIZE_NORMAL[(int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_7_6];
            Assert.Equal(E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_7_6,
                LanveNorUtility.getAspectRateFromCropPos((ushort)(c.usRight - c.usLeft), (ushort)(c.usBottom - c.usTop)));
            int w = 0, h = 0;
            // Fitting 700x600 into 160 keeps the ratio: 160 × 600 / 700 ≈ 137.1, so the expected
            // size is 160x137.
            Manager.FileIOManager.FileIOUtility.calculationThumbnailImageRatio(160, 700, 600, ref w, ref h, false);
            Assert.Equal(new[] { 160, 137 }, new[] { w, h });
        }

        // ---- the crop an aspect setting gives, chosen by the image width ----

        [Fact]
        public void CropByWidth_DcSettingOnTigerFrameCutsInsideTheDcArea()
        {
            ushort l = 0, t = 0, r = 0, b = 0;
            // Row 0 of the Tiger crop-off table is the whole frame, and its right and bottom are
            // the image size.
            var full = Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[0];
            var dcArea = Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[(int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_3_2];
            // The DC_3_2 row marks the DC area; a DC 16:9 crop must keep its left and right and
            // trim only top and bottom.
            LanveNorUtility.getCropPosFromAspectRate(full.usRight, full.usBottom, E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_16_9, ref l, ref t, ref r, ref b);

            Assert.True(dcArea.usLeft > 0 && dcArea.usRight < full.usRight, "the DC area lies inside the frame");
            Assert.Equal(dcArea.usLeft, l);
            Assert.Equal(dcArea.usRight, r);
            Assert.True(t > dcArea.usTop && b < dcArea.usBottom);
            // The crop must be 16:9 to two decimal places, even though the table coordinates are
            // whole pixels.
            Assert.Equal(16.0 / 9.0, (double)(r - l) / (b - t), 2);
        }

        [Fact]
        public void CropByWidth_PlainSettingOnF23UsesItsTable_UnknownWidthFallsToLo()
        {
            ushort l = 0, t = 0, r = 0, b = 0;
            var hi = Const.F23_HI_IMAGE_SIZE_NORMAL;
            // The F23 Hi full width selects the F23 Hi table, so the 1:1 crop must match that
            // table's row.
            LanveNorUtility.getCropPosFromAspectRate(hi[0].usRight, hi[0].usBottom, E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_1_1, ref l, ref t, ref r, ref b);
            Assert.Equal(hi[(int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_1_1].usLeft, l);
            Assert.Equal(r - l, b - t);
            // A square crop on a landscape frame uses the full height, so its side equals the
            // frame height.
            Assert.Equal(hi[0].usBottom, b - t);

            // A width of no table takes the F23 Lo crop.
            LanveNorUtility.getCropPosFromAspectRate(1234, 800, E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_3, ref l, ref t, ref r, ref b);
            // 1234 is the width of no table; a plain setting then falls back to the F23 Lo row.
            var lo = Const.F23_LO_IMAGE_SIZE_NORMAL[(int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_3];
            Assert.Equal(new[] { lo.usLeft, lo.usTop, lo.usRight, lo.usBottom }, new[] { l, t, r, b });
        }

        [Fact]
        public void CropByWidth_DcSettingOnUnknownWidthLeavesThePositions()
        {
            // Non-zero starting values show whether the call wrote anything; a DC setting with an
            // unknown width must leave all four alone.
            ushort l = 1, t = 2, r = 3, b = 4;
            LanveNorUtility.getCropPosFromAspectRate(1234, 800, E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_4_3, ref l, ref t, ref r, ref b);
            Assert.Equal(new ushort[] { 1, 2, 3, 4 }, new[] { l, t, r, b });
        }

        // ---- the aspect ratio read back from the trimming of a saved file ----

        [Theory]
        [InlineData((uint)DataFormat.TIFF_1_CROP_ON, 5424, E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_4_3)]
        [InlineData((uint)DataFormat.TIFF_2_CROP_ON, 2712, E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_16_9)]
        [InlineData((uint)DataFormat.DP, 4704, E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_21_9)]
        [InlineData((uint)DataFormat.MERRILL, 2352, E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_1_1)]
        [InlineData(PLAIN_FORMAT, 4704, E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_7_6)]
        [InlineData(PLAIN_FORMAT, 2352, E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_5)]
        public void AspectFromTrimming_ReadsBackTheSettingOfItsFormatsTable(uint dataFormat, int width, E_ASPECT_RATIO_SETTING setting)
        {
            ushort l = 0, t = 0, r = 0, b = 0;
            // DP and MERRILL crops come from the fixed Tiger crop-on functions; the Hi variant is
            // chosen when the width equals the full width of the Tiger crop-on Hi table.
            if (dataFormat == (uint)DataFormat.DP || dataFormat == (uint)DataFormat.MERRILL)
            {
                // These cameras store the crop of their own (crop-on) image.
                bool hi = width == Const.TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL[0].usRight;
                if (hi) LanveNorUtility.getCropPosFromAspectRateFixedHi4Tiger(true, setting, ref l, ref t, ref r, ref b);
                else LanveNorUtility.getCropPosFromAspectRateFixedLo4Tiger(true, setting, ref l, ref t, ref r, ref b);
            }
            else
            {
                // A height of 0 is passed because the test relies on the width alone to pick the
                // table.
                LanveNorUtility.getCropPosFromAspectRate(width, 0, setting, ref l, ref t, ref r, ref b);
            }
            // A zero-width crop would mean no table row was found, and the read-back below would
            // prove nothing.
            Assert.NotEqual(0, r - l);
            // Round trip: the rectangle made for a setting must be recognised as that same setting
            // for its data format.
            Assert.Equal(setting, LanveNorUtility.GetAspectRatioSetting(l, t, r, b, dataFormat));
        }

        [Theory]
        [InlineData((uint)DataFormat.DP, E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_3_2)]
        [InlineData((uint)DataFormat.TIFF_1_CROP_ON, E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2)]
        [InlineData(PLAIN_FORMAT, E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2)]
        public void AspectFromTrimming_UnknownOrWholeImageFallsBackTo3x2(uint dataFormat, E_ASPECT_RATIO_SETTING expected)
        {
            // (1,2,3,4) matches no table row, so the fallback applies: DC 3:2 for DP, plain 3:2
            // otherwise.
            Assert.Equal(expected, LanveNorUtility.GetAspectRatioSetting(1, 2, 3, 4, dataFormat));
            var whole = Const.TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL[0];
            // The whole-frame rectangle also maps to 3:2 rather than to some other ratio.
            Assert.Equal(expected, LanveNorUtility.GetAspectRatioSetting(whole.usLeft, whole.usTop, whole.usRight, whole.usBottom, dataFormat));
        }

        [Fact]
        public void BayerTable_FindsTheCropOfTheImageSizeOnly()
        {
            ushort l = 9, t = 9, r = 9, b = 9;
            Assert.True(LanveNorUtility.getCropPosFromAspectRateTable(Const.BAYER_IMAGE_NOMAL_DATAS, 6000, 4000,
                E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_1_1, ref l, ref t, ref r, ref b));
            // 6000x4000 at 1:1 keeps the full height of 4000 and centres it: (6000 − 4000) / 2 =
            // 1000 on each side.
            Assert.Equal(new ushort[] { 1000, 0, 5000, 4000 }, new[] { l, t, r, b });

            // One pixel off in width matches no entry; the call returns false and the values from
            // the first call remain.
            Assert.False(LanveNorUtility.getCropPosFromAspectRateTable(Const.BAYER_IMAGE_NOMAL_DATAS, 6001, 4000,
                E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_1_1, ref l, ref t, ref r, ref b));
            Assert.Equal(new ushort[] { 1000, 0, 5000, 4000 }, new[] { l, t, r, b });
        }

        // ---- white balance: CC filter strings and RGB gains ----

        [Fact]
        public void CcString_ToGainsAndBack()
        {
            FColorFloat cmy = new FColorFloat();
            Assert.True(CalcurateAutoAdjustSetting.CCStringToCMY("CC10C+CC05Y", ref cmy));
            FColorFloat gains = CalcurateAutoAdjustSetting.CMYFilterToRGBGains(cmy);
            // CC10C is a cyan density of 0.10, which scales red by 10^−0.10; green stays at 1.
            Assert.Equal(Math.Pow(10, -0.10), gains.R, 6);
            Assert.Equal(1.0, gains.G, 6);
            Assert.Equal(Math.Pow(10, -0.05), gains.B, 6);
            // Converting the gains back must give the same filter string, zero-padded to two
            // digits as in CC05Y.
            Assert.Equal("CC10C+CC05Y", CalcurateAutoAdjustSetting.RGBGainsToCCString(gains));

            // A red filter is magenta plus yellow; only the ratios of the gains count.
            Assert.True(CalcurateAutoAdjustSetting.CCStringToCMY("20R", ref cmy));
            // Doubling every gain must not change the string, because only the ratios between the
            // gains count.
            Assert.Equal("CC20M+CC20Y", CalcurateAutoAdjustSetting.RGBGainsToCCString(CalcurateAutoAdjustSetting.CMYFilterToRGBGains(cmy) * 2.0));

            FColorFloat unchanged = cmy;
            // A string that is not a filter must return false.
            Assert.False(CalcurateAutoAdjustSetting.CCStringToCMY("AUTO", ref cmy));
            // Assert.Same checks that the same object stays in cmy, so the call did not replace
            // the reference.
            Assert.Same(unchanged, cmy);
        }

        [Fact]
        public void ColourPlaneAndChart_RoundTripTheGains()
        {
            FColorFloat gains = new FColorFloat(0.5, 1.0, 0.8);
            float x, y;
            CalcurateAutoAdjustSetting.RGBtoXY(gains, out x, out y);
            FColorFloat back = new FColorFloat();
            // The false argument is passed as the tests use it; the round trip must give back the
            // gains to four decimal places.
            CalcurateAutoAdjustSetting.XYtoRGB(x, y, false, ref back);
            Assert.Equal(0.5, back.R, 4);
            Assert.Equal(1.0, back.G, 4);
            Assert.Equal(0.8, back.B, 4);

            double g = 0, bl = 0, a = 0, m = 0;
            FColorFloat lbcc = CalcurateAutoAdjustSetting.ChangeRGBToLBCC(gains);
            // Red 0.5 below blue 0.8 must come out as a blue shift with no amber, and green, the
            // largest gain, as a green shift with no magenta.
            CalcurateAutoAdjustSetting.ChangeLBCCToGBAM(lbcc, ref g, ref bl, ref a, ref m);
            Assert.True(bl > 0 && a == 0, "less red than blue is a blue shift");
            Assert.True(g > 0 && m == 0, "more green is a green shift");
            // Back through the chart, only the gain ratios are compared, and only to one decimal
            // place, since the chart steps are coarse.
            FColorFloat chart = CalcurateAutoAdjustSetting.ChangeLBCCToRGB(CalcurateAutoAdjustSetting.ChangeGBAMToLBCC(g, bl, a, m));
            Assert.Equal(gains.R / gains.G, chart.R / chart.G, 1);
            Assert.Equal(gains.B / gains.G, chart.B / chart.G, 1);
        }

        // ---- numbers read from settings text ----

        [Fact]
        public void FloatParse_ReadsWithTheCultureThatChoseTheSeparator()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
            // The separators are cached on first use; empty makes them be worked out again here.
            FieldInfo point = typeof(LanveNorUtility).GetField("m_strPointCurrent", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                // A German number format with an English user interface.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                // Emptying the cached separator makes the helpers work it out again from the
                // cultures set above.
                point.SetValue(null, String.Empty);
                float f;
                double d;
                Assert.True(LanveNorUtility.floatParse("1.5", out f));
                Assert.Equal(1.5f, f);
                Assert.True(LanveNorUtility.doubleParse("2,25", out d));
                Assert.Equal(2.25, d);
            }
            finally
            {
                // Restoring the cultures and emptying the cache again keeps later tests from
                // parsing with the German separator.
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
                point.SetValue(null, String.Empty);
            }
        }

        // ---- errors ----

        [Fact]
        public void ThrowDortanexException_WrapsWithMessageCodeAndFile()
        {
            string code = null;
            var wrapped = Assert.Throws<LanveNorException>(() =>
                LanveNorException.throwDortanexException(new IOException("disk"), ref code));
            Assert.Equal(E_ErrMsgID.E_ERRMSG_C_05, wrapped.eErrMsgId);
            Assert.Equal("C-5", code);
            // The original exception is kept as the inner exception.
            Assert.IsType<IOException>(wrapped.InnerException);
            Assert.Equal(EReturnStatus.E_RTS_FILE_NOT_FOUND_ERROR, LanveNorException.getReturnStatusFromExp(new FileNotFoundException()));

            var own = new LanveNorException(E_ErrMsgID.E_ERRMSG_C_11);
            // A LanveNorException passed in is rethrown as the same object, now carrying the file
            // name and window given.
            var again = Assert.Throws<LanveNorException>(() => LanveNorException.throwDortanexException(own, "a.x3f", this));
            Assert.Same(own, again);
            Assert.Equal("a.x3f", again.strFileName);
            Assert.Same(this, again.oWindow);
            Assert.Equal(E_ErrMsgID.E_ERRMSG_C_11, LanveNorException.getErrMsgId(again));
        }

        // ---- the colour profiles embedded in saved files ----

        [Fact]
        public void IccProfiles_AreWholeRgbDisplayProfiles()
        {
            foreach (byte[] p in new[] { Const.ICCProfile_sRGB, Const.ICCProfile_AdobeRGB, Const.ICCProfile_AppleRGB, Const.ICCProfile_ColorMatchRGB, Const.ICCProfile_ROMMRGB })
            {
                // An ICC header starts with the profile size as a big-endian 32-bit number, which
                // must equal the array length.
                int size = (p[0] << 24) | (p[1] << 16) | (p[2] << 8) | p[3];
                Assert.Equal(p.Length, size);
                // Bytes 12–23 hold the device class, colour space and connection space: monitor,
                // RGB and XYZ.
                Assert.Equal("mntrRGB XYZ ", Encoding.ASCII.GetString(p, 12, 12));
                // The "acsp" signature at offset 36 marks a valid ICC header.
                Assert.Equal("acsp", Encoding.ASCII.GetString(p, 36, 4));
            }
            Assert.NotEqual(Const.ICCProfile_sRGB, Const.ICCProfile_AdobeRGB);
        }

        // ---- the UI's business logic ----

        [Fact]
        public void FieldPresentsColor_PartialResetKeepsDefringeOfBothAndDropsItWhenOff()
        {
            // The same partial reset runs with defringe on (GM) and off.
            foreach (EFringeCorrectionSwitch sw in new[] { EFringeCorrectionSwitch.E_DEFRINGE_GM, EFringeCorrectionSwitch.E_DEFRINGE_OFF })
            {
                var src = new Manager.ImageProcessingManager.ClassAdjustmentParameters { eDefringeSwitch = sw, ssDefringeGreenHue = 5, ssDefringeMagentaHue = 5 };
                var dest = new Manager.ImageProcessingManager.ClassAdjustmentParameters { eDefringeSwitch = sw };
                Assert.True(Ui.Common.BusinessLogic.UpdateFiledPresentsColor(src, false, ref dest, true));
                bool on = sw == EFringeCorrectionSwitch.E_DEFRINGE_GM;
                // The hue fields must stay present only when the switch is GM, and must be dropped
                // when it is off.
                Assert.Equal(on, Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresents(dest, EAdjustmentParameters.E_FID_ssDefringeGreenHue));
                Assert.Equal(on, Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresents(dest, EAdjustmentParameters.E_FID_ssDefringeMagentaHue));
            }
        }

        [Fact]
        public void CtmIsX3IFileExist_AllCheckWithNothingSelectedLooksAtTheList()
        {
            var list = new Ui.View.CtmListView();
            var item = new Ui.View.CtmListViewItem("d.x3i");
            item.imageFileInfoItem.imageFileInfo = new Manager.FileIOManager.ImageFileInfo { FileType = Manager.FileIOManager.EmFileType.FOVi };
            list.Items.Add(item);
            // With only the fifth flag set and nothing selected, the check scans the list, and its
            // one FOVi item makes it true.
            Assert.True(Ui.Common.BusinessLogicMenu.CtmIsX3IFileExist(list, false, false, false, true, false));
        }

        [Fact]
        public void CtmIsX3IFileExist_FocusCheckOnAJpegIsFalse_OnAnX3iTrue()
        {
            var list = new Ui.View.CtmListView();
            var jpeg = new Ui.View.CtmListViewItem("a.jpg");
            jpeg.imageFileInfoItem.imageFileInfo = new Manager.FileIOManager.ImageFileInfo { FileType = Manager.FileIOManager.EmFileType.JPEG };
            var x3i = new Ui.View.CtmListViewItem("d.x3i");
            x3i.imageFileInfoItem.imageFileInfo = new Manager.FileIOManager.ImageFileInfo { FileType = Manager.FileIOManager.EmFileType.FOVi };
            list.Items.Add(jpeg);
            list.Items.Add(x3i);
            // With the same list, only the focused item decides: a JPEG gives false and the x3i
            // gives true.
            list.Items.FocusedItem = jpeg;
            Assert.False(Ui.Common.BusinessLogicMenu.CtmIsX3IFileExist(list, false, true, false, false, false));
            list.Items.FocusedItem = x3i;
            Assert.True(Ui.Common.BusinessLogicMenu.CtmIsX3IFileExist(list, false, true, false, false, false));
        }
    }
}
