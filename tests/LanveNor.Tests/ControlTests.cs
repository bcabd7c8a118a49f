using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using Xunit;
using static LanveNor.Tests.ProgramHost;

namespace LanveNor.Tests
{
    /// <summary>
    /// Rules of 001's controls that the browse window rests on: the folder tree's drag and drop
    /// and the toolbar's thumbnail slider.
    /// Runs under Xvfb.
    /// </summary>
    public class ControlTests
    {
        private class DropTree : CtmTreeViewWnd
        {
            public DragDropEffects Enter(IDataObject data, int keyState)
            {
                DragEventArgs e = new DragEventArgs(data, keyState, 0, 0, DragDropEffects.All, DragDropEffects.None);
                OnDragEnter(e);
                return e.Effect;
            }
        }

        /// <summary>Files dragged onto the tree: Shift moves, Ctrl or the plain left button copies; other data is refused.</summary>
        [Theory]
        [InlineData(true, 1 | 4, DragDropEffects.Move)]
        [InlineData(true, 1 | 8, DragDropEffects.Copy)]
        [InlineData(true, 1, DragDropEffects.Copy)]
        [InlineData(false, 1, DragDropEffects.None)]
        public void TreeDragEnterPicksMoveOrCopy(bool files, int keyState, DragDropEffects expected)
        {
            DataObject data = files ? new DataObject(DataFormats.FileDrop, new[] { Path.GetTempPath() }) : new DataObject(DataFormats.Text, "x");
            using (DropTree tree = new DropTree())
            {
                Assert.Equal(expected, tree.Enter(data, keyState));
            }
        }

        /// <summary>The folder tree's scroll covers draw a thumb for content far longer than the view.</summary>
        [Theory]
        [InlineData(6000)]
        [InlineData(300000)]
        public void ScrollCoverDrawsSmallThumb(int inner)
        {
            using (CtmVScrollBarCover v = new CtmVScrollBarCover { Height = 300, iOuterSize = 300, iInnerSize = inner, bVHVisible = true })
            {
                v.CreatelBackgroundColor();
                Assert.Equal(300, v.BackgroundImage.Height);
            }
            using (CtmHScrollBarCover h = new CtmHScrollBarCover { Width = 300, iOuterSize = 300, iInnerSize = inner, bVHVisible = true })
            {
                h.CreatelBackgroundColor();
                Assert.Equal(300, h.BackgroundImage.Width);
            }
        }

        /// <summary>A slider whose maximum is no multiple of its step is dragged to the end.</summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SliderDraggedToUnevenMaximum(bool half)
        {
            using (TrackBar slider = half ? new CtmSliderHalf() : (TrackBar)new CtmSlider())
            {
                slider.Maximum = 13;
                slider.SmallChange = 5;
                foreach (int value in new[] { 10, 13 })
                {
                    slider.Value = value;
                    typeof(System.Windows.Forms.Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(slider, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0) });
                }
                Assert.Equal(13, slider.Value);
            }
        }

