/*
 * Uint codes 0 to 4 choosing which preview DLLs to release; 0, which releases only the specified
 * one, is also the default.
 */
namespace LanveNor.Common
{
  /// <summary>
  /// 解放対象DLLの設定値
  /// </summary>
  public enum E_FREE_DLL : uint
  {
      E_FREE_DLL_WINDOW = 0x00000000         //!< 指定プレビューDLL
    , E_FREE_DLL_ALL = 0x00000001            //!< 全プレビューDLL
    , E_FREE_DLL_UNUSED = 0x00000002         //!< 未使用プレビューDLL
    , E_FREE_DLL_LARGEST = 0x00000003        //!< 指定プレビューDLL以外のDLLで最もメモリを使用していると想定されるDLL
    , E_FREE_DLL_INACTIVATE = 0x00000004     //!< 操作不可なDLL
  };

}
