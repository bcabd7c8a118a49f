/*
 * Lays out one print-preview cell with three parts: a gray frame sized to the cell's print size, a
 * clipping scroll view that holds the photo, and an optional label with picture information.
 * InitializeDrawInfo must run first, after OwnPrintSizeInfo and Fact4DailogPreview are set. It
 * resets the area rectangles, lets drawTextMessage move or shrink them to make room for text, then
 * calls setNSImageViewSize with the original image size. SetNSImage later installs the loaded
 * image and reruns setNSImageViewSize when the image's rounded aspect ratio differs from the image
 * view's. The private rectangles are shared state: each step reads what the previous one wrote,
 * and Draw strokes the frame from _lineAreaRect.
 */
using System;
using System.Collections.Generic;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using static LanveNor.Ui.Forms.PrintDefine;
using UIKit;
using CoreGraphics;
using Foundation;
using System.Linq;

// ==========================================================================================================
// 注　意：Windows/Macソース比較プログラムにて、自動ソース比較をしています
//         当プログラムにて以下のコメント文があるとクラス・メソッド単位にてソース比較にもれます
//             OffPC ～
//             OffMAC ～      
// ==========================================================================================================
namespace LanveNor.Ui
{
    /// <summary>
    /// Holds the frame, scroll view and label for one grid cell. All geometry is kept in the
    /// rectangle fields in a top-down space, and each frame is applied with a y of Bounds.Height
    /// minus the rectangle's bottom edge.
    /// </summary>
    public class CtmNSViewPrintEach : UIView
    {
        /// <summary>
        /// One-point gap between the gray frame (_lineAreaRect) and the scroll area on each side,
        /// so the scroll area is two points narrower and two points shorter than the frame.
        /// </summary>
        private const int LINE_MARGIN_X = 1;
        private const int LINE_MARGIN_Y = 1;

        /// <summary>
        /// Clipping container for the image; in crop mode its ContentOffset picks which part of the
        /// larger image shows.
        /// </summary>
        CtmNSScrollViewPrintEach _nsScrollView;
        NSImageView _nsImageView;
        NSText _nsTextView;
        /// <summary>
        /// Stored by InitializeDrawInfo and read by setNSImageViewSize to choose fill (crop)
        /// scaling over fit scaling.
        /// </summary>
        private bool bParamAutoClop;

        /// <summary>
        /// _drawAreaRect is the whole view and _lineAreaRect the centred gray frame.
        /// _scrollAreaRect is the frame inset by the margins, and _textAreaRect is the label. After
        /// setNSImageViewSize, _imageAreaRect holds the scaled image relative to the scroll area.
        /// </summary>
        private CGRect _drawAreaRect = new CGRect(0, 0, 0, 0);
        private CGRect _lineAreaRect = new CGRect(0, 0, 0, 0);
        private CGRect _scrollAreaRect = new CGRect(0, 0, 0, 0);
        private CGRect _textAreaRect = new CGRect(0, 0, 0, 0);
        private CGRect _imageAreaRect = new CGRect(0, 0, 0, 0);

        // ----------------------------------------------------------------------
        // プロパティ
        // ----------------------------------------------------------------------
        public CGRect ScrollAreaRect
        {
            get { return (this._scrollAreaRect); }
        }

        public CGRect ImageAreaRect
        {
            get { return (this._imageAreaRect); }
        }

        //外側から設定する変数
        public PrintSizeInfo OwnPrintSizeInfo { get; set; } //グリット内印刷サイズ

        public int OwnColumnX { get; set; } //X方向グリット数（インデックス）
        public int OwnRowY { get; set; }    //Y方向グリット数（インデックス）
        /// <summary>
        /// Set by setNSImageViewSize when rotation is requested and the photo and frame
        /// orientations differ. InitializeDrawInfo clears it, and SetNSImage passes it back in.
        /// </summary>
        public bool bOwnAutoReturn { get; set;}  //自動回転有無
        /// <summary>
        /// Multiplies the info font's point size in InitializeDrawInfo.
        /// </summary>
        public Double Fact4DailogPreview { get; set; }


        /// <summary>
        /// Crop rectangle used in crop mode. setNSImageViewSize negates its X and Y to get the
        /// image offset, and an all-zero rectangle keeps the centred offset.
        /// </summary>
        private CGRect m_AutoCropedRectEach;

