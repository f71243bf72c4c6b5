/*
 * Event arguments carrying one integer size value, set once by the constructor.
 */
using System;

namespace GaldeLio.FamilyExporter
{
    public class ThumbnailImageEventArgs : EventArgs
    {
        public int Size;

        public ThumbnailImageEventArgs( int size )
            : base()
        {
            Size = size;
        }
    }
}
