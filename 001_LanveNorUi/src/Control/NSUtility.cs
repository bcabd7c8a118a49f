/*
 * Connects the app's shared code to UIKit through static helpers that keep no state beyond three
 * lock objects. Path strings are split and joined on '/'. SkiaSharp images become UIImages,
 * optionally tagged with an ICC colour space picked from the file's tag or a preference. Localised
 * text and fonts are applied to labels and buttons. Files are locked and unlocked through the
 * immutable flag and the POSIX owner-write bit. Arrow keys are decoded, volumes and folders are
 * listed, and the native views behind MAUI controls are moved, sized and nested.
 */
using System;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using SkiaSharp;
using SkiaSharp.Views.iOS;
using UIKit;
using CoreGraphics;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.View;
using LanveNor.Ui.Utilities;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Main.MainProcess;

using CoreGraphics;
using UIKit;
using Foundation;
using ObjCRuntime;
using UniformTypeIdentifiers;

namespace LanveNor.Ui.Control {
	/// <summary>
	/// Name of NSUtility
	/// 　MAC OS 対応用関数クラス
	/// </summary>
	public class NSUtility {
		#region internal value
		// macOS標準キー番号
		public const ushort TMP_KEYCODE_LEFT  = 123;	// VK_LEFT
		/// <summary>
		/// These are macOS virtual key codes for the arrow keys; the key helpers below match
		/// UIKeyboardHidUsage values instead and don't read these constants.
		/// </summary>
		public const ushort TMP_KEYCODE_RIGHT = 124;	// VK_RIGHT
		public const ushort TMP_KEYCODE_DOWN  = 125;	// VK_DOWN
		public const ushort TMP_KEYCODE_UP    = 126;	// VK_UP
		#endregion /* internal value */

		#region LastPathComponent
		/// <summary>
		/// 指定したパスの最後のパスコンポーネントが含まれている文字列を返す LastPathComponentメソッド
		/// 　ファイル名部分のみが必要な場合に使用
		/// </summary>
		/// <param name="path">C#側のパス情報</param>
		/// <returns>nameString　指定したパスの最後のパスコンポーネントが含まれている文字列</returns>
		public static string LastPathComponent(string path) {
		// Returns the text after the last '/', but skips a trailing '/' so that the segment before
		// it is returned. Traced examples: "/a/b.jpg" gives "b.jpg", "/a/b/" gives "b", "abc"
		// gives "abc" and "" gives "". Only "/" itself is returned unchanged by the early exit.
		string nameString;
			if (path == "/") {
				return path;
			}

			string tmpPath = path;
			string pathItem = "";
			
			int wRet = tmpPath.LastIndexOf("/");
			if(-1 < wRet) {
				// 最後の文字以外
				if(wRet + 1 < tmpPath.Length) {
					pathItem = tmpPath.Substring(wRet + 1);
				}
				// 最後の文字が “/” の場合
				else if(wRet + 1 == tmpPath.Length) {
					// wRet2 is the slash before the final one, or -1 if there is none, so the
					// substring spans the characters between them. For "/a/b/", wRet=4 and
					// wRet2=2, giving Substring(3, 1) = "b". For "a/", wRet2=-1 gives Substring(0,
					// 1) = "a".
					int wRet2 = tmpPath.LastIndexOf("/", wRet - 1);
					pathItem = tmpPath.Substring(wRet2 + 1, (wRet - 1) - wRet2);
				}
				// パス情報がルートフォルダ＋１階層目の場合
				if(tmpPath.Split('/').Length == 3) {
					// 最後の文字が “/” の場合
					if(wRet == tmpPath.Length - 1) {
						// 最初の文字が“/”の場合、頭に"/"を付足す
						if(tmpPath.Substring(0,1) == "/") {
							// This is reached only for a rooted single-level folder with a
							// trailing slash. For example, "/a/" splits into "", "a", "" (three
							// parts) and becomes "/a" rather than "a". "/a/b.jpg" also splits into
							// three parts but skips this because it doesn't end with '/'.
							pathItem = "/" + pathItem;
						}
					}
				}
			}
			else {
				// パスが未入力
				pathItem = path;
			}
			nameString = pathItem;

			return nameString;
		}
		#endregion /* LastPathComponent */

		#region StringByAppendingPathComponent
		/// <summary>
        /// 指定したパスと最後のコンポーネントの「NSString」インスタンスを返す StringByAppendingPathComponentメソッド
		/// 　指定したパスの後に、指定したファイル名を付足して返却する場合に使用
		/// </summary>
		/// <param name="str1">パス情報</param>
		/// <param name="str2">コンポーネント情報</param>
		/// <returns>pathResult　str1とstr2を結合したstring文字列</returns>
		public static string StringByAppendingPathComponent(string str1, string str2) {
		// Joins a folder path and the last component of str2 with exactly one '/' between them
		// when str1 doesn't already end with one.
		string pathResult;
		string tmpPath1 = str1;
		string tmpPath2 = str2;

			// どちらかがnull
			if ((tmpPath1 == null || tmpPath2 == null)) {
				// If one argument is null, the other is returned as is, with no slash handling. If
				// both are null, the result is null.
				if(tmpPath1 != null) {
					return tmpPath1;
				}
				return tmpPath2;
			}

			// 2項目をファイル名のみにする。(ファイルパスも受け取るため、str1がファイルパスで、str2がファイル名の場合が存在する)
			tmpPath2 = LastPathComponent(str2);
			// 1項目の最後が'/'以外だった場合
			if(tmpPath1.LastIndexOf("/") != tmpPath1.Length - 1) {
				// The test compares the position of the last '/' with Length-1. For an empty str1
				// both are -1, so no slash is added: ("", "x.jpg") gives "x.jpg". ("/a",
				// "/b/x.jpg") gives "/a/x.jpg", because str2 was first reduced to its last
				// component.
				tmpPath1 += "/";
			}

			pathResult = tmpPath1 + tmpPath2;
			return pathResult;
		}
		#endregion /* StringByAppendingPathComponent */

		#region StringByDeletingLastPathComponent
		/// <summary>
		/// 指定したパスのパス情報を返す StringByDeletingLastPathComponentメソッド
		/// 　指定したパスからファイル名を削除してパス情報を取得したい場合に使用
		/// </summary>
		/// <param name="container">パス情報</param>
		/// <returns>pathString　パス情報を格納した文字列</returns>
		public static string StringByDeletingLastPathComponent(string container) {
			// Keeps everything up to and including the last '/': "/a/b.jpg" gives "/a/", "/a/b/"
			// is returned whole, and a string with no '/' gives "". Unlike LastPathComponent, a
			// trailing slash gets no special treatment.
			var resultString = "";

			int index = container.LastIndexOf("/");
			if (index >= 0)
				resultString = container.Substring(0, index+1);

			return resultString;
		}
		#endregion /* StringByDeletingLastPathComponent */

