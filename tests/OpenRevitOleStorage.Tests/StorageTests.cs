/*
 * Writes small compound files to a temporary folder, opens them with Storage and checks what
 * BasicInfo reports for a recognised build line, an unrecognised one and a plain text file. The
 * constructor creates the folder and Dispose deletes it recursively; the last test also reopens
 * its file through StructuredStorageRoot to read the stream raw.
 */
using System;
using System.IO;
using System.Text;
using OpenRevitOleStorage.StructuredStorage;
using Xunit;
using RootStorage = OpenMcdf.RootStorage;

namespace OpenRevitOleStorage.Tests
{
    public class StorageTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per instance, and xUnit builds one instance per test, so tests never share
        /// files.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "oletests-" + Guid.NewGuid().ToString("N"));

        public StorageTests() => Directory.CreateDirectory(_folder);

        public void Dispose() => Directory.Delete(_folder, true);

        // A compound file whose BasicFileInfo stream holds a few binary bytes, then UTF-16 text lines.
        private string RevitFile(string name, string buildLine)
        {
            string path = Path.Combine(_folder, name);
            // The nested usings dispose the stream before the root, so both writes land before the
            // file is closed.
            using (var root = RootStorage.Create(path))
            using (var stream = root.CreateStream("BasicFileInfo"))
            {
                byte[] data = new byte[] { 0, 0, 0, 0, 1 };
                stream.Write(data, 0, data.Length);
                // Encoding.Unicode gives UTF-16 little-endian with no byte order mark; each line
                // ends in CRLF and the last save path carries the file name, so a .rfa name puts
                // .rfa there too.
                data = Encoding.Unicode.GetBytes("Worksharing: Not enabled\r\nRevit Build: " + buildLine + "\r\nLast Save Path: C:\\Lib\\" + name + "\r\n");
                stream.Write(data, 0, data.Length);
            }
            return path;
        }

        [Fact]
        public void FamilyFile_BasicFileInfoGivesProductAndBuild()
        {
            // The product word Architecture, the timestamp inside "Build: ..." and the (x64)
            // suffix are what the asserts below expect to be picked out.
            string path = RevitFile("Door.rfa", "Autodesk Revit Architecture 2011 (Build: 20100326_1700(x64))");

            var storage = new Storage(path);

            Assert.True(storage.IsInitialized);
            Assert.True(StructuredStorageUtils.IsFileStucturedStorage(path));
            Assert.Equal(ProductType.Architecture, storage.BasicInfo.Product);
            Assert.Equal("20100326_1700(x64)", storage.BasicInfo.BuildTimeStamp);
            Assert.Contains("Autodesk Revit Architecture 2011", storage.BasicInfo.RevitBuild);
            Assert.Equal(PlatformType.x64, storage.BasicInfo.Platform);
            Assert.Equal(DocumentType.Family, storage.BasicInfo.DocType);
        }

        [Fact]
        public void FileThatIsNotCompound_IsToldApartAndReadsUnknown()
        {
            string path = Path.Combine(_folder, "Notes.rfa");
            // The build text and extension are the same as a family file's, but this is not a
            // compound file, so Storage has to fall back to Unknown and an empty build rather than
            // throw.
            File.WriteAllText(path, "Revit Build: Autodesk Revit Architecture 2011 (Build: 20100326_1700(x64))");

            var storage = new Storage(path);

            Assert.False(StructuredStorageUtils.IsFileStucturedStorage(path));
            Assert.Equal(ProductType.Unknown, storage.BasicInfo.Product);
            Assert.Equal("", storage.BasicInfo.RevitBuild);
            Assert.Equal(DocumentType.Unknown, storage.BasicInfo.DocType);
        }

        [Fact]
        public void UnrecognisedBuildLine_LeavesValuesUnknownButRawStreamReadable()
        {
            string path = RevitFile("Wall.rvt", "Autodesk Revit 2013 (Build: 20120221_2030(x64))");

            var storage = new Storage(path);

            Assert.Equal(ProductType.Unknown, storage.BasicInfo.Product);
            Assert.Equal("", storage.BasicInfo.RevitBuild);
            Assert.Equal(PlatformType.Unknown, storage.BasicInfo.Platform);
            using (var root = new StructuredStorageRoot(path))
            {
                Assert.False(root.BaseRoot.StreamExists("RevitPreview4.0"));
                using (Stream stream = root.BaseRoot.GetStreamInfo("BasicFileInfo").GetStream(FileMode.Open, FileAccess.Read))
                {
                    var bytes = new byte[stream.Length];
                    stream.Read(bytes, 0, bytes.Length);
                    Assert.Contains("Revit Build: Autodesk Revit 2013", Encoding.BigEndianUnicode.GetString(bytes));
                }
            }
        }
    }
}
