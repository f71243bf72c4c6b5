/*
 * Pages the rows of a DataView out to listeners on a background thread. AddFolder starts a thread
 * that raises OnStart, walks the rows raising OnAdd for rows not yet sent, and then raises OnEnd.
 * RowIndexStart and NumberOfIntervals persist between runs, so after OnShowMore the caller starts
 * another scan to get the next page of 30. CancelScanning stops the loop at its next row.
 */
using System;
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;
using System.Threading;
using CalroNor.Ltd;

namespace GaldeLio.FamilyExporter
{
    /// <summary>
    /// Feeds the palette's cards from the rows of a DataView on a background thread, 30 rows a page:
    /// OnAdd per row (file location, index in the view), OnShowMore where a page ends.
    /// </summary>
    public class ThumbnailController
    {
        /// <summary>
        /// All four properties below read and write under this one lock, because the scan thread
        /// and the caller's thread share them.
        /// </summary>
        private readonly object m_lock = new object();
        private bool m_CancelScanning;
        private bool m_PauseScanning;
        private int m_RowIndexStart;
        private int m_NumberOfIntervals;

        public bool CancelScanning
        {
            get { lock (m_lock) { return m_CancelScanning; } }
            set { lock (m_lock) { m_CancelScanning = value; } }
        }

        public int RowIndexStart
        {
            get { lock (m_lock) { return m_RowIndexStart; } }
            set { lock (m_lock) { m_RowIndexStart = value; } }
        }

        public int NumberOfIntervals
        {
            get { lock (m_lock) { return m_NumberOfIntervals; } }
            set { lock (m_lock) { m_NumberOfIntervals = value; } }
        }

        public bool PauseScanning
        {
            get { lock (m_lock) { return m_PauseScanning; } }
            set { lock (m_lock) { m_PauseScanning = value; } }
        }

        public event ThumbnailControllerEventHandler OnStart;
        public event ThumbnailControllerEventHandler OnAdd;
        public event ThumbnailControllerEventHandler OnShowMore;
        public event ThumbnailControllerEventHandler OnEnd;

        public void AddFolder(DataView dv)
        {
            // Cleared before the thread starts, so a cancel left over from an earlier scan does
            // not stop this one at once.
            CancelScanning = false;
            Thread thread = new Thread(new ParameterizedThreadStart(AddFolder));
            thread.IsBackground = true;
            thread.Start(dv);
        }

        private void AddFolder(object dv)
        {
            OnStart?.Invoke(this, new ThumbnailControllerEventArgs(null, 0));
            AddFolderIntern((DataView)dv);
            OnEnd?.Invoke(this, new ThumbnailControllerEventArgs(null, 0));
            // Reset after the run so a cancel set during this scan does not carry into the next
            // one.
            CancelScanning = false;
        }

        /// <summary>
        /// Resumes after RowIndexStart; once interval × NumberOfIntervals rows are out, the next
        /// page waits for a show-more click.
        /// </summary>
        private void AddFolderIntern(DataView dv)
        {
            if (CancelScanning)
                return;
            Hashtable dataCol = new SetDataColumns().returnDataColumns();
            string fileLocation = "";
            int interval = 30;
            for (int rowNumber = 1; rowNumber <= dv.Count; rowNumber++)
            {
                // A row that fails (view changed meanwhile, palette closed) is skipped.
                try
                {
                    // With NumberOfIntervals 1 and RowIndexStart 0, rows 1 to 30 go out and
                    // RowIndexStart reaches 30. At row 31 this matches, NumberOfIntervals becomes
                    // 2, and OnShowMore reports 30 along with the last location sent.
                    if (interval * NumberOfIntervals == RowIndexStart)
                    {
                        NumberOfIntervals = NumberOfIntervals + 1;
                        PauseScanning = true;
                        OnShowMore?.Invoke(this, new ThumbnailControllerEventArgs(fileLocation, RowIndexStart));
                        break;
                    }
                    if (CancelScanning)
                        break;
                    // On a resumed run PauseScanning is still true, so rows up to RowIndexStart
                    // are passed over. With RowIndexStart 30, row 31 (view index 30) is the first
                    // one sent, and sending it clears the pause.
                    if (!PauseScanning || rowNumber > RowIndexStart)
                    {
                        RowIndexStart = RowIndexStart + 1;
                        PauseScanning = false;
                        fileLocation = getAbsoluteRelativePath(dv[rowNumber - 1][Convert.ToInt32(dataCol["Location"])].ToString(), Variables.centralFileStorePath);
                        OnAdd?.Invoke(this, new ThumbnailControllerEventArgs(fileLocation, rowNumber - 1));
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// A stored "...\folder\file" location under fileStoreLocation; other locations as they are.
        /// </summary>
        public string getAbsoluteRelativePath(string centralLibLocation, string fileStoreLocation)
        {
            // The pattern is any character, two dots and a backslash, so "Lib\..\Doors\a.rfa" with
            // store "D:\Data\" gives "D:\Data\Doors\a.rfa". Text after a second such match is
            // dropped.
            string[] split = Regex.Split(centralLibLocation, ".\\.\\.\\\\");
            return split.Length > 1 ? fileStoreLocation + split[1] : centralLibLocation;
        }
    }
}
