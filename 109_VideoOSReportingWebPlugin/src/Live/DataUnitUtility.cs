/*
 * Divides a value by a fixed factor until it no longer exceeds a threshold or the last unit is
 * reached, then returns the scaled value together with the unit for that step. The four overloads
 * repeat the same loop for float, long, ulong and double input. Units are expected smallest first.
 * A null array throws, and an empty array fails when units[0] is read.
 */
using System;

namespace VideoOS.Reporting.Web.Plugin.Live
{
    /// <summary>
    /// Utitlity for the DataUnit
    /// </summary>
    public static class DataUnitUtility
    {
        /// <summary>
        ///  return the right unit according  a set a units and their value
        /// </summary>
        public static Tuple<float, Unit> GetCalculatedUnit(float value, Unit[] units, float maxValue, float factor)
        {
            if (units == null)
                throw new ArgumentNullException("units");

            var i = 0;
            // Example: the value 3,000,000 with maxValue 1024, factor 1024 and units B, KB, MB, GB
            // becomes 2929.69 and then 2.86, so the method returns 2.86 with the third unit.
            while (value > maxValue)
            {
                // Stopping at the last index keeps units[i] in range, so the returned value can
                // still be above maxValue.
                if (i >= units.Length - 1)
                    break;

                value = value / factor;
                i++;
            }



            return new Tuple<float, Unit>(value, units[i]);
        }

        public static Tuple<float, Unit> GetCalculatedUnit(long value, Unit[] units, long maxValue, long factor)
        {
            if (units == null)
                throw new ArgumentNullException("units");

            var i = 0;
            // Dividing as decimal keeps the fraction, so 1536 divided by 1024 gives 1.5 rather
            // than 1.
            decimal newValue = value;
            decimal newMaxValue = maxValue;
            while (newValue > newMaxValue)
            {
                if (i >= units.Length - 1)
                    break;

                newValue = newValue / factor;
                i++;
            }

            return new Tuple<float, Unit>((float)newValue, units[i]);
        }

        public static Tuple<float, Unit> GetCalculatedUnit(ulong value, Unit[] units, float maxValue, ulong factor)
        {
            if (units == null)
                throw new ArgumentNullException("units");

            var i = 0;
            while (value > maxValue)
            {
                if (i >= units.Length - 1)
                    break;

                value = value / factor;
                i++;
            }

            return new Tuple<float, Unit>(value, units[i]);
        }

        public static Tuple<float, Unit> GetCalculatedUnit(double value, Unit[] units, float maxValue, double factor)
        {
            if (units == null)
                throw new ArgumentNullException("units");

            var i = 0;
            while (value > maxValue)
            {
                if (i >= units.Length - 1)
                    break;

                value = value / factor;
                i++;
            }

            return new Tuple<float, Unit>((float)value, units[i]);
           
        }

    }
}
