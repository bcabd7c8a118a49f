/*
 * Draws the arrow button of a CtmCmbDropDown and turns a list of saved folder paths into the menu
 * it opens. Four state images are loaded from the app bundle for the chosen display size. Every
 * change of hover, enabled state or size goes through SetNeedsDisplay, which puts the image picked
 * by getBtnImage on the Normal state. UpdateMenu must be called before the menu appears. Picking
 * an item writes its path into the parent's text, notifies the parent and selects that text.
 */
using Foundation;
using UIKit;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using LanveNor.Ui.Common;
using CoreGraphics;
using ImageIO;
using CoreFoundation;
using ObjCRuntime;
using Microsoft.Maui.ApplicationModel;
using Action = System.Action;

namespace LanveNor.Ui.Control
{
    public class CmbButton : UIButton
    {
        /// <summary>
        /// The hover recognizer sets this to 1 while the pointer is over the button and back to 0
        /// when it leaves. getBtnImage checks it only after the enabled and pressed checks.
        /// </summary>
        protected int hoverState;
        /// <summary>
        /// A value of 1 makes getBtnImage return the pressed image ahead of the hover image.
        /// menuSelected resets it to 0.
        /// </summary>
        protected int mouseState;
        private UIImage _stayImage;
        private UIImage _rolloverImage;
        private UIImage _downImage;
        private UIImage _disableImage;
        private CtmCmbDropDown m_parent;
        /// <summary>
        /// Stays false until Initialize has registered the state images, so the SetNeedsDisplay
        /// call that updateSize makes during construction leaves the Normal image alone.
        /// </summary>
        private bool bInitial = false;
        /// <summary>
        /// Guards against recursion. updateSize calls SetNeedsDisplay, which calls getBtnImage. If
        /// a file failed to load, an image would still be null, and without this flag getBtnImage
        /// would call updateSize again without end.
        /// </summary>
        private bool m_reloading = false;
        private ECharIconSize m_displaySize = ECharIconSize.E_CHARICON_SIZE_NORMAL;

        /// <summary>
        /// The setter disposes the previous image before storing the new one, so an image read
        /// earlier from this property must not be used after updateSize replaces it. The same holds
        /// for the three image properties below.
        /// </summary>
        public UIImage stayImage
        {
            get => _stayImage;
            set
            {
                _stayImage?.Dispose();
                _stayImage = value;
            }
        }
        public UIImage rolloverImage
        {
            get => _rolloverImage;
            set
            {
                _rolloverImage?.Dispose();
                _rolloverImage = value;
            }
        }

        public UIImage downImage
        {
            get => _downImage;
            set
            {
                _downImage?.Dispose();
                _downImage = value;
            }
        }

        public UIImage disableImage
        {
            get => _disableImage;
            set
            {
                _disableImage?.Dispose();
                _disableImage = value;
            }
        }

        /// <summary>
        /// Setting a size reloads all four images at once and redraws the button.
        /// </summary>
        public ECharIconSize displaySize
        {
            get => m_displaySize;
            set
            {
                m_displaySize = value;
                updateSize();
            }
        }
        public CmbButton(CtmCmbDropDown parent)
        {
            m_parent = parent;
            Initialize();
        }

        private void Initialize()
        {
            m_displaySize = ECharIconSize.E_CHARICON_SIZE_NORMAL;
            updateSize();
            // The images are loaded while bInitial is still false and then registered for Normal,
            // Highlighted and Disabled. Only after this does SetNeedsDisplay start replacing the
            // Normal image.
            SetImage(stayImage, UIControlState.Normal);
            SetImage(downImage, UIControlState.Highlighted);
            SetImage(disableImage, UIControlState.Disabled);

            // Add a UIHoverGestureRecognizer and set its action
            var hoverGestureRecognizer = new UIHoverGestureRecognizer(this, new Selector("hovering:"));
            AddGestureRecognizer(hoverGestureRecognizer);
            bInitial = true;
        }

        public override void SetNeedsDisplay()
        {
            if (bInitial == true)
            {
                // Replaces the Normal image on every redraw request. This is how hover becomes
                // visible, because UIControlState has no hover state of its own.
                SetImage(getBtnImage(), UIControlState.Normal);
            }
            base.SetNeedsDisplay();
        }

        private string getImageFullpath(string path)
        {
            // For example, "fsf_pdbtn_stay.png" becomes "<bundle
            // path>/Contents/Resources/fsf_pdbtn_stay.png".
            string imageFullpath = Path.Combine(Path.Combine(Foundation.NSBundle.MainBundle.BundlePath, "Contents/Resources/"), path);
            return imageFullpath;
        }

        public virtual UIImage getBtnImage()
        {
            // Reloads the images lazily if any of them is missing, for instance after a failed
            // load.
            if (!m_reloading && (stayImage == null || downImage == null || rolloverImage == null || disableImage == null)) {
                m_reloading = true;
                try {
                    updateSize();
                } finally {
                    m_reloading = false;
                }
            }
            // Priority is disabled, then pressed, then hover, then stay.
            if (Enabled == false) {
                return disableImage;
            }

            if (mouseState == 1) {
                return downImage;
            }

            if (hoverState == 1) {
                return rolloverImage;
            }
            return stayImage;
        }

