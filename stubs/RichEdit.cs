// Stand-in for the Win32 rich edit control, for running under Mono: the managed half of
// libuser32.so (stubs/user32.c). It answers the window messages that Editor sends and applies
// the colours that the Text Object Model stand-in sets, on Mono's own RichTextBox.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NETIntelli.Stubs
{
    public static class RichEdit
    {
        private const int WM_GETTEXTLENGTH = 0x000E;
        private const int WM_GETTEXT       = 0x000D;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr MessageCallback(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void ColorCallback(IntPtr hWnd, int start, int end, int back, int color);

        [DllImport("user32")]
        private static extern void RichEditInstall(MessageCallback message, ColorCallback color);

        // Kept here so that the collector leaves the delegates that native code calls alive.
        private static MessageCallback m_MessageCallback;
        private static ColorCallback m_ColorCallback;

        public static void Install()
        {
            m_MessageCallback = new MessageCallback(OnMessage);
            m_ColorCallback = new ColorCallback(OnColor);
            RichEditInstall(m_MessageCallback, m_ColorCallback);
        }

        private static IntPtr OnMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            RichTextBox box = Control.FromHandle(hWnd) as RichTextBox;
            if (box == null)
            {
                return IntPtr.Zero;
            }
            // Never through Text: Editor.Text itself sends WM_GETTEXT.
            string sText = string.Join("\n", box.Lines);
            switch (msg)
            {
                case WM_GETTEXTLENGTH:
                    return new IntPtr(sText.Length);
                case WM_GETTEXT:
                    int nCount = Math.Min(sText.Length, (int)wParam - 1);
                    if (nCount < 0)
                    {
                        return IntPtr.Zero;
                    }
                    char[] aChars = (sText.Substring(0, nCount) + "\0").ToCharArray();
                    Marshal.Copy(aChars, 0, lParam, aChars.Length);
                    return new IntPtr(nCount);
            }
            return IntPtr.Zero;
        }

        private static void OnColor(IntPtr hWnd, int start, int end, int back, int color)
        {
            RichTextBox box = (RichTextBox)Control.FromHandle(hWnd);
            int iSelectionStart = box.SelectionStart;
            int iSelectionLength = box.SelectionLength;
            box.Select(start, end - start);
            if (back != 0)
            {
                box.SelectionBackColor = ColorTranslator.FromWin32(color);
            }
            else
            {
                box.SelectionColor = ColorTranslator.FromWin32(color);
            }
            box.Select(iSelectionStart, iSelectionLength);
        }
    }
}
