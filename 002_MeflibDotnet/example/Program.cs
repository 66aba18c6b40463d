using System;
using System.Linq;
using MeflibDotnet;

// Opens the MEF session folder given on the command line and prints its channels.
class Program
{
    static void Main(string[] args)
    {
        var session = new MefSession(args[0], args.Length > 1 ? args[1] : "");
        Console.WriteLine($"Sampling frequency: {session.SamplingFrequency} Hz, {session.StartTime:o} - {session.EndTime:o}");
        foreach (var channel in session.Channels)
        {
            var first = session.ReadSamples(channel, 0, Math.Min(5, channel.Samples.Count));
            Console.WriteLine($"{channel.Name}: {channel.SamplingFrequency} Hz, {channel.Samples.Count} samples, first: {string.Join(" ", first)}");
        }
    }
}
