/*
 * A black full-screen view that shows one image at a time in a sublayer and animates each content
 * change with a Core Image or Core Animation transition. UpdateSubviewsWithTransition builds a
 * CATransition from a transition name, registers it through MyAction for the layer's "contents"
 * key, and attaches subLayer. TransitionToImage then renders the image letterboxed into a bitmap
 * the size of the bounds and assigns it to subLayer.Contents, which fires that action. The
 * transition should therefore be set up first. A mark icon mirrors the shown item's Mark flag.
 * Space toggles the mark through BusinessLogic, and Escape raises HandlerKeyEnd and then
 * RequestedQuit before releasing the images.
 */
using System;
using Foundation;
using UIKit;
using CoreGraphics;
using System.IO;
using SkiaSharp;
using LanveNor.Ui.View;
using LanveNor.Ui.Common;
using LanveNor.Common;
using System.Linq;
using CoreImage;
using CoreAnimation;
using LanveNor.Main;
using ObjCRuntime;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// A layer action that, for the "contents" key, adds the stored transition to the layer; any
    /// other key falls through to the base behaviour.
    /// </summary>
    public class  MyAction : CAAction
    {
        CATransition m_Transition;
        public MyAction(CATransition Transition) : base(NSObjectFlag.Empty)
        {
            m_Transition = Transition;
        }

        public override void RunAction(string eventKey, NSObject obj, NSDictionary arguments)
        {
            CALayer layer = obj as CALayer;
            if ((eventKey == "contents") && (layer != null) && (m_Transition != null))
            {
                // Adding under the key "contents" replaces a transition still running under that
                // key.
                layer.AddAnimation(m_Transition, "contents");
                return;
            }

            base.RunAction(eventKey, obj, arguments);
        }
    }

    public class FullScreenView : UIView
    {
        CIImage inputShadingImage;
        CIImage inputMaskImage;
        /// <summary>
        /// One sublayer is reused for every image, and LayoutSubviews keeps its frame equal to the
        /// view bounds.
        /// </summary>
        CALayer subLayer = new CALayer();
        /// <summary>
        /// The item being shown; Space-key marking acts on it, and it is null until the first
        /// TransitionToImage.
        /// </summary>
        CtmListViewItem curCtmListViewItem = null;
        UIImageView m_imgMark;
        /// <summary>
        /// Duration in seconds of every transition, fixed to 1.5 in Initialize.
        /// </summary>
        float m_transitionSec;

        internal event EventHandler RequestedQuit;
        public event EventHandler HandlerKeyEnd;

        public FullScreenView()
        {
            Initialize();
        }

        public FullScreenView(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public FullScreenView(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Loads the shading and mask inputs used by some transitions and builds the mark icon
        /// view. The temporary UIImages are disposed once their CIImage exists.
        /// </summary>
        void Initialize()
        {
            inputShadingImage = null;
            inputMaskImage = null;

            m_transitionSec = 1.5f;

            string dir = Path.Combine(NSBundle.MainBundle.BundlePath, "Contents/Resources/");

            UIImage imageShadingImage = null;
            imageShadingImage = new UIImage(Path.Combine(dir, "restrictedshine.tiff"));
            inputShadingImage = new CIImage(imageShadingImage);
            imageShadingImage.Dispose();
            imageShadingImage = null;

            UIImage imageMaskImage = null;
            imageMaskImage = new UIImage(Path.Combine(dir, "transitionmask.jpg"));
            inputMaskImage = new CIImage(imageMaskImage);
            imageMaskImage.Dispose();
            imageMaskImage = null;

            var ad = UIApplication.SharedApplication.Delegate as AppDelegate;
            UIImage imgMarkOriginal = ad.GetResourceImage("ico_mark.png");
            CGSize sizeMarkOriginal = imgMarkOriginal.Size;
            CGSize sizeMarkResize = new CGSize(16, 16);
            // The frame centres a 16x16 box horizontally on the main screen, 11 points from the
            // top; a 1440-wide screen gives x = 712. Setting Bounds afterwards resizes the view to
            // the icon's own size around that same centre.
            m_imgMark = new UIImageView(new CGRect(UIScreen.MainScreen.Bounds.Width / 2 - sizeMarkResize.Width / 2, 11, sizeMarkResize.Width, sizeMarkResize.Height));
            m_imgMark.Image = imgMarkOriginal;
            m_imgMark.Bounds = new CGRect(CGPoint.Empty, sizeMarkOriginal);
            imgMarkOriginal.Dispose();
            imgMarkOriginal = null;

        }

        public override bool CanBecomeFirstResponder
        {
            get
            {
                return true;
            }

        }
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            // For instances loaded from a nib, the same loading runs again and replaces the
            // objects made in Initialize.
            string dir = Path.Combine(NSBundle.MainBundle.BundlePath, "Contents/Resources/");

            UIImage imageShadingImage = null;
            imageShadingImage = new UIImage(Path.Combine(dir, "restrictedshine.tiff"));
            inputShadingImage = new CIImage(imageShadingImage);
            imageShadingImage.Dispose();
            imageShadingImage = null;

            UIImage imageMaskImage = null;
            imageMaskImage = new UIImage(Path.Combine(dir, "transitionmask.jpg"));
            inputMaskImage = new CIImage(imageMaskImage);
            imageMaskImage.Dispose();
            imageMaskImage = null;

            var ad = UIApplication.SharedApplication.Delegate as AppDelegate;
            UIImage imgMarkOriginal = ad.GetResourceImage("ico_mark.png");
            CGSize sizeMarkOriginal = imgMarkOriginal.Size;
            CGSize sizeMarkResize = new CGSize(16, 16);
            m_imgMark = new UIImageView(new CGRect(UIScreen.MainScreen.Bounds.Width / 2 - sizeMarkResize.Width / 2, 11, sizeMarkResize.Width, sizeMarkResize.Height));
            m_imgMark.Image = imgMarkOriginal;
            m_imgMark.Bounds = new CGRect(CGPoint.Empty, sizeMarkOriginal);
            imgMarkOriginal.Dispose();
            imgMarkOriginal = null;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);


        }

        public override void LayoutSubviews()
        {
            // Called when the view is resized.
            // This is a good place to recalculate the
            // position of content.
            base.LayoutSubviews();

            subLayer.Frame = this.Bounds;
        }

        /// <summary>
        /// Called on quit. Afterwards these fields are null, while TransitionToImage and the mask
        /// and shading transitions read them.
        /// </summary>
        void releaseImage()
        {
            if (m_imgMark != null)
            {
                if (m_imgMark.Image != null)
                {
                    m_imgMark.Image.Dispose();
                    m_imgMark.Image = null;
                }

                m_imgMark.Dispose();
                m_imgMark = null;
            }

            if (inputShadingImage != null)
            {
                inputShadingImage.Dispose();
                inputShadingImage = null;
            }

            if (inputMaskImage != null)
            {
                inputMaskImage.Dispose();
                inputMaskImage = null;
            }
        }


        /// <summary>
        /// Every subview, including the mark view, is detached before the view itself.
        /// </summary>
        public override void RemoveFromSuperview()
        {
            foreach (UIView view in this.Subviews)
            {
                view.RemoveFromSuperview();
            }
            base.RemoveFromSuperview();
        }

        public float TransitionSec { get { return m_transitionSec; } }

        /// <summary>
        /// Listeners run before the images are released, so they still see the view intact.
        /// </summary>
        public virtual void OnRequestedQuit(NSObject sender, EventArgs e)
        {
            if (RequestedQuit != null)
            {
                RequestedQuit(sender, e);
            }

            // 释放ImageView
            releaseImage();
        }

        /// <summary>
        /// The name is first tried as a Core Image filter. If CIFilter.FromName finds none, the
        /// string becomes a CATransition type with a from-left subtype instead, and none of the
        /// named branches below match.
        /// </summary>
        public void UpdateSubviewsWithTransition(string transition)
        {
            CGRect r = this.Bounds;
            CIFilter transitionFilter = null;
            transitionFilter = CIFilter.FromName(transition);
            if (transitionFilter != null)
            {
                transitionFilter.SetDefaults();
            }

            // copy machine
            if (transition.Equals("CICopyMachineTransition"))
            {
                // Extent vectors are (x, y, width, height) of the current bounds.
                CIVector vectorExtent = new CIVector(r.X, r.Y, r.Width, r.Height);
                transitionFilter.SetValueForKey(vectorExtent, new NSString("inputExtent"));
                vectorExtent.Dispose();
                vectorExtent = null;
            }
            else if (transition.Equals("CIDisintegrateWithMaskTransition"))
            {
                // Scales the mask to the view. inputScale sets the vertical factor and
                // inputAspectRatio multiplies it horizontally, so passing scaleY and scaleX/scaleY
                // yields scaleX across. For example, a 1000x500 mask on 1500x1000 bounds gives
                // scaleX 1.5, scaleY 2 and a ratio of 0.75.
                CIFilter scale = CIFilter.FromName("CILanczosScaleTransform");
                scale.SetDefaults();

                CGRect extent = inputMaskImage.Extent;
                nfloat scaleX = r.Width / extent.Width;
                nfloat scaleY = r.Height / extent.Height;
                scale.SetValueForKey(new NSNumber(scaleY), new NSString("inputScale"));
                scale.SetValueForKey(new NSNumber(scaleX / scaleY), new NSString("inputAspectRatio"));
                scale.SetValueForKey(inputMaskImage, new NSString("inputImage"));

                transitionFilter.SetValueForKey(scale.ValueForKey(new NSString("outputImage")), new NSString("inputMaskImage"));
                scale.Dispose();
                scale = null;
            }
            else if (transition.Equals("CIFlashTransition"))
            {
                // The centre is the middle of the bounds; 1440x900 bounds at the origin give (720,
                // 450).
                transitionFilter.SetValueForKey(new CIVector(r.X + r.Width / 2, r.Y + r.Height / 2), new NSString("inputCenter"));
                transitionFilter.SetValueForKey(new CIVector(r.X, r.Y, r.Width, r.Height), new NSString("inputExtent"));
            }
            else if (transition.Equals("CIModTransition"))
            {
                transitionFilter.SetValueForKey(new CIVector(r.X + r.Width / 2, r.Y + r.Height / 2), new NSString("inputCenter"));
            }
            else if (transition.Equals("CIPageCurlTransition"))
            {
                // 7π/4 radians, or 315 degrees.
                transitionFilter.SetValueForKey(new NSNumber(Math.PI * 7.0 / 4.0), new NSString("inputAngle"));
                transitionFilter.SetValueForKey(inputShadingImage, new NSString("inputShadingImage"));
                transitionFilter.SetValueForKey(new CIVector(r.X, r.Y, r.Width, r.Height), new NSString("inputExtent"));
            }
            else if (transition.Equals("CIRippleTransition"))
            {
                transitionFilter.SetValueForKey(new CIVector(r.X + r.Width / 2, r.Y + r.Height / 2), new NSString("inputCenter"));
                transitionFilter.SetValueForKey(new CIVector(r.X, r.Y, r.Width, r.Height), new NSString("inputExtent"));
                transitionFilter.SetValueForKey(inputShadingImage, new NSString("inputShadingImage"));
            }

            // A new transition is built on every call, and replacing subLayer.Actions means only
            // the latest one applies.
            CATransition ca = CATransition.CreateAnimation();
            if (transitionFilter != null)
            {
                ca.Filter = transitionFilter;
            }
            else
            {
                ca.Type = transition;
                ca.Subtype = "kCATransitionFromLeft";
            }
            ca.Duration = (double)TransitionSec;
            NSMutableDictionary actions = new NSMutableDictionary();
            actions.SetValueForKey(new MyAction(ca), new NSString("contents"));
            subLayer.Actions = actions;
            // Adding a sublayer that is already attached moves it to the top instead of
            // duplicating it.
            Layer.AddSublayer(subLayer);
        }

        public override bool Opaque
        {
            get
            {
                return true;
            }
        }

        public override void Draw(CGRect dirtyRect)
        {
            UIColor.Black.SetFill();
            UIBezierPath.FromRect(dirtyRect).Fill();
        }

        public void TransitionToImage(CtmListViewItem ctmItem, MainProcess.ImageFileInfoItem fItem, SKImage img)
        {
            curCtmListViewItem = ctmItem;
            LanveNorUtility.Log("+++ before call ToNSImage in FullScreenView TransitionToImage()");
            // If the conversion yields null, the layer keeps its previous contents and only the
            // mark icon is updated.
            UIImage newImage = NSUtility.ToNSImage(img, fItem.imageFileInfo);
            LanveNorUtility.Log("--- after call ToNSImage in FullScreenView TransitionToImage()");
            if (newImage != null)
            {
                CGRect frame = this.Bounds;
                // Aspect fit: with bounds 1600x900 (1.78) and an image of 4000x3000 (1.33), the
                // view is wider, so the height is 900, the width 1200, x = 200 and y = 0.
                nfloat aspectRatio = newImage.Size.Width / newImage.Size.Height;
                if ((Bounds.Width / Bounds.Height) > aspectRatio)
                {
                    frame.Height = (Bounds.Height);
                    frame.Width = (frame.Height * aspectRatio);
                }
                else
                {
                    frame.Width = (Bounds.Width);
                    frame.Height = (frame.Width / aspectRatio);
                }
                frame.X = (Bounds.Width - frame.Width) / 2.0f;
                frame.Y = (Bounds.Height - frame.Height) / 2.0f;
               
                var imgView = new UIImageView(frame);
                imgView.Image = newImage;

                imgView.AutoresizingMask = UIViewAutoresizing.FlexibleDimensions;

                // The image is drawn at its fitted frame inside a bitmap the size of the bounds.
                // Assigning that bitmap to Contents fires the MyAction transition registered
                // earlier.
                UIImage retImage = new UIGraphicsImageRenderer(Bounds.Size).CreateImage((context) =>
                {
                    newImage.Draw(frame);
                });

                subLayer.Contents = retImage?.CGImage;

                newImage.Dispose();
                newImage = null;
            }

            // Removing and re-adding makes the mark view the last subview each time an image is
            // shown.
            m_imgMark.RemoveFromSuperview();
            AddSubview(m_imgMark);

            if (ctmItem.Mark == false)
            {
                m_imgMark.Hidden = true;
            }
            else
            {
                m_imgMark.Hidden = false;
            }

        }

        void cancelOperation(NSObject sender)
        {
            if (HandlerKeyEnd != null)
                HandlerKeyEnd(this, null);
            this.OnRequestedQuit(this, null);
        }

        /// <summary>
        /// Only the first press is examined, and only when it has no modifier flags; all other
        /// presses are ignored and not passed to the base class.
        /// </summary>
        public override void PressesBegan(NSSet<UIPress> presses, UIPressesEvent evt)
        {
            UIPress uiPress = presses.ToArray().First();
            var m = uiPress.Key.KeyCode;
            if (uiPress.Key.ModifierFlags == 0)
            {
                if (m == UIKeyboardHidUsage.Space)
                {
                    // Nothing happens when no item is shown or the item is locked.
                    if ((curCtmListViewItem != null) && (!curCtmListViewItem.Lock))
                    {
                        bool isMark = false;
                        // ToggleMark reports the new state through isMark; the item and the icon
                        // change only when it returns true.
                        if (BusinessLogic.ToggleMark(curCtmListViewItem, ref isMark) == true)
                        {
                            curCtmListViewItem.Mark = isMark;
                            if (isMark == true)
                            {
                                m_imgMark.Hidden = false;
                            }
                            else
                            {
                                m_imgMark.Hidden = true;
                            }

                        }
                    }
                    // Space is consumed here even when no toggle took place.
                    return;
                }
                else if (m == UIKeyboardHidUsage.Escape)
                {
                    // 全画面表示を閉じ、ビューウインドウへもどる
                    cancelOperation(this);
                    return;
                }
            }
        }
    }
}
