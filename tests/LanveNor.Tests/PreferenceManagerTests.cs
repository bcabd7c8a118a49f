/*
 * Tests for the preference store and the string-text table. Each test points the static settings
 * file path at a fresh temp folder and calls initialize(true), so statics shared between tests
 * start clean. Dispose restores the path and reloads. The tests cover a write followed by a
 * reload, a write deferred until end(), defaults when the user file is missing or broken, and
 * string text read both from the shipped file and from a temp file parsed by StringTxtFileInput.
 * One test runs its body in two separate processes through ProgramHost.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using Xunit;

namespace LanveNor.Tests
{
    /// <summary>
    /// PreferenceManager: settings XML read back after a reload, defaults, string-text data.
    /// The settings file is pointed at a temp folder, never at the user's own.
    /// </summary>
    public class PreferenceManagerTests : IDisposable
    {
        private readonly string m_tempDir;
        private readonly string m_originalPath;

        public PreferenceManagerTests()
        {
            m_tempDir = Path.Combine(Path.GetTempPath(), "pmtest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_tempDir);
            m_originalPath = PreferenceManager.m_strPreferenceFilePath;
            PreferenceManager.m_strPreferenceFilePath = Path.Combine(m_tempDir, "user", "preference.xml");
            // initialize must come after the path change so the in-memory settings come from the
            // new, still absent file rather than from the user's file or an earlier test.
            PreferenceManager.initialize(true);
        }

        public void Dispose()
        {
            PreferenceManager.m_strPreferenceFilePath = m_originalPath;
            // Reloading after the path is restored lets later code see the original file's
            // settings before the temp folder is deleted.
            PreferenceManager.initialize(true);
            Directory.Delete(m_tempDir, true);
        }

        [Fact]
        public void ValueSet_IsReadBackAfterReloadFromFile()
        {
            PreferenceManager.setSPhotoproXMLFileValue("Thumb/ThumbDir", "/photos/2024");
            // Passing true writes the file to disk, which the File.Exists check below relies on.
            PreferenceManager.setSPhotoproXMLFileValue("Preference/ReviewBackground", "42", true);

            Assert.True(File.Exists(PreferenceManager.m_strPreferenceFilePath));
            // Reloading drops the in-memory values, so the reads below can only pass if the values
            // were saved to the file.
            Assert.True(PreferenceManager.initialize(true));

            Assert.True(PreferenceManager.bGetPreferenceInfo);
            Assert.Equal("/photos/2024", PreferenceManager.getSPhotoproXMLFileStringValue("Thumb/ThumbDir"));
            Assert.Equal(42, PreferenceManager.getSPhotoproXMLFileIntValue("Preference/ReviewBackground"));
            // The shipped defaults came along into the user's file.
            Assert.Equal("1", PreferenceManager.getSPhotoproXMLFileStringValue("Warning/FileDeleteAlert"));
        }

        /// <summary>A program process: its start makes the work folders, then it reads the settings and saves one.</summary>
        private static void SavedSettingBody()
        {
            // In a fresh process the settings come from whatever an earlier process saved. The
            // first run reports the value before its own save, and the second run reports the
            // first run's save.
            LanveNor.Main.MainProcess.MainProcess.getInstance().initializePreferenceMgr();
            string shown = PreferenceManager.getSPhotoproXMLFileStringValue("Thumb/ThumbDir");
            PreferenceManager.setSPhotoproXMLFileValue("Thumb/ThumbDir", "/photos/2024", true);
            ProgramHost.Result(shown);
        }

        [Fact]
        public void SettingSavedByOneProcess_IsReadByTheNext()
        {
            string data = Path.Combine(m_tempDir, "data");
            // Both runs share one data folder; the first run's result is ignored because it only
            // has to save.
            ProgramHost.Run(SavedSettingBody, null, data);
            Assert.Equal("/photos/2024", ProgramHost.Run(SavedSettingBody, null, data)[0]);
        }

        [Fact]
        public void ValueSetWithoutSave_IsWrittenByEnd()
        {
            PreferenceManager.setSPhotoproXMLFileValue("Preference/CharIconSize", "2", false);
            // With false nothing is written until end(), yet the in-memory value can already be
            // read.
            Assert.False(File.Exists(PreferenceManager.m_strPreferenceFilePath));
            Assert.Equal(2, PreferenceManager.getSPhotoproXMLFileIntValue("Preference/CharIconSize"));

            Assert.True(PreferenceManager.end());
            // Only end() can have put the value in the file, since nothing else saved it before
            // this reload.
            PreferenceManager.initialize(true);

            Assert.Equal("2", PreferenceManager.getSPhotoproXMLFileStringValue("Preference/CharIconSize"));
        }

        [Fact]
        public void NoUserFile_GivesShippedDefaultsAndCodeDefaults()
        {
            Assert.False(PreferenceManager.bGetPreferenceInfo);
            Assert.Equal("1", PreferenceManager.getSPhotoproXMLFileStringValue("Warning/RichMemoryAlert"));
            // A key missing from both the user file and the shipped defaults reads as null as text
            // and as 0 as a number.
            Assert.Null(PreferenceManager.getSPhotoproXMLFileStringValue("Preference/Binning"));
            Assert.Equal(0, PreferenceManager.getSPhotoproXMLFileIntValue("Preference/Binning"));

            PreferenceManager.setSPhotoproXMLFileValue("Preference/GPUIndex", "first");
            // Text that is not a number, such as "first", also reads as 0.
            Assert.Equal(0, PreferenceManager.getSPhotoproXMLFileIntValue("Preference/GPUIndex"));
        }

        [Fact]
        public void BrokenUserFile_FallsBackToShippedDefaults()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(PreferenceManager.m_strPreferenceFilePath));
            // Truncated XML that cannot be parsed.
            File.WriteAllText(PreferenceManager.m_strPreferenceFilePath, "<LanveNor><Preference>");

            PreferenceManager.initialize(true);

            // The user file is rejected, yet the shipped defaults still answer.
            Assert.False(PreferenceManager.bGetPreferenceInfo);
            Assert.Equal("1", PreferenceManager.getSPhotoproXMLFileStringValue("Warning/UpdateAlert"));
        }

        [Theory]
        [InlineData("E_STR_MSGDLG_ERR_REQ_RESTART", "Msgdlg err req restart")]
        [InlineData("E_STR_ADJ_HIST_TITLE", "Adj hist title")]
        public void StringTxtData_ComesFromShippedFile(string key, string text)
        {
            StringTxtData data = PreferenceManager.getStringTxtData(StringTextUtility.GetStringText(key));

            Assert.NotNull(data);
            Assert.Equal(text, data.Text);
            Assert.Equal(7f, data.StringFont.Size);
            Assert.Equal(Color.FromArgb(255, 255, 255).ToArgb(), data.StringColor.ToArgb());
        }

        [Fact]
        public void StringTxtData_KeysFromEnumNamesAndNumbers()
        {
            Assert.NotNull(PreferenceManager.getStringTxtData(StringTextEnums.E_STR_MSG_ERR_001.ToString()));
            Assert.Equal("117", ((StringTextEnums)117).ToString());
            // A number with no enum name turns into the text "117", and the shipped table maps
            // that key to the same text.
            Assert.Equal("117", PreferenceManager.getStringTxtData(((StringTextEnums)117).ToString()).Text);
            // Photo-info items look their label up by the enum's number.
            string byNumber = StringTextUtility.GetStringText(((uint)StringTextEnums.INFO_LABEL_UI_APERTURE).ToString());
            // GetStringText turns the enum's number back into its name.
            Assert.Equal("INFO_LABEL_UI_APERTURE", byNumber);
            Assert.Equal("Info label ui aperture", PreferenceManager.getStringTxtData(byNumber).Text);
            // A null key and an unknown key both give no entry.
            Assert.Null(PreferenceManager.getStringTxtData(StringTextUtility.GetStringText(null)));
            Assert.Null(PreferenceManager.getStringTxtData("E_STR_NO_SUCH_KEY"));
        }

        [Fact]
        public void StringTxtFileInput_ReadsColourBlueFirstAndFont()
        {
            string path = Path.Combine(m_tempDir, "strings.txt");
            // The file is UTF-16 with tab-separated fields: key, font name, colour, text and an
            // optional fifth field. The blank line between entries yields no entry, which is why
            // the count is two.
            File.WriteAllText(path, "K1\tF\tFF8000\tLine\\nTwo\r\n\r\nK2\tUNKNOWN\t000000\tX\t131151\r\n", Encoding.Unicode);
            Hashtable fonts = new Hashtable();
            Font font = new Font("Verdana", 9f);
            fonts["F"] = font;
            StringTxtFileInput input = new StringTxtFileInput();
            Hashtable table = new Hashtable();

            Assert.True(input.initialize(path, fonts));
            Assert.True(input.readValue(ref table));

            Assert.Equal(2, table.Count);
            StringTxtData k1 = (StringTxtData)table["K1"];
            // FF8000 is read blue first, giving blue FF, green 80 and red 00, so the colour is (0,
            // 128, 255).
            Assert.Equal(Color.FromArgb(0, 128, 255).ToArgb(), k1.StringColor.ToArgb());
            Assert.Same(font, k1.StringFont);
            // The two characters backslash and n in the file become a real newline.
            Assert.Equal("Line\nTwo", k1.Text);
            Assert.Null(k1.ShortcutKey1);
            StringTxtData k2 = (StringTxtData)table["K2"];
            // A font name missing from the fonts table leaves the font null instead of failing.
            Assert.Null(k2.StringFont);
            Assert.Equal("131151", k2.ShortcutKey1);
        }
    }
}
