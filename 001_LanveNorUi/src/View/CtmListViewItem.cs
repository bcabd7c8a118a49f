using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;

namespace LanveNor.Ui.View
{
    /// <summary>
    /// One image file of the Windows Forms CtmListView: the file, its information read through
    /// MainProcess (ImageFileInfoItem), its thumbnail and its browse states. Mark, monochrome,
    /// rating and colour label come from the file's mark tag, the lock from the read-only
    /// attribute.
    /// </summary>
    public class CtmListViewItem : ICloneable
    {
        internal CtmListView mOwner;
        private bool mSelected;
        private ImageFileInfo mImageFileInfoX3I;

        public CtmListViewItem(string filename)
        {
            Guid = Guid.NewGuid();
            FileName = filename;
            Text = Path.GetFileName(filename);
            imageFileInfoItem = new ImageFileInfoItem();
            readFileState();
        }

        /// <summary>
        /// A frame of an X3I file: the frame's own information and the X3I file's.
        /// </summary>
        public CtmListViewItem(string filename, string text, ImageFileInfo imageFileInfo, ImageFileInfo imageFileInfoX3I)
        {
            Guid = Guid.NewGuid();
            FileName = filename;
            Text = text;
            imageFileInfoItem = new ImageFileInfoItem();
            imageFileInfoItem.imageFileInfo = imageFileInfo;
            mImageFileInfoX3I = imageFileInfoX3I;
            readFileState();
            readMarkState();
            // A frame is ticked when the X3I composes it (its bit in the X3I's mark bits).
            Checked = InitialChecked = imageFileInfo.Compose;
        }

        internal Guid Guid { get; private set; }

        /// <summary>Full path of the file.</summary>
        public string FileName { get; private set; }

        /// <summary>The item stands for its file: the full path.</summary>
        public override string ToString() { return FileName; }

        /// <summary>Folder of the file.</summary>
        public string FilePath { get { return Path.GetDirectoryName(FileName); } }

        /// <summary>Name shown under the thumbnail.</summary>
        public string Text { get; set; }

        /// <summary>Last write time, written so that string order is time order.</summary>
        public string Date { get; private set; }

        public long FileSize { get; private set; }

        public ImageFileInfoItem imageFileInfoItem { get; set; }

        public Size ImageSize
        {
            get
            {
                if (imageFileInfoItem == null || imageFileInfoItem.imageFileInfo == null) return Size.Empty;
                return FileIOUtility.GetImageSize(imageFileInfoItem.imageFileInfo);
            }
        }

        public int Index { get { return (mOwner == null) ? -1 : mOwner.Items.IndexOf(this); } }

        private bool m_mark;
        private bool m_mono;
        private bool m_lock;
        private int m_ratingNo;
        private int m_labelColorNo;
        private bool m_rotate;

        public delegate void ValueChangedHandler(object sender, EventArgs e);

        /// <summary>Raised when a state of the item (mark, monochrome, lock, rating, label, rotation) changes.</summary>
        public event ValueChangedHandler valueChanged;

        private void set<T>(ref T field, T value)
        {
            if (Equals(field, value)) return;
            field = value;
            if (valueChanged != null) valueChanged(this, EventArgs.Empty);
        }

        public bool Mark { get { return m_mark; } set { set(ref m_mark, value); } }
        public bool Mono { get { return m_mono; } set { set(ref m_mono, value); } }
        public bool Lock { get { return m_lock; } set { set(ref m_lock, value); } }
        public int RatingNo { get { return m_ratingNo; } set { set(ref m_ratingNo, value); } }
        public int LabeleColorNo { get { return m_labelColorNo; } set { set(ref m_labelColorNo, value); } }

        /// <summary>Set when the file was rotated; the review window reloads it and clears it.</summary>
        public bool Rotate { get { return m_rotate; } set { set(ref m_rotate, value); } }

        /// <summary>Check box of the X3I frame list (WindowMode 2) and its state when the list was filled.</summary>
        public bool Checked { get; set; }
        public bool InitialChecked { get; set; }

        /// <summary>Where the rating and label strip of the item was last drawn, in list coordinates.</summary>
        public Point RateLabelLocation { get; internal set; }

        public bool Selected
        {
            get { return mSelected; }
            set
            {
                if (mSelected == value) return;
                mSelected = value;
                if (mOwner != null)
                {
                    mOwner.OnSelectionChangedInternal();
                    mOwner.Refresh();
                }
            }
        }

