/*
 * Maps between property tag IDs and their text names in both directions by scanning a fixed table
 * of ID/name pairs. Each lookup returns the first matching row and fills the ref argument. When
 * nothing matches, the lookup returns NOT_EXIST and leaves the ref argument as it was.
 */
using LanveNor.Common;
using System;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// X3Iタグ変換クラスです。
    /// X3Fタグ変換クラスを継承しています。
    /// </summary>
    /// 
    internal class X3ITagIdTable : X3FTagIdTable
    {
        #region Field
        /// <summary>
        /// タグIDとタグ名が記録された配列です。  
        /// </summary>
        private object[,] idNameArray = {
           {(uint)EmTagID.TAG_PROP_AEMODE,"AEMODE"},
           {(uint)EmTagID.TAG_PROP_AFMODE,"AFMODE"},
           {(uint)EmTagID.TAG_PROP_APERTURE,"APERTURE"},
           {(uint)EmTagID.TAG_PROP_AP_DESC,"AP_DESC"},
           {(uint)EmTagID.TAG_PROP_BRACKET,"BRACKET"},
           {(uint)EmTagID.TAG_PROP_BURST,"BURST"},
           {(uint)EmTagID.TAG_PROP_CAMMANUF,"CAMMANUF"},
           {(uint)EmTagID.TAG_PROP_CAMMODEL,"CAMMODEL"},
           {(uint)EmTagID.TAG_PROP_CAMNAME,"CAMNAME"},
           {(uint)EmTagID.TAG_PROP_CAMSERIAL,"CAMSERIAL"},
           {(uint)EmTagID.TAG_PROP_CM_DESC,"CM_DESC"},
           {(uint)EmTagID.TAG_PROP_COLORSPACE,"COLORSPACE"},
           {(uint)EmTagID.TAG_PROP_CONT_DESC,"CONT_DESC"},
           {(uint)EmTagID.TAG_PROP_DARKTEMP,"DARKTEMP"},
           {(uint)EmTagID.TAG_PROP_DRIVE,"DRIVE"},
           {(uint)EmTagID.TAG_PROP_EXPCOMP,"EXPCOMP"},
           {(uint)EmTagID.TAG_PROP_EXPNET,"EXPNET"},
           {(uint)EmTagID.TAG_PROP_EXPTIME,"EXPTIME"},
           {(uint)EmTagID.TAG_PROP_FIRMVERS,"FIRMVERS"},
           {(uint)EmTagID.TAG_PROP_FLASH,"FLASH"},
           {(uint)EmTagID.TAG_PROP_FLASHPOWER,"FLASHPOWER"},
           {(uint)EmTagID.TAG_PROP_FLENGTH,"FLENGTH"},
           {(uint)EmTagID.TAG_PROP_FLEQ35MM,"FLEQ35MM"},
           {(uint)EmTagID.TAG_PROP_FOCUS,"FOCUS"},
           {1048633,"FPGAVERS"},
           {(uint)EmTagID.TAG_PROP_IMAGEBOARDID,"IMAGEBOARDID"},
           {(uint)EmTagID.TAG_PROP_IMAGERTEMP,"IMAGERTEMP"},
           {(uint)EmTagID.TAG_PROP_ISO,"ISO"},
           {(uint)EmTagID.TAG_PROP_LENSARANGE,"LENSARANGE"},
           {(uint)EmTagID.TAG_PROP_LENSFRANGE,"LENSFRANGE"},
           {(uint)EmTagID.TAG_PROP_LENSMODEL,"LENSMODEL"},
           {(uint)EmTagID.TAG_PROP_PMODE,"PMODE"},
           {(uint)EmTagID.TAG_PROP_RESOLUTION,"RESOLUTION"},
           {(uint)EmTagID.TAG_PROP_ROTATION,"ROTATION"},
           {(uint)EmTagID.TAG_PROP_SATU_DESC,"SATU_DESC"},
           {(uint)EmTagID.TAG_PROP_SENSORID,"SENSORID"},
           {(uint)EmTagID.TAG_PROP_SHARP_DESC,"SHARP_DESC"},
           {(uint)EmTagID.TAG_PROP_SHUTTER,"SHUTTER"},
           {(uint)EmTagID.TAG_PROP_SH_DESC,"SH_DESC"},
           {(uint)EmTagID.TAG_PROP_TELECONV,"TELECONV"},
           {(uint)EmTagID.TAG_PROP_TIME,"TIME"},
           {(uint)EmTagID.TAG_PROP_WB_DESC,"WB_DESC"},
           {(uint)EmTagID.TAG_PROP_FLASHEXPCOMP,"FLASHEXPCOMP"}
       };
        #endregion

        #region Method
        /// <summary>
        /// タグId検索メソッド。
        /// </summary>
        /// <param name="tagName">タグ名</param>
        /// <param name="tagId">タグID</param>
        /// <returns>処理結果</returns>
        public EmReturn getTagId(string tagName, ref uint tagId)
        {
            // Length on a rectangular array counts every cell, so dividing by 2 gives the row
            // count. For example, 43 rows give Length 86 and 86 / 2 = 43.
            for (int uiCnt = 0; uiCnt < idNameArray.Length / 2; uiCnt++)
            {
                // The comparison is an exact, case-sensitive string match, so "time" does not find
                // the TIME row.
                if (Convert.ToString(idNameArray[uiCnt, 1]) == tagName)
                {
                    // Most IDs are boxed uint values, but the row written as a bare literal holds
                    // a boxed int. Going through ToString lets both convert to uint the same way.
                    tagId = Convert.ToUInt32(idNameArray[uiCnt, 0].ToString());
                    return EmReturn.OK;
                }
            }
            return EmReturn.NOT_EXIST;
        }

        /// <summary>
        /// タグ名検索メソッド。
        /// </summary>
        /// <param name="tagId">タグID</param>
        /// <param name="tagName">タグ名</param>
        /// <returns>処理結果</returns>
        public EmReturn getTagName(uint tagId, ref string tagName)
        {
            for (int uiCnt = 0; uiCnt < idNameArray.Length / 2; uiCnt++)
            {
                // Convert.ToUInt32 accepts both the boxed uint rows and the boxed int row, so
                // every entry can be matched by ID.
                if (Convert.ToUInt32(idNameArray[uiCnt, 0]) == tagId)
                {
                    tagName = Convert.ToString(idNameArray[uiCnt, 1]);
                    return EmReturn.OK;
                }
            }
            // When no row matches, tagName is not assigned and keeps whatever the caller passed
            // in.
            return EmReturn.NOT_EXIST;
        }
        #endregion
    }
}
