/*
 * Shared base for the image-save dialogs. It connects the dialog's output-size, color-space and
 * file-type lists, its JPEG-quality slider and its folder and file-name fields, and turns the
 * current choices into TIFF/EXIF-style IFD entries for the save step. A subclass calls
 * InitializePanelOP and InitializePanelSP with its own controls before anything else, because the
 * other members use the fields those calls set. openPreference then loads saved choices into the
 * controls, and closePreference writes them back. GetIfdSetting reads the same controls and also
 * sets saveFileType.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;
using Foundation;
using UIKit;

using CoreAnimation;
using CoreGraphics;


using Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.Common;

using LanveNor.Ui.Control;

namespace LanveNor.Ui.Forms
{
	/// <summary>
	/// SaveImageDialog の共通クラス
	/// The base class of SaveImageDialog
	/// </summary>
	public class SaveImageDialogBaseController : CtmPage4Modal
	{
		/// <summary>
		/// Keys for the preference store. openPreference and closePreference use the output-size,
		/// color-space, file-format and JPEG keys, and openPreference reads kSavePlace and
		/// kLastDirPath for the folder; the other keys are not read here.
		/// </summary>
		protected const string kSettingName = "SaveDlg/SettingName";
		protected const string kSettingBWName = "SaveDlg/SettingBWName";
		protected const string kSettingRB = "SaveDlg/SettingRB";

		protected const string kChkX3F = "SaveDlg/ChkX3F";
		protected const string kOutputImagesize = "SaveDlg/OutputImagesize";
		protected const string kColorSpace = "SaveDlg/ColorSpace";
		protected const string kFileFormat = "SaveDlg/FileFormat";
		protected const string kJPEG = "SaveDlg/JPEG";

		public const string kLastDirPath = "SaveDlg/LastDirPath";

		protected const string kSavePlace = "Preference/SavePlace";

		public const string kSppaSelectGroup = "SaveDlg/SppaSelectGroup";

		// for Mac
		CtmButton m_btnFolder;
		UITextField m_txtFolder;
		UITextField m_txtFileName;
		protected UIView m_panelOp;
		protected CtmDropDownlist m_lstOutputImageSize;
		protected CtmDropDownlist m_lstColorSpace;
		protected CtmDropDownlist m_lstOutputFileType;

		/// <summary>
		/// Two size lists are kept. The dropdown shows m_sizeDataSource, but GetIfdSetting reads
		/// the four-entry m_sizeDataSourceWithSHI when m_isV4Included is true, and that flag is
		/// false unless a subclass changes it.
		/// </summary>
		protected SaveSizeDataSource m_sizeDataSource = null;
		protected SaveSizeDataSource m_sizeDataSourceWithSHI = null;
		protected SaveColorDataSource m_colorDataSource = null;
		protected SaveTypeDataSource m_typeDataSource = null;

		protected UILabel m_lblJpegQuality;
		protected CtmMultiSlider sliderJpegQualityController = null;
		protected bool m_isV4Included = false;
		public EmFileType saveFileType { get; set; }


		/// <summary>
		/// Initializes a new instance of the <see cref="SaveImageDialogBaseController"/> class.
		/// </summary>
		public SaveImageDialogBaseController()
		{
			Initialize();
		}

		void Initialize()
		{
		}

		public String Folder
		{
			get{
				if (m_txtFolder==null) return "";
				return m_txtFolder.Text;
			}
		}

		/// <summary>
		/// Maps the selected file-type row to its stored value and returns ".jpg" only for the JPEG
		/// value, and ".tif" for every other row.
		/// </summary>
		public String Extension
		{
			get
			{
				int  index;
				index = (int)m_lstOutputFileType.SelectedIndex;
				return (m_typeDataSource.ValueAt(index) != (int)ESavedlgFileType.E_SAVEDLG_OP_JPEG) ? ".tif" : ".jpg";
			}
		}

		protected void releaseSliderJpegQuality()
		{
			if (sliderJpegQualityController!=null)
			{
				sliderJpegQualityController=null;
			}
		}

		/// <summary>
		/// Removes the two handlers added in InitializePanelSP and InitializePanelOP and then drops
		/// the control references. Because it dereferences m_btnFolder and m_lstOutputFileType,
		/// both init methods must have run first. A new delegate for the same method compares equal
		/// in C#, so `-=` removes the original subscription.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			m_btnFolder.Activated -= new EventHandler(HandleShFolderClick);
			m_lstOutputFileType.SelectionChanged -= new EventHandler(HandleTypeSelectionChanged);

			m_btnFolder=null;
			m_txtFolder=null;
			m_txtFileName=null;
			m_panelOp=null;
			m_lstOutputImageSize = null;
			m_lstColorSpace = null;
			m_lstOutputFileType = null;
			m_sizeDataSource = null;
			m_sizeDataSourceWithSHI = null;
			m_colorDataSource = null;
			m_typeDataSource = null;
			m_lblJpegQuality = null;
		}

		protected void InitializePanelOP(CtmDropDownlist lstOutputImageSize,
			CtmDropDownlist lstColorSpace,
			CtmDropDownlist lstOutputFileType,
			CtmMultiSlider sliderJpegQuality,
			UILabel lblJpegQuality, bool bX3F)
		{
			// The panel is taken as the native superview of the slider's platform view, so the
			// slider must already have a MAUI handler.
			m_panelOp = sliderJpegQuality.Handler.PlatformView as UIView;
			m_panelOp = m_panelOp?.Superview;
			m_lblJpegQuality = lblJpegQuality;

			m_lstOutputImageSize = lstOutputImageSize;
			m_lstColorSpace = lstColorSpace;
			m_lstOutputFileType = lstOutputFileType;

			if (sliderJpegQuality!=null)
			{
				sliderJpegQualityController = sliderJpegQuality;
				sliderJpegQualityController.Title = "";
				// The slider covers the whole numbers 0 through 12. That gives 13 positions, which
				// matches TickMarksCount, and values are shown with no decimals.
				sliderJpegQualityController.MinValue = 0;
				sliderJpegQualityController.MaxValue = 12;
				sliderJpegQualityController.TickMarksCount = 13;
				sliderJpegQualityController.Den = 1;
				sliderJpegQualityController.Format = "0";
			}

			m_sizeDataSource = new SaveSizeDataSource();
			lstOutputImageSize.DataSource = m_sizeDataSource;
			lstOutputImageSize.SelectItem(0);
			// This list is built but never assigned to a dropdown here. GetIfdSetting uses it only
			// to look up a value from the size list's selected index.
			m_sizeDataSourceWithSHI = new SaveSizeDataSource(true);

			m_colorDataSource = new SaveColorDataSource();
			lstColorSpace.DataSource = m_colorDataSource;
			lstColorSpace.SelectItem(0);

			m_typeDataSource = new SaveTypeDataSource(bX3F);
			m_lstOutputFileType.DataSource = m_typeDataSource;
			// The handler is attached before the first selection, so the JPEG-quality controls can
			// follow that selection if SelectItem raises the event.
			m_lstOutputFileType.SelectionChanged += new EventHandler(HandleTypeSelectionChanged);
			m_lstOutputFileType.SelectItem(0);
		}

		protected void InitializePanelSP(CtmButton btnFolder, UITextField txtFolder, UITextField txtFileName = null)
		{
			// Assumes the application delegate is the app's AppDelegate, because its result is
			// used without a null check.
			AppDelegate appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
			appDelegate.SetupButtonImage(btnFolder, "universal_btn_stay108.png",
				"universal_btn_rollover108.png", "universal_btn_click108.png", "");
			m_btnFolder = btnFolder;
			m_btnFolder.Activated += new EventHandler(HandleShFolderClick);

			m_txtFolder = txtFolder;
			m_txtFileName = txtFileName;
		}

		virtual protected void openPreference ()
		{
			string val;
			String valDir;

			//出力画像サイズ
			//Output image size
			val = PreferenceManager.getSPhotoproXMLFileStringValue(kOutputImagesize);
			// A stored value is applied only when it differs from the current index as text. If
			// TryParse fails, for example on a missing value, it leaves 0, so the first row is
			// selected.
			if(m_lstOutputImageSize.SelectedIndex.ToString() != val)
			{
				int itemId= 0;
				int.TryParse(val,out itemId);
				m_lstOutputImageSize.SelectItem(itemId);
			}

			//色空間
			//Color Space
			val = PreferenceManager.getSPhotoproXMLFileStringValue(kColorSpace);
			if(m_lstColorSpace.SelectedIndex.ToString() != val)
			{
				int itemId= 0;
				int.TryParse(val,out itemId);
				m_lstColorSpace.SelectItem(itemId);
			}

			//ファイル形式
			//File type
			val = PreferenceManager.getSPhotoproXMLFileStringValue(kFileFormat);
			if(m_lstOutputFileType.SelectedIndex.ToString() != val)
			{
				int itemId= 0;
				int.TryParse(val,out itemId);
				m_lstOutputFileType.SelectItem(itemId);
			}

			//JPEG 品質
			//JPEG quality
			val = PreferenceManager.getSPhotoproXMLFileStringValue(kJPEG);
			// The same compare-then-parse rule applies to the slider. Any text that does not parse
			// sets quality 0.
			if(sliderJpegQualityController.IntValue.ToString() != val)
			{
				int itemIntValue = 0;
				int.TryParse(val,out itemIntValue);
				sliderJpegQualityController.IntValue =  itemIntValue;
			}
			//保存先
			//Place to save
			val = PreferenceManager.getSPhotoproXMLFileStringValue(kSavePlace);
			valDir = PreferenceManager.getSPhotoproXMLFileStringValue(kLastDirPath);
			// The last folder is restored only when the save-place preference is not "0" and that
			// directory still exists. Otherwise the folder field keeps its current text.
			if(val != "0" && System.IO.Directory.Exists(valDir)) 
				m_txtFolder.Text = valDir; 
		}

		/// <summary>
		/// Saves the list indices and the slider value as text so openPreference can parse them
		/// back. The folder path is not written here.
		/// </summary>
		virtual protected void closePreference ()
		{
			//出力画像サイズ
			//Output image size
			PreferenceManager.setSPhotoproXMLFileValue(kOutputImagesize, 
				m_lstOutputImageSize.SelectedIndex.ToString(), true);

			//色空間
			//Color space
			PreferenceManager.setSPhotoproXMLFileValue(kColorSpace,
				m_lstColorSpace.SelectedIndex.ToString(), true);

			//ファイル形式
			//File type
			PreferenceManager.setSPhotoproXMLFileValue(kFileFormat,
				m_lstOutputFileType.SelectedIndex.ToString(), true);

			//JPEG 品質
			//JPEG quality
			PreferenceManager.setSPhotoproXMLFileValue(kJPEG,
				sliderJpegQualityController.IntValue.ToString(), true);
		}

		/// <summary>
		/// Opens a folder-only native panel that starts at the current folder and allows new
		/// folders. The panel writes the chosen path into the mutable string through its handle,
		/// and the field is updated only when the call returns 0.
		/// </summary>
		public void HandleShFolderClick (object sender, EventArgs e)
		{
			var nsMutableString = new NSMutableString();
			var openSavePanel = new DATA_NSOpenSavePanel{
				hNSMutableStringRetPath = nsMutableString.Handle.Handle,
				DirectoryPath = m_txtFolder.Text,
				CanCreateDirectories = 1,
				CanChooseDirectories = 1,
				CanChooseFiles = 0
			};

			int result = MacOSUtilsMgr.RunModalOpenPanel(ref openSavePanel);

			if (result == 0) // 0=OK
			{
				m_txtFolder.Text = (string)(NSString)nsMutableString;
			}
		}

		protected void HandleTypeSelectionChanged(object sender, EventArgs e)
		{
			// The selected index is cast straight to the file-type enum, unlike Extension, which
			// maps the index through the data source.
			ESavedlgFileType fileType = (ESavedlgFileType)((CtmDropDownlist)sender).SelectedIndex;
			// The quality label and the slider are shown only for JPEG. The label uses Hidden and
			// the slider uses IsVisible, so the two flags are the reverse of each other.
			m_lblJpegQuality.Hidden = (fileType != ESavedlgFileType.E_SAVEDLG_OP_JPEG);
			sliderJpegQualityController.IsVisible = (fileType == ESavedlgFileType.E_SAVEDLG_OP_JPEG);

			if (m_txtFileName!=null)
			{
				string strName;
				int index;

				strName =  m_txtFileName.Text;
				// Replaces the extension only when the name already has a dot. For example,
				// "IMG_01.tif" gives index 6, the prefix "IMG_01." is kept and "jpg" is appended.
				// A name with no dot is left as it is.
				index = strName.LastIndexOf(".");
				if (index >= 0)
				{
					string newName;
					newName = strName.Substring(0, index+1);
					m_txtFileName.Text = newName + ((fileType==ESavedlgFileType.E_SAVEDLG_OP_JPEG)? "jpg" : "tif");
				}
			}
		}

		public virtual void GetIfdSetting(ref Ifd ifd)
		{
			// 保存画像サイズ
			IfdEntry newIfd = new IfdEntry();
			int itemData = 0;
			EmImageScalingRate val;
			ushort tifwdth =0;
			int selectIndex;

			selectIndex = m_lstOutputImageSize.SelectedIndex;
			// V4時のみスーパーハイレゾが入る
			if (m_isV4Included)
			{
				itemData = m_sizeDataSourceWithSHI.ValueAt(selectIndex);
			}
			else
			{
				itemData = m_sizeDataSource.ValueAt(selectIndex);
			}
			val = (EmImageScalingRate)itemData;
			newIfd.count = 1;
			newIfd.fieldType = EmFieldType.E_FIELD_TYPE_SLONG;
			newIfd.tagId = (uint)EmTagID.TAG_PrepImageScaling;
			newIfd.Value.Add((int)val);
			ifd.addEntry(newIfd);

			// copyright embedding
			tifwdth = (ushort)0;
			if (CommonPreference.bCopyrightSave == true)	tifwdth = 1;
			newIfd = new IfdEntry ();
			newIfd.fieldType = EmFieldType.E_FIELD_TYPE_SHORT;
			newIfd.tagId = (uint)EmTagID.TAG_ApplyCopyright;
			newIfd.Value.Add(tifwdth);
			ifd.addEntry(newIfd);
			
			// ICC profile
			selectIndex = m_lstColorSpace.SelectedIndex;
			itemData = m_colorDataSource.ValueAt(selectIndex);

			string profile = "sRGB";
			// Turns the color-space value into the profile name written as ASCII. Any value not
			// listed falls back to "sRGB".
			switch ((ESavedlgColorSpace)itemData)
			{
			case ESavedlgColorSpace.E_SAVEDLG_OP_SRGB:
				profile = "sRGB";
				break;
			case ESavedlgColorSpace.E_SAVEDLG_OP_APRGB:
				profile = "AppleRGB";
				break;
			case ESavedlgColorSpace.E_SAVEDLG_OP_ADRGB:
				profile = "AdobeRGB(1998)";
				break;
			case ESavedlgColorSpace.E_SAVEDLG_OP_CMRGB:
				profile = "Colormatch RGB";
				break;
			case ESavedlgColorSpace.E_SAVEDLG_OP_PRORGB:
				profile = "ROMM RGB";
				break;
			default :
				profile = "sRGB";
				break ;
			}

			BusinessLogic.AddIfdEntryAscii(ifd, EmTagID.TAG_AttachProfileName, profile);

			//選択状態に合わせてそれ以外を変更
			selectIndex = m_lstOutputFileType.SelectedIndex;
			itemData = m_typeDataSource.ValueAt(selectIndex);
			// tifwdth starts as the raw value of the selected type, and rows 1 and 2 then
			// overwrite it with 8 and 16. Row 0 keeps its data value, so the JPEG-quality entry is
			// added only when that value is 0.
			tifwdth = (ushort)itemData;
			saveFileType = EmFileType.E_FILE_TIFF;

			// Rows 1 and 2 are chosen by index, not by data value. Only the 16-bit row adds the
			// SaveMode entry with 16, and both TIFF rows report E_FILE_TIFF-based save types.
			if (selectIndex == 1)
			{
				tifwdth = 8;
				saveFileType = EmFileType.E_FILE_TIFF_8BIT;
			} else 
			if (selectIndex == 2)
			{
				tifwdth = 16;
				saveFileType = EmFileType.E_FILE_TIFF;
				newIfd = new IfdEntry();
				newIfd.count = 1;
				newIfd.fieldType = EmFieldType.E_FIELD_TYPE_SHORT;
				newIfd.tagId = (uint)EmTagID.TAG_SaveMode;
				newIfd.Value.Add((ushort)16);
				ifd.addEntry(newIfd);
			}

			String quality = null;
			if (tifwdth == 0) {
				// The quality is written both as a signed-long tag and as text. A slider value of
				// 10, for example, gives "Qual:10".
				quality = "Qual:" + sliderJpegQualityController.IntValue.ToString();
				newIfd = new IfdEntry();
				newIfd.count = 1;
				newIfd.valueSize = 4;
				newIfd.fieldType = EmFieldType.E_FIELD_TYPE_SLONG;
				newIfd.tagId = (uint)EmTagID.TAG_JPEGQuality;
				newIfd.Value.Add(sliderJpegQualityController.IntValue);
				ifd.addEntry(newIfd);
			} else
			if (8 == tifwdth) {
				quality = "8bit TIFF";
			} else  
			if (16 == tifwdth) {
				quality = "16bit TIFF";
			}

			// 自分のソフトウェア名バージョン
			// my software name and version
			newIfd = new IfdEntry ();
			newIfd.count = 1;
			newIfd.fieldType = EmFieldType.E_FIELD_TYPE_ASCII;
			newIfd.tagId = (uint)EmTagID.TAG_UpdataMySoftVersion;
			string appName = "DORTANEX Photo Pro";
			// The version comes from CFBundleShortVersionString in the main bundle's Info
			// dictionary and is joined to the app name with one space.
			string ShortVersion = CoreFoundation.CFString.FromHandle ( Foundation.NSBundle.MainBundle.ObjectForInfoDictionary ("CFBundleShortVersionString").Handle );

			string sMySoftName = appName + " " + ShortVersion;
			newIfd.Value.Add(sMySoftName);
			ifd.addEntry(newIfd);

			// Save quality
			if(!string.IsNullOrEmpty(quality))
				BusinessLogic.AddIfdEntryAscii(ifd, EmTagID.TAG_GpImageFileSaveMode, quality); 

		}

		public virtual void dialogOk(object sender, EventArgs e)
		{
		}

		public virtual void dialogCancel(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Each data source pairs an enum value, stored as an int item value, with a label looked
		/// up by string key. The array order sets the dropdown order, which is why the row indices
		/// in GetIfdSetting line up with these arrays.
		/// </summary>
		protected class  SaveSizeDataSource : DropDownDataSource
		{
			public SaveSizeDataSource()
			{
				EmImageScalingRate[] valueList = {
					//本サイズ
					//Same size
					EmImageScalingRate.E_IMAGE_SIZE_SAME,
					//1/2
					//Half
					EmImageScalingRate.E_IMAGE_SIZE_HALFSIZE,
					//倍
					//Double
					EmImageScalingRate.E_IMAGE_SIZE_DOUBLESIZE
				};

				string[] jsonKeyStr = {
					"E_STR_SAVEDLG_OP_SAMESIZE",
					"E_STR_SAVEDLG_OP_HALFSIZE",
					"E_STR_SAVEDLG_OP_DOUBLESIZE",
				};

				StringTxtData txtData = null;
				for (int i = 0; i < valueList.GetLength(0); i++)
				{
					txtData = Utility.GetStringTxt4Control(jsonKeyStr[i]);
					// If no localized text is found, the row's index becomes its label, for
					// example "0" for the first row.
					string txt = (txtData != null) ? txtData.Text : i.ToString();
					var item = new DropDownListItem((int)valueList[i], txt);
					m_list.Add(item);
				}
			}

			/// <summary>
			/// The isNeedSHI argument is not read. This overload always adds the fourth,
			/// super-high-resolution row.
			/// </summary>
			public SaveSizeDataSource(bool isNeedSHI)
			{
				EmImageScalingRate[] valueList = {
					//本サイズ
					//Same size
					EmImageScalingRate.E_IMAGE_SIZE_SAME,
					//1/2
					//Half
					EmImageScalingRate.E_IMAGE_SIZE_HALFSIZE,
					//倍
					//Double
					EmImageScalingRate.E_IMAGE_SIZE_DOUBLESIZE,
					//スーパーハイレゾ
					//Super hi-resolution
					EmImageScalingRate.E_IMAGE_SIZE_SUPERHI
				};

				string[] jsonKeyStr = {
					"E_STR_SAVEDLG_OP_SAMESIZE",
					"E_STR_SAVEDLG_OP_HALFSIZE",
					"E_STR_SAVEDLG_OP_DOUBLESIZE",
					"E_STR_SAVEDLG_OP_SUPERHI"
				};

				StringTxtData txtData = null;
				for (int i = 0; i < valueList.GetLength(0); i++)
				{
					txtData = Utility.GetStringTxt4Control(jsonKeyStr[i]);
					string txt = (txtData != null) ? txtData.Text : i.ToString();
					var item = new DropDownListItem((int)valueList[i], txt);
					m_list.Add(item);
				}
			}
		}

		protected class SaveColorDataSource : DropDownDataSource
		{
			public SaveColorDataSource()
			{
				ESavedlgColorSpace[] valueList = {
					//sRGB：Web画像のほか、業務用のプリンターなどで使われます。
					//sRGB : Mainly used for web images and commercial printers.
					ESavedlgColorSpace.E_SAVEDLG_OP_SRGB,

					//AppleRGB：Mac OSにおける標準的な空間です。
					//AppleRGB : A standard RGB space in MacOS.
					ESavedlgColorSpace.E_SAVEDLG_OP_APRGB,

					//Adobe RGB (1998)：印刷物の中には、Adobe RGB (1998)をターゲットにしたものがあります。より広い色域を必要とするときに使用してください。
					//Adobe RGB (1998) : Some printed materials are targeted for Adobe RGB (1998). Please use it when you need a wider color gamut.
					ESavedlgColorSpace.E_SAVEDLG_OP_ADRGB,

					//Colormatch RGB：モニター用の色空間です。
					//Colormatch RGB : The RGB space for a monitor.
					ESavedlgColorSpace.E_SAVEDLG_OP_CMRGB,

					//ROMM RGB：Adobe Lightroomなどアプリケーションで使われるRAW現像用の色空間です。
					//ROMM RGB : A RGB space for RAW development which is commonly used in applications such as Adobe Lightroom.
					ESavedlgColorSpace.E_SAVEDLG_OP_PRORGB,
				};

				string[] jsonKeyStr = {
					"E_STR_SAVEDLG_OP_SRGB",
					"E_STR_SAVEDLG_OP_APRGB",
					"E_STR_SAVEDLG_OP_ADRGB",
					"E_STR_SAVEDLG_OP_CMRGB",
					"E_STR_SAVEDLG_OP_PRORGB",
				};

				StringTxtData txtData = null;
				for (int i = 0; i < valueList.GetLength(0); i++)
				{
					txtData = Utility.GetStringTxt4Control(jsonKeyStr[i]);
					string txt = (txtData != null) ? txtData.Text : i.ToString();
					var item = new DropDownListItem((int)valueList[i], txt);
					m_list.Add(item);
				}
			}
		}

		/// <summary>
		/// With bX3f false the loop stops after the second row, so only JPEG and 8-bit TIFF are
		/// offered. With bX3f true, 16-bit TIFF is added as row 2.
		/// </summary>
		protected class  SaveTypeDataSource : DropDownDataSource
		{
			public SaveTypeDataSource(bool bX3f)
			{
				ESavedlgFileType[] valueList = {
					//JPEG
					ESavedlgFileType.E_SAVEDLG_OP_JPEG,

					//TIFF (8-bit)
					ESavedlgFileType.E_SAVEDLG_OP_8TIFF,

					//TIFF (16-bit)
					ESavedlgFileType.E_SAVEDLG_OP_16TIFF
				};

				string[] jsonKeyStr = {
					"E_STR_SAVEDLG_OP_JPEG",
					"E_STR_SAVEDLG_OP_8TIFF",
					"E_STR_SAVEDLG_OP_16TIFF"
				};

				StringTxtData txtData = null;
				for (int i = 0; i < valueList.GetLength(0); i++)
				{
					txtData = Utility.GetStringTxt4Control(jsonKeyStr[i]);
					string txt = (txtData != null) ? txtData.Text : i.ToString();
					var item = new DropDownListItem((int)valueList[i], txt);
					m_list.Add(item);
					// The check runs after the add, so row 1 is still included before the break.
					if (!bX3f && i >= 1) {
						break;
					}
				}
			}
		}
	}
}
