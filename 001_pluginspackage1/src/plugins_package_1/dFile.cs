using System.Collections.Generic;
using System.IO;

namespace plugins_package_1
{
    /// <summary>
    /// Header, extended header (XHDR) and tags of an M&amp;I D-file. The readers (SVP_IO_D) open the file themselves and fill the fields.
    /// </summary>
    public class dFile
    {
        public byte[] sign = new byte[15];
        public byte ftype;
        public byte nchan;
        public byte naux;
        public short fsamp;
        public int nsamp;
        public byte d_val;
        public char unit;
        public short zero;
        public short data_org;
        public short xhdr_ord;

        public List<XHDRmember> xhdrList = new List<XHDRmember>();
        public string dataInfo;
        public string dataInfoTE;
        public string dataInfoTX;
        public TTref tagTableReference;
        public List<tagDef> tags;

        public dFile(string fileName)
        {
        }

        /// <summary>One item of the extended header: mnemo and its bytes.</summary>
        public class XHDRmember
        {
            public int type;
            public byte[] data;

            public XHDRmember(int type, byte[] data)
            {
                this.type = type;
                this.data = data;
            }
        }

        /// <summary>Reference to the tag table ("TT" item): def_len, list_len (u16), def_off, list_off (u32).</summary>
        public class TTref
        {
            public int list_len;
            public long list_off;

            public TTref(byte[] data, dFile owner, FileStream fs)
            {
                list_len = data[2] | (data[3] << 8);
                list_off = (uint)(data[8] | (data[9] << 8) | (data[10] << 16) | (data[11] << 24));
            }
        }

        /// <summary>One tag of the tag list: position in samples (bits 0-22) and class (bits 24-30).</summary>
        public class tagDef
        {
            public int position;
            public int tagClass;

            public tagDef(byte[] data)
            {
                position = data[0] | (data[1] << 8) | ((data[2] & 0x7F) << 16);
                tagClass = data[3] & 0x7F;
            }
        }
    }
}