		#region HasSuffix
		/// <summary>
		/// 指定されたサフィックスで文字列が終了するかどうかを示す値を返す HasSuffixメソッド
		/// 　指定したパス末尾が指定した文字かどうか判定する場合に使用
		/// </summary>
		/// <param name="container">パス情報</param>
		/// <param name="suffix">指定文字</param>
		/// <returns>true:末尾は指定文字, false:末尾は指定文字と不一致</returns>
		public static bool HasSuffix(string container, string suffix) {
			// Only the last occurrence of suffix is checked. ("img.jpg", ".jpg") gives lastIndex
			// 3, and 3+4 == 7, so the result is true. ("img.jpg.bak", ".jpg") gives lastIndex 3,
			// but 3+4 != 11, so the result is false.
			int conLen = container.Length;
			int sufLen = suffix.Length;

			int lastIndex = container.LastIndexOf(suffix);

			// 0文字目で一致した場合 ⇒ containerは、sufixの1文字以上で構成される
			// 最後尾の文字と一致した場合 ⇒ 指定文字で終了している
			if(0 < lastIndex && conLen == (lastIndex + sufLen)) {
				// A match at index 0 fails the 0 < lastIndex test, so a container equal to the
				// suffix, such as ".jpg" with ".jpg", returns false.
				return true; // true ⇒ 末尾は指定文字と一致した場合
			}
			else {
				return false; // false ⇒ 0文字目で一致、末尾が指定文字以外、指定文字を含まない場合
			}
		}
		#endregion /* HasSuffix */

		#region ToNSImage
		/// <summary>
		/// criticalSecMain makes ToNSImage, ToImageFromInfo and ToNSImageForPictBox run one at a
		/// time. Thumbnail and histogram conversions take their own locks, so they never wait on a
		/// main-image conversion or on each other.
		/// </summary>
		static object criticalSecThumb = new object();
		static object criticalSecMain = new object();
		static object criticalSecHisto = new object();

		/// <summary>
		/// SKImageをUIImageにキャストする ToNSImageメソッド
		/// for Other
		/// </summary>
		/// <param name="img">ビットマップデータ</param>
		/// <param name="fileInfo">プロファイルデータ取得用</param>
		/// <returns>画像</returns>
		public static UIImage ToNSImage(SKImage img, ImageFileInfo fileInfo = null) { // not arg lastNSImg
			// The whole conversion, colour-space lookup included, runs under criticalSecMain. The
			// plain ToUIImage result is returned when fileInfo is null, or when getCGColorSpace
			// returns null (for sRGB or an unrecognised profile).
			lock (criticalSecMain) {
				UIImage nsImg = null;

				try {
					nsImg = img.ToUIImage();
					CGColorSpace colorSpace = null;
					CGImage cgImg = null;

					// プロファイルの変換
					if (fileInfo != null) {
						colorSpace = getCGColorSpace(fileInfo);
						if (colorSpace != null) {
							// WithColorSpace yields a CGImage carrying the ICC colour space. The
							// first UIImage is disposed once the new one replaces it, and the
							// temporary colour space and CGImage wrappers are released afterwards.
							cgImg = nsImg.CGImage.WithColorSpace(colorSpace);
							nsImg.Dispose();
							nsImg = new UIImage(cgImg);

							colorSpace.Dispose();
							colorSpace = null;
							cgImg.Dispose();
							cgImg = null;
						}
					}
				}
				catch (Exception ex) {
					// Any failure, including an exception passed on from getCGColorSpace, is
					// logged and turned into a null return, so callers must handle null.
					LanveNorUtility.Log("--Exception occurred:"+ex.Message);
					nsImg = null;
				}
                return nsImg;
			}
		}

		/// <summary>
		/// SKImageをUIImageにキャストする ToNSImageメソッド
		/// for mainmenu
		///  未使用処理
		/// </summary>
		/// <param name="img">ビットマップデータ</param>
		/// <param name="fileInfo">プロファイルデータ取得用</param>
		/// <returns>画像</returns>
		public static SKImage ToImageFromInfo(SKImage img, ImageFileInfo fileInfo = null) { // not arg lastNSImg
			// Runs the same steps as ToNSImage, then converts the UIImage back to SKImage so that
			// the colour-space step can be applied to an SKImage.
			lock (criticalSecMain) {
				// 画像の色装飾
				UIImage nsImg = null;
				SKImage skIng = null;


				try {
					nsImg = img.ToUIImage();
					CGColorSpace colorSpace = null;
					CGImage cgImg = null;

					// プロファイルの変換
					if (fileInfo != null) {
						colorSpace = getCGColorSpace(fileInfo);
						if (colorSpace != null) {
							cgImg = nsImg.CGImage.WithColorSpace(colorSpace);
							nsImg.Dispose();
							nsImg = new UIImage(cgImg);

							colorSpace.Dispose();
							colorSpace = null;
							cgImg.Dispose();
							cgImg = null;
						}
					}
				}
				catch (Exception ex) {
					LanveNorUtility.Log("--Exception occurred:"+ex.Message);
					nsImg = null;
				}
				skIng = null;
				// skIng stays null when the UIImage step failed, so the exception path also
				// returns null.
				if (nsImg != null) {
					skIng = nsImg.ToSKImage() ;
					

				}
                return skIng;
			}
		}


		/// <summary>
		/// SKImageをUIImageにキャストする ToNSImageメソッド
		/// for PictBox
		/// </summary>
		/// <param name="img">ビットマップデータ</param>
		/// <param name="fileInfo">プロファイルデータ取得用</param>
		/// <returns>画像</returns>
		public static UIImage ToNSImageForPictBox(SKImage img, ImageFileInfo fileInfo = null) {
			// Identical to ToNSImage and shares its lock, so picture-box and main conversions
			// don't overlap.
			lock (criticalSecMain) {
				UIImage nsImg = null;

				try {
					nsImg = img.ToUIImage();
					CGColorSpace colorSpace = null;
					CGImage cgImg = null;

					// プロファイルの変換
					if (fileInfo != null) {
						colorSpace = getCGColorSpace(fileInfo);
						if (colorSpace != null) {
							cgImg = nsImg.CGImage.WithColorSpace(colorSpace);
							nsImg.Dispose();
							nsImg = new UIImage(cgImg);

							colorSpace.Dispose();
							colorSpace = null;
							cgImg.Dispose();
							cgImg = null;
						}
					}
				}
				catch (Exception ex) {
					LanveNorUtility.Log("--Exception occurred:"+ex.Message);
					nsImg = null;
				}
                return nsImg;
			}
		}
		
