/*
 * Event payload that carries an image file name and a row index; the constructor stores its
 * imageIndex argument as rowIndex.
 */
using System;
using System.Windows.Forms;
using GaldeLio.Properties;

namespace GaldeLio.FamilyExporter
{
    public class ThumbnailControllerEventArgs : EventArgs
    {
        public string ImageFilename;
        public int rowIndex;

        public ThumbnailControllerEventArgs(string imageFilename, int imageIndex)
        {
            this.rowIndex = imageIndex;
            this.ImageFilename = imageFilename;
        }
    }
}
