// Stand-in for DSOFile (Microsoft's dsofile.dll COM component and its interop assembly): reads and
// writes the Author of a compound file's SummaryInformation property set, over OpenMcdf.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OpenMcdf;

namespace DSOFile
{
    /// <summary>
    /// DSOFile's enum also has dsoOptionDefault and dsoOptionDontAutoCreate, which this stub leaves
    /// out.
    /// </summary>
    [Flags]
    public enum dsoFileOpenOptions
    {
        dsoOptionUseMBCStringsForNewSets = 2,
        dsoOptionOpenReadOnlyIfNoWriteAccess = 4
    }

    /// <summary>
    /// This stub's interface has only Open, SummaryProperties and Close. DSOFile's
    /// OleDocumentProperties also offers Save, CustomProperties, IsDirty, IsReadOnly and other
    /// members.
    /// </summary>
    public interface OleDocumentProperties
    {
        void Open(string sfilename, bool ReadOnly, dsoFileOpenOptions Options);
        SummaryProperties SummaryProperties { get; }
        void Close(bool SaveBeforeClose);
    }

    /// <summary>
    /// This stub keeps only Author. DSOFile's SummaryProperties also exposes Title, Subject,
    /// Keywords, Comments and the other summary fields.
    /// </summary>
    public class SummaryProperties
    {
        private string author;
        internal bool Changed;

        internal SummaryProperties(string author) { this.author = author; }

        public string Author
        {
            get => author;
            set { author = value; Changed = true; }
        }
    }

    public class OleDocumentPropertiesClass : OleDocumentProperties
    {
        private const string StreamName = "\u0005SummaryInformation";
        private const uint PidCodePage = 1, PidAuthor = 4;
        private const ushort VT_I2 = 2, VT_LPSTR = 30;
        private static readonly Guid Fmtid = new Guid("F29F85E0-4FF9-1068-AB91-08002B27B3D9");

        private RootStorage root;
        private bool readOnly;
        private dsoFileOpenOptions options;
        private byte[] header;

        public SummaryProperties SummaryProperties { get; private set; }

        public void Open(string sfilename, bool ReadOnly, dsoFileOpenOptions Options)
        {
            Close(false);
            try
            {
                root = RootStorage.Open(sfilename, FileMode.Open, ReadOnly ? FileAccess.Read : FileAccess.ReadWrite);
            }
            catch (UnauthorizedAccessException) when (!ReadOnly && (Options & dsoFileOpenOptions.dsoOptionOpenReadOnlyIfNoWriteAccess) != 0)
            {
                ReadOnly = true;
                root = RootStorage.Open(sfilename, FileMode.Open, FileAccess.Read);
            }
            readOnly = ReadOnly;
            options = Options;
            List<Section> sections = ReadSections();
            Section summary = sections.Find(s => s.Fmtid == Fmtid);
            SummaryProperties = new SummaryProperties(summary?.GetString(PidAuthor));
        }

        public void Close(bool SaveBeforeClose)
        {
            if (root == null) return;
            try
            {
                if (SaveBeforeClose && !readOnly && SummaryProperties.Changed) SaveAuthor();
            }
            finally
            {
                root.Dispose();
                root = null;
                SummaryProperties = null;
            }
        }

        private List<Section> ReadSections()
        {
            var sections = new List<Section>();
            header = new byte[24];
            BitConverter.GetBytes(0xFFFE).CopyTo(header, 0);
            BitConverter.GetBytes(0x00020006).CopyTo(header, 4);
            if (!root.TryOpenStream(StreamName, out CfbStream stream)) return sections;
            byte[] data;
            using (stream)
            {
                data = new byte[stream.Length];
                int read = 0;
                while (read < data.Length) read += stream.Read(data, read, data.Length - read);
            }
            Array.Copy(data, header, 24);
            int count = BitConverter.ToInt32(data, 24);
            for (int i = 0; i < count; i++)
            {
                var id = new byte[16];
                Array.Copy(data, 28 + i * 20, id, 0, 16);
                int offset = BitConverter.ToInt32(data, 44 + i * 20);
                sections.Add(new Section(new Guid(id), data, offset));
            }
            return sections;
        }

