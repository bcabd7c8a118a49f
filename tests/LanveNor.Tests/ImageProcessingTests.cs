using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using Xunit;
using static LanveNor.Tests.ProgramHost;

namespace LanveNor.Tests
{
    /// <summary>
    /// 004: the developing parameters and the capability data between their managed classes and
    /// the structures the engine receives and fills (through unmanaged memory, as the engine calls do).
    /// </summary>
    public class ImageProcessingTests
    {
        /// <summary>
        /// The round trip goes through unmanaged memory, as an engine call does, so a layout or
        /// marshalling attribute that a plain struct copy would hide shows up as a wrong value.
        /// </summary>
        private static T ThroughUnmanagedMemory<T>(T st) where T : struct
        {
            IntPtr p = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(T)));
            try
            {
                // The block is fresh, so there is no old structure in it to free.
                Marshal.StructureToPtr(st, p, false);
                return (T)Marshal.PtrToStructure(p, typeof(T));
            }
            finally
            {
                // This runs in finally, so the block is freed even when marshalling throws.
                Marshal.FreeCoTaskMem(p);
            }
        }

        /// <summary>A distinct, non-default value per field, by the field's type.</summary>
        private static object SampleValue(Type t, int i)
        {
            if (t == typeof(ClassAdjustmentParameters.SRATIONAL))
                return new ClassAdjustmentParameters.SRATIONAL { slNum = -i - 1, slDen = 10 + i };
            if (t == typeof(ClassAdjustmentParameters.RATIONAL))
                return new ClassAdjustmentParameters.RATIONAL { ulNum = (uint)i + 1, ulDen = 100 };
            if (t == typeof(bool)) return true;
            if (t == typeof(IntPtr)) return new IntPtr(0x1000 + i);
            // The value stays in 1..3 and is never the zero default.
            if (t.IsEnum) return Enum.ToObject(t, 1 + i % 3);
            return Convert.ChangeType(1 + i, t);
        }

        [Fact]
        public void EveryEngineParameterSetInTheClassComesBackFromTheEngineStructure()
        {
            ClassAdjustmentParameters clsIn = new ClassAdjustmentParameters();
            FieldInfo[] afiTable = typeof(StructAdjustmentParameters).GetFields();
            int i = 0;
            foreach (FieldInfo fiStruct in afiTable)
            {
                // The struct's usNumberOfFields is held in the class as usNumberOfFieldsInner.
                // Every other name matches, and a missing one gives null here and fails the test.
                FieldInfo fi = typeof(ClassAdjustmentParameters).GetField(fiStruct.Name == "usNumberOfFields" ? "usNumberOfFieldsInner" : fiStruct.Name);
                fi.SetValue(clsIn, SampleValue(fi.FieldType, i++));
            }

            StructAdjustmentParameters st = new StructAdjustmentParameters();
            SetAdjustmentParameters.AdjustmentParametersClassDataToStructData(ref st, clsIn);
            st = ThroughUnmanagedMemory(st);
            // A bool set true in the class reaches the struct as byte 1.
            Assert.Equal((byte)1, st.bFlash);

            ClassAdjustmentParameters clsOut = new ClassAdjustmentParameters();
            SetAdjustmentParameters.AdjustmentParametersStructDataToClassData(clsOut, st);
            foreach (FieldInfo fiStruct in afiTable)
            {
                // The field count is derived from the presence bits rather than being a value that
                // round-trips, so it is not compared.
                if (fiStruct.Name == "usNumberOfFields") continue;
                FieldInfo fi = typeof(ClassAdjustmentParameters).GetField(fiStruct.Name);
                // Equals(object, object) compares boxed structs field by field, so SRATIONAL and
                // RATIONAL values are checked by content. The field name labels a failure.
                Assert.True(Equals(fi.GetValue(clsIn), fi.GetValue(clsOut)), fiStruct.Name);
            }
        }

        [Fact]
        public void CapabilityFilledByTheEngineArrivesInTheClass()
        {
            StructDllCapabilityData st = new StructDllCapabilityData();
            st.ulProcessVersion = ClassImageProcessingConst.ulProcessVersionDP20M6_2;
            st.srExposureColorStep.slNum = 1;
            st.srExposureColorStep.slDen = 10;
            st.srDebug20Max.slNum = 7;
            st.srDebug20Max.slDen = 3;
            st.ssDefringeMagentaHueMin = -40;
            st.usDebug25Min = 9;
            st.eBinningSetting = (EBinningSettingParameters)1;
            // The color-exposure bit is left clear and checked false below.
            st.usSpecialUIEnabled = ClassDllCapabilityData.SPECIAL_UI_DEFRINGE | ClassDllCapabilityData.SPECIAL_UI_FULL_RES;
            st.scFilmGrainSwitch = 1;
            // 2 is chosen because only exactly 1 counts as on. The class starts true, so this
            // shows the struct value overwrites it.
            st.scVignettingEffectSwitch = 2;
            st.bDebug28 = 1;
            st = ThroughUnmanagedMemory(st);

            ClassDllCapabilityData cls = new ClassDllCapabilityData();
            cls.bVignettingEffectSwitch = true;
            UnManagedDll dll = new UnManagedDll();
            SetDllCapabilityData.DllCapabilityStructDataToClassData(cls, st, dll);

            // The dll object passed in is kept as the same reference.
            Assert.Same(dll, cls.hdlDortanexDll);
            Assert.Equal(ClassImageProcessingConst.ulProcessVersionDP20M6_2, cls.ulProcessVersion);
            Assert.Equal(10, cls.srExposureColorStep.slDen);
            Assert.Equal(7, cls.srDebug20Max.slNum);
            Assert.Equal(3, cls.srDebug20Max.slDen);
            Assert.Equal(-40, cls.ssDefringeMagentaHueMin);
            Assert.Equal(9, cls.usDebug25Min);
            Assert.Equal((EBinningSettingParameters)1, cls.eBinningSetting);
            Assert.True(cls.bFilmGrainSwitch);
            Assert.False(cls.bVignettingEffectSwitch);   // only exactly 1 is on
            Assert.True(cls.bDebug28);
            Assert.True(cls.IsSpecialUiDefringe());
            Assert.True(cls.IsSpecialUiFullRes());
            Assert.False(cls.IsSpecialUiColorExposure());
        }

        /// <summary>
        /// The cases cover word edges: 0 and 31 end word 0, 32 starts word 1, and 188 is in word 5
        /// (188 / 32 = 5, bit 28).
        /// </summary>
        [Theory]
        [InlineData(0)]
        [InlineData(31)]
        [InlineData(32)]
        [InlineData(112)]
        [InlineData(130)]
        [InlineData(188)]
        public void FieldPresentBitFollowsItsFieldNumber(int iField)
        {
            ClassAdjustmentParameters cls = new ClassAdjustmentParameters();
            EAdjustmentParameters eField = (EAdjustmentParameters)iField;

            SetAdjustmentParameters.SetFieldPresents(cls, iField);
            SetAdjustmentParameters.SetFieldPresents(cls, (uint)EAdjustmentParameters.E_FID_usWidth);
            SetAdjustmentParameters.SetNumberOfFields(cls);
            uint[] auiWords = { cls.ulFieldPresents0, cls.ulFieldPresents1, cls.ulFieldPresents2,
                                cls.ulFieldPresents3, cls.ulFieldPresents4, cls.ulFieldPresents5 };

            // For example, 130 lands in word 4 (130 / 32) at bit 2 (130 % 32).
            Assert.Equal(1u << (iField % 32), auiWords[iField / 32] & (1u << (iField % 32)));
            Assert.True(SetAdjustmentParameters.IsFieldPresents(cls, eField));
            // Setting the present bit leaves the Org set untouched.
            Assert.False(SetAdjustmentParameters.IsFieldPresentsOrg(cls, eField));
            // usWidth is set as well. The count is 1 for field 0, so there usWidth is that same
            // field and is counted once.
            Assert.Equal(iField == 0 ? 1 : 2, cls.usNumberOfFieldsInner);

            SetAdjustmentParameters.ReSetFieldPresents(cls, eField);
            Assert.False(SetAdjustmentParameters.IsFieldPresents(cls, eField));
        }

        [Fact]
        public void SynthesizeTakesOnlyTheFieldsTheOtherSetCarries()
        {
            ClassAdjustmentParameters clsOld = new ClassAdjustmentParameters();
            clsOld.srExposureColor.slNum = 5;
            clsOld.srContrastColor.slNum = 6;
            SetAdjustmentParameters.SetFieldPresents(clsOld, EAdjustmentParameters.E_FID_srContrastColor);

            ClassAdjustmentParameters clsNew = new ClassAdjustmentParameters();
            clsNew.srExposureColor.slNum = 9;
            clsNew.srContrastColor.slNum = 8;
            SetAdjustmentParameters.SetFieldPresents(clsNew, EAdjustmentParameters.E_FID_srExposureColor);

            // Only fields present in clsNew are copied, so contrast keeps 6. The presence bits
            // become the union, giving a count of 2.
            clsOld.Synthesize(clsNew);

            Assert.Equal(9, clsOld.srExposureColor.slNum);
            Assert.Equal(6, clsOld.srContrastColor.slNum);
            Assert.True(SetAdjustmentParameters.IsFieldPresents(clsOld, EAdjustmentParameters.E_FID_srExposureColor));
            Assert.True(SetAdjustmentParameters.IsFieldPresents(clsOld, EAdjustmentParameters.E_FID_srContrastColor));
            Assert.Equal(2, clsOld.usNumberOfFieldsInner);
        }

        /// <summary>
        /// The browse window's Batch dialog opened and cancelled, its objects collected, then the save
        /// dialog: the image is still developed through the engine's surfaces and written.
        /// </summary>
        private static void BatchThenSaveBody()
        {
            string a = DialogTests.X3f("a.x3f", Color.Blue);
            MainWindow window = UiTests.Browse();
            CtmListView list = UiTests.Choose(window, Path.GetDirectoryName(a));
            list.Items[0].Selected = true;
            // The answer timer starts before the click, because the click blocks until the modal
            // dialog closes.
            Timer answer = ReviewWindowTests.Answer<BatchSettingDialog>(dialog => dialog.DialogResult = DialogResult.Cancel);
            Call(window, "BatchToolStripMenuItem_Click", null, EventArgs.Empty);
            answer.Stop();
            // This forces the cancelled dialog's objects to be collected and finalized before
            // saving, so the save runs after that cleanup.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            string saved = Path.Combine(Folder, "saved");
            Directory.CreateDirectory(saved);
            // Pins the save setting so the run does not depend on a stored preference.
            PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/SettingRB", "0", true);
            SaveImageDialogMain save = new SaveImageDialogMain(list);
            save.Show();
            // Lets the shown form finish loading before its controls are touched.
            Application.DoEvents();
            Field<TextBox>(save, "txbChoose").Text = saved;
            Call(save, "btnOk_Click", null, EventArgs.Empty);
            Result(File.Exists(Path.Combine(saved, "a.jpg")));
        }

        [Fact]
        public void SaveAfterTheBatchDialog_WritesTheImage()
        {
            Assert.Equal(new object[] { true }, Run(BatchThenSaveBody));
        }
    }
}
