/*
 * Parses one EGI binary signal file into per-channel float sample lists. LoadFromFile reads a
 * fixed header (version, header size, data block size and signal count), then one 4-byte offset
 * per signal, then one depth byte plus a 3-byte frequency per signal. After that it loops over
 * tagged sections. A header tag starts a new dataBlock whose block count drives the loop, a data
 * tag reads one block of every channel into the current dataBlock, and a file-size tag ends
 * loading early. Channel data from successive data blocks under the same header is appended to the
 * same dataCacheLevel, so each channel ends up as one continuous list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace signalViewer.EGI
{
    class signalN
    {
        // signal file header
        public uint version;
        public uint headerSize;
        public uint dataBlockSize;
        public uint numberOfSignals;


        public int hl;
        public byte[] optHeader;
        public long dataStart;

        /// <summary>
        /// Byte offsets of each channel within one data block; differences between consecutive
        /// offsets give each channel's byte length.
        /// </summary>
        public List<int> offsets = new List<int>();
        /// <summary>
        /// Sample depth per channel in bits; dividing by 8 gives the stride between samples.
        /// </summary>
        public List<byte> depths = new List<byte>();
        public List<int> freqs = new List<int>();

        public List<dataBlock> blocks = new List<dataBlock>();

        /// <summary>
        /// Holds one interleaved header and the channel data read under it; a value of -1 marks a
        /// field not yet read from a header.
        /// </summary>
        public class dataBlock
        {
            public int headerSize = -1;
            public int hEgiType = -1;
            public long hNumberOfBlocks = -1;
            public long hNumberOfSamples = -1;
            public uint hNumberOfSignals;
            public List<int> freqs = new List<int>();
            public List<dataCacheLevel> data = new List<dataCacheLevel>();
        }

        /// <summary>
        /// prefix is prepended to the channel index to name each cache level, and interactive only
        /// controls whether the early-end case shows a message box. progForm must be non-null.
        /// </summary>
        internal static signalN LoadFromFile(string signalFile, string prefix, bool interactive, ProgressForm progForm)
        {
            signalN retValue = new signalN();

            using (FileStream fsSignalIn = new FileStream(signalFile, FileMode.Open, FileAccess.Read))
            {
                byte[] iBuffer = new byte[4];
                byte[] lBuffer = new byte[8];
                byte[] bBuffer = new byte[1];
                fsSignalIn.Read(iBuffer, 0, 4);
                retValue.version = BitConverter.ToUInt32(iBuffer, 0);
                fsSignalIn.Read(iBuffer, 0, 4);
                retValue.headerSize = BitConverter.ToUInt32(iBuffer, 0);
                fsSignalIn.Read(iBuffer, 0, 4);
                retValue.dataBlockSize = BitConverter.ToUInt32(iBuffer, 0);
                fsSignalIn.Read(iBuffer, 0, 4);
                retValue.numberOfSignals = BitConverter.ToUInt32(iBuffer, 0);

                // every signal has a 4 byte offset and a 4 byte depth/frequency entry in the header
                if (retValue.numberOfSignals > (fsSignalIn.Length - fsSignalIn.Position) / 8)
                    throw new FileLoadException("File is corrupted. Number of signals in header: " + retValue.numberOfSignals + " does not fit into the stream of size in bytes: " + fsSignalIn.Length);

                // data offsets
                for (long i = 0; i < retValue.numberOfSignals; i++)
                {
                    fsSignalIn.Read(iBuffer, 0, 4);
                    retValue.offsets.Add(BitConverter.ToInt32(iBuffer, 0));
                }

                iBuffer[0] = 1;
                iBuffer[1] = 1;
                iBuffer[2] = 1;
                iBuffer[3] = 1;
                for (long i = 0; i < retValue.numberOfSignals; i++)
                {
                    // A fresh zeroed buffer each time keeps the fourth byte zero, so the 3-byte
                    // read decodes as a 24-bit non-negative frequency.
                    iBuffer = new byte[4];

                    fsSignalIn.Read(bBuffer, 0, 1);
                    retValue.depths.Add(bBuffer[0]);

                    fsSignalIn.Read(iBuffer, 0, 3);
                    retValue.freqs.Add(BitConverter.ToInt32(iBuffer, 0));
                }

                // there is at least one interleaved header
                long NumberOfBlocks = 1;
                dataBlock ifh = null, fh = null;

                progForm.addText("Reading signals from " + signalFile);
                progForm.transTXT = "";
                int lastPGpos = 0;

                // The bound starts at 1 so the first tag can be read, and every header tag resets
                // it to that header's hNumberOfBlocks. The loop also stops when fewer than 4 bytes
                // remain for a tag.
                for (long i = 0; i < NumberOfBlocks; i++)
                {
                    // The bar is only redrawn when the integer percentage changes; with 1000
                    // blocks, for example, it updates every 10 blocks.
                    float progPercent = ((float)i / (float)NumberOfBlocks);
                    progPercent *= 100;
                    if ((int)progPercent != lastPGpos)
                    {
                        progForm.setPGbar((int)progPercent);
                        lastPGpos = (int)progPercent;
                    }
                    if (fsSignalIn.Read(iBuffer, 0, 4) < 4)
                        break;
                    int tmp = BitConverter.ToInt32(iBuffer, 0);

                    switch (tmp)
                    {
                        case (int)ICtypes.ICtypes_Numbers.ICtypeNumDataBlockFileSize:
                            if (interactive)
                            {
                                MessageBox.Show("Last block of data is corrupted and does not have proper size. Block size is: " + (fsSignalIn.Length - fsSignalIn.Position) + ", but requested: " + retValue.dataBlockSize);
                            }
                            // Returns what was read so far instead of throwing, and blocks already
                            // added stay in the result.
                            return retValue;
                        case (int)ICtypes.ICtypes_Numbers.ICtypeNumHeaderSize:
                            // this part is about header
                            ifh = fh;
                            fh = new dataBlock();

                            fh.headerSize = tmp;

                            fsSignalIn.Read(iBuffer, 0, 4);
                            fh.hEgiType = BitConverter.ToInt32(iBuffer, 0);

                            fsSignalIn.Read(lBuffer, 0, 8);
                            fh.hNumberOfBlocks = BitConverter.ToInt64(lBuffer, 0);

                            fsSignalIn.Read(lBuffer, 0, 8);
                            fh.hNumberOfSamples = BitConverter.ToInt64(lBuffer, 0);

                            fsSignalIn.Read(iBuffer, 0, 4);
                            fh.hNumberOfSignals = BitConverter.ToUInt32(iBuffer, 0);

                            // These checks run only from the second header on, so the first
                            // header's type, sample count and signal count are accepted as they
                            // are.
                            if (ifh != null && fh != null)
                            {
                                if (fh.hEgiType != 1)
                                    throw new NotImplementedException("This EGI type is not known. I just know #1. Don't know what to do now...");
                                if (ifh.hNumberOfSamples != fh.hNumberOfSamples)
                                    throw new NotImplementedException("In new header there is different number of samples through two different headers. Don't know what to do now...");
                                if (ifh.hNumberOfSignals != fh.hNumberOfSignals)
                                    throw new NotImplementedException("In new header there is different number of signals through two different headers. Don't know what to do now...");
                            }

                            NumberOfBlocks = fh.hNumberOfBlocks;

                            break;
                        default:
                            throw new NotImplementedException("This type of header is not implemented and requested. Please update loading of EGI file.");
                        // A data tag carries no fields of its own; it falls through to the channel
                        // read below, which uses the most recent header.
                        case (int)ICtypes.ICtypes_Numbers.ICtypeNumDataBlock:
                            // this part are data
                            break;
                    }

                    {
                        fh.freqs = retValue.freqs;
                        // hNS is the channel count for this block and must not exceed the number
                        // of entries in the offsets table.
                        uint hNS = (fh == null ? retValue.numberOfSignals : fh.hNumberOfSignals);
                        if (hNS > retValue.offsets.Count)
                            throw new FileLoadException("File is corrupted. Number of signals in block: " + hNS + " exceeds number of signal offsets: " + retValue.offsets.Count + ". BlockId=" + i);
                        for (int j = 0; j < hNS; j++)
                        {
                            // For example, offsets [0, 400, 800] with dataBlockSize 1200 give 400
                            // bytes per channel; with a 32-bit depth the stride is 4, so each
                            // channel yields 100 samples per block.
                            long length = ((j == retValue.offsets.Count - 1) ? (retValue.dataBlockSize - retValue.offsets[(int)retValue.offsets.Count - 1]) : (retValue.offsets[j + 1] - retValue.offsets[j]));
                            int val = retValue.depths[j] / 8; //depth is in bits

                            // Rejects a negative length, or one longer than the rest of the
                            // stream, before the buffer is allocated.
                            if (length < 0 || length > fsSignalIn.Length - fsSignalIn.Position)
                                throw new FileLoadException("File is corrupted. Requested number of bytes to read: " + length + " but remaining only: " + (fsSignalIn.Length - fsSignalIn.Position) + ". Stream size in bytes: " + fsSignalIn.Length + ". BlockId=" + i + " ChannelId=" + j);
                            // A depth under 8 bits would give a zero stride, and the sample loop
                            // below would then never advance.
                            if (val <= 0 && length > 0)
                                throw new FileLoadException("File is corrupted. Signal depth in bits: " + retValue.depths[j] + " is not valid. ChannelId=" + j);

                            byte[] dataB = new byte[length];
                            long readLength;
                            if ((readLength = fsSignalIn.Read(dataB, 0, dataB.Length)) != length)
                                throw new FileLoadException("File is corrupted. Requested number of bytes to read: " + length + " but read only: " + readLength + ". Stream size in bytes: " + fsSignalIn.Length + ". BlockId=" + i + " ChannelId=" + j);
                            // trasform 3D to 1D array
                            List<float> dataF = new List<float>();
                            // Each sample is decoded as a 4-byte single at a stride of depth/8
                            // bytes.
                            for (int k = 0; k < length; k += val)
                                dataF.Add(BitConverter.ToSingle(dataB, k));

                            // The first block under a header creates each channel's cache level,
                            // and later blocks append to it.
                            if (fh.data.Count <= j)
                                fh.data.Add(new dataCacheLevel(prefix + j, dataF));
                            else
                                fh.data.ElementAt(j).data.AddRange(dataF);
                        }
                        // The current header object is added after every data block, so
                        // consecutive entries can refer to the same dataBlock.
                        retValue.blocks.Add(fh);
                    }
                }
            }
            return retValue;
        }
    }
}