        public CGRect AutoCropedRectEach
        {
            set { m_AutoCropedRectEach = value; }
            get { return m_AutoCropedRectEach; }
        }

        // ----------------------------------------------------------------------
        // CtmNSViewPrint クラスインスタンス
        // デフォルトコンストラクタ
        // ----------------------------------------------------------------------
        public CtmNSViewPrintEach()
            : base(new CGRect(0, 0, 211, 157))
        {
            this.BackgroundColor = UIColor.Clear; //repaint

            // With bouncing and indicators off and autoresizing on, the scroll view acts only as a
            // window over the image.
            this._nsScrollView = new CtmNSScrollViewPrintEach(this.Bounds);
            this._nsScrollView.ShowsHorizontalScrollIndicator = false;
            this._nsScrollView.ShowsVerticalScrollIndicator = false;
            this._nsScrollView.AutomaticallyAdjustsScrollIndicatorInsets = true;
            this._nsScrollView.AutoresizingMask = UIViewAutoresizing.FlexibleHeight | UIViewAutoresizing.FlexibleWidth;
            this._nsScrollView.AutosizesSubviews = true;
            this._nsScrollView.Bounces = false;

            this._nsImageView = new NSImageView(this.Bounds);

            this._nsScrollView.AddSubview(this._nsImageView);
            this.AddSubview(this._nsScrollView);

            // The label starts empty and zero-sized; Lines = 0 lets a UILabel show as many lines
            // as the \n breaks in its text produce.
            this._nsTextView = new NSText(new CGRect(0, 0, 0, 0));
            this._nsTextView.Lines = Convert.ToInt32(0);
            this.AddSubview(this._nsTextView);

        }


        /// <summary>
        /// Disposes the current image and clears the reference so the view no longer holds it.
        /// </summary>
        private void resourceRelease()
        {
            // OffMAC

            if (_nsImageView != null && _nsImageView.Image != null)
            {
                _nsImageView.Image.Dispose();
                _nsImageView.Image = null;
            }
        }

        /// <summary>
        /// Releases the image, then removes and disposes each subview before detaching this view,
        /// so the child views cannot be reused afterwards.
        /// </summary>
        public override void RemoveFromSuperview()
        {
            resourceRelease();

            if (this.Subviews != null)
            {
                foreach (UIView sv in this.Subviews)
                {
                    sv.RemoveFromSuperview();
                    sv.Dispose();
                }
            }
            base.RemoveFromSuperview();
        }

        /// <summary>
        /// Strokes the gray frame around _lineAreaRect. The 0.5 offset centres the one-point line
        /// on whole-point coordinates, and the y value flips the top-down rectangle by subtracting
        /// its bottom edge from the view height.
        /// </summary>
        public override void Draw(CGRect dirtyRect)
        {
            base.Draw(dirtyRect);
            NSUtility.DrawRectangle(UIColor.LightGray
                                    , (float)this._lineAreaRect.Left + 0.5f
                                    , (float)this.Bounds.Height - ((float)this._lineAreaRect.Top + (float)this._lineAreaRect.Height + 0.5f)
                                    , (float)this._lineAreaRect.Width
                                    , (float)this._lineAreaRect.Height);
        }

