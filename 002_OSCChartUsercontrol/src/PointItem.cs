using System;
using System.Numerics;

namespace OSCChartUsercontrol
{
    /// <summary>
    /// One point of a constant closed-loop gain contour, taken from the open-loop value res2: its
    /// angle in degrees (NaN when res2 is NaN) and its gain in dB.
    /// </summary>
    internal class PointItem
    {
        public double phaseShift;
        public double gainDB;

        public PointItem(double logGain, Complex res2)
        {
            phaseShift = res2.Phase * 180.0 / Math.PI;
            gainDB = 20.0 * Math.Log10(res2.Magnitude);
        }
    }
}
