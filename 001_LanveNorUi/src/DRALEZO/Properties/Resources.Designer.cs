namespace DRALEZO.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DRALEZO.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }


        internal static byte[] _1_1_click {
            get {
                object obj = ResourceManager.GetObject("1_1_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] _1_1_nonactive {
            get {
                object obj = ResourceManager.GetObject("1_1_nonactive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] _1_1_rollover {
            get {
                object obj = ResourceManager.GetObject("1_1_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] _1_1_stay {
            get {
                object obj = ResourceManager.GetObject("1_1_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] _switch {
            get {
                object obj = ResourceManager.GetObject("switch", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] AdjMode_Selecter_Pal {
            get {
                object obj = ResourceManager.GetObject("AdjMode_Selecter_Pal", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] AdjPal_Click {
            get {
                object obj = ResourceManager.GetObject("AdjPal_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] AdjPal_nonActive {
            get {
                object obj = ResourceManager.GetObject("AdjPal_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] AdjPal_Rollover {
            get {
                object obj = ResourceManager.GetObject("AdjPal_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] AdjPal_Stay {
            get {
                object obj = ResourceManager.GetObject("AdjPal_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] AdjSlider_nonCL_Pal {
            get {
                object obj = ResourceManager.GetObject("AdjSlider_nonCL_Pal", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] AdjSlider_Pal {
            get {
                object obj = ResourceManager.GetObject("AdjSlider_Pal", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] All_X3I_click {
            get {
                object obj = ResourceManager.GetObject("All_X3I_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] All_X3I_non_active {
            get {
                object obj = ResourceManager.GetObject("All_X3I_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] All_X3I_rollover {
            get {
                object obj = ResourceManager.GetObject("All_X3I_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] All_X3I_stay {
            get {
                object obj = ResourceManager.GetObject("All_X3I_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ArrowBtnL_Guide_click {
            get {
                object obj = ResourceManager.GetObject("ArrowBtnL_Guide_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ArrowBtnL_Guide_NonActive {
            get {
                object obj = ResourceManager.GetObject("ArrowBtnL_Guide_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ArrowBtnL_Guide_rollover {
            get {
                object obj = ResourceManager.GetObject("ArrowBtnL_Guide_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ArrowBtnL_Guide_Stay {
            get {
                object obj = ResourceManager.GetObject("ArrowBtnL_Guide_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ArrowBtnR_Guide_click {
            get {
                object obj = ResourceManager.GetObject("ArrowBtnR_Guide_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ArrowBtnR_Guide_NonActive {
            get {
                object obj = ResourceManager.GetObject("ArrowBtnR_Guide_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ArrowBtnR_Guide_rollover {
            get {
                object obj = ResourceManager.GetObject("ArrowBtnR_Guide_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ArrowBtnR_Guide_Stay {
            get {
                object obj = ResourceManager.GetObject("ArrowBtnR_Guide_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Auto_Str {
            get {
                object obj = ResourceManager.GetObject("Auto_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Average_Metering {
            get {
                object obj = ResourceManager.GetObject("Average_Metering", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Avi_ico {
            get {
                object obj = ResourceManager.GetObject("Avi_ico", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Brtns_non_active {
            get {
                object obj = ResourceManager.GetObject("Brtns_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Brtns_on_rollover {
            get {
                object obj = ResourceManager.GetObject("Brtns_on_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Brtns_on_stay {
            get {
                object obj = ResourceManager.GetObject("Brtns_on_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Brtns_rollover {
            get {
                object obj = ResourceManager.GetObject("Brtns_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Brtns_stay {
            get {
                object obj = ResourceManager.GetObject("Brtns_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Center_Area_Metering {
            get {
                object obj = ResourceManager.GetObject("Center_Area_Metering", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] check {
            get {
                object obj = ResourceManager.GetObject("check", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] check_rollover {
            get {
                object obj = ResourceManager.GetObject("check_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] CheckBox_nonActive {
            get {
                object obj = ResourceManager.GetObject("CheckBox_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] CheckBox_nonActive_Checked {
            get {
                object obj = ResourceManager.GetObject("CheckBox_nonActive_Checked", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ChkBox_rollover {
            get {
                object obj = ResourceManager.GetObject("ChkBox_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ChkBox_Stay {
            get {
                object obj = ResourceManager.GetObject("ChkBox_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Cho_X3F_click {
            get {
                object obj = ResourceManager.GetObject("Cho_X3F_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Cho_X3F_non_active {
            get {
                object obj = ResourceManager.GetObject("Cho_X3F_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Cho_X3F_rollover {
            get {
                object obj = ResourceManager.GetObject("Cho_X3F_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Cho_X3F_stay {
            get {
                object obj = ResourceManager.GetObject("Cho_X3F_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] cm_bar_base {
            get {
                object obj = ResourceManager.GetObject("cm_bar_base", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] cm_bar_blue_100p {
            get {
                object obj = ResourceManager.GetObject("cm_bar_blue_100p", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] cm_bar_green_100p {
            get {
                object obj = ResourceManager.GetObject("cm_bar_green_100p", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] cm_bar_red_100p {
            get {
                object obj = ResourceManager.GetObject("cm_bar_red_100p", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] cm_switch {
            get {
                object obj = ResourceManager.GetObject("cm_switch", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Col_Adj_Chart {
            get {
                object obj = ResourceManager.GetObject("Col_Adj_Chart", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Col_Adj_Point {
            get {
                object obj = ResourceManager.GetObject("Col_Adj_Point", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Col_Adj_Point_Out {
            get {
                object obj = ResourceManager.GetObject("Col_Adj_Point_Out", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Color_MixerBase {
            get {
                object obj = ResourceManager.GetObject("Color_MixerBase", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Color_TorningBase {
            get {
                object obj = ResourceManager.GetObject("Color_TorningBase", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ColorAdjustO {
            get {
                object obj = ResourceManager.GetObject("ColorAdjustO", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ColorAdjustX {
            get {
                object obj = ResourceManager.GetObject("ColorAdjustX", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ColorWheelRing {
            get {
                object obj = ResourceManager.GetObject("ColorWheelRing", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] compare_click {
            get {
                object obj = ResourceManager.GetObject("compare_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] compare_on {
            get {
                object obj = ResourceManager.GetObject("compare_on", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] compare_on_rollover {
            get {
                object obj = ResourceManager.GetObject("compare_on_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] compare_rollover {
            get {
                object obj = ResourceManager.GetObject("compare_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] compare_stay {
            get {
                object obj = ResourceManager.GetObject("compare_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] cs_color_base_3 {
            get {
                object obj = ResourceManager.GetObject("cs_color_base_3", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] cs_color_base_4 {
            get {
                object obj = ResourceManager.GetObject("cs_color_base_4", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] cs_color_base_5 {
            get {
                object obj = ResourceManager.GetObject("cs_color_base_5", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] cs_color_base_6 {
            get {
                object obj = ResourceManager.GetObject("cs_color_base_6", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] cs_mono_base {
            get {
                object obj = ResourceManager.GetObject("cs_mono_base", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] cs_mono_base_3 {
            get {
                object obj = ResourceManager.GetObject("cs_mono_base_3", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] cs_mono_base_4 {
            get {
                object obj = ResourceManager.GetObject("cs_mono_base_4", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] cs_mono_base_5 {
            get {
                object obj = ResourceManager.GetObject("cs_mono_base_5", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] cs_mono_base_6 {
            get {
                object obj = ResourceManager.GetObject("cs_mono_base_6", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] cs_tab_click {
            get {
                object obj = ResourceManager.GetObject("cs_tab_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] cs_tab_noactive {
            get {
                object obj = ResourceManager.GetObject("cs_tab_noactive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] cs_tab_rollover {
            get {
                object obj = ResourceManager.GetObject("cs_tab_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] cs_tab_stay {
            get {
                object obj = ResourceManager.GetObject("cs_tab_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Cstm_Str {
            get {
                object obj = ResourceManager.GetObject("Cstm_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Delete_click {
            get {
                object obj = ResourceManager.GetObject("Delete_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Delete_non_active {
            get {
                object obj = ResourceManager.GetObject("Delete_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Delete_rollover {
            get {
                object obj = ResourceManager.GetObject("Delete_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Delete_rv_Click {
            get {
                object obj = ResourceManager.GetObject("Delete_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Delete_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("Delete_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Delete_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("Delete_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Delete_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("Delete_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Delete_stay {
            get {
                object obj = ResourceManager.GetObject("Delete_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] DispGuide_Click {
            get {
                object obj = ResourceManager.GetObject("DispGuide_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] DispGuide_nonActive {
            get {
                object obj = ResourceManager.GetObject("DispGuide_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] DispGuide_Rollover {
            get {
                object obj = ResourceManager.GetObject("DispGuide_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] DispGuide_Stay {
            get {
                object obj = ResourceManager.GetObject("DispGuide_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] DNG_Str {
            get {
                object obj = ResourceManager.GetObject("DNG_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] DropDownCheck {
            get {
                object obj = ResourceManager.GetObject("DropDownCheck", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Evaluative_Metering {
            get {
                object obj = ResourceManager.GetObject("Evaluative_Metering", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] EyeDropCursor {
            get {
                object obj = ResourceManager.GetObject("EyeDropCursor", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] File_Btn_Adj_Click {
            get {
                object obj = ResourceManager.GetObject("File_Btn_Adj_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] File_Btn_Adj_nonActive {
            get {
                object obj = ResourceManager.GetObject("File_Btn_Adj_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] File_Btn_Adj_Rollover {
            get {
                object obj = ResourceManager.GetObject("File_Btn_Adj_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] File_Btn_Adj_Stay {
            get {
                object obj = ResourceManager.GetObject("File_Btn_Adj_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] File_Btn_rv_Click {
            get {
                object obj = ResourceManager.GetObject("File_Btn_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] File_Btn_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("File_Btn_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] File_Btn_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("File_Btn_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] File_Btn_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("File_Btn_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] file_CinemaDNG {
            get {
                object obj = ResourceManager.GetObject("file_CinemaDNG", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] file_DNG {
            get {
                object obj = ResourceManager.GetObject("file_DNG", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] filter_dialog {
            get {
                object obj = ResourceManager.GetObject("filter_dialog", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Fitin_Click {
            get {
                object obj = ResourceManager.GetObject("Fitin_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Fitin_nonActive {
            get {
                object obj = ResourceManager.GetObject("Fitin_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Fitin_Rollover {
            get {
                object obj = ResourceManager.GetObject("Fitin_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Fitin_Stay {
            get {
                object obj = ResourceManager.GetObject("Fitin_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Flg_X3I_click {
            get {
                object obj = ResourceManager.GetObject("Flg_X3I_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Flg_X3I_non_active {
            get {
                object obj = ResourceManager.GetObject("Flg_X3I_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Flg_X3I_rollover {
            get {
                object obj = ResourceManager.GetObject("Flg_X3I_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Flg_X3I_stay {
            get {
                object obj = ResourceManager.GetObject("Flg_X3I_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] FRG_Cursor {
            get {
                object obj = ResourceManager.GetObject("FRG_Cursor", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] FRG_OffRollOver {
            get {
                object obj = ResourceManager.GetObject("FRG_OffRollOver", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] FRG_OffStay {
            get {
                object obj = ResourceManager.GetObject("FRG_OffStay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] FRG_OnRollOver {
            get {
                object obj = ResourceManager.GetObject("FRG_OnRollOver", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] FRG_OnStay {
            get {
                object obj = ResourceManager.GetObject("FRG_OnStay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] FRG_Unactive {
            get {
                object obj = ResourceManager.GetObject("FRG_Unactive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Fsf_Pdbtn_click {
            get {
                object obj = ResourceManager.GetObject("Fsf_Pdbtn_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Fsf_Pdbtn_NonActive_M {
            get {
                object obj = ResourceManager.GetObject("Fsf_Pdbtn_NonActive_M", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Fsf_Pdbtn_NonActive_W {
            get {
                object obj = ResourceManager.GetObject("Fsf_Pdbtn_NonActive_W", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Fsf_Pdbtn_rollover {
            get {
                object obj = ResourceManager.GetObject("Fsf_Pdbtn_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Fsf_Pdbtn_stay {
            get {
                object obj = ResourceManager.GetObject("Fsf_Pdbtn_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] FullRes_Click {
            get {
                object obj = ResourceManager.GetObject("FullRes_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] FullRes_nonActive {
            get {
                object obj = ResourceManager.GetObject("FullRes_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] FullRes_Rollover {
            get {
                object obj = ResourceManager.GetObject("FullRes_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] FullRes_Stay {
            get {
                object obj = ResourceManager.GetObject("FullRes_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] G_Active {
            get {
                object obj = ResourceManager.GetObject("G_Active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] G_Base {
            get {
                object obj = ResourceManager.GetObject("G_Base", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] G1_Str {
            get {
                object obj = ResourceManager.GetObject("G1_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] G2_Str {
            get {
                object obj = ResourceManager.GetObject("G2_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] G3_Str {
            get {
                object obj = ResourceManager.GetObject("G3_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] GrayBal_Off_rollover {
            get {
                object obj = ResourceManager.GetObject("GrayBal_Off_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] GrayBal_Off_Stay {
            get {
                object obj = ResourceManager.GetObject("GrayBal_Off_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] GrayBal_Off_Unactive {
            get {
                object obj = ResourceManager.GetObject("GrayBal_Off_Unactive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] GrayBal_On_rollover {
            get {
                object obj = ResourceManager.GetObject("GrayBal_On_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] GrayBal_On_Stay {
            get {
                object obj = ResourceManager.GetObject("GrayBal_On_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] guide_arrow {
            get {
                object obj = ResourceManager.GetObject("guide_arrow", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] hand_01 {
            get {
                object obj = ResourceManager.GetObject("hand_01", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] hand_02 {
            get {
                object obj = ResourceManager.GetObject("hand_02", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] HI {
            get {
                object obj = ResourceManager.GetObject("HI", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Hue_Green {
            get {
                object obj = ResourceManager.GetObject("Hue_Green", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Hue_Magenta {
            get {
                object obj = ResourceManager.GetObject("Hue_Magenta", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ico_lock {
            get {
                object obj = ResourceManager.GetObject("ico_lock", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ico_mark {
            get {
                object obj = ResourceManager.GetObject("ico_mark", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ico_mono {
            get {
                object obj = ResourceManager.GetObject("ico_mono", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ico_nonlock {
            get {
                object obj = ResourceManager.GetObject("ico_nonlock", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ico_nonmark {
            get {
                object obj = ResourceManager.GetObject("ico_nonmark", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ico_nonmono {
            get {
                object obj = ResourceManager.GetObject("ico_nonmono", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ico_rv_lock {
            get {
                object obj = ResourceManager.GetObject("ico_rv_lock", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ico_rv_mark {
            get {
                object obj = ResourceManager.GetObject("ico_rv_mark", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ico_rv_mono {
            get {
                object obj = ResourceManager.GetObject("ico_rv_mono", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ico_rv_nonlock {
            get {
                object obj = ResourceManager.GetObject("ico_rv_nonlock", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ico_rv_nonmark {
            get {
                object obj = ResourceManager.GetObject("ico_rv_nonmark", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ico_rv_nonmono {
            get {
                object obj = ResourceManager.GetObject("ico_rv_nonmono", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Image_rv_Sv_Click {
            get {
                object obj = ResourceManager.GetObject("Image_rv_Sv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Image_rv_Sv_nonActive {
            get {
                object obj = ResourceManager.GetObject("Image_rv_Sv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Image_rv_Sv_Rollover {
            get {
                object obj = ResourceManager.GetObject("Image_rv_Sv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Image_rv_Sv_Stay {
            get {
                object obj = ResourceManager.GetObject("Image_rv_Sv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Image_Sv_Click {
            get {
                object obj = ResourceManager.GetObject("Image_Sv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Image_Sv_nonActive {
            get {
                object obj = ResourceManager.GetObject("Image_Sv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Image_Sv_Rollover {
            get {
                object obj = ResourceManager.GetObject("Image_Sv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Image_Sv_Stay {
            get {
                object obj = ResourceManager.GetObject("Image_Sv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] indicator_1 {
            get {
                object obj = ResourceManager.GetObject("indicator_1", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] indicator_2 {
            get {
                object obj = ResourceManager.GetObject("indicator_2", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] indicator_3 {
            get {
                object obj = ResourceManager.GetObject("indicator_3", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Info_Bar {
            get {
                object obj = ResourceManager.GetObject("Info_Bar", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Info_click {
            get {
                object obj = ResourceManager.GetObject("Info_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Info_nonActive {
            get {
                object obj = ResourceManager.GetObject("Info_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Info_rollover {
            get {
                object obj = ResourceManager.GetObject("Info_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Info_rv_Click {
            get {
                object obj = ResourceManager.GetObject("Info_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Info_rv_NonActive {
            get {
                object obj = ResourceManager.GetObject("Info_rv_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Info_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("Info_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Info_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("Info_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Info_stay {
            get {
                object obj = ResourceManager.GetObject("Info_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] JPEG_Str {
            get {
                object obj = ResourceManager.GetObject("JPEG_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] jpg_ico {
            get {
                object obj = ResourceManager.GetObject("jpg_ico", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] K_AdjSlider_Pal {
            get {
                object obj = ResourceManager.GetObject("K_AdjSlider_Pal", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] LAE_Cursor {
            get {
                object obj = ResourceManager.GetObject("LAE_Cursor", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] LAE_OffRollOver {
            get {
                object obj = ResourceManager.GetObject("LAE_OffRollOver", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] LAE_OffStay {
            get {
                object obj = ResourceManager.GetObject("LAE_OffStay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] LAE_OnRollOver {
            get {
                object obj = ResourceManager.GetObject("LAE_OnRollOver", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] LAE_OnStay {
            get {
                object obj = ResourceManager.GetObject("LAE_OnStay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] LAE_Unactive {
            get {
                object obj = ResourceManager.GetObject("LAE_Unactive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] LauretteHLeft {
            get {
                object obj = ResourceManager.GetObject("LauretteHLeft", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] LauretteHMid {
            get {
                object obj = ResourceManager.GetObject("LauretteHMid", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] LauretteHRight {
            get {
                object obj = ResourceManager.GetObject("LauretteHRight", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] LauretteHSpacer {
            get {
                object obj = ResourceManager.GetObject("LauretteHSpacer", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] LauretteVBottom {
            get {
                object obj = ResourceManager.GetObject("LauretteVBottom", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] LauretteVMid {
            get {
                object obj = ResourceManager.GetObject("LauretteVMid", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] LauretteVSpacer {
            get {
                object obj = ResourceManager.GetObject("LauretteVSpacer", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] LauretteVTop {
            get {
                object obj = ResourceManager.GetObject("LauretteVTop", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Less_Str {
            get {
                object obj = ResourceManager.GetObject("Less_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] link_click {
            get {
                object obj = ResourceManager.GetObject("link_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] link_nonactive {
            get {
                object obj = ResourceManager.GetObject("link_nonactive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] link_on {
            get {
                object obj = ResourceManager.GetObject("link_on", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] link_on_rollover {
            get {
                object obj = ResourceManager.GetObject("link_on_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] link_rollover {
            get {
                object obj = ResourceManager.GetObject("link_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] link_stay {
            get {
                object obj = ResourceManager.GetObject("link_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Lock_click {
            get {
                object obj = ResourceManager.GetObject("Lock_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Lock_non_active {
            get {
                object obj = ResourceManager.GetObject("Lock_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Lock_rollover {
            get {
                object obj = ResourceManager.GetObject("Lock_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Lock_rv_Click {
            get {
                object obj = ResourceManager.GetObject("Lock_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Lock_rv_NonActive {
            get {
                object obj = ResourceManager.GetObject("Lock_rv_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Lock_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("Lock_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Lock_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("Lock_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Lock_stay {
            get {
                object obj = ResourceManager.GetObject("Lock_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Lopelock_icon {
            get {
                object obj = ResourceManager.GetObject("Lopelock_icon", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Lopelock_non_active {
            get {
                object obj = ResourceManager.GetObject("Lopelock_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Lopelock_OnRollover {
            get {
                object obj = ResourceManager.GetObject("Lopelock_OnRollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Lopelock_OnStay {
            get {
                object obj = ResourceManager.GetObject("Lopelock_OnStay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Lopelock_Rollover {
            get {
                object obj = ResourceManager.GetObject("Lopelock_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Lopelock_Stay {
            get {
                object obj = ResourceManager.GetObject("Lopelock_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Loupe_Click {
            get {
                object obj = ResourceManager.GetObject("Loupe_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Loupe_nonActive {
            get {
                object obj = ResourceManager.GetObject("Loupe_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Loupe_On {
            get {
                object obj = ResourceManager.GetObject("Loupe_On", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] loupe_plus {
            get {
                object obj = ResourceManager.GetObject("loupe_plus", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Loupe_Rollover {
            get {
                object obj = ResourceManager.GetObject("Loupe_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Loupe_Stay {
            get {
                object obj = ResourceManager.GetObject("Loupe_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] LOW {
            get {
                object obj = ResourceManager.GetObject("LOW", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Mark_click {
            get {
                object obj = ResourceManager.GetObject("Mark_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Mark_non_active {
            get {
                object obj = ResourceManager.GetObject("Mark_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Mark_rollover {
            get {
                object obj = ResourceManager.GetObject("Mark_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Mark_rv_Click {
            get {
                object obj = ResourceManager.GetObject("Mark_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Mark_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("Mark_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Mark_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("Mark_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Mark_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("Mark_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Mark_stay {
            get {
                object obj = ResourceManager.GetObject("Mark_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] MED {
            get {
                object obj = ResourceManager.GetObject("MED", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Mono_click {
            get {
                object obj = ResourceManager.GetObject("Mono_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Mono_non_active {
            get {
                object obj = ResourceManager.GetObject("Mono_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Mono_rollover {
            get {
                object obj = ResourceManager.GetObject("Mono_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Mono_stay {
            get {
                object obj = ResourceManager.GetObject("Mono_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] More_Str {
            get {
                object obj = ResourceManager.GetObject("More_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] NR_Selecter_NonActive {
            get {
                object obj = ResourceManager.GetObject("NR_Selecter_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] NR_Selecter_Pal {
            get {
                object obj = ResourceManager.GetObject("NR_Selecter_Pal", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Open_New_Click {
            get {
                object obj = ResourceManager.GetObject("Open_New_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Open_New_non_active {
            get {
                object obj = ResourceManager.GetObject("Open_New_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Open_New_rollover {
            get {
                object obj = ResourceManager.GetObject("Open_New_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Open_New_Stay {
            get {
                object obj = ResourceManager.GetObject("Open_New_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] PalBar_Close_click {
            get {
                object obj = ResourceManager.GetObject("PalBar_Close_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] PalBar_Close_rollover {
            get {
                object obj = ResourceManager.GetObject("PalBar_Close_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] PalBar_Close_stay {
            get {
                object obj = ResourceManager.GetObject("PalBar_Close_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] PalBar_Open_click {
            get {
                object obj = ResourceManager.GetObject("PalBar_Open_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] PalBar_Open_rollover {
            get {
                object obj = ResourceManager.GetObject("PalBar_Open_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] PalBar_Open_stay {
            get {
                object obj = ResourceManager.GetObject("PalBar_Open_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Palette_tab_base {
            get {
                object obj = ResourceManager.GetObject("Palette_tab_base", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Palette_tab_click {
            get {
                object obj = ResourceManager.GetObject("Palette_tab_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Palette_tab_noactive {
            get {
                object obj = ResourceManager.GetObject("Palette_tab_noactive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Palette_tab_rollover {
            get {
                object obj = ResourceManager.GetObject("Palette_tab_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Palette_tab_stay {
            get {
                object obj = ResourceManager.GetObject("Palette_tab_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Panel_Tag {
            get {
                object obj = ResourceManager.GetObject("Panel_Tag", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] predev_00 {
            get {
                object obj = ResourceManager.GetObject("predev_00", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] predev_Run {
            get {
                object obj = ResourceManager.GetObject("predev_Run", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Preference_base {
            get {
                object obj = ResourceManager.GetObject("Preference_base", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] preference_setting {
            get {
                object obj = ResourceManager.GetObject("preference_setting", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] PrintPreview_base {
            get {
                object obj = ResourceManager.GetObject("PrintPreview_base", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Prt_click {
            get {
                object obj = ResourceManager.GetObject("Prt_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Prt_nonActive {
            get {
                object obj = ResourceManager.GetObject("Prt_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Prt_rollover {
            get {
                object obj = ResourceManager.GetObject("Prt_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Prt_rv_Click {
            get {
                object obj = ResourceManager.GetObject("Prt_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Prt_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("Prt_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Prt_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("Prt_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Prt_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("Prt_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Prt_stay {
            get {
                object obj = ResourceManager.GetObject("Prt_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rabel_blue {
            get {
                object obj = ResourceManager.GetObject("rabel_blue", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rabel_blue_rollover {
            get {
                object obj = ResourceManager.GetObject("rabel_blue_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rabel_green {
            get {
                object obj = ResourceManager.GetObject("rabel_green", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rabel_green_rollover {
            get {
                object obj = ResourceManager.GetObject("rabel_green_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rabel_off {
            get {
                object obj = ResourceManager.GetObject("rabel_off", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rabel_off_rollover {
            get {
                object obj = ResourceManager.GetObject("rabel_off_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rabel_purple {
            get {
                object obj = ResourceManager.GetObject("rabel_purple", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rabel_purple_rollover {
            get {
                object obj = ResourceManager.GetObject("rabel_purple_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rabel_red {
            get {
                object obj = ResourceManager.GetObject("rabel_red", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rabel_red_rollover {
            get {
                object obj = ResourceManager.GetObject("rabel_red_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rabel_yellow {
            get {
                object obj = ResourceManager.GetObject("rabel_yellow", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rabel_yellow_rollover {
            get {
                object obj = ResourceManager.GetObject("rabel_yellow_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] radio_btn {
            get {
                object obj = ResourceManager.GetObject("radio_btn", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] radio_btn_nonActive {
            get {
                object obj = ResourceManager.GetObject("radio_btn_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rate_delete {
            get {
                object obj = ResourceManager.GetObject("rate_delete", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rate_delete_rollover {
            get {
                object obj = ResourceManager.GetObject("rate_delete_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rate_off {
            get {
                object obj = ResourceManager.GetObject("rate_off", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rate_off_rollover {
            get {
                object obj = ResourceManager.GetObject("rate_off_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rate_on {
            get {
                object obj = ResourceManager.GetObject("rate_on", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rate_on_pop {
            get {
                object obj = ResourceManager.GetObject("rate_on_pop", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rate_on_rollover {
            get {
                object obj = ResourceManager.GetObject("rate_on_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rawSave_Btn_Click {
            get {
                object obj = ResourceManager.GetObject("rawSave_Btn_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rawSave_Btn_nonActive {
            get {
                object obj = ResourceManager.GetObject("rawSave_Btn_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rawSave_Btn_Rollover {
            get {
                object obj = ResourceManager.GetObject("rawSave_Btn_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rawSave_Btn_Stay {
            get {
                object obj = ResourceManager.GetObject("rawSave_Btn_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] RES_Selecter {
            get {
                object obj = ResourceManager.GetObject("RES_Selecter", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] RES_Selecter_NonActive {
            get {
                object obj = ResourceManager.GetObject("RES_Selecter_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] restrictedshine {
            get {
                object obj = ResourceManager.GetObject("restrictedshine", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Review_click {
            get {
                object obj = ResourceManager.GetObject("Review_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Review_non_active {
            get {
                object obj = ResourceManager.GetObject("Review_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Review_rollover {
            get {
                object obj = ResourceManager.GetObject("Review_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Review_stay {
            get {
                object obj = ResourceManager.GetObject("Review_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rightArrow {
            get {
                object obj = ResourceManager.GetObject("rightArrow", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] rightArrow_rollover {
            get {
                object obj = ResourceManager.GetObject("rightArrow_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Rotate_L_click {
            get {
                object obj = ResourceManager.GetObject("Rotate_L_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Rotate_L_non_active {
            get {
                object obj = ResourceManager.GetObject("Rotate_L_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Rotate_L_rollover {
            get {
                object obj = ResourceManager.GetObject("Rotate_L_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Rotate_L_stay {
            get {
                object obj = ResourceManager.GetObject("Rotate_L_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Rotate_R_click {
            get {
                object obj = ResourceManager.GetObject("Rotate_R_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Rotate_R_non_active {
            get {
                object obj = ResourceManager.GetObject("Rotate_R_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Rotate_R_rollover {
            get {
                object obj = ResourceManager.GetObject("Rotate_R_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Rotate_R_stay {
            get {
                object obj = ResourceManager.GetObject("Rotate_R_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] RotateL_rv_Click {
            get {
                object obj = ResourceManager.GetObject("RotateL_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] RotateL_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("RotateL_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] RotateL_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("RotateL_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] RotateL_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("RotateL_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] RotateR_rv_Click {
            get {
                object obj = ResourceManager.GetObject("RotateR_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] RotateR_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("RotateR_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] RotateR_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("RotateR_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] RotateR_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("RotateR_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] S_HI {
            get {
                object obj = ResourceManager.GetObject("S-HI", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] S_LO {
            get {
                object obj = ResourceManager.GetObject("S-LO", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ScArw_down {
            get {
                object obj = ResourceManager.GetObject("ScArw_down", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ScArw_Left {
            get {
                object obj = ResourceManager.GetObject("ScArw_Left", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ScArw_Right {
            get {
                object obj = ResourceManager.GetObject("ScArw_Right", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ScArw_up {
            get {
                object obj = ResourceManager.GetObject("ScArw_up", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Section_bar {
            get {
                object obj = ResourceManager.GetObject("Section_bar", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Select_Auto {
            get {
                object obj = ResourceManager.GetObject("Select_Auto", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Select_cstm {
            get {
                object obj = ResourceManager.GetObject("Select_cstm", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] select_File {
            get {
                object obj = ResourceManager.GetObject("select_File", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Select_Pos {
            get {
                object obj = ResourceManager.GetObject("Select_Pos", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] select_X3F {
            get {
                object obj = ResourceManager.GetObject("select_X3F", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] SelecterBar_rv {
            get {
                object obj = ResourceManager.GetObject("SelecterBar_rv", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] setting_dialog_color {
            get {
                object obj = ResourceManager.GetObject("setting_dialog_color", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] setting_dialog_mono {
            get {
                object obj = ResourceManager.GetObject("setting_dialog_mono", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Setting_rev3 {
            get {
                object obj = ResourceManager.GetObject("Setting_rev3", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Settings_rev2 {
            get {
                object obj = ResourceManager.GetObject("Settings_rev2", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Slider_Minus_Pal_click {
            get {
                object obj = ResourceManager.GetObject("Slider_Minus_Pal_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Slider_Minus_Pal_NonActive {
            get {
                object obj = ResourceManager.GetObject("Slider_Minus_Pal_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Slider_Minus_Pal_rollover {
            get {
                object obj = ResourceManager.GetObject("Slider_Minus_Pal_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Slider_Minus_Pal_Stay {
            get {
                object obj = ResourceManager.GetObject("Slider_Minus_Pal_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Slider_Plus_Pal_click {
            get {
                object obj = ResourceManager.GetObject("Slider_Plus_Pal_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Slider_Plus_Pal_NonActive {
            get {
                object obj = ResourceManager.GetObject("Slider_Plus_Pal_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Slider_Plus_Pal_rollover {
            get {
                object obj = ResourceManager.GetObject("Slider_Plus_Pal_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Slider_Plus_Pal_Stay {
            get {
                object obj = ResourceManager.GetObject("Slider_Plus_Pal_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Slideshow_click {
            get {
                object obj = ResourceManager.GetObject("Slideshow_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Slideshow_nonActive {
            get {
                object obj = ResourceManager.GetObject("Slideshow_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Slideshow_rollover {
            get {
                object obj = ResourceManager.GetObject("Slideshow_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Slideshow_stay {
            get {
                object obj = ResourceManager.GetObject("Slideshow_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Splitter {
            get {
                object obj = ResourceManager.GetObject("Splitter", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Spot_Metering {
            get {
                object obj = ResourceManager.GetObject("Spot_Metering", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] BRIREREL_help_index {
            get {
                object obj = ResourceManager.GetObject("BRIREREL_help_index", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] BRIREREL_help_index_6_1 {
            get {
                object obj = ResourceManager.GetObject("BRIREREL_help_index_6.1", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] BRIREREL_Splash_Screen {
            get {
                object obj = ResourceManager.GetObject("BRIREREL_Splash_Screen", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] tab_active {
            get {
                object obj = ResourceManager.GetObject("tab_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] tab_background {
            get {
                object obj = ResourceManager.GetObject("tab_background", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] tab_click {
            get {
                object obj = ResourceManager.GetObject("tab_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] tab_rollover {
            get {
                object obj = ResourceManager.GetObject("tab_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_H_click {
            get {
                object obj = ResourceManager.GetObject("Thumb_H_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_H_non_active {
            get {
                object obj = ResourceManager.GetObject("Thumb_H_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_H_ON_rollover {
            get {
                object obj = ResourceManager.GetObject("Thumb_H_ON_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_H_ON_stay {
            get {
                object obj = ResourceManager.GetObject("Thumb_H_ON_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_H_rollover {
            get {
                object obj = ResourceManager.GetObject("Thumb_H_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_H_Scber {
            get {
                object obj = ResourceManager.GetObject("Thumb_H_Scber", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_H_stay {
            get {
                object obj = ResourceManager.GetObject("Thumb_H_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_Large_click {
            get {
                object obj = ResourceManager.GetObject("Thumb_Large_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_Large_non_active {
            get {
                object obj = ResourceManager.GetObject("Thumb_Large_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_Large_rollover {
            get {
                object obj = ResourceManager.GetObject("Thumb_Large_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_Large_stay {
            get {
                object obj = ResourceManager.GetObject("Thumb_Large_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_List_click {
            get {
                object obj = ResourceManager.GetObject("Thumb_List_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_List_non_active {
            get {
                object obj = ResourceManager.GetObject("Thumb_List_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_List_ON_Rollover {
            get {
                object obj = ResourceManager.GetObject("Thumb_List_ON_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_List_ON_Stay {
            get {
                object obj = ResourceManager.GetObject("Thumb_List_ON_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_List_rollover {
            get {
                object obj = ResourceManager.GetObject("Thumb_List_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_List_stay {
            get {
                object obj = ResourceManager.GetObject("Thumb_List_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_O_click {
            get {
                object obj = ResourceManager.GetObject("Thumb_O_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_O_non_active {
            get {
                object obj = ResourceManager.GetObject("Thumb_O_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_O_ON_rollover {
            get {
                object obj = ResourceManager.GetObject("Thumb_O_ON_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_O_ON_stay {
            get {
                object obj = ResourceManager.GetObject("Thumb_O_ON_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_O_rollover {
            get {
                object obj = ResourceManager.GetObject("Thumb_O_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_O_stay {
            get {
                object obj = ResourceManager.GetObject("Thumb_O_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_Slider {
            get {
                object obj = ResourceManager.GetObject("Thumb_Slider", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_Slider_click {
            get {
                object obj = ResourceManager.GetObject("Thumb_Slider_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_Slider_NonActive {
            get {
                object obj = ResourceManager.GetObject("Thumb_Slider_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_Slider_rollover {
            get {
                object obj = ResourceManager.GetObject("Thumb_Slider_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_Slider_short {
            get {
                object obj = ResourceManager.GetObject("Thumb_Slider_short", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_Slider_stay {
            get {
                object obj = ResourceManager.GetObject("Thumb_Slider_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_Small_click {
            get {
                object obj = ResourceManager.GetObject("Thumb_Small_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_Small_non_active {
            get {
                object obj = ResourceManager.GetObject("Thumb_Small_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_Small_rollover {
            get {
                object obj = ResourceManager.GetObject("Thumb_Small_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_Small_Stay {
            get {
                object obj = ResourceManager.GetObject("Thumb_Small_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_V_click {
            get {
                object obj = ResourceManager.GetObject("Thumb_V_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_V_non_active {
            get {
                object obj = ResourceManager.GetObject("Thumb_V_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_V_ON_rollover {
            get {
                object obj = ResourceManager.GetObject("Thumb_V_ON_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_V_ON_stay {
            get {
                object obj = ResourceManager.GetObject("Thumb_V_ON_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_V_rollover {
            get {
                object obj = ResourceManager.GetObject("Thumb_V_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_V_Scber {
            get {
                object obj = ResourceManager.GetObject("Thumb_V_Scber", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Thumb_V_stay {
            get {
                object obj = ResourceManager.GetObject("Thumb_V_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Tiff_ico {
            get {
                object obj = ResourceManager.GetObject("Tiff_ico", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] TIFF_Str {
            get {
                object obj = ResourceManager.GetObject("TIFF_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] tone_back {
            get {
                object obj = ResourceManager.GetObject("tone_back", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] tone_grayout {
            get {
                object obj = ResourceManager.GetObject("tone_grayout", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] tone_grid {
            get {
                object obj = ResourceManager.GetObject("tone_grid", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] tonecurve_slider_click {
            get {
                object obj = ResourceManager.GetObject("tonecurve_slider_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] tonecurve_slider_NonActive {
            get {
                object obj = ResourceManager.GetObject("tonecurve_slider_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] tonecurve_slider_rollover {
            get {
                object obj = ResourceManager.GetObject("tonecurve_slider_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] tonecurve_slider_stay {
            get {
                object obj = ResourceManager.GetObject("tonecurve_slider_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ToolBar_Backgroud {
            get {
                object obj = ResourceManager.GetObject("ToolBar_Backgroud", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] transitionmask {
            get {
                object obj = ResourceManager.GetObject("transitionmask", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uArrowL_Click {
            get {
                object obj = ResourceManager.GetObject("uArrowL_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uArrowL_NonActive {
            get {
                object obj = ResourceManager.GetObject("uArrowL_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uArrowL_Rollover {
            get {
                object obj = ResourceManager.GetObject("uArrowL_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uArrowL_Stay {
            get {
                object obj = ResourceManager.GetObject("uArrowL_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uArrowR_Click {
            get {
                object obj = ResourceManager.GetObject("uArrowR_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uArrowR_NonActive {
            get {
                object obj = ResourceManager.GetObject("uArrowR_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uArrowR_Rollover {
            get {
                object obj = ResourceManager.GetObject("uArrowR_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uArrowR_Stay {
            get {
                object obj = ResourceManager.GetObject("uArrowR_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Universal_Btn_click {
            get {
                object obj = ResourceManager.GetObject("Universal_Btn_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Universal_Btn_click108 {
            get {
                object obj = ResourceManager.GetObject("Universal_Btn_click108", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Universal_Btn_click155 {
            get {
                object obj = ResourceManager.GetObject("Universal_Btn_click155", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Universal_Btn_click180 {
            get {
                object obj = ResourceManager.GetObject("Universal_Btn_click180", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Universal_Btn_rollover {
            get {
                object obj = ResourceManager.GetObject("Universal_Btn_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Universal_Btn_rollover108 {
            get {
                object obj = ResourceManager.GetObject("Universal_Btn_rollover108", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Universal_Btn_rollover155 {
            get {
                object obj = ResourceManager.GetObject("Universal_Btn_rollover155", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Universal_Btn_rollover180 {
            get {
                object obj = ResourceManager.GetObject("Universal_Btn_rollover180", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Universal_Btn_stay {
            get {
                object obj = ResourceManager.GetObject("Universal_Btn_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Universal_Btn_stay108 {
            get {
                object obj = ResourceManager.GetObject("Universal_Btn_stay108", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Universal_Btn_stay155 {
            get {
                object obj = ResourceManager.GetObject("Universal_Btn_stay155", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Universal_Btn_stay180 {
            get {
                object obj = ResourceManager.GetObject("Universal_Btn_stay180", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Universal_Dialog_tag {
            get {
                object obj = ResourceManager.GetObject("Universal_Dialog_tag", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uPullDown_Click {
            get {
                object obj = ResourceManager.GetObject("uPullDown_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uPullDown_NonActive {
            get {
                object obj = ResourceManager.GetObject("uPullDown_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uPullDown_Pal_click {
            get {
                object obj = ResourceManager.GetObject("uPullDown_Pal_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uPullDown_Pal_NonActive {
            get {
                object obj = ResourceManager.GetObject("uPullDown_Pal_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uPullDown_Pal_rollover {
            get {
                object obj = ResourceManager.GetObject("uPullDown_Pal_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uPullDown_Pal_Stay {
            get {
                object obj = ResourceManager.GetObject("uPullDown_Pal_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uPullDown_Rollover {
            get {
                object obj = ResourceManager.GetObject("uPullDown_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uPullDown_Stay {
            get {
                object obj = ResourceManager.GetObject("uPullDown_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uStrAreaLR_Active {
            get {
                object obj = ResourceManager.GetObject("uStrAreaLR_Active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uStrAreaLR_S_Active {
            get {
                object obj = ResourceManager.GetObject("uStrAreaLR_S_Active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uStrAreaR_Click {
            get {
                object obj = ResourceManager.GetObject("uStrAreaR_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uStrAreaR_Pal_rollover {
            get {
                object obj = ResourceManager.GetObject("uStrAreaR_Pal_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uStrAreaR_Pal_Stay {
            get {
                object obj = ResourceManager.GetObject("uStrAreaR_Pal_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] versionBt_L_1 {
            get {
                object obj = ResourceManager.GetObject("versionBt_L_1", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] versionBt_L_2 {
            get {
                object obj = ResourceManager.GetObject("versionBt_L_2", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] versionBt_L_3 {
            get {
                object obj = ResourceManager.GetObject("versionBt_L_3", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] versionBt_M_1 {
            get {
                object obj = ResourceManager.GetObject("versionBt_M_1", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] versionBt_M_2 {
            get {
                object obj = ResourceManager.GetObject("versionBt_M_2", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] versionBt_M_3 {
            get {
                object obj = ResourceManager.GetObject("versionBt_M_3", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] versionBt_S_1 {
            get {
                object obj = ResourceManager.GetObject("versionBt_S_1", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] versionBt_S_2 {
            get {
                object obj = ResourceManager.GetObject("versionBt_S_2", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] versionBt_S_3 {
            get {
                object obj = ResourceManager.GetObject("versionBt_S_3", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Warn_Str_Area {
            get {
                object obj = ResourceManager.GetObject("Warn_Str_Area", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] WID {
            get {
                object obj = ResourceManager.GetObject("WID", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x100_link_click {
            get {
                object obj = ResourceManager.GetObject("x100_link_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x100_link_nonactive {
            get {
                object obj = ResourceManager.GetObject("x100_link_nonactive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x100_link_on {
            get {
                object obj = ResourceManager.GetObject("x100_link_on", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x100_link_stay {
            get {
                object obj = ResourceManager.GetObject("x100_link_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_1_1_click {
            get {
                object obj = ResourceManager.GetObject("X125_1_1_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_1_1_nonactive {
            get {
                object obj = ResourceManager.GetObject("X125_1_1_nonactive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_1_1_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_1_1_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_1_1_stay {
            get {
                object obj = ResourceManager.GetObject("X125_1_1_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_AdjPal_Click {
            get {
                object obj = ResourceManager.GetObject("X125_AdjPal_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_AdjPal_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_AdjPal_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_AdjPal_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_AdjPal_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_AdjPal_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_AdjPal_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_All_X3I_click {
            get {
                object obj = ResourceManager.GetObject("X125_All_X3I_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_All_X3I_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_All_X3I_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_All_X3I_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_All_X3I_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_All_X3I_stay {
            get {
                object obj = ResourceManager.GetObject("X125_All_X3I_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Auto_Str {
            get {
                object obj = ResourceManager.GetObject("X125_Auto_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Brtns_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Brtns_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Brtns_on_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Brtns_on_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Brtns_on_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Brtns_on_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Brtns_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Brtns_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Brtns_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Brtns_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Cho_X3F_click {
            get {
                object obj = ResourceManager.GetObject("X125_Cho_X3F_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Cho_X3F_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Cho_X3F_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Cho_X3F_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Cho_X3F_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Cho_X3F_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Cho_X3F_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_compare_click {
            get {
                object obj = ResourceManager.GetObject("X125_compare_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_compare_on {
            get {
                object obj = ResourceManager.GetObject("X125_compare_on", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_compare_on_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_compare_on_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_compare_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_compare_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_compare_stay {
            get {
                object obj = ResourceManager.GetObject("X125_compare_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Cstm_Str {
            get {
                object obj = ResourceManager.GetObject("X125_Cstm_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Delete_click {
            get {
                object obj = ResourceManager.GetObject("X125_Delete_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Delete_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Delete_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Delete_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Delete_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Delete_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X125_Delete_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Delete_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_Delete_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Delete_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Delete_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Delete_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_Delete_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Delete_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Delete_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_DispGuide_Click {
            get {
                object obj = ResourceManager.GetObject("X125_DispGuide_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_DispGuide_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_DispGuide_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_DispGuide_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_DispGuide_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_DispGuide_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_DispGuide_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x125_DNG_Str {
            get {
                object obj = ResourceManager.GetObject("x125_DNG_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_File_Btn_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X125_File_Btn_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_File_Btn_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_File_Btn_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_File_Btn_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_File_Btn_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_File_Btn_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_File_Btn_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Fitin_Click {
            get {
                object obj = ResourceManager.GetObject("X125_Fitin_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Fitin_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_Fitin_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Fitin_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Fitin_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Fitin_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_Fitin_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Flg_X3I_click {
            get {
                object obj = ResourceManager.GetObject("X125_Flg_X3I_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Flg_X3I_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Flg_X3I_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Flg_X3I_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Flg_X3I_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Flg_X3I_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Flg_X3I_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Fsf_Pdbtn_click {
            get {
                object obj = ResourceManager.GetObject("X125_Fsf_Pdbtn_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Fsf_Pdbtn_NonActive_M {
            get {
                object obj = ResourceManager.GetObject("X125_Fsf_Pdbtn_NonActive_M", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Fsf_Pdbtn_NonActive_W {
            get {
                object obj = ResourceManager.GetObject("X125_Fsf_Pdbtn_NonActive_W", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Fsf_Pdbtn_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Fsf_Pdbtn_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Fsf_Pdbtn_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Fsf_Pdbtn_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_FullRes_Click {
            get {
                object obj = ResourceManager.GetObject("X125_FullRes_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_FullRes_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_FullRes_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_FullRes_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_FullRes_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_FullRes_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_FullRes_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_G_Active {
            get {
                object obj = ResourceManager.GetObject("X125_G_Active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_G_Base {
            get {
                object obj = ResourceManager.GetObject("X125_G_Base", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_G1_Str {
            get {
                object obj = ResourceManager.GetObject("X125_G1_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_G2_Str {
            get {
                object obj = ResourceManager.GetObject("X125_G2_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_G3_Str {
            get {
                object obj = ResourceManager.GetObject("X125_G3_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Image_Sv_Click {
            get {
                object obj = ResourceManager.GetObject("X125_Image_Sv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Image_Sv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_Image_Sv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Image_Sv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Image_Sv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Image_Sv_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_Image_Sv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Info_click {
            get {
                object obj = ResourceManager.GetObject("X125_Info_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Info_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_Info_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Info_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Info_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Info_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X125_Info_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Info_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_Info_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Info_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Info_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Info_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_Info_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Info_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Info_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x125_JPEG_Str {
            get {
                object obj = ResourceManager.GetObject("x125_JPEG_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x125_link_click {
            get {
                object obj = ResourceManager.GetObject("x125_link_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x125_link_nonactive {
            get {
                object obj = ResourceManager.GetObject("x125_link_nonactive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x125_link_on {
            get {
                object obj = ResourceManager.GetObject("x125_link_on", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_link_on_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_link_on_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_link_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_link_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x125_link_stay {
            get {
                object obj = ResourceManager.GetObject("x125_link_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Lock_click {
            get {
                object obj = ResourceManager.GetObject("X125_Lock_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Lock_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Lock_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Lock_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Lock_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Lock_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X125_Lock_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Lock_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_Lock_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Lock_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Lock_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Lock_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_Lock_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Lock_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Lock_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Loupe_Click {
            get {
                object obj = ResourceManager.GetObject("X125_Loupe_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Loupe_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_Loupe_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Loupe_On {
            get {
                object obj = ResourceManager.GetObject("X125_Loupe_On", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Loupe_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Loupe_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Loupe_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_Loupe_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Mark_click {
            get {
                object obj = ResourceManager.GetObject("X125_Mark_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Mark_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Mark_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Mark_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Mark_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Mark_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X125_Mark_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Mark_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_Mark_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Mark_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Mark_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Mark_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_Mark_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Mark_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Mark_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Mono_click {
            get {
                object obj = ResourceManager.GetObject("X125_Mono_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Mono_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Mono_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Mono_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Mono_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Mono_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Mono_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Open_New_Click {
            get {
                object obj = ResourceManager.GetObject("X125_Open_New_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Open_New_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Open_New_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Open_New_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Open_New_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Open_New_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_Open_New_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Prt_click {
            get {
                object obj = ResourceManager.GetObject("X125_Prt_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Prt_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_Prt_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Prt_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Prt_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Prt_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X125_Prt_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Prt_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_Prt_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Prt_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Prt_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Prt_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_Prt_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Prt_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Prt_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x125_rawSave_Btn_Click {
            get {
                object obj = ResourceManager.GetObject("x125_rawSave_Btn_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x125_rawSave_Btn_nonActive {
            get {
                object obj = ResourceManager.GetObject("x125_rawSave_Btn_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x125_rawSave_Btn_Rollover {
            get {
                object obj = ResourceManager.GetObject("x125_rawSave_Btn_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x125_rawSave_Btn_Stay {
            get {
                object obj = ResourceManager.GetObject("x125_rawSave_Btn_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Review_click {
            get {
                object obj = ResourceManager.GetObject("X125_Review_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Review_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Review_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Review_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Review_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Review_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Review_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Rotate_L_click {
            get {
                object obj = ResourceManager.GetObject("X125_Rotate_L_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Rotate_L_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Rotate_L_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Rotate_L_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Rotate_L_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Rotate_L_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Rotate_L_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Rotate_R_click {
            get {
                object obj = ResourceManager.GetObject("X125_Rotate_R_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Rotate_R_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Rotate_R_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Rotate_R_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Rotate_R_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Rotate_R_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Rotate_R_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_RotateL_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X125_RotateL_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_RotateL_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_RotateL_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_RotateL_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_RotateL_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_RotateL_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_RotateL_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_RotateR_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X125_RotateR_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_RotateR_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_RotateR_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_RotateR_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_RotateR_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_RotateR_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_RotateR_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Select_Auto {
            get {
                object obj = ResourceManager.GetObject("X125_Select_Auto", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Select_cstm {
            get {
                object obj = ResourceManager.GetObject("X125_Select_cstm", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_select_File {
            get {
                object obj = ResourceManager.GetObject("X125_select_File", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_select_X3F {
            get {
                object obj = ResourceManager.GetObject("X125_select_X3F", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_SelecterBar_rv {
            get {
                object obj = ResourceManager.GetObject("X125_SelecterBar_rv", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Slideshow_click {
            get {
                object obj = ResourceManager.GetObject("X125_Slideshow_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Slideshow_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_Slideshow_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Slideshow_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Slideshow_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Slideshow_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Slideshow_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_H_click {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_H_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_H_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_H_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_H_ON_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_H_ON_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_H_ON_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_H_ON_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_H_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_H_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_H_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_H_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_Large_click {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_Large_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_Large_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_Large_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_Large_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_Large_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_Large_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_Large_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_List_click {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_List_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_List_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_List_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_List_ON_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_List_ON_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_List_ON_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_List_ON_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_List_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_List_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_List_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_List_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_O_click {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_O_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_O_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_O_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_O_ON_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_O_ON_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_O_ON_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_O_ON_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_O_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_O_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_O_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_O_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_Small_click {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_Small_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_Small_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_Small_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_Small_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_Small_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_Small_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_Small_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_V_click {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_V_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_V_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_V_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_V_ON_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_V_ON_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_V_ON_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_V_ON_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_V_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_V_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_Thumb_V_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_V_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x125_TIFF_Str {
            get {
                object obj = ResourceManager.GetObject("x125_TIFF_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_uArrowL_Click {
            get {
                object obj = ResourceManager.GetObject("X125_uArrowL_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_uArrowL_NonActive {
            get {
                object obj = ResourceManager.GetObject("X125_uArrowL_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_uArrowL_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_uArrowL_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_uArrowL_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_uArrowL_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_uArrowR_Click {
            get {
                object obj = ResourceManager.GetObject("X125_uArrowR_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_uArrowR_NonActive {
            get {
                object obj = ResourceManager.GetObject("X125_uArrowR_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_uArrowR_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_uArrowR_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_uArrowR_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_uArrowR_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_uPullDown_Click {
            get {
                object obj = ResourceManager.GetObject("X125_uPullDown_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_uPullDown_NonActive {
            get {
                object obj = ResourceManager.GetObject("X125_uPullDown_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_uPullDown_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_uPullDown_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_uPullDown_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_uPullDown_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_uStrAreaLR_Active {
            get {
                object obj = ResourceManager.GetObject("X125_uStrAreaLR_Active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_uStrAreaLR_S_Active {
            get {
                object obj = ResourceManager.GetObject("X125_uStrAreaLR_S_Active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_uStrAreaR_Click {
            get {
                object obj = ResourceManager.GetObject("X125_uStrAreaR_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_uStrAreaR_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_uStrAreaR_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_uStrAreaR_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_uStrAreaR_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_X3F_Str {
            get {
                object obj = ResourceManager.GetObject("X125_X3F_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_X3I_Str {
            get {
                object obj = ResourceManager.GetObject("X125_X3I_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_X3IBtn_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X125_X3IBtn_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_X3IBtn_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_X3IBtn_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_X3IBtn_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_X3IBtn_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X125_X3IBtn_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_X3IBtn_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_1_1_click {
            get {
                object obj = ResourceManager.GetObject("X150_1_1_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_1_1_nonactive {
            get {
                object obj = ResourceManager.GetObject("X150_1_1_nonactive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_1_1_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_1_1_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_1_1_stay {
            get {
                object obj = ResourceManager.GetObject("X150_1_1_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_AdjPal_Click {
            get {
                object obj = ResourceManager.GetObject("X150_AdjPal_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_AdjPal_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_AdjPal_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_AdjPal_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_AdjPal_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_AdjPal_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_AdjPal_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_All_X3I_click {
            get {
                object obj = ResourceManager.GetObject("X150_All_X3I_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_All_X3I_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_All_X3I_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_All_X3I_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_All_X3I_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_All_X3I_stay {
            get {
                object obj = ResourceManager.GetObject("X150_All_X3I_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Auto_Str {
            get {
                object obj = ResourceManager.GetObject("X150_Auto_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Brtns_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Brtns_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Brtns_on_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Brtns_on_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Brtns_on_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Brtns_on_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Brtns_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Brtns_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Brtns_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Brtns_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Cho_X3F_click {
            get {
                object obj = ResourceManager.GetObject("X150_Cho_X3F_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Cho_X3F_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Cho_X3F_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Cho_X3F_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Cho_X3F_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Cho_X3F_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Cho_X3F_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_compare_click {
            get {
                object obj = ResourceManager.GetObject("X150_compare_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_compare_on {
            get {
                object obj = ResourceManager.GetObject("X150_compare_on", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_compare_on_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_compare_on_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_compare_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_compare_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_compare_stay {
            get {
                object obj = ResourceManager.GetObject("X150_compare_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Cstm_Str {
            get {
                object obj = ResourceManager.GetObject("X150_Cstm_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Delete_click {
            get {
                object obj = ResourceManager.GetObject("X150_Delete_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Delete_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Delete_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Delete_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Delete_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Delete_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X150_Delete_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Delete_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Delete_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Delete_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Delete_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Delete_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Delete_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Delete_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Delete_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_DispGuide_Click {
            get {
                object obj = ResourceManager.GetObject("X150_DispGuide_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_DispGuide_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_DispGuide_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_DispGuide_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_DispGuide_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_DispGuide_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_DispGuide_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x150_DNG_Str {
            get {
                object obj = ResourceManager.GetObject("x150_DNG_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_File_Btn_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X150_File_Btn_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_File_Btn_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_File_Btn_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_File_Btn_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_File_Btn_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_File_Btn_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_File_Btn_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Fitin_Click {
            get {
                object obj = ResourceManager.GetObject("X150_Fitin_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Fitin_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Fitin_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Fitin_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Fitin_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Fitin_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Fitin_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Flg_X3I_click {
            get {
                object obj = ResourceManager.GetObject("X150_Flg_X3I_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Flg_X3I_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Flg_X3I_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Flg_X3I_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Flg_X3I_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Flg_X3I_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Flg_X3I_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Fsf_Pdbtn_click {
            get {
                object obj = ResourceManager.GetObject("X150_Fsf_Pdbtn_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Fsf_Pdbtn_NonActive_M {
            get {
                object obj = ResourceManager.GetObject("X150_Fsf_Pdbtn_NonActive_M", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Fsf_Pdbtn_NonActive_W {
            get {
                object obj = ResourceManager.GetObject("X150_Fsf_Pdbtn_NonActive_W", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Fsf_Pdbtn_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Fsf_Pdbtn_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Fsf_Pdbtn_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Fsf_Pdbtn_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_FullRes_Click {
            get {
                object obj = ResourceManager.GetObject("X150_FullRes_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_FullRes_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_FullRes_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_FullRes_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_FullRes_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_FullRes_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_FullRes_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_G_Active {
            get {
                object obj = ResourceManager.GetObject("X150_G_Active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_G_Base {
            get {
                object obj = ResourceManager.GetObject("X150_G_Base", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_G1_Str {
            get {
                object obj = ResourceManager.GetObject("X150_G1_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_G2_Str {
            get {
                object obj = ResourceManager.GetObject("X150_G2_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_G3_Str {
            get {
                object obj = ResourceManager.GetObject("X150_G3_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Image_Sv_Click {
            get {
                object obj = ResourceManager.GetObject("X150_Image_Sv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Image_Sv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Image_Sv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Image_Sv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Image_Sv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Image_Sv_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Image_Sv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Info_click {
            get {
                object obj = ResourceManager.GetObject("X150_Info_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Info_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Info_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Info_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Info_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Info_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X150_Info_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Info_rv_NonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Info_rv_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Info_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Info_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Info_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Info_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Info_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Info_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x150_JPEG_Str {
            get {
                object obj = ResourceManager.GetObject("x150_JPEG_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x150_link_click {
            get {
                object obj = ResourceManager.GetObject("x150_link_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x150_link_nonactive {
            get {
                object obj = ResourceManager.GetObject("x150_link_nonactive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x150_link_on {
            get {
                object obj = ResourceManager.GetObject("x150_link_on", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_link_on_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_link_on_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_link_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_link_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x150_link_stay {
            get {
                object obj = ResourceManager.GetObject("x150_link_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Lock_click {
            get {
                object obj = ResourceManager.GetObject("X150_Lock_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Lock_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Lock_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Lock_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Lock_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Lock_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X150_Lock_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Lock_rv_NonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Lock_rv_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Lock_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Lock_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Lock_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Lock_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Lock_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Lock_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Loupe_Click {
            get {
                object obj = ResourceManager.GetObject("X150_Loupe_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Loupe_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Loupe_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Loupe_On {
            get {
                object obj = ResourceManager.GetObject("X150_Loupe_On", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Loupe_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Loupe_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Loupe_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Loupe_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Mark_click {
            get {
                object obj = ResourceManager.GetObject("X150_Mark_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Mark_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Mark_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Mark_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Mark_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Mark_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X150_Mark_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Mark_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Mark_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Mark_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Mark_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Mark_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Mark_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Mark_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Mark_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Mono_click {
            get {
                object obj = ResourceManager.GetObject("X150_Mono_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Mono_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Mono_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Mono_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Mono_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Mono_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Mono_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Open_New_Click {
            get {
                object obj = ResourceManager.GetObject("X150_Open_New_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Open_New_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Open_New_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Open_New_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Open_New_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Open_New_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Open_New_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Prt_click {
            get {
                object obj = ResourceManager.GetObject("X150_Prt_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Prt_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Prt_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Prt_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Prt_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Prt_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X150_Prt_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Prt_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Prt_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Prt_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Prt_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Prt_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Prt_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Prt_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Prt_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x150_rawSave_Btn_Click {
            get {
                object obj = ResourceManager.GetObject("x150_rawSave_Btn_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x150_rawSave_Btn_nonActive {
            get {
                object obj = ResourceManager.GetObject("x150_rawSave_Btn_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x150_rawSave_Btn_Rollover {
            get {
                object obj = ResourceManager.GetObject("x150_rawSave_Btn_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x150_rawSave_Btn_Stay {
            get {
                object obj = ResourceManager.GetObject("x150_rawSave_Btn_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Review_click {
            get {
                object obj = ResourceManager.GetObject("X150_Review_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Review_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Review_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Review_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Review_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Review_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Review_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Rotate_L_click {
            get {
                object obj = ResourceManager.GetObject("X150_Rotate_L_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Rotate_L_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Rotate_L_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Rotate_L_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Rotate_L_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Rotate_L_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Rotate_L_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Rotate_R_click {
            get {
                object obj = ResourceManager.GetObject("X150_Rotate_R_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Rotate_R_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Rotate_R_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Rotate_R_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Rotate_R_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Rotate_R_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Rotate_R_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_RotateL_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X150_RotateL_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_RotateL_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_RotateL_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_RotateL_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_RotateL_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_RotateL_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_RotateL_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_RotateR_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X150_RotateR_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_RotateR_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_RotateR_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_RotateR_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_RotateR_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_RotateR_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_RotateR_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Select_Auto {
            get {
                object obj = ResourceManager.GetObject("X150_Select_Auto", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Select_cstm {
            get {
                object obj = ResourceManager.GetObject("X150_Select_cstm", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_select_File {
            get {
                object obj = ResourceManager.GetObject("X150_select_File", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_select_X3F {
            get {
                object obj = ResourceManager.GetObject("X150_select_X3F", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_SelecterBar_rv {
            get {
                object obj = ResourceManager.GetObject("X150_SelecterBar_rv", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Slideshow_click {
            get {
                object obj = ResourceManager.GetObject("X150_Slideshow_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Slideshow_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Slideshow_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Slideshow_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Slideshow_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Slideshow_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Slideshow_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_H_click {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_H_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_H_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_H_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_H_ON_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_H_ON_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_H_ON_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_H_ON_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_H_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_H_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_H_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_H_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_Large_click {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_Large_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_Large_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_Large_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_Large_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_Large_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_Large_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_Large_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_List_click {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_List_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_List_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_List_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_List_ON_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_List_ON_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_List_ON_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_List_ON_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_List_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_List_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_List_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_List_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_O_click {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_O_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_O_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_O_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_O_ON_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_O_ON_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_O_ON_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_O_ON_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_O_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_O_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_O_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_O_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_Small_click {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_Small_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_Small_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_Small_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_Small_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_Small_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_Small_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_Small_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_V_click {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_V_click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_V_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_V_non_active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_V_ON_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_V_ON_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_V_ON_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_V_ON_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_V_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_V_rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_Thumb_V_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_V_stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] x150_TIFF_Str {
            get {
                object obj = ResourceManager.GetObject("x150_TIFF_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_uArrowL_Click {
            get {
                object obj = ResourceManager.GetObject("X150_uArrowL_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_uArrowL_NonActive {
            get {
                object obj = ResourceManager.GetObject("X150_uArrowL_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_uArrowL_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_uArrowL_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_uArrowL_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_uArrowL_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_uArrowR_Click {
            get {
                object obj = ResourceManager.GetObject("X150_uArrowR_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_uArrowR_NonActive {
            get {
                object obj = ResourceManager.GetObject("X150_uArrowR_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_uArrowR_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_uArrowR_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_uArrowR_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_uArrowR_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_uPullDown_Click {
            get {
                object obj = ResourceManager.GetObject("X150_uPullDown_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_uPullDown_NonActive {
            get {
                object obj = ResourceManager.GetObject("X150_uPullDown_NonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_uPullDown_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_uPullDown_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_uPullDown_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_uPullDown_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_uStrAreaLR_Active {
            get {
                object obj = ResourceManager.GetObject("X150_uStrAreaLR_Active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_uStrAreaLR_S_Active {
            get {
                object obj = ResourceManager.GetObject("X150_uStrAreaLR_S_Active", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_uStrAreaR_Click {
            get {
                object obj = ResourceManager.GetObject("X150_uStrAreaR_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_uStrAreaR_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_uStrAreaR_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_uStrAreaR_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_uStrAreaR_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_X3F_Str {
            get {
                object obj = ResourceManager.GetObject("X150_X3F_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_X3I_Str {
            get {
                object obj = ResourceManager.GetObject("X150_X3I_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_X3IBtn_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X150_X3IBtn_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_X3IBtn_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_X3IBtn_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_X3IBtn_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_X3IBtn_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X150_X3IBtn_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_X3IBtn_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X3F_ico {
            get {
                object obj = ResourceManager.GetObject("X3F_ico", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X3F_Str {
            get {
                object obj = ResourceManager.GetObject("X3F_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X3FBtn_Adj_Click {
            get {
                object obj = ResourceManager.GetObject("X3FBtn_Adj_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X3FBtn_Adj_nonActive {
            get {
                object obj = ResourceManager.GetObject("X3FBtn_Adj_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X3FBtn_Adj_Rollover {
            get {
                object obj = ResourceManager.GetObject("X3FBtn_Adj_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X3FBtn_Adj_Stay {
            get {
                object obj = ResourceManager.GetObject("X3FBtn_Adj_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X3I_ico {
            get {
                object obj = ResourceManager.GetObject("X3I_ico", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X3I_Str {
            get {
                object obj = ResourceManager.GetObject("X3I_Str", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X3IBtn_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X3IBtn_rv_Click", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X3IBtn_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X3IBtn_rv_nonActive", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X3IBtn_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X3IBtn_rv_Rollover", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] X3IBtn_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X3IBtn_rv_Stay", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
