/*
 * Draws a radio button as an oval image whose artwork, text position and text style follow a size
 * setting and an Enabled flag. The setters of displaySize, StringColor, StringFont and Enabled
 * each store their value and then call SetString. The displaySize setter also rebuilds both images
 * first. SetString gets the size of the current base image from the app delegate, places
 * TextLayout just to the right of it, and writes grey, a custom colour or a custom font into the
 * inherited text properties. The constructor builds the first images and text style, then keeps
 * IconImageVisible in step with IsChecked after every checked change.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanveNor.Ui.Common;
using System;
using UIKit;

namespace LanveNor.Ui.Control
{
    public class CtmOvalRadioButton : RadioButton
    {
        /// <summary>
        /// The first four properties are filled in by this class, and Title is only stored for
        /// bindings; all five are one-way.
        /// </summary>
        public static readonly BindableProperty BaseImageSourceProperty = BindableProperty.Create("BaseImageSource", typeof(ImageSource), typeof(CtmOvalRadioButton), null, BindingMode.OneWay);
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create("IconImageSource", typeof(ImageSource), typeof(CtmOvalRadioButton), null, BindingMode.OneWay);
        public static readonly BindableProperty IconImageVisibleProperty = BindableProperty.Create("IconImageVisible", typeof(bool), typeof(CtmOvalRadioButton), null, BindingMode.OneWay);
        public static readonly BindableProperty TextLayoutProperty = BindableProperty.Create("TextLayout", typeof(Rect), typeof(CtmOvalRadioButton), null, BindingMode.OneWay);
        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(CtmOvalRadioButton), null, BindingMode.OneWay);
        /// <summary>
        /// Null means no custom colour, so SetString only sets or clears grey and otherwise leaves
        /// TextColor alone.
        /// </summary>
        private Color m_Color;
        /// <summary>
        /// Assigning this field directly skips the SetString refresh that the StringFont setter
        /// performs.
        /// </summary>
        public Microsoft.Maui.Font m_Font;
        private ECharIconSize m_displaySize;
        private bool m_Hidden;
        public ImageSource BaseImageSource
        {
            get
            {
                return (ImageSource)GetValue(BaseImageSourceProperty);
            }
            set
            {
                SetValue(BaseImageSourceProperty, value);
            }
        }
        public ImageSource IconImageSource
        {
            get
            {
                return (ImageSource)GetValue(IconImageSourceProperty);
            }
            set
            {
                SetValue(IconImageSourceProperty, value);
            }
        }
        public bool IconImageVisible
        {
            get
            {
                return (bool)GetValue(IconImageVisibleProperty);
            }
            set
            {
                SetValue(IconImageVisibleProperty, value);
            }
        }
        public Rect TextLayout
        {
            get
            {
                return (Rect)GetValue(TextLayoutProperty);
            }
            set
            {
                SetValue(TextLayoutProperty, value);
            }
        }
        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }
        public Color StringColor
        {
            get
            {
                return m_Color;
            }
            set
            {
                m_Color = value;
                this.SetString();
            }
        }
        public Microsoft.Maui.Font StringFont
        {
            get
            {
                return m_Font;
            }
            set
            {
                m_Font = value;
                this.SetString();
            }
        }
        public ECharIconSize displaySize
        {
            get
            {
                return m_displaySize;
            }
            set
            {
                // SetString measures GetBaseImage for the new size, so the text offset moves along
                // with the new artwork.
                m_displaySize = value;
                this.BaseImageSource = this.GetBaseImage();
                this.IconImageSource = this.GetActiveImage();
                this.SetString();
            }
        }
        public bool Hidden
        {
            // Only this class can read the flag; outside code can only set it.
            private get
            {
                return m_Hidden;
            }
            set
            {
                m_Hidden = value;
                if (m_Hidden)
                {
                    Enabled = false;
                }
            }
        }
        /// <summary>
        /// This flag is separate from the inherited IsEnabled; here it only chooses the text colour
        /// in SetString.
        /// </summary>
        private bool m_bEnabled = true;
        /// <summary>
        /// Records that SetString wrote grey, so a later enabled pass can use ClearValue instead of
        /// leaving the grey in place.
        /// </summary>
        private bool m_bGrayApplied;
        public bool Enabled
        {
            get
            {
                return m_bEnabled;
            }
            set
            {
                // While Hidden is true, every write is ignored and Enabled keeps its current
                // value.
                if (!Hidden)
                {
                    m_bEnabled = value;
                    this.SetString();
                }
            }
        }
        public CtmOvalRadioButton()
        {
            BaseImageSource = GetBaseImage();
            IconImageSource = GetActiveImage();
            SetString();
            // The handler copies IsChecked into IconImageVisible, so the active image's visibility
            // tracks the checked state.
            base.CheckedChanged += new EventHandler<CheckedChangedEventArgs>(OnChcekChanged);
        }
        private void OnChcekChanged(object sender, EventArgs evt)
        {
            this.IconImageVisible = base.IsChecked;
        }
        /// <summary>
        /// MID maps to x125_, LARGE to x150_, and every other value, NORMAL included, falls through
        /// to the plain g_base.png.
        /// </summary>
        private ImageSource GetBaseImage()
        {
            ImageSource imageSource = null;
            switch (this.displaySize)
            {
                case ECharIconSize.E_CHARICON_SIZE_MID:
                    // ImageSource converts the file name implicitly.
                    imageSource = "x125_g_base.png";
                    return imageSource;
                case ECharIconSize.E_CHARICON_SIZE_LARGE:
                    imageSource = "x150_g_base.png";
                    return imageSource;
            }
            imageSource = "g_base.png";
            return imageSource;
        }
        private ImageSource GetActiveImage()
        {
            ImageSource imageSource = null;
            // Unlike GetBaseImage, this has no fallback: any value other than the three cases
            // returns null.
            switch (this.displaySize)
            {
                case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                    imageSource = "g_active.png";
                    return imageSource;
                case ECharIconSize.E_CHARICON_SIZE_MID:
                    imageSource = "x125_g_active.png";
                    return imageSource;
                case ECharIconSize.E_CHARICON_SIZE_LARGE:
                    imageSource = "x150_g_active.png";
                    break;
            }
            return imageSource;
        }
        private void SetString()
        {
            object appDelegate = UIApplication.SharedApplication.Delegate;
            // Both the layout and any later font or colour work depend on this size lookup, so it
            // runs on every call.
            Microsoft.Maui.Graphics.Size resourceImageSize = (appDelegate as AppDelegate).GetResourceImageSize(this.GetBaseImage());
            // For example, a 24×24 base image gives a 1×1 rect at (28, 6): the text starts 4 past
            // the image and 6 above its vertical centre.
            this.TextLayout = new Microsoft.Maui.Graphics.Rect(resourceImageSize.Width + 4.0, resourceImageSize.Height / 2.0 - 6.0, 1.0, 1.0);
            Microsoft.Maui.Graphics.Color color;
            Microsoft.Maui.Font font;

            // With no colour, the default font and the control enabled, only a grey left from the
            // disabled state is removed and the platform text style otherwise stays as it is.
            if (this.StringColor == null)
            {
                if (this.Enabled && m_bGrayApplied)
                {
                    this.ClearValue(RadioButton.TextColorProperty);
                    m_bGrayApplied = false;
                }
                font = this.StringFont;
                if (font.IsDefault && this.Enabled)
                {
                    return;
                }
            }

            // Grey takes precedence over StringColor whenever the control is disabled, and a null
            // colour here means TextColor is left unchanged.
            color = null;
            if (!this.Enabled)
            {
                color = Microsoft.Maui.Graphics.Colors.Gray;
                m_bGrayApplied = true;
            }
            else
            {
                if (this.StringColor != null)
                {
                    color = this.StringColor;
                }
            }

            font = this.StringFont;
            // A default font never overwrites a FontFamily or FontSize set elsewhere; only a
            // non-default StringFont is copied over.
            if (!font.IsDefault)
            {
                font = this.StringFont;
                this.FontFamily = font.Family;
                font = this.StringFont;
                this.FontSize = font.Size;
            }
            if (color != null)
            {
                this.TextColor = color;
            }
        }
    }
}
