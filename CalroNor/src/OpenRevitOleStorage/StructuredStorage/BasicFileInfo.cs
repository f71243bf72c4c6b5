using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace OpenRevitOleStorage.StructuredStorage
{
  /// <summary>
  /// What a Revit file's "BasicFileInfo" stream tells of it. The stream holds UTF-16 text lines such
  /// as "Revit Build: Autodesk Revit Architecture 2011 (Build: 20100326_1700(x64))" or, in older
  /// files, "Revit Build: 20080515_1530(x86)"; other forms leave the values Unknown.
  /// </summary>
  public class BasicFileInfo
  {
    private static readonly Regex BuildLine = new Regex(@"Revit Build: ((?:Autodesk Revit (Architecture|Structure|MEP) \d{4} \(Build: )?(\d{8}_\d{4}\((x86|x64)\))\)?)");

    public BasicFileInfo(string fileName, byte[] raw)
    {
      if (raw == null) return;
      string text = Encoding.Unicode.GetString(raw) + "\n" + Encoding.BigEndianUnicode.GetString(raw);
      Match m = BuildLine.Match(text);
      if (m.Success)
      {
        this.RevitBuild = m.Groups[1].Value;
        this.BuildTimeStamp = m.Groups[3].Value;
        if (m.Groups[2].Success) this.Product = (ProductType)Enum.Parse(typeof(ProductType), m.Groups[2].Value);
        this.Platform = (PlatformType)Enum.Parse(typeof(PlatformType), m.Groups[4].Value);
      }
      switch (Path.GetExtension(fileName).ToLowerInvariant())
      {
        case ".rvt": this.DocType = DocumentType.Project; break;
        case ".rfa": this.DocType = DocumentType.Family; break;
        case ".rte": this.DocType = DocumentType.ProjectTemplate; break;
        case ".rft": this.DocType = DocumentType.FamilyTemplate; break;
      }
    }

    public ProductType Product { get; } = ProductType.Unknown;

    public PlatformType Platform { get; } = PlatformType.Unknown;

    public DocumentType DocType { get; } = DocumentType.Unknown;

    public string RevitBuild { get; } = "";

    public string BuildTimeStamp { get; } = "";
  }
}
