using System;

namespace GaldeLio.FamilyExporter
{
    /// <summary>
    /// Carries the thumbnail size requested for family export to event handlers.
    /// </summary>
    public class ThumbnailImagesEventArgs : EventArgs
    {
        public int Size;

        public ThumbnailImagesEventArgs( int size )
            : base()
        {
            Size = size;
        }
    }
}
