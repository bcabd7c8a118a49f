namespace LanveNor.Properties {
    internal partial class Resources {
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_Thumb_O_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_O_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_Thumb_Small_click {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_Small_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_Thumb_Small_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_Small_non_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_Thumb_Small_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_Small_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_Thumb_Small_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_Small_Stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_Thumb_V_click {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_V_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_Thumb_V_non_active {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_V_non_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_Thumb_V_ON_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_V_ON_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_Thumb_V_ON_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_V_ON_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_Thumb_V_rollover {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_V_rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_Thumb_V_stay {
            get {
                object obj = ResourceManager.GetObject("X150_Thumb_V_stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap x150_TIFF_Str {
            get {
                object obj = ResourceManager.GetObject("x150_TIFF_Str", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_uArrowL_Click {
            get {
                object obj = ResourceManager.GetObject("X150_uArrowL_Click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_uArrowL_NonActive {
            get {
                object obj = ResourceManager.GetObject("X150_uArrowL_NonActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_uArrowL_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_uArrowL_Rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_uArrowL_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_uArrowL_Stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_uArrowR_Click {
            get {
                object obj = ResourceManager.GetObject("X150_uArrowR_Click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_uArrowR_NonActive {
            get {
                object obj = ResourceManager.GetObject("X150_uArrowR_NonActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_uArrowR_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_uArrowR_Rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_uArrowR_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_uArrowR_Stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_uPullDown_Click {
            get {
                object obj = ResourceManager.GetObject("X150_uPullDown_Click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_uPullDown_NonActive {
            get {
                object obj = ResourceManager.GetObject("X150_uPullDown_NonActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_uPullDown_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_uPullDown_Rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_uPullDown_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_uPullDown_Stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_uStrAreaLR_Active {
            get {
                object obj = ResourceManager.GetObject("X150_uStrAreaLR_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_uStrAreaLR_S_Active {
            get {
                object obj = ResourceManager.GetObject("X150_uStrAreaLR_S_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_uStrAreaR_Click {
            get {
                object obj = ResourceManager.GetObject("X150_uStrAreaR_Click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_uStrAreaR_Rollover {
            get {
                object obj = ResourceManager.GetObject("X150_uStrAreaR_Rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_uStrAreaR_Stay {
            get {
                object obj = ResourceManager.GetObject("X150_uStrAreaR_Stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_X3F_Str {
            get {
                object obj = ResourceManager.GetObject("X150_X3F_Str", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X150_X3I_Str {
            get {
                object obj = ResourceManager.GetObject("X150_X3I_Str", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X3F_ico1 {
            get {
                object obj = ResourceManager.GetObject("X3F_ico1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X3F_Str {
            get {
                object obj = ResourceManager.GetObject("X3F_Str", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X3FBtn_Adj_Click {
            get {
                object obj = ResourceManager.GetObject("X3FBtn_Adj_Click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X3FBtn_Adj_nonActive {
            get {
                object obj = ResourceManager.GetObject("X3FBtn_Adj_nonActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X3FBtn_Adj_Rollover {
            get {
                object obj = ResourceManager.GetObject("X3FBtn_Adj_Rollover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X3FBtn_Adj_Stay {
            get {
                object obj = ResourceManager.GetObject("X3FBtn_Adj_Stay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X3I_ico1 {
            get {
                object obj = ResourceManager.GetObject("X3I_ico1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap X3I_Str {
            get {
                object obj = ResourceManager.GetObject("X3I_Str", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
