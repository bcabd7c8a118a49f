/*
 * Radio button drawn from two images and a label: handlerImage[0] is the base image,
 * handlerImage[1] the icon and handlerText[0] the title, each set through the property setters. On
 * every checked-state change, SetString shows the base image and turns the title white when
 * checked, or hides it and turns the title grey otherwise. The icon is shown only while checked.
 */
using Color = Microsoft.Maui.Graphics.Color;
using System;

namespace LanveNor.Ui.Control
    {
    public partial class CtmRadioButton : RadioButton
        {
        public ImageSource BaseImageSource { set { handlerImage[0].Source = value; } }
        public ImageSource IconImageSource { set { handlerImage[1].Source = value; } }
        public Boolean IconImageVisible { set { handlerImage[1].IsVisible = value; } }
        public new String Title { set { ((Label)handlerText[0]).Text = value; } }
        public new Color StringColor { set { ((Label)handlerText[0]).TextColor = value; } }
        public new Font StringFont { set { ((Label)handlerText[0]).FontFamily = value.Family; ((Label)handlerText[0]).FontSize = value.Size; } }
        /// <summary>
        /// Enabled passes the state to the button, both images and the title.
        /// </summary>
        public new Boolean Enabled { set { base.IsEnabled = value; handlerImage[0].IsEnabled = value; handlerText[0].IsEnabled = value; handlerImage[1].IsEnabled = value; } }

        public CtmRadioButton()
            {
            CheckedChanged += OnChcekChanged;
            }

        void OnChcekChanged(Object sender, EventArgs evt)
            {
            SetString();
            handlerImage[1].IsVisible = this.IsChecked;
            }

        /// <summary>
        /// Runs only on check changes, so a StringColor set while the state is steady holds until
        /// the next change.
        /// </summary>
        void SetString()
            {
            if (IsChecked)
                {
                handlerImage[0].IsVisible = true;
                ((Label)handlerText[0]).TextColor = Color.FromRgb(255, 255, 255);
                }
            else
                {
                handlerImage[0].IsVisible = false;
                ((Label)handlerText[0]).TextColor = Color.FromRgb(94, 94, 92);
                }
            }
        }
    }
