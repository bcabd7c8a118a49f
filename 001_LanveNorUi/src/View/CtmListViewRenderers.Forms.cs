using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LanveNor.Ui.View
{
    /// <summary>
    /// Renderers of the Windows Forms CtmListView (the windows create DefaultRenderer by name):
    /// the default one draws the thumbnail and its info strip, the tile one draws the file
    /// details beside the thumbnail. The iPad ones are in CtmListViewRenderers.cs.
    /// </summary>
    public static class CtmListViewRenderers
    {
        /// <summary>Fills the lines of file information that a tile shows beside the thumbnail.</summary>
        public delegate void HandleGetThumnail(CtmListViewItem item, List<string> informationList);

        /// <summary>Set by the browse window; without it a tile shows name, date, size and image size.</summary>
        public static HandleGetThumnail handleGetThumnail;

        //----------------------------------------------------------------------------
        public class DefaultRenderer : CtmListView.CtmListViewRenderer
        {
        }

        //----------------------------------------------------------------------------
        public class TilesRenderer : CtmListView.CtmListViewRenderer
        {
            private readonly int mTileWidth;

            public TilesRenderer() : this(128)
            {
            }

            public TilesRenderer(int tileWidth)
            {
                mTileWidth = tileWidth;
            }

            public int TileWidth
            {
                get { return mTileWidth; }
            }

            /// <summary>The thumbnail, 4 paddings and the detail column; 160 high.</summary>
            public override Size MeasureItem()
            {
                return new Size(CtmListView.ThumbnailSize.Width + 4 * 4 + mTileWidth, Math.Max(160, CtmListView.ThumbnailSize.Height + 8 + 16));
            }

            public override void DrawItem(Graphics g, CtmListViewItem item, CtmListView.ItemState state, Rectangle bounds)
            {
                base.DrawItem(g, item, state, bounds);
                Rectangle info = new Rectangle(bounds.Right - mTileWidth - 4, bounds.Y + 4, mTileWidth, bounds.Height - 8 - 16 - 4);
                string text;
                if (handleGetThumnail != null)
                {
                    List<string> lines = new List<string>();
                    handleGetThumnail(item, lines);
                    text = string.Join("\n", lines);
                }
                else
                {
                    Size imageSize = item.ImageSize;
                    text = item.Text + "\n" + item.Date + "\n" +
                           string.Format("{0:0.00} MB", item.FileSize / (1024.0 * 1024.0)) +
                           (imageSize.IsEmpty ? "" : "\n" + imageSize.Width + " x " + imageSize.Height);
                }
                TextRenderer.DrawText(g, text, CtmListView.Font, info, CtmListView.Colors.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
            }

            protected override Rectangle GetThumbnailRect(Rectangle bounds)
            {
                Size t = CtmListView.ThumbnailSize;
                return new Rectangle(bounds.X + 4, bounds.Y + 4, t.Width, Math.Min(t.Height, bounds.Height - 8 - 16));
            }
        }
    }
}
