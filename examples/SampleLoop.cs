using System;
using System.Numerics;

// The examples' sample servo loop: an integrator with a 300 Hz pole and a mechanical resonance
// at 800 Hz, sampled at log-spaced frequencies from 3 Hz to 10 kHz.
static class SampleLoop
{
    public static double Frequency(int i, int count)
    {
        return 3 * Math.Pow(10000.0 / 3, i / (count - 1.0));
    }

    // L(f) = K / (s (1 + s/wp)) * wr^2 / (s^2 + 2 zeta wr s + wr^2), with s = j 2 pi f.
    public static Complex Open(double f, double k)
    {
        var s = new Complex(0, 2 * Math.PI * f);
        double wp = 2 * Math.PI * 300, wr = 2 * Math.PI * 800;
        return k * 2 * Math.PI / (s * (1 + s / wp)) * (wr * wr) / (s * s + 2 * 0.05 * wr * s + wr * wr);
    }

    public static Complex Closed(double f, double k)
    {
        Complex loop = Open(f, k);
        return loop / (1 + loop);
    }

    public static double Db(Complex value)
    {
        return 20 * Math.Log10(value.Magnitude);
    }

    // The angle in degrees, unwrapped to lie within 180° of the previous point's.
    public static double Degrees(Complex value, double previous)
    {
        double degrees = value.Phase * 180 / Math.PI;
        while (degrees - previous > 180) degrees -= 360;
        while (degrees - previous < -180) degrees += 360;
        return degrees;
    }
}
