/*
 * Reports the major version of the loaded Comctl32.dll by having its DllGetVersion export fill a
 * version structure.
 */
using System.Runtime.InteropServices;

namespace System.Runtime.InteropServices.APIs {
	public class APIsComctl32 {
	
		// DllGetVersion(int)
		// ------------------
		[DllImport("Comctl32.dll", CharSet=CharSet.Auto)]

		private static extern int DllGetVersion(ref APIsStructs.DLLVERSIONINFO2 pdvi);


		public static int GetMajorVersion() {
			APIsStructs.DLLVERSIONINFO2 dvi = new APIsStructs.DLLVERSIONINFO2();
			// DllGetVersion reads cbSize to learn which structure layout it was given.
			dvi.info1.cbSize = Marshal.SizeOf(typeof(APIsStructs.DLLVERSIONINFO2));
			DllGetVersion(ref dvi);
			return dvi.info1.dwMajorVersion;
		}
		
	}
}
