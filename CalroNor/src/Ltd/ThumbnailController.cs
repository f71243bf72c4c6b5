/*
 * Builds thumbnails on a background thread and reports each item through events. AddFolder works
 * through a DataGridView 30 rows per call, resolving each row's Location cell and loading a cached
 * Thumbnail150.png, a shell thumbnail of the file itself, or an embedded placeholder.
 * AddFolderAttachment does the same for an array of file paths, using shell thumbnails scaled to
 * 96 by 96. Both raise OnStart, then OnAdd per item, then OnEnd, all on the worker thread.
 * RowIndexStart, NumberOfIntervals and PauseScanning persist between calls, so each AddFolder call
 * resumes where the previous one stopped.
 */
using System;

using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Runtime.InteropServices.ComTypes;
using System.Text.RegularExpressions;
using Microsoft.WindowsAPICodePack.Shell;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Threading;

using System.Windows.Media.Animation;

using System.Windows.Controls;
using WPFColor = System.Windows.Media.Color;
namespace CalroNor.Ltd
{
    /// <summary>
    /// Carries one item's details to handlers. The constructor sets only ImageFilename and
    /// rowIndex, so IsCentral and centralFileStorePath stay false and null unless something else
    /// sets them. OnStart and OnEnd pass a null filename and index 0.
    /// </summary>
    public class ThumbnailControllerEventArgs : EventArgs
    {
        public string ImageFilename;
        public int rowIndex;
        public bool IsCentral;
        public string centralFileStorePath;
        public ThumbnailControllerEventArgs(string imageFilename ,int imageIndex )
        {
            this.rowIndex=imageIndex;
            this.ImageFilename = imageFilename;
           
               }
           }

    public class ThumbnailController
    {
        /// <summary>
        /// The lock objects are static, so every controller instance shares them while each keeps
        /// its own backing fields. Each property locks around a single read or write, not around a
        /// read followed by a write.
        /// </summary>
        private static readonly object cancelScanningLock = new object();
        private static readonly object pauseScanningLock = new object();
        private static readonly object rowIndexStartLock = new object();
        private static readonly object numberOfIntervalsStartLock = new object();
        private bool m_CancelScanning;
        private bool m_PauseScanning;
        private int m_RowIndexStart;
        private int m_NumberOfIntervals;
        /// <summary>
        /// Setting this stops a scan. It is checked at the start of both scans and before each grid
        /// row, and it is reset to false when a scan starts and when it ends.
        /// </summary>
        public bool CancelScanning
        {
            get
            {
                bool returnValue;
                lock (cancelScanningLock)
                {
                    returnValue = this.m_CancelScanning;
                }
                return returnValue;
            }
            set
            {
                lock (cancelScanningLock)
                {
                    this.m_CancelScanning = value;
                }
            }
        }
        /// <summary>
        /// Count of grid rows already built across calls. AddFolderIntern reads and advances the
        /// backing field directly, and nothing in this class resets it, so starting again from the
        /// first row requires setting it back to 0.
        /// </summary>
        public int RowIndexStart
        {
            get
            {
                int returnValue;
                lock (rowIndexStartLock)
                {
                    returnValue = this.m_RowIndexStart;
                }
                return returnValue;
            }
            set
            {
                lock (rowIndexStartLock)
                {
                    this.m_RowIndexStart = value;
                }
            }
        }
        /// <summary>
        /// Page counter for AddFolderIntern: a call stops once RowIndexStart equals 30 times this
        /// value, and it then increments the counter.
        /// </summary>
        public int NumberOfIntervals
        {
            get
            {
                int returnValue;
                lock (numberOfIntervalsStartLock)
                {
                    returnValue = this.m_NumberOfIntervals;
                }
                return returnValue;
            }
            set
            {
                lock (numberOfIntervalsStartLock)
                {
                    this.m_NumberOfIntervals = value;
                }
            }
        }
        /// <summary>
        /// True after a page stop. While it is true, AddFolderIntern skips rows up to
        /// RowIndexStart, and the first row it builds clears it again.
        /// </summary>
        public bool PauseScanning
        {
            get
            {
                bool returnValue;
                lock (pauseScanningLock)
                {
                    returnValue = this.m_PauseScanning;
                }
                return returnValue;
            }
            set
            {
                lock (pauseScanningLock)
                {
                    this.m_PauseScanning = value;
                }
            }
        }
        /// <summary>
        /// All four events are raised on the worker thread, so handlers that touch WinForms
        /// controls must marshal to the UI thread. The attachment scan raises every event except
        /// OnShowMore.
        /// </summary>
        public event ThumbnailControllerEventHandler OnStart;
        public event ThumbnailControllerEventHandler OnAdd;
        public event ThumbnailControllerEventHandler OnShowMore;
        public event ThumbnailControllerEventHandler OnEnd;
        public ThumbnailController()
        {
        }
        /// <summary>
        /// Starts the grid scan on a background thread, so the scan does not keep the process
        /// alive. The grid is passed as the thread argument and is read from that thread.
        /// </summary>
        public void AddFolder(DataGridView dg2)
        {
            // Cleared first so that a cancel left over from an earlier scan does not stop this one
            // at once.
            this.CancelScanning = false;
            System.Threading.Thread thread = new System.Threading.Thread(new ParameterizedThreadStart(this.AddFolder));
            thread.IsBackground = true;
            thread.Start(dg2);
        }
        /// <summary>
        /// Same as AddFolder, but for an array of file paths handled by AddFolderAttachments.
        /// </summary>
        public void AddFolderAttachment(string[] results)
        {
            this.CancelScanning = false;
           System.Threading.Thread thread = new System.Threading.Thread(new ParameterizedThreadStart(this.AddFolderAttachments));
            thread.IsBackground = true;
            thread.Start(results);
        }

