namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// 現像処理定数クラス
    /// </summary>
    public class ClassImageProcessingConst
    {
        /// <summary>
        /// 証明書用文字列
        /// </summary>
        public const string sCertificationCharacter = "SFiogvmeaon";

        /// <summary>
        /// サーフェイスマネージャ DLLファイル名
        /// </summary>
        public const string sDllFileNameSurface = "SurfaceManager.dylib";

        /// <summary>
        /// サーフェイスマネージャ DLL未検出メッセージ
        /// </summary>
        public const string sDllFileNameSurfaceNotException = "SurfaceManager.dll Not Found";

        /// <summary>
        /// 証明書用文字列サイズ
        /// </summary>
        public static int iCertificationCharacterSize = 128;

        /// <summary>
        /// 文字列変換式
        /// </summary>
        public static int iGetEncodingCode = 0;

        /// <summary>
        /// 配列のコピーの開始位置
        /// </summary>
        public static int iByteArrayCopyStartIndex = 0;
        /// <summary>
        /// 配列のコピーの終了文字列の終了位置
        /// </summary>
        public static int iByteArrayCopyEndIndex   = 11;

        /// <summary>
        /// 現像処理バージョン 7
        /// </summary>
        public static ulong ulProcessVersionF7 = 0x00000000;
        /// <summary>
        /// 現像処理バージョン 7N
        /// </summary>
        public static ulong ulProcessVersionF7N = 0x100000000;
        /// <summary>
        /// 現像処理バージョン 13
        /// </summary>
        public static ulong ulProcessVersionF13B = 0x0001000000000000;
        /// <summary>
        /// 現像処理バージョン 13-4m
        /// </summary>
        public static ulong ulProcessVersionF13M4 = 0x0001000100000000;
        /// <summary>
        /// 現像処理バージョン 13-4sm
        /// </summary>
        public static ulong ulProcessVersionF13M4S = 0x0001000100010000;
        /// <summary>
        /// 現像処理バージョン 13-5m
        /// </summary>
        public static ulong ulProcessVersionF13M5 = 0x0001000200000000;
        /// <summary>
        /// 現像処理バージョン 13-5m2
        /// </summary>
        public static ulong ulProcessVersionF13M5S = 0x0001000200010000;
        /// <summary>
        /// 現像処理バージョン 13-5a
        /// </summary>
        public static ulong ulProcessVersionF13M5A = 0x0001000300000000;
        /// <summary>
        /// 現像処理バージョン 13-5a2
        /// </summary>
        public static ulong ulProcessVersionF13M5X1 = 0x0001000300010000;
        /// <summary>
        /// 現像処理バージョン 13-5a4(DP2Xのみ)
        /// </summary>
        public static ulong ulProcessVersionF13M5X2 = 0x0001000300020000;
        /// <summary>
        /// 現像処理バージョン 20-5m
        /// </summary>
        public static ulong ulProcessVersionF20M5 = 0x0002000000000000;
        /// <summary>
        /// 現像処理バージョン 20-5m2
        /// </summary>
        public static ulong ulProcessVersionF20M5_2 = 0x0002000000010000;
        /// <summary>
        /// 現像処理バージョン 20-5m3
        /// </summary>
        public static ulong ulProcessVersionF20M5_3 = 0x0002000000020000;
        /// <summary>
        /// 現像処理バージョン 20-6m
        /// </summary>
        public static ulong ulProcessVersionDP20M6 = 0x0002000100000000;
        /// <summary>
        /// 現像処理バージョン 20-6m2
        /// </summary>
        public static ulong ulProcessVersionDP20M6_2 = 0x0002000100010000;
        /// <summary>
        /// 現像処理バージョン 23-7m
        /// </summary>
        public static ulong ulProcessVersionF23M7 = 0x0003000000000000;
        /// <summary>
        /// 現像処理バージョン TIGER INFO
        /// </summary>
        public static ulong ulProcessVersionTiger = 0x0004000000000000;
        /// <summary>
        /// 現像処理バージョン TIFF16
        /// </summary>
        public static ulong ulProcessVersionTIFF16 = 0xfffe000000000000;
        /// <summary>
        /// 現像処理バージョン JPEGTIFF8
        /// </summary>
        public static ulong ulProcessVersionJPEGTIFF8 = 0xffff000000000000;

        /// <summary>
        /// 現像処理バージョン Illegal
        /// </summary>
        public static ulong ulProcessVersionILLEGAL = 0xffffffffffffffff;

        /// <summary>
        /// メジャーバージョン マスク
        /// </summary>
        public static ulong ulMajorVersionMask = 0xffff000000000000;
        /// <summary>
        /// マイナーバージョン マスク
        /// </summary>
        public static ulong ulMajorMinorVersionMask = 0xffffffff00000000;

        /// <summary>
        /// メジャーバージョン 7
        /// </summary>
        public static ulong ulMajorVersionF7 = ulProcessVersionF7 & ulMajorVersionMask;
        /// <summary>
        /// メジャーバージョン 13
        /// </summary>
        public static ulong ulMajorVersionF13 = ulProcessVersionF13B & ulMajorVersionMask;
        /// <summary>
        /// メジャーバージョン 20
        /// </summary>
        public static ulong ulMajorVersionF20DP20 = ulProcessVersionF20M5 & ulMajorVersionMask;
        /// <summary>
        /// メジャーバージョン 23
        /// </summary>
        public static ulong ulMajorVersionF23 = ulProcessVersionF23M7 & ulMajorVersionMask;
        /// <summary>
        /// Fieldプレゼントビット数 0S
        /// </summary>
        public static int ulFieldPresents0SBit = 0;
        /// <summary>
        /// Fieldプレゼント数 0E
        /// </summary>
        public static int ulFieldPresents0EBit = 31;
        /// <summary>
        /// Fieldプレゼントビット数 1S
        /// </summary>
        public static int ulFieldPresents1SBit = 32;
        /// <summary>
        /// Fieldプレゼント数 1E
        /// </summary>
        public static int ulFieldPresents1EBit = 63;
        /// <summary>
        /// Fieldプレゼントビット数 2S
        /// </summary>
        public static int ulFieldPresents2SBit = 64;
        /// <summary>
        /// Fieldプレゼント数 2E
        /// </summary>
        public static int ulFieldPresents2EBit = 95;
        /// <summary>
        /// Fieldプレゼントビット数 3S
        /// </summary>
        public static int ulFieldPresents3SBit = 96;
        /// <summary>
        /// Fieldプレゼント数 3E
        /// </summary>
        public static int ulFieldPresents3EBit = 127;

        /// <summary>
        /// 画像ファイルのヘッダサイズ
        /// </summary>
        public static int iBMPHeaderOffset = 54;

        /// <summary>
        /// SD1 第一世代PGMファイルブートバージョン
        /// </summary>
        public static float fSD1_FWVersion_1stGen = 0.47f;

        /// <summary>
        /// SD1 第二世代PGMファイルブートバージョン
        /// </summary>
        public static float fSD1_FWVersion_2ndGen = 1.03f;

        /// <summary>
        /// SD1 第三世代PGMファイルブートバージョン
        /// </summary>
        public static float fSD1_FWVersion_3rdGen = 1.04f;

        /// <summary>
        /// DP2m 第一世代PGMファイルブートバージョン
        /// </summary>
        public static float fDP2m_FWVersion_1stGen = 1.00f;

        /// <summary>
        /// DP2m 第二世代PGMファイルブートバージョン
        /// </summary>
        public static float fDP2m_FWVersion_2ndGen = 1.01f;

        /// <summary>
        /// リッチメモリー　歪曲曲収差用SurfaceSize
        /// </summary>
        public static int NEED_TO_USE_SURFACE_SIZE = 0xE4E1C0;

        /// <summary>
        /// リッチメモリー　歪曲曲収差用SurfaceSize　高速処理
        /// </summary>
        public static int NEED_TO_USE_SURFACE_SIZE_QUICK = 0x300000;

        /// <summary>
        /// SD9の品名
        /// </summary>
        public const string sCammodelF7_SD9                 = "DORTANEX SD9";
        /// <summary>
        /// SD10の品名
        /// </summary>
        public const string sCammodelF7N_SD10               = "DORTANEX SD10";
        /// <summary>
        /// SD14の品名
        /// </summary>
        public const string sCammodelF13B_SD14              = "DORTANEX SD14";
        /// <summary>
        /// DP1の品名
        /// </summary>
        public const string sCammodelF13M4_DP1              = "DORTANEX DP1";
        /// <summary>
        /// DP1sの品名
        /// </summary>
        public const string sCammodelF13M4_DP1s             = "DORTANEX DP1S";
        /// <summary>
        /// SD15の品名
        /// </summary>
        public const string sCammodelF13M5A_SD15            = "DORTANEX SD15";
        /// <summary>
        /// DP1Xの品名
        /// </summary>
        public const string sCammodelF13M5A_DP1x            = "DORTANEX DP1X";
        /// <summary>
        /// DP2Xの品名
        /// </summary>
        public const string sCammodelF13M5A_DP2x            = "DORTANEX DP2X";
        /// <summary>
        /// DP2の品名
        /// </summary>
        public const string sCammodelF13M5_DP2              = "DORTANEX DP2";
        /// <summary>
        /// DP2sの品名
        /// </summary>
        public const string sCammodelF13M5_DP2s             = "DORTANEX DP2S";
        /// <summary>
        /// SD1の品名
        /// </summary>
        public const string sCammodelF20M5_SD1              = "DORTANEX SD1";
        /// <summary>
        /// SD1 Merrillの品名
        /// </summary>
        public const string sCammodelF20M5_SD1Merrill       = "DORTANEX SD1 Merrill";
        /// <summary>
        /// DP1 Merrillの品名
        /// </summary>
        public const string sCammodelDP20M6_DP1Merrill      = "DORTANEX DP1 Merrill";
        /// <summary>
        /// DP2 Merrillの品名
        /// </summary>
        public const string sCammodelDP20M6_DP2Merrill      = "DORTANEX DP2 Merrill";
        /// <summary>
        /// DP3 Merrillの品名
        /// </summary>
        public const string sCammodelDP20M6_DP3Merrill      = "DORTANEX DP3 Merrill";
        /// <summary>
        /// 未定
        /// </summary>
        public const string sCammodelF23_TBD                = "F23_TBD";
    }
}
