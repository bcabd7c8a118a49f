using System;
using System.Runtime.InteropServices;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// エリアごとのサーフェイス数とサイズ
    /// The engine's marshalled form: passed through a pointer to the surface manager's InitSurface,
    /// which may update it. Layout: ten pairs (numSurfaceN, sizeSurfaceN) of UInt32, in area order
    /// 1..10; 80 bytes. sizeSurfaceN is the size that GetSurface is asked for in area N.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct StructNumberOfSurface
    {
        /// <summary>平滑化 サーフェイス数</summary>
        public UInt32 numSurface1;
        /// <summary>平滑化 サーフェイスサイズ</summary>
        public UInt32 sizeSurface1;
        /// <summary>周辺減光 サーフェイス数</summary>
        public UInt32 numSurface2;
        /// <summary>周辺減光 サーフェイスサイズ</summary>
        public UInt32 sizeSurface2;
        /// <summary>現像リサイズ サーフェイス数</summary>
        public UInt32 numSurface3;
        /// <summary>現像リサイズ サーフェイスサイズ</summary>
        public UInt32 sizeSurface3;
        /// <summary>画像処理 サーフェイス数</summary>
        public UInt32 numSurface4;
        /// <summary>画像処理 サーフェイスサイズ</summary>
        public UInt32 sizeSurface4;
        /// <summary>現像処理 サーフェイス数</summary>
        public UInt32 numSurface5;
        /// <summary>現像処理 サーフェイスサイズ</summary>
        public UInt32 sizeSurface5;
        /// <summary>現像・入力バッファ切出し サーフェイス数</summary>
        public UInt32 numSurface6;
        /// <summary>現像・入力バッファ切出し サーフェイスサイズ</summary>
        public UInt32 sizeSurface6;
        /// <summary>共通演算アドレス サーフェイス数</summary>
        public UInt32 numSurface7;
        /// <summary>共通演算アドレス サーフェイスサイズ</summary>
        public UInt32 sizeSurface7;
        /// <summary>共通演算アドレス サーフェイス数</summary>
        public UInt32 numSurface8;
        /// <summary>共通演算アドレス サーフェイスサイズ</summary>
        public UInt32 sizeSurface8;
        /// <summary>平滑化データ サーフェイス数</summary>
        public UInt32 numSurface9;
        /// <summary>平滑化データ サーフェイスサイズ</summary>
        public UInt32 sizeSurface9;
        /// <summary>周辺減光パラメータ サーフェイス数</summary>
        public UInt32 numSurface10;
        /// <summary>周辺減光パラメータ サーフェイスサイズ</summary>
        public UInt32 sizeSurface10;
    }
}