        /// <summary>
        /// Worker entry point: casts the argument back to the grid and wraps the scan in OnStart
        /// and OnEnd, so OnEnd also fires after a page stop or a cancel.
        /// </summary>
        private void AddFolder(object  dg2)
        {
            DataGridView grid=(DataGridView)dg2;
            if (this.OnStart != null)
            {
                this.OnStart(this, new ThumbnailControllerEventArgs(null,0));
            }
            this.AddFolderIntern(grid);
            if (this.OnEnd != null)
            {
                this.OnEnd(this, new ThumbnailControllerEventArgs(null,0));
            }
            // Reset after OnEnd so that the next scan starts uncancelled even if this one was
            // cancelled.
            this.CancelScanning = false;
        }


         private void AddFolderAttachments(object  results)
        {
            string[] paths = (string[])results;
            if (this.OnStart != null)
            {
                this.OnStart(this, new ThumbnailControllerEventArgs(null, 0));
            }
            this.AddFolderInternAttachments(paths);
            if (this.OnEnd != null)
            {
                this.OnEnd(this, new ThumbnailControllerEventArgs(null, 0));
            }
            this.CancelScanning = false;
        }


         
        
        /// <summary>
        /// Works through the grid 30 rows per call, resuming from RowIndexStart. With
        /// NumberOfIntervals 1 and RowIndexStart 0, rows 1–30 are built and RowIndexStart reaches
        /// 30. Row 31 then matches 30 × 1, so NumberOfIntervals becomes 2, OnShowMore fires and the
        /// call stops. The next call skips rows until rowPosition exceeds 30 and builds rows 31–60. With
        /// both at 0 the first row already matches, so that call builds nothing and only moves
        /// NumberOfIntervals to 1.
        /// </summary>
        private void AddFolderIntern(DataGridView dg2)
        {
            // A cancel set before the thread gets here returns before any row is read, and the
            // caller still raises OnEnd.
            if (CancelScanning)
                return;
            string fileLocation = "";
            System.Drawing.Image thumb = null;
            System.Drawing.Image image = null;
            int rI = 0;
             SetDataColumns sc = new SetDataColumns();
         // Maps column names such as Location, c_Id and Status to cell indexes, which
         // Convert.ToInt32 turns into ints at each lookup.
         Hashtable dataCol = sc.returnDataColumns();
         Assembly _assembly;

         int rowPosition = 0;
         // Rows per page; together with NumberOfIntervals it sets the RowIndexStart value at which
         // this call stops.
         int interval = 30;
         foreach (DataGridViewRow dr in dg2.Rows)
         {
             // Any exception for one row, such as a null cell value or an unreadable image, is
             // swallowed and the loop goes on to the next row.
             try
             {
                 rowPosition++;
                 if (interval * NumberOfIntervals == this.m_RowIndexStart)
                 {
                     NumberOfIntervals = NumberOfIntervals + 1;
                     PauseScanning = true;
                     // The args carry the path of the last row built and the RowIndexStart
                     // reached. The break leaves the remaining rows for the next call.
                     this.OnShowMore(this, new ThumbnailControllerEventArgs(fileLocation, this.m_RowIndexStart));
                     break;

                 }

                 else
                 {
                     // A cancel leaves the loop before this row is built, and RowIndexStart keeps
                     // the count it has reached.
                     if (this.CancelScanning)
                     {
                         break;
                     }
                 }
                 // rowPosition is the 1-based row position. While paused, rows up to RowIndexStart were
                 // built by earlier calls and are skipped.
                 if (!PauseScanning || (PauseScanning && rowPosition > this.m_RowIndexStart))
                 {
                     // Counted before the row is loaded, so a row whose loading throws still
                     // counts as built and the next call does not retry it.
                     this.m_RowIndexStart = this.m_RowIndexStart + 1;
                     PauseScanning = false;
                     fileLocation = this.getAbsoluteRelativePath(dr.Cells[Convert.ToInt32(dataCol["Location"])].Value.ToString(), Variables.centralFileStorePath);
                     // c_Id names this row's folder in the thumbnail cache.
                     string tsTitleID = dr.Cells[Convert.ToInt32(dataCol["c_Id"])].Value.ToString();
                     //controlling the reading in of the correct thumbscreen depending on the state of the image
                     string itemLocation=this.getAbsoluteRelativePath(dr.Cells[Convert.ToInt32(dataCol["Location"])].Value.ToString(), Variables.centralFileStorePath);
                     string status = dr.Cells[Convert.ToInt32(dataCol["Status"])].Value.ToString();
                     if (fileLocation.Length > 1)
                     {
                         if (File.Exists(fileLocation))
                         {
                             string tsPath = "";
                             // Named libraries keep thumbnails under CS\TS followed by the library
                             // name and c_Id, while the isCentral and isLocal libraries share
                             // CS\Thumbnails followed by c_Id, both under the local application
                             // data folder.
                             if (Variables.currentLibName != "isCentral" && Variables.currentLibName != "isLocal")
                             {
                                 tsPath = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\TS\\" + Variables.currentLibName + "\\" + tsTitleID + "\\Thumbnail150.png";
                             }
                             else
                             {
                                 tsPath = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\Thumbnails\\" + tsTitleID + "\\Thumbnail150.png";
                             }

                            
                             
                             if (File.Exists(tsPath))
                             {
                                 // When a cached thumbnail exists but the row has status Rejected
                                 // and its resolved path contains both "\From Rejected" and
                                 // "Local", the shell's thumbnail of the file itself is shown
                                 // instead of the cached PNG.
                                 if (status == "Rejected" && itemLocation.Contains("\\From Rejected")&& itemLocation.Contains("Local"))
                                 {
                                     
                                         ShellFile shellFile = ShellFile.FromFilePath(this.getAbsoluteRelativePath(dr.Cells[Convert.ToInt32(dataCol["Location"])].Value.ToString(), Variables.centralFileStorePath));

                                         image = shellFile.Thumbnail.Bitmap;
                                     
                                     

                                 }
                                 else
                                 {
                                     image = new System.Drawing.Bitmap(new MemoryStream(File.ReadAllBytes(tsPath))); // by stream: GDI+ under Mono takes no backslash paths
                                 }
                             }
                             else
                             {
                                 // The embedded placeholder is used in three cases: the cached
                                 // thumbnail is absent here, the file itself is absent below, and
                                 // the resolved path is zero or one character long last.
                                 _assembly = Assembly.GetExecutingAssembly();

                                 Stream failStream = _assembly.GetManifestResourceStream("CalroNor.Ltd.Images.ThumbMissingSmall.png");
                                 image = new System.Drawing.Bitmap(failStream);
                             }
                                                     }
                         else
                         {
                             _assembly = Assembly.GetExecutingAssembly();

                             Stream failStream = _assembly.GetManifestResourceStream("CalroNor.Ltd.Images.ThumbMissingSmall.png");
                             image = new System.Drawing.Bitmap(failStream);
                         }
                     }
                     else
                     {
                         // An empty path returned by getAbsoluteRelativePath after a failed split
                         // also lands here.
                         _assembly = Assembly.GetExecutingAssembly();

                         Stream failStream = _assembly.GetManifestResourceStream("CalroNor.Ltd.Images.ThumbMissingSmall.png");
                         image = new System.Drawing.Bitmap(failStream);

                     }
                     thumb = image;
                     // The image is tagged with the grid row index, the same value that is sent as
                     // rowIndex.
                     thumb.Tag = dr.Index;
                     rI = dr.Index;
                     if (thumb != null)
                     {
                         // Handlers receive only the path and row index, not this bitmap, and the
                         // bitmap is disposed as soon as they return, so a handler that needs the
                         // picture has to load it itself.
                         this.OnAdd(this, new ThumbnailControllerEventArgs(fileLocation, rI));
                         thumb.Dispose();
                         if (image != null)
                         {
                             image.Dispose();
                         }
                     }
                 }

             }
             catch (System.Exception ex)
             {

             }

         }

         
        }