        /// <summary>
        /// Rebuilds every area rectangle for a new photo. Text is laid out before the image because
        /// drawTextMessage may move or shrink the frame that setNSImageViewSize then scales into.
        /// </summary>
        public void InitializeDrawInfo(PrintDialogParam printDialogParam, PictureInfo picInfo, bool bParamAutoReturn, bool bParamAutoClop)
        {
            CGRect viewBounds = this.Bounds;
            CGSize orgImageSize = picInfo.ImageSize;

            // Cleared so a rotation decision from an earlier photo does not carry over;
            // setNSImageViewSize may set it again.
            this.bOwnAutoReturn = false;
            this.bParamAutoClop = bParamAutoClop;

            // 各エリアの初期化
            this._drawAreaRect = viewBounds;
            this._drawAreaRect.X = 0;
            this._drawAreaRect.Y = 0;

            // The frame is centred with truncation. A 211x157 view with a 150x100 print size puts
            // the frame at (30, 28); (211-150)/2 = 30.5 truncates to 30.
            this._lineAreaRect.X = (float)Math.Truncate((this._drawAreaRect.Width - this.OwnPrintSizeInfo.Width) / 2);
            this._lineAreaRect.Y = (float)Math.Truncate((this._drawAreaRect.Height - this.OwnPrintSizeInfo.Height) / 2);

            this._lineAreaRect.Width = this.OwnPrintSizeInfo.Width;
            this._lineAreaRect.Height = this.OwnPrintSizeInfo.Height;

            // Continuing the example, the scroll area becomes (31, 29, 148, 98).
            this._scrollAreaRect.X = this._lineAreaRect.X + LINE_MARGIN_X;
            this._scrollAreaRect.Y = this._lineAreaRect.Y + LINE_MARGIN_Y;
            this._scrollAreaRect.Width = this._lineAreaRect.Width - (LINE_MARGIN_X * 2);
            this._scrollAreaRect.Height = this._lineAreaRect.Height - (LINE_MARGIN_Y * 2);

            // The image area starts equal to the scroll area; setNSImageViewSize replaces it with
            // the scaled size.
            this._imageAreaRect = this._scrollAreaRect;

            // The text area stays empty unless the info text is drawn below.
            this._textAreaRect.X = 0;
            this._textAreaRect.Y = 0;
            this._textAreaRect.Width = 0;
            this._textAreaRect.Height = 0;

            // テキスト描画。これで文字列描画サイズが確定する。
            if ((printDialogParam.bInfoPrint && printDialogParam.PrintDialogInfo != null && printDialogParam.PrintDialogInfo.bBaseInfo)
                 || (printDialogParam.PrintDialogInfo != null && printDialogParam.PrintDialogInfo.bPhotoInfo))
            {
                // Text is drawn when base info is on and info printing is enabled, or when photo
                // info is on whatever bInfoPrint is. The font on a new PrintDialogInfo built from
                // the dialog's is scaled by Fact4DailogPreview; for example, 12 pt with factor 0.5
                // becomes 6 pt.
                PrintDialogInfo drawPrintDialogInfo = new PrintDialogInfo(printDialogParam.PrintDialogInfo);
                drawPrintDialogInfo.CharFont = UIFont.FromName(drawPrintDialogInfo.CharFont.Name, drawPrintDialogInfo.CharFont.PointSize * (nfloat)Fact4DailogPreview);
                drawTextMessage(drawPrintDialogInfo, picInfo, orgImageSize);
            }

            // Viewのサイズを更新
            setNSImageViewSize(orgImageSize, bParamAutoReturn, false);
        }

