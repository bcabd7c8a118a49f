namespace LanveNor.Properties {
    
    
    internal partial class Resources {

        /// <summary>
        ///   X125 Mono click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Mono_click {
            get {
                object obj = ResourceManager.GetObject("X125_Mono_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Mono non active に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Mono_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Mono_non_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Mono rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Mono_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Mono_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Mono stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Mono_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Mono_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Open_New_Click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Open_New_Click {
            get {
                object obj = ResourceManager.GetObject("X125_Open_New_Click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Open New non active に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Open_New_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Open_New_non_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Open New rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Open_New_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Open_New_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Open_New_Stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Open_New_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_Open_New_Stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Prt click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Prt_click {
            get {
                object obj = ResourceManager.GetObject("X125_Prt_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Prt nonActive に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Prt_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_Prt_nonActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Prt rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Prt_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Prt_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Prt_rv_Click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Prt_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X125_Prt_rv_Click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Prt_rv_nonActive に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Prt_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_Prt_rv_nonActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Prt_rv_Rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Prt_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Prt_rv_Rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Prt_rv_Stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Prt_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_Prt_rv_Stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Prt stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Prt_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Prt_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   x125_rawSave_Btn_Click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap x125_rawSave_Btn_Click {
            get {
                object obj = ResourceManager.GetObject("x125_rawSave_Btn_Click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   x125_rawSave_Btn_nonActive に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap x125_rawSave_Btn_nonActive {
            get {
                object obj = ResourceManager.GetObject("x125_rawSave_Btn_nonActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   x125_rawSave_Btn_Rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap x125_rawSave_Btn_Rollover {
            get {
                object obj = ResourceManager.GetObject("x125_rawSave_Btn_Rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   x125_rawSave_Btn_Stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap x125_rawSave_Btn_Stay {
            get {
                object obj = ResourceManager.GetObject("x125_rawSave_Btn_Stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Review_click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Review_click {
            get {
                object obj = ResourceManager.GetObject("X125_Review_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Review non active に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Review_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Review_non_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Review rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Review_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Review_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Review stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Review_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Review_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Rotate_L_click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Rotate_L_click {
            get {
                object obj = ResourceManager.GetObject("X125_Rotate_L_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Rotate_L_non_active に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Rotate_L_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Rotate_L_non_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Rotate_L_rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Rotate_L_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Rotate_L_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Rotate_L_stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Rotate_L_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Rotate_L_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Rotate_R_click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Rotate_R_click {
            get {
                object obj = ResourceManager.GetObject("X125_Rotate_R_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Rotate_R_non_active に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Rotate_R_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Rotate_R_non_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Rotate_R_rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Rotate_R_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Rotate_R_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Rotate_R_stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Rotate_R_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Rotate_R_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_RotateL_rv_Click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_RotateL_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X125_RotateL_rv_Click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_RotateL_rv_nonActive に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_RotateL_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_RotateL_rv_nonActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_RotateL_rv_Rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_RotateL_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_RotateL_rv_Rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_RotateL_rv_Stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_RotateL_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_RotateL_rv_Stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_RotateR_rv_Click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_RotateR_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X125_RotateR_rv_Click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_RotateR_rv_nonActive に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_RotateR_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_RotateR_rv_nonActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_RotateR_rv_Rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_RotateR_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_RotateR_rv_Rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_RotateR_rv_Stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_RotateR_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_RotateR_rv_Stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Select_Auto に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Select_Auto {
            get {
                object obj = ResourceManager.GetObject("X125_Select_Auto", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Select_cstm に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Select_cstm {
            get {
                object obj = ResourceManager.GetObject("X125_Select_cstm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_select_File に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_select_File {
            get {
                object obj = ResourceManager.GetObject("X125_select_File", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_select_X3F に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_select_X3F {
            get {
                object obj = ResourceManager.GetObject("X125_select_X3F", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_SelecterBar_rv に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_SelecterBar_rv {
            get {
                object obj = ResourceManager.GetObject("X125_SelecterBar_rv", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Slideshow click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Slideshow_click {
            get {
                object obj = ResourceManager.GetObject("X125_Slideshow_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Slideshow nonActive に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Slideshow_nonActive {
            get {
                object obj = ResourceManager.GetObject("X125_Slideshow_nonActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Slideshow rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Slideshow_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Slideshow_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Slideshow stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Slideshow_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Slideshow_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Thumb_H_click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_H_click {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_H_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Thumb_H_non_active に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_H_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_H_non_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Thumb_H_ON_rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_H_ON_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_H_ON_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Thumb_H_ON_stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_H_ON_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_H_ON_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Thumb_H_rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_H_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_H_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Thumb_H_stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_H_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_H_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Thumb Large click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_Large_click {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_Large_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Thumb Large non active に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_Large_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_Large_non_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Thumb Large rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_Large_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_Large_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Thumb Large stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_Large_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_Large_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Thumb List click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_List_click {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_List_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Mono click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_List_click1 {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_List_click1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Thumb List non active に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_List_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_List_non_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Thumb_List_ON_Rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_List_ON_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_List_ON_Rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Thumb_List_ON_Stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_List_ON_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_List_ON_Stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Thumb List rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_List_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_List_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Thumb List stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_List_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_List_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Thumb_O click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_O_click {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_O_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Thumb_O non active に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_O_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_O_non_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Thumb_O_ON rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_O_ON_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_O_ON_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Thumb_O_ON_stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_O_ON_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_O_ON_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Thumb O rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_O_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_O_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Thumb O stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_O_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_O_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Thumb_Small_click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_Small_click {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_Small_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Thumb Small non active に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_Small_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_Small_non_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125 Thumb Small rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_Small_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_Small_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Thumb_Small_Stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_Small_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_Small_Stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Thumb_V_click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_V_click {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_V_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Thumb_V_non_active に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_V_non_active {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_V_non_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Thumb_V_ON_rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_V_ON_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_V_ON_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Thumb_V_ON_stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_V_ON_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_V_ON_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Thumb_V_rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_V_rollover {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_V_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_Thumb_V_stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_Thumb_V_stay {
            get {
                object obj = ResourceManager.GetObject("X125_Thumb_V_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   x125_TIFF_Str に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap x125_TIFF_Str {
            get {
                object obj = ResourceManager.GetObject("x125_TIFF_Str", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_uArrowL_Click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_uArrowL_Click {
            get {
                object obj = ResourceManager.GetObject("X125_uArrowL_Click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_uArrowL_NonActive に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_uArrowL_NonActive {
            get {
                object obj = ResourceManager.GetObject("X125_uArrowL_NonActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_uArrowL_Rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_uArrowL_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_uArrowL_Rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_uArrowL_Stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_uArrowL_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_uArrowL_Stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_uArrowR_Click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_uArrowR_Click {
            get {
                object obj = ResourceManager.GetObject("X125_uArrowR_Click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_uArrowR_NonActive に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_uArrowR_NonActive {
            get {
                object obj = ResourceManager.GetObject("X125_uArrowR_NonActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_uArrowR_Rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_uArrowR_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_uArrowR_Rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_uArrowR_Stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_uArrowR_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_uArrowR_Stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_uPullDown_Click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_uPullDown_Click {
            get {
                object obj = ResourceManager.GetObject("X125_uPullDown_Click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_uPullDown_NonActive に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_uPullDown_NonActive {
            get {
                object obj = ResourceManager.GetObject("X125_uPullDown_NonActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_uPullDown_Rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_uPullDown_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_uPullDown_Rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_uPullDown_Stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_uPullDown_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_uPullDown_Stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_uStrAreaLR_Active に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_uStrAreaLR_Active {
            get {
                object obj = ResourceManager.GetObject("X125_uStrAreaLR_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_uStrAreaLR_S_Active に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_uStrAreaLR_S_Active {
            get {
                object obj = ResourceManager.GetObject("X125_uStrAreaLR_S_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_uStrAreaR_Click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_uStrAreaR_Click {
            get {
                object obj = ResourceManager.GetObject("X125_uStrAreaR_Click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_uStrAreaR_Rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_uStrAreaR_Rollover {
            get {
                object obj = ResourceManager.GetObject("X125_uStrAreaR_Rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_uStrAreaR_Stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_uStrAreaR_Stay {
            get {
                object obj = ResourceManager.GetObject("X125_uStrAreaR_Stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_X3F_Str に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_X3F_Str {
            get {
                object obj = ResourceManager.GetObject("X125_X3F_Str", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X125_X3I_Str に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X125_X3I_Str {
            get {
                object obj = ResourceManager.GetObject("X125_X3I_Str", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150_1:1_click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_1_1_click {
            get {
                object obj = ResourceManager.GetObject("X150_1_1_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150 1:1 nonactive に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_1_1_nonactive {
            get {
                object obj = ResourceManager.GetObject("X150_1_1_nonactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150 1:1 rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_1_1_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_1_1_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150 1:1 stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_1_1_stay {
            get {
                object obj = ResourceManager.GetObject("X150_1_1_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150_AdjPal_Click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_AdjPal_Click {
            get {
                object obj = ResourceManager.GetObject("X150_AdjPal_Click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150_AdjPal_nonActive に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_AdjPal_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_AdjPal_nonActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150_AdjPal_Rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_AdjPal_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_AdjPal_Rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150_AdjPal_Stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_AdjPal_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_AdjPal_Stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150 All  X3I click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_All_X3I_click {
            get {
                object obj = ResourceManager.GetObject("X150_All_X3I_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150 All  X3I non active に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_All_X3I_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_All_X3I_non_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150 All  X3I rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_All_X3I_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_All_X3I_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150 All  X3I stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_All_X3I_stay {
            get {
                object obj = ResourceManager.GetObject("X150_All_X3I_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150_Auto_Str に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_Auto_Str {
            get {
                object obj = ResourceManager.GetObject("X150_Auto_Str", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150 Brtns non active に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_Brtns_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Brtns_non_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150_Brtns_on_rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_Brtns_on_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Brtns_on_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150_Brtns_on_stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_Brtns_on_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Brtns_on_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150 Brtns rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_Brtns_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Brtns_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150 Brtns stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_Brtns_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Brtns_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150 Cho X3F click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_Cho_X3F_click {
            get {
                object obj = ResourceManager.GetObject("X150_Cho_X3F_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150 Cho X3F non active に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_Cho_X3F_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Cho_X3F_non_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150 Cho X3F rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_Cho_X3F_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Cho_X3F_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150 Cho X3F stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_Cho_X3F_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Cho_X3F_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150_compare_click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_compare_click {
            get {
                object obj = ResourceManager.GetObject("X150_compare_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150 compare on に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_compare_on {
            get {
                object obj = ResourceManager.GetObject("X150_compare_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150_compare_on_rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_compare_on_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_compare_on_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150_compare_rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_compare_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_compare_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150_compare_stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_compare_stay {
            get {
                object obj = ResourceManager.GetObject("X150_compare_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150_Cstm_Str に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_Cstm_Str {
            get {
                object obj = ResourceManager.GetObject("X150_Cstm_Str", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150 Delete click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_Delete_click {
            get {
                object obj = ResourceManager.GetObject("X150_Delete_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150 Delete non active に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_Delete_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Delete_non_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150 Delete rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_Delete_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Delete_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150_Delete_rv_Click に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_Delete_rv_Click {
            get {
                object obj = ResourceManager.GetObject("X150_Delete_rv_Click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150_Delete_rv_nonActive に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_Delete_rv_nonActive {
            get {
                object obj = ResourceManager.GetObject("X150_Delete_rv_nonActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150_Delete_rv_Rollover に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_Delete_rv_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Delete_rv_Rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   X150_Delete_rv_Stay に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap X150_Delete_rv_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Delete_rv_Stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