		/// <summary>
		/// プロファイルの変換 getCGColorSpaceメソッド
		/// </summary>
		/// <param name="fileInfo">プロファイルデータ取得用</param>
		public static CGColorSpace getCGColorSpace(ImageFileInfo fileInfo) {
			// Chooses an ICC profile name and builds a CGColorSpace from the matching profile
			// bytes in Const. It returns null for a null fileInfo, for sRGB and for any name not
			// listed. The ToNSImage helpers treat null as "keep the image as converted".
			CGDataProvider dataProvider = null;
			CGColorSpace orgColorSpace = CGColorSpace.CreateDeviceRGB();

			if (fileInfo == null) {
				// デフォルトはsRGB
				return null;
			}

			// 色空間の確認
			String space = "";
			try {
				// 対象画像
				if (fileInfo.FileType == EmFileType.TIFF        ||
					fileInfo.FileType == EmFileType.TIFF_BL     ||
					fileInfo.FileType == EmFileType.TIFF_BL_16  ||
					fileInfo.FileType == EmFileType.TIFF_BL_8) 
				{
					// 画家設定値で変更されることがあるため
					String wOption = PreferenceManager.getSPhotoproXMLFileStringValue("Preference/X3FColorSpace");
					// If the preference is missing or isn't a number, TryParse leaves converted at
					// 0. The file's own ICC description is then used, the same as an explicit
					// setting of 0.
					int converted = 0;
					Int32.TryParse(wOption, out converted);

					// Only the TIFF variants read the preference. For example, "3" forces
					// "AdobeRGB(1998)" whatever the file says. Values outside 0–4 fall back to
					// "sRGB", which produces no colour space.
					switch (converted) {
					case 0: // 画家設定sRGB/ADOBE-RGB
						fileInfo.IfdInfo.getTagValue(EmTagID.TAGID_EP_ICCPROFILE_DESCRIPTION, ref space);
						break;
					case 1: // 常にsRGB
						space = "sRGB";
						break;
					case 2: // 常にApple-RGB
						space = "AppleRGB";
						break;
					case 3: // 常にADOBE-RGB
						space = "AdobeRGB(1998)";
						break;
					case 4: // 常にROMM-RGB
						space = "ROMM RGB";
						break;
					default:
						space = "sRGB"; // パラメータ指定なし時のデフォルトはsRGB
						break;
					}
				}
				// 左記以外
				else {
					// 各tif/psd/jpg画像の設定値
					fileInfo.IfdInfo.getTagValue(EmTagID.TAGID_EP_ICCPROFILE_DESCRIPTION, ref space);
				}

				// The names must match exactly, spacing and case included. No preference value
				// selects "Colormatch RGB", so it can only come from a file's own ICC description.
				switch (space) {
					case "sRGB":
						dataProvider = null;
						break;
					case "AppleRGB":
						dataProvider = new CGDataProvider(Const.ICCProfile_AppleRGB, 0, Const.ICCProfile_AppleRGB.Length);
						break;
					case "AdobeRGB(1998)":
						dataProvider = new CGDataProvider(Const.ICCProfile_AdobeRGB, 0, Const.ICCProfile_AdobeRGB.Length);
						break;
					case "Colormatch RGB":
						dataProvider = new CGDataProvider(Const.ICCProfile_ColorMatchRGB, 0, Const.ICCProfile_ColorMatchRGB.Length);
						break;
					case "ROMM RGB":
						dataProvider = new CGDataProvider(Const.ICCProfile_ROMMRGB, 0, Const.ICCProfile_ROMMRGB.Length);
						break;
					default:
						dataProvider = null;
						break;
				}
				// sRGB and any unmatched name leave dataProvider null, so no colour space is built
				// and the image stays as SkiaSharp produced it.
				if (dataProvider == null) {
					return null;
				}
				// CreateIccData builds the colour space from the provider's profile bytes. The
				// ToNSImage helpers dispose the returned colour space after tagging the image.
				return CGColorSpace.CreateIccData(dataProvider.CopyData());
			}
			catch (Exception ex) {
				// Exceptions go on to the caller; the ToNSImage helpers catch and log them.
				throw ex;
			}
			finally {
				// The provider is released after both the profile return and the null return.
				if (dataProvider != null) {
					dataProvider.Dispose();
					dataProvider = null;
				}
				if (orgColorSpace != null) {
					orgColorSpace.Dispose();
					orgColorSpace = null;
				}
			}
		}

		#endregion /* ToNSImage */

		#region ToNSColor
		/// <summary>
		/// This メソッド mac範囲色取得処理
		/// </summary>
		/// <param name="color"></param>
		/// <returns></returns>
		public static UIColor ToNSColor (Microsoft.Maui.Graphics.Color color) {
			// MAUI Color channels are already in the 0–1 range that UIColor expects, so they are
			// only narrowed to float; for example, (1.0, 0.5, 0, 1) passes through unchanged.
			return new UIColor ((float)color.Red, (float)color.Green, (float)color.Blue, (float)color.Alpha);
		}
		#endregion /* ToNSColor */

		#region ToNSFont
		/// <summary>
		/// This メソッド Mac輝度取得処理
		/// </summary>
		/// <param name="font"></param>
		/// <returns></returns>
		public static UIFont ToNSFont (Microsoft.Maui.Font font) {
			// UIFont.FromName returns null when no installed font has that family name, and this
			// method passes that null on.
			return UIFont.FromName (font.Family, (float)font.Size);
		}
		#endregion /* ToNSFont */

		#region ToCGSize
		public static CoreGraphics.CGSize ToCGSize (Microsoft.Maui.Graphics.Size size) {
			// Copies width and height unchanged; no unit conversion is applied.
			return new CoreGraphics.CGSize (size.Width, size.Height);
		}
		#endregion /* ToCGSize */

		#region ToCGRect
		public static CoreGraphics.CGRect ToCGRect (Microsoft.Maui.Graphics.Rect rect) {
			return new CoreGraphics.CGRect (rect.X, rect.Y, rect.Width, rect.Height);
		}
		#endregion /* ToCGRect */

		/// <summary>
		/// Name of ToNSImageForThumb
		/// サムネイル表示用
		/// </summary>
		/// <param name="img"></param>
		/// <returns></returns>
		public static UIImage ToNSImageForThumb(SKImage img) {
			// Uses its own lock, so thumbnail conversions can run alongside a main-image
			// conversion. No colour profile is applied, and a failure is logged and returned as
			// null.
			lock(criticalSecThumb) {
				UIImage nsImg = null;
				try {
					nsImg = img.ToUIImage();
				}
				catch (Exception ex) {
					LanveNorUtility.Log("--Exception occurred:"+ex.Message);
					nsImg = null;
				}
                return nsImg;
			}
		}

		/// <summary>
		/// Name of ToNSImageForHisto
		/// ヒストグラム表示用
		/// </summary>
		/// <param name="img"></param>
		/// <returns></returns>
		public static UIImage ToNSImageForHisto(SKImage img) {
			// Same as the thumbnail helper but with a separate histogram lock, so histogram and
			// thumbnail conversions don't block each other.
			lock(criticalSecHisto) {
				UIImage nsImg = null;
				try {
					nsImg = img.ToUIImage();
				}
				catch (Exception ex) {
					LanveNorUtility.Log("--Exception occurred:"+ex.Message);
					nsImg = null;
				}
                return nsImg;
			}
		}

