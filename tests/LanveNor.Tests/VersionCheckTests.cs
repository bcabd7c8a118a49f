/*
 * Checks how SelectDllCapabilityData picks a library for a file, and what process version it gives
 * an old file from its model and firmware. The first theory runs every case against the same five
 * libraries, so each expected value is one of those five, or 0 for none. The second theory calls
 * selectusProcessVersion with one fixed file version and reads its out value.
 */
using System.Collections.Generic;
using LanveNor.Manager.ImageProcessingManager;
using Xunit;

namespace LanveNor.Tests
{
    /// <summary>
    /// 007: which loaded library develops a file (SelectDllCapabilityData).
    /// </summary>
    public class VersionCheckTests
    {
        /// <summary>
        /// These are const so the model names can be used in InlineData, whose arguments must be
        /// compile-time constants.
        /// </summary>
        private const string SD1M = "DORTANEX SD1 Merrill";
        private const string DP2M = "DORTANEX DP2 Merrill";

        private static List<ClassDllCapabilityData> Libraries(params ulong[] aulVersions)
        {
            List<ClassDllCapabilityData> list = new List<ClassDllCapabilityData>();
            foreach (ulong ul in aulVersions)
            {
                // Each entry carries only a process version, so the chosen entry is told apart by
                // that value alone.
                list.Add(new ClassDllCapabilityData { ulProcessVersion = ul });
            }
            return list;
        }

        [Theory]
        // same revision wins over a newer one of the same generation
        [InlineData(0x00030000u, SD1M, 0x0002000000000000UL, true, 0x0002000000000000UL)]
        // no library of that revision: the newest of the generation
        [InlineData(0x00030000u, SD1M, 0x0002000000020000UL, true, 0x0002000000010005UL)]
        [InlineData(0x00030000u, DP2M, 0x0002000100000000UL, true, 0x0002000100000000UL)]
        [InlineData(0x00000000u, "", 0xFFFF000000000000UL, true, 0xFFFF000000000000UL)]
        // no library of the generation
        [InlineData(0x00030000u, DP2M, 0x0002000200000000UL, true, 0UL)]
        // image beyond the size limit
        [InlineData(0x00030000u, DP2M, 0x0002000100000000UL, false, 0UL)]
        // file version that does not go with the model
        [InlineData(0x00020002u, SD1M, 0x0002000000010000UL, true, 0UL)]
        public void LibraryIsChosenByTheFilesProcessVersion(uint uiX3F, string sModel, ulong ulProcess, bool bLimitOk, ulong ulExpected)
        {
            // With process 0x0002000000020000 on SD1M, the expected pick among these is
            // 0x0002000000010005. A limit flag of false gives null even for a process equal to
            // 0x0002000100000000.
            List<ClassDllCapabilityData> list = Libraries(0x0002000000000000UL, 0x0002000000010005UL, 0x0002000100000000UL,
                                                          0xFFFF000000000000UL, 0xFFFE000000000000UL);

            ClassDllCapabilityData cls = SelectDllCapabilityData.selectDllCapabilityData(list, uiX3F, sModel, ulProcess, "1.00", bLimitOk);

            // 0 stands for no library, which works because none of the five versions is 0.
            if (ulExpected == 0)
            {
                Assert.Null(cls);
            }
            else
            {
                Assert.Equal(ulExpected, cls.ulProcessVersion);
            }
        }

        [Theory]
        [InlineData(SD1M, "0.47", 0x0002000000000000UL)]
        [InlineData(SD1M, "1.03", 0x0002000000010000UL)]
        [InlineData(SD1M, "1.04", 0x0002000000020000UL)]
        [InlineData(DP2M, "1.00", 0x0002000100000000UL)]
        [InlineData(DP2M, "1.01", 0x0002000100010000UL)]
        [InlineData(DP2M, null, 0x0002000100000000UL)]
        [InlineData("DORTANEX DP2X", "1.00", 0x0001000300020000UL)]
        [InlineData("UNKNOWN", "1.00", 0xFFFFFFFFFFFFFFFFUL)]
        public void ProcessVersionOfAnOldFileFollowsModelAndFirmware(string sModel, string sFirm, ulong ulExpected)
        {
            ulong ulProcess;
            // For DP2M a null firmware gives the same result as "1.00", and an unrecognised model
            // gives all bits set.
            SelectDllCapabilityData.selectusProcessVersion(0x00030000u, sModel, sFirm, out ulProcess);
            Assert.Equal(ulExpected, ulProcess);
        }
    }
}
