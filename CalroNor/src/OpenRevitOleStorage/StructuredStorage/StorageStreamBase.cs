/*
 * Abstract base for storage wrappers that pair a file name with a System.IO.Packaging StorageInfo,
 * kept in a settable Storage property.
 */
using System.IO.Packaging;

namespace OpenRevitOleStorage.StructuredStorage
{
  public abstract class StorageStreamBase : StorageBase
  {
    private StorageInfo storage = null;

    public StorageStreamBase(string fileName, StorageInfo storage)
      : base(fileName)
    {
      this.FileName = fileName;
      this.Storage = storage;
    }

    public StorageInfo Storage
    {
      get => this.storage;
      set => this.storage = value;
    }
  }
}
