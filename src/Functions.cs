/*
 * Static helpers shared by the library, holding no state between calls. They cover a Win32 lookup
 * from mpr.dll that turns a local or mapped-drive path into its network name, and an advapi32
 * LogonUser import that Identity.loginUser calls. They also check IPv4 syntax, convert between
 * Windows file times, Unix seconds, WMI date strings and DateTime, and join, split and mask
 * strings or format stack traces. Only GetUniversalName manages unmanaged memory, and it allocates
 * and frees its own buffer within one call. explodeString and both implodeArray overloads default
 * to the same ';' separator, so one reverses the other for items that do not contain it.
 */
using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Security;
using System.Text.RegularExpressions;
using System.Collections;
using Microsoft.VisualBasic;
using System.Windows.Forms;

namespace CatChecker.Library
{
    public static class Functions
    {
        #region private enums and structs

        /// <summary>
        /// Fehlercodes von Functions.GetUniversalName
        /// </summary>
        private enum ERROR_LEVEL
        {
            /// <summary>
            /// The call returns this when the buffer is too small, and then writes the needed size
            /// into its size argument.
            /// </summary>
            ERROR_MORE_DATA = 234,
            NOERROR = 0
        }

        /// <summary>
        /// Information level von Functions.GetUniversalName
        /// </summary>
        private enum INFO_LEVEL
        {
            /// <summary>
            /// GetUniversalName asks for level 2 in every call, and that level fills a
            /// REMOTE_NAME_INFO.
            /// </summary>
            UNIVERSAL_NAME_INFO_LEVEL = 1,
            REMOTE_NAME_INFO_LEVEL = 2
        }

        /// <summary>
        /// Remote-Name-Info für Functions.GetUniversalName
        /// </summary>
        private struct REMOTE_NAME_INFO
        {
            /// <summary>
            /// The call fills all three fields as string pointers; LPTStr marshaling turns each
            /// into a managed string when the struct is read from the buffer.
            /// </summary>
            [MarshalAs(UnmanagedType.LPTStr)]
            public String lpUniversalName;

            [MarshalAs(UnmanagedType.LPTStr)]
            public String lpConnectionName;

            [MarshalAs(UnmanagedType.LPTStr)]
            public String lpRemainingPath;
        }
	    #endregion private enums and structs
        #region other

