/*
 * Holds a labeled angle and shows it as the result of GeomUtils.RadiansToDegrees on the stored
 * value.
 */
using GaldeLio.Snoop;

namespace GaldeLio.Snoop.Data
{
    public class Angle : Data
    {
        protected double m_val;

        public Angle( string label, double val )
            : base(label)
        {
            m_val = val;
        }

        public override string StrValue( )
        {
            // The converted value uses default ToString formatting.
            return GeomUtils.RadiansToDegrees(m_val).ToString();
        }
    }
}
