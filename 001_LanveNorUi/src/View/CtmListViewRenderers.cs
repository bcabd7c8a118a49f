/*
 * Draws tile-style list items: a thumbnail at the left, photo information text to its right, a
 * background panel, a two-tone outer frame and a two-tone separator line near the bottom.
 * TilesRenderer gives every tile a fixed 160-point height and draws it through one of two DrawItem
 * overloads. One overload draws into the current UIKit context. The other also hands a CGContext
 * to the text helpers. Both overloads run the same steps in the same order. Both cache their
 * per-item results on the item itself: the converted UIImage thumbnail and the list of information
 * strings, so each is built at most once per item.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using UIKit;

namespace LanveNor.Ui.View
{
    public static class CtmListViewRenderers
    {
        /// <summary>
        /// Colour pair for the two-tone frames and separators. This darker one (20,20,20) is drawn
        /// one point up and to the left of the lighter 2W line for frames, and one point above it
        /// for separators.
        /// </summary>
        public static UIColor mLineColor1B = UIColor.FromDisplayP3(20f / 255, 20f / 255, 20f / 255, 1);
        public static UIColor mLineColor2W = UIColor.FromDisplayP3(90f / 255, 80f / 255, 80f / 255, 1);

        /// <summary>
        /// Frame colours used instead of the mLineColor pair, only when the item is the selected
        /// one in image-compare mode and is not sub-selected.
        /// </summary>
        public static UIColor mWhiteRectLineColor1B = UIColor.FromDisplayP3(255f, 255f, 255f, 1);
        public static UIColor mWhiteRectLineColor2W = UIColor.FromDisplayP3(255f, 255f, 255f, 1);

        /// <summary>
        /// Column width for the information text. Each text line is laid out 10 points narrower, in
        /// a 90-point-wide box. Being static, the value is shared by every renderer instance.
        /// </summary>
        static int infoWidth = 100;


        //----------------------------------------------------------------------------
        public class DefaultRenderer : CtmListView.CtmListViewRenderer
        {
        }

        //----------------------------------------------------------------------------
        public class TilesRenderer : CtmListView.CtmListViewRenderer
        {

            //----------------------------------------------------------------------
            private int mTileWidth;
            private int mTextHeight;

            //----------------------------------------------------------------------
            public TilesRenderer() : this(128)
            {
            }

            //----------------------------------------------------------------------
            public TilesRenderer(int tileWidth)
            {
                // Width of the information area to the right of the thumbnail. The parameterless
                // constructor passes 128. It sets both the tile width in MeasureItem and the width
                // of the background panel.
                this.mTileWidth = tileWidth;
            }

            //----------------------------------------------------------------------
            public int TileWidth
            {
                get { return this.mTileWidth; }
            }

            //----------------------------------------------------------------------
            public override CGSize MeasureItem()
            {
                // Forces the list's thumbnail size to 110x110 on every measure, so any other size
                // set on the list is overwritten before items are laid out. The drawing code
                // relies on this size for the thumbnail box and for the X position of the text.
                if (this.CtmListView.ThumbnailSize.Width != 110)
                {
                    this.CtmListView.ThumbnailSize = new CoreGraphics.CGSize(110, 110);
                }

                CGSize fcgSize;
                fcgSize = new CGSize();
                CGSize itemPadding = new CGSize(4, 4);
                // Tile width is the thumbnail plus four paddings plus the info width. With
                // defaults that is 110 + 16 + 128 = 254 points.
                fcgSize.Width = this.CtmListView.ThumbnailSize.Width + (4 * itemPadding.Width) + this.mTileWidth;
                // The height is fixed at 160, and the separator position in DrawItem (160 - 22) is
                // derived from it.
                fcgSize.Height = 160;
                return fcgSize;
            }

            /// <summary>
            /// Order matters here: selection fill, thumbnail, background panel, text, frame, then
            /// separator. Each later step paints over the earlier ones.
            /// </summary>
            public override void DrawItem(CtmListViewItem item, ItemState state, CGRect bounds)
            {
                CGSize itemPadding = new CGSize(4, 4);

                // Selected or sub-selected items get a dark fill inset one point at top and left
                // and two at bottom and right (width and height minus 3). The condition further
                // down is its exact complement, so an item gets either this fill or the grey
                // panel, never both.
                if ((state & ItemState.Selected) != 0 || item.SelectedSub)
                {
                    float fliSelR = ((float)40 / 255);
                    float fliSelG = ((float)38 / 255);
                    float fliSelB = ((float)34 / 255);

                    NSUtility.FillRectangle(UIColor.FromDisplayP3(fliSelR, fliSelG, fliSelB, 1),
                        new CGRect(bounds.Left + 1, bounds.Top + 1,
                        bounds.Width - 3, bounds.Height - 3));
                }

                // When no thumbnail is cached yet, the image step is skipped and the frame, panel
                // and text are still drawn.
                var image = item.GetCachedImage(CachedImageType.Thumbnail);

                if (image != null)
                {
                    // The destination box starts at the bounds origin plus the 4,4 padding and has
                    // the forced thumbnail size.
                    CGRect destRect = Utility.GetSizedImageBounds(image, new CGRect(bounds.Location + itemPadding, this.CtmListView.ThumbnailSize));
                    LanveNorUtility.Log("+++ before call ToNSImage in CtmListViewRenderer TilesRenderer DrawItem()", false);
                    // Converts the SKImage to a UIImage only once and keeps it on the item. Later
                    // redraws reuse it, so it is not re-converted while NSThumnailImageMac stays
                    // set, even if the cached SKImage changes.
                    if (item.NSThumnailImageMac == null)
                    {
                        UIImage cs_img = NSUtility.ToNSImage(image, item.imageFileInfoItem.imageFileInfo);
                        item.NSThumnailImageMac = cs_img;
                        cs_img = null;
                    }
                    item.NSThumnailImageMac.Draw(NSUtility.RectangleF(destRect), CGBlendMode.Normal, 1.0f);
                }

                // infoRect from the base class is used here only to place the background panel.
                var infoRect = this.GetBasicRect(bounds, itemPadding);

                if ((state & ItemState.Selected) == 0 && (item.SelectedSub == false))
                {
                    CGRect r = bounds;
                    // The panel is right-aligned inside infoRect, is mTileWidth wide and starts at
                    // the top of the bounds. Its height leaves infoRect's height plus 6 points
                    // free: for example, bounds height 160 with infoRect height 20 gives 134.
                    r.X = infoRect.X + (infoRect.Width - this.mTileWidth);
                    r.Y = bounds.Y;
                    r.Width = this.mTileWidth;
                    r.Height = bounds.Height - 3 - infoRect.Height - 3;

                    float flBkgR = ((float)74 / 255);
                    float flBkgG = ((float)72 / 255);
                    float flBkgB = ((float)72 / 255);

                    NSUtility.FillRectangle(UIColor.FromDisplayP3(flBkgR, flBkgG, flBkgB, 1), r);
                }

                int fontSize = 12;
                var infoTitleRect = new CGRect(bounds.Left + (2 * itemPadding.Width) + this.CtmListView.ThumbnailSize.Width,
                    bounds.Top + itemPadding.Height + (System.Math.Max(this.CtmListView.ThumbnailSize.Height, this.mTextHeight) - this.mTextHeight) / 2,
                    this.mTileWidth, fontSize);
                infoTitleRect.X += 10;
                infoTitleRect.Width -= 10;

                //info
                DrawBasicInfo(item, bounds, itemPadding, true);
                // The text is drawn after the fills so that it stays visible on top of the panel
                // or the selection colour.
                DrawPictureInfo(item, bounds, itemPadding, state);

                // The outer frame line starts half a point inside the top-left corner and is 2
                // points larger than the bounds. The second line is one point up-left and one
                // point smaller. For example, bounds (0,0,254,160) give (0.5,0.5,256,162) and
                // (-0.5,-0.5,255,161).
                float rectX1 = (float)bounds.Left + (float)0.5;
                float rectY1 = (float)bounds.Top + (float)0.5;
                float rectW = (float)(bounds.Width + (float)2);
                float rectH = (float)(bounds.Height + (float)2);

                // Compare-mode highlight applies only to the primary selection; sub-selected items
                // keep the normal frame colours.
                if (item.Selected && item.mCtmListView.isImageCompareMode == true && item.SelectedSub == false)
                {
                    NSUtility.DrawRectangle(CtmListViewRenderers.mWhiteRectLineColor2W,
                        rectX1, rectY1, rectW, rectH);
                    NSUtility.DrawRectangle(CtmListViewRenderers.mWhiteRectLineColor1B,
                        rectX1 - (float)1, rectY1 - (float)1, rectW - (float)1, rectH - (float)1);
                }
                else
                {
                    NSUtility.DrawRectangle(CtmListViewRenderers.mLineColor2W,
                        rectX1, rectY1, rectW, rectH);
                    NSUtility.DrawRectangle(CtmListViewRenderers.mLineColor1B,
                        rectX1 - (float)1, rectY1 - (float)1, rectW - (float)1, rectH - (float)1);
                }

                // Separator offset is 160 - 22 = 138, or 148 in window mode 2. After subtracting
                // 10, the separator sits at top + 128 or top + 138.
                int frameHeight = 160 - 22;
                if (this.CtmListView.WindowMode == 2)
                {
                    frameHeight = frameHeight + 10;
                }

                var startPositionY = (int)bounds.Top + frameHeight - 10;

                // Two 1-point bars, 4 points narrower than the tile and starting 2 points in from
                // the left edge. The lighter bar at +1.5 sits directly below the darker bar at
                // +0.5.
                NSUtility.DrawRectangle(
                        CtmListViewRenderers.mLineColor2W,
                        (float)bounds.Left + (float)2,
                        (float)startPositionY + (float)1.5,
                        (float)(bounds.Width - (float)4),
                        (float)1);

                NSUtility.DrawRectangle(
                        CtmListViewRenderers.mLineColor1B,
                        (float)bounds.Left + (float)2,
                        (float)startPositionY + (float)0.5,
                        (float)(bounds.Width - (float)4),
                        (float)1);
            }

            /// <summary>
            /// Builds the text attributes: Verdana at the requested size, falling back to Lucida
            /// Grande when FromName returns null, with white text and tail truncation. All three
            /// listed cases build identical attributes. A value outside them returns an empty
            /// attribute set. A new paragraph style is created on each call.
            /// </summary>
            UIStringAttributes makeDictonaryStringFont(STR_INFO_TYPE strInfoType, int fontSize)
            {
                UIStringAttributes _dictInfoFont = new UIStringAttributes();
                switch (strInfoType)
                {
                    case STR_INFO_TYPE.FILE_NAME:
                        UIFont fontFileName = UIFont.FromName("Verdana", fontSize);
                        if (fontFileName == null)
                        {
                            fontFileName = UIFont.FromName("Lucida Grande", fontSize);
                        }
                        _dictInfoFont.Font = fontFileName;
                        _dictInfoFont.ForegroundColor = UIColor.White;
                        NSMutableParagraphStyle fileNameParagraphStyle1 = new NSMutableParagraphStyle();
                        fileNameParagraphStyle1.LineBreakMode = UILineBreakMode.TailTruncation;
                        _dictInfoFont.ParagraphStyle = fileNameParagraphStyle1;
                        break;
                    case STR_INFO_TYPE.PICT_INFO1:
                        UIFont fontPictInfo1 = UIFont.FromName("Verdana", fontSize);
                        if (fontPictInfo1 == null)
                        {
                            fontPictInfo1 = UIFont.FromName("Lucida Grande", fontSize);
                        }
                        _dictInfoFont.Font = fontPictInfo1;
                        _dictInfoFont.ForegroundColor = UIColor.White;
                        NSMutableParagraphStyle fileNameParagraphStyle2 = new NSMutableParagraphStyle();
                        fileNameParagraphStyle2.LineBreakMode = UILineBreakMode.TailTruncation;
                        _dictInfoFont.ParagraphStyle = fileNameParagraphStyle2;
                        break;
                    case STR_INFO_TYPE.PICT_INFO2:
                        UIFont fontPictInfo2 = UIFont.FromName("Verdana", fontSize);
                        if (fontPictInfo2 == null)
                        {
                            fontPictInfo2 = UIFont.FromName("Lucida Grande", fontSize);
                        }
                        _dictInfoFont.Font = fontPictInfo2;
                        _dictInfoFont.ForegroundColor = UIColor.White;
                        NSMutableParagraphStyle fileNameParagraphStyle3 = new NSMutableParagraphStyle();
                        fileNameParagraphStyle3.LineBreakMode = UILineBreakMode.TailTruncation;
                        _dictInfoFont.ParagraphStyle = fileNameParagraphStyle3;
                        break;
                }
                return _dictInfoFont;
            }

            /// <summary>
            /// On the first call for an item, fills item.InformationList from FuncPhotoInfo and
            /// stores it there: the main-thumbnail set normally, the XE set in window mode 2. Later
            /// calls reuse the stored list, so a later change of WindowMode does not rebuild it.
            /// </summary>
            protected void DrawPictureInfo(CtmListViewItem item, CGRect bounds, CGSize itemPadding, ItemState state)
            {
                CGRect drawRect;
                NFloat infoTitleLeftX, infoTitleLeftY;
                NFloat f_offset_height = 3 * itemPadding.Height;

                List<string> infoValueList = null;
                if (item.InformationList == null)
                {
                    infoValueList = new List<string>();
                    if (this.CtmListView.WindowMode != 2)
                    {
                        FuncPhotoInfo.GetPhotoInfoMainThumbnail(item, infoValueList);
                    }
                    else
                    {
                        FuncPhotoInfo.GetPhotoInfoXEThumbnail(item, infoValueList);
                    }
                    item.InformationList = infoValueList;
                }
                else
                {
                    infoValueList = item.InformationList;
                }

                // X is left + 10 + two paddings + thumbnail width, which is left + 128 with the
                // forced 110 thumbnail. Y starts 8 points below the top and is raised by 7 points
                // (to top + 1) outside window mode 2.
                infoTitleLeftX = bounds.Left + 10 + (2 * itemPadding.Width) + this.CtmListView.ThumbnailSize.Width;
                infoTitleLeftY = bounds.Top + (2 * itemPadding.Height);
                if (this.CtmListView.WindowMode != 2)
                {
                    infoTitleLeftY -= 7;
                }
                int _width = infoWidth;
                int show_fontSize;
                int option_height;
                UIStringAttributes dictInfoFont = null;
                for (int i = 0; i < infoValueList.Count; i++)
                {
                    show_fontSize = 10;
                    option_height = (show_fontSize + 2);
                    dictInfoFont = makeDictonaryStringFont(STR_INFO_TYPE.PICT_INFO1, show_fontSize);
                    // The last two entries use 11-point text in a 16-high box; the others use
                    // 10-point text in a 12-high box. With 6 entries, that means i = 4 and 5. With
                    // one or two entries, every row uses the larger size.
                    if (i >= infoValueList.Count - 2)
                    {
                        show_fontSize = 11;
                        option_height = (show_fontSize + 5);
                        dictInfoFont = makeDictonaryStringFont(STR_INFO_TYPE.PICT_INFO2, show_fontSize);
                    }

                    drawRect = new CGRect(infoTitleLeftX, infoTitleLeftY, (int)(_width - 10), option_height);

                    // Null entries draw nothing but still take up a row, because Y advances on
                    // every pass.
                    if (infoValueList[i] != null)
                    {
                        ((NSString)infoValueList[i]).DrawString(
                            drawRect,
                            dictInfoFont
                        );
                    }
                    // Rows step by 12 points (3 × padding 4) whatever the font size. For example,
                    // in window mode 2 the rows start at top + 8, top + 20 and top + 32.
                    infoTitleLeftY += f_offset_height;
                }
            }


            //----------------------------------------------------------------------
            // Rendering
            public override void DrawItem(CGContext context, CtmListViewItem item, ItemState state, CGRect bounds)
            {
                // Same steps and order as the context-free overload. The difference is that the
                // text helpers receive the context. The background and frame fills still go
                // through NSUtility.
                CGSize itemPadding = new CGSize(4, 4);

                SkiaSharp.SKImage image;

                if ((state & ItemState.Selected) != 0 || item.SelectedSub == true)
                {
                    float flSelR = ((float)40 / 255);
                    float flSelG = ((float)38 / 255);
                    float flSelB = ((float)34 / 255);

                    NSUtility.FillRectangle(UIColor.FromDisplayP3(flSelR, flSelG, flSelB, 1),
                        new CGRect(bounds.Left + 1, bounds.Top + 1,
                        bounds.Width - 3, bounds.Height - 3));
                }


                image = item.GetCachedImage(CachedImageType.Thumbnail);
                if (image != null)
                {
                    CGRect destRect = Utility.GetSizedImageBounds(image, new CGRect(bounds.Location + itemPadding, this.CtmListView.ThumbnailSize));
                    LanveNorUtility.Log("+++ before call ToNSImage in CtmListViewRenderer TilesRenderer DrawItem()", false);
                    // Uses the same NSThumnailImageMac cache field as the other overload, so
                    // whichever overload runs first performs the conversion.
                    if(item.NSThumnailImageMac == null)
                    {
                        UIImage cs_img = NSUtility.ToNSImage(image, item.imageFileInfoItem.imageFileInfo);
                        item.NSThumnailImageMac = cs_img;
                        cs_img = null;
                    }
                    item.NSThumnailImageMac.Draw(NSUtility.RectangleF(destRect), CGBlendMode.Normal, 1.0f);

                }

                var infoRect = this.GetBasicRect(bounds, itemPadding);

                if ((state & ItemState.Selected) == 0 && (item.SelectedSub == false))
                {
                        CGRect r = bounds;
                        r.X = infoRect.X + (infoRect.Width - this.mTileWidth);
                        r.Y = bounds.Y;
                        r.Width = this.mTileWidth;
                        r.Height = bounds.Height - 3 - infoRect.Height - 3;

                        float flBkgR = ((float)74 / 255);
                        float flBkgG = ((float)72 / 255);
                        float flBkgB = ((float)72 / 255);

                        NSUtility.FillRectangle(UIColor.FromDisplayP3(flBkgR, flBkgG, flBkgB, 1), r);
                }

                int fontSize = 12;
                var infoTitleRect = new CGRect(bounds.Left + (2 * itemPadding.Width) + this.CtmListView.ThumbnailSize.Width,
                    bounds.Top + itemPadding.Height + (System.Math.Max(this.CtmListView.ThumbnailSize.Height, this.mTextHeight) - this.mTextHeight) / 2,
                    this.mTileWidth, fontSize);
                infoTitleRect.X += 10;
                infoTitleRect.Width -= 10;

                //info
                DrawBasicInfo(context, item, bounds, itemPadding, true);
                // This DrawPictureInfo overload draws through the supplied context rather than
                // through NSString attributes.
                DrawPictureInfo(context, item, bounds, itemPadding, state);

                float rectX1 = (float)bounds.Left + (float)0.5;
                float rectY1 = (float)bounds.Top + (float)0.5;
                float rectW = (float)(bounds.Width + (float)2);
                float rectH = (float)(bounds.Height + (float)2);

                if (item.Selected && item.mCtmListView.isImageCompareMode == true && item.SelectedSub == false)
                {
                    NSUtility.DrawRectangle(CtmListViewRenderers.mWhiteRectLineColor2W,
                        rectX1, rectY1, rectW, rectH);
                    NSUtility.DrawRectangle(CtmListViewRenderers.mWhiteRectLineColor1B,
                        rectX1 - (float)1, rectY1 - (float)1, rectW - (float)1, rectH - (float)1);
                }
                else
                {
                    NSUtility.DrawRectangle(CtmListViewRenderers.mLineColor2W,
                        rectX1, rectY1, rectW, rectH);
                    NSUtility.DrawRectangle(CtmListViewRenderers.mLineColor1B,
                        rectX1 - (float)1, rectY1 - (float)1, rectW - (float)1, rectH - (float)1);
                }

                int frameHeight = 160 - 22;
                if (this.CtmListView.WindowMode == 2)
                {
                    frameHeight = frameHeight + 10;
                }

                var startPositionY = (int)bounds.Top + frameHeight - 10;

                NSUtility.DrawRectangle(
                        CtmListViewRenderers.mLineColor2W,
                        (float)bounds.Left + (float)2,
                        (float)startPositionY + (float)1.5,
                        (float)(bounds.Width - (float)4),
                        (float)1);

                NSUtility.DrawRectangle(
                        CtmListViewRenderers.mLineColor1B,
                        (float)bounds.Left + (float)2,
                        (float)startPositionY + (float)0.5,
                        (float)(bounds.Width - (float)4),
                        (float)1);

            }

            /// <summary>
            /// Shares item.InformationList with the other overload, so whichever overload runs
            /// first builds the list. It differs in using a 13-high box for the small rows and in
            /// drawing through DrawNSStringToCGContext with a white CGColor and the font size
            /// instead of an attribute set.
            /// </summary>
            protected void DrawPictureInfo(CGContext context, CtmListViewItem item, CGRect bounds, CGSize itemPadding, ItemState state)
            {
                CGRect drawRect;
                NFloat infoTitleLeftX, infoTitleLeftY;
                NFloat f_offset_height = 3 * itemPadding.Height;

                List<string> infoValueList = null;
                if (item.InformationList == null)
                {
                    infoValueList = new List<string>();
                    if (this.CtmListView.WindowMode != 2)
                    {
                        FuncPhotoInfo.GetPhotoInfoMainThumbnail(item, infoValueList);
                    }
                    else
                    {
                        FuncPhotoInfo.GetPhotoInfoXEThumbnail(item, infoValueList);
                    }
                    item.InformationList = infoValueList;
                }
                else
                {
                    infoValueList = item.InformationList;
                }

                infoTitleLeftX = bounds.Left + 10 + (2 * itemPadding.Width) + this.CtmListView.ThumbnailSize.Width;
                infoTitleLeftY = bounds.Top + (2 * itemPadding.Height);
                if (this.CtmListView.WindowMode != 2)
                {
                    infoTitleLeftY -= 7;
                }
                int _width = infoWidth;

                int show_fontSize;
                int option_height;
                for (int i = 0; i < infoValueList.Count; i++)
                {
                    show_fontSize = 10;
                    option_height = (show_fontSize + 3);

                    if (i >= infoValueList.Count - 2)
                    {
                        show_fontSize = 11;
                        option_height = (show_fontSize + 5);
                    }

                    drawRect = new CGRect(infoTitleLeftX, infoTitleLeftY, (int)(_width - 10), option_height);

                    if (infoValueList[i] != null)
                    {
                        var s = infoValueList[i];
                        // The string reaches DrawNSStringToCGContext as an NSString, made by a
                        // round trip through NSData decoded as UTF-8.
                        DrawNSStringToCGContext(context,
                            (nfloat)(show_fontSize)
                            ,
                            UIColor.White.CGColor, drawRect, NSString.FromData(NSData.FromString(s), NSStringEncoding.UTF8));
                    }
                    infoTitleLeftY += f_offset_height;
                }
            }
                        
        }//----------------------------------------------------------------------------

        /// <summary>
        /// Selects which attribute set makeDictonaryStringFont builds.
        /// </summary>
        enum STR_INFO_TYPE
        {
            FILE_NAME = 0,
            PICT_INFO1,
            PICT_INFO2
        }
    }

}
