/*
 * Modal dialog for the slideshow transition, duration and loop settings. When the layout's handler
 * attaches, the controls are filled from the stored preferences. OK copies the control values into
 * TransitionStyle, Duration and Loop, writes them back to the preferences, and dismisses. Cancel
 * dismisses without saving.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls.Xaml;
using PreferenceManager_MAUI;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.Forms
{
    public partial class SlideShowSettingDialog : CtmPage4Modal
    {
        public string TransitionStyle { get; private set; }
        public int Duration { get; private set; }
        public bool Loop { get; private set; }
     
        public SlideShowSettingDialog() : base(EWindowType.SlideShowSettingDialog)
        {
            InitializeComponent();
        }

        private void absLayout_HandlerChanged(object sender, EventArgs e)
        {
            // 追加処理
            openPreference();
        }

        public void dialogOk(object sender, EventArgs e)
        {
            // These properties are what a caller reads after the dialog closes. TransitionStyle
            // holds the selected value as text, while the preferences store the selected index.
            TransitionStyle = transitionButtonGroup.SelectedValue.ToString();
            // int.Parse throws if the selected value is not numeric text. closePreference parses
            // the same value again.
            Duration = int.Parse(fullscreenTimeButtonGroup.SelectedValue.ToString());
            Loop = chkLoop.IsChecked;

            closePreference();
            Dismiss();
        }

        public void dialogCancel(object sender, EventArgs e)
        {
            Dismiss();
        }

        private void openPreference()
        {
            int transition;
            // The preference object is read here but only three of its fields are set from it.
            PreferenceData preferenceData = Common_MAUI.Preference.GetPreference();

            // 切替方法
            transition = preferenceData.SlideShowTransition;
            transitionButtonGroup.SelectedIndex = transition;

            // 再生時間
            Duration = preferenceData.SlideShowSecond;
            fullscreenTimeButtonGroup.SelectedValue = Duration;

            // 繰り返し
            Loop = preferenceData.SlideShowLoop;
            chkLoop.IsChecked =Loop;
        }

        private void closePreference()
        {
            int transition;
            // Preferences are read, changed in three fields and written back with SetPreference.
            // Any field not touched here is saved as it was read.
            PreferenceData preferenceData = Common_MAUI.Preference.GetPreference();

            // 切替方法
            transition = transitionButtonGroup.SelectedIndex;
            preferenceData.SlideShowTransition = transition;

            // 再生時間
            Duration = int.Parse(fullscreenTimeButtonGroup.SelectedValue.ToString());
            preferenceData.SlideShowSecond = Duration;

            // 繰り返し
            Loop = chkLoop.IsChecked;
            preferenceData.SlideShowLoop = Loop;

            Common_MAUI.Preference.SetPreference(preferenceData);
        }
    }
}
