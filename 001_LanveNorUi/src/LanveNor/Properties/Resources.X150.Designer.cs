namespace LanveNor.Properties {
    /// <summary>
    ///   厳密に型付けされたリソース クラスなどを検索するためのメソッドを含む、リソース オブジェクト ルックアップ メソッドが含まれています。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    internal partial class Resources {
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Delete_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Delete_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_DispGuide_Click {
            get {
                object obj = ResourceManager.GetObject("X150_DispGuide_Click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_DispGuide_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_DispGuide_nonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_DispGuide_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_DispGuide_Rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_DispGuide_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_DispGuide_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap x150_DNG_Str {
            get {
                object obj = ResourceManager.GetObject("x150_DNG_Str", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Fitin_Click {
            get {
                object obj = ResourceManager.GetObject("X150_Fitin_Click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Fitin_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Fitin_nonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Fitin_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Fitin_Rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Fitin_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Fitin_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Flg_X3I_click {
            get {
                object obj = ResourceManager.GetObject("X150_Flg_X3I_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Flg_X3I_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Flg_X3I_non_active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Flg_X3I_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Flg_X3I_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Flg_X3I_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Flg_X3I_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Fsf_Pdbtn_click {
            get {
                object obj = ResourceManager.GetObject("X150_Fsf_Pdbtn_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Fsf_Pdbtn_NonActive_W {
            get {
                object obj = ResourceManager.GetObject("X150_Fsf_Pdbtn_NonActive_W", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Fsf_Pdbtn_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Fsf_Pdbtn_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Fsf_Pdbtn_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Fsf_Pdbtn_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_FullRes_Click {
            get {
                object obj = ResourceManager.GetObject("X150_FullRes_Click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_FullRes_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_FullRes_nonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_FullRes_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_FullRes_Rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_FullRes_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_FullRes_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_G_Active {
            get {
                object obj = ResourceManager.GetObject("X150_G_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_G_Base {
            get {
                object obj = ResourceManager.GetObject("X150_G_Base", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_G1_Str {
            get {
                object obj = ResourceManager.GetObject("X150_G1_Str", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_G2_Str {
            get {
                object obj = ResourceManager.GetObject("X150_G2_Str", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_G3_Str {
            get {
                object obj = ResourceManager.GetObject("X150_G3_Str", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Image_Sv_Click {
            get {
                object obj = ResourceManager.GetObject("X150_Image_Sv_Click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Image_Sv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Image_Sv_nonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Image_Sv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Image_Sv_Rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Image_Sv_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Image_Sv_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Info_click {
            get {
                object obj = ResourceManager.GetObject("X150_Info_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Info_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Info_nonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Info_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Info_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Info_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X150_Info_rv_Click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Info_rv_NonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Info_rv_NonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Info_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Info_rv_Rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Info_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Info_rv_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Info_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Info_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap x150_JPEG_Str {
            get {
                object obj = ResourceManager.GetObject("x150_JPEG_Str", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap x150_link_click {
            get {
                object obj = ResourceManager.GetObject("x150_link_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap x150_link_nonactive {
            get {
                object obj = ResourceManager.GetObject("x150_link_nonactive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap x150_link_on {
            get {
                object obj = ResourceManager.GetObject("x150_link_on", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_link_on_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_link_on_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_link_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_link_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap x150_link_stay {
            get {
                object obj = ResourceManager.GetObject("x150_link_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Lock_click {
            get {
                object obj = ResourceManager.GetObject("X150_Lock_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Lock_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Lock_non_active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Lock_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Lock_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Lock_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X150_Lock_rv_Click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Lock_rv_NonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Lock_rv_NonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Lock_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Lock_rv_Rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Lock_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Lock_rv_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Lock_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Lock_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Loupe_Click {
            get {
                object obj = ResourceManager.GetObject("X150_Loupe_Click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Loupe_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Loupe_nonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Loupe_On {
            get {
                object obj = ResourceManager.GetObject("X150_Loupe_On", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Loupe_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Loupe_Rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Loupe_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Loupe_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Mark_click {
            get {
                object obj = ResourceManager.GetObject("X150_Mark_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Mark_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Mark_non_active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Mark_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Mark_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Mark_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X150_Mark_rv_Click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Mark_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Mark_rv_nonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Mark_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Mark_rv_Rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Mark_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Mark_rv_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Mark_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Mark_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Mono_click {
            get {
                object obj = ResourceManager.GetObject("X150_Mono_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Mono_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Mono_non_active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Mono_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Mono_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Mono_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Mono_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Open_New_Click {
            get {
                object obj = ResourceManager.GetObject("X150_Open_New_Click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Open_New_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Open_New_non_active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Open_New_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Open_New_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Open_New_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Open_New_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Prt_click {
            get {
                object obj = ResourceManager.GetObject("X150_Prt_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Prt_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Prt_nonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Prt_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Prt_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Prt_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X150_Prt_rv_Click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Prt_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Prt_rv_nonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Prt_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Prt_rv_Rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Prt_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Prt_rv_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Prt_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Prt_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap x150_rawSave_Btn_Click {
            get {
                object obj = ResourceManager.GetObject("x150_rawSave_Btn_Click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap x150_rawSave_Btn_nonActive {
            get {
                object obj = ResourceManager.GetObject("x150_rawSave_Btn_nonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap x150_rawSave_Btn_Rollover {
            get {
                object obj = ResourceManager.GetObject("x150_rawSave_Btn_Rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap x150_rawSave_Btn_Stay {
            get {
                object obj = ResourceManager.GetObject("x150_rawSave_Btn_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Review_click {
            get {
                object obj = ResourceManager.GetObject("X150_Review_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Review_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Review_non_active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Review_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Review_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Review_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Review_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Rotate_L_click {
            get {
                object obj = ResourceManager.GetObject("X150_Rotate_L_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Rotate_L_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Rotate_L_non_active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Rotate_L_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Rotate_L_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Rotate_L_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Rotate_L_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Rotate_R_click {
            get {
                object obj = ResourceManager.GetObject("X150_Rotate_R_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Rotate_R_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Rotate_R_non_active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Rotate_R_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Rotate_R_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Rotate_R_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Rotate_R_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_RotateL_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X150_RotateL_rv_Click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_RotateL_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_RotateL_rv_nonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_RotateL_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_RotateL_rv_Rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_RotateL_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_RotateL_rv_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_RotateR_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X150_RotateR_rv_Click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_RotateR_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_RotateR_rv_nonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_RotateR_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_RotateR_rv_Rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_RotateR_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_RotateR_rv_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Select_Auto {
            get {
                object obj = ResourceManager.GetObject("X150_Select_Auto", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Select_cstm {
            get {
                object obj = ResourceManager.GetObject("X150_Select_cstm", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_select_File {
            get {
                object obj = ResourceManager.GetObject("X150_select_File", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_select_X3F {
            get {
                object obj = ResourceManager.GetObject("X150_select_X3F", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_SelecterBar_rv {
            get {
                object obj = ResourceManager.GetObject("X150_SelecterBar_rv", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Slideshow_click {
            get {
                object obj = ResourceManager.GetObject("X150_Slideshow_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Slideshow_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Slideshow_nonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Slideshow_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Slideshow_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Slideshow_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Slideshow_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_H_click {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_H_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_H_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_H_non_active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_H_ON_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_H_ON_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_H_ON_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_H_ON_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_H_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_H_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_H_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_H_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_Large_click {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_Large_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_Large_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_Large_non_active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_Large_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_Large_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_Large_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_Large_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_List_click {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_List_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_List_click1 {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_List_click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_List_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_List_non_active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_List_ON_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_List_ON_Rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_List_ON_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_List_ON_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_List_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_List_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_List_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_List_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_O_click {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_O_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_O_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_O_non_active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_O_ON_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_O_ON_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_O_ON_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_O_ON_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap X150_Thumb_O_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_O_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