        /// <summary>
        /// Scales the image into the scroll area and positions the scroll view and image view.
        /// Without crop, it fits the whole image and sizes the scroll view to the image. With crop,
        /// it fills the scroll area and uses the content offset to show part of the image.
        /// </summary>
        private void setNSImageViewSize(CGSize orgImageSize, bool bParamAutoReturn, bool bAfterGetImage)
        {
            Double newImageH = 0;
            Double newImageW = 0;
            Double scrollW = 0;
            Double scrollH = 0;
            Double fit_rateH = 0;
            Double fit_rateW = 0;
            Double fit_rate = 0;

            CGSize calcImageSize = orgImageSize;
            // Reset to the scroll area so that repeated calls start from the same base.
            this._imageAreaRect = this._scrollAreaRect;

            //回転する？
            if (bParamAutoReturn)
            {
                // A ratio above 1 is landscape and below 1 is portrait. Rotation is flagged only
                // when photo and frame disagree, for example a 4000x3000 photo (1.33) in a 100x150
                // frame (0.67); an exact square never triggers it. Once set, the flag stays true
                // until InitializeDrawInfo clears it.
                var orgFact = (Double)orgImageSize.Width / (Double)orgImageSize.Height;
                var printFact = (Double)this._lineAreaRect.Width / (Double)this._lineAreaRect.Height;

                if (((Double)orgFact > 1 && (Double)printFact < 1) ||  ((orgFact < 1 && printFact > 1))) //写真も印刷も縦横比が違う
                {
                    this.bOwnAutoReturn = true;
                }

            }

            // These are per-axis ratios of the scroll area to the image size.
            if (!this.bOwnAutoReturn)
            {
                fit_rateH = (Double)this._imageAreaRect.Height / (Double)(orgImageSize.Height);
                fit_rateW = (Double)this._imageAreaRect.Width / (Double)(orgImageSize.Width);
            }
            else
            {
               
                // Before the image is loaded, width and height are swapped to model the rotated
                // photo. When bAfterGetImage is true, the given size is used unchanged.
                if(bAfterGetImage)
                {
                    calcImageSize = new CGSize(orgImageSize.Width, orgImageSize.Height);

                }
                else
                {
                    calcImageSize = new CGSize(orgImageSize.Height, orgImageSize.Width);
                }
                fit_rateH = (Double)this._imageAreaRect.Height / (Double)(calcImageSize.Height);
                fit_rateW = (Double)this._imageAreaRect.Width / (Double)(calcImageSize.Width);
            }

            if (!bParamAutoClop)
            {
                // The fit uses the smaller ratio so the whole image stays inside. A 4000x3000
                // image in a 148x98 area gives 0.037 (W) and 0.0327 (H), so 0.0327 scales it to
                // about 130.7x98.
                fit_rate = Math.Min(fit_rateH, fit_rateW);

                newImageH = (Double)calcImageSize.Height * fit_rate;
                newImageW = (Double)calcImageSize.Width * fit_rate;
                   
                scrollW = (Double)this._scrollAreaRect.Width;
                scrollH = (Double)this._scrollAreaRect.Height;
            }
            else  // 自動トリミング時
            {
                
                 
                scrollW = this._lineAreaRect.Width - (LINE_MARGIN_X * 2); //OffPC
                scrollH = this._lineAreaRect.Height - (LINE_MARGIN_Y * 2);

                fit_rateH = (Double)scrollH / (Double)(calcImageSize.Height);
                fit_rateW = (Double)scrollW / (Double)(calcImageSize.Width);
                
                // The fill uses the larger ratio so the image covers the area and the overflow is
                // clipped. The same image at 0.037 becomes 148x111, 13 points taller than the
                // area.
                fit_rate = Math.Max(fit_rateH, fit_rateW);

                newImageH = (Double)calcImageSize.Height * fit_rate;
                newImageW = (Double)calcImageSize.Width * fit_rate;

            }

            // The image is centred inside the scroll area with Ceiling. In the fit example X =
            // ceil((148-130.7)/2) = 9 and Y = 0; in the fill example Y = ceil((98-111)/2) = -6.
            this._imageAreaRect.Width = (float)newImageW;
            this._imageAreaRect.Height = (float)newImageH;
            this._imageAreaRect.X = (float)Math.Ceiling((scrollW - newImageW) / 2);
            this._imageAreaRect.Y = (float)Math.Ceiling((scrollH - newImageH) / 2);

            this._scrollAreaRect.Width = (float)scrollW;
            this._scrollAreaRect.Height = (float)scrollH;
            // The scroll area is re-centred in the frame; with scrollW two less than the frame
            // width, it lands one point inside.
            this._scrollAreaRect.X = (float)Math.Ceiling(this._lineAreaRect.X + ((this._lineAreaRect.Width - scrollW) / 2));
            this._scrollAreaRect.Y = (float)Math.Ceiling(this._lineAreaRect.Y + ((this._lineAreaRect.Height - scrollH) / 2));

            if (!bParamAutoClop)
            {
                // In fit mode the scroll view takes the image's size at its absolute position
                // (scroll origin plus image offset), and the image view fills it from (0, 0), so
                // nothing is clipped.
                this._nsScrollView.SetFrameOrigin(new CGPoint(this._imageAreaRect.X + this._scrollAreaRect.X
                                                              ,this.Bounds.Height - (this._imageAreaRect.Y + this._scrollAreaRect.Y + this._imageAreaRect.Height)));
                this._nsScrollView.SetFrameSize(this._imageAreaRect.Size);
                this._nsScrollView.SetBoundsOrigin(new CGPoint(0, 0));
                this._nsScrollView.SetBoundsSize(this._imageAreaRect.Size);

                this._nsImageView.SetFrameOrigin(new CGPoint(0, 0)); //最後は0,0で
                this._nsImageView.SetFrameSize(this._imageAreaRect.Size);
                this._nsImageView.SetBoundsOrigin(new CGPoint(0, 0));
                this._nsImageView.SetBoundsSize(this._imageAreaRect.Size);
                return;
            }

            // The crop origin is negated to become the image's offset in the scroll area; a crop
            // at (20, 6) places the image at (-20, -6).
            var cropR = new CGRect(0 - this.AutoCropedRectEach.X
                                    , 0 - this.AutoCropedRectEach.Y
                                    , this.AutoCropedRectEach.Width
                                    , this.AutoCropedRectEach.Height);

            // In crop mode the scroll view covers the whole scroll area and clips the larger
            // image.
            this._nsScrollView.SetFrameOrigin(new CGPoint(this._scrollAreaRect.X
                                                          ,this.Bounds.Height - (this._scrollAreaRect.Y + this._scrollAreaRect.Height)));
            this._nsScrollView.SetFrameSize(this._scrollAreaRect.Size);
            this._nsScrollView.SetBoundsOrigin(new CGPoint(0, 0));
            this._nsScrollView.SetBoundsSize(this._scrollAreaRect.Size);

            // With no crop rectangle set, the image keeps the centred offset computed above.
            if (cropR.X == 0 && cropR.Y == 0 && cropR.Width == 0 && cropR.Height == 0)
            {
                this._nsImageView.SetFrameOrigin(this._imageAreaRect.Location);
            }
            else
            {
                // If the image's aspect is no wider than the crop's, left and right are cut: X
                // comes from the crop and Y adds the centring offset. Otherwise top and bottom are
                // cut and the roles swap. A 4:3 image with a 2:1 crop takes the first branch.
                if (calcImageSize.Width / calcImageSize.Height <= cropR.Width / cropR.Height)
                {
                    // 左右切り落とし
                    var newY1 = (float)cropR.Y + (float)this._imageAreaRect.Y;
                    this._nsImageView.SetFrameOrigin(new CGPoint(cropR.X, newY1));
                }
                else
                {
                    // 上下切り落とし
                    var newX1 = (float)cropR.X + (float)this._imageAreaRect.X;
                    this._nsImageView.SetFrameOrigin(new CGPoint(newX1, cropR.Y));
                }
            }

            this._nsImageView.SetFrameSize(this._imageAreaRect.Size);
            this._nsImageView.SetBoundsOrigin(new CGPoint(0, 0));
            this._nsImageView.SetBoundsSize(this._imageAreaRect.Size);

            NSUtility.SetBoundsOrigin(this._nsScrollView.ContentView, new CGPoint(0, 0));
            // The image offset becomes the content offset: an image at (-20, -6) gives
            // ContentOffset (20, 6). ContentSize is set to the image size, and only then does the
            // image view move to (0, 0), so its frame must be read before that reset.
            this._nsScrollView.ContentOffset = new CGPoint((nfloat)0 - this._nsImageView.Frame.Location.X
                                                           ,(nfloat)0 - this._nsImageView.Frame.Location.Y);
            this._nsScrollView.ContentSize = this._nsImageView.Frame.Size;
            this._nsImageView.Frame = new CGRect(0, 0, this._nsImageView.Frame.Width, this._nsImageView.Frame.Height);
        }

