// Part of the Aspose stand-ins (see README): reads the streams of Office 97-2003 files, which are
// OLE2 compound files, with NPOI.
using System.IO;
using NPOI.POIFS.FileSystem;

namespace Aspose
{
    internal static class Ole2
    {
        /// <summary>
        /// The root of an OLE2 file, or null for any other file (such as an OOXML package).
        /// </summary>
        internal static DirectoryNode Open(Stream stream)
        {
            bool ole2 = POIFSFileSystem.HasPOIFSHeader(stream);
            stream.Position = 0;
            return ole2 ? new POIFSFileSystem(stream).Root : null;
        }
        internal static byte[] Read(DirectoryNode root, string name)
        {
            MemoryStream bytes = new MemoryStream();
            root.CreateDocumentInputStream(name).CopyTo(bytes);
            return bytes.ToArray();
        }
    }
}