        void updateSize()
        {
            // Assigning null first disposes the old images through the setters. Any size not
            // listed below falls through to the normal-size files.
            stayImage = null;
            rolloverImage = null;
            downImage = null;
            disableImage = null;
            switch (displaySize)
            {
                case ECharIconSize.E_CHARICON_SIZE_MID:
                    stayImage = UIImage.FromFile(getImageFullpath("x125_fsf_pdbtn_stay.png"));
                    downImage = UIImage.FromFile(getImageFullpath("x125_fsf_pdbtn_click.png"));
                    rolloverImage = UIImage.FromFile(getImageFullpath("x125_fsf_pdbtn_rollover.png"));
                    // The disabled state uses the stay artwork, loaded as its own image.
                    disableImage = UIImage.FromFile(getImageFullpath("x125_fsf_pdbtn_stay.png"));
                    break;
                case ECharIconSize.E_CHARICON_SIZE_LARGE:
                    stayImage = UIImage.FromFile(getImageFullpath("x150_fsf_pdbtn_stay.png"));
                    downImage = UIImage.FromFile(getImageFullpath("x150_fsf_pdbtn_click.png"));
                    rolloverImage = UIImage.FromFile(getImageFullpath("x150_fsf_pdbtn_rollover.png"));
                    disableImage = UIImage.FromFile(getImageFullpath("x150_fsf_pdbtn_stay.png"));
                    break;
                case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                default:
                    stayImage = UIImage.FromFile(getImageFullpath("fsf_pdbtn_stay.png"));
                    downImage = UIImage.FromFile(getImageFullpath("fsf_pdbtn_click.png"));
                    rolloverImage = UIImage.FromFile(getImageFullpath("fsf_pdbtn_rollover.png"));
                    disableImage = UIImage.FromFile(getImageFullpath("fsf_pdbtn_stay.png"));
                    break;
            }
            this.SetNeedsDisplay();
        }
        /// <summary>
        /// 팝업(컨텍스트 메뉴)이 등장할 때 호출됩니다.
        /// 컨텍스트 메뉴가 뜨는 순간(UX 측면)에서 텍스트를 선택하도록 유도합니다.
        /// </summary>
        public override void WillDisplayMenu(
            UIContextMenuInteraction interaction,
            UIContextMenuConfiguration configuration,
            IUIContextMenuInteractionAnimating animator)
        {
            // 텍스트 필드를 전체 선택
            m_parent.SelectAllTextField();
        }

        public bool UpdateMenu()
        {
            // With no saved paths this returns false and leaves any earlier Menu in place. Every
            // entry must be a string, or the cast below throws.
            ArrayList arrPath = MainWindowPreference.getArrayFolderPath();
            if (arrPath.Count == 0) {
                return false;
            }

            var elementsList = new List<UIMenuElement>();
            for (int i = 0; i < arrPath.Count; i++) {
                // The index is stored as the command's property list, but menuSelected uses only
                // the title.
                var command = UICommand.Create(
                    title: (string)arrPath[i],
                    image: null,
                    action: new Selector("menuSelected:"),
                    propertyList: new NSNumber(i)
                );

                elementsList.Add(command);
            }

            this.Menu = UIMenu.Create(
                title: "",
                image: null,
                identifier: 0,
                options: UIMenuOptions.DisplayInline,
                children: elementsList.ToArray()       // 등록한 메뉴 항목
            );

            // Opens the menu on a plain tap instead of a long press.
            this.ShowsMenuAsPrimaryAction = true;
            return true;
        }
        
        [Action("hovering:")]
        void Hovering(UIHoverGestureRecognizer hover)
        {
            // Only Began and Ended change the hover state. Changed fires repeatedly while the
            // pointer moves and is ignored.
            switch (hover.State)
            {
                case UIGestureRecognizerState.Began:
                    hoverState = 1;
                    SetNeedsDisplay();
                    break;

                case UIGestureRecognizerState.Ended:
                    hoverState = 0;
                    SetNeedsDisplay();
                    break;

                default:
                    break;
            }
        }

        [Action("menuSelected:")]
        void menuSelected(NSObject sender)
        {
            // The item's title is the folder path itself, and it becomes the parent's text. The
            // sender must be a UIMenuElement, or this dereference fails.
            string title = (sender as UIMenuElement).Title;
            m_parent.Text = title;
            // mouse state 및 이미지 갱신
            mouseState = 0;
            SetNeedsDisplay();

            // The text is set before OnCompleted runs, so the parent sees the new value. The text
            // is then selected last.
            m_parent.OnCompleted(null,null);
            m_parent.SelectAllTextField();
        }
        [Action("selectAllItems:")]
        void SelectAllItems(NSObject sender)
        {
        }
    }
}