		#region Point
		public static CoreGraphics.CGPoint Point (CoreGraphics.CGPoint pt) {
			// The cast to int truncates toward zero, so (3.7, -1.2) becomes (3, -1); the float
			// cast then stores the whole number back.
			return new CoreGraphics.CGPoint ((float)(int)pt.X, (float)(int)pt.Y);
		}
		#endregion /* Point */

		#region SizeF
		public static CoreGraphics.CGSize SizeF (CoreGraphics.CGSize size) {
			// Returns a copy with identical values and no rounding, unlike Point and Rectangle.
			return new CoreGraphics.CGSize (size.Width, size.Height);
		}
		#endregion /* SizeF */

		#region RectangleF
		public static CoreGraphics.CGRect RectangleF (CoreGraphics.CGRect bounds) {
			return new CoreGraphics.CGRect (bounds.X, bounds.Y, bounds.Size.Width, bounds.Size.Height);
		}
		#endregion /* RectangleF */

		#region Rectangle
		public static CoreGraphics.CGRect Rectangle (CoreGraphics.CGRect bounds) {
			// X, Y, Width and Height are each truncated toward zero on their own, so (0.6, 1.9,
			// 10.5, 4.99) becomes (0, 1, 10, 4). For positive values the right edge can move by
			// almost two points.
			return new CoreGraphics.CGRect ((float)(int)bounds.X, (float)(int)bounds.Y, (float)(int)bounds.Width, (float)(int)bounds.Height);
		}
		#endregion /* Rectangle */

		#region DrawRectangle
		public static void DrawRectangle (UIColor c, float x, float y, float width, float height) {
			// Strokes into whichever UIKit graphics context is current, so it has to run inside a
			// drawing pass such as a view's Draw. The line width is the UIBezierPath default.
			CoreGraphics.CGRect frame = new CGRect(x, y, width, height);
			c.SetStroke ();
			UIBezierPath.FromRect (frame).Stroke ();
		}
		#endregion /* DrawRectangle */

		#region FillRectangle
		public static void FillRectangle (UIColor c, CoreGraphics.CGRect bounds) {
			// Sets the fill colour of the current graphics context and fills the rectangle; like
			// DrawRectangle, it needs an active drawing context.
			c.SetFill ();
			UIBezierPath.FromRect (bounds).Fill ();
		}
		#endregion /* FillRectangle */

		#region SetupResourceTxt
		/// <summary>
		/// 引数のView上のTxtProp情報に設定されているTXTIDに合致するtxt情報をDataFont.xmlから取得し、
		/// 合致した情報をテキストにプロパティからcsにバインドする
		/// </summary>
		/// <param name="views"></param>
		/// <returns></returns>
		public static void SetupResourceTxt(UIView[] views) {
			// Labels and buttons in the array are localised in place; other view types are
			// skipped, and subviews aren't visited. Each lookup result supplies the text, font and
			// colour.
			StringTxtData ctrlStrTxtData;
			UIFont ctrlFont;

			foreach(UIView view in views) {
				ctrlStrTxtData = null;
				if(view is UILabel) {
					UILabel label = (UILabel)view;
					ctrlFont = null;
					
					// Only labels whose text holds the "E_STR" resource key are localised; other
					// labels, and labels with no text, are left unchanged.
					if(label.Text != null && label.Text.IndexOf("E_STR") >= 0) {
						ctrlStrTxtData = Utility.GetStringTxt4Control(label.Text);
					}

					if(ctrlStrTxtData != null && ctrlStrTxtData.TextID != null) {
						// 検品申請
						if(ctrlStrTxtData.TextID.Equals("05027")) {
							// The "05027" text drops by 2 points once it exceeds 21 characters, so
							// a 12-point font with 25 characters becomes 10-point. If
							// UIFont.FromName finds no such family, ctrlFont stays null and the
							// normal font path below is used.
							if(ctrlStrTxtData.Text.Length > 21) {
								ctrlFont = UIFont.FromName(ctrlStrTxtData.StringFont.Family, (float)(ctrlStrTxtData.StringFont.Size - 2.0d));
							}
						}
						
						label.Text  = ctrlStrTxtData.Text;
						if( ctrlFont != null) {
							label.Font = ctrlFont;
						}
						else {
							// A null family in the looked-up font falls back to Verdana 10, and to
							// the 10-point system font if Verdana can't be loaded.
							if(ctrlStrTxtData.StringFont.Family == null) {
								UIFont fontTemp = UIFont.FromName("Verdana", 10);
								if (fontTemp == null) {
									fontTemp = UIFont.SystemFontOfSize(10);
								}
								label.Font = fontTemp;
							}
							else {
								label.Font  = ToNSFont(ctrlStrTxtData.StringFont);
							}
						}
						// The colour is applied whichever font branch was taken.
						label.TextColor = ToNSColor(ctrlStrTxtData.StringColor);
					}
				}
				if(view is UIButton) {
					UIButton button = (UIButton)view;
					ctrlFont = null;

					// Unlike labels, every button title is looked up, with no "E_STR" pre-check. A
					// null lookup result leaves the button as it is.
					ctrlStrTxtData = Utility.GetStringTxt4Control(button.Title(UIControlState.Normal));
					if(ctrlStrTxtData != null ) {
						// These key comparisons read the title before SetTitle replaces it below;
						// done after that call, they would compare the translated text instead of
						// the key. For the detail button, text of 31–35 characters shrinks the
						// font by 3 points and longer text by 3.5, so a 13-point font with 33
						// characters becomes 10-point.
						if(button.Title(UIControlState.Normal).Equals("E_STR_ABOUTDLG_DETAIL")) {
							if(ctrlStrTxtData.Text.Length > 35) {
								ctrlFont = UIFont.FromName(ctrlStrTxtData.StringFont.Family, (float)(ctrlStrTxtData.StringFont.Size - 3.5d));
							}
							else if(ctrlStrTxtData.Text.Length > 30) {
								ctrlFont = UIFont.FromName(ctrlStrTxtData.StringFont.Family, (float)(ctrlStrTxtData.StringFont.Size - 3.0d));
							}
						}
						// The licence button shrinks by 1.5 points past 26 characters, and the
						// review-open button by 1.5 points past 64 characters.
						if(button.Title(UIControlState.Normal).Equals("E_STR_ABOUTDLG_LICENCE")) {
							if(ctrlStrTxtData.Text.Length > 26) {
								ctrlFont = UIFont.FromName(ctrlStrTxtData.StringFont.Family, (float)(ctrlStrTxtData.StringFont.Size - 1.5d));
							}
						}
						if(button.Title(UIControlState.Normal).Equals("E_STR_PREFERENCE_SCP_REVIEW_OPEN")) {
							if(ctrlStrTxtData.Text.Length > 64) {
								ctrlFont = UIFont.FromName(ctrlStrTxtData.StringFont.Family, (float)(ctrlStrTxtData.StringFont.Size - 1.5d));
							}
						}

						if(ctrlStrTxtData != null) {
							// The attributed title carries the font and colour and, once set, is
							// what UIKit displays for the Normal state; the plain title is set as
							// well.
							button.SetTitle(ctrlStrTxtData.Text, UIControlState.Normal);
							UIStringAttributes attributes = new UIStringAttributes();
							if( ctrlFont != null) {
								attributes.Font = ctrlFont;
							}
							else {
								if(ctrlStrTxtData.StringFont.Family == null) {
									UIFont fontTemp = UIFont.FromName("Verdana", 10);
									if (fontTemp == null) {
										fontTemp = UIFont.SystemFontOfSize(10);
									}
									attributes.Font = fontTemp;
								}
								else {
									attributes.Font  = ToNSFont(ctrlStrTxtData.StringFont);
								}
							}
							attributes.ForegroundColor = ToNSColor(ctrlStrTxtData.StringColor);
							NSAttributedString attributedTitle = new NSAttributedString(ctrlStrTxtData.Text, attributes);
							button.SetAttributedTitle(attributedTitle, UIControlState.Normal);
						}
					}
				}
			}
		}
		#endregion /* SetupResourceTxt */


