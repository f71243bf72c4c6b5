/*
 * Wraps a labeled double for Snoop display, shown as is, with no unit conversion.
 */
using System;
using GaldeLio.Snoop;

namespace GaldeLio.Snoop.Data
{
    public class Double : Data
    {
        protected double m_val;

        public Double( string label, double val )
            : base(label)
        {
            m_val = val;
        }

        public override string StrValue( )
        {
            // Default ToString formatting follows the current culture.
            return m_val.ToString();
        }
    }
}