        /// <summary>
        /// Builds one thumbnail per path in array order, with no paging. Cancellation is checked
        /// only once, before the loop, so a list that has started is processed to its end.
        /// </summary>
        private void AddFolderInternAttachments(string[] results)
        {
            if (CancelScanning)
                return;
            string fileLocation = "";
            System.Drawing.Image thumb = null;
            System.Drawing.Image image = null;
            SetDataColumns sc = new SetDataColumns();
            Hashtable dataCol = sc.returnDataColumns();
            Assembly _assembly;

            int rI = 0;
            

            foreach (string filePath in results)
            {
                try
                {
                    // Cleared so that a page stop left over from a grid scan does not carry over
                    // into the next grid call.
                    PauseScanning = false;
                    
                           
                            if (filePath.Length > 1)
                            {
                                if (File.Exists(filePath))
                                {

                                    ShellFile shellFile = ShellFile.FromFilePath(filePath);

                                    // The shell bitmap is scaled to 96 by 96 pixels. The using
                                    // block disposes the full-size shell bitmap once the scaled
                                    // copy exists.
                                    image = shellFile.Thumbnail.Bitmap;
                                    shellFile.Dispose();
                                    System.Drawing.Size sz = new System.Drawing.Size(96, 96);
                                    using (System.Drawing.Image shellThumb = image) image = new Bitmap(shellThumb, sz);

                                }
                                else
                                {
                                    _assembly = Assembly.GetExecutingAssembly();

                                    Stream failStream = _assembly.GetManifestResourceStream("CalroNor.Ltd.Images.ThumbMissingSmall.png");
                                    image = new System.Drawing.Bitmap(failStream);
                                }
                            }
                            else
                            {
                                _assembly = Assembly.GetExecutingAssembly();

                                Stream failStream = _assembly.GetManifestResourceStream("CalroNor.Ltd.Images.ThumbMissingSmall.png");
                                image = new System.Drawing.Bitmap(failStream);

                            }
                        
                   
                    thumb = image;
                    // Tagged with the path rather than a row index.
                    thumb.Tag = filePath;
                    if (thumb != null)
                    {
                        this.OnAdd(this, new ThumbnailControllerEventArgs(filePath, rI));
                        thumb.Dispose();
                        if (image != null)
                        {
                            image.Dispose();
                        }
                    }
                    // rI advances only for items that finish without an exception, so it matches
                    // the array index only while no item throws.
                    rI = rI + 1;

                }
                catch (System.Exception ex)
                {

                }

            }
        }
        

       