		#region FILE属性変更下請け関数
		/// <summary>
		/// ファイル／ディレクトリがロック(ChgMod S-R R-R R-R/変更不可)状態かどうか
		/// </summary>
		/// <param name="sPath">ファイル／ディレクトリのフルパス</param>
		/// <param name="retAttr">属性の一部または全体を格納用</param>
		/// <returns>true: ロックされている, false: ロックされていない</returns>
		public static bool IsFileDirLocked (string sPath, ref NSFileAttributes retAttr) {
			// A path counts as locked when the immutable flag is set or the POSIX owner-write bit
			// (0b10000000, octal 200) is clear. Permissions 0444 give 292 & 128 = 0, so locked;
			// 0644 gives 420 & 128 = 128, so unlocked. The attributes are handed back through
			// retAttr for the caller to reuse.
			retAttr = NSFileManager.DefaultManager.GetAttributes(sPath);
			// When GetAttributes yields null, the path is reported as not locked and retAttr stays
			// null.
			if (retAttr == null) {
				// 属性不明
				return false;
			}

			short? brireRel = retAttr.PosixPermissions;
			if ( (retAttr.Immutable == true) || 
				((brireRel != null) && ((brireRel & (int)0b10000000) == 0)) ) {
				// ロックされている
				return true;
			}
			// ロック解除中
			return false;
		}
		/// <summary>
		/// ファイル／ディレクトリがロック(ChgMod S-R R-R R-R/変更不可)状態かどうか
		/// </summary>
		/// <param name="sPath">ファイル／ディレクトリのフルパス</param>
		/// <returns>true: ロックされている, false: ロックされていない</returns>
		public static bool IsFileDirLockedWrite (string sPath) {
			// Applies the same test as IsFileDirLocked without handing back the attributes.
			NSFileAttributes attr = NSFileManager.DefaultManager.GetAttributes(sPath);
			if (attr == null) {
				// 属性不明
				return false;
			}
			short? brireRel = attr.PosixPermissions;
			if ( (attr.Immutable == true) || 
				((brireRel != null) && ((brireRel & (int)0b10000000) == 0)) ) {
				// ロックされている
				return true;
			}
			// ロック解除中
			return false;
		}
		/// <summary>
		/// ファイル／ディレクトリの属性を、ロック(Immutable && ChgMod 4-4-4/変更不可能)から解除(R-W～/変更可)する
		/// </summary>
		/// <param name="sPath">ファイル／ディレクトリのフルパス</param>
		/// <param name="retOrgAttr">_GetAttributesで入手した属性オブジェクト（元に戻す時に使用）</param>
		/// <returns>true: 属性をよみしめた, false: 変更の必要がなかった</returns>
		public static bool UnlockFileDir (string sPath, ref NSFileAttributes retOrgAttr) {
			// Clears the immutable flag and sets the owner-write bit in a single SetAttributes
			// call, and only if either needs changing. For example, permissions 0444 (292) become
			// 0644 (420).
			bool bNeedChange = false;

			retOrgAttr = NSFileManager.DefaultManager.GetAttributes(sPath);

			if (retOrgAttr != null) {
				short? brireRel = retOrgAttr.PosixPermissions;
				bool? bIMM = retOrgAttr.Immutable;
				if (bIMM != null) {
					if (retOrgAttr.Immutable == true) {
						retOrgAttr.Immutable = false;
						// ロックされている
						bNeedChange = true;
					}
				}
				if (brireRel != null) {
					if ((brireRel & (int)0b10000000) == 0) {
						retOrgAttr.PosixPermissions = (short)(brireRel | (int)0b10000000);
						// ロックされている
						bNeedChange = true;
					}
				}
				// bNeedChange is returned even if SetAttributes fails. True therefore means an
				// unlock was attempted, not that it succeeded; a failure is only logged.
				if (bNeedChange) {
				NSError err = null;
					if ( !NSFileManager.DefaultManager.SetAttributes(retOrgAttr, sPath, ref err)) {
						LanveNorUtility.Log(" failed to unlock[1] sPath="+sPath+", err="+err);
					}
					else {
						LanveNorUtility.Log(" unlocked[1] sPath="+sPath);
					}
					// どうやら、呼出し元は(属性が格納された)NSFileAttributesのインスタンスで
					// class PBFile.Properties.cs の参照を保持している様だ
					// よって、子のクラスで変更を加えると、呼出し元でも自動で属性情報が更新されてしまうので、戻に戻しておく
					retOrgAttr.PosixPermissions = brireRel;
					retOrgAttr.Immutable = bIMM;
				}
			}
			return bNeedChange;
		}

		/// <summary>
		/// 環境により属性変更が行われない環境がある為、リトライするときの関数
		/// </summary>
		/// <param name="sPath">ディレクトリパス</param>
		/// <param name="item">ディレクトリ/fileのCtmListViewItemがわたってくる</param>
		/// <param name="attr">ディレクトリ/fileのNSFileAttributes</param>
		/// <returns>true: 属性の再設定に成功, false: 失敗またはitemがnull</returns>
		private static bool RetryLock(string sPath, CtmListViewItem item,NSFileAttributes attr) {
			// Returns false and does nothing when item is null. Otherwise it reads the file's mark
			// tag and writes the same value back into the image header. It then applies attr to
			// sPath a second time and reports only the result of that second SetAttributes.
			bool bRetResult = false;
			if(item != null) {
				bool retval = false;
				int bRet = -1;
				uint value = 0;

				retval = FileIOUtility.getFileTagMarkValue(item.imageFileInfoItem.imageFileInfo, ref value);
				EmTagID extagid = FileIOUtility.setFileTagMarkValue(item.imageFileInfoItem.imageFileInfo, value);
				// A zero tag id from setFileTagMarkValue skips the header write, and bRet stays -1
				// in the log.
				if( extagid != 0 ) {
					Ifd ifdInfo = BusinessLogic.SetIfdTagHead((uint)extagid, value);
					bRet = (int)MainProcess.getInstance().setImageHeaderInfo(item.imageFileInfoItem.imageFileInfo, ifdInfo);
				}
				LanveNorUtility.Log("   re-set Mark(get=" + retval +", set="+ value + ") --- return "+ bRet);

				NSError err = null;
				bRetResult = NSFileManager.DefaultManager.SetAttributes(attr, sPath, ref err);
				if ( !bRetResult) {
					LanveNorUtility.Log("   failed to retry lock/unlock[2] sPath="+sPath+", err="+err);
				}
			}
			return bRetResult;
		}

