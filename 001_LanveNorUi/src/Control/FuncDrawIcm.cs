using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;

namespace LanveNor.Ui.Control {
  /// <summary>
  /// Draws one image onto a window's DC through StretchDIBits with GDI colour management on,
  /// optionally under a colour space built from a profile file. The window DC is taken in the
  /// constructor and released only by Dispose().
  /// </summary>
  public class FuncDrawIcm : IDisposable {

    [StructLayout(LayoutKind.Sequential)]
    public struct BITMAPINFOHEADER {
      public UInt32 biSize;
      public Int32 biWidth;
      public Int32 biHeight;
      public UInt16 biPlanes;
      public UInt16 biBitCount;
      public BitmapCompressionMode biCompression;
      public UInt32 biSizeImage;
      public Int32 biXPelsPerMeter;
      public Int32 biYPelsPerMeter;
      public UInt32 biClrUsed;
      public UInt32 biClrImportant;

      /// <summary>
      /// サイズ初期化
      /// </summary>
      public void Init() {
        // GDI reads biSize to tell which header layout follows. With this sequential layout
        // Marshal.SizeOf gives 40 bytes (4+4+4+2+2+4+4+4+4+4+4).
        this.biSize = (UInt32)Marshal.SizeOf(this);
      }


    }


    // ICMモード
    const int ICM_OFF = 1;
    const int ICM_ON = 2;

    /// <summary>
    /// Color Space
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct LOGCOLORSPACE {
      /// <summary>
      /// Field order and Pack = 1 follow the Win32 ANSI LOGCOLORSPACE, so signature and version
      /// must stay first even though private. Total size is 5×4 + 36 + 3×4 + 260 = 328 bytes.
      /// </summary>
      UInt32 lcsSignature;
      UInt32 lcsVersinon;

      public UInt32 lcsSize;
      public LogicalColorSpace lcsCSType;
      public GamutMappingIntent lcsIntent;
      public CIEXYZTRIPLE lcsEndpoints;
      public UInt32 lcsGammaRed;
      public UInt32 lcsGammaGreen;
      public UInt32 lcsGammaBlue;

      /// <summary>
      /// 260 narrow characters. DllImport's default ANSI charset binds CreateColorSpace to its ANSI
      /// entry point, which expects this layout.
      /// </summary>
      public fixed byte lcsFilename[260];

      /// <param name="sRGB">sRGB指定</param>
      public LOGCOLORSPACE(bool sRGB) {
        this.lcsSignature = 0x50534F43;	// 'C', 'O', 'S', 'P'
        this.lcsVersinon = 0x0400;			// V4 = 0x0400
        this.lcsSize = (UInt32)Marshal.SizeOf(typeof(LOGCOLORSPACE));
        if (sRGB) {
          // sRGB
          this.lcsCSType = LogicalColorSpace.LCS_sRGB;
        } else {
          // システム指定
          this.lcsCSType = LogicalColorSpace.LCS_WINDOWS_COLOR_SPACE;
        }
        this.lcsIntent = GamutMappingIntent.LCS_GM_GRAPHICS;
        this.lcsEndpoints = new CIEXYZTRIPLE();
        this.lcsGammaRed = 0;
        this.lcsGammaGreen = 0;
        this.lcsGammaBlue = 0;
      }

      /// <summary>
      /// ICMプロファイル指定
      /// </summary>
      /// <param name="filename">ICMプロファイル</param>
      public unsafe LOGCOLORSPACE(string filename) {
        this.lcsSignature = 0x50534F43;	// 'C', 'O', 'S', 'P'
        this.lcsVersinon = 0x0400;			// V4 = 0x0400
        this.lcsSize = (UInt32)Marshal.SizeOf(typeof(LOGCOLORSPACE));
        this.lcsCSType = LogicalColorSpace.LCS_CALIBRATED_RGB;
        this.lcsIntent = GamutMappingIntent.LCS_GM_GRAPHICS;
        this.lcsEndpoints = new CIEXYZTRIPLE();
        this.lcsGammaRed = 0;
        this.lcsGammaGreen = 0;
        this.lcsGammaBlue = 0;
        // Padding with NULs before encoding fills all 260 bytes for short names. Encoding.Default
        // is the system ANSI code page, matching the ANSI entry point. Longer names are cut, and
        // byte 259 is forced to NUL so the string stays terminated. A null filename throws here.
        byte[] buf = Encoding.Default.GetBytes(filename.PadRight(260, '\0'));
        buf[259] = 0;
        for (int i = 0; i < 260; i++) {
          fixed (byte* point = this.lcsFilename) {
            *(point + i) = buf[i];
          }
        }
      }

    }

