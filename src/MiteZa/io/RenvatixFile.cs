/*
 * Reads and writes a file's leading block, which is a brand name padded to 48 characters and
 * written as UTF-8 bytes, followed by an int format version. RenvatixFileV2 then adds the STL
 * model list and the linked-copy list. RenvatixFileV2.ReadFrom reuses RenvatixFileTest for the
 * header part, so both classes apply the same version and brand checks. Writer and reader must
 * keep the order header, version, models, linked copies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MiteZa.fobject;
using MiteZa.fsettings;
using MiteZa.fsettings.v2;
using MiteZa.objects;

namespace MiteZa.io
{
    [Serializable]
    public sealed class RenvatixFileTest
    {
        public string header = string.Empty;
        public int version;
        public RenvatixFileTest()
        {
            // PadRight(48) fills with spaces up to 48 characters, so a 7-character brand name gets
            // 41 spaces; longer names stay as they are. ReadFrom trims the spaces before parsing.
            this.header = RenderDefaults.GetBrand().ToString().PadRight(48);
            this.version = Workspace.RenvatixFileVersion;
        }
        public void WriteTo(ISettingSetter bw)
        {
            bw.Write(Encoding.UTF8.GetBytes(this.header));
            bw.Write(this.version);
        }
        public void ReadFrom(ISettingsReader br)
        {
            this.header = Encoding.UTF8.GetString(br.ReadByteArray());
            this.version = br.ReadInt();
            // Checked before the brand, so a file with a newer version fails here even if its
            // header would parse; equal or older versions pass.
            if (this.version > Workspace.RenvatixFileVersion)
            {
                throw new Exception("The 3sl file is saved by an updated Renvatix 3D version, please update this software to the latest version");
            }
            
            WhiteLabel wl = RenderDefaults.GetBrand();
            // Parses the trimmed header into a WhiteLabel, ignoring case; the value assigned to wl
            // above is overwritten whether parsing succeeds or fails.
            if(!Enum.TryParse(this.header.Trim(), true, out wl))
            {
                throw new Exception("Invalid Renvatix 3D header");
            }

            if (!wl.Equals(RenderDefaults.GetBrand()))
            {
                throw new Exception("This file is generated for another whitelabel. Renvatix 3D does not support the sharing of files with other whitelabels.");
            }
        }
    }

    [Serializable]
    public sealed class RenvatixFileV2
    {
        public string header = string.Empty;
        public int version;
        private List<StlModel> stlData = null;
        private List<FLinkedCopy> linkedCopiesData = null;


        public RenvatixFileV2()
        {
            // Same fixed-width header as RenvatixFileTest, so the header check below can read files
            // from either class.
            this.header = RenderDefaults.GetBrand().ToString().PadRight(48);
            this.version = Workspace.RenvatixFileVersion;
            this.SetStls(new List<StlModel>());
            this.SetLinkedCopies(new List<FLinkedCopy>());
        }


        public List<StlModel> GetStls()
        {
            return this.stlData;
        }
        /// <summary>
        /// Stores the list reference itself, so later changes the caller makes to that list show up
        /// in WriteTo.
        /// </summary>
        public void SetStls(List<StlModel> data)
        {
            this.stlData = data;
        }

        public List<FLinkedCopy> GetLinkedCopies()
        {
            return this.linkedCopiesData;
        }
        public void SetLinkedCopies(List<FLinkedCopy> data)
        {
            this.linkedCopiesData = data;
        }


        /// <summary>
        /// Reads only the header bytes, so it rejects unknown or other-brand headers but never
        /// looks at the version; a file that cannot be opened raises the FileStream exception
        /// instead of returning false.
        /// </summary>
        public static bool IsValidFile(string fileUrl)
        {
            using (FileStream fileStream = new FileStream(fileUrl, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (FBuffer buff = new FBuffer(fileStream))
                {
                    string header = Encoding.UTF8.GetString(buff.ReadByteArray());
                    WhiteLabel wl = RenderDefaults.GetBrand();
                    if (!Enum.TryParse(header.Trim(), true, out wl))
                    {
                        return false;
                    }

                    return wl.Equals(RenderDefaults.GetBrand());
                }
            }
        }

        public void WriteTo(ISettingSetter bw)
        {
            bw.Write(Encoding.UTF8.GetBytes(this.header));
            bw.Write(this.version);
            bw.Write(this.GetStls());
            bw.Write(this.GetLinkedCopies());
        }

        /// <summary>
        /// Reads what WriteTo wrote, in the same order, with the header checks of RenvatixFileTest.
        /// </summary>
        public void ReadFrom(ISettingsReader br)
        {
            RenvatixFileTest test = new RenvatixFileTest();
            test.ReadFrom(br);
            this.header = test.header;
            this.version = test.version;
            // A null list from the reader becomes an empty list, so both getters return non-null
            // lists after a read.
            this.SetStls(br.ReadList<StlModel>() ?? new List<StlModel>());
            this.SetLinkedCopies(br.ReadList<FLinkedCopy>() ?? new List<FLinkedCopy>());
        }
    }
}