		/// <summary>
		/// ファイル／ディレクトリの属性を反転させる
		/// </summary>
		/// <param name="sPath">ファイル／ディレクトリのフルパス</param>
		/// <returns>true: 反転処理を実施した, false: sPathの属性が取得できなかった</returns>
		public static bool ToggleLockFileDir (string sPath, CtmListViewItem item) {
			// Returns false only when the attributes can't be read; otherwise it returns true,
			// even if both the set and the retry fail. item.Lock changes only after a successful
			// set or retry.
			LanveNorUtility.Log(" ToggleLockFileDir("+sPath+", ...) --- in");
			NSFileAttributes attr = NSFileManager.DefaultManager.GetAttributes(sPath);
			if (attr == null) {
				LanveNorUtility.Log(" ToggleLockFileDir("+sPath+", ...) --- return false");
				return false;
			}
			short? brireRel = attr.PosixPermissions;

			NSError err = null;
			// Uses the same locked test as IsFileDirLocked, so the toggle direction agrees with
			// what that method reports.
			if (attr.Immutable == true || 
					(brireRel != null && (brireRel & (int)0b10000000) == 0b00000000) ) {
				// ロックされている ⇒ ロック解除
				attr.Immutable = false;
				if (brireRel != null) {
					// OR sets the owner-write bit. If only the immutable flag was set, the bit is
					// already on and the permissions are unchanged.
					attr.PosixPermissions = (short)(brireRel | (int)0b10000000);
				}
				bool bRet = NSFileManager.DefaultManager.SetAttributes(attr, sPath, ref err);
				if ( !bRet ) {
					LanveNorUtility.Log("  failed to unlock[2] sPath="+sPath+", err="+err);
					// On failure, the retry rewrites the image header mark and then tries the same
					// attributes again.
					bRet = RetryLock(sPath, item, attr);
					LanveNorUtility.Log("  retry end [bRet="+bRet+"]");
				}
				else if (item != null) {
					// This success log is written only when an item was passed.
					LanveNorUtility.Log("  unlocked[2] sPath="+sPath);
				}
				// ロック解除された時は、item の属性を書き換える
				if(bRet && item != null ) {
					item.Lock = false;
				}
			}
			else {
				// ロック解除中 ⇒ ロック
				attr.Immutable = true;
				if (brireRel != null) {
					// In this branch the owner-write bit is known to be set, so XOR clears it:
					// 0644 (420) ^ 128 = 292, which is 0444. Locking therefore sets both the
					// immutable flag and a read-only owner permission.
					attr.PosixPermissions = (short)(brireRel ^ (int)0b10000000);
				}
				bool bRet = NSFileManager.DefaultManager.SetAttributes(attr, sPath, ref err);
				if ( !bRet ) {
					LanveNorUtility.Log("  failed to lock[2] sPath="+sPath+", err="+err);
					bRet = RetryLock(sPath, item, attr);
					LanveNorUtility.Log("  retry end [bRet="+bRet+"]");
				}
				else {
					LanveNorUtility.Log("  locked[2] sPath="+sPath);
				}
				// ロックされた時は、item の属性を書き換える
				if(bRet && item != null ) {
					item.Lock = true;
				}
			}
			LanveNorUtility.Log(" ToggleLockFileDir("+sPath+", ...) --- return true");
			return true;
		}
		#endregion /* FILE属性変更下請け関数 */

		#region NSEvent
		/// <summary>
		/// Name of CountChar
		/// String型引数の文字列でChar型引数の文字を数える
		/// </summary>
		/// <param name="s"></param>
		/// <param name="c"></param>
		/// <returns></returns>
		public static int CountChar(String s, char c) {
			// Counts by removing every occurrence and comparing lengths: ("/a/b/c", '/') gives 6 -
			// 3 = 3.
			return s.Length - s.Replace(c.ToString(), "").Length;
		}

        #region 押下キー矢印方向
        /// <summary>
        /// 押下キー方向利用定数
        /// </summary>
        public enum enumKeyDirection {
            /// <summary>
            /// Values start at 1, so UP to RIGHT are 1–4. NON_KEYUP, 5, is the result for anything
            /// that isn't an arrow key pressed without modifiers.
            /// </summary>
            UP = 1,
            DOWN,
            LEFT,
            RIGHT,
            NON_KEYUP,
        };
        
		/// <summary>
		///  押下処理矢印列挙
		/// </summary>
		/// <param name="PressesEvent"></param>
		/// <returns></returns>
        public static enumKeyDirection checkButtonDownDirection(UIPressesEvent theEvent) {
            // Any held Shift, Command, Option, Caps Lock or Control makes the result NON_KEYUP, so
            // Shift+Right doesn't count as Right.
            enumKeyDirection eRet = enumKeyDirection.NON_KEYUP;
            // 修飾キー押下を除外
            if (IsNonKeyModifier(theEvent) == false) {
                return eRet;
            }
            // これまでの押下キーのリストを取得し最後に押されたキーを取得
            // ※ 注記:MacbookPro TouchBer有で上矢印が HOMEキーとして認識された為、下記処理で矢印キー判定を行う
            UIKeyboardHidUsage pressKeyCode = (theEvent.AllPresses.ToArray()).Last().Key.KeyCode;
            switch (pressKeyCode) {
                case UIKeyboardHidUsage.RightArrow:
                    eRet = enumKeyDirection.RIGHT;
                    break;
                case UIKeyboardHidUsage.LeftArrow:
                    eRet = enumKeyDirection.LEFT;
                    break;
                case UIKeyboardHidUsage.DownArrow:
                    eRet = enumKeyDirection.DOWN;
                    break;
                case UIKeyboardHidUsage.UpArrow:
                    eRet = enumKeyDirection.UP;
                    break;
                default:
                    break;
            }
            return eRet;
        }
		/// <summary>
		/// codeを引数のKyeCodeに置き換えとflagsを置き換えると前記処理を同様のKeyCode矢印列挙取得メソッドへ移行
		/// </summary>
		/// <param name="code"></param>
		/// <param name="flags"></param>
		/// <returns></returns>
        public static enumKeyDirection checkButtonDownDirection(long code, long flags) {
            // Same mapping as the event overload, but the caller supplies the raw HID usage code
            // and modifier bits. These are cast straight to UIKeyboardHidUsage and
            // UIKeyModifierFlags.
            enumKeyDirection eRet = enumKeyDirection.NON_KEYUP;
            // 修飾キー押下を除外
            if (IsNonKeyModifier(flags) == false) {	// [KeyCodeはuint64] ###MONOMOD 対象
                return eRet;
            }
            // これまでの押下キーのリストを取得し最後に押されたキーを取得
            // ※ 注記:MacbookPro TouchBer有で上矢印が HOMEキーとして認識された為、下記処理で矢印キー判定を行う
            UIKeyboardHidUsage pressKeyCode = (UIKeyboardHidUsage)code;
            switch (pressKeyCode) {
                case UIKeyboardHidUsage.RightArrow:
                    eRet = enumKeyDirection.RIGHT;
                    break;
                case UIKeyboardHidUsage.LeftArrow:
                    eRet = enumKeyDirection.LEFT;
                    break;
                case UIKeyboardHidUsage.DownArrow:
                    eRet = enumKeyDirection.DOWN;
                    break;
                case UIKeyboardHidUsage.UpArrow:
                    eRet = enumKeyDirection.UP;
                    break;
                default:
                    break;
            }
            return eRet;
        }

