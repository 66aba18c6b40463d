/*
 * Checks that min and max scan ragged float rows, skipping an empty row, and that inc adds a
 * second array element-wise in place.
 */
using plugins_milalor.Mathmatics;
using Xunit;

public class MatrixUtilsTests
{
    [Fact]
    public void MinMaxOverRaggedRowsAndInc()
    {
        var data = new[] { new float[] { 3, -2 }, new float[] { 7 }, new float[0] };
        Assert.Equal(-2, MatrixUtils.min(data));
        Assert.Equal(7, MatrixUtils.max(data));

        var a = new double[] { 1, 2 };
        MatrixUtils.inc(a, new double[] { 0.5, -2 });
        Assert.Equal(new[] { 1.5, 0 }, a);
    }
}
