using System;
using System.Net.Sockets;


namespace MelleLin.Misc
{
    /// <summary>
    /// 用于文件传输
    /// </summary>
    public interface IUploadDownlaodFile
    {
        /// <summary>
        /// 上传指定Iitem对应的文件
        /// </summary>
        void Upload_SaveFileBlock(String serverSaveFullPath, Byte[] block, bool over);

        /// <summary>
        /// 得到服务端文件的长度
        /// </summary>
        /// <returns></returns>
        Int64 Download_GetServerFileLength(String serverFileFullPath);


        /// <summary>
        /// 读取服务端文件，返回指定长度的字节数组，如果返回为null，说明文件已经传输完毕
        /// </summary>
        /// <param name="serverFileFullPath">文件的完整路径</param>
        /// <param name="startPosition">开始读取的位置</param>
        /// <param name="blockLength">读取的块的长度</param>
        /// <param name="over">是否结束</param>
        /// <returns></returns>
        Byte[] Download_ReadServerFileBlock(String serverFileFullPath, Int64 startPosition, Int32 blockLength, bool over);
    }

    /// <summary>
    /// 音频数据的处理要求
    /// </summary>
    /// <param name="audioData"></param>
    public delegate void AudioEventHandler(Byte[] audioData);
}