        /// <summary>
        /// ファイルから取得した画像を設定
        /// </summary>
        public void SetNSImage(UIImage nsImage, CGSize newImageSize, bool bImageRequestFlg)
        {

            // The previous image is released before the new one replaces it.
            if (this._nsImageView.Image != null)
            {
                this._nsImageView.Image.Dispose();
                this._nsImageView.Image = null;
            }

            // 縦横比を計算 
            double _fLastRatio = Math.Floor((double)this._nsImageView.Frame.Width / (double)this._nsImageView.Frame.Height * 100) / 100;

            //ファイルから取得した画像を設定
            double _fNewImgRatio = (double)nsImage.Size.Width / (double)nsImage.Size.Height;
            // Both ratios are floored to two decimals so tiny size differences do not trigger a
            // relayout. A 130.7x98 view (1.3337) and a 4000x3000 image (1.3333) both give 1.33, so
            // the layout is kept.
            _fNewImgRatio = Math.Floor(_fNewImgRatio * 100) / 100;

            if (_fLastRatio != _fNewImgRatio)
            {
                // 新画像が取得できたので、描画用の座標を更新する
                setNSImageViewSize(new CGSize((int)nsImage.Size.Width, (int)nsImage.Size.Height), this.bOwnAutoReturn, true );
            }

            // The image is assigned after any relayout so it appears in the new frame;
            // SetNeedsDisplay requests a redraw.
            this._nsImageView.Image = nsImage;
            this._nsImageView.SetNeedsDisplay();
        }

