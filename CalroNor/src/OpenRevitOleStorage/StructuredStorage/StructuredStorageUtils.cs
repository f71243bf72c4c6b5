using System.IO;

namespace OpenRevitOleStorage.StructuredStorage
{
  public static class StructuredStorageUtils
  {
    private static readonly byte[] Signature = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };

    /// <summary>
    /// True when the file starts with the compound file signature.
    /// </summary>
    public static bool IsFileStucturedStorage(string fileName)
    {
      var head = new byte[Signature.Length];
      using (FileStream fs = File.OpenRead(fileName))
      {
        if (fs.Read(head, 0, head.Length) != head.Length) return false;
      }
      for (int i = 0; i < head.Length; i++)
        if (head[i] != Signature[i]) return false;
      return true;
    }
  }
}
