/*
 * xUnit facts for the static Functions helpers. They cover host-name checks, joining and splitting
 * on ';', rejecting null arguments and masking text. They also cover SecureString building, stack
 * trace text, Unix timestamps in both directions, FILETIME and WMI date conversion, and UNC
 * resolution of a mapped drive. The last fact depends on the machine: Z: must be mapped to the
 * share it names, and Y: must not be mapped.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using Xunit;

namespace CatChecker.Library.Tests
{
    public class FunctionsTests
    {
        [Fact]
        public void hostHelpers()
        {
            Assert.True(Functions.isIPAddress("10.1.20.3"));
            Assert.False(Functions.isIPAddress("srv01.corp.local"));
            // The host is cut at the first dot, since cutting at the last would leave
            // "srv01.corp"; a name without a dot comes back unchanged.
            Assert.Equal("srv01", Functions.getDomainlessHost("srv01.corp.local"));
            Assert.Equal("srv01", Functions.getDomainlessHost("srv01"));
        }

        [Fact]
        public void implodeAndExplode()
        {
            // The default separator is ';', and an empty array joins to an empty string.
            Assert.Equal("a;b;c", Functions.implodeArray(new[] { "a", "b", "c" }));
            Assert.Equal("", Functions.implodeArray(new string[0]));
            Assert.Equal("a, b", Functions.implodeArray(new ArrayList { "a", "b" }, ", "));

            // Only ';' splits, so a trailing separator yields a trailing empty entry and "a,b"
            // stays whole; null gives an empty list rather than throwing.
            Assert.Equal(new object[] { "a", "b", "" }, Functions.explodeString("a;b;").ToArray());
            Assert.Equal(new object[] { "a,b" }, Functions.explodeString("a,b").ToArray());
            Assert.Empty(Functions.explodeString(null));
        }

        [Fact]
        public void arrayContainsRefusesNullArguments()
        {
            object[] hosts = { "srv01", "srv02" };
            Assert.True(Functions.arrayContains(hosts, "srv02"));
            Assert.False(Functions.arrayContains(hosts, "srv03"));
            // A null array or a null value throws rather than returning false.
            Assert.Throws<ArgumentNullException>(() => Functions.arrayContains(null, "srv01"));
            Assert.Throws<ArgumentNullException>(() => Functions.arrayContains(hosts, null));
        }

        [Fact]
        public void anonymizeKeepsTheStartAndMasksTheRest()
        {
            // "secret" with 2 and 6 keeps "se" and masks the next four characters; with 4 and 3
            // the result is cut to three characters before any masking starts.
            Assert.Equal("se####", Functions.anonymizeString("secret", 2, 6, "#"));
            Assert.Equal("sec", Functions.anonymizeString("secret", 4, 3));
            // A start beyond the text's length throws IndexOutOfRangeException rather than
            // returning the text.
            Assert.Throws<IndexOutOfRangeException>(() => Functions.anonymizeString("ab", 3, 5));
        }

        [Fact]
        public void secureStringHoldsTheText()
        {
            SecureString secure = Functions.getSecureStringFromText("pa55");
            // The text is copied into unmanaged memory to read it back; the finally block zeroes
            // and frees that memory even when the assertion fails.
            IntPtr plain = Marshal.SecureStringToGlobalAllocUnicode(secure);
            try
            {
                Assert.Equal("pa55", Marshal.PtrToStringUni(plain));
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(plain);
            }
        }

        [Fact]
        public void stackTraceStringNamesEachMethod()
        {
            string trace = Functions.getStackTraceString(new StackTrace(true));
            // StackTrace(true) captures file information, and the first frame is this test method
            // itself, so the text begins with its name.
            Assert.StartsWith(" ## method: stackTraceStringNamesEachMethod // filename: ", trace);
        }

        [Fact]
        public void unixTimestampsRoundTrip()
        {
            DateTime secondDay = new DateTime(1970, 1, 2, 0, 0, 1, DateTimeKind.Utc);
            // 86401 is one day of 86400 seconds plus one second after the Unix epoch.
            Assert.Equal(86401, Functions.GetTimestamp(secondDay));
            Assert.Equal(secondDay, Functions.GetDateFromTimestamp(86401));
            // DateTime equality compares ticks only, so this does not show which Kind the result
            // has.
            Assert.Equal(new DateTime(1970, 1, 1), Functions.GetDateFromTimestamp(0));
            // Before 1970 the timestamp is negative, and local times count from the same UTC base.
            Assert.Equal(-1, Functions.GetTimestamp(new DateTime(1969, 12, 31, 23, 59, 59, DateTimeKind.Utc)));
            Assert.Equal(86401, Functions.GetTimestamp(secondDay.ToLocalTime()));
        }

        [Fact]
        public void fileTimeAndWmiDates()
        {
            // The test pins this FILETIME count of 100-nanosecond intervals since 1601 to the Unix
            // epoch, and the result is marked Utc.
            DateTime epoch = Functions.getDateTimeFromLargeInteger(116444736000000000);
            Assert.Equal(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), epoch);
            Assert.Equal(DateTimeKind.Utc, epoch.Kind);
            // The WMI string is formatted as day.month.year and time; the fraction is dropped and
            // the +120 offset does not shift the hour.
            Assert.Equal("10.07.2013 12:33:34", Functions.WMIDateStringToDate("20130710123334.542994+120"));
        }

        [Fact]
        public void mappedDriveGivesItsUniversalName()
        {
            string universal = null, connection = null, remaining = null;

            // True is returned and all three ref strings are filled; the lower-case drive letter
            // resolves like the upper-case one.
            Assert.True(Functions.GetUniversalName(@"z:\berichte\mai.xls", ref universal, ref connection, ref remaining));
            Assert.Equal(@"\\fileserver\share\berichte\mai.xls", universal);
            Assert.Equal(@"\\fileserver\share", connection);
            Assert.Equal(@"\berichte\mai.xls", remaining);

            // A path over 1100 characters still resolves in full, so the result is not cut short.
            string longPath = @"Z:\" + new string('d', 1100);
            Assert.True(Functions.GetUniversalName(longPath, ref universal, ref connection, ref remaining));
            Assert.Equal(@"\\fileserver\share\" + new string('d', 1100), universal);

            Assert.False(Functions.GetUniversalName(@"Y:\berichte", ref universal, ref connection, ref remaining));
            // String concatenation treats null as empty, so this shows the three values are empty
            // or null, not which.
            Assert.Equal("", universal + connection + remaining);
        }
    }
}