        /// <summary>
        /// Builds the info text at the scroll area's width and places the label just before the
        /// frame's top edge (OutSide positions) or just inside it (InSide positions) in the
        /// rectangle space. The frame and scroll area are moved or shrunk when the text needs room.
        /// Any other position throws InvalidProgramException.
        /// </summary>
        private void drawTextMessage(PrintDialogInfo printDialogInfo, PictureInfo picInfo, CGSize orgImageSize)
        {
            PrintDefine.InfoPrintingPosition pos = printDialogInfo.PrintPositionInfo;
            bool bLeterBox = false;

           
            string message = ""; //OffPC
            CGSize drawMessageSize = makeTextMessage((float)this._scrollAreaRect.Width, printDialogInfo, picInfo, ref message);
 
            this._textAreaRect.X = this._scrollAreaRect.X;
            this._textAreaRect.Y = this._scrollAreaRect.Y;
            this._textAreaRect.Width = this._scrollAreaRect.Width;
            this._textAreaRect.Height = drawMessageSize.Height;

            // _marginHeight is the free space above the frame, reduced by two when it is larger
            // than two. A frame at Y = 28 leaves 26.
            float _marginHeight = (float)this._lineAreaRect.Y - (float)this._drawAreaRect.Y;

            if (_marginHeight > LINE_MARGIN_Y+1)
            {
                _marginHeight = _marginHeight - (LINE_MARGIN_Y + 1);
            }

            // PC_PrintSet becomes an OutSide position when the text fits in that margin, and an
            // InSide one otherwise.
            if (pos == InfoPrintingPosition.PC_PrintSet)              //OffPC
            {
                if (drawMessageSize.Height < _marginHeight)                    //OffPC
                    pos = InfoPrintingPosition.LowerRight_ImageOutSide;        //OffPC
                else                                                           //OffPC
                    pos = InfoPrintingPosition.LowerRight_ImageInSide;         //OffPC
            }

            if (pos == InfoPrintingPosition.LowerLeft_ImageOutSide
                || pos == InfoPrintingPosition.LowerCenter_ImageOutSide
                || pos == InfoPrintingPosition.LowerRight_ImageOutSide)
            {
                // Text taller than the margin: if the height left beside the frame can hold the
                // text, the text-plus-frame block is re-centred. With view 157, frame 100 and text
                // 31, 57 > 31 gives a top margin of 13, the text at 13, the frame at 44 and the
                // scroll area at 45.
                if (drawMessageSize.Height >= _marginHeight)
                {
                    // 情報部分が下に足りない場合は上記に共通部分と左右を更新する
                    if (this._drawAreaRect.Height - this._lineAreaRect.Height > drawMessageSize.Height)
                    {
                        var textLineHeight = this._lineAreaRect.Height + drawMessageSize.Height;
                        var topMargin = (this._drawAreaRect.Height - textLineHeight) / 2;

                        this._textAreaRect.Y = topMargin;

                        this._lineAreaRect.Y = this._textAreaRect.Y + drawMessageSize.Height; //OffPC

                        this._scrollAreaRect.Y = this._lineAreaRect.Y + LINE_MARGIN_Y;

                        // 画像エリアもこれで確定させておく
                        this._imageAreaRect.Y = this._scrollAreaRect.Y;  
                    }
                    else
                    {
                        // Otherwise the text starts two points from the top and the frame shrinks
                        // to fill the rest, less one point. With text 60 the frame lands at Y 62
                        // with height 157-62-1 = 94, and the scroll area is 92 high.
                        this._textAreaRect.Y = this._drawAreaRect.Y + LINE_MARGIN_Y+1;

                        this._lineAreaRect.Y = this._textAreaRect.Y + drawMessageSize.Height;  //OffPC


                        this._lineAreaRect.Height = this._drawAreaRect.Height - this._lineAreaRect.Y - (LINE_MARGIN_Y);

                        this._scrollAreaRect.Y = this._lineAreaRect.Y + LINE_MARGIN_Y;
                        this._scrollAreaRect.Height = this._lineAreaRect.Height - (LINE_MARGIN_Y * 2);
                        this._scrollAreaRect.Width = this._lineAreaRect.Width - (LINE_MARGIN_X * 2);

                        // The scroll and image areas are rebuilt from the shrunk frame and centred
                        // horizontally in the view.
                        this._scrollAreaRect.X = (this._drawAreaRect.Width - this._scrollAreaRect.Width) / 2;

                        // 画像エリアもこれで確定させておく
                        this._imageAreaRect.X = this._scrollAreaRect.X;
                        this._imageAreaRect.Y = this._scrollAreaRect.Y;
                        this._imageAreaRect.Width = this._scrollAreaRect.Width;
                        this._imageAreaRect.Height = this._scrollAreaRect.Height;
                    }
                }
                else //情報表示全体が収まる場合　
                {
                    // The text fits in the margin, so it moves up by its own height and ends where
                    // the scroll area starts.
                    this._textAreaRect.Y -= drawMessageSize.Height;
                }
            }
            else if (pos == InfoPrintingPosition.LowerLeft_ImageInSide
                     || pos == InfoPrintingPosition.LowerCenter_ImageInSide
                     || pos == InfoPrintingPosition.LowerRight_ImageInSide)
            {
                // InSide: the label sits two points inside the frame's top-left corner and is four
                // points narrower than the frame; bLeterBox marks that its text may need
                // rewrapping.
                this._textAreaRect.X = this._lineAreaRect.X + LINE_MARGIN_X + 1;
                this._textAreaRect.Y = this._lineAreaRect.Y + LINE_MARGIN_Y + 1;
                this._textAreaRect.Width = this._lineAreaRect.Width - (LINE_MARGIN_X * 2) - 2;

                bLeterBox = true;
            }
            else
            {
                throw new InvalidProgramException("[[CtmNSViewEach:drawTextMessage] no case");
            }

            if (bLeterBox)
            {
                // If the text is wider than the label less one rounded-up font size, it is rebuilt
                // at that width. A 144-point label and a 6.4 pt font give a 137-point limit.
                int fontSize = (int)Math.Ceiling(printDialogInfo.CharFont.PointSize);

                if (drawMessageSize.Width >= this._textAreaRect.Width - (fontSize))
                {
                    drawMessageSize = makeTextMessage((float)this._textAreaRect.Width - (fontSize), printDialogInfo, picInfo, ref message);
                    this._textAreaRect.Height = drawMessageSize.Height;
                }
            }

            // Alignment follows the horizontal part of the position, for both OutSide and InSide.
            switch (pos)
            {
                case InfoPrintingPosition.LowerLeft_ImageOutSide:
                    this._nsTextView.AlignLeft(this);
                    break;
                case InfoPrintingPosition.LowerCenter_ImageOutSide:
                    this._nsTextView.AlignCenter(this);
                    break;
                case InfoPrintingPosition.LowerRight_ImageOutSide:
                    this._nsTextView.AlignRight(this);
                    break;
                case InfoPrintingPosition.LowerLeft_ImageInSide:
                    this._nsTextView.AlignLeft(this);
                    break;
                case InfoPrintingPosition.LowerCenter_ImageInSide:
                    this._nsTextView.AlignCenter(this);
                    break;
                case InfoPrintingPosition.LowerRight_ImageInSide:
                    this._nsTextView.AlignRight(this);
                    break;
                default:
                    throw new InvalidProgramException("[[CtmNSViewEach:drawTextMessage] no case");
            }

            this._nsTextView.TextColor = printDialogInfo.AttributeColor;                              
            this._nsTextView.Text = message;
            this._nsTextView.Font = printDialogInfo.CharFont;

            // The label frame is flipped with the same Bounds.Height formula used for the other
            // views.
            this._nsTextView.SetFrameOrigin(new CGPoint(this._textAreaRect.X, this.Bounds.Height - (this._textAreaRect.Y + this._textAreaRect.Height)));
            this._nsTextView.SetFrameSize(new CGSize(this._textAreaRect.Width, this._textAreaRect.Height));
        }

