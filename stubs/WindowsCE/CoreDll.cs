// Stand-in for the Windows CE system library coredll.dll, which does not exist under Mono:
// GetFocus and GetParent answered from Windows Forms' own controls.
using System;
using System.Windows.Forms;

namespace WindowsCE
{
    public static class CoreDll
    {
        /// <summary>
        /// Handle of the control that has the focus in any open form; zero if none.
        /// </summary>
        public static IntPtr GetFocus()
        {
            foreach (Form form in Application.OpenForms)
            {
                Control focused = _findFocused(form);
                if (focused != null)
                {
                    return focused.Handle;
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Handle of the parent of the control behind the handle; zero for a top-level form.
        /// </summary>
        public static IntPtr GetParent(IntPtr hWnd)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null || control.Parent == null)
            {
                return IntPtr.Zero;
            }
            return control.Parent.Handle;
        }

        private static Control _findFocused(Control _control)
        {
            if (_control.Focused)
            {
                return _control;
            }
            foreach (Control child in _control.Controls)
            {
                Control focused = _findFocused(child);
                if (focused != null)
                {
                    return focused;
                }
            }
            return null;
        }
    }
}
