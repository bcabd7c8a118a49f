/*
 * Supplies rows for the photo information table from a list of PhotoInfoData. The constructor and
 * setPhotoInfoDataSource run the same pass to fill TitleList and DataList. GetCell separately
 * builds a new PhotoInfoCell for each row from the raw list. It takes title styling from the row
 * itself or from the nearest earlier styled row, and takes an icon from a trailing .png item. The
 * row count is the fixed listMax, so rows past the end of the list come out as blank cells.
 */
using System;
using System.Collections.Generic;

using UIKit;
using Foundation;
using CoreGraphics;
using ImageIO;
using System.Linq;
using static ObjCRuntime.Selector;
using LanveNor.Ui.Control;

namespace LanveNor.Ui
{
	public class PhotoInfoDataSource : UITableViewDataSource
	{
		private List<Common.PhotoInfoData> _tblInfoList;
		private int _listLineMax;
        public List<string> TitleList
        {
            get { return _sTitleList; }
        }
        public List<string> DataList
        {
            get { return _sDataList; }
        }
        private List<string> _sTitleList = new List<string>();
        private List<string> _sDataList = new List<string>();
        public PhotoInfoDataSource(List<Common.PhotoInfoData> tblInfoList, int listMax)
        {
            if (tblInfoList == null)
            {
                throw new InvalidProgramException("PhotoInfoDataSource");
            }
            _tblInfoList = tblInfoList;
            _listLineMax = listMax;
            Common.PhotoInfoData dataTitle = null;
            // A row with first-column data starts a new title and goes to TitleList. A row without
            // it adds the current title's text to DataList. Every non-null row then adds its
            // display value, or "-". Example: rows (A, 1), (none, 2), (B, 3) give TitleList [A, B]
            // and DataList [1, A, 2, 3].
            foreach (Common.PhotoInfoData data in _tblInfoList)
            {
                if (null != data)
                {
                    if (null != data.RowItems[0].oData)
                    {
                        _sTitleList.Add(data.RowItems[0].oData.ToString());
                        dataTitle = data;
                    }
                    else
                    {
                        _sDataList.Add(dataTitle.RowItems[0].oData.ToString());
                    }
                    if (null != data.DisplayItem.oData)
                    {
                        _sDataList.Add(data.DisplayItem.oData.ToString());
                    }
                    else
                    {
                        _sDataList.Add("-");
                    }
                }
            }
        }
        public void setPhotoInfoDataSource(List<Common.PhotoInfoData> tblInfoList, int listMax)
        {
            if (tblInfoList == null)
            {
                throw new InvalidProgramException("PhotoInfoDataSource");
            }
            // Both lists are cleared in place, so TitleList and DataList keep returning the same
            // list objects after a refill.
            _sTitleList?.Clear();
            _sDataList?.Clear();
            _tblInfoList = tblInfoList;
            _listLineMax = listMax;
            Common.PhotoInfoData dataTitle = null;
            foreach (Common.PhotoInfoData data in _tblInfoList)
            {
                if (null != data)
                {
                    if (null != data.RowItems[0].oData)
                    {
                        _sTitleList.Add(data.RowItems[0].oData.ToString());
                        dataTitle = data;
                    }
                    else
                    {
                        _sDataList.Add(dataTitle.RowItems[0].oData.ToString());
                    }
                    if (null != data.DisplayItem.oData)
                    {
                        _sDataList.Add(data.DisplayItem.oData.ToString());
                    }
                    else
                    {
                        _sDataList.Add("-");
                    }
                }
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (null != _sTitleList)
            {
                _sTitleList.Clear();
                _sTitleList = null;
            }
            if (null != _sDataList)
            {
                _sDataList.Clear();
                _sDataList = null;
            }
            _tblInfoList = null;
            base.Dispose(disposing);
        }
        //https://developer.xamarin.com/guides/ios/user_interface/tables/part_3_-_customizing_a_table's_appearance/
        //https://developer.xamarin.com/guides/ios/user_interface/tables/part_4_-_moving,_inserting_and_deleting_rows/
        public override nint RowsInSection(UITableView tableView, nint section)
        {
            // Returns listMax regardless of how many entries the list holds.
            return _listLineMax;
        }

        public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
        {
            PhotoInfoCell cell = null;
            string sText = "";
            UIColor titleColor = UIColor.Black;
            UIFont titleFont = null;
            // A row beyond the list, or one holding null, falls through to the blank-cell branch
            // at the end.
            int num = indexPath.Row;
            //当前行对应数据
            if (null != _tblInfoList && num < _tblInfoList.Count && null != _tblInfoList[num])
            {
                Common.PhotoInfoData data = _tblInfoList[num];
                //第一列数据
                Common.PhotoInfoItem item1 = data.RowItems[0];
                //第二列数据
                Common.PhotoInfoItem item3 = data.DisplayItem;
                if (null != item1 && null != item1.oData)
                {
                    sText = item1.oData.ToString();
                    if (null != item1.sData)
                    {
                        titleColor = NSUtility.ToNSColor(item1.sData.StringColor);
                        titleFont = NSUtility.ToNSFont(item1.sData.StringFont);
                    }
                    else
                    {
                        // A row without its own style walks back to the nearest earlier row whose
                        // first item has style data, so continuation rows share their heading's
                        // color and font. If no such row is found, black with no font is kept.
                        for (int i = num - 1; i >= 0; i--)
                        {
                            Common.PhotoInfoData dataTitle = _tblInfoList[i];
                            if ((null != dataTitle) && (null != dataTitle.RowItems[0])
                                && (null != dataTitle.RowItems[0].sData))
                            {
                                titleColor = NSUtility.ToNSColor(dataTitle.RowItems[0].sData.StringColor);
                                titleFont = NSUtility.ToNSFont(dataTitle.RowItems[0].sData.StringFont);
                                break;
                            }
                        }
                    }
                }
                MyCellData cellData = null;
                if (null != item3 && null != item3.oData)
                {
                    string iconFileName = null;
                    // The icon must be the last item of a row with at least three items, and it
                    // must be a string ending in .png or .PNG. Anything else gives no icon.
                    if (data.RowItems.Count >= 3)
                    {
                        Common.PhotoInfoItem selectFg = data.RowItems[(data.RowItems.Count - 1)];
                        if (null != selectFg.oData)
                        {
                            string buf = selectFg.oData as string;
                            if (null != buf)
                            {
                                if (buf.EndsWith(".png") || buf.EndsWith(".PNG"))
                                {
                                    iconFileName = buf;
                                }
                            }
                        }
                    }
                    cellData = new MyCellData(item3.oData.ToString(), iconFileName);
                }
                else
                {
                    // Missing display data shows "-", the same placeholder used in DataList.
                    cellData = new MyCellData("-", null); ;
                }
                if (null != sText)
                {
                    cell = new PhotoInfoCell(sText, cellData, titleColor, titleFont, num);
                }
            }
            else
            {
                // Blank cells put a single space in both columns and use default styling.
                cell = new PhotoInfoCell(" ", new MyCellData(" ", null), null, null, num);
            }
            return cell;
        }
    }
}
