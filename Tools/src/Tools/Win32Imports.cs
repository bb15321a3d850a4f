/*
 * Declares native entry points in version.dll, shell32.dll and kernel32, and adds two wrappers
 * that pass a preallocated StringBuilder to the string-returning calls and hand back a plain
 * string. The version-information functions are exposed as they are. A caller sizes a byte array
 * with GetFileVersionInfoSize, fills it with GetFileVersionInfo, then reads values from that block
 * with either VerQueryValue overload.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace Tools
{
    public static class Win32Imports
    {
        [DllImport ("version.dll")]
        public static extern bool GetFileVersionInfo (
            string sFileName,
            int handle,
            int size,
            byte[] infoBuffer);

        [DllImport ("version.dll")]
        public static extern int GetFileVersionInfoSize (
            string sFileName,
            out int handle);

        [DllImport ("version.dll")]
        public static extern unsafe bool VerQueryValue (byte[] pBlock,
            string pSubBlock,
            out short* pValue,
            out uint len);

        [DllImport ("version.dll")]
        public static extern bool VerQueryValue (byte[] pBlock,
            string pSubBlock,
            out System.IntPtr pValue,
            out uint len);

        [DllImport ("shell32.dll", EntryPoint = "FindExecutableW", CharSet = CharSet.Unicode)]
        public static extern ulong FindExecutable (string lpFile, string lpDirectory, StringBuilder lpResult);

        [DllImport ("Kernel32", CharSet = CharSet.Auto)]
        public static extern uint GetShortPathName (string lpszLongPath, [Out] StringBuilder lpszShortPath, uint cchBuffer);

        public static ulong FindExecutable (string lpFile, string lpDirectory, out string lpResult)
        {
            StringBuilder res = new StringBuilder (2048);
            ulong resError;
            resError = FindExecutable (lpFile, lpDirectory, res);

            // A code of 32 or more counts as success and returns the buffer text; anything lower
            // gives an empty string.
            if (resError >= 32)
                lpResult = res.ToString ();
            else
                lpResult = string.Empty;

            return resError;
        }

        public static string GetShortPathName (string fileName)
        {
            StringBuilder result = new StringBuilder (260);
            // The capacity of 260 characters is passed as the buffer size, and the call's return
            // value is not checked.
            GetShortPathName (fileName, result, (uint)result.Capacity);

            return result.ToString ();
        }
    }
}
