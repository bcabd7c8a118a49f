/*
 * A radio button that draws a size-dependent icon and reports where to place it. Setting
 * displaySize, displayType or Tag reruns GetActiveImage, which picks an image name and also writes
 * IconLayout as a side effect. The chosen name becomes IconImageSource, and IconLayout holds the
 * icon's rectangle for whatever template binds to it. IconImageVisible follows the checked state.
 * When Enabled is set, it also requires the button to be enabled.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Dortanex;
using LanveNor.Ui.Control;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Control {
    public class CtmHorizon3RadioButtonCell : RadioButton {
        // Image
        public ImageSource IconImageSource
        {
            get => (ImageSource)GetValue(IconImageSourceProperty);
            set => SetValue(IconImageSourceProperty, value);
        }
        /// <summary>
        /// Set only through GetActiveImage's result: a file name string, which MAUI's implicit
        /// string-to-ImageSource conversion turns into an image source.
        /// </summary>
        public readonly static BindableProperty IconImageSourceProperty = BindableProperty.Create("IconImageSource", typeof(ImageSource), typeof(CtmHorizon3RadioButtonCell), null, BindingMode.OneWay);

        public bool IconImageVisible
        {
            get => (bool)GetValue(IconImageVisibleProperty);
            set => SetValue(IconImageVisibleProperty, value);
        }
        /// <summary>
        /// Written by OnChcekChanged and the Enabled setter, so it ends up reflecting whichever of
        /// the two ran last.
        /// </summary>
        public readonly static BindableProperty IconImageVisibleProperty = BindableProperty.Create("IconImageVisible", typeof(bool), typeof(CtmHorizon3RadioButtonCell), null, BindingMode.OneWay);

        public Rect IconLayout
        {
            get => (Rect)GetValue(IconLayoutProperty);
            set => SetValue(IconLayoutProperty, value);
        }
        /// <summary>
        /// Rectangle (x, y, width, height) for the icon, rewritten whenever GetActiveImage picks an
        /// image for a known size.
        /// </summary>
        public readonly static BindableProperty IconLayoutProperty = BindableProperty.Create("IconLayout", typeof(Rect), typeof(CtmHorizon3RadioButtonCell), null, BindingMode.OneWay);

        // 画像サイズ
        public ECharIconSize displaySize {
            // Each of these setters stores the value first and then recomputes, because
            // GetActiveImage reads the stored fields.
            set {
                m_displaySize = value;
                IconImageSource = GetActiveImage();
            }
            get { return m_displaySize; }
        }
        private ECharIconSize m_displaySize;
        // 表示タイプ
        public Type displayType {
            set {
                m_displayType = value;
                IconImageSource = GetActiveImage();
            }
            get { return m_displayType; }
        }
        /// <summary>
        /// Tag 0 selects one of two icons from this value. X3FMode, X3IMode and DNGProcess6Mode
        /// share the x3f icon, while JPEGMode and TIFFMode get the file icon.
        /// </summary>
        public enum Type : uint {
            X3FMode = 0x00U, // 現像モード・X3F
            JPEGMode = 0x01U, // 現像モード・JPEG
            X3IMode = 0x02U, // 現像モード・X3I
            DNGProcess6Mode = 0x03U, // 現像モード・DNGProcess6
            TIFFMode = 0x04U, // 現像モード・TIFF
        }
        private Type m_displayType;
        /// <summary>
        /// Only 0 and 1 have their own icons; every other value, including negatives, falls to the
        /// cstm icon.
        /// </summary>
        public int Tag {
            set {
                m_Tag = value;
                IconImageSource = GetActiveImage();
            }
            get { return m_Tag; }
        }
        private int m_Tag; // ユーザー定義変数
        public bool Enabled {
            get {
                return IsEnabled;
            }
            set {
                IsEnabled = value;
                // Setting IsEnabled alone does not touch the icon. Only this setter also hides the
                // icon while the button is disabled.
                IconImageVisible = IsEnabled && IsChecked; // Enabledを変更する時は、常にImageをリフレッシュする
            }
        }
        /// <summary>
        /// Offsets and padding per icon size: the X margin positions the icon, and the width/height
        /// margins are added to the base icon dimensions in GetActiveImage.
        /// </summary>
        private const float MARGIN_X_NORMAL = 19f;
        private const float MARGIN_Y_NORMAL =  3f;
        private const float MARGIN_WIDTH_NORMAL =  3f;
        private const float MARGIN_HEIGHT_NORMAL =  3f;
        private const float MARGIN_X_MID = 26f;
        private const float MARGIN_Y_MID =  4f;
        private const float MARGIN_WIDTH_MID =  1f;
        private const float MARGIN_HEIGHT_MID =  1f;
        private const float MARGIN_X_LARGE = 30f;
        private const float MARGIN_Y_LARGE =  3f;
        private const float MARGIN_WIDTH_LARGE =  1f;
        private const float MARGIN_HEIGHT_LARGE =  1f;

        /// <summary>
        /// Every setter call recomputes the image. After this constructor the state is X3FMode,
        /// NORMAL, Tag 0, giving select_x3f.png at Rect(19, 3, 13, 12).
        /// </summary>
        public CtmHorizon3RadioButtonCell() {
            // 初期値Default
            displayType = CtmHorizon3RadioButtonCell.Type.X3FMode;
            displaySize = ECharIconSize.E_CHARICON_SIZE_NORMAL;
            IconImageSource = GetActiveImage();
            this.CheckedChanged += OnChcekChanged;
        }

        /// <summary>
        /// Shows the icon on check and hides it on uncheck, without consulting IsEnabled.
        /// </summary>
        private void OnChcekChanged(Object sender, EventArgs evt) {
            IconImageVisible = IsChecked;
        }
        /// <summary>
        /// Returns the image file name for the current size, Tag and displayType, and sets
        /// IconLayout to match. If displaySize matches none of the three cases, it returns null and
        /// leaves IconLayout unchanged.
        /// </summary>
        string GetActiveImage() {
            string imageName = null;

            switch (displaySize) {
                case Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL:
                    if (Tag == 0) {
                        if (displayType == Type.X3FMode || displayType == Type.DNGProcess6Mode || displayType == Type.X3IMode) {
                            imageName = "select_x3f.png";
                        }
                        else {
                            imageName = "select_file.png";
                        }
                        // Base icon size 10×9 plus margins gives Rect(19, 3, 13, 12). Tags 1 and
                        // beyond shift X right by 2 and then 4 to give 21 and 23.
                        IconLayout = new Rect(MARGIN_X_NORMAL, MARGIN_Y_NORMAL, 10 + MARGIN_WIDTH_NORMAL, 9 + MARGIN_HEIGHT_NORMAL);
                    }
                    else if (Tag == 1) {
                        imageName = "select_auto.png";
                        IconLayout = new Rect(MARGIN_X_NORMAL + 2, MARGIN_Y_NORMAL, 10 + MARGIN_WIDTH_NORMAL, 9 + MARGIN_HEIGHT_NORMAL);
                    }
                    else {
                        imageName = "select_cstm.png";
                        IconLayout = new Rect(MARGIN_X_NORMAL + 4, MARGIN_Y_NORMAL, 10 + MARGIN_WIDTH_NORMAL, 9 + MARGIN_HEIGHT_NORMAL);
                    }
                    break;
                // The x125 icons are 14×13 plus 1, and X steps by 1 per Tag. For example, Tag 2
                // gives Rect(28, 4, 15, 14).
                case ECharIconSize.E_CHARICON_SIZE_MID:
                    if (Tag == 0) {
                        if (displayType == Type.X3FMode || displayType == Type.DNGProcess6Mode || displayType == Type.X3IMode) {
                            imageName = "x125_select_x3f.png";
                        }
                        else {
                            imageName = "x125_select_file.png";
                        }
                        IconLayout = new Rect(MARGIN_X_MID, MARGIN_Y_MID, 14 + MARGIN_WIDTH_MID, 13 + MARGIN_HEIGHT_MID);
                    }
                    else if (Tag == 1) {
                        imageName = "x125_select_auto.png";
                        IconLayout = new Rect(MARGIN_X_MID + 1, MARGIN_Y_MID, 14 + MARGIN_WIDTH_MID, 13 + MARGIN_HEIGHT_MID);
                    }
                    else {
                        imageName = "x125_select_cstm.png";
                        IconLayout = new Rect(MARGIN_X_MID + 2, MARGIN_Y_MID, 14 + MARGIN_WIDTH_MID, 13 + MARGIN_HEIGHT_MID);
                    }
                    break;
                // The x150 icons are 16×15 plus 1, and X steps by 1 per Tag. For example, Tag 0
                // gives Rect(30, 3, 17, 16) and Tag 1 gives Rect(31, 3, 17, 16).
                case Ui.Common.ECharIconSize.E_CHARICON_SIZE_LARGE:
                    if (Tag == 0) {
                        if (displayType == Type.X3FMode || displayType == Type.DNGProcess6Mode || displayType == Type.X3IMode) {
                            imageName = "x150_select_x3f.png";
                        }
                        else {
                            imageName = "x150_select_file.png";
                        }
                        IconLayout = new Rect(MARGIN_X_LARGE, MARGIN_Y_LARGE, 16 + MARGIN_WIDTH_LARGE, 15 + MARGIN_HEIGHT_LARGE);
                    }
                    else if (Tag == 1) {
                        imageName = "x150_select_auto.png";
                        IconLayout = new Rect(MARGIN_X_LARGE + 1, MARGIN_Y_LARGE, 16 + MARGIN_WIDTH_LARGE, 15 + MARGIN_HEIGHT_LARGE);
                    }
                    else {
                        imageName = "x150_select_cstm.png";
                        IconLayout = new Rect(MARGIN_X_LARGE + 2, MARGIN_Y_LARGE, 16 + MARGIN_WIDTH_LARGE, 15 + MARGIN_HEIGHT_LARGE);
                    }
                    break;
            }
            // Callers assign this directly to IconImageSource, so a null here clears the icon.
            return imageName;
        }
    }
}