        /// <summary>
        /// Resolves a stored location when Variables.isCentral is true and otherwise returns it
        /// unchanged. In central mode it appends to fileStoreLocation, with no separator added, the
        /// text that follows the first match of the split pattern, up to any second match.
        /// </summary>
        public  string getAbsoluteRelativePath(string centralLibLocation, string fileStoreLocation)
        {



         if (!Variables.isCentral)
        {
            return centralLibLocation;
        }
        else
        {
            string truncatedPath = "";
          

            try
            {

                // Without a match the split yields one element, so parts[1] throws and the empty
                // string is returned. Callers then show the placeholder, because its length is not
                // over 1.
                string[] parts = Regex.Split(centralLibLocation, ".\\.\\.\\\\");
                        truncatedPath = parts[1];
                        

               
               
                        truncatedPath = fileStoreLocation + truncatedPath;
                        

                       
            
                return truncatedPath;
            }
            catch (System.Exception)
            {
                return truncatedPath;
            }
           
        }
        }






        /// <summary>
        /// Converts a WPF BitmapSource to a GDI+ Bitmap by encoding it as BMP into a memory stream
        /// and constructing the Bitmap from that stream.
        /// </summary>
        private System.Drawing.Bitmap _bitmapFromSource(BitmapSource bitmapsource)
        {
            Bitmap bitmap;
            using (MemoryStream outStream = new MemoryStream())
            {
                BitmapEncoder enc = new BmpBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(bitmapsource));
                enc.Save(outStream);
                bitmap = new Bitmap(outStream);
            }
            return bitmap;
        }

        /// <summary>
        /// Returns the first installed GDI+ image encoder whose MIME type matches exactly,
        /// including case, or null when none does.
        /// </summary>
        private ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            int j;
            ImageCodecInfo[] encoders= ImageCodecInfo.GetImageEncoders();
            for(j = 0; j < encoders.Length; ++j)
{
if(encoders[j].MimeType == mimeType)
return encoders[j];
}
return null;

        }





    }
}