        private void SaveAuthor()
        {
            List<Section> sections = ReadSections();
            Section summary = sections.Find(s => s.Fmtid == Fmtid);
            if (summary == null)
            {
                summary = new Section(Fmtid);
                ushort codePage = (options & dsoFileOpenOptions.dsoOptionUseMBCStringsForNewSets) != 0 ? (ushort)1252 : (ushort)1200;
                summary.Properties[PidCodePage] = Concat(BitConverter.GetBytes((uint)VT_I2), BitConverter.GetBytes(codePage), new byte[2]);
                sections.Insert(0, summary);
            }
            summary.SetString(PidAuthor, SummaryProperties.Author ?? "");

            var output = new MemoryStream();
            var writer = new BinaryWriter(output);
            writer.Write(header);
            writer.Write(sections.Count);
            int offset = 28 + sections.Count * 20;
            var bodies = new List<byte[]>();
            foreach (Section s in sections)
            {
                byte[] body = s.ToBytes();
                writer.Write(s.Fmtid.ToByteArray());
                writer.Write(offset);
                offset += body.Length;
                bodies.Add(body);
            }
            foreach (byte[] body in bodies) writer.Write(body);

            if (!root.TryOpenStream(StreamName, out CfbStream target)) target = root.CreateStream(StreamName);
            using (target)
            {
                target.SetLength(0);
                target.Write(output.ToArray(), 0, (int)output.Length);
            }
            root.Flush();
        }

        private static byte[] Concat(params byte[][] parts)
        {
            var all = new List<byte>();
            foreach (byte[] p in parts) all.AddRange(p);
            return all.ToArray();
        }

        // One property set: each property's type and value kept as raw bytes, by property id.
        private class Section
        {
            public readonly Guid Fmtid;
            public readonly SortedDictionary<uint, byte[]> Properties = new SortedDictionary<uint, byte[]>();

            public Section(Guid fmtid) { Fmtid = fmtid; }

            public Section(Guid fmtid, byte[] data, int offset) : this(fmtid)
            {
                int size = BitConverter.ToInt32(data, offset);
                int count = BitConverter.ToInt32(data, offset + 4);
                var starts = new List<KeyValuePair<uint, int>>();
                for (int i = 0; i < count; i++)
                    starts.Add(new KeyValuePair<uint, int>(BitConverter.ToUInt32(data, offset + 8 + i * 8), BitConverter.ToInt32(data, offset + 12 + i * 8)));
                starts.Sort((a, b) => a.Value.CompareTo(b.Value));
                for (int i = 0; i < starts.Count; i++)
                {
                    int end = i + 1 < starts.Count ? starts[i + 1].Value : size;
                    var value = new byte[end - starts[i].Value];
                    Array.Copy(data, offset + starts[i].Value, value, 0, value.Length);
                    Properties[starts[i].Key] = value;
                }
            }

            private Encoding Encoding
            {
                get
                {
                    int codePage = Properties.TryGetValue(PidCodePage, out byte[] cp) ? BitConverter.ToUInt16(cp, 4) : 1252;
                    return codePage == 1200 ? Encoding.Unicode : Encoding.GetEncoding(codePage);
                }
            }

            public string GetString(uint pid)
            {
                if (!Properties.TryGetValue(pid, out byte[] value) || BitConverter.ToUInt16(value, 0) != VT_LPSTR) return null;
                return Encoding.GetString(value, 8, BitConverter.ToInt32(value, 4)).TrimEnd('\0');
            }

            public void SetString(uint pid, string text)
            {
                byte[] chars = Encoding.GetBytes(text + "\0");
                var value = new byte[8 + (chars.Length + 3) / 4 * 4];
                BitConverter.GetBytes((uint)VT_LPSTR).CopyTo(value, 0);
                BitConverter.GetBytes(chars.Length).CopyTo(value, 4);
                chars.CopyTo(value, 8);
                Properties[pid] = value;
            }

            public byte[] ToBytes()
            {
                int size = 8 + Properties.Count * 8;
                var output = new MemoryStream();
                var writer = new BinaryWriter(output);
                writer.Write(0);
                writer.Write(Properties.Count);
                foreach (var p in Properties) { writer.Write(p.Key); writer.Write(size); size += p.Value.Length; }
                foreach (var p in Properties) writer.Write(p.Value);
                writer.Seek(0, SeekOrigin.Begin);
                writer.Write(size);
                return output.ToArray();
            }
        }
    }
}
