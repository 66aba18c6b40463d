/*
 * Builds sessions as temporary folders holding one text file per channel, then checks the channel
 * names, rates, start and end times, sample reads, gap handling and a missing path.
 */
using System;
using System.IO;
using System.Linq;
using MeflibDotnet;
using Xunit;

public class MefSessionTests
{
    [Fact]
    public void ReadsTheChannelsOfASession()
    {
        string dir = Path.Combine(Path.GetTempPath(), "mef_" + Guid.NewGuid());
        Directory.CreateDirectory(dir);
        // As the asserts show, the first line is the rate, the second the start in microseconds
        // (1000000 is epoch plus 1 s), and the rest are samples.
        File.WriteAllText(Path.Combine(dir, "Fp1.txt"), "250\n1000000\n5\n-7\n9\n11\n");
        File.WriteAllText(Path.Combine(dir, "Fp2.txt"), "500\n1000000\n1\n2\n3\n4\n5\n6\n7\n8\n");

        var session = new MefSession(dir, "");

        Assert.Equal(new[] { "Fp1", "Fp2" }, session.Channels.Select(c => c.Name));
        Assert.Equal(250, session.Channels[0].SamplingFrequency);
        Assert.Equal(500, session.SamplingFrequency);
        Assert.Equal(new DateTime(1970, 1, 1, 0, 0, 1), session.StartTime);
        // Both channels span 16 ms: 4 samples at 250 Hz and 8 samples at 500 Hz.
        Assert.Equal(new DateTime(1970, 1, 1, 0, 0, 1).AddMilliseconds(16), session.EndTime);
        // Indices 1 to 3 return samples 1 and 2, so the end index is exclusive.
        Assert.Equal(new float[] { -7, 9 }, session.ReadSamples(session.Channels[0], 1, 3));
        Assert.Equal(4, session.Channels[0].Samples.Count);
    }

    [Fact]
    public void AGapReadsAsNaNByIndexAsByTime()
    {
        string dir = Path.Combine(Path.GetTempPath(), "mef_" + Guid.NewGuid());
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "Fp1.txt"), "1\n0\n5\n-2147483648\n9\n");

        var session = new MefSession(dir, "");

        Assert.Equal(new[] { 5, float.NaN, 9 }, session.ReadSamples(session.Channels[0], 0, 3));
        // At 1 Hz from time 0, the span 0 to 2000000 µs returns the same three values, gap
        // included, as indices 0 to 3.
        Assert.Equal(session.ReadSamplesTime(session.Channels[0], 0, 2000000), session.ReadSamples(session.Channels[0], 0, 3));
    }

    [Fact]
    public void APathWithNoSessionThrows()
    {
        Assert.Throws<InvalidOperationException>(() => new MefSession("/nonexistent/session", ""));
    }
}
