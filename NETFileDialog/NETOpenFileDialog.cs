/*
 * Wraps a WinForms open-file dialog so callers can set its selection mode, filter, start folder
 * and title, then show it modally over a top-level window found by its title text. The window is
 * found through Win32 FindWindow, and its handle is wrapped in a private IWin32Window so
 * ShowDialog can take it as owner. FileNames holds the chosen paths once the dialog returns.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NETFileDialog {
    public class NETOpenFileDialog {
        OpenFileDialog myDialog;

        /// <summary>
        /// Passing null as the class name matches windows of any class; the result is IntPtr.Zero
        /// when no top-level window has that exact title.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr FindWindow(string ClassName, string WindowText);

        public NETOpenFileDialog() {
            myDialog = new OpenFileDialog();
        }

        public bool MultiSelect{
            get{
                return myDialog.Multiselect;
            }
            set{
                myDialog.Multiselect = value;
            }
        }

        public string Filter{
            get{
                return myDialog.Filter;
            }
            set{
                myDialog.Filter = value;
            }
        }

        public string[] FileNames{
            get{
                return myDialog.FileNames;
            }
        }
        public string InitialDirectory{
            get{
                return myDialog.InitialDirectory;
            }
            set{
                myDialog.InitialDirectory = value;
            }
        }

        public string Title {
            get {
                return myDialog.Title;
            }
            set {
                myDialog.Title = value;
            }
        }

        /// <summary>
        /// Throws when no window matches; otherwise returns the dialog's result, such as OK or
        /// Cancel.
        /// </summary>
        public DialogResult ShowMyDialog(string windowName) {
            IntPtr windowPtr = FindWindow(null, windowName);
            if (windowPtr == IntPtr.Zero) {
                throw new Exception(windowName + " not found!");
            }
            WindowWrapper windowWrapper = new WindowWrapper(windowPtr);
            return myDialog.ShowDialog(windowWrapper);
        }
        /// <summary>
        /// Lets a raw window handle act as the dialog's owner; it only stores the handle and never
        /// closes or releases it.
        /// </summary>
        private class WindowWrapper : IWin32Window {
            private IntPtr _hwnd;
            public WindowWrapper(IntPtr handle) {
                _hwnd = handle;
            }
            public IntPtr Handle {
                get { return _hwnd; }
            }
        }
    }
}
