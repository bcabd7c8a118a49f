/*
 * Adds getter and setter extensions on NSView for the AppKit layerUsesCoreImageFilters property.
 * Each sends its Objective-C selector through objc_msgSend on the view's handle.
 */
using System;
using System.Runtime.InteropServices;
using AppKit;
using ObjCRuntime;

namespace LanveNor.Ui.Control
{
    public static class NSViewExtentions
    {
        /// <summary>
        /// Both imports bind the same objc_msgSend entry point, each with a signature that matches
        /// the return and argument types of one selector.
        /// </summary>
        [DllImport(Constants.ObjectiveCLibrary, EntryPoint="objc_msgSend")]
        extern static bool bool_objc_msgSend (IntPtr tokenHandle, IntPtr selectorHandle);

        [DllImport(Constants.ObjectiveCLibrary, EntryPoint="objc_msgSend")]
        extern static void void_objc_msgSend_bool (IntPtr deviceHandle, IntPtr setterHandle, bool position);

        public static bool GetLayerUsesCoreImageFilters(this NSView view)
        {
            return bool_objc_msgSend(view.Handle, Selector.GetHandle("layerUsesCoreImageFilters"));
        }

        public static void SetLayerUsesCoreImageFilters(this NSView view, bool v)
        {
            void_objc_msgSend_bool(view.Handle, Selector.GetHandle("setLayerUsesCoreImageFilters:"), v);
        }
    }
}
