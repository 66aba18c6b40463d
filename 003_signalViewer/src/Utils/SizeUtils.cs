/*
 * Formats a byte count with one decimal place and a unit suffix, scaling by powers of 1024.
 */
using System;

namespace signalViewer.Utils
{
    // Class to format sizes, inspired by:
    // http://stackoverflow.com/questions/14488796/does-net-provide-an-easy-way-to-convert-bytes-to-kb-mb-gb-etc
    class SizeUtils
    {
        public static readonly string[] SizeSuffixes = { "bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };

        public static string SizeSuffix(Int64 value)
        {
            if (value < 0) { return "-" + SizeSuffix(-value); }

            // Zero is returned directly because the logarithm of zero is not finite.
            if (value == 0) { return "0.0 bytes"; }

            // The magnitude is the logarithm base 1024, truncated. For example, 1536 gives 1 and a
            // size of 1.5 KB.
            int mag = (int)Math.Log(value, 1024);
            decimal adjustedSize = (decimal)value / (1L << (mag * 10));

            return String.Format("{0:n1} {1}", adjustedSize, SizeSuffixes[mag]);
        }
    }
}
