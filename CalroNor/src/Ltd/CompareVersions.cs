using System.Windows.Forms;
using System.IO.Compression;
using Ionic.Zip;
using System.Security.Cryptography;
using System.Management;
using Microsoft.WindowsAPICodePack.Shell;
using CalroNor.Ltd;

namespace CalroNor.Ltd
{
}
