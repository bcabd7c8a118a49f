using System;
namespace LanveNor.Common
{
  /// <summary>
  /// プロセスバージョン.
  /// </summary>
  public enum EProcessVersion : UInt64
  {
      /// <summary>
      /// The top 16 bits hold the major number and each lower 16-bit group a sub-number. For
      /// example, 0x0003000100020000 splits into 3, 1, 2, 0, which is E_PROCESS_3120. Because of
      /// this layout, later versions have larger values and can be compared numerically.
      /// E_PROCESS_3040 has the same layout as 3100. FFFE and FFFF sit above every real version.
      /// </summary>
      E_PROCESS_0000        = 0                     //!<  GUI対象外(v0.0.0.0)
    , E_PROCESS_0100        = 0x0000000100000000UL  //!<  GUI対象外(v0.0.0.0)
    , E_PROCESS_1000        = 0x0001000000000000UL  //!<  GUI対象外(v0.0.0.0)
    , E_PROCESS_1100        = 0x0001000100000000UL  //!<  Release1.0 v4.60
    , E_PROCESS_1110        = 0x0001000100010000UL  //!<  Release1.0 v4.65
    , E_PROCESS_1200        = 0x0001000200000000UL  //!<  Release2.0 v0.90
    , E_PROCESS_1210        = 0x0001000200010000UL  //!<  Release2.0 v0.97
    , E_PROCESS_1300        = 0x0001000300000000UL  //!<  Release3.0 v0.75
    , E_PROCESS_1310        = 0x0001000300010000UL  //!<  Release3.0 v0.82
    , E_PROCESS_1320        = 0x0001000300020000UL  //!<  Release3.0 v0.87
    , E_PROCESS_2000        = 0x0002000000000000UL  //!<  Release4.0 v0.83
    , E_PROCESS_2010        = 0x0002000000010000UL  //!<  Release4.0 v0.86
    , E_PROCESS_2020        = 0x0002000000020000UL  //!<  Release4.0 v0.87
    , E_PROCESS_2100        = 0x0002000100000000UL  //!<  Release5.0 dev-200
    , E_PROCESS_2110        = 0x0002000100010000UL  //!<  Release5.0 v0.64
    , E_PROCESS_3000        = 0x0003000000000000UL  //!<  Release6.0 v0.90
    , E_PROCESS_3040        = 0x0003000100000000UL  //!<  Release6.0 v0.92
    , E_PROCESS_3110        = 0x0003000100010000UL  //!<  Release6.0 v0.97
    , E_PROCESS_3120        = 0x0003000100020000UL  //!<  Release6.0 v0.98
    , E_PROCESS_3130        = 0x0003000100030000UL  //!<  Release6.0 v0.99
    , E_PROCESS_4000        = 0x0004000000000000UL  //!<  Release7.0
    , E_PROCESS_4010        = 0x0004000000010000UL  //!<  Release7.1
	, E_PROCESS_FFFE        = 0xFFFE000000000000UL  //!<  ダミーデータ用
    , E_PROCESS_FFFF        = 0xFFFF000000000000UL  //!<  最新プロセスバージョン
  };
}