		/// <summary>
		/// event引数に修飾キーが入っていないかチェック
		/// 
		/// </summary>
		/// <param name="theEvent"></param>
		/// <returns></returns>
        public static bool IsNonKeyModifier (UIEvent theEvent) {
            // Returns true only when none of Shift, Command, Alternate, AlphaShift (Caps Lock) and
            // Control is set. Other flags, such as NumericPad, don't affect the result.
            bool bRet = false;
            UIKeyModifierFlags ekind = theEvent.ModifierFlags; 
            //
            //###MONOMOD:キー追加
            if ((ekind & UIKeyModifierFlags.Shift) != UIKeyModifierFlags.Shift)  {
				if ((ekind & UIKeyModifierFlags.Command) != UIKeyModifierFlags.Command) {
					if ((ekind & UIKeyModifierFlags.Alternate) != UIKeyModifierFlags.Alternate) {
						if ((ekind & UIKeyModifierFlags.AlphaShift) != UIKeyModifierFlags.AlphaShift) {	// Caps.キー
							if ((ekind & UIKeyModifierFlags.Control) != UIKeyModifierFlags.Control) {
								// 通常押下キー＝非修飾キー(≒修飾キー除外)
								bRet = true;
							}
						}
					}
				}
			}
            return bRet;
        }

		/// <summary>
		/// 修飾キー押下を除外
		/// </summary>
		/// <param name="flags"></param>
		/// <returns></returns>
        public static bool IsNonKeyModifier (long flags) {
            // Same check on a raw flag value: flags equal to UIKeyModifierFlags.Shift return
            // false, while 0 returns true.
            bool bRet = false;
            UIKeyModifierFlags ekind = (UIKeyModifierFlags)flags; 
            //
            
            //###MONOMOD:キー追加
            if ((ekind & UIKeyModifierFlags.Shift) != UIKeyModifierFlags.Shift)  {
				if ((ekind & UIKeyModifierFlags.Command) != UIKeyModifierFlags.Command) {
					if ((ekind & UIKeyModifierFlags.Alternate) != UIKeyModifierFlags.Alternate) {
						if ((ekind & UIKeyModifierFlags.AlphaShift) != UIKeyModifierFlags.AlphaShift) {	// Caps.キー
							if ((ekind & UIKeyModifierFlags.Control) != UIKeyModifierFlags.Control) {
								// 通常押下キー＝非修飾キー(≒修飾キー除外)
								bRet = true;
							}
						}
					}
				}
			}
            return bRet;
        }
        #endregion
		#endregion /* NSEvent */

		/// <summary>
		/// Name of GetIconForPath
		/// 第一引数にurlPath情報が渡され、urlPath情報からファイルのアイコンを取得する
		/// maui独自の処理
		/// </summary>
		/// <param name="url"></param>
		/// <param name="bFirst"></param>
		/// <returns></returns>
        private static UIImage GetIconForPath(NSUrl url,bool bFirst) {
            // A new UIDocumentInteractionController is created on each call just to read the icons
            // for url. bFirst chooses the first or the last icon, and an empty icon list gives
            // null.
            var file = new UIDocumentInteractionController();
				file.Url = url;
				if(bFirst) {
					// "iconView"に、DocumentInteractionControllerから取得したアイコンに変更
					return file.Icons.FirstOrDefault();
				}
				else {
					return file.Icons.LastOrDefault();
				}
        }

		/// <summary>
		/// Name of GetVolumes
		/// maui独自の処理
		/// </summary>
		private static IEnumerable<NSUrl> GetVolumes() {
			// These keys ask GetMountedVolumes for name, local, ejectable and removable properties
			// along with each volume URL; the option skips hidden volumes.
			var obj = new NSObject[] {
				NSUrl.VolumeNameKey,
				NSUrl.VolumeIsLocalKey,
				NSUrl.VolumeIsEjectableKey,
				NSUrl.VolumeIsRemovableKey,
			};
			var arr = NSArray.FromObjects(obj);
			var urls = NSFileManager.DefaultManager.GetMountedVolumes(arr, NSVolumeEnumerationOptions.SkipHiddenVolumes);
			// As an iterator, this runs the volume query each time the result is enumerated, and
			// writes each path to the console before filtering. "/home", "/net" and any path
			// starting with "/Network" or "/private" are dropped.
			foreach (var url in urls) {
				var path = url.RelativePath;
				Console.WriteLine("[debug] NSUtility.GetVolumes() [" + path + "]");
				if (path == "/home" || path == "/net" || path.StartsWith("/Network") || path.StartsWith("/private")) {
					continue;
				}
				yield return url;
			}
		}

		/// <summary>
		/// Name of GetVolumesStr
		/// maui独自の処理
		/// </summary>
		public static IEnumerable<string> GetVolumesStr() {
			// Lazy like GetVolumes; it yields the RelativePath of each volume that passed the
			// filter.
			var urls = GetVolumes();
			foreach (var url in urls) {
				yield return url.RelativePath;
			}
		}

		/// <summary>
		/// Name of GetDisplayName
		/// maui独自の処理
		/// </summary>
		/// <param name="path"></param>
		public static string GetDisplayName(string path) {
			// Returns the file manager's display name for the path, which can differ from the last
			// path component.
			return NSFileManager.DefaultManager.DisplayName(path);
		}

		/// <summary>
		/// Name of UIImage2ImageSource
		/// maui独自の処理
		/// </summary>
		public static ImageSource UIImage2ImageSource(UIImage uiImage) {
			if (uiImage != null) {
				// The stream factory runs whenever MAUI loads the source and re-encodes the image
				// to PNG each time, so uiImage must not be disposed while the ImageSource is in
				// use. A null image gives a null source.
				return ImageSource.FromStream(() => uiImage.AsPNG().AsStream());
			}
			return null;
		}

