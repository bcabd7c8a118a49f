/*
 * Stores the guide window's bounds and its palette display flags as preferences under the DispGuid
 * group. Each window edge is its own integer key. The histogram, guide and info on/off flags share
 * the single key PaletteState as bits 0, 1 and 2. The flag properties work through uiPaletteState,
 * so each flag setter does one read and one write of that key and keeps the other bits. Nothing is
 * cached; every access goes to PreferenceManager.
 */
using LanveNor.Manager.PreferenceManager;
using System;

namespace LanveNor.Ui.Common
{
    /// <summary>
    /// Guideのプリファレンス
    /// </summary>
    public static class GuidePreference
    {
        /// <summary>
        /// ヒストグラムを表示している状態をマスク	
        /// </summary>
        private const UInt32 uiHistMask = 0x00000001;
        /// <summary>
        /// ガイドを表示している状態をマスク
        /// </summary>
        private const UInt32 uiGuideMask = 0x00000002;
        /// <summary>
        /// 情報を表示している状態をマスク
        /// </summary>
        private const UInt32 uiInfoMask = 0x00000004;

        /// <summary>
        /// ヒストグラムを表示している状態をマスクで落としている
        /// </summary>
        private const UInt32 uiHistMaskDrop = 0xFFFFFFFE;
        /// <summary>
        /// ガイドを表示している状態をマスクで落としている
        /// </summary>
        private const UInt32 uiGuideMaskDrop = 0xFFFFFFFD;
        /// <summary>
        /// 情報を表示している状態をマスクで落としている
        /// </summary>
        private const UInt32 uiInfoMaskDrop = 0xFFFFFFFB;

        /// <summary>
        /// ウィンドウ左側
        /// </summary>
        public static int iWindowLeft
        {
            get
            {
                // The four edges are independent keys. Nothing checks that left is below right or
                // top is below bottom.
                return PreferenceManager.getSPhotoproXMLFileIntValue("DispGuid/WindowLeft");
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("DispGuid/WindowLeft", value.ToString());
            }
        }

        /// <summary>
        /// ウィンドウ上部
        /// </summary>
        public static int iWindowTop
        {
            get
            {
                return PreferenceManager.getSPhotoproXMLFileIntValue("DispGuid/WindowTop");
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("DispGuid/WindowTop", value.ToString());
            }
        }

        /// <summary>
        /// ウィンドウ右側
        /// </summary>
        public static int iWindowRight
        {
            get
            {
                return PreferenceManager.getSPhotoproXMLFileIntValue("DispGuid/WindowRight");
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("DispGuid/WindowRight", value.ToString());
            }
        }

        /// <summary>
        /// ウィンドウ下部
        /// </summary>
        public static int iWindowBottom
        {
            get
            {
                return PreferenceManager.getSPhotoproXMLFileIntValue("DispGuid/WindowBottom");
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("DispGuid/WindowBottom", value.ToString());
            }
        }




        /// <summary>
        /// パレット状態
        /// </summary>
        public static UInt32 uiPaletteState
        {
            get
            {
                // The stored int is cast to UInt32. In the default unchecked context a negative
                // stored number wraps instead of throwing, so -1 becomes 0xFFFFFFFF and reads as
                // all three flags on.
                return (UInt32)PreferenceManager.getSPhotoproXMLFileIntValue("DispGuid/PaletteState");
            }
            set
            {
                // Written as the decimal text of the unsigned value, so state 5 is stored as "5".
                PreferenceManager.setSPhotoproXMLFileValue("DispGuid/PaletteState", value.ToString());
            }
        }


        /// <summary>
        /// ヒストグラムのドロップダウン
        /// </summary>
        public static HistCmbIdxEnum eHistCmbIdx
        {
            get
            {
                // The cast does not validate, so any stored integer becomes a HistCmbIdxEnum
                // value.
                return (HistCmbIdxEnum)PreferenceManager.getSPhotoproXMLFileIntValue("DispGuid/HistCmbIdx");
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("DispGuid/HistCmbIdx", ((int)value).ToString());
            }
        }

        /// <summary>
        /// ヒストグラム表示(ON/OFF)
        /// </summary>
        public static Boolean bHistStatus
        {
            get
            {
                // Bit 0 decides this flag. State 5 (binary 101) gives true here and also in
                // bInfoStatus, but false in bGuideStatus.
                if ((uiPaletteState & uiHistMask) == uiHistMask)
                {
                    return true;
                }
                return false;
            }
            set
            {
                // Each branch reads uiPaletteState once and writes it back once, changing only bit
                // 0. From 7, clearing gives 7 & 0xFFFFFFFE = 6, with guide and info still on.
                if (value == true)
                {
                    uiPaletteState |= uiHistMask;					// ビットを立てる
                }
                else
                {
                    uiPaletteState &= uiHistMaskDrop;				// マスクしてビットを消す
                }
            }
        }




        /// <summary>
        /// ガイド表示(ON/OFF)
        /// </summary>
        public static Boolean bGuideStatus
        {
            get
            {
                // Bit 1 decides this flag, so state 6 (binary 110) gives true.
                if ((uiPaletteState & uiGuideMask) == uiGuideMask)
                {
                    return true;
                }
                return false;
            }
            set
            {
                // Setting from 5 gives 5 | 2 = 7, and clearing from 7 gives 7 & 0xFFFFFFFD = 5.
                // The histogram and info bits are unchanged.
                if (value == true)
                {
                    uiPaletteState |= uiGuideMask;					// ビットを立てる
                }
                else
                {
                    uiPaletteState &= uiGuideMaskDrop;				// マスクしてビットを消す
                }
            }
        }




        /// <summary>
        /// 情報表示(ON/OFF)
        /// </summary>
        public static Boolean bInfoStatus
        {
            get
            {
                // Bit 2 decides this flag, so state 4 gives true and state 3 gives false.
                if ((uiPaletteState & uiInfoMask) == uiInfoMask)
                {
                    return true;
                }
                return false;
            }
            set
            {
                // Clearing from 7 gives 7 & 0xFFFFFFFB = 3, leaving histogram and guide on.
                // Setting from 3 gives 3 | 4 = 7.
                if (value == true)
                {
                    uiPaletteState |= uiInfoMask;					// ビットを立てる
                }
                else
                {
                    uiPaletteState &= uiInfoMaskDrop;				// マスクしてビットを消す
                }
            }
        }
    }
}
