/*
 * Declares the delegate signatures and an argument type carrying one integer Size, which pass
 * thumbnail events and a row index between components.
 */
using System;

namespace CalroNor.Ltd
{
    public class ThumbnailImageEventArgs : EventArgs
    {
        public int Size;
    }

    public delegate void ThumbnailImageEventHandler(object sender, ThumbnailImageEventArgs e);

    public delegate void ThumbnailControllerEventHandler(object sender, ThumbnailControllerEventArgs e);

    public delegate void DelegateAddShowMore(int rowIndex);
}