    /// <summary>
    /// StretchBlt() modes 
    /// </summary>
    public enum StretchBltMode : int {
      // The default
      STRETCH_ANDSCANS = 1,
      STRETCH_DELETESCANS = 3,
      // ORd the default - it's what GDI now actually does.
      STRETCH_ORSCANS = 2,

      // HALFTONE must be used when stretching color bitmaps.
      STRETCH_HALFTONE = 4
    }


    // 後方互換性
    public enum StretchModef : int {
      // The default
      STRETCH_ANDSCANS = 1,
      STRETCH_DELETESCANS = 3,

      // ORd the default - it's what GDI now actually does.
      STRETCH_ORSCANS = 2,

      // HALFTONE must be used when stretching color bitmaps.
      STRETCH_HALFTONE = 4
    }


    /// <summary>
    /// Ternary raster operations
    /// </summary>
    public enum TernaryRasterOperations : int {
      /// <summary>dest = source</summary>
      SRCCOPY = 0x00CC0020, /* dest = source                   */
      /// <summary>dest = source OR dest</summary>
      SRCPAINT = 0x00EE0086, /* dest = source OR dest           */
      /// <summary>dest = source AND dest</summary>
      SRCAND = 0x008800C6, /* dest = source AND dest          */
      /// <summary>dest = source XOR dest</summary>
      SRCINVERT = 0x00660046, /* dest = source XOR dest          */
      /// <summary>dest = source AND (NOT dest )</summary>
      SRCERASE = 0x00440328, /* dest = source AND (NOT dest )   */
      /// <summary>dest = (NOT source)</summary>
      NOTSRCCOPY = 0x00330008, /* dest = (NOT source)             */
      /// <summary>dest = (NOT src) AND (NOT dest) </summary>
      NOTSRCERASE = 0x001100A6, /* dest = (NOT src) AND (NOT dest) */
      /// <summary>dest = (source AND pattern) </summary>
      MERGECOPY = 0x00C000CA, /* dest = (source AND pattern)     */
      /// <summary>dest = (NOT source) OR dest</summary>
      MERGEPAINT = 0x00BB0226, /* dest = (NOT source) OR dest     */
      /// <summary>dest = pattern</summary>
      PATCOPY = 0x00F00021, /* dest = pattern                  */
      /// <summary>dest = DPSnoo</summary>
      PATPAINT = 0x00FB0A09, /* dest = DPSnoo                   */
      /// <summary>dest = pattern XOR dest</summary>
      PATINVERT = 0x005A0049, /* dest = pattern XOR dest         */
      /// <summary>dest = (NOT dest)</summary>
      DSTINVERT = 0x00550009, /* dest = (NOT dest)               */
      /// <summary>dest = BLACK	</summary>
      BLACKNESS = 0x00000042, /* dest = BLACK                    */
      /// <summary>dest = WHITE</summary>
      WHITENESS = 0x00FF0062, /* dest = WHITE                    */
    };

    /// <summary>
    /// Colormatchingモード
    /// </summary>
    public enum LogicalColorSpace : uint {
      LCS_CALIBRATED_RGB = 0x00000000,
      /// <summary>
      /// sRGB
      /// </summary>
      LCS_sRGB = 0x73524742,
      /// <summary>
      /// システムに指定されているICMに従う
      /// </summary>
      LCS_WINDOWS_COLOR_SPACE = 0x57696E20

    }