        /// <summary>Selected without raising the owner's event (collections use it).</summary>
        internal bool SelectedInternal { get { return mSelected; } set { mSelected = value; } }

        public bool Focused
        {
            get { return mOwner != null && mOwner.Items.FocusedItem == this; }
            set
            {
                if (mOwner == null) return;
                if (value) mOwner.Items.FocusedItem = this;
                else if (mOwner.Items.FocusedItem == this) mOwner.Items.FocusedItem = null;
            }
        }

        /// <summary>The cached thumbnail; null until the list's cache has read it.</summary>
        public Image ThumbnailImage { get { return imageFileInfoItem == null ? null : imageFileInfoItem.imageThumb; } }

        /// <summary>
        /// Drops the thumbnail and reads the file's states again, so the list shows the file as
        /// it is now (after a rotation, a monochrome switch or a rewrite).
        /// </summary>
        public void RefreshThumbnailImage()
        {
            if (imageFileInfoItem != null && imageFileInfoItem.imageThumb != null)
            {
                imageFileInfoItem.imageThumb = null;
            }
            readFileState();
            readMarkState();
            if (mOwner != null)
            {
                mOwner.thumbnailCacheRebuild();
            }
        }

        public object Clone()
        {
            CtmListViewItem item = (CtmListViewItem)MemberwiseClone();
            item.mOwner = null;
            item.mSelected = false;
            item.Guid = Guid.NewGuid();
            item.valueChanged = null;
            return item;
        }

        /// <summary>
        /// Reads the file's information through MainProcess. Returns false for a file that cannot
        /// be read as an image.
        /// </summary>
        internal bool LoadFileInfo()
        {
            int ret = MainProcess.getInstance().getFileInfo(FileName, imageFileInfoItem);
            // getFileInfo also answers 0 for a file it could not read; such a file keeps the
            // type NON.
            if (ret != 0 || imageFileInfoItem.imageFileInfo == null ||
                imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON)
            {
                return false;
            }
            readMarkState();
            return true;
        }

        private void readFileState()
        {
            try
            {
                FileInfo fi = new FileInfo(FileName);
                if (fi.Exists)
                {
                    FileSize = fi.Length;
                    Date = fi.LastWriteTime.ToString("yyyy/MM/dd HH:mm:ss");
                    Lock = (fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                }
                else
                {
                    Date = string.Empty;
                }
            }
            catch (Exception)
            {
                Date = string.Empty;
            }
        }

        /// <summary>
        /// Mark tag bits, as BusinessLogic writes them: 0x01 mark, 0x02 monochrome, one star bit
        /// from 0x08 (1 star) to 0x80 (5 stars), one colour bit from 0x100 to 0x1000.
        /// </summary>
        private void readMarkState()
        {
            ImageFileInfo info = imageFileInfoItem.imageFileInfo;
            if (info == null) return;
            uint value = 0;
            if (!FileIOUtility.getFileTagMarkValue(info, ref value)) return;
            Mark = (value & 0x01u) != 0;
            Mono = (value & 0x02u) != 0;
            RatingNo = 0;
            LabeleColorNo = 0;
            for (int i = 0; i < 5; i++)
            {
                if ((value & (0x08u << i)) != 0) RatingNo = i + 1;
                if ((value & (0x100u << i)) != 0) LabeleColorNo = i + 1;
            }
        }
    }

    /// <summary>
    /// Orders list items by file extension (the category sort).
    /// </summary>
    public class ExtensionComparer : IComparer<CtmListViewItem>
    {
        public enum ORDER
        {
            ASCEND,
            DESCEND,
            /// <summary>Descending, the order the tree view's insert search uses.</summary>
            OR_DESC,
        }

        private readonly ORDER mOrder;

        public ExtensionComparer(ORDER order)
        {
            mOrder = order;
        }

        public int Compare(CtmListViewItem x, CtmListViewItem y)
        {
            string ex = Path.GetExtension(x.FileName) ?? string.Empty;
            string ey = Path.GetExtension(y.FileName) ?? string.Empty;
            int cmp = string.Compare(ex, ey, StringComparison.OrdinalIgnoreCase);
            return (mOrder == ORDER.ASCEND) ? cmp : -cmp;
        }
    }
}
