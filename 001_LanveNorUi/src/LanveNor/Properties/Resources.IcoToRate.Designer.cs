namespace LanveNor.Properties {
    
    
    internal partial class Resources {

        internal static global::System.Drawing.Bitmap ico_nonlock1 {
            get {
                object obj = ResourceManager.GetObject("ico_nonlock1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ico_nonmark {
            get {
                object obj = ResourceManager.GetObject("ico_nonmark", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ico_nonmark1 {
            get {
                object obj = ResourceManager.GetObject("ico_nonmark1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ico_nonmono {
            get {
                object obj = ResourceManager.GetObject("ico_nonmono", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ico_rv_lock_1 {
            get {
                object obj = ResourceManager.GetObject("ico_rv_lock_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ico_rv_mark1 {
            get {
                object obj = ResourceManager.GetObject("ico_rv_mark1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ico_rv_mono1 {
            get {
                object obj = ResourceManager.GetObject("ico_rv_mono1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ico_rv_nonlock1 {
            get {
                object obj = ResourceManager.GetObject("ico_rv_nonlock1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ico_rv_nonmark1 {
            get {
                object obj = ResourceManager.GetObject("ico_rv_nonmark1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ico_rv_nonmono1 {
            get {
                object obj = ResourceManager.GetObject("ico_rv_nonmono1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image_rv_Sv_Click1 {
            get {
                object obj = ResourceManager.GetObject("Image_rv_Sv_Click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image_rv_Sv_nonActive1 {
            get {
                object obj = ResourceManager.GetObject("Image_rv_Sv_nonActive1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image_rv_Sv_Rollover1 {
            get {
                object obj = ResourceManager.GetObject("Image_rv_Sv_Rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image_rv_Sv_Stay1 {
            get {
                object obj = ResourceManager.GetObject("Image_rv_Sv_Stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image_Sv_Click1 {
            get {
                object obj = ResourceManager.GetObject("Image_Sv_Click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image_Sv_nonActive1 {
            get {
                object obj = ResourceManager.GetObject("Image_Sv_nonActive1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image_Sv_Rollover1 {
            get {
                object obj = ResourceManager.GetObject("Image_Sv_Rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image_Sv_Stay1 {
            get {
                object obj = ResourceManager.GetObject("Image_Sv_Stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap indicator_1 {
            get {
                object obj = ResourceManager.GetObject("indicator_1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap indicator_2 {
            get {
                object obj = ResourceManager.GetObject("indicator_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap indicator_3 {
            get {
                object obj = ResourceManager.GetObject("indicator_3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Info_Bar {
            get {
                object obj = ResourceManager.GetObject("Info_Bar", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Info_click1 {
            get {
                object obj = ResourceManager.GetObject("Info_click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Info_nonActive {
            get {
                object obj = ResourceManager.GetObject("Info_nonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Info_rollover1 {
            get {
                object obj = ResourceManager.GetObject("Info_rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Info_rv_Click1 {
            get {
                object obj = ResourceManager.GetObject("Info_rv_Click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Info_rv_NonActive1 {
            get {
                object obj = ResourceManager.GetObject("Info_rv_NonActive1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Info_rv_Rollover1 {
            get {
                object obj = ResourceManager.GetObject("Info_rv_Rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Info_rv_Stay1 {
            get {
                object obj = ResourceManager.GetObject("Info_rv_Stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Info_stay1 {
            get {
                object obj = ResourceManager.GetObject("Info_stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap JPEG_Str {
            get {
                object obj = ResourceManager.GetObject("JPEG_Str", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap jpg_ico1 {
            get {
                object obj = ResourceManager.GetObject("jpg_ico1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap K_AdjSlider_Pal {
            get {
                object obj = ResourceManager.GetObject("K_AdjSlider_Pal", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LAE_Cursor {
            get {
                object obj = ResourceManager.GetObject("LAE_Cursor", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LAE_Cursor1 {
            get {
                object obj = ResourceManager.GetObject("LAE_Cursor1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LAE_OffRollOver {
            get {
                object obj = ResourceManager.GetObject("LAE_OffRollOver", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LAE_OffRollOver1 {
            get {
                object obj = ResourceManager.GetObject("LAE_OffRollOver1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LAE_OffStay {
            get {
                object obj = ResourceManager.GetObject("LAE_OffStay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LAE_OffStay1 {
            get {
                object obj = ResourceManager.GetObject("LAE_OffStay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LAE_OnRollOver {
            get {
                object obj = ResourceManager.GetObject("LAE_OnRollOver", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LAE_OnRollOver1 {
            get {
                object obj = ResourceManager.GetObject("LAE_OnRollOver1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LAE_OnStay {
            get {
                object obj = ResourceManager.GetObject("LAE_OnStay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LAE_OnStay1 {
            get {
                object obj = ResourceManager.GetObject("LAE_OnStay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LAE_Unactive {
            get {
                object obj = ResourceManager.GetObject("LAE_Unactive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LAE_Unactive1 {
            get {
                object obj = ResourceManager.GetObject("LAE_Unactive1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LauretteHLeft {
            get {
                object obj = ResourceManager.GetObject("LauretteHLeft", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LauretteHMid {
            get {
                object obj = ResourceManager.GetObject("LauretteHMid", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LauretteHRight {
            get {
                object obj = ResourceManager.GetObject("LauretteHRight", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LauretteHSpacer {
            get {
                object obj = ResourceManager.GetObject("LauretteHSpacer", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LauretteVBottom {
            get {
                object obj = ResourceManager.GetObject("LauretteVBottom", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LauretteVMid {
            get {
                object obj = ResourceManager.GetObject("LauretteVMid", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LauretteVSpacer {
            get {
                object obj = ResourceManager.GetObject("LauretteVSpacer", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LauretteVTop {
            get {
                object obj = ResourceManager.GetObject("LauretteVTop", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Less_Str {
            get {
                object obj = ResourceManager.GetObject("Less_Str", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap link_click {
            get {
                object obj = ResourceManager.GetObject("link_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap link_nonactive {
            get {
                object obj = ResourceManager.GetObject("link_nonactive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap link_on {
            get {
                object obj = ResourceManager.GetObject("link_on", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap link_on_rollover {
            get {
                object obj = ResourceManager.GetObject("link_on_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap link_rollover {
            get {
                object obj = ResourceManager.GetObject("link_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap link_stay {
            get {
                object obj = ResourceManager.GetObject("link_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Lock_click1 {
            get {
                object obj = ResourceManager.GetObject("Lock_click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Lock_non_active1 {
            get {
                object obj = ResourceManager.GetObject("Lock_non_active1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Lock_rollover1 {
            get {
                object obj = ResourceManager.GetObject("Lock_rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Lock_rv_Click1 {
            get {
                object obj = ResourceManager.GetObject("Lock_rv_Click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Lock_rv_NonActive1 {
            get {
                object obj = ResourceManager.GetObject("Lock_rv_NonActive1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Lock_rv_Rollover1 {
            get {
                object obj = ResourceManager.GetObject("Lock_rv_Rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Lock_rv_Stay1 {
            get {
                object obj = ResourceManager.GetObject("Lock_rv_Stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Lock_stay1 {
            get {
                object obj = ResourceManager.GetObject("Lock_stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Lopelock_icon {
            get {
                object obj = ResourceManager.GetObject("Lopelock_icon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Lopelock_non_active {
            get {
                object obj = ResourceManager.GetObject("Lopelock_non_active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Lopelock_OnRollover {
            get {
                object obj = ResourceManager.GetObject("Lopelock_OnRollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Lopelock_OnStay {
            get {
                object obj = ResourceManager.GetObject("Lopelock_OnStay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Lopelock_Rollover {
            get {
                object obj = ResourceManager.GetObject("Lopelock_Rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Lopelock_Stay {
            get {
                object obj = ResourceManager.GetObject("Lopelock_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Loupe_Click1 {
            get {
                object obj = ResourceManager.GetObject("Loupe_Click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Loupe_nonActive1 {
            get {
                object obj = ResourceManager.GetObject("Loupe_nonActive1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Loupe_On1 {
            get {
                object obj = ResourceManager.GetObject("Loupe_On1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap loupe_plus {
            get {
                object obj = ResourceManager.GetObject("loupe_plus", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Loupe_Rollover1 {
            get {
                object obj = ResourceManager.GetObject("Loupe_Rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Loupe_Stay1 {
            get {
                object obj = ResourceManager.GetObject("Loupe_Stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LOW {
            get {
                object obj = ResourceManager.GetObject("LOW", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Mark_click1 {
            get {
                object obj = ResourceManager.GetObject("Mark_click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Mark_non_active1 {
            get {
                object obj = ResourceManager.GetObject("Mark_non_active1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Mark_rollover1 {
            get {
                object obj = ResourceManager.GetObject("Mark_rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Mark_rv_Click1 {
            get {
                object obj = ResourceManager.GetObject("Mark_rv_Click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Mark_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("Mark_rv_nonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Mark_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("Mark_rv_Rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Mark_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("Mark_rv_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Mark_stay1 {
            get {
                object obj = ResourceManager.GetObject("Mark_stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap MED {
            get {
                object obj = ResourceManager.GetObject("MED", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Mono_click1 {
            get {
                object obj = ResourceManager.GetObject("Mono_click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Mono_non_active1 {
            get {
                object obj = ResourceManager.GetObject("Mono_non_active1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Mono_rollover1 {
            get {
                object obj = ResourceManager.GetObject("Mono_rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Mono_stay1 {
            get {
                object obj = ResourceManager.GetObject("Mono_stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap More_Str {
            get {
                object obj = ResourceManager.GetObject("More_Str", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap NR_Selecter_NonActive {
            get {
                object obj = ResourceManager.GetObject("NR_Selecter_NonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap NR_Selecter_Pal {
            get {
                object obj = ResourceManager.GetObject("NR_Selecter_Pal", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Open_New_Click1 {
            get {
                object obj = ResourceManager.GetObject("Open_New_Click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Open_New_non_active1 {
            get {
                object obj = ResourceManager.GetObject("Open_New_non_active1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Open_New_rollover1 {
            get {
                object obj = ResourceManager.GetObject("Open_New_rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Open_New_Stay1 {
            get {
                object obj = ResourceManager.GetObject("Open_New_Stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap PalBar_Close_click {
            get {
                object obj = ResourceManager.GetObject("PalBar_Close_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap PalBar_Close_rollover {
            get {
                object obj = ResourceManager.GetObject("PalBar_Close_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap PalBar_Close_stay {
            get {
                object obj = ResourceManager.GetObject("PalBar_Close_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap PalBar_Open_click {
            get {
                object obj = ResourceManager.GetObject("PalBar_Open_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap PalBar_Open_rollover {
            get {
                object obj = ResourceManager.GetObject("PalBar_Open_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap PalBar_Open_stay {
            get {
                object obj = ResourceManager.GetObject("PalBar_Open_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Palette_tab_base {
            get {
                object obj = ResourceManager.GetObject("Palette_tab_base", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Palette_tab_click {
            get {
                object obj = ResourceManager.GetObject("Palette_tab_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Palette_tab_noactive {
            get {
                object obj = ResourceManager.GetObject("Palette_tab_noactive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Palette_tab_rollover {
            get {
                object obj = ResourceManager.GetObject("Palette_tab_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Palette_tab_stay {
            get {
                object obj = ResourceManager.GetObject("Palette_tab_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Panel_Tag {
            get {
                object obj = ResourceManager.GetObject("Panel_Tag", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap pict_switch {
            get {
                object obj = ResourceManager.GetObject("pict_switch", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Preference_base {
            get {
                object obj = ResourceManager.GetObject("Preference_base", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap preference_setting {
            get {
                object obj = ResourceManager.GetObject("preference_setting", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap preference_setting1 {
            get {
                object obj = ResourceManager.GetObject("preference_setting1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap PrintPreview_base {
            get {
                object obj = ResourceManager.GetObject("PrintPreview_base", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Prt_click1 {
            get {
                object obj = ResourceManager.GetObject("Prt_click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Prt_nonActive1 {
            get {
                object obj = ResourceManager.GetObject("Prt_nonActive1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Prt_rollover1 {
            get {
                object obj = ResourceManager.GetObject("Prt_rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Prt_rv_Click1 {
            get {
                object obj = ResourceManager.GetObject("Prt_rv_Click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Prt_rv_nonActive1 {
            get {
                object obj = ResourceManager.GetObject("Prt_rv_nonActive1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Prt_rv_Rollover1 {
            get {
                object obj = ResourceManager.GetObject("Prt_rv_Rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Prt_rv_Stay1 {
            get {
                object obj = ResourceManager.GetObject("Prt_rv_Stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Prt_stay1 {
            get {
                object obj = ResourceManager.GetObject("Prt_stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rabel_blue {
            get {
                object obj = ResourceManager.GetObject("rabel_blue", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rabel_blue_rollover {
            get {
                object obj = ResourceManager.GetObject("rabel_blue_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rabel_green {
            get {
                object obj = ResourceManager.GetObject("rabel_green", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rabel_green_rollover {
            get {
                object obj = ResourceManager.GetObject("rabel_green_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rabel_off {
            get {
                object obj = ResourceManager.GetObject("rabel_off", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rabel_off_rollover {
            get {
                object obj = ResourceManager.GetObject("rabel_off_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rabel_purple {
            get {
                object obj = ResourceManager.GetObject("rabel_purple", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rabel_purple_rollover {
            get {
                object obj = ResourceManager.GetObject("rabel_purple_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rabel_red {
            get {
                object obj = ResourceManager.GetObject("rabel_red", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rabel_red_rollover {
            get {
                object obj = ResourceManager.GetObject("rabel_red_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rabel_yellow {
            get {
                object obj = ResourceManager.GetObject("rabel_yellow", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rabel_yellow_rollover {
            get {
                object obj = ResourceManager.GetObject("rabel_yellow_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap radio_btn {
            get {
                object obj = ResourceManager.GetObject("radio_btn", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap radio_btn_nonActive {
            get {
                object obj = ResourceManager.GetObject("radio_btn_nonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rate_delete {
            get {
                object obj = ResourceManager.GetObject("rate_delete", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rate_delete_rollover {
            get {
                object obj = ResourceManager.GetObject("rate_delete_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rate_off {
            get {
                object obj = ResourceManager.GetObject("rate_off", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rate_off_rollover {
            get {
                object obj = ResourceManager.GetObject("rate_off_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rate_on {
            get {
                object obj = ResourceManager.GetObject("rate_on", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rate_on_pop {
            get {
                object obj = ResourceManager.GetObject("rate_on_pop", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rate_on_rollover {
            get {
                object obj = ResourceManager.GetObject("rate_on_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