    public enum GamutMappingIntent : uint {
      LCS_GM_ABS_COLORIMETRIC = 0x00000008,
      LCS_GM_BUSINESS = 0x00000001,
      LCS_GM_GRAPHICS = 0x00000002,
      LCS_GM_IMAGES = 0x00000004,
    }


    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CIEXYZ {
      public Int32 X;
      public Int32 Y;
      public Int32 Z;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CIEXYZTRIPLE {
      public CIEXYZ ciexyzRed;
      public CIEXYZ ciexyzGreen;
      public CIEXYZ ciexyzBlue;
    }

    public enum BitmapCompressionMode : uint {
      BI_RGB = 0,
      BI_RLE8 = 1,
      BI_RLE4 = 2,
      BI_BITFIELDS = 3,
      BI_JPEG = 4,
      BI_PNG = 5
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct RGBQUAD {
      public byte rgbBlue;
      public byte rgbGreen;
      public byte rgbRed;
      public byte rgbReserved; // This should always bezero!
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BITMAPINFO {
      public BITMAPINFOHEADER bmiHeader;
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1, ArraySubType = UnmanagedType.Struct)]
      public RGBQUAD[] bmiColors;
    }

    private Graphics m_gToDraw;
    private Image m_imgFrom;

    [DllImport("user32.dll")]
    private static extern IntPtr GetDC(IntPtr hWnd);

    [DllImport("user32.dll")]
    static extern bool ReleaseDC(
        IntPtr hWnd,
        IntPtr hDC);

    [DllImport("gdi32.dll")]
    private static extern int GetICMProfile(
        IntPtr hdc,
        IntPtr pdwSize,
        IntPtr lpStr);

    [DllImport("Gdi32.dll")]
    static extern IntPtr CreateDC(
        string strDriver,	/* ドライバネーム */
        string strDevice,	/* プリンタ名    */
        string strOutput,	/* 予備(NULL)    */
        IntPtr pData		/* ハンドル(NULL) */
        );

    [DllImport("gdi32.dll")]
    private static extern int DeleteDC(
        IntPtr hdc
        );

    [DllImport("gdi32.dll")]
    private static extern int SetICMMode(
        IntPtr hDC,
        int iEnableICM
        );

    [DllImport("gdi32.dll")]
    private static extern int SetICMProfile(
        IntPtr hDC,
        IntPtr filePath
        );

    [DllImport("gdi32.dll")]
    private static extern IntPtr SetColorSpace(
        IntPtr hDC,
        IntPtr hColorSpace
        );

    [DllImport("Gdi32.dll")]
    private static extern IntPtr CreateColorSpace(ref LOGCOLORSPACE logColorSpace);

    [DllImport("Gdi32.dll")]
    private static extern bool DeleteColorSpace(IntPtr hColorSpace);

    [DllImport("gdi32.dll")]
    private static extern int SetStretchBltMode(
        IntPtr hdc,
        StretchBltMode iStretchMode
        );

    [DllImport("gdi32.dll")]
    static extern int StretchDIBits(
        IntPtr hdc,
        int XDest,
        int YDest,
        int nDestWidth,
        int nDestHeight,
        int XSrc,
        int YSrc,
        int nSrcWidth,
        int nSrcHeight,
        IntPtr lpBits,  // 直接Scan0が入る
        [In] ref BITMAPINFO lpBitsInfo,
        uint iUsage,
        uint dwRop);

    [DllImport("gdi32.dll", ExactSpelling = true, SetLastError = true)]
    private static extern IntPtr CreateCompatibleDC(IntPtr hdc);
    [DllImport("gdi32.dll", ExactSpelling = true, SetLastError = true)]
    private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);
    [DllImport("gdi32.dll", ExactSpelling = true, SetLastError = true)]
    private static extern bool DeleteObject(IntPtr hObject);

    /// <summary>
    /// 対象グラフィックスのDCを取得する
    /// </summary>
    private IntPtr m_hDC = IntPtr.Zero;
    private IntPtr m_hDC_Base = IntPtr.Zero;

    /// <summary>
    /// カラーマッチング用の描画クラスのコンストラクタ
    /// </summary>
    /// <param name="Handle">描画を行うビューアのグラフィックス</param>
    /// <param name="img">元画像</param>
    public FuncDrawIcm(IntPtr Handle, Image img) {
      m_hDC_Base = Handle;
      // Handle goes to GetDC, so it must be a window handle. The same pair is handed back to
      // ReleaseDC in Dispose.
      m_hDC = GetDC(Handle);
      m_gToDraw = Graphics.FromHdc(m_hDC);
      m_imgFrom = img;
    }

