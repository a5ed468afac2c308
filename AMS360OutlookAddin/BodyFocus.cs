using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Telverel.Activate
{
    /// <summary>
    /// Finds the body window of an inspector by walking down a fixed chain of child window classes,
    /// then gives that window keyboard focus.
    /// </summary>
    public static class BodyFocus
    {
        /// <summary>
        /// FindWindowEx() imported from Win32 DLL
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent,
                                                  IntPtr hwndChildAfter,
                                                  string lpszClass,
                                                  string lpszWindow);

        /// <summary>
        /// SetForegroundWindow() imported from Win32 DLL
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hwnd);

        /// <summary>
        /// SetFocus() imported from Win32 DLL
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SetFocus(IntPtr hWnd);

        /// <summary>
        /// GetDesktopWindow() imported from Win32 DLL
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// FindWindow() imported from Win32 DLL 
        /// </summary>
        /// <param name="lpClassName"></param>
        /// <param name="lpWindowName"></param>
        /// <returns></returns>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr FindWindow(string lpClassName,
                                                string lpWindowName);

        /// <summary>
        /// GetClassName() imported from Win32 DLL
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="lpClassName"></param>
        /// <param name="nMaxCount"></param>
        /// <returns></returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetClassName(IntPtr hWnd,
                                               StringBuilder lpClassName,
                                               int nMaxCount);

        /// <summary>
        /// GetWindow() imported from Win32 DLL
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="uCmd"></param>
        /// <returns></returns>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr GetWindow(IntPtr hWnd,
                                               GetWindowType uCmd);

        /// <summary>
        /// Constants passed to GetWindow()
        /// </summary>
        private enum GetWindowType : uint
        {
            /// <summary>
            /// Values match the Win32 GW_ constants; only GW_CHILD and GW_HWNDNEXT are used here.
            /// </summary>
            GW_HWNDFIRST = 0,
            GW_HWNDLAST = 1,
            GW_HWNDNEXT = 2,
            GW_HWNDPREV = 3,
            GW_OWNER = 4,
            GW_CHILD = 5,
            GW_ENABLEDPOPUP = 6
        }

        #region GetChildHandle
        /// <summary>
        /// Finds a direct child window with the specified class
        /// </summary>
        /// <param name="IHWnd"></param>
        /// <param name="sFindName"></param>
        /// <returns></returns>
        private static IntPtr FindChildClassName(IntPtr IHWnd, string sFindName)
        {
            // Walks only direct children, from the first in z-order through each next sibling;
            // grandchildren are never examined.
            IntPtr hWndChild = GetWindow(IHWnd, GetWindowType.GW_CHILD);

            if (hWndChild != IntPtr.Zero)
            {
                do
                {
                    string sClassName = GetClassNameExt(hWndChild);
                    // Find the class name to search
                    if (sClassName == sFindName)
                    {
                        // A "#32770" child counts only if it holds an "AfxWndA" child; otherwise
                        // the search moves on to later siblings.
                        if (sFindName == "#32770")
                        {
                            if (CheckIfWindowContainsMessageClass(hWndChild))
                                return hWndChild;
                        }
                        else
                        {
                            return hWndChild;
                        }
                    }
                    // Next child
                    hWndChild = GetWindow(hWndChild, GetWindowType.GW_HWNDNEXT);
                } while (hWndChild != IntPtr.Zero);
            }
            // return null if the search didn't find any matches
            return IntPtr.Zero;
        }

        /// <summary>
        /// Find AfxWndA class under specified handle
        /// </summary>
        /// <param name="IHWnd">Specified parent handle</param>
        /// <returns>Bool: Found or not found</returns>
        private static bool CheckIfWindowContainsMessageClass(IntPtr IHWnd)
        {
            IntPtr hWndChild = GetWindow(IHWnd, GetWindowType.GW_CHILD);
            if (hWndChild != IntPtr.Zero)
            {
                do
                {
                    string sClassName = GetClassNameExt(hWndChild);
                    // Find the class name to search
                    if (sClassName == "AfxWndA")
                    {
                        return true;
                    }


                    // Next child
                    hWndChild = GetWindow(hWndChild, GetWindowType.GW_HWNDNEXT);
                } while (hWndChild != IntPtr.Zero);
            }
            // return false if the search didn't find any matches
            return false;
        }

        /// <summary>
        /// Gets the body of the Inspector by searching through its children.
        /// There are the 7 consecutive child class names to search for:
        /// inspector > AfxWndW > null > #32770 > AfxWndA > _WwB > _WwG
        /// </summary>
        /// <param name="InspectorHwnd">HWND pointer of the Inspector window</param>
        /// <returns>Body handle of the Inspector</returns>
        public static IntPtr GetBodyHandle(IntPtr InspectorHwnd)
        {
            // Each level takes the first matching child with no backtracking, so if that child's
            // branch lacks the next class the whole search returns zero even when a sibling would
            // match.
            IntPtr handle = FindChildClassName(InspectorHwnd, "AfxWndW");
            if (handle != IntPtr.Zero)
            {
                // This level takes the first child whatever its class.
                handle = GetWindow(handle, GetWindowType.GW_CHILD);
                if (handle != IntPtr.Zero)
                {
                    handle = FindChildClassName(handle, "#32770");
                    if (handle != IntPtr.Zero)
                    {
                        // The dialog chosen above is known to hold an "AfxWndA" child, so this
                        // picks the first one.
                        handle = FindChildClassName(handle, "AfxWndA");
                        if (handle != IntPtr.Zero)
                        {
                            handle = FindChildClassName(handle, "_WwB");
                            if (handle != IntPtr.Zero)
                            {
                                handle = FindChildClassName(handle, "_WwG");
                                if (handle != IntPtr.Zero)
                                {
                                    return handle;
                                }                                                           
                            }
                        }
                    }
                }
            }                 
            // return null if the search didn't find any matches
            return IntPtr.Zero;
        }
        #endregion

        /// <summary>
        /// Gets the class name from the window pointer
        /// </summary>
        /// <param name="IHwnd">Window pointer</param>
        /// <returns>Window class name</returns>
        private static string GetClassNameExt(IntPtr IHwnd)
        {
            // Gets the class name of the window
            StringBuilder sbClassName = new StringBuilder(256);
            int nRet = GetClassName(IHwnd, sbClassName, sbClassName.Capacity);
            if (nRet != 0)
            {
                // GetClassName returns the number of characters copied, so the text is cut to that
                // count; names longer than the 256-character buffer come back truncated and match
                // none of the searched names.
                return sbClassName.ToString().Substring(0, nRet);
            }
            // When the call fails the builder is still empty, so the result matches none of the
            // searched names.
            return sbClassName.ToString();
        }

        /// <summary>
        /// Gets the Inspector window handle
        /// </summary>
        /// <param name="sCaption">Caption of the Inspector window</param>
        /// <returns>Inspector hwnd value</returns>
        public static IntPtr GetInspectorHandle(string sCaption)
        {
            // Needs this class and an exact caption match; with duplicate captions, whichever
            // window FindWindow finds first is used.
            return FindWindow("rctrl_renwnd32", sCaption);
        }

        /// <summary>
        /// Sets the cursor focus on the body of the Inspector window
        /// </summary>
        /// <param name="sInspectorCaption">Caption of the Inspector window</param>
        /// <returns>If operation completed successfully</returns>
        public static bool SetFocusOnBody(string sInspectorCaption)
        {
            IntPtr hwndInspector = GetInspectorHandle(sInspectorCaption);
            IntPtr hwndBody = GetBodyHandle(hwndInspector);
            if (hwndBody != IntPtr.Zero)
            {
                // The result of SetFocus is not checked, so true means only that the body window
                // was found.
                SetFocus(hwndBody);
                return true;
            }
            return false;
        }
    }
}
