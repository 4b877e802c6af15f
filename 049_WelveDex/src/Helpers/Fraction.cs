namespace WelveDex.Helpers
{
    /// <summary>
    /// A ratio shown as "N:D", used as a plot scale. Nothing normalises it, and a zero denominator
    /// is accepted.
    /// </summary>
    public struct Fraction
    {
        public int N { get; private set; }
        public int D { get; private set; }

        public Fraction(int n, int d)
            : this()
        {
            N = n;
            D = d;
        }

        public override string ToString()
        {
            return string.Format("{0}:{1}", N, D);
        }

        /// <summary>
        /// Calculates an Approximated Rational Number representation of the current double
        /// </summary>
        /// <param name="value">The double representation to be estimated</param>
        /// <param name="accuracy">How close the rational number needs to be - recommend 0.01</param>
        /// <returns></returns>
        public static Fraction FromReal(double value, double accuracy)
        {
            // validate variables
            if (accuracy <= 0.0 || accuracy >= 1.0)
            {
                throw new System.ArgumentOutOfRangeException("accuracy", Properties.Localization.Fraction_FromReal_Must_be___0_and___1_);
            }

            // separate the negative sign out
            var sign = System.Math.Sign(value);
            if (sign == -1)
                value = System.Math.Abs(value);

            // the variable to minimize
            var err = (sign == 0)
                ? accuracy
                : value * accuracy;

            // get the whole number part
            var whole = (int)System.Math.Floor(value);
            value -= whole;

            if (value < err)
                return new Fraction(sign * whole, 1);
            if ((1 - err) < value)
                return new Fraction(sign * (whole + 1), 1);

            // the lower fraction than 0/1
            int lowerN = 0;
            int lowerD = 1;

            // the upper fraction than 1/1
            int upperN = 1;
            int upperD = 1;

            // This is a Stern–Brocot / Farey search between lower and upper. The mediant narrows
            // the range until it lies within ±err of the fractional part. It always ends because
            // err > 0. For example, 0.333 with err 0.0033 gives 1/3.
            while (true)
            {
                // the middle fraction (lowerN + upperN) / (lowerD + upperD)
                var middleN = lowerN + upperN;
                var middleD = lowerD + upperD;

                if (middleD * (value + err) < middleN)
                {
                    upperN = middleN;
                    upperD = middleD;
                }
                else if (middleN < (value - err) * middleD)
                {
                    lowerN = middleN;
                    lowerD = middleD;
                }
                else
                {
                    // The whole part is folded back into the numerator and the sign reapplied. For
                    // example, 2.5 gives 5:2.
                    return new Fraction((whole * middleD + middleN) * sign, middleD);
                }
            }
        }
    }
}