    /// <summary>
    /// カラーマッチング用
    /// （描画対象を渡して、そこに描画対象を描画する）
    /// </summary>
    /// <param name="strInColorSpace"></param>
    /// <param name="isSuspend">サスペンド時の描画ならtrue</param>
    public void drawImageToHandle(
        string strInColorSpace,
        bool isSuspend) {

      if (m_hDC == IntPtr.Zero ||
          m_gToDraw == null ||
          m_imgFrom == null) {
        // なにもしないで戻る
      } else {

          // 描画処理要求の図形原点指定に合わせて画像を回転させる。
          if (!isSuspend)
          {
              // RotateFlip changes the caller's image in place. Rotate180FlipX is a vertical flip,
              // so each non-suspend call turns the rows over again, and two calls restore the
              // original. The positive biHeight below makes StretchDIBits treat the first row at
              // Scan0 as the bottom row.
              m_imgFrom.RotateFlip(RotateFlipType.Rotate180FlipX);
          }

        // ICMモードをON
        int ret = SetICMMode(this.m_hDC, ICM_ON);

        // プロファイルをセットする
        LOGCOLORSPACE colorSpace;
        // The profile branch runs only for a non-null name. The previous colour space is kept so
        // it can be put back after drawing.
        IntPtr pColorSpace = IntPtr.Zero;
        IntPtr oldColorSpace = IntPtr.Zero;
        if (strInColorSpace != null) {
          // ウインドウのデバイスコンテキストに対するカラープロファイルを設定する。

          // カラープロファイルの作成
          colorSpace = new LOGCOLORSPACE(strInColorSpace);
          pColorSpace = CreateColorSpace(ref colorSpace);

          // デバイスコンテキストにカラープロファイルを割り当てます
          oldColorSpace = SetColorSpace(this.m_hDC, pColorSpace);

        }

        // 対象画像の情報をセット
        int w = m_imgFrom.Width;
        int h = m_imgFrom.Height;

        int stride = 0;
        int bufSize = 0;

        // 画像データーの取得

        BitmapData bd1 = ((Bitmap)m_imgFrom).LockBits(
            new Rectangle(0, 0, w, h),
            ImageLockMode.ReadOnly,
            PixelFormat.Format24bppRgb);
        // LockBits converts to 24bpp BGR with rows padded to a multiple of 4 bytes, the row
        // alignment a 24-bit DIB needs, so Scan0 can be passed straight through. Example: width
        // 101 gives 303 bytes and a stride of 304. The cast throws if the image is not a Bitmap.
        stride = bd1.Stride;
        bufSize = stride * w;

        // 画像情報セット
        BITMAPINFOHEADER bi;
        bi = new BITMAPINFOHEADER();
        bi.Init();
        bi.biWidth = w;
        bi.biHeight = h;
        bi.biPlanes = 1;
        bi.biBitCount = 24;
        // BI_RGB allows biSizeImage 0. At 24 bits there is no colour table, and usage 0
        // (DIB_RGB_COLORS) leaves bmiColors unread.
        bi.biCompression = BitmapCompressionMode.BI_RGB;
        bi.biSizeImage = 0;

        BITMAPINFO bitmapinfo;
        bitmapinfo = new BITMAPINFO();
        bitmapinfo.bmiHeader = bi;

        // 描画対象のデバイスコンテキストを取得
        Rectangle inrect = new Rectangle(0, 0, w, h);
        Rectangle outrect = new Rectangle(0, 0, w, h);

        // The HDC from GetHdc must go back through ReleaseHdc before the Graphics is used again.
        IntPtr hdc = m_gToDraw.GetHdc();
        int scanLinesCopied = StretchDIBits(
            hdc,
            0,
            0,
            w,
            h,
            0,
            0,
            w,
            h,
            bd1.Scan0,
            ref bitmapinfo,
            (uint)0,
            (uint)TernaryRasterOperations.SRCCOPY);

        m_gToDraw.ReleaseHdc(hdc);

        ((Bitmap)m_imgFrom).UnlockBits(bd1);

        // ICM is switched off and the colour space restored only after the DIB is drawn. That
        // keeps the profile selected for the whole StretchDIBits call and deletes it only once it
        // is no longer selected.
        ret = SetICMMode(this.m_hDC, ICM_OFF);

        if (strInColorSpace != null) {
          //カラースペースの保存
          SetColorSpace(this.m_hDC, oldColorSpace);
          //カラープロファイルの削除
          DeleteColorSpace(pColorSpace);

        }

      }

    }

    /// <summary>
    /// Dispose(false) only sets the flag, so the DC and Graphics are released only through
    /// Dispose().
    /// </summary>
    ~FuncDrawIcm() {
      this.Dispose(false);
    }

    bool disposed = false;
    public void Dispose() {
      // Take yourself off the Finalization queue 
      // to prevent finalization code for this object
      // from executing a second time.
      System.GC.SuppressFinalize(this);
      this.Dispose(true);
    }
    private void Dispose(bool disposing) {

      if (this.disposed) {
        return;
      }

      // Set before releasing so that a second Dispose is a no-op.
      this.disposed = true;

      if (disposing) {
        ReleaseDC(m_hDC_Base, m_hDC);           // MicrosoftKBの紹介どおりに記述してみる
        m_gToDraw.Dispose();
        m_gToDraw = null;
        m_hDC = IntPtr.Zero;
      }
    }

  }
}
