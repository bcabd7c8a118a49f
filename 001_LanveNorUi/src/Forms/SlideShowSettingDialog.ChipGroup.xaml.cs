/*
 * A modal dialog for the slideshow transition style, the seconds per slide and looping. When its
 * handler is created it fills the labels and loads the stored SettingData values into
 * CustomChipGroup's static fields and the loop checkbox. OK copies those values into the dialog's
 * properties and into SettingData, then closePreference writes them to the preference file and to
 * the shared PreferenceData. Cancel reloads the properties from the file and writes them back
 * unchanged. Both paths then raise EventNameBecomeActiveSlideShowSetting with true.
 */
using LanveNor.Manager;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.Forms
{
    public partial class SlideShowSettingDialog : CtmPage4Modal
    {
        /// <summary>
        /// Set only in dialogOk and openPreference; dialogCancel reloads it with openPreference, and
        /// closePreference saves whatever it holds at that moment.
        /// </summary>
        public string TransitionStyle { get; private set; }

        public int Duration { get; private set; }

        public bool Loop { get; private set; }

        public SlideShowSettingDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ビューが生成されたときに呼び出されるイベント処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void absLayout_HandlerChanged(object? sender, EventArgs e)
        {
            this.Focus();

            ReferenceConstants reference = PhotoProRoot.Instance.References;
            var properties = reference.Properties;
            var settings = reference.SettingData;

            // スライドショー設定
            lblTransition.Text = properties.SlideShowSettingDialogLabel1;
            
            // These are static fields on CustomChipGroup, so the values are shared by every chip
            // group, not held per dialog.
            CustomChipGroup.m_iTransitionType = settings.SlideShowTransition;
            CustomChipGroup.m_iRemainingTime = settings.SlideTransitionTime;
            chkLoop.IsChecked = settings.SlideShowRollover;

            btnOK.Text = properties.CommonOK;
            btnCancel.Text = properties.CommonCancel;

            lblDistSecond.Text = properties.CommonSecond;
        }

        public void dialogOk(object sender, EventArgs e)
        {
            ReferenceConstants reference = PhotoProRoot.Instance.References;
            var settings = reference.SettingData;

            Loop = chkLoop.IsChecked;
            // The time text is parsed as a double and then rounded by Convert.ToInt32 to the
            // nearest even number on ties, so "2.5" becomes 2 and "3.5" becomes 4. Text that is
            // not numeric throws.
            Duration = Convert.ToInt32(double.Parse(CustomChipGroup.m_iRemainingTime));

            // The transition type is converted to an int and used as an index into
            // SLIDE_SHOW_TRANSITIONS, so a value outside the array throws.
            TransitionStyle = Common.Constants.Animation.SLIDE_SHOW_TRANSITIONS[Convert.ToInt32(CustomChipGroup.m_iTransitionType)];
            settings.SlideShowTransition = CustomChipGroup.m_iTransitionType;
            // SettingData keeps the rounded whole-number string, not the text that was entered.
            settings.SlideTransitionTime = Duration.ToString();
            settings.SlideShowRollover = Loop;

            // This must run after the properties are set, because closePreference saves whatever
            // Duration, Loop and TransitionStyle hold at that moment.
            closePreference();
            reference.Name.EventNameBecomeActiveSlideShowSetting?.Invoke(true);
        }

        /// <summary>
        /// Cancel reloads the stored values with openPreference before calling closePreference, so the
        /// preference file keeps what it already held.
        /// </summary>
        public void dialogCancel(object sender, EventArgs e)
        {
            ReferenceConstants reference = PhotoProRoot.Instance.References;

            openPreference();
            closePreference();
            reference.Name.EventNameBecomeActiveSlideShowSetting?.Invoke(true);
        }

        private void openPreference()
        {
            DownloadManager.ClassPreferenceData preferenceData = ClassPreferenceAccess.Instance.LoadIniFilePrefData(Common.Constants.FileNames.INI_31);
            // Convert.ToInt32 on a string accepts only integer text, so a stored value such as
            // "2.5" throws here.
            Duration = Convert.ToInt32(preferenceData.SlideTransitionTime);
            Loop = preferenceData.SlideShowRollover;
            TransitionStyle = Common.Constants.Animation.SLIDE_SHOW_TRANSITIONS[preferenceData.SlideShowTransition];
        }

        private void closePreference()
        {
            DownloadManager.ClassPreferenceData preferenceData = new DownloadManager.ClassPreferenceData();
            preferenceData.SlideTransitionTime = Duration.ToString();
            preferenceData.SlideShowRollover = Loop;
            // Maps the style name back to its index; a name not found in the array gives -1.
            preferenceData.SlideShowTransition = Array.LastIndexOf(Common.Constants.Animation.SLIDE_SHOW_TRANSITIONS, TransitionStyle);

            // The shared in-memory PreferenceData is updated as well as the file, so later readers
            // see the new values without reloading.
            ClassPreferenceAccess.Instance.PreferenceData.SlideTransitionTime = preferenceData.SlideTransitionTime;
            ClassPreferenceAccess.Instance.PreferenceData.SlideShowRollover = preferenceData.SlideShowRollover;
            ClassPreferenceAccess.Instance.PreferenceData.SlideShowTransition = preferenceData.SlideShowTransition;
            
            bool bCancelFlag = false;
            ClassPreferenceAccess.Instance.SaveIniFilePrefData(Common.Constants.FileNames.INI_31, preferenceData, ref bCancelFlag);
        }
    }
}
