/*
 * Helpers for MAUI controls on iOS. A recursive pass swaps each supported control's text, color
 * and font for data looked up by the control's current text. A bitmap-to-UIImage conversion runs
 * under a shared lock and logs and returns null on failure. A layout extension checks one radio
 * button by index, and image extensions write PNG files under a tmp folder built from the user
 * profile, application-support constants and the process name.
 */
using System;
using System.Runtime.CompilerServices;
using Foundation;
using SkiaSharp;
using SkiaSharp.Views.iOS;
using UIKit;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using LanveNor.Common;

using Path = System.IO.Path;
using Font = Microsoft.Maui.Font;
using Color = Microsoft.Maui.Graphics.Color;
using FileIOManager = LanveNor.Manager.FileIOManager;

namespace LanveNor.Ui.Control;



public class MAUIUtility
{
 public static void WriteLine(
     string msg,
     [CallerMemberName] string memberName = "",
     [System.Runtime.CompilerServices.CallerFilePath] string filePath = "",
     [System.Runtime.CompilerServices.CallerLineNumber] int lineNumber = 0)
    {
    }


/// <summary>
/// Walks the layout's direct children and uses each control's current Title or Text as the lookup
/// key. When the lookup returns null the control keeps its text and styling. The type tests run in
/// order and the first match wins, so a child matching several types is handled only by its
/// earliest branch. Children of any other type are skipped.
/// </summary>
public static void SetupResourceTxt(Layout layout)
    {
        foreach (var child in layout.Children)
        {
            CtmRadioButton? t;
            // The as-cast yields null for any other type, which sends the child on to the later
            // tests.
            if ((t = child as CtmRadioButton) != null)
            {
                var str = Ui.Utilities.Utility.GetStringTxt4Control(t.Title);
                if (str != null)
                {
                    Font font = str.StringFont;
                    Color color = str.StringColor;
                    t.Title = str.Text;
                    t.StringColor = color;
                    t.StringFont = font;
                }
            }
            else if (child is CtmOvalRadioButton t2)
            {
                var str = Ui.Utilities.Utility.GetStringTxt4Control(t2.Title);
                if (str != null)
                {
                    Font font = str.StringFont;
                    Color color = str.StringColor;
                    t2.Title = str.Text;
                    t2.StringColor = color;
                    t2.StringFont = font;
                }
            }
            else if (child is Microsoft.Maui.Controls.Label t3)
            {
                var str = Ui.Utilities.Utility.GetStringTxt4Control(t3.Text);
                if (str != null)
                {
                    t3.Text = str.Text;
                    t3.TextColor = str.StringColor;
                    t3.FontFamily = str.StringFont.Family;
                    t3.FontSize = str.StringFont.Size;
                }
            }
            else if (child is Microsoft.Maui.Controls.Button t4)
            {
                var str = Ui.Utilities.Utility.GetStringTxt4Control(t4.Text);
                if (str != null)
                {
                    t4.Text = str.Text;
                    t4.TextColor = str.StringColor;
                    t4.FontFamily = str.StringFont.Family;
                    t4.FontSize = str.StringFont.Size;
                }
            }
            else if (child is Microsoft.Maui.Controls.Entry t5)
            {
                // An Entry gets its text and font replaced but keeps its own TextColor.
                var str = Ui.Utilities.Utility.GetStringTxt4Control(t5.Text);
                if (str != null)
                {
                    t5.Text = str.Text;
                    t5.FontFamily = str.StringFont.Family;
                    t5.FontSize = str.StringFont.Size;
                }
            }
            else if (child is Microsoft.Maui.Controls.Layout t6)
            {
               // Nested layouts are processed depth-first, so one call on the root styles the
               // whole tree.
               SetupResourceTxt(t6);
            }
        }
    }


    /// <summary>
    /// All callers share one static lock, so only one conversion runs at a time. A failed
    /// conversion is logged and returns null, and callers must handle that null.
    /// </summary>
    public static UIImage BitmapToUIImage(SKBitmap bmp)
    {
        lock (criticalSecRuler)
        {
            UIKit.UIImage ui = null;
            try
            {
                ui = bmp.ToUIImage();
            }
            catch (Exception e)
            {
                LanveNorUtility.Log("--Exception occurred:" + e.Message, false);
                return null;
            }

            return ui;

        }

    }

    //クラス変数宣言
    private static object criticalSecRuler = new object();

}


/// <summary>
/// Extension for selecting a radio button by child index.
/// </summary>
public static class LayoutExtention
{
    public static void SelectCell(this Microsoft.Maui.Controls.Layout matrix, int idx)
    {

        // An out-of-range index, such as 3 with three children or -1, does nothing.
        if (0 <= idx && idx < matrix.Children.Count)
        {
            // A child at that index that is not a RadioButton is left alone, and no button is ever
            // unchecked here.
            if (matrix.Children[idx] is Microsoft.Maui.Controls.RadioButton btn)
            {
                btn.IsChecked = true;
            }
        }
    }
}


public static class ImageExtention
{
    /// <summary>
    /// Passes the image straight to the file IO utility's own debug save.
    /// </summary>
    public static void DebugSave(this SKImage image, string filename)
    {
        FileIOManager.FileIOUtility.DebugSave(image, filename);
    }

    /// <summary>
    /// Writes the UIImage as PNG under the tmp folder; an existing file of that name is
    /// overwritten.
    /// </summary>
    public static void DebugSave(this UIKit.UIImage image, string filename)
    {

        static NSUrl GetImageFilePath(string filename)
        {
            // The profile folder and the two directory constants are joined by plain
            // concatenation, so the constants must carry their own separators. Only the process
            // name goes through Path.Combine, and the tmp constant and filename are appended after
            // it.
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) +
                                    Const.LIBRALY_DIRECTORY +
                                    Const.APP_SUPPORT_DIRECTORY, LanveNorUtility.ExeProcessname.sExeProcessName) + Const.TMP_DIRECTORY + "/" + filename;


            // The false argument marks the URL as a file, not a directory.
            var filePath = new NSUrl(path, false);
            return filePath;
        }

        var path = GetImageFilePath(filename); // フルパス
        // With atomically true, the PNG data is written to a temporary file and then moved into
        // place.
        image.AsPNG().Save(path, true); // PNG形式で保存
    }

    /// <summary>
    /// Builds the same path and writes the same way as the UIImage DebugSave.
    /// </summary>
    public static void SaveAsPNG(this UIKit.UIImage image, string filename)
    {

        static NSUrl GetImageFilePath(string filename)
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) +
                                    Const.LIBRALY_DIRECTORY +
                                    Const.APP_SUPPORT_DIRECTORY, LanveNorUtility.ExeProcessname.sExeProcessName) + Const.TMP_DIRECTORY + "/" + filename;


            var filePath = new NSUrl(path, false);
            return filePath;
        }

        var path = GetImageFilePath(filename); // フルパス
        image.AsPNG().Save(path, true); // PNG形式で保存
    }

    public static void SaveAsPNG(this SKImage image, string filename)
    {
        // Converts with the SkiaSharp iOS extension outside the lock that BitmapToUIImage takes,
        // then saves through the UIImage overload.
        SaveAsPNG(image.ToUIImage(), filename);
    }
}