        /// <summary>
        /// Joins up to three info lines (two from base info, one from photo info) with \n and
        /// measures them with the font. When the block is wider than textDrawWidth, it shortens
        /// each too-wide line in proportion and measures again. The text is returned through
        /// outMessage and its measured size as the result.
        /// </summary>
        private CGSize makeTextMessage(float textDrawWidth, PrintDialogInfo printDialogInfo, PictureInfo picInfo, ref string outMessage)
        {
            List<String> messageList = new List<String>();

            string message = "";

            if (printDialogInfo.bBaseInfo)
            {
                messageList.Add(picInfo.GetString1Base());
                messageList.Add(picInfo.GetString2Camera());
            }
            if (printDialogInfo.bPhotoInfo)
            {
                messageList.Add(picInfo.GetString3Pooto());
            }

            // itMax is also passed as the line count to the measuring call, and no \n follows the
            // last line.
            int itMax = messageList.Count;
            int itCount = 0;

            foreach (String lineMessage in messageList)
            {
                itCount++;

                
                // An empty entry becomes a single space so each entry still yields a line.
                if (String.IsNullOrEmpty(lineMessage))
                {
                    message += " "; //OffPC
                }
                else
                {
                    message += lineMessage;
                }

                if (itCount == itMax)
                {
                    break;
                }
                message += "\n";
            }

            // 文言を取得し、描画用の座標を取得する
            CGSize drawMessageSize = PrintFontInfo.GetDrawSizeFromFont(printDialogInfo.CharFont, message, itMax);

            //文言が長い場合は改行させる。幅が無い時は改行処理を飛ばす
            itCount = 0;
            // This runs only when the whole block is too wide; lines narrower than the limit are
            // kept whole.
            if (drawMessageSize.Width > textDrawWidth)
            {
                message = "";

                foreach (String lineMessage in messageList)
                {
                    itCount++;

                    CGSize lineSize = PrintFontInfo.GetDrawSizeFromFont(printDialogInfo.CharFont, lineMessage, 1);
                    if (textDrawWidth > lineSize.Width)
                    {
                        message += lineMessage; //OffPC
                    }
                    else
                    {
                        // The cut length scales the character count by the width ratio and drops
                        // two more characters, never going below zero. 50 characters measuring 200
                        // points with a 137-point limit keep 34 - 2 = 32.
                        int lastStringPos = Math.Max(0, (int)((nfloat)lineMessage.Length * (textDrawWidth / lineSize.Width)) - 2);
                        string addStr = lineMessage.Substring(0, lastStringPos);
                        message += addStr;
                    }

                    if (itCount == itMax)
                    {
                        break;
                    }
                    message += "\n";
                }

                // 文言を再取得し、描画用の座標を取得する
                drawMessageSize = PrintFontInfo.GetDrawSizeFromFont(printDialogInfo.CharFont, message, itMax);
            }

            messageList.Clear();

            outMessage = message;

            return (drawMessageSize);
        }
    }

