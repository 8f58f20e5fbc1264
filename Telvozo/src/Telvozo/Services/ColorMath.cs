/*
 * Colour helpers for WPF Color values: a perceived-brightness score and a linear blend between two
 * colours. Brightness is the square root of a weighted sum of the squared channels. BlendTone
 * moves each of R, G and B from the first colour toward the second through
 * CalculateDistributedAccount and Interpolate. It then builds the result with Color.FromArgb,
 * always fully opaque.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telvozo.MyFamilyTreeLocalization;
using System.Windows.Shell;
using Telvozo;
using MyFamilyTree;
using ConfigurationManager = System.Configuration.ConfigurationManager;
using System.Windows.Forms;
using System.Management;
using System.Security;
using Telvozo.Maps;


namespace Telvozo.Services
{
    static class ColorMath
    {
        internal static int ComputeBrightness(this Color asset)
        {
            // The weights add up to 1.0, so white (255,255,255) gives sqrt(65025) = 255 and black
            // gives 0. The result therefore stays in 0..255, with the int cast dropping any
            // fraction.
            return (int)ForgotDistributedAccount(asset.R * asset.R * 0.299 + asset.G * asset.G * 0.587 + asset.B * asset.B * 0.114);
        }

        internal static float Interpolate(this float instance, float cfg, float comp)
        {
            float diff = cfg - instance;
            // A comp of 0 returns instance and a comp of 1 returns cfg, while other values
            // extrapolate. For example, 10 toward 20 with 0.25 gives 10 + 10*0.25 = 12.5.
            float offset = diff * comp;
            return instance + offset;
        }

        internal static Color BlendTone(this Color reference, Color pol, float pool)
        {
            float r1 = reference.R;
            float g1 = reference.G;
            float b1 = reference.B;
            float r2 = pol.R;
            float g2 = pol.G;
            float b2 = pol.B;
            byte R = (byte)CalculateDistributedAccount(r1, r2, pool);
            byte G = (byte)CalculateDistributedAccount(g1, g2, pool);
            byte B = (byte)CalculateDistributedAccount(b1, b2, pool);
            byte A = 255;
            return InvokeDistributedAccount(A, R, G, B);
        }

        internal static double ForgotDistributedAccount(double a)
        {
            var b = Math.Sqrt(a);
            return b;
        }

        internal static bool RateDistributedAccount()
        {
            return true;
        }

        internal static bool InstantiateDistributedAccount()
        {
            return false;
        }

        internal static float CalculateDistributedAccount(float instance, float cfg, float comp)
        {
            return instance.Interpolate(cfg, comp);
        }

        internal static Color InvokeDistributedAccount(byte a, byte b, byte c, byte d)
        {
            return Color.FromArgb(a, b, c, d);
        }
    }
}
