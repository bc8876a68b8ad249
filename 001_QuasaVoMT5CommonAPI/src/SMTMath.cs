/*
 * Converts prices, volumes and money amounts between doubles and scaled integers. It uses a scale
 * of 10000 for volumes and 100000000 for extended volumes, and rounds through
 * Module1.PriceNormalize.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
    using System.Diagnostics.Contracts;

    public class SMTMath
	{
		public SMTMath()
		{

		}

		public static double DecPow(int digits)
		{
			return Module1.DecPow(digits);
		}

		public static double PriceNormalize(double price, uint digits)
		{
			return Module1.PriceNormalize(price, digits);
		}

		public static long PriceToInt(double price, uint digits)
		{
			return Module1.PriceToInt(price, digits);
		}

		public static ulong VolumeToInt(double volume)
		{
			return Module1.VolumeToInt(volume);
		}

		public static double VolumeToDouble(ulong volume)
		{
			// The integer volume is divided by 10000, so 15000 gives 1.5, rounded to 4 digits.
			return Module1.PriceNormalize(volume / 10000.0, 4);
		}

		public static double VolumeToSize(ulong volume, double contract_size)
		{
			return Module1.PriceNormalize(volume / 10000.0 * contract_size, 4);
		}

		public static ulong VolumeFromSize(double size, double contract_size)
		{
			// The size is first turned into contracts and then scaled. For example, size 150000
			// with contract size 100000 gives 1.5 × 10000 = 15000, rounded to 0 digits before the
			// cast.
			return (ulong)Module1.PriceNormalize(size / contract_size * 10000.0, 0);
		}

		public static ulong VolumeFromVolumeExt(ulong volume)
		{
			// Integer division drops the remainder: 12345678 gives 1234, so going from extended
			// volume to plain volume loses any digits below the coarser scale.
			return volume / 10000;
		}

		public static ulong VolumeExtToInt(double volume)
		{
			// Positive volumes are scaled by 1e8 and rounded half up by adding just over 0.5, so
			// 0.5 gives 50000000. Zero and negative values go through PriceToInt with 8 digits.
			return volume > 0 ? (ulong)(volume * 100000000.0 + 0.5000001) : (ulong)Module1.PriceToInt(volume, 8);
		}

		public static double VolumeExtToDouble(ulong volume)
		{
			return Module1.PriceNormalize(volume / 100000000.0, 8);
		}

		public static double VolumeExtToSize(ulong volume, double contract_size)
		{
			return Module1.PriceNormalize(volume / 100000000.0 * contract_size, 8);
		}

		public static ulong VolumeExtFromSize(double size, double contract_size)
		{
			return (ulong)Module1.PriceNormalize(size / contract_size * 100000000.0, 0);
		}

		public static ulong VolumeExtFromVolume(ulong volume)
		{
			return volume * 10000;
		}

		public static double MoneyAdd(double left, double right, byte digits)
		{
			return Module1.PriceNormalize(left + right, digits);
		}

		public static Boolean MoneyEqual(double left, double right, byte digits)
		{
			// With digits 2 this uses DecPow(-3), which gives a tolerance for amounts equal to 2
			// decimal places.
			return Math.Abs(left - right) < Module1.DecPow(-1 - digits);
		}
	}
}
