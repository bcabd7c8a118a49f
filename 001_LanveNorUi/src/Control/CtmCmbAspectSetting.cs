/*
 * A combo box of aspect-ratio choices that turns the selected ratio into four crop bounds (left,
 * top, right, bottom). It uses the current input image size, data format, file type and process
 * version to do this, and reports the result to listeners. The SetImageInfoDataFormat methods
 * rebuild the item list from Const.ASPECT_STRING_DATAS or Const.CreateAspectList, and SetFileType
 * supplies the process version. The crop fields are shared state: the InputBaseSize setter, the
 * selection-change handler and setInputImageCrop all write them, and the usCrop properties and the
 * parameter sent to CbPaletteParam read them. The crop lookups branch on ImageInfoDataformat,
 * fileType and m_ulProcessVer, so these need to be set before the size or the selection changes if
 * the bounds are to come from the matching tables.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;

using LanveNor.Common;
using LanveNor.Ui.AdustPalette;
using LanveNor.Manager.FileIOManager;
using PhotoProUtility = LanveNor.Common.LanveNorUtility;
using System.Collections.ObjectModel;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// CtmL[Nq
    /// </summary>
    public class CtmCmbAspectSetting : CtmComboBox
    {
        /// <summary>
        /// The mask covers the top 16 bits of the 64-bit process version. After
        /// GetMaskedProcessVarsion applies it, the result is compared with DNG30_CROP_ZOOM_VER and
        /// DNG30_BF_VER, which differ from each other only in those top bits.
        /// </summary>
        private const UInt64 PROCESS_VER_MASK = 0xFFFF000000000000UL;
        private const long DNG30_CROP_ZOOM_VER = 0x0007000000000000L;
        private const long DNG30_BF_VER = 0x0008000000000000L;

        /// <summary>
        /// Passed as the first argument to CbPaletteParam and CbPaletteParamBatch, so the receiver
        /// can tell which adjustment the new aspect value belongs to.
        /// </summary>
        private EAdjustmentParameters m_Id; // ID
        /// <summary>
        /// Decides which aspect entries SetImageInfoDataFormat adds, and which crop routine the
        /// selection handler uses.
        /// </summary>
        private uint m_ImageInfoDataformat; //dataFormat
        /// <summary>
        /// Set by SetFileType and by both DNG list setters. It is read by the selection handler's
        /// default branch and passed to checkDngVer from the InputBaseSize setter.
        /// </summary>
        private EmFileType fileType;
        /// <summary>
        /// Only SetFileType assigns this, so it stays zero until that method is called. Both DNG
        /// list setters leave it unchanged.
        /// </summary>
        private UInt64 m_ulProcessVer;

        /// <summary>
        /// The four crop bounds are shared state. Every PhotoProUtility and FileIOUtility crop call
        /// writes them by ref, and the returned sizes are computed as right minus left and bottom
        /// minus top.
        /// </summary>
        private UInt16 m_usCropLeft;
        private UInt16 m_usCropTop;
        private UInt16 m_usCropRight;
        private UInt16 m_usCropBottom;
        /// <summary>
        /// Starts as Size.Empty. The lookups below match it only by exact width and height against
        /// table entries, and setInputImageCrop's non-DNG branch recomputes bounds only when both
        /// dimensions are positive.
        /// </summary>
        private Size m_InputBaseSize = Size.Empty;
        private E_ASPECT_RATIO_SETTING m_origAspectRatioEnum = E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_ORIGINAL;
        private IContainer components;
        /// <summary>
        /// Factory2ݒ肷錾ԍPvribg
        /// (Acpۂ埈PvCqaʂɕKvB)
        /// </summary>
        public EAdjustmentParameters Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        /// <summary>
        /// DNG̃Acm̖ڕW
        /// </summary>
        public E_ASPECT_RATIO_SETTING OrigAspectRatioEnum
        {
            get { return m_origAspectRatioEnum; }
            set { m_origAspectRatioEnum = value; }
        }
        /// <summary>
        /// Ctm̑JBvpeB
        /// </summary>
        /// <remarks>0pb^C</remarks>
        public new Size InputBaseSize
        {
            get { return m_InputBaseSize; }
            set
            {
                // Storing the size is unconditional, but the bounds are recomputed only when an
                // item is selected. The setter raises neither ChangeAspectRatio nor the palette
                // callbacks, so listeners are not told about the new bounds.
                m_InputBaseSize = value;
                if (base.SelectedItem != null)
                {
                    var select = base.CtmSelectedItemValue<E_ASPECT_RATIO_SETTING>();

                    // The DNG entry (ORIGINAL) has no crop of its own, so the ratio held in OrigAspectRatioEnum
                    // is used instead.
                    if (select == E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_ORIGINAL)
                        select = this.OrigAspectRatioEnum;
                    // The same fixed index is used into three size tables. An exact
                    // width-and-height match against that entry picks a fixed crop routine and
                    // returns early, skipping the table search below. The three checks run in
                    // order and the first match wins.
                    const int normalLowCropIndex = 3;
                    // ;خ0͂邪keep̎肪肵ȂхраꍇAĆ
                    if (m_InputBaseSize.Width.CompareTo(Const.F23_HI_IMAGE_SIZE_NORMAL[normalLowCropIndex].usRight) == 0
                        && (m_InputBaseSize.Height.CompareTo(Const.F23_HI_IMAGE_SIZE_NORMAL[normalLowCropIndex].usBottom) == 0))
                    {
                        PhotoProUtility.getCropPosFromAspectRateFixedHi(select, ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom); //HIp[
                        return;
                    }
                    else if (m_InputBaseSize.Width.CompareTo(Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[normalLowCropIndex].usRight) == 0
                        && (m_InputBaseSize.Height.CompareTo(Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[normalLowCropIndex].usBottom) == 0))
                    {
                        // Here false is passed as the first argument to the Tiger routines; the
                        // selection handler passes true for the two COL5 formats.
                        PhotoProUtility.getCropPosFromAspectRateFixedHi4Tiger(false, select, ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom); //HIp[
                        return;
                    }
                    else if (m_InputBaseSize.Width.CompareTo(Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[normalLowCropIndex].usRight) == 0
                        && (m_InputBaseSize.Height.CompareTo(Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[normalLowCropIndex].usBottom) == 0))
                    {
                        PhotoProUtility.getCropPosFromAspectRateFixedLo4Tiger(false, select, ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom); //LOp[
                        return;
                    }
                    // When no fixed size matches, the tables are tried in order. Because ||
                    // short-circuits, once a lookup returns true the later lookups are skipped, so
                    // the first table that holds the size supplies the bounds.
                    bool findPos = false;
                    findPos = PhotoProUtility.getCropPosFromAspectRateTable(Const.BAYER_BF_IMAGE_NOMAL_DATAS, m_InputBaseSize.Width, m_InputBaseSize.Height, //IEtBeBbWp[
                        select, ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom);
                    findPos = findPos || PhotoProUtility.getCropPosFromAspectRateTable(Const.BAYER_CROP_ZOOM_IMAGE_NOMAL_DATAS, m_InputBaseSize.Width, m_InputBaseSize.Height, //Nbsln[
                         select, ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom);
                    findPos = findPos || PhotoProUtility.getCropPosFromAspectRateTable(Const.BAYER_CROP_ZOOM_FRAME_NOMAL_DATAS, m_InputBaseSize.Width, m_InputBaseSize.Height,
                        select, ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom);
                    findPos = findPos || PhotoProUtility.getCropPosFromAspectRateTable(Const.BAYER_IMAGE_NOMAL_DATAS, m_InputBaseSize.Width, m_InputBaseSize.Height,  //BAYERlug[BAYER[^
                        select, ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom);
                    // This runs whatever findPos is, between the fourth and fifth lookups. It gets
                    // the current fileType and process version and receives the bounds by ref, so
                    // it sees whatever the earlier lookups wrote.
                    FileIOUtility.checkDngVer(fileType,
                        m_ulProcessVer, select, m_InputBaseSize.Width, m_InputBaseSize.Height,
                        ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom);
                    // This lookup runs only if none of the four earlier tables matched. Because it
                    // comes after checkDngVer, a match here replaces what that call left in the
                    // bounds.
                    findPos = findPos || PhotoProUtility.getCropPosFromAspectRateTable(Const.BAYER_FRAME_NOMAL_DATAS, m_InputBaseSize.Width, m_InputBaseSize.Height,  //BAYERlug[t[^
                        select, ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom);
                    // If no table holds the size, the fixed Lo routine computes the bounds from
                    // the ratio alone.
                    if (!findPos)
                    {
                        PhotoProUtility.getCropPosFromAspectRateFixedLo(select,
                            ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom); //LOp[
                    }
                }
            }
        }

        /// <summary>
        /// CpGfBAO`
        /// </summary>
        public uint ImageInfoDataformat
        {
            get { return m_ImageInfoDataformat; }
            set { m_ImageInfoDataformat = value; }
        }

        /// <summary>
        /// These setters let callers write the bounds directly. The next InputBaseSize assignment,
        /// handled selection change or setInputImageCrop call overwrites them.
        /// </summary>
        public ushort usCropLeft
        {
            get { return this.m_usCropLeft; }
            set { this.m_usCropLeft = value; }
        }
        public ushort usCropTop
        {
            get { return this.m_usCropTop; }
            set { this.m_usCropTop = value; }
        }
        public ushort usCropRight
        {
            get { return this.m_usCropRight; }
            set { this.m_usCropRight = value; }
        }
        public ushort usCropBottom
        {
            get { return this.m_usCropBottom; }
            set { this.m_usCropBottom = value; }
        }

        /// <summary>
        /// Only the sender is passed, so handlers read the new bounds through the usCrop
        /// properties.
        /// </summary>
        public delegate void ChangeAspectRatioHandler(CtmCmbAspectSetting sender);

        /// <summary>
        /// Raised by the selection handler after any crop recomputation and before the palette
        /// callbacks. It fires even when CbPaletteParam is null, and in that case the bounds are
        /// not recomputed first.
        /// </summary>
        public event ChangeAspectRatioHandler ChangeAspectRatio;

        /// <summary>
        /// RXgN^
        /// </summary>
        public CtmCmbAspectSetting()
        {
            // Layout defaults are applied before the handler is attached and the items are added.
            this.InitializeComponent();

            this.SelectedIndexChanged += this.CtmCmbAspectSetting_SelectedIndexChanged;
            this.AllLineDisp = true;

            // The constructor adds every entry of Const.ASPECT_STRING_DATAS without filtering. The
            // SetImageInfoDataFormat methods later replace this list.
            foreach (var data in Const.ASPECT_STRING_DATAS)
            {
                var value = data.Aspect;
                string text = data.AspectString;
                this.CtmAdd(value, text);
            }
        }

        /// <summary>
        /// CpGfBAO`
        /// </summary>
        /// <param name="dataFormat"></param>
        public void SetImageInfoDataFormat(uint dataFormat)
        {
            this.ImageInfoDataformat = dataFormat;
            // Existing aspect items go through CtmRemove before the list is rebuilt in the order
            // of Const.ASPECT_STRING_DATAS.
            this.CtmRemove<E_ASPECT_RATIO_SETTING>();

            foreach (var data in Const.ASPECT_STRING_DATAS)
            {
                var value = data.Aspect;
                string text = data.AspectString;
                // These five ratios are added for every data format, in table order.
                switch (value)
                {
                    case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_1_1:
                    case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_3:
                    case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2:
                    case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_16_9:
                    case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_ORIGINAL:
                        this.CtmAdd(value, text);
                        break;
                }

                // The three DC ratios are added only for these three formats. Both switches run
                // for each table entry, so a DC entry keeps its own position in table order
                // instead of being appended at the end.
                switch (this.ImageInfoDataformat)
                {
                    case Const.F23_HI_IMAGE_NORMAL:
                    case Const.COL5_SIGHI_LOW_IMAGE_NORMAL:
                    case Const.COL5_SIGHI_HI_IMAGE_NORMAL:
                        {
                            switch (value)
                            {
                                case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_3_2:
                                case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_16_9:
                                case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_21_9:
                                    {
                                        this.CtmAdd(value, text);
                                        break;
                                    }
                                default:
                                    break;
                            }
                            break;
                        }
                    default:
                        break;
                }
            }
            // For the two COL5 formats, list positions 0 to 5 go into NotSelectedCmbList, and
            // other formats get an empty array. Which ratios sit at those positions depends on the
            // order of Const.ASPECT_STRING_DATAS and on which entries were added above.
            switch (this.ImageInfoDataformat)
            {
                case Const.COL5_SIGHI_LOW_IMAGE_NORMAL:
                case Const.COL5_SIGHI_HI_IMAGE_NORMAL:
                    this.NotSelectedCmbList = new int[] { 0, 1, 2, 3, 4, 5 };
                    break;
                default:
                    this.NotSelectedCmbList = new int[0];
                    break;
            }
        }

        /// <summary>
        /// CpGfBAO`ݒ
        /// </summary>
        /// <param name="dataFormat">CpGfBAO` </param>
        public void SetImageInfoDataFormatDNG(bool dcCrop, EmFileType fileType, uint dataFormat)
        {
            this.ImageInfoDataformat = dataFormat;
            this.CtmRemove<E_ASPECT_RATIO_SETTING>();
            var notSelectedCmbList = new List<int>();

            // The filter keeps every entry when dcCrop is false. When dcCrop is true, it keeps
            // only the entries whose isDcCrop is set.
            Const.CreateAspectList((data, index) =>
            {
                if (data.isDcCrop || !dcCrop)
                {
                    var value = data.Aspect;
                    string text = data.AspectString;
                    this.CtmAdd(value, text);
                }
            });

            // NotSelectedCmbList is set to an empty array here.
            this.NotSelectedCmbList = notSelectedCmbList.ToArray();
            // Only the file type is stored; m_ulProcessVer keeps whatever SetFileType last gave
            // it.
            this.fileType = fileType;
        }

        /// <summary>
        /// CpGfBAO`ݒ
        /// </summary>
        /// <param name="dataFormat">CpGfBAO` </param>
        public void SetImageInfoDataFormatDNGv7(EmFileType fileType, uint dataFormat)
        {
            this.ImageInfoDataformat = dataFormat;
            this.CtmRemove<E_ASPECT_RATIO_SETTING>();
            var notSelectedCmbList = new List<int>();

            // Only entries without isDcCrop are added, in table order.
            foreach (var data in Const.ASPECT_STRING_DATAS)
            {
                var value = data.Aspect;
                string text = data.AspectString;
                var dcCrop = data.isDcCrop;
                if (!dcCrop)
                {
                    this.CtmAdd(value, text);
                }
            }
            // The DNG entry (ORIGINAL) is always appended last, after the entries without isDcCrop.
            this.CtmAdd(E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_ORIGINAL, StringTextEnums.Idx_ASPECT_16_DNGv7.ToString());

            // NotSelectedCmbList is set to an empty array here as well.
            this.NotSelectedCmbList = notSelectedCmbList.ToArray();
            this.fileType = fileType;
        }
        /// <summary>
        /// DNGel^Cv
        /// </summary>
        /// <param name="processVer">v</param>
        public void SetFileType(EmFileType fileType, UInt64 processVer)
        {
            // The only method that sets the process version, which the DNG branches compare
            // against DNG30_BF_VER and DNG30_CROP_ZOOM_VER.
            this.fileType = fileType;
            this.m_ulProcessVer = processVer;
        }

        /// <summary>
        /// IveAݒ
        /// </summary>
        /// <remarks>I𒆖ڂύX𔻒肷BFactory2ݒgbvpB</remarks>
        void CtmCmbAspectSetting_SelectedIndexChanged(object sender, EventArgs e)
        {
            // At design time the handler returns before any crop work or events.
            if (LanveNorUtility.designerCheck()) return;

            // While the control is hidden, a selection change neither recomputes the bounds nor
            // raises ChangeAspectRatio or the palette callbacks.
            if (!this.Visible) return;
            // Each index picks one fixed entry from its size table: 3 for the normal tables, 10
            // for TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL.
            const int normalLowCropIndex = 3;
            const int highCropOnIndex = 10;

            E_ASPECT_RATIO_SETTING selectValue = base.CtmSelectedItemValue<E_ASPECT_RATIO_SETTING>();
            // OrigAspectRatioEnum defaults to ORIGINAL, so unless it has been set, the
            // substitution leaves ORIGINAL in place.
            if (selectValue == E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_ORIGINAL)
            {
                selectValue = this.OrigAspectRatioEnum;
                // The combo then shows the substituted ratio instead of the ORIGINAL entry, and
                // the rest of the handler works with selectValue.
                this.SelectedIndex = this.CtmGetSelectItem(selectValue);
            }

            //Factory2ݒgbv
            //摜݋؊pŃsJrƑ܂łAFactory2ɕϊďΉĂĂȂB
            if (CbPaletteParam != null) // Checking the presence of a event,â¤
            {
                // Bounds are recomputed only when CbPaletteParam is subscribed. With only the
                // batch callback or ChangeAspectRatio attached, the bounds keep their previous
                // values.
                switch (this.ImageInfoDataformat)
                {
                    // For this format, only the TIGER HI crop-off size picks the Hi routine; every
                    // other size gets the Lo Tiger routine. Both are called with false.
                    case Const.F23_HI_IMAGE_NORMAL:
                        {
                            if (this.m_InputBaseSize.Width.CompareTo(Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[normalLowCropIndex].usRight) == 0
                                && (m_InputBaseSize.Height.CompareTo(Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[normalLowCropIndex].usBottom) == 0))
                            {
                                PhotoProUtility.getCropPosFromAspectRateFixedHi4Tiger(false, selectValue, ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom);
                            }
                            else
                            {
                                PhotoProUtility.getCropPosFromAspectRateFixedLo4Tiger(false, selectValue, ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom); //LOp[^
                            }
                            break;
                        }
                    // The COL5 formats compare against the crop-on table at its own index and pass
                    // true to the Tiger routines.
                    case Const.COL5_SIGHI_LOW_IMAGE_NORMAL:
                    case Const.COL5_SIGHI_HI_IMAGE_NORMAL:
                        {
                            if (this.m_InputBaseSize.Width.CompareTo(Const.TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL[highCropOnIndex].usRight) == 0
                                && (m_InputBaseSize.Height.CompareTo(Const.TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL[highCropOnIndex].usBottom) == 0))
                            {
                                PhotoProUtility.getCropPosFromAspectRateFixedHi4Tiger(true, selectValue, ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom);
                            }
                            else
                            {
                                PhotoProUtility.getCropPosFromAspectRateFixedLo4Tiger(true, selectValue, ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom); //LOp[^
                            }
                            break;
                        }
                    // In the default case, the F23 HI size picks the fixed Hi routine, DNG files
                    // pick a table by process version, and everything else uses the fixed Lo
                    // routine. Unlike the InputBaseSize setter, there are no TIGER size checks and
                    // no chain of fallback tables here.
                    default:
                        {
                            if (this.m_InputBaseSize.Width.CompareTo(Const.F23_HI_IMAGE_SIZE_NORMAL[normalLowCropIndex].usRight) == 0
                                && (m_InputBaseSize.Height.CompareTo(Const.F23_HI_IMAGE_SIZE_NORMAL[normalLowCropIndex].usBottom) == 0))
                            {
                                PhotoProUtility.getCropPosFromAspectRateFixedHi(selectValue, ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom); //HIp[
                            }
                            else if (this.fileType == EmFileType.DNG)
                            {
                                // The BF version is tested before crop-zoom. Any other masked
                                // version falls through to the plain BAYER table followed by
                                // checkDngVer.
                                if ((long)LanveNorUtility.GetMaskedProcessVarsion(m_ulProcessVer, PROCESS_VER_MASK) == DNG30_BF_VER)
                                {
                                    PhotoProUtility.getCropPosFromAspectRateTable(Const.BAYER_BF_IMAGE_NOMAL_DATAS, m_InputBaseSize.Width, m_InputBaseSize.Height,//DNG BLUR FILTER
                                        selectValue, ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom);
                                }
                                else if ((long)LanveNorUtility.GetMaskedProcessVarsion(m_ulProcessVer, PROCESS_VER_MASK) == DNG30_CROP_ZOOM_VER)
                                {
                                    PhotoProUtility.getCropPosFromAspectRateTable(Const.BAYER_CROP_ZOOM_IMAGE_NOMAL_DATAS, m_InputBaseSize.Width, m_InputBaseSize.Height,
                                        selectValue, ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom);
                                }
                                else
                                {
                                    // Only in this branch does checkDngVer run after the table
                                    // lookup, so it sees the bounds just written.
                                    PhotoProUtility.getCropPosFromAspectRateTable(Const.BAYER_IMAGE_NOMAL_DATAS, m_InputBaseSize.Width, m_InputBaseSize.Height, //C[^
                                         selectValue, ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom);
                                    FileIOUtility.checkDngVer(this.fileType,
                                        m_ulProcessVer, selectValue, m_InputBaseSize.Width, m_InputBaseSize.Height,
                                        ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom);
                                }
                            }
                            else
                            {
                                PhotoProUtility.getCropPosFromAspectRateFixedLo(selectValue, ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom); //LOp[
                            }
                            break;
                        }
                }
            }

            // Checking the presence of a event,â¤
            if (this.ChangeAspectRatio != null)
            {
                // When CbPaletteParam is subscribed, the bounds have already been recomputed at
                // this point, so handlers reading usCrop* get the values for selectValue.
                this.ChangeAspectRatio(this);
            }

            if (CbPaletteParam != null) // Checking the presence of a event,â¤
            {
                // The parameter carries the four bounds, the ratio as an int, and bValue set to
                // true. It is disposed as soon as the callback returns, so the callback must not
                // keep it.
                var param = new AdjustChangeParam();
                param.usLeft = m_usCropLeft;
                param.usTop = m_usCropTop;
                param.usRight = m_usCropRight;
                param.usBottom = m_usCropBottom;

                // This is selectValue after the ORIGINAL substitution, not necessarily the item
                // the user picked.
                param.iValue = (int)selectValue;
                param.bValue = true;
                CbPaletteParam(this.m_Id, param);

                param.Dispose();
            }
            else if (CbPaletteParamBatch != null)  // Checking the presence of a event,â¤
            {
                // The batch callback gets no bounds, only the ratio, which is read again from the
                // current selection.
                var param = new AdjustChangeParam();
                param.iValue = (int)base.CtmSelectedItemValue<E_ASPECT_RATIO_SETTING>();

                CbPaletteParamBatch(this.m_Id, param);
                param.Dispose();
            }
        }

        /// <summary>
        /// CgʐݒAvPXit@ɉœ敪ƂĎgp
        /// </summary>
        /// <param name="input">Ωۉ摜</param>
        /// <returns>CgʃTCYԂB(-1,-1,ݒ܂)</returns>
        public Size setInputImageCrop(ushort left, ushort top,
                ushort right, ushort bottom,
                ImageFileInfo imageFileInfo = null)
        {
            // The given bounds are stored first. In the DNG branch, the table lookup and
            // checkDngVer then receive them by ref.
            m_usCropLeft = left;
            m_usCropTop = top;
            m_usCropRight = right;
            m_usCropBottom = bottom;
            //摜͈͂玆Z
            int cmbIndex;
            // For DNG, the row chosen is the first whose first crop value has right and bottom
            // equal to the input size, taken from the BAYER image table. A crop-zoom or BF process
            // version swaps that for the row from the matching table. The currently selected ratio
            // is then applied, and checkDngVer gets the whole imageFileInfo.
            if (imageFileInfo != null && imageFileInfo.FileType == EmFileType.DNG)
            {
                // DNG
                ReadOnlyCollection<Const.ASPECT_CROP_VALUE> cropData = Const.BAYER_IMAGE_NOMAL_DATAS
                    .FirstOrDefault(data => (m_InputBaseSize.Width.CompareTo(data.Value[0].usRight) == 0)
                        && (m_InputBaseSize.Height.CompareTo(data.Value[0].usBottom) == 0)).Value;
                // Crop-zoom is tested before BF here, the reverse of the selection handler. The
                // two constants differ, so the order does not change which table is used.
                if ((long)LanveNorUtility.GetMaskedProcessVarsion(m_ulProcessVer, PROCESS_VER_MASK) == DNG30_CROP_ZOOM_VER)
                {
                    cropData = Const.BAYER_CROP_ZOOM_IMAGE_NOMAL_DATAS
                        .FirstOrDefault(data => (m_InputBaseSize.Width.CompareTo(data.Value[0].usRight) == 0)
                            && (m_InputBaseSize.Height.CompareTo(data.Value[0].usBottom) == 0)).Value;
                }
                else if ((long)LanveNorUtility.GetMaskedProcessVarsion(m_ulProcessVer, PROCESS_VER_MASK) == DNG30_BF_VER)
                {
                    cropData = Const.BAYER_BF_IMAGE_NOMAL_DATAS
                        .FirstOrDefault(data => (m_InputBaseSize.Width.CompareTo(data.Value[0].usRight) == 0)
                            && (m_InputBaseSize.Height.CompareTo(data.Value[0].usBottom) == 0)).Value;
                }

                // The bounds passed to this method are handed by ref to setCropPosFromAspectRate
                // together with the selected ratio, so the result follows the selection rather
                // than the arguments.
                PhotoProUtility.setCropPosFromAspectRate(cropData,
                    this.CtmSelectedItemValue<E_ASPECT_RATIO_SETTING>(),
                    ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom);
                FileIOUtility.checkDngVer(imageFileInfo, this.CtmSelectedItemValue<E_ASPECT_RATIO_SETTING>(),
                    m_InputBaseSize.Width, m_InputBaseSize.Height,
                    ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom);
                // The result is the width and height of the crop. For example, left 100, right
                // 4100, top 0 and bottom 3000 give a size of 4000 by 3000.
                return new Size(m_usCropRight - m_usCropLeft, m_usCropBottom - m_usCropTop);

            }
            else if (imageFileInfo != null && imageFileInfo.FileType == EmFileType.DNG)
            {
                // DNGi摜f[^ł͂ȂAł͓אʒuϕԂ悤ɂ
                ReadOnlyCollection<Const.ASPECT_CROP_VALUE> cropData = Const.BAYER_FRAME_NOMAL_DATAS
                    .FirstOrDefault(data => (m_InputBaseSize.Width.CompareTo(data.Value[0].usRight) == 0)
                        && (m_InputBaseSize.Height.CompareTo(data.Value[0].usBottom) == 0)).Value;
                if ((long)LanveNorUtility.GetMaskedProcessVarsion(m_ulProcessVer, PROCESS_VER_MASK) == DNG30_CROP_ZOOM_VER)
                {
                    cropData = Const.BAYER_CROP_ZOOM_FRAME_NOMAL_DATAS
                        .FirstOrDefault(data => (m_InputBaseSize.Width.CompareTo(data.Value[0].usRight) == 0)
                            && (m_InputBaseSize.Height.CompareTo(data.Value[0].usBottom) == 0)).Value;
                }
                else if ((long)LanveNorUtility.GetMaskedProcessVarsion(m_ulProcessVer, PROCESS_VER_MASK) == DNG30_BF_VER)
                {
                    cropData = Const.BAYER_BF_IMAGE_NOMAL_DATAS
                        .FirstOrDefault(data => (m_InputBaseSize.Width.CompareTo(data.Value[0].usRight) == 0)
                            && (m_InputBaseSize.Height.CompareTo(data.Value[0].usBottom) == 0)).Value;
                }

                PhotoProUtility.setCropPosFromAspectRate(cropData,
                    E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_1_1,
                    ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom);
                return new Size(m_usCropRight - m_usCropLeft, m_usCropBottom - m_usCropTop);

            }
            else
            {
                // This is the path for non-DNG files and for calls without imageFileInfo.
                const int normalLowCropIndex = 3;
                // ;خ0͂邪keep̎肪肵ȂхраꍇAĆ
                if (this.m_InputBaseSize.Width.CompareTo(Const.F23_HI_IMAGE_SIZE_NORMAL[normalLowCropIndex].usRight) == 0
                    && (m_InputBaseSize.Height.CompareTo(Const.F23_HI_IMAGE_SIZE_NORMAL[normalLowCropIndex].usBottom) == 0))
                {
                    // The ratio is derived from the passed bounds by the routine that matches the
                    // input size, using the same three size checks as the InputBaseSize setter,
                    // with the Lo routine otherwise.
                    cmbIndex = (int)PhotoProUtility.getAspectRateFromCropPosFixedHi(left, top, right, bottom);
                }
                else if (this.m_InputBaseSize.Width.CompareTo(Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[normalLowCropIndex].usRight) == 0
                    && (m_InputBaseSize.Height.CompareTo(Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[normalLowCropIndex].usBottom) == 0))
                {
                    cmbIndex = (int)PhotoProUtility.getAspectRateFromCropOFFPosFixedHi4Tiger(left, top, right, bottom);
                }
                else if (this.m_InputBaseSize.Width.CompareTo(Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[normalLowCropIndex].usRight) == 0
                    && (m_InputBaseSize.Height.CompareTo(Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[normalLowCropIndex].usBottom) == 0))
                {
                    cmbIndex = (int)PhotoProUtility.getAspectRateFromCropOFFPosFixedLo4Tiger(left, top, right, bottom);
                }
                else
                {
                    cmbIndex = (int)PhotoProUtility.getAspectRateFromCropPosFixedLo(left, top, right, bottom);
                }

                // A negative result selects 4:3. Any other result leaves the current selection as
                // it is; cmbIndex is not used to select an item.
                if (cmbIndex < 0)
                {
                    // ô͈񖳂IZꍇHIp[ȊO
                    this.SelectedIndex = this.CtmGetSelectItem(E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_3);
                }

                // Only with a positive size are the bounds recomputed from the selected ratio and
                // returned. For example, while InputBaseSize is still Size.Empty the method
                // returns Size.Empty, and the bounds stay as passed in.
                if (0 < this.m_InputBaseSize.Width && 0 < this.m_InputBaseSize.Height)
                {
                    if (this.m_InputBaseSize.Width.CompareTo(Const.F23_HI_IMAGE_SIZE_NORMAL[normalLowCropIndex].usRight) == 0
                        && (m_InputBaseSize.Height.CompareTo(Const.F23_HI_IMAGE_SIZE_NORMAL[normalLowCropIndex].usBottom) == 0))
                    {
                        // The bounds are recomputed from the selected ratio, replacing the ones
                        // passed in. Unlike the selection handler, this branch never consults the
                        // DNG tables.
                        PhotoProUtility.getCropPosFromAspectRateFixedHi(base.CtmSelectedItemValue<E_ASPECT_RATIO_SETTING>(), ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom); //HIp[
                    }
                    else if (this.m_InputBaseSize.Width.CompareTo(Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[normalLowCropIndex].usRight) == 0
                        && (m_InputBaseSize.Height.CompareTo(Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[normalLowCropIndex].usBottom) == 0))
                    {
                        PhotoProUtility.getCropPosFromAspectRateFixedHi4Tiger(false, base.CtmSelectedItemValue<E_ASPECT_RATIO_SETTING>(), ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom); //LOp[^
                    }
                    else if (this.m_InputBaseSize.Width.CompareTo(Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[normalLowCropIndex].usRight) == 0
                        && (m_InputBaseSize.Height.CompareTo(Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[normalLowCropIndex].usBottom) == 0))
                    {
                        PhotoProUtility.getCropPosFromAspectRateFixedLo4Tiger(false, base.CtmSelectedItemValue<E_ASPECT_RATIO_SETTING>(), ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom); //LOp[^
                    }
                    else
                    {
                        PhotoProUtility.getCropPosFromAspectRateFixedLo(base.CtmSelectedItemValue<E_ASPECT_RATIO_SETTING>(), ref m_usCropLeft, ref m_usCropTop, ref m_usCropRight, ref m_usCropBottom); //LOp[
                    }

                    return new Size(m_usCropRight - m_usCropLeft, m_usCropBottom - m_usCropTop);
                }
            }

            // This is reached only from the non-DNG branch when the input size is not positive in
            // both dimensions.
            return Size.Empty;
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, and only if it was ever created;
            // the base class is always disposed afterwards.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets AutoSize and a default size of 87 by 22, wrapped in
        /// SuspendLayout/ResumeLayout(false) so no layout pass runs in between.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoSize = true;
            this.Name = "CtmCmbAspectSetting";
            this.Size = new System.Drawing.Size(87, 22);
            this.ResumeLayout(false);
        }
    }
}
