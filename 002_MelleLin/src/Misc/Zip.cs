/*
 * Compresses a byte array to GZip format and decompresses one back, entirely in memory. Compress
 * writes through a GZipStream into a MemoryStream. Decompress reads the stream in fixed chunks
 * into a growing list until the stream runs dry or fails.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace MelleLin.Misc
{
    public static class Zip
    {
        #region ZIP decompress
        
        /// <summary>
        /// Only the starting capacity of the output buffer in Compress; the MemoryStream grows
        /// beyond it as needed.
        /// </summary>
        private const int InitialCapacity = 65536;

        /// <summary> 
        /// 压缩GZip 
        /// </summary> 
        /// <param name="dataToCompress">待压缩的byte[]</param> 
        public static byte[] Compress(byte[] dataToCompress) 
        { 
            byte[] compressedData; 


            using (MemoryStream resultStream = new MemoryStream(InitialCapacity)) 
            { 
                //创建压缩对象 
                using (GZipStream gzStream = new GZipStream(resultStream, CompressionMode.Compress, true)) 
                { 
                    //压缩传入的byte[],参数定义从什么地方开始压缩以及结束位置 
                    gzStream.Write(dataToCompress, 0, dataToCompress.Length); 
                } 

                // ToArray runs only after the inner using has closed the GZip stream, which
                // flushes the final block and trailer. The leaveOpen argument true keeps
                // resultStream usable at that point.
                compressedData = resultStream.ToArray(); 
            } 

            return compressedData; 
        } 

        /// <summary> 
        /// 解压缩 
        /// </summary> 
        /// <param name="dataToDecompress">待解压缩的byte[]</param> 
        public static byte[] Decompress(byte[] dataToDecompress) 
        { 
            List<byte> resultList = new List<byte>(); 
            //将待解压缩的byte[]转成流 
            using (MemoryStream originalFileStream = new MemoryStream(dataToDecompress)) 
            { 
                //创建解压缩对象 
                GZipStream gzStream = new GZipStream(originalFileStream, CompressionMode.Decompress, true); 

                // Reads in 100-byte chunks: a full chunk is appended whole, and a partial chunk
                // only up to the count actually read.
                byte[] tempData = new byte[100]; 
                while (true) 
                { 
                    int readBytesCount = 0; 
                    try 
                    { 
                        // A read error, such as input that is not GZip data, ends the loop and
                        // returns whatever was decoded so far, which may be an empty array.
                        readBytesCount = gzStream.Read(tempData, 0, tempData.Length);
                    }
                    catch { break; }
                    //当解压缩后的流总字节数大于初始大小tempData的长度时返回的总字节数为tempData.Length 
                    if (readBytesCount == tempData.Length) 
                    { 
                        resultList.AddRange(tempData); 
                    } 
                    //当解压缩后的流总字节数小于初始大小tempData的长度时返回的总字节数为解压缩流的实际字节数 
                    else if ((readBytesCount > 0) && (readBytesCount < tempData.Length)) 
                    { 
                        for (int i = 0; i < readBytesCount; i++) 
                        { 
                            resultList.Add(tempData[i]); 
                        } 
                    } 
                    //解压缩流可能正好为tempData初始大小的倍数,当第二次Read的时候没有能从流里读到数据 
                    else 
                    { 
                        // A read of zero bytes marks the end of the stream. For example, 200
                        // decompressed bytes take two full reads, and a third read returns 0.
                        break; 
                    } 
                } 
            } 

            return resultList.ToArray(); 
        } 

        #endregion 
    }
}