    /// <summary>
    /// Clear-background image view whose frame and bounds setters pass straight through to
    /// NSUtility.
    /// </summary>
    public class NSImageView : UIImageView
    {
        public NSImageView(CGRect frame)
            : base(frame)
        {
            this.BackgroundColor = UIColor.Clear;
        }
        public void SetFrameOrigin(CGPoint pos)
        {
            NSUtility.SetFrameOrigin(this, pos);
        }
        public void SetFrameSize(CGSize size)
        {
            NSUtility.SetFrameSize(this, size);
        }
        public void SetBoundsOrigin(CGPoint pos)
        {
            NSUtility.SetBoundsOrigin(this, pos);
        }
        public void SetBoundsSize(CGSize size)
        {
            NSUtility.SetBoundsSize(this, size);
        }
    }

    /// <summary>
    /// Clear-background label with the same NSUtility pass-through setters, plus alignment helpers
    /// that drawTextMessage calls.
    /// </summary>
    public class NSText : UILabel
    {
        public NSText(CGRect frame)
            : base(frame)
        {
            this.BackgroundColor = UIColor.Clear;
        }
        public void SetFrameOrigin(CGPoint pos)
        {
            NSUtility.SetFrameOrigin(this, pos);
        }
        public void SetFrameSize(CGSize size)
        {
            NSUtility.SetFrameSize(this, size);
        }
        public void SetBoundsOrigin(CGPoint pos)
        {
            NSUtility.SetBoundsOrigin(this, pos);
        }
        public void SetBoundsSize(CGSize size)
        {
            NSUtility.SetBoundsSize(this, size);
        }
        /// <summary>
        /// 左合わせで表示するように設定する
        /// </summary>
        /// <param name="view"></param>
        public void AlignLeft(UIView view)
        {
            this.TextAlignment = UITextAlignment.Left;
        }
        /// <summary>
        /// 中央合わせで表示するように設定する
        /// </summary>
        /// <param name="view"></param>
        public void AlignCenter(UIView view)
        {
            this.TextAlignment = UITextAlignment.Center;
        }
        /// <summary>
        /// 右合わせで表示するように設定する
        /// </summary>
        /// <param name="view"></param>
        public void AlignRight(UIView view)
        {
            this.TextAlignment = UITextAlignment.Right;
        }
    }
}
