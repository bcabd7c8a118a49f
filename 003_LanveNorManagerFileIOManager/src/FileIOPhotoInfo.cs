/*
 * Works out the shooting date text for an image from its tag table, picking the tag by file type
 * and version. FOVb files below version 0x040000 (see CanSppaSelect) hold a number in the
 * property-list TIME tag, which is read as seconds added to a fixed base DateTime. Newer FOVb
 * files, and JPEG and TIFF, use DATETIMEORIGINAL. Every other type uses DATETIME. After the locked
 * lookup, any result shaped like "a:b:c time" has its first two colons turned into slashes.
 */
using LanveNor.Common;
using System;
using System.Drawing.Imaging;

namespace LanveNor.Manager.FileIOManager
{
    public class FileIOPhotoInfo
    {
        #region 撮影日時取得

        private static object syncObject0 = new object();
        /// <summary>
        /// 撮影日付の取得
        /// </summary>
        /// <param name="imageFileInfo">取得イメージ情報</param>
        /// <returns>撮影日時</returns>
        public static string GetPhotoInfoShootingDate(ImageFileInfo imageFileInfo)
        {
            string ShootingDate = "";
            // The lock is on a static object, so tag lookups from all threads and all
            // ImageFileInfo instances are serialized. The format rewrite below runs outside the
            // lock.
            lock (syncObject0)
            {
                //撮影日付の取得
                EmTagID tagID = EmTagID.TAG_PROP_TIME;

                if (imageFileInfo.FileType == EmFileType.FOVb)
                {
                    // CanSppaSelect is false when imageFileInfo.version is below
                    // uiX3FileVersion0400, so only older FOVb files take this property-list
                    // branch.
                    if (CanSppaSelect(imageFileInfo) == false)
                    {
                        // プロパティリストから取得
                        tagID = EmTagID.TAG_PROP_TIME;

                        imageFileInfo.getTagValue(tagID, ref ShootingDate);

                        // 64位bで取ってきた数字を1970/1/1を基準に2037/12/31までの範囲でしか扱えない日付に逆算する
                        // ※これは仕様
                        DateTime defDt = new DateTime(1970, 1, 1);
                        // The tag text is parsed as a number of seconds and added to defDt. For
                        // example, "86400" adds exactly one day to the base. DateTime.ToString
                        // formats with the current culture, so the colon pattern further down
                        // usually does not apply to this result.
                        double dVal = 0;
                        // 文字列の数値としてdoubleに変換する
                        LanveNorUtility.doubleParse(ShootingDate, out dVal);
                        // 1970/1/1に逆算対象となる値を加算して撮影日時とする
                        ShootingDate = defDt.AddSeconds(dVal).ToString();
                    }
                    else
                    {
                        // データ情報から取得
                        tagID = EmTagID.TAG_DATETIMEORIGINAL;
                        imageFileInfo.getTagValue(tagID, ref ShootingDate);
                    }
                }
                else if ((imageFileInfo.FileType == EmFileType.JPEG) || (imageFileInfo.FileType == EmFileType.TIFF))
                {
                    // データ情報から取得
                    tagID = EmTagID.TAG_DATETIMEORIGINAL;

                    imageFileInfo.getTagValue(tagID, ref ShootingDate);
                }
                else
                {
                    // File types other than FOVb, JPEG and TIFF fall back to the plain DATETIME
                    // tag.
                    tagID = EmTagID.TAG_DATETIME;

                    imageFileInfo.getTagValue(tagID, ref ShootingDate);
                }
            }

            //撮影日付の変換
            string pattern = null;
            pattern = "^([0-9]+):([0-9]+):([0-9]+) ([0-9:]+)$";
            // Only a whole string made of three colon-separated digit groups, one space and a run
            // of digits and colons matches. For example, "2:3:4 05:06:07" becomes "2/3/4
            // 05:06:07". Anything else, including an empty string when no tag was found, is
            // returned as read.
            if (System.Text.RegularExpressions.Regex.IsMatch(ShootingDate, pattern))
            {
                ShootingDate = System.Text.RegularExpressions.Regex.Replace(ShootingDate, pattern, "$1/$2/$3 $4");
            }

            return ShootingDate;
        }
        #endregion

        /// <summary>
        /// 画像の情報を参照するようにするためにはバージョン情報が0x040000以上のものしか使用できない
        /// </summary>
        /// <param name="imageFileInfo"></param>
        /// <returns></returns>
        public static bool CanSppaSelect(ImageFileInfo imageFileInfo)
        {
            // A version equal to the threshold counts as new. uiX3FileVersion0400 is a public
            // static field that is not readonly, so changing it shifts this split for every
            // caller.
            return imageFileInfo.version >= uiX3FileVersion0400;
        }

        /// <summary>
        /// 画像の情報を参照するようにするためにはバージョン情報が0x040000以上のものしか使用できない
        /// </summary>
        public static uint uiX3FileVersion0400 = 0x040000;
    }
}
