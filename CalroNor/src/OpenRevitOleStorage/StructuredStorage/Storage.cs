using System.IO;

namespace OpenRevitOleStorage.StructuredStorage
{
  /// <summary>
  /// A Revit file; BasicInfo is read from its "BasicFileInfo" stream (Unknown values when the file
  /// is not a compound file or has no such stream).
  /// </summary>
  public class Storage : StorageBase
  {
    private const string BasicFileInfoStreamName = "BasicFileInfo";

    public Storage(string fileName)
      : base(fileName)
    {
      this.IsInitialized = File.Exists(fileName);
      if (!this.IsInitialized) return;
      byte[] raw = null;
      if (StructuredStorageUtils.IsFileStucturedStorage(fileName))
      {
        using (var root = new StructuredStorageRoot(fileName))
        {
          if (root.BaseRoot.StreamExists(BasicFileInfoStreamName))
          {
            using (Stream stream = root.BaseRoot.GetStreamInfo(BasicFileInfoStreamName).GetStream(FileMode.Open, FileAccess.Read))
            {
              var buffer = new MemoryStream();
              stream.CopyTo(buffer);
              raw = buffer.ToArray();
            }
          }
        }
      }
      this.BasicInfo = new BasicFileInfo(fileName, raw);
    }

    public bool IsInitialized { get; }

    public BasicFileInfo BasicInfo { get; }
  }
}
