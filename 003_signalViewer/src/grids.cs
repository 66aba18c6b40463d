/*
 * Stores and derives the plotting range of a graph axis. An axis keeps a minimum, a maximum, a
 * step between divisions and a number format string. These are set either directly through
 * setLimits or from the size of the data through autoSetLittlebitOverUHF. graphGridProperties
 * pairs one axis for x and one for y.
 */
using System.Xml.Serialization;

namespace signalViewer
{
    public class axis
    {
        public void setLimits(double minimum, double maximum, double divider, string formt)
        {
            min =(float) minimum;
            max = (float)maximum;
            div = (float)divider;
            format = formt;
        }

        /// <summary>
        /// Only maxData is read, and minData is ignored. The first range ends below the band's
        /// upper edge, for example 7 falls in (5,10) and gives -1 to 12 in steps of 1. The bands
        /// don't overlap, so at most one setLimits call runs. A value exactly on an edge (10, 0.5),
        /// one of 100 or more, or one of 0.000001 or less matches no band, and the earlier limits
        /// stay.
        /// </summary>
        public void autoSetLittlebitOverUHF(float minData, float maxData)
        {
            if ((maxData > 50) && (maxData < 100)) setLimits(-10, 120, 10, "0");
            if ((maxData > 10) && (maxData < 50)) setLimits(-10, 60, 10, "0");

            if ((maxData > 5) && (maxData < 10)) setLimits(-1, 12, 1, "0");
            if ((maxData > 1) && (maxData < 5)) setLimits(-1, 6, 1, "0");

            if ((maxData > 0.5) && (maxData < 1)) setLimits(-0.1, 1.2, 0.1, "0.0");
            if ((maxData > 0.1) && (maxData < 0.5)) setLimits(-0.1, 0.6, 0.1, "0.0");

            if ((maxData > 0.05) && (maxData < 0.1)) setLimits(-0.01, 0.12, 0.01, "0.00");
            if ((maxData > 0.01) && (maxData < 0.05)) setLimits(-0.01, 0.06, 0.01, "0.00");

            if ((maxData > 0.005) && (maxData < 0.01)) setLimits(-0.001, 0.012, 0.001, "0.000");
            if ((maxData > 0.001) && (maxData < 0.005)) setLimits(-0.001, 0.006, 0.001, "0.000");

            // From here down the format switches to exponent notation.
            if ((maxData > 0.0005) && (maxData < 0.001)) setLimits(-0.0001, 0.0012, 0.0001, "0.0E0");
            if ((maxData > 0.0001) && (maxData < 0.0005)) setLimits(-0.0001, 0.0006, 0.0001, "0.0E0");

            if ((maxData > 0.00005) && (maxData < 0.0001)) setLimits(-0.00001, 0.00012, 0.00001, "0.0E0");
            if ((maxData > 0.00001) && (maxData < 0.00005)) setLimits(-0.00001, 0.00006, 0.00001, "0.0E0");

            if ((maxData > 0.000005) && (maxData < 0.00001)) setLimits(-0.000001, 0.000012, 0.000001, "0.0E0");
            if ((maxData > 0.000001) && (maxData < 0.000005)) setLimits(-0.000001, 0.000006, 0.000001, "0.0E0");
        }

        /// <summary>
        /// Until a limit is set, the axis spans -1 to 1 in steps of 0.1.
        /// </summary>
        public float min = -1;
        public float max = 1;
        public float div = 0.1f;
        public string format = "0.0";
    }

    public class graphGridProperties
    {
        public axis xAxis = new axis();
        public axis yAxis = new axis();
    }
}
