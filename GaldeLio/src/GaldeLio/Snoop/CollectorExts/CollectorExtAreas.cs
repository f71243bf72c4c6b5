/*
 * A snoop collector extension that answers collect events for boundary segments. When the snooped
 * object is a BoundarySegment or a BoundarySegmentArray, it appends labelled entries to the
 * collector's data list, and it ignores every other type.
 */
using System;
using System.Collections;
using Autodesk.Revit.DB;

namespace GaldeLio.Snoop.CollectorExts
{
    /// <summary>
    /// Obtains information from certain types of Areas.
    /// </summary>
    public class CollectorExtAreas : CollectorExt
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public CollectorExtAreas()
        {
        }

        #region Handlers
        /// <summary>
        /// Gathers certain types of Area information.
        /// </summary>
        /// <param name="sender">The Collector sending CollectEvent events.</param>
        /// <param name="e">Object to snoop.</param>
        protected override void CollectEvent(Object sender,
                                             Collectors.CollectorEventArgs e)
        {
            Collectors.Collector collector = sender as Collectors.Collector;

            // Events must come from a Collector; otherwise a debug build asserts and the event
            // adds nothing.
            if (null == collector)
            {
                System.Diagnostics.Debug.Assert(false);
                return;
            }

            if (e.ObjToSnoop is BoundarySegment)
            {
                BoundarySegment boundSeg = e.ObjToSnoop as BoundarySegment;
                Stream(collector.Data(), boundSeg);
            }
            else if (e.ObjToSnoop is BoundarySegmentArray)
            {
                BoundarySegmentArray boundSegArr = e.ObjToSnoop as BoundarySegmentArray;
                Stream(collector.Data(), boundSegArr);
            }
        }

        #endregion
        #region Helper methods
        private void Stream(ArrayList data, BoundarySegment boundSeg)
        {
            // The separator heads the entries that follow with the type name.
            data.Add(new Data.ClassSeparator(typeof(BoundarySegment)));

            data.Add(new Data.Object("Curve", boundSeg.Curve));
            data.Add(new Data.Object("Document", boundSeg.Document));
            data.Add(new Data.Object("Element", boundSeg.Element));
        }

        private void Stream(ArrayList data, BoundarySegmentArray boundSegArray)
        {
            data.Add(new Data.ClassSeparator(typeof(BoundarySegmentArray)));

            // An empty array yields only the separator.
            IEnumerator enumerator = boundSegArray.GetEnumerator();
            int i = 0;
            while (enumerator.MoveNext())
            {
                // Entries are numbered from 0, as in "Boundary segment 0". Each entry holds the
                // segment object itself, so it can be drilled into.
                data.Add(new Data.Object(string.Format("Boundary segment {0:d}", i++), enumerator.Current));
            }
        }
        #endregion
    }
}
