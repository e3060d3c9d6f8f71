/*
 * Wraps Win32 SendMessageW calls that the Editor control makes on its own window handle.
 * GetOLEInterface asks the rich edit window for its COM text object and returns it as
 * tom.ITextDocument. GetText reads the whole window text with a length query followed by a copy
 * into a buffer. Each call wraps the editor in a HandleRef, so the control stays alive until the
 * native call returns.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
namespace NETIntelli
{
    public class Api
    {
        private const int WM_USER   = 0x400;
        private const int EM_GETOLEINTERFACE  = (WM_USER + 60);
        private const int WM_GETTEXTLENGTH = ( 0x000E );
        private const int WM_GETTEXT       = ( 0x000D );

        /// <summary>
        /// The three overloads share the SendMessageW entry point and differ only in how lparam is
        /// marshalled: a COM interface by reference, a character buffer, or an int by reference.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32", CharSet=System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling=true, EntryPoint="SendMessageW", SetLastError=true)]
        private static extern System.IntPtr SendMessageW(System.Runtime.InteropServices.HandleRef hWnd, int msg, System.IntPtr wParam, [In, Out] ref tom.ITextDocument lparam);
        [System.Runtime.InteropServices.DllImport("user32", CharSet=System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling=true, EntryPoint="SendMessageW", SetLastError=true)]
        private static extern System.IntPtr SendMessageW(System.Runtime.InteropServices.HandleRef hWnd, int msg, System.IntPtr wParam, System.Text.StringBuilder lparam);
        [System.Runtime.InteropServices.DllImport("user32", CharSet=System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling=true, EntryPoint="SendMessageW", SetLastError=true)]
        private static extern System.IntPtr SendMessageW(System.Runtime.InteropServices.HandleRef hWnd, int msg, System.IntPtr wParam, ref int lparam);


        internal static tom.ITextDocument GetOLEInterface(Editor editor)
        {
	        // This starts as null and is returned as null if the message writes no interface back
	        // through the ref parameter.
	        tom.ITextDocument textDocument = null;

	        Api.SendMessageW(new System.Runtime.InteropServices.HandleRef(editor, editor.Handle),
                    EM_GETOLEINTERFACE, System.IntPtr.Zero, ref textDocument);

	        return textDocument;
        }

        internal static string GetText(Editor editor)
        {
            int   len = 0;
            System.Runtime.InteropServices.HandleRef handleref;
            handleref = new System.Runtime.InteropServices.HandleRef(editor, editor.Handle);
            len = (int)Api.SendMessageW(handleref, WM_GETTEXTLENGTH, System.IntPtr.Zero, ref len);
            // WM_GETTEXT copies at most wParam minus one characters and then a terminating null,
            // so this adds headroom. For 10 characters, len becomes 12 and the builder capacity
            // 14.
            len+= 2;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(len + 2);
            Api.SendMessageW(handleref, WM_GETTEXT, new System.IntPtr(len), sb);
            return sb.ToString();
        }


    }
}