		/// <summary>
		/// Name of GetImageSource
		/// maui独自の処理
		/// </summary>
		public static ImageSource GetImageSource(string path) {
			var orgImage = UIImage.FromFile(path);
			if (orgImage != null) {
				var nsSize = new CoreGraphics.CGSize() {
					Width = 48,
					Height = 48,
				};
				// Scale resizes to exactly 48×48 without keeping the aspect ratio, so a 96×48
				// image is squeezed to 48×48. A path that UIImage.FromFile can't load leads to a
				// null source.
				orgImage = orgImage.Scale(nsSize);
			}
			return UIImage2ImageSource(orgImage);
		}

		/// <summary>
		/// Name of GetChildDirUrl
		/// maui独自の処理
		/// </summary>
		/// <param name="parentPath"></param>
		/// <returns></returns>
		public static IEnumerable<NSUrl> GetChildDirUrl(string parentPath) {
			bool isDir = false;
			// Only an existing directory is listed; a missing path or a file returns null. Every
			// non-hidden entry is returned, files as well as folders, and the NSError from the
			// listing isn't inspected.
			if (NSFileManager.DefaultManager.FileExists(parentPath, ref isDir) && isDir) {
				// 下位フォルダ
				var parentUrl = new NSUrl(parentPath, isDir);
				NSError err;
				return NSFileManager.DefaultManager.GetDirectoryContent(parentUrl, null, NSDirectoryEnumerationOptions.SkipsHiddenFiles, out err);
			}
			return null;
		}

		/// <summary>
		/// Name of GetChildDirPath
		/// maui独自の処理
		/// </summary>
		/// <param name="parentPath"></param>
		/// <returns></returns>
		public static IEnumerable<string> GetChildDirPath(string parentPath) {
			// The iterator defers the lookup until enumeration starts; a null from GetChildDirUrl
			// becomes an empty sequence.
			var urls = GetChildDirUrl(parentPath);
			if (urls == null) {
				yield break;
			}
			foreach (var url in urls) {
				yield return url.RelativePath;
			}
		}

		#region maui view position control
		public static void SetFrameOrigin(Microsoft.Maui.Controls.View view, CoreGraphics.CGPoint pos) {
			// The MAUI overloads reach the native view through Handler.PlatformView, so the
			// handler must already exist. A platform view that isn't a UIView becomes null and the
			// call does nothing.
			SetFrameOrigin(view.Handler.PlatformView as UIKit.UIView, pos);
		}

		public static void SetFrameOrigin(UIKit.UIView view, CoreGraphics.CGPoint pos) {
			if (view != null) {
				// Frame is in the superview's coordinates; only the origin changes, and the
				// current size is kept.
				view.Frame = new CoreGraphics.CGRect(pos, view.Frame.Size);
			}
		}

		public static void SetFrameSize(Microsoft.Maui.Controls.View view, CoreGraphics.CGSize size) {
			SetFrameSize(view.Handler.PlatformView as UIKit.UIView, size);
		}

		public static void SetFrameSize(UIKit.UIView view, CoreGraphics.CGSize size) {
			if (view != null) {
				view.Frame = new CoreGraphics.CGRect(view.Frame.Location, size);
			}
		}

		public static void SetBoundsOrigin(Microsoft.Maui.Controls.View view, CoreGraphics.CGPoint pos) {
			SetBoundsOrigin(view.Handler.PlatformView as UIKit.UIView, pos);
		}

		public static void SetBoundsOrigin(UIKit.UIView view, CoreGraphics.CGPoint pos) {
			if (view != null) {
				// Changing the bounds origin shifts what the view shows inside itself rather than
				// moving the view; the size is kept.
				view.Bounds = new CoreGraphics.CGRect(pos, view.Bounds.Size);
			}
		}

		public static void SetBoundsSize(Microsoft.Maui.Controls.View view, CoreGraphics.CGSize size) {
			SetBoundsSize(view.Handler.PlatformView as UIKit.UIView, size);
		}

		public static void SetBoundsSize(UIKit.UIView view, CoreGraphics.CGSize size) {
			if (view != null) {
				// Only the bounds size changes; the bounds origin, and so any content offset,
				// stays as it was.
				view.Bounds = new CoreGraphics.CGRect(view.Bounds.Location, size);
			}
		}

		public static void AddSubView(Microsoft.Maui.Controls.View view, UIKit.UIView subview) {
			var ctrl = view.Handler.PlatformView as UIKit.UIView;
			if (ctrl != null) {
				ctrl.AddSubview(subview);
			}
		}

		public static void AddSubView(Microsoft.Maui.Controls.View view, Microsoft.Maui.Controls.View subview) {
			var ctrl = view.Handler.PlatformView as UIKit.UIView;
			// The subview is added only when both sides have a native UIView.
			var sub = subview.Handler.PlatformView as UIKit.UIView;
			if (ctrl != null && sub != null) {
				ctrl.AddSubview(sub);
			}
		}

		public static void AddSubviews(Microsoft.Maui.Controls.View view, UIKit.UIView[] subviews) {
			var ctrl = view.Handler.PlatformView as UIKit.UIView;
			if (ctrl != null) {
				ctrl.AddSubviews(subviews);
			}
		}

		public static void AddSubviews(Microsoft.Maui.Controls.View view, Microsoft.Maui.Controls.View[] subviews) {
			var ctrl = view.Handler.PlatformView as UIKit.UIView;
			var list = new List<UIKit.UIView>();
			// Children without a native UIView are skipped. Nothing is added when none remain or
			// the parent has no UIView.
			foreach (var i in subviews) {
				var sub = i.Handler.PlatformView as UIKit.UIView;
				if (sub != null) {
					list.Add(sub);
				}
			}
			if (ctrl != null && list.Count > 0) {
				ctrl.AddSubviews(list.ToArray());
			}
		}

		public static void RemoveFromSuperview(Microsoft.Maui.Controls.View view, bool bDisposeSubviews = false) {
			RemoveFromSuperview(view.Handler.PlatformView as UIKit.UIView, bDisposeSubviews);
		}

		public static void RemoveFromSuperview(UIKit.UIView view, bool bDisposeSubviews = false) {
			if (view != null) {
				// With bDisposeSubviews, each direct subview is detached and disposed first. The
				// view itself is only detached here, never disposed.
				if (bDisposeSubviews && view.Subviews != null) {
					foreach (var i in view.Subviews) {
						i.RemoveFromSuperview();
						i.Dispose();
					}
				}
				view.RemoveFromSuperview();
			}
		}

		public static void FlashScrollIndicators(Microsoft.Maui.Controls.ScrollView target) {
			// The null-conditional handler access makes this a no-op for a scroll view without a
			// handler, unlike the other MAUI overloads.
			UIScrollView scrollview = target.Handler?.PlatformView as UIScrollView;
			if (scrollview != null) {
				scrollview.FlashScrollIndicators();
			}
		}
		#endregion /* maui view position control */

	}
}