        /// <summary>A palette slider's plus button stops at a maximum that is no multiple of its step.</summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SliderButtonStopsAtUnevenMaximum(bool half)
        {
            CtmMultiSlider multi = half ? null : new CtmMultiSlider { SliderMax = 13, SliderStep = 5, SliderValue = 10 };
            CtmHalfSlider halfSlider = half ? new CtmHalfSlider { SliderMax = 13, SliderStep = 5, SliderValue = 10 } : null;
            using (System.Windows.Forms.Control owner = half ? (System.Windows.Forms.Control)halfSlider : multi)
            {
                typeof(System.Windows.Forms.Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(half ? halfSlider.ctmButtonR : multi.ctmButtonR, new object[] { EventArgs.Empty });
                Assert.Equal(13, half ? halfSlider.SliderValue : multi.SliderValue);
            }
        }

        /// <summary>The toolbar's thumbnail slider keeps its value in 0..10 and its buttons step by one up to the ends.</summary>
        [Theory]
        [InlineData(15, true, 10)]
        [InlineData(-3, false, 0)]
        [InlineData(4, true, 5)]
        [InlineData(4, false, 3)]
        public void ThumbnailSliderStaysInRange(int value, bool right, int expected)
        {
            using (CtmMwToolThumbS toolbar = new CtmMwToolThumbS())
            {
                CtmMultiSlider slider = toolbar.toolStripMultiSlider;
                slider.SliderValue = value;
                CtmButtonRepair button = right ? slider.ctmButtonR : slider.ctmButtonL;
                typeof(System.Windows.Forms.Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(button, new object[] { EventArgs.Empty });
                Assert.Equal(expected, slider.SliderValue);
            }
        }

        /// <summary>The colour mixer's circle, made larger than it was built, paints from its colour-space picture without reading past it.</summary>
        [Fact]
        public void ColorAdjustPaintsAfterItGrows()
        {
            using (CtmColorAdjust adjust = new CtmColorAdjust { EnableColorMixing = true })
            using (System.Drawing.Bitmap canvas = new System.Drawing.Bitmap(300, 300))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(canvas))
            {
                adjust.Size = new System.Drawing.Size(300, 300);
                typeof(CtmColorAdjust).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(adjust, new object[] { new PaintEventArgs(g, new System.Drawing.Rectangle(0, 0, 300, 300)) });
                Assert.NotEqual(System.Drawing.Color.FromArgb(0, 0, 0, 0).ToArgb(), canvas.GetPixel(150, 150).ToArgb());
            }
        }

        /// <summary>A row of the two-column combo's list taken with the arrow keys and Enter becomes the combo's selected index, as a click makes it.</summary>
        [Fact]
        public void ComboList2EnterTakesTheRowsIndex()
        {
            using (CtmComboBox2 combo = new CtmComboBox2())
            {
                for (int i = 0; i < 3; i++)
                {
                    combo.CtmAdd(i, new[] { "v" + i, "", "" });
                }
                combo.SelectedIndex = 0;
                using (CtmComboBoxList2 list = new CtmComboBoxList2(combo))
                {
                    list.Show();
                    DataGridView grid = (DataGridView)typeof(CtmComboBoxList2).GetField("grdList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list);
                    grid.CurrentCell = grid[0, 2];
                    typeof(CtmComboBoxList2).GetMethod("grdList_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(list, new object[] { grid, new KeyEventArgs(Keys.Return) });
                    Assert.Equal(2, combo.SelectedIndex);
                }
            }
        }

        /// <summary>A palette's switch, loaded into a panel whose callback is already set, is reported under the switch's own id.</summary>
        [Theory]
        [InlineData(typeof(LanveNor.Ui.Forms.FringeCorrectPanel), LanveNor.Common.EAdjustmentParameters.E_FID_eDefringeSwitch)]
        [InlineData(typeof(LanveNor.Ui.Forms.MonoFilmGrainPanel), LanveNor.Common.EAdjustmentParameters.E_FID_bFilmGrainSwitch)]
        [InlineData(typeof(LanveNor.Ui.Forms.MonoVignettingEffectPanel), LanveNor.Common.EAdjustmentParameters.E_FID_bVignettingEffectSwitch)]
        [InlineData(typeof(LanveNor.Ui.Forms.ChromaticAberratePanel), LanveNor.Common.EAdjustmentParameters.E_FID_eColorAberrationSwitch)]
        public void PaletteReportsLoadedSwitchUnderItsId(Type panelType, LanveNor.Common.EAdjustmentParameters switchId)
        {
            using (LanveNor.Ui.Forms.CtmPalettePanel panel = (LanveNor.Ui.Forms.CtmPalettePanel)Activator.CreateInstance(panelType))
            {
                // Manual and lens profile both supported: the colour aberration panel's Both mode.
                panel.CapabilityData = new LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData { usColorAberrationSwitch = 3 };
                LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters param = new LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters();
                int id = (int)switchId;
                typeof(LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters).GetField("ulFieldPresents" + (id / 32) + "Org").SetValue(param, 1u << (id % 32));
                var sent = new System.Collections.Generic.List<LanveNor.Common.EAdjustmentParameters>();
                panel.CbPaletteParam = (i, p) => sent.Add(i);
                panel.AdjustParam = param;
                Assert.Equal(switchId, Assert.Single(sent));
            }
        }

        /// <summary>A colour mixing or monochrome tone change sent under the red or green id rewrites all three channels and flags all three present.</summary>
        [Theory]
        [InlineData(LanveNor.Common.EAdjustmentParameters.E_FID_usColorMixingRed)]
        [InlineData(LanveNor.Common.EAdjustmentParameters.E_FID_usColorMixingGreen)]
        [InlineData(LanveNor.Common.EAdjustmentParameters.E_FID_usMonochromeToneRed)]
        [InlineData(LanveNor.Common.EAdjustmentParameters.E_FID_usMonochromeToneGreen)]
        public void ThreeChannelChangeUnderRedOrGreenIdFlagsAllThree(LanveNor.Common.EAdjustmentParameters id)
        {
            LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData capability = new LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData
            {
                usColorMixingRedMax = 32768, usColorMixingGreenMax = 32768, usColorMixingBlueMax = 32768,
                usMonochromeToneRedMax = 32768, usMonochromeToneGreenMax = 32768, usMonochromeToneBlueMax = 32768,
            };
            LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters param = new LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters();
            LanveNor.Ui.AdustPalette.AdjustChangeParam change = new LanveNor.Ui.AdustPalette.AdjustChangeParam { floatR = 0.5f, floatG = 0.75f, floatB = 1.25f };
            Assert.Equal(3, LanveNor.Ui.AdustPalette.AdjustPaletteModifyControl.setPaletteParam(id, change, param, capability));
        }

        /// <summary>A crop change sent under any one edge id rewrites all four edges and flags all four present, and nothing else.</summary>
        [Theory]
        [InlineData(LanveNor.Common.EAdjustmentParameters.E_FID_usTrimmingLeft)]
        [InlineData(LanveNor.Common.EAdjustmentParameters.E_FID_usTrimmingTop)]
        [InlineData(LanveNor.Common.EAdjustmentParameters.E_FID_usTrimmingRight)]
        [InlineData(LanveNor.Common.EAdjustmentParameters.E_FID_usTrimmingBottom)]
        public void CropChangeUnderAnyEdgeIdFlagsAllFourEdges(LanveNor.Common.EAdjustmentParameters id)
        {
            LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData capability = new LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData { usTrimmingMode = 1 };
            LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters param = new LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters();
            LanveNor.Ui.AdustPalette.AdjustChangeParam change = new LanveNor.Ui.AdustPalette.AdjustChangeParam { usLeft = 10, usTop = 20, usRight = 300, usBottom = 200, bValue = true };
            Assert.Equal(4, LanveNor.Ui.AdustPalette.AdjustPaletteModifyControl.setPaletteParam(id, change, param, capability));
            // Left, top, right and bottom are ids 69 to 72: bits 5 to 8 of the third presence word.
            Assert.Equal(0x1E0u, param.ulFieldPresents2);
        }

        /// <summary>USER toning values loaded into the monochrome toning palette are kept as the USER tone in gains of the channel maxima, as the graph keeps them.</summary>
        [Fact]
        public void ToningPaletteLoadsUserValuesAsGains()
        {
            using (LanveNor.Ui.Forms.MonoTorningPanel panel = new LanveNor.Ui.Forms.MonoTorningPanel())
            {
                panel.CapabilityData = new LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData
                {
                    usMonochromeTonePreset = 1 << 10,
                    usMonochromeToneRedMax = 65535, usMonochromeToneGreenMax = 65535, usMonochromeToneBlueMax = 65535,
                };
                LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters param = new LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters
                {
                    eMonochromeTonePreset = LanveNor.Common.enMonochromeTorningPreset.USER,
                    usMonochromeToneRed = 39321, usMonochromeToneGreen = 32768, usMonochromeToneBlue = 26214,
                };
                param.ulFieldPresents1Org = uint.MaxValue;
                param.ulFieldPresents4Org = uint.MaxValue;
                panel.AdjustParam = param;
                LanveNor.Common.FColorFloat gains = Field<CtmCmbMonoTorning>(panel, "ctmComboBoxMonoTorning").getMonoTorningSettingParam(LanveNor.Common.enMonochromeTorningPreset.USER);
                Assert.Equal(new[] { 0.6, 0.5, 0.4 }, new[] { Math.Round(gains.R, 2), Math.Round(gains.G, 2), Math.Round(gains.B, 2) });
            }
        }

        /// <summary>A user's slider move in the monochrome vignetting palette turns its switch on, also after loading parameters failed midway.</summary>
        [Fact]
        public void VignettingSliderMoveAfterFailedLoadTurnsSwitchOn()
        {
            using (LanveNor.Ui.Forms.MonoVignettingEffectPanel panel = new LanveNor.Ui.Forms.MonoVignettingEffectPanel())
            {
                panel.CapabilityData = new LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData
                {
                    srVignettingEffectAmountMax = new LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters.SRATIONAL { slNum = 10, slDen = 1 },
                    srVignettingEffectAmountStep = new LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters.SRATIONAL { slNum = 1, slDen = 1 },
                };
                LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters param = new LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters();
                param.ulFieldPresents1Org = uint.MaxValue;
                int calls = 0;
                panel.CbPaletteParam = (i, p) => { if (calls++ == 0) throw new InvalidOperationException(); };
                panel.AdjustParam = param;
                Field<CtmAdjustSlider>(panel, "ctmAdjSliderVignettingEffectAmount").ctmMultiSlider.ctmSlider.Value = 5;
                Assert.True(Field<CtmCheckBox>(panel, "ckbShadeff").Checked);
            }
        }

        /// <summary>
        /// The fringe palette of a review window, showing the capture values and reset to them (so
        /// no slider moves), then a user's move of the green amount slider: the green box is ticked.
        /// </summary>
        private static void FringeCaptureResetBody()
        {
            LanveNor.ReviewWindow rw = ReviewWindowTests.Open();
            LanveNor.Ui.Forms.FringeCorrectPanel panel = Field<LanveNor.Ui.Forms.FringeCorrectPanel>(LanveNor.Ui.Forms.PaletteParam.Palette2, "m_pnlFringeCorrect");
            LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters.SRATIONAL ten = new LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters.SRATIONAL { slNum = 10, slDen = 1 };
            LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters.SRATIONAL one = new LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters.SRATIONAL { slNum = 1, slDen = 1 };
            panel.CapabilityData = new LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData
            {
                srDefringeGreenRangeMax = ten, srDefringeGreenRangeStep = one, srDefringeGreenFuzzinessMax = ten, srDefringeGreenFuzzinessStep = one,
                srDefringeMagentaRangeMax = ten, srDefringeMagentaRangeStep = one, srDefringeMagentaFuzzinessMax = ten, srDefringeMagentaFuzzinessStep = one,
            };
            // The palette shows the capture values, with every field present.
            LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters param = rw.AdjustParam_forCaptReset.clone();
            for (int i = 0; i < 6; i++)
            {
                typeof(LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters).GetField("ulFieldPresents" + i + "Org").SetValue(param, uint.MaxValue);
            }
            panel.AdjustParam = param;
            LanveNor.Ui.Common.CommonPreference.eResetMode = LanveNor.Ui.Common.EPaletteReset.E_PALETTE_RESET_CAMERA;
            Call(panel, "ctmCmnButtonReset_Click", null, EventArgs.Empty);
            CtmCheckBox green = Field<CtmCheckBox>(panel, "ckbGreen");
            bool tickedByReset = green.Checked;
            TrackBar slider = Field<CtmAdjustSlider>(panel, "ctmAdjustSliderDosageGreen").ctmMultiSlider.ctmSlider;
            slider.Value = slider.Value == slider.Maximum ? slider.Minimum : slider.Maximum;
            Result(tickedByReset, green.Checked);
        }

        [Fact]
        public void FringeSliderMoveAfterCaptureReset_TicksTheBox()
        {
            Assert.Equal(new object[] { false, true }, Run(FringeCaptureResetBody));
        }

        /// <summary>
        /// The tone curve palette with only the batch callback set, in custom mode, leaves
        /// monochrome: the saved colour curve comes back and the reset button is enabled again.
        /// </summary>
        private static void ToneCurveLeavesMonochromeBody()
        {
            X3IEditWindowTests.StartProgram();
            LanveNor.Ui.Forms.ToneCurvePanel panel = new LanveNor.Ui.Forms.ToneCurvePanel { usWindowID = 1, eFilterMode = LanveNor.Common.EmFilterMode.CUSTOM_MODE };
            panel.CbPaletteParamBatch = (id, p) => { };
            panel.CapabilityData = new LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData();
            LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters colour = new LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters
            {
                eProcessMode = LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR,
                eColorMode = LanveNor.Common.EColorMode.E_COLOR_MODE_STANDARD,
            };
            for (int i = 0; i < 6; i++)
            {
                typeof(LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters).GetField("ulFieldPresents" + i + "Org").SetValue(colour, uint.MaxValue);
            }
            LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters mono = colour.clone();
            mono.eColorMode = LanveNor.Common.EColorMode.E_COLOR_MODE_MONOCHROME;
            Button reset = Field<Button>(panel, "btnReset");
            panel.AdjustParam = colour;
            panel.AdjustParam = mono;
            bool resetInMono = reset.Enabled;
            panel.AdjustParam = colour;
            Result(resetInMono, reset.Enabled);
        }

        [Fact]
        public void ToneCurveLeavingMonochromeWithOnlyTheBatchCallback_EnablesTheCurveAgain()
        {
            Assert.Equal(new object[] { false, true }, Run(ToneCurveLeavesMonochromeBody));
        }
    }
}
