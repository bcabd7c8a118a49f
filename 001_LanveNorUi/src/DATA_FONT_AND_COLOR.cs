/*
 * Plain structs carrying a font name handle, its size and an RGBA colour, and alert texts for up
 * to four buttons and a checkbox, with results returned in retCode and bCheck.
 */
using System;

namespace LanveNor.Ui
{
	public struct DATA_FONT_AND_COLOR
	{
		public nint hNSMutableStringFontName;	// フォント名
		public double fontSize;					// フォントサイズ
		public double attributeColorR;
		public double attributeColorG;
		public double attributeColorB;
		public double attributeColorA;
	}

	public struct DATA_FOR_NSAlert
	{
		public string MessageText;
		public string InformativeText;
		public string BtnTitle1;
		public string BtnTitle2;
		public string BtnTitle3;
		public string BtnTitle4;
		public string ChkTitle;
		public long retCode;	// [Out] アラートダイアログ操作結果
		public bool bCheck;		// [io] チェックボックス状態
	}
};
