// Stand-in for Aspose.Slides, a paid library that no registry here serves: only the members that
// PDFConvert calls. NPOI opens the file; the slides are read from the presentation's own records.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using NPOI.OpenXml4Net.OPC;
using NPOI.POIFS.FileSystem;

namespace Aspose.Slides
{
    public class Presentation
    {
        /// <summary>
        /// Reads the slides of a .ppt or a .pptx.
        /// </summary>
        public Presentation(Stream stream)
        {
            DirectoryNode root = Ole2.Open(stream);
            if (root != null)
            {
                Slides = SlidePersistAtoms(Ole2.Read(root, "PowerPoint Document"));
            }
            else
            {
                Slides = OPCPackage.Open(stream).GetPartsByContentType("application/vnd.openxmlformats-officedocument.presentationml.slide+xml");
            }
        }
        /// <summary>
        /// One entry a slide.
        /// </summary>
        public ICollection Slides { get; private set; }

        /// <summary>
        /// The offsets of the SlidePersistAtoms (0x03F3) in the slide list (0x0FF0, instance 0) of
        /// the last DocumentContainer (0x03E8): each names one slide. A record starts with its
        /// version and instance (2 bytes), type (2) and length (4).
        /// </summary>
        private static List<int> SlidePersistAtoms(byte[] data)
        {
            int document = -1;
            for (int at = 0; at + 8 <= data.Length; at += 8 + BitConverter.ToInt32(data, at + 4))
            {
                if (BitConverter.ToUInt16(data, at + 2) == 0x03E8)
                {
                    document = at;
                }
            }
            List<int> slides = new List<int>();
            for (int at = document + 8; at < document + 8 + BitConverter.ToInt32(data, document + 4); at += 8 + BitConverter.ToInt32(data, at + 4))
            {
                if (BitConverter.ToUInt16(data, at + 2) == 0x0FF0 && BitConverter.ToUInt16(data, at) >> 4 == 0)
                {
                    for (int atom = at + 8; atom < at + 8 + BitConverter.ToInt32(data, at + 4); atom += 8 + BitConverter.ToInt32(data, atom + 4))
                    {
                        if (BitConverter.ToUInt16(data, atom + 2) == 0x03F3)
                        {
                            slides.Add(atom);
                        }
                    }
                }
            }
            return slides;
        }
    }
}