        #region import mpr.dll
        /// <summary>
        /// CharSet.Auto selects the Unicode entry point on current Windows, which matches the
        /// LPTStr marshaling of the path and the struct.
        /// </summary>
        [DllImport("mpr.dll", EntryPoint = "WNetGetUniversalName",
            ExactSpelling = false, CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int WNetGetUniversalName(
            [MarshalAs(UnmanagedType.LPTStr)] string lpLocalPath,
            INFO_LEVEL dwInfoLevel,
            IntPtr lpBuffer,
            ref int lpBufferSize);
        #endregion import mpr.dll

        #region GetUniversalName()
        /// <summary>
        /// Resolves a local path, such as one on a mapped drive, into UNC form plus its connection
        /// and remaining-path parts. Returns true only when the API reports success; on any failure
        /// the three outputs stay empty strings.
        /// </summary>
        public static bool GetUniversalName(string Path, ref string UniversalName, ref string ConnectionName, ref string RemainingPath)
        {
            Int32 nResult = 0;
            IntPtr UniversalNameInfoPointer = new System.IntPtr();
            ERROR_LEVEL lResult = ERROR_LEVEL.NOERROR;
            REMOTE_NAME_INFO remoteNameInfo = new REMOTE_NAME_INFO();
            bool bReturn = false;
            Int32 loopCount = 0;

            // Reset the output parameters
            UniversalName = "";
            ConnectionName = "";
            RemainingPath = "";

            // Allocate an initial buffer of 1024 bytes
            nResult = 1024;
            // Each retry frees this buffer and allocates a new one; the FreeHGlobal after the loop
            // releases whichever buffer is current.
            UniversalNameInfoPointer = Marshal.AllocHGlobal(nResult);

            // Make the api call
            lResult = (ERROR_LEVEL)WNetGetUniversalName(Path,
              INFO_LEVEL.REMOTE_NAME_INFO_LEVEL, UniversalNameInfoPointer, ref nResult);
            // The first call is made before the loop, and ERROR_MORE_DATA is retried while
            // loopCount is 0 to 3. That allows at most four retries, five calls in all, before the
            // loop gives up and returns false.
            while (true)
            {
                // On success the struct is marshaled out of the buffer here, before the buffer is
                // freed after the loop.
                if (lResult == ERROR_LEVEL.NOERROR)
                {
                    // The api call was sucessful. Return the results..
                    remoteNameInfo =
                      (REMOTE_NAME_INFO)Marshal.PtrToStructure(UniversalNameInfoPointer, typeof(REMOTE_NAME_INFO));
                    UniversalName = remoteNameInfo.lpUniversalName;
                    ConnectionName = remoteNameInfo.lpConnectionName;
                    RemainingPath = remoteNameInfo.lpRemainingPath;
                    bReturn = true;
                    break;
                }
                else
                {
                    if (lResult == ERROR_LEVEL.ERROR_MORE_DATA && loopCount <= 3)
                    {
                        loopCount++;

                        // nResult now holds the size the failed call asked for, so the new buffer
                        // is sized from it.
                        Marshal.FreeHGlobal(UniversalNameInfoPointer);
                        UniversalNameInfoPointer = Marshal.AllocHGlobal(nResult);
                        lResult = (ERROR_LEVEL)WNetGetUniversalName(Path,
                          INFO_LEVEL.REMOTE_NAME_INFO_LEVEL, UniversalNameInfoPointer, ref nResult);

                    }
                    else //some other thing happend
                    {
                        // Any other error code ends the loop, and the specific code is not kept.
                        bReturn = false;
                        break;
                    }
                }
            }

            Marshal.FreeHGlobal(UniversalNameInfoPointer);

            return bReturn;

        }
        #endregion GetUniversalName()

        #region logon-user
        /// <summary>
        /// Returns nonzero on success and writes a logon token handle into phToken;
        /// Identity.loginUser relies on that nonzero test.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "LogonUser", 
            ExactSpelling = false, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int LogonUser(
            String lpszUsername, String lpszDomain, String lpszPassword,
            LogonType dwLogonType, LogonProvider dwLogonProvider, ref IntPtr phToken);
        #endregion logon-user

        #region isIPAddress()
        /// <summary>
        /// Überprüft einen String auf IP-Adresse.
        /// </summary>
        /// <param name="adressValue">IP-als-String</param>
        /// <returns>true = String ist eine IP Adresse, false = String ist keine IP Adresse</returns>
        public static Boolean isIPAddress(string adressValue)
        {
            // IP Adresse prüfen
            string strRegex = @"^(?:(?:25[0-5]|2[0-4]\d|1?\d?\d)\.){3}(?:25[0-5]|2[0-4]\d|1?\d?\d)$";
            Regex re = new Regex(strRegex, RegexOptions.IgnoreCase);
            Match oMatch = re.Match(adressValue);

            if (oMatch.Success)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion isIPAddress()


        #endregion other

        #region datetime-string-parser
        public static DateTime getDateTimeFromLargeInteger(long i_timestamp)
        {
            // The argument is a Windows file time, counted in 100-nanosecond ticks since the
            // file-time epoch, and the result has Kind Utc. Negative or too-large values throw
            // ArgumentOutOfRangeException.
            return (DateTime.FromFileTimeUtc(i_timestamp));
        }
        #endregion datetime-string-parser

        #region convert-text-and-securestring
        public static SecureString getSecureStringFromText(string plain)
        {
            SecureString secureString = new SecureString();
            // Copies character by character: a null argument throws at plain.Length, and an empty
            // one gives an empty SecureString. The result is left writable and is the caller's to
            // dispose.
            for (int i = 0; i <= plain.Length - 1; i++)
            {
                secureString.AppendChar(plain[i]);
            }

            return (secureString);
        }
        #endregion convert-text-and-securestring

        #region host string operations
        public static string getDomainlessHost(string host) 
        {
            string ddHost = host;

            // Keeps everything before the first dot, so "srv01.corp.local" becomes "srv01"; a name
            // without a dot comes back unchanged. A null host throws.
            if (ddHost.Contains("."))
            {
                ddHost = ddHost.Substring(0, ddHost.IndexOf("."));
            }

            return (ddHost);
        }

        public static string getStackTraceString(StackTrace st)
        {
            try
            {
                StackFrame stackFrame = null;
                string plainOut = "";

                // Frames are appended from index 0, the innermost call, outward. File name and
                // line number come out empty or 0 when a frame has no symbol information.
                for (int i = 0; i <= st.FrameCount - 1; i++)
                {
                    stackFrame = st.GetFrame(i);
                    plainOut = plainOut +
                        " ## method: " + stackFrame.GetMethod().Name +
                        " // filename: " + stackFrame.GetFileName() +
                        " // line number: " + stackFrame.GetFileLineNumber();
                }

                return (plainOut);
            }
            catch(Exception ex)
            {
                // Any exception while reading frames shows a message box, and the method then
                // falls through to return an empty string.
                MessageBox.Show("Functions.getStackTraceString(): " + ex.Message);
            }

            return ("");
        }

        public static string implodeArray(String[] strArray, String delimiter = ";")
        {
            string output = "";
            bool first = true;

            // The first flag puts the delimiter only between items: {"a","b","c"} with ";" gives
            // "a;b;c", and an empty array gives "". Elements go through ToString, so a null
            // element throws.
            if (strArray.Length > 0)
            {
                for (int i = 0; i <= strArray.Length - 1; i++)
                {
                    if (!first)
                    {
                        output += delimiter;
                    }

                    output += strArray.GetValue(i).ToString();

                    first = false;
                }
            }

            return (output);
        }

        public static string implodeArray(ArrayList aList, String delimiter = ";")
        {
            string output = "";
            bool first = true;

            if (aList.Count > 0)
            {
                // foreach casts each element to string, so a non-string element throws
                // InvalidCastException. A null element adds nothing but still gets its delimiter:
                // "a", null, "b" gives "a;;b".
                foreach (string str in aList)
                {
                    if (!first)
                    {
                        output += delimiter;
                    }

                    output += str;

                    first = false;
                }
            }

            return (output);
        }

        /// <summary>
        /// A linear search that calls Equals on each element with the needle, so the element's
        /// Equals decides; a boxed int 1 does not equal a boxed long 1. Null arguments throw
        /// ArgumentNullException.
        /// </summary>
        public static Boolean arrayContains(object[] array, object needle)
        {
            if (array == null)
            {
                throw new ArgumentNullException("param 1: array is null");
            }

            if (needle == null)
            {
                throw new ArgumentNullException("param 2: needle is null");
            }

            for (int i = 0; i < array.Length; i++)
            {
                // A null element in the array throws NullReferenceException here.
                if (array[i].Equals(needle))
                {
                    return (true);
                }
            }

            return (false);
        }
        #endregion host string operations

        #region unix timestamps
         public static int GetTimestamp(DateTime FromDateTime)
        {
           // Seconds since 1970-01-01 UTC; a local or unspecified time is converted to UTC first,
           // and dates before 1970 give negative values.
           DateTime BaseDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
           // Convert.ToInt32 rounds fractional seconds to the nearest whole second, ties to even,
           // so 2.5 seconds becomes 2.
           TimeSpan TSpan = FromDateTime.ToUniversalTime().Subtract(BaseDateTime);
           // Past Int32 range (about the year 2038) the conversion throws.
           return Convert.ToInt32(TSpan.TotalSeconds);
        }

         public static DateTime GetDateFromTimestamp(int unixTimestamp)
        {
           DateTime BaseDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
           DateTime dateFromTimestamp;
            // Zero returns the base itself, and other values add that many seconds. 86400 gives
            // the base plus one day, negative values land before the base, and the result always
            // has Kind Utc.
            if (unixTimestamp == 0)
            {
                dateFromTimestamp = BaseDateTime;
            }
            else
            {
                dateFromTimestamp = BaseDateTime.Add(new TimeSpan(0, 0, unixTimestamp));
            }
            
           return dateFromTimestamp;
        }

        #endregion unix timestamps

        #region wmi date conversions
        /// <summary>
        /// Berechnet Datum und Zeit erstellt am '20130710123334.542994+120'
        /// </summary>
        /// <param name="dtmInstallDate"></param>
        /// <returns></returns>
        public static string WMIDateStringToDate(string dtmInstallDate)
        {
            string output;
            // Strings.Left and Strings.Mid count from 1, so a WMI string shaped
            // yyyyMMddHHmmss.ffffff+zzz becomes dd.MM.yyyy HH:mm:ss. Characters 7-8 give the day,
            // 5-6 the month, 1-4 the year and 9-14 the time. The fraction and the UTC offset are
            // dropped, so no time-zone shift is applied.
            output = Microsoft.VisualBasic.Strings.Mid(dtmInstallDate, 7, 2) + "." +
            Microsoft.VisualBasic.Strings.Mid(dtmInstallDate, 5, 2) + "." +
            Microsoft.VisualBasic.Strings.Left(dtmInstallDate, 4) + " " +
            Microsoft.VisualBasic.Strings.Mid(dtmInstallDate, 9, 2) + ":" +
            Microsoft.VisualBasic.Strings.Mid(dtmInstallDate, 11, 2) + ":" +
            Microsoft.VisualBasic.Strings.Mid(dtmInstallDate, 13, 2);

            return (output);
        }
        #endregion wmi date conversions

        #region string utils
        public static System.Collections.ArrayList explodeString(string sString, string sSeperator = ";")
        {
            //Versuchen, String in Array aufzutrennen
            string[] sTemp = null;
            System.Collections.ArrayList aListTemp = new System.Collections.ArrayList();

            // A null or empty input yields an empty list.
            if (!string.IsNullOrEmpty(sString))
            {
                if (sString.Contains(sSeperator))
                {
                    // StringSplitOptions.None keeps empty parts: "a;;b" gives "a", "", "b", and
                    // "a;" gives "a", "". A string without the separator becomes a one-item list.
                    sTemp = sString.Split(new string[] { sSeperator }, StringSplitOptions.None);

                    foreach (string sInnerTemp in sTemp)
                    {
                        aListTemp.Add(sInnerTemp);
                    }
                }
                else
                {
                    aListTemp.Add(sString);
                }
            }



            return (aListTemp);
        }

        /// <summary>
        /// Builds toLength pieces: the first anonymizeStartPos come from str and every later one is
        /// replacementChar, so ("secret", 2, 6) gives "se****". Positions past the end of str still
        /// get the replacement, so ("ab", 1, 5) gives "a****". A str shorter than the smaller of
        /// anonymizeStartPos and toLength throws IndexOutOfRangeException. A toLength of 0 or less
        /// returns "", and a multi-character replacement makes the output longer.
        /// </summary>
        public static string anonymizeString(string str, int anonymizeStartPos, int toLength, string replacementChar = "*")
        {
            string res = "";

            for (int i = 0; i <= toLength - 1; i++)
            {
                if (i < anonymizeStartPos)
                {
                    res += str[i];
                }
                else
                {
                    res += replacementChar;
                }
            }

            return (res);
        }
        #endregion string utils

    }
}
