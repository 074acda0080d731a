/*
 * Empties the Windows clipboard: ClearClipboard opens it for the given window handle, empties it,
 * then closes it, and returns whether the emptying worked.
 */
using System;
using System.Runtime.InteropServices;

namespace System.Runtime.InteropServices.APIs {
	public class APIsClipboard {

		// EmptyClipboard(bool)
		// --------------------
		[DllImport("user32.dll")]

		protected static extern bool EmptyClipboard();


		// OpenClipboard(bool)
		// -------------------
		[DllImport("user32.dll")]

		protected static extern bool OpenClipboard(IntPtr hWnd);


		// CloseClipboard(bool)
		// --------------------
		[DllImport("user32.dll")]

		protected static extern bool CloseClipboard();

		public static bool ClearClipboard (IntPtr hWnd) {
			// If opening fails, nothing is open, so return false without calling CloseClipboard.
			if (OpenClipboard(hWnd) == false)  return false;
			
			bool functionReturn = EmptyClipboard();
			CloseClipboard();
			return functionReturn;
		}
	}
}
