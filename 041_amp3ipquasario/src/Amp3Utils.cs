/*
 * Static clamping helpers that force an integer or a double into an inclusive range, returning the
 * crossed bound or the value unchanged.
 */
namespace amp3_ip_quasario
{
    public class Amp3Utils
    {
        public Amp3Utils()
        {
        }

        /// <summary>
        /// The lower bound is tested first, so Clip(-3, 0, 10) returns 0, Clip(12, 0, 10) returns
        /// 10 and Clip(5, 0, 10) returns 5.
        /// </summary>
        public static int Clip(int OriginalValue, int MinValue, int MaxValue)
        {
            int Value = OriginalValue;

            if (Value < MinValue)
            {
                Value = MinValue;
            }
            else if (Value > MaxValue)
            {
                Value = MaxValue;
            }
            return Value;
        }

        public static double Clip(double OriginalValue, double MinValue, double MaxValue)
        {
            double Value = OriginalValue;

            if (Value < MinValue)
            {
                Value = MinValue;
            }
            else if (Value > MaxValue)
            {
                Value = MaxValue;
            }
            return Value;
        }
    }
}
