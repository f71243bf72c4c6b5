using System;
using System.IO;
using OpenMcdf;

namespace OpenRevitOleStorage.StructuredStorage
{
  /// <summary>
  /// A compound file opened for reading; BaseRoot looks up its top-level streams.
  /// </summary>
  public class StructuredStorageRoot : IDisposable
  {
    private readonly RootStorage root;

    public StructuredStorageRoot(string fileName)
    {
      this.root = RootStorage.OpenRead(fileName);
      this.BaseRoot = new RootInfo(this.root);
    }

    public RootInfo BaseRoot { get; }

    public void Dispose() => this.root.Dispose();

    public class RootInfo
    {
      private readonly RootStorage root;

      internal RootInfo(RootStorage root) => this.root = root;

      public bool StreamExists(string name) => this.root.TryGetEntryInfo(name, out EntryInfo entry) && entry.Type == EntryType.Stream;

      public StreamInfo GetStreamInfo(string name) => new StreamInfo(this.root, name);
    }

    public class StreamInfo
    {
      private readonly RootStorage root;
      private readonly string name;

      internal StreamInfo(RootStorage root, string name)
      {
        this.root = root;
        this.name = name;
      }

      public Stream GetStream(FileMode mode, FileAccess access) => this.root.OpenStream(this.name);
    }
  }
}
