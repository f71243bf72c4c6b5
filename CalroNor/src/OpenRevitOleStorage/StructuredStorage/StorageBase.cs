namespace OpenRevitOleStorage.StructuredStorage
{
  /// <summary>
  /// Base for everything read from a compound file: the file's name.
  /// </summary>
  public abstract class StorageBase
  {
    protected StorageBase(string fileName)
    {
      this.FileName = fileName;
    }

    public string FileName { get; set; }
  }
}
