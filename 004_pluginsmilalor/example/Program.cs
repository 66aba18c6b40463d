using System;
using System.Globalization;
using System.Linq;
using plugins_milalor.Mathmatics;

// Takes rows of numbers from the command line ("3 -2" "7 0.5 1" ""), prints their minimum and maximum,
// and the first row incremented by the second (which must be at least as long).
class Program
{
    static void Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var rows = args.Select(a => a.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(double.Parse).ToArray()).ToArray();
        var data = rows.Select(r => r.Select(x => (float)x).ToArray()).ToArray();
        Console.WriteLine($"min: {MatrixUtils.min(data)}, max: {MatrixUtils.max(data)}");
        if (rows.Length > 1)
        {
            MatrixUtils.inc(rows[0], rows[1]);
            Console.WriteLine("first row + second: " + string.Join(" ", rows[0]));
        }
    }
}
