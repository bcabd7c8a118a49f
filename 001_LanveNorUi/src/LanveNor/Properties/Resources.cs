/*
 * Exposes named images from the application's resources as static, read-only properties, so other
 * code can write Resources.Thumb_V_stay instead of a string lookup. Every getter does the same two
 * steps: it asks ResourceManager for the object stored under a literal key, passing
 * resourceCulture, and then casts the result to Bitmap, or to Icon for BRIREREL5_icon. No fields
 * are declared here, so nothing is cached between calls and each read of a property is a new
 * lookup. The getters take no arguments and need no call order; the only state they share is
 * ResourceManager and resourceCulture. Many entries come in sets under one prefix, with suffixes
 * such as click, non-active, rollover and stay.
 */
namespace LanveNor.Properties
{
    internal partial class Resources
    {
        /// <summary>
        /// rawSave_Btn_Click opens the rawSave_Btn set of four keys: Click, nonActive, Rollover and
        /// Stay. Other sets spell the same suffixes differently, for example Review_click1 or
        /// Rotate_L_non_active1. Code that builds a key by joining a prefix and a state word
        /// therefore cannot use one pattern for every set. It has to read each property by its
        /// exact name.
        /// </summary>
        internal static global::System.Drawing.Bitmap rawSave_Btn_Click
        {
            get
            {
                // The second argument passes resourceCulture to the lookup on every call. The
                // getter reads it fresh each time rather than storing it, so the lookup receives
                // whatever value resourceCulture holds at the moment of the read. Every other
                // getter in this class follows the same two-argument form.
                object obj = ResourceManager.GetObject("rawSave_Btn_Click", resourceCulture);
                // The explicit cast has two outcomes besides success. A null result stays null, so
                // a caller that draws the image straight away must allow for a missing entry. An
                // object of another type stored under this key, such as an Icon or a string,
                // throws InvalidCastException here rather than later in the caller.
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The key is the string literal in the getter, not the property name. Renaming this
        /// property leaves the lookup for "rawSave_Btn_nonActive" unchanged. Renaming the entry in
        /// the resource data without editing the literal leaves the lookup with nothing to find.
        /// </summary>
        internal static global::System.Drawing.Bitmap rawSave_Btn_nonActive
        {
            get
            {
                object obj = ResourceManager.GetObject("rawSave_Btn_nonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// No field keeps the returned object, so two reads of rawSave_Btn_Rollover are two
        /// separate lookups. A caller that reads it repeatedly, for example while painting, and
        /// wants only one lookup has to store the returned Bitmap itself.
        /// </summary>
        internal static global::System.Drawing.Bitmap rawSave_Btn_Rollover
        {
            get
            {
                object obj = ResourceManager.GetObject("rawSave_Btn_Rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Stay closes the rawSave_Btn set. All four of its keys share the prefix rawSave_Btn_ and
        /// differ only in the suffix. Adding a fifth state means adding both a new entry and a new
        /// property with the same literal key.
        /// </summary>
        internal static global::System.Drawing.Bitmap rawSave_Btn_Stay
        {
            get
            {
                object obj = ResourceManager.GetObject("rawSave_Btn_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// RES_Selecter and RES_Selecter_NonActive are a pair, not a four-state set. Neither a
        /// click, a rollover nor a stay key exists under this prefix. Code that switches between
        /// these images has only these two properties to choose from.
        /// </summary>
        internal static global::System.Drawing.Bitmap RES_Selecter
        {
            get
            {
                object obj = ResourceManager.GetObject("RES_Selecter", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap RES_Selecter_NonActive
        {
            get
            {
                object obj = ResourceManager.GetObject("RES_Selecter_NonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The Review set repeats the four-state pattern but ends every key with the digit 1. The
        /// lookup is for "Review_click1", so a key written as "Review_click" would match none of
        /// these four entries.
        /// </summary>
        internal static global::System.Drawing.Bitmap Review_click1
        {
            get
            {
                object obj = ResourceManager.GetObject("Review_click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Review_non_active1
        {
            get
            {
                object obj = ResourceManager.GetObject("Review_non_active1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Review_rollover1
        {
            get
            {
                object obj = ResourceManager.GetObject("Review_rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Review_stay1
        {
            get
            {
                object obj = ResourceManager.GetObject("Review_stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// rightArrow and rightArrow_rollover are the only two entries with this prefix. The base
        /// key has no state suffix at all, so the plain name serves as the default image of the
        /// pair.
        /// </summary>
        internal static global::System.Drawing.Bitmap rightArrow
        {
            get
            {
                object obj = ResourceManager.GetObject("rightArrow", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rightArrow_rollover
        {
            get
            {
                object obj = ResourceManager.GetObject("rightArrow_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Rotate_L_click1, Rotate_L_non_active1, Rotate_L_rollover1 and Rotate_L_stay1 form one
        /// set. Its suffixes use lowercase words joined by underscores and end in 1, matching the
        /// Review set rather than rawSave_Btn.
        /// </summary>
        internal static global::System.Drawing.Bitmap Rotate_L_click1
        {
            get
            {
                object obj = ResourceManager.GetObject("Rotate_L_click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Rotate_L_non_active1
        {
            get
            {
                object obj = ResourceManager.GetObject("Rotate_L_non_active1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Rotate_L_rollover1
        {
            get
            {
                object obj = ResourceManager.GetObject("Rotate_L_rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Rotate_L_stay1
        {
            get
            {
                object obj = ResourceManager.GetObject("Rotate_L_stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The Rotate_R set mirrors Rotate_L with the same four suffixes. Swapping the letter after
        /// "Rotate_" from L to R gives the key for the opposite set: "Rotate_L_stay1" becomes
        /// "Rotate_R_stay1".
        /// </summary>
        internal static global::System.Drawing.Bitmap Rotate_R_click1
        {
            get
            {
                object obj = ResourceManager.GetObject("Rotate_R_click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Rotate_R_non_active1
        {
            get
            {
                object obj = ResourceManager.GetObject("Rotate_R_non_active1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Rotate_R_rollover1
        {
            get
            {
                object obj = ResourceManager.GetObject("Rotate_R_rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Rotate_R_stay1
        {
            get
            {
                object obj = ResourceManager.GetObject("Rotate_R_stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// RotateL_rv_ keys are separate entries from the Rotate_L_ keys above, not aliases of
        /// them. Compare "RotateL_rv_Click" with "Rotate_L_click1": the underscore position, the rv
        /// part, the capital C and the trailing digit all differ. Each getter finds only the entry
        /// spelled exactly like its own literal.
        /// </summary>
        internal static global::System.Drawing.Bitmap RotateL_rv_Click
        {
            get
            {
                object obj = ResourceManager.GetObject("RotateL_rv_Click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap RotateL_rv_nonActive
        {
            get
            {
                object obj = ResourceManager.GetObject("RotateL_rv_nonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap RotateL_rv_Rollover
        {
            get
            {
                object obj = ResourceManager.GetObject("RotateL_rv_Rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap RotateL_rv_Stay
        {
            get
            {
                object obj = ResourceManager.GetObject("RotateL_rv_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// RotateR_rv_ mirrors RotateL_rv_ with the suffixes Click, nonActive, Rollover and Stay.
        /// This is the same capitalisation the rawSave_Btn set uses, and it differs from the
        /// Rotate_R_ set above.
        /// </summary>
        internal static global::System.Drawing.Bitmap RotateR_rv_Click
        {
            get
            {
                object obj = ResourceManager.GetObject("RotateR_rv_Click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap RotateR_rv_nonActive
        {
            get
            {
                object obj = ResourceManager.GetObject("RotateR_rv_nonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap RotateR_rv_Rollover
        {
            get
            {
                object obj = ResourceManager.GetObject("RotateR_rv_Rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap RotateR_rv_Stay
        {
            get
            {
                object obj = ResourceManager.GetObject("RotateR_rv_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// S_HI and S_LO are two independent lookups with no state variants. Each returns whatever
        /// object is stored under its own key, cast to Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap S_HI
        {
            get
            {
                object obj = ResourceManager.GetObject("S_HI", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap S_LO
        {
            get
            {
                object obj = ResourceManager.GetObject("S_LO", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The four ScArw_ keys do not share one capitalisation: "ScArw_down" and "ScArw_up" are
        /// lowercase, while "ScArw_Left" and "ScArw_Right" start with a capital. A key built by
        /// joining "ScArw_" to a direction word must copy each spelling as written here.
        /// </summary>
        internal static global::System.Drawing.Bitmap ScArw_down
        {
            get
            {
                object obj = ResourceManager.GetObject("ScArw_down", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ScArw_Left
        {
            get
            {
                object obj = ResourceManager.GetObject("ScArw_Left", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ScArw_Right
        {
            get
            {
                object obj = ResourceManager.GetObject("ScArw_Right", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ScArw_up
        {
            get
            {
                object obj = ResourceManager.GetObject("ScArw_up", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Section_bar is a single entry with no siblings under the same prefix.
        /// </summary>
        internal static global::System.Drawing.Bitmap Section_bar
        {
            get
            {
                object obj = ResourceManager.GetObject("Section_bar", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The six keys from Select_Auto to SelecterBar_rv do not share one prefix spelling.
        /// Select_Auto, Select_cstm and Select_Pos start with a capital S, select_File and
        /// select_X3F start lowercase, and SelecterBar_rv has no underscore after its first word.
        /// </summary>
        internal static global::System.Drawing.Bitmap Select_Auto
        {
            get
            {
                object obj = ResourceManager.GetObject("Select_Auto", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Select_cstm
        {
            get
            {
                object obj = ResourceManager.GetObject("Select_cstm", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap select_File
        {
            get
            {
                object obj = ResourceManager.GetObject("select_File", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Select_Pos
        {
            get
            {
                object obj = ResourceManager.GetObject("Select_Pos", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap select_X3F
        {
            get
            {
                object obj = ResourceManager.GetObject("select_X3F", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap SelecterBar_rv
        {
            get
            {
                object obj = ResourceManager.GetObject("SelecterBar_rv", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// setting_dialog_color and setting_dialog_mono are a pair that differs only in the last
        /// word of the key. Nothing in this class chooses between them; a caller picks the property
        /// it needs.
        /// </summary>
        internal static global::System.Drawing.Bitmap setting_dialog_color
        {
            get
            {
                object obj = ResourceManager.GetObject("setting_dialog_color", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap setting_dialog_mono
        {
            get
            {
                object obj = ResourceManager.GetObject("setting_dialog_mono", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Setting_rev3 and Settings_rev2 differ in two places: the letter s after Setting and the
        /// digit after rev. They are separate keys, so neither lookup falls back to the other.
        /// </summary>
        internal static global::System.Drawing.Bitmap Setting_rev3
        {
            get
            {
                object obj = ResourceManager.GetObject("Setting_rev3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Settings_rev2
        {
            get
            {
                object obj = ResourceManager.GetObject("Settings_rev2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The Slider_Minus_Pal set uses four suffixes: click, NonActive, rollover and Stay, with
        /// mixed capitalisation inside one set. Each property still maps to exactly one literal
        /// key.
        /// </summary>
        internal static global::System.Drawing.Bitmap Slider_Minus_Pal_click
        {
            get
            {
                object obj = ResourceManager.GetObject("Slider_Minus_Pal_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Slider_Minus_Pal_NonActive
        {
            get
            {
                object obj = ResourceManager.GetObject("Slider_Minus_Pal_NonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Slider_Minus_Pal_rollover
        {
            get
            {
                object obj = ResourceManager.GetObject("Slider_Minus_Pal_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Slider_Minus_Pal_Stay
        {
            get
            {
                object obj = ResourceManager.GetObject("Slider_Minus_Pal_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Slider_Plus_Pal mirrors Slider_Minus_Pal with the same four suffixes and the same
        /// capitalisation. Replacing Minus with Plus in a key gives its counterpart, for example
        /// "Slider_Minus_Pal_Stay" becomes "Slider_Plus_Pal_Stay".
        /// </summary>
        internal static global::System.Drawing.Bitmap Slider_Plus_Pal_click
        {
            get
            {
                object obj = ResourceManager.GetObject("Slider_Plus_Pal_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Slider_Plus_Pal_NonActive
        {
            get
            {
                object obj = ResourceManager.GetObject("Slider_Plus_Pal_NonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Slider_Plus_Pal_rollover
        {
            get
            {
                object obj = ResourceManager.GetObject("Slider_Plus_Pal_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Slider_Plus_Pal_Stay
        {
            get
            {
                object obj = ResourceManager.GetObject("Slider_Plus_Pal_Stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The Slideshow set ends each key with 1 and writes its non-active state as nonActive1
        /// with no underscore. Compare Review_non_active1, which has underscores.
        /// </summary>
        internal static global::System.Drawing.Bitmap Slideshow_click1
        {
            get
            {
                object obj = ResourceManager.GetObject("Slideshow_click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Slideshow_nonActive1
        {
            get
            {
                object obj = ResourceManager.GetObject("Slideshow_nonActive1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Slideshow_rollover1
        {
            get
            {
                object obj = ResourceManager.GetObject("Slideshow_rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Slideshow_stay1
        {
            get
            {
                object obj = ResourceManager.GetObject("Slideshow_stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Splitter, Spot_Metering and BRIREREL_help_index are single entries without state variants.
        /// Each returns null if its name is absent from the resources.
        /// </summary>
        internal static global::System.Drawing.Bitmap Splitter
        {
            get
            {
                object obj = ResourceManager.GetObject("Splitter", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Spot_Metering
        {
            get
            {
                object obj = ResourceManager.GetObject("Spot_Metering", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL_help_index
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL_help_index", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// BRIREREL_Splash_Screen is a single Bitmap entry. It shares the BRIREREL_ prefix with
        /// BRIREREL_help_index, but nothing links the two lookups.
        /// </summary>
        internal static global::System.Drawing.Bitmap BRIREREL_Splash_Screen
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL_Splash_Screen", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// BRIREREL5_icon is the only property in this class typed as Icon rather than Bitmap. Its
        /// getter follows the same steps as the others, but the object stored under this key must
        /// be an Icon for the cast to succeed.
        /// </summary>
        internal static global::System.Drawing.Icon BRIREREL5_icon
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon", resourceCulture);
                // Casting to Icon means that a Bitmap stored under "BRIREREL5_icon" throws
                // InvalidCastException here. The BRIREREL5_icon_ Bitmap entries below cannot stand
                // in for this one, because each is reached through its own key and cast.
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        /// The BRIREREL5_icon_ entries are Bitmaps, separate from the BRIREREL5_icon Icon above. The digits
        /// after the underscore are part of each key. BRIREREL5_icon_16 and BRIREREL5_icon_161 therefore name
        /// two different entries, not one.
        /// </summary>
        internal static global::System.Drawing.Bitmap BRIREREL5_icon_16
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// BRIREREL5_icon_161 through BRIREREL5_icon_165 are five more independent entries. The final digit
        /// does not index into the first one, and each entry must exist under its full name.
        /// </summary>
        internal static global::System.Drawing.Bitmap BRIREREL5_icon_161
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_161", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_162
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_162", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_163
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_163", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_164
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_164", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_165
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_165", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The BRIREREL5_icon_24 group follows the same layout as the 16 group above: a base key
        /// plus 241 through 245, giving six separate Bitmap lookups.
        /// </summary>
        internal static global::System.Drawing.Bitmap BRIREREL5_icon_24
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_24", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// BRIREREL5_icon_241 looks up the exact key "BRIREREL5_icon_241". If that entry is absent,
        /// nothing falls back to BRIREREL5_icon_24.
        /// </summary>
        internal static global::System.Drawing.Bitmap BRIREREL5_icon_241
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_241", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_242
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_242", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_243
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_243", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_244
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_244", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_245
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_245", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The same rule holds for BRIREREL5_icon_256, BRIREREL5_icon_2561 and BRIREREL5_icon_2562. The extra
        /// digit extends the key and does not select a frame inside another image.
        /// </summary>
        internal static global::System.Drawing.Bitmap BRIREREL5_icon_256
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_256", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_2561
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_2561", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_2562
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_2562", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The BRIREREL5_icon_32 group runs to 325 and the BRIREREL5_icon_48 group to 485. Each is a flat
        /// list of separate lookups, so adding an entry means adding a property with its exact key.
        /// </summary>
        internal static global::System.Drawing.Bitmap BRIREREL5_icon_32
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_321
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_321", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_322
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_322", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_323
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_323", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_324
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_324", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_325
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_325", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The BRIREREL5_icon_48 group holds six keys, 48 and 481 through 485, each read by its own
        /// getter. Adding a 486 would need a new entry and a new property with that literal key.
        /// </summary>
        internal static global::System.Drawing.Bitmap BRIREREL5_icon_48
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_48", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_481
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_481", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_482
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_482", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_483
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_483", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_484
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_484", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BRIREREL5_icon_485
        {
            get
            {
                object obj = ResourceManager.GetObject("BRIREREL5_icon_485", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The tab_ group has four keys: active, background, click and rollover. It has no stay or
        /// non-active entry, so its state set differs from the button sets above.
        /// </summary>
        internal static global::System.Drawing.Bitmap tab_active
        {
            get
            {
                object obj = ResourceManager.GetObject("tab_active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap tab_background
        {
            get
            {
                object obj = ResourceManager.GetObject("tab_background", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap tab_click
        {
            get
            {
                object obj = ResourceManager.GetObject("tab_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap tab_rollover
        {
            get
            {
                object obj = ResourceManager.GetObject("tab_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The Thumb_H group holds eight keys: click, non_active, non_active3, ON_rollover,
        /// ON_stay, rollover, Scber and stay. Several of these look like near-duplicates, but each
        /// is its own entry.
        /// </summary>
        internal static global::System.Drawing.Bitmap Thumb_H_click
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_H_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_H_non_active
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_H_non_active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Thumb_H_non_active3 and Thumb_H_non_active are two keys. The trailing 3 makes a
        /// different name, so a lookup for one never returns the other.
        /// </summary>
        internal static global::System.Drawing.Bitmap Thumb_H_non_active3
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_H_non_active3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The ON_rollover and ON_stay keys sit beside the plain rollover and stay keys in the same
        /// group. They are four separate lookups, not two names for two images.
        /// </summary>
        internal static global::System.Drawing.Bitmap Thumb_H_ON_rollover
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_H_ON_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_H_ON_stay
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_H_ON_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_H_rollover
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_H_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_H_Scber
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_H_Scber", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_H_stay
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_H_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Thumb_Large uses the four suffixes click1, non_active1, rollover1 and stay1, the same
        /// spelling as the Review and Rotate_L sets.
        /// </summary>
        internal static global::System.Drawing.Bitmap Thumb_Large_click1
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_Large_click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_Large_non_active1
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_Large_non_active1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_Large_rollover1
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_Large_rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_Large_stay1
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_Large_stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Thumb_List_click and Thumb_List_click1 are both present as separate keys. This group is
        /// the only one in the class where a state suffix exists both with and without the trailing
        /// 1.
        /// </summary>
        internal static global::System.Drawing.Bitmap Thumb_List_click
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_List_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_List_click1
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_List_click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_List_non_active1
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_List_non_active1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Thumb_List_ON_Rollover1 and Thumb_List_ON_Stay1 capitalise the state word, while
        /// Thumb_List_rollover1 and Thumb_List_stay1 do not. The capitalisation in each literal is
        /// what the lookup uses.
        /// </summary>
        internal static global::System.Drawing.Bitmap Thumb_List_ON_Rollover1
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_List_ON_Rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_List_ON_Stay1
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_List_ON_Stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_List_rollover1
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_List_rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_List_stay1
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_List_stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Thumb_O uses seven of the eight Thumb_H suffixes: click, non_active, non_active3,
        /// ON_rollover, ON_stay, rollover and stay. It has no Scber key, so code that handles the
        /// H, O and V groups alike cannot expect a Thumb_O_Scber property.
        /// </summary>
        internal static global::System.Drawing.Bitmap Thumb_O_click
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_O_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_O_non_active
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_O_non_active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_O_non_active3
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_O_non_active3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_O_ON_rollover
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_O_ON_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_O_ON_stay
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_O_ON_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_O_rollover
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_O_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_O_stay
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_O_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The Thumb_Slider keys mix two patterns: click1, rollover1 and stay1 end in 1, while
        /// NonActive and short do not. Thumb_Slider1 further down has no underscore before its
        /// digit, so it is yet another key.
        /// </summary>
        internal static global::System.Drawing.Bitmap Thumb_Slider_click1
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_Slider_click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_Slider_NonActive
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_Slider_NonActive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_Slider_rollover1
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_Slider_rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_Slider_short
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_Slider_short", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_Slider_stay1
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_Slider_stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Thumb_Slider1 is the only key here where a digit follows the prefix directly. It is a
        /// separate entry from every Thumb_Slider_ key.
        /// </summary>
        internal static global::System.Drawing.Bitmap Thumb_Slider1
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_Slider1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Thumb_Small mirrors Thumb_Large, except that its stay key is written Stay1 with a
        /// capital S.
        /// </summary>
        internal static global::System.Drawing.Bitmap Thumb_Small_click1
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_Small_click1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_Small_non_active1
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_Small_non_active1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_Small_rollover1
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_Small_rollover1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_Small_Stay1
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_Small_Stay1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Thumb_V has the same eight suffixes as Thumb_H, Scber included. Replacing H with V gives
        /// the matching key, for example "Thumb_H_Scber" becomes "Thumb_V_Scber".
        /// </summary>
        internal static global::System.Drawing.Bitmap Thumb_V_click
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_V_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_V_non_active
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_V_non_active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_V_non_active3
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_V_non_active3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_V_ON_rollover
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_V_ON_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_V_ON_stay
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_V_ON_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_V_rollover
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_V_rollover", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_V_Scber
        {
            get
            {
                // The Scber lookup exists only for the H and V groups; Thumb_O has no counterpart.
                object obj = ResourceManager.GetObject("Thumb_V_Scber", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Thumb_V_stay
        {
            get
            {
                object obj = ResourceManager.GetObject("Thumb_V_stay", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Tiff_ico1 and TIFF_Str write the shared word in different cases, "Tiff" and "TIFF". The
        /// two keys are unrelated lookups even though they share these letters.
        /// </summary>
        internal static global::System.Drawing.Bitmap Tiff_ico1
        {
            get
            {
                object obj = ResourceManager.GetObject("Tiff_ico1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap TIFF_Str
        {
            get
            {
                object obj = ResourceManager.GetObject("TIFF_Str", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// tone_back, tone_grayout and tone_grid are three single entries under one prefix. None of
        /// them has state variants.
        /// </summary>
        internal static global::System.Drawing.Bitmap tone_back
        {
            get
            {
                object obj = ResourceManager.GetObject("tone_back", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap tone_grayout
        {
            get
            {
                object obj = ResourceManager.GetObject("tone_grayout", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap tone_grid
        {
            get
            {
                object obj = ResourceManager.GetObject("tone_grid", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// tonecurve_slider_click has only a click key; there are no rollover, stay or non-active
        /// keys for it. It is the last property and follows the same lookup and cast as every
        /// Bitmap getter above.
        /// </summary>
        internal static global::System.Drawing.Bitmap tonecurve_slider_click
        {
            get
            {
                object obj = ResourceManager.GetObject("tonecurve_slider_click", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
