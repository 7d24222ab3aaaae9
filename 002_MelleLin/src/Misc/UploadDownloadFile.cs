/*
 * Moves files between client and server over .NET Remoting in 100-byte blocks. The server
 * registers one singleton remote object on a TCP channel, and the client connects to it by name
 * and runs each transfer on its own thread. Downloads poll the server file length and request
 * blocks by offset. Uploads push sequential blocks, and a final over flag tells the server to
 * close and drop its stream. Create must be called on each side before any transfer, and the
 * server keeps streams per resolved path between calls.
 */
using System;
using System.Collections.Generic;

using System.IO;

namespace MelleLin.Misc
{
	/// <summary>上传下载文件 - 远程基于tcp的对象定义
	/// </summary>
	class UploadDownloadFile_RemoteObj : MarshalByRefObject, IUploadDownlaodFile
	{
		/// <summary>服务器文件读取文件流控制
		/// </summary>
		private Dictionary<string, FileStream> _readFileStreams = new Dictionary<string, FileStream>();

		/// <summary>服务器文件写入文件流控制
		/// </summary>
		private Dictionary<string, FileStream> _writeFileStreams = new Dictionary<string, FileStream>();

		/// <summary>服务器文件的完整路径，只能在服务器程序所在的文件夹之内
		/// </summary>
		private static string ServerFullPath(string serverFullPath)
		{
			// GetFullPath resolves any ".." segments, so the prefix check sees the real target: a
			// request for "..\x.txt" resolves above the base folder and throws
			// UnauthorizedAccessException. The added trailing separator stops a sibling folder
			// whose name starts with the same text from passing.
			string folder = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(Path.Combine(folder, serverFullPath.Replace('\\', Path.DirectorySeparatorChar)));
			if (!fullPath.StartsWith(folder, StringComparison.Ordinal)) throw new UnauthorizedAccessException(serverFullPath);
			return fullPath;
		}

		/// <summary>客户端获取服务器文件大小
		/// </summary>
		public long Download_GetServerFileLength(string serverFileFullPath)
		{
			serverFileFullPath = ServerFullPath(serverFileFullPath);
			if (File.Exists(serverFileFullPath))
			{
				FileInfo fileinfo = new FileInfo(serverFileFullPath);
				return fileinfo.Length;
			}
			else
			{
				// A missing file reports length 0, the same as an empty file.
				return 0;
			}
		}
		/// <summary>客户端读取并下载文件块
		/// </summary>
		public byte[] Download_ReadServerFileBlock(string serverReadFullPath, long startPosition, int blockLength, bool over)
		{
			serverReadFullPath = ServerFullPath(serverReadFullPath);
			// The stream opened on the first request for a path is reused for later blocks until a
			// call passes over = true; because the object is registered as a singleton, all
			// clients share these streams.
			if (!_readFileStreams.ContainsKey(serverReadFullPath)) _readFileStreams[serverReadFullPath] = File.OpenRead(serverReadFullPath);

			byte[] block = new byte[blockLength];

			FileStream stream = _readFileStreams[serverReadFullPath];
			// Position is set on every call, so blocks can be requested at any offset; the
			// returned array is always blockLength long.
			stream.Position = startPosition;
			stream.Read(block, 0, block.Length);

			if (over)
			{
				stream.Close();
				_readFileStreams.Remove(serverReadFullPath);
			}

			return block;
		}

		/// <summary>客户端上传文件保存到服务器（这里只需要写入文件块）
		/// </summary>
		public void Upload_SaveFileBlock(string serverSaveFullPath, byte[] block, bool over)
		{
			serverSaveFullPath = ServerFullPath(serverSaveFullPath);
			if (!File.Exists(serverSaveFullPath))
			{
				FileStream newfile = File.Create(serverSaveFullPath);
				newfile.Close();
			}

			// A stream not yet kept for this path is opened with File.Create, which starts the
			// file empty; later blocks for the same path are written through the kept stream until
			// over closes it.
			if (!_writeFileStreams.ContainsKey(serverSaveFullPath)) _writeFileStreams[serverSaveFullPath] = File.Create(serverSaveFullPath);

			FileStream stream = _writeFileStreams[serverSaveFullPath];
			stream.Write(block, 0, block.Length);

			if (over)
			{
				stream.Close();
				_writeFileStreams.Remove(serverSaveFullPath);
			}
		}
	}

	/// <summary>上传下载文件 - 服务器
	/// </summary>
	public static class UploadDownloadFile_Server
	{
		/// <summary>初始化上传下载对象（调用该方法之后才能正常调用functions的方法）
		/// </summary>
		/// <param name="port">上传/下载端口，一般取TCP/IP的50010或者50020，取决于业务量</param>
		/// <param name="remoteObjRegName">注册名称，由于类'UploadDownloadFile_Client'里的'UploadDownlaodFile_RemoteObj'调用所以是static readonly</param>
		public static void Create(int port, string remoteObjRegName)
		{
			//获取频道
			{
				System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(new System.Runtime.Remoting.Channels.Tcp.TcpServerChannel(port), false);

				//设置全局对象
				{
					System.Runtime.Remoting.RemotingConfiguration.RegisterWellKnownServiceType(typeof(UploadDownloadFile_RemoteObj), remoteObjRegName, System.Runtime.Remoting.WellKnownObjectMode.Singleton);
				}
			}
		}
	}
	/// <summary>上传下载文件 - 客户端
	/// </summary>
	public static class UploadDownloadFile_Client
	{
		/// <summary>文件操作处理对象
		/// </summary>
		public static IUploadDownlaodFile remotingObj;
		/// <summary>初始化上传下载对象（调用该方法之后才能正常调用functions的方法）
		/// </summary>
		public static void Create(/* URL */string url, /* 端口 */int port, /* 远程对象的注册名 */string remoteObjRegName)
		{
			//描述:GetObject('url') 使用二进制协议。

			//变量
			string target;

			//获取频道
			{
				System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(new System.Runtime.Remoting.Channels.Tcp.TcpClientChannel(), false);

				//获取服务器上的功能集
				{
					// The address uses the tcp scheme, then host, colon, port, slash and the
					// registration name given to the server's Create.
					target = "tcp://" + url + ":" + port + "/" + remoteObjRegName;
					remotingObj = (IUploadDownlaodFile)Activator.GetObject(typeof(UploadDownloadFile_RemoteObj), target);
				}
			}
		}

		/// <summary>下载文件
		/// </summary>
		/// <param name="serverReadFullPath">在服务器上的文件路径</param>
		/// <param name="localSaveFullPath">本地的文件路径</param>
		/// <param name="autoExitUploadThreadSiceReachFileEnd">是否默认提示服务器文件流关闭并释放</param>
		public static void DownloadFile(string serverReadFullPath, string localSaveFullPath, bool autoExitUploadThreadSiceReachFileEnd)
		{
			List<object> param = new List<object>();

			param.Add(remotingObj);
			param.Add(serverReadFullPath);
			param.Add(localSaveFullPath);
			param.Add(autoExitUploadThreadSiceReachFileEnd);

			// Returns at once; the transfer runs on a new thread and reports errors only through
			// Logger.Write.
			System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(DownloadFileThreadFunc));

			thread.Start(param);
		}
		private static void DownloadFileThreadFunc(object arg)
		{
			List<object> param = arg as List<object>;

			UploadDownloadFile_RemoteObj remotingObj = param[0] as UploadDownloadFile_RemoteObj;
			string serverReadFullPath = param[1] as string;
			string localSaveFullPath = param[2] as string;
			bool autoExitUploadThreadSiceReachFileEnd = (bool)param[3];

			FileStream localSaveStream = File.Create(localSaveFullPath);

			int blockSize = 100;//文件块的大小一旦设置过大，会引起TCP/IP传输失败，导致下载数据与服务器端的文件内容不符

			bool over = false;

			try
			{
				// With autoExit false, over never becomes true, so the loop keeps polling the
				// length and reads 0-byte blocks once the local copy has caught up.
				while (!over)
				{
					//是否下载到文件最后一个文件块
					long serverFileLength = remotingObj.Download_GetServerFileLength(serverReadFullPath);
					// With autoExit set, over becomes true on the block that reaches the end. For
					// a 250-byte file the blocks at 0 and 100 are full, and at 200 the test 300 >=
					// 250 holds, so the final 50-byte read tells the server to close its stream.
					over = (autoExitUploadThreadSiceReachFileEnd && ((localSaveStream.Position + blockSize) >= serverFileLength));

					byte[] block;

					if ((localSaveStream.Position + blockSize) <= serverFileLength)
					{
						//如果文件块长度超过剩余文件长度，就直接读取剩余的长度
						block = remotingObj.Download_ReadServerFileBlock(serverReadFullPath, localSaveStream.Position, blockSize, over);

						localSaveStream.Write(block, 0, block.Length);
					}
					else
					{
						block = remotingObj.Download_ReadServerFileBlock(serverReadFullPath, localSaveStream.Position, (int)(serverFileLength - localSaveStream.Position), over);

						localSaveStream.Write(block, 0, block.Length);
					}

					System.Threading.Thread.Sleep(1);
				}
			}
			catch (Exception ex)
			{
				Logger.Write(ex);
			}
			finally
			{
				localSaveStream.Close();
			}
		}
		/// <summary>上传文件
		/// </summary>
		/// <param name="localFileFullPath">本地的文件路径</param>
		/// <param name="serverSaveFullPath">上传到服务器上的文件路径</param>
		/// <param name="autoExitUploadThreadSiceReachFileEnd">是否默认上传完成后关闭并释放上传线程</param>
		public static void UploadFile(string localFileFullPath, string serverSaveFullPath, bool autoExitUploadThreadSiceReachFileEnd)
		{
			List<object> param = new List<object>();

			param.Add(remotingObj);
			param.Add(localFileFullPath);
			param.Add(serverSaveFullPath);
			param.Add(autoExitUploadThreadSiceReachFileEnd);

			System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(UploadFileThreadFunc));

			thread.Start(param);
		}
		private static void UploadFileThreadFunc(object arg)
		{
			List<object> param = arg as List<object>;

			UploadDownloadFile_RemoteObj remotingObj = param[0] as UploadDownloadFile_RemoteObj;
			string localFileFullPath = param[1] as string;
			string serverSaveFullPath = param[2] as string;
			bool autoExitUploadThreadSiceReachFileEnd = (bool)param[3];

			FileStream localReadStream = File.OpenRead(localFileFullPath);

			int blockSize = 100;//文件块的大小一旦设置过大，会引起TCP/IP传输失败，导致上传数据与服务器端的文件内容不符

			bool over = false;

			try
			{
				while (!over)
				{
					byte[] block;

					// A 250-byte local file is sent as 100, 100 and 50 bytes; an empty file sends
					// one 0-byte block.
					if ((localReadStream.Position + blockSize) <= localReadStream.Length)
					{
						//-控制文件逐渐上传----根据当前文件位置和要读取的大小

						block = new byte[blockSize];
						localReadStream.Read(block, 0, block.Length);
					}
					else
					{
						block = new byte[localReadStream.Length - localReadStream.Position];
						localReadStream.Read(block, 0, block.Length);
					}
				
					over = (autoExitUploadThreadSiceReachFileEnd && (localReadStream.Position >= localReadStream.Length));//最后本地文件流的读取位置必然等于文件长度

					// over is computed after the read, so the server learns of the end together
					// with the last block. With autoExit false the loop keeps sending 0-byte
					// blocks after the file is exhausted.
					remotingObj.Upload_SaveFileBlock(serverSaveFullPath, block/*byte[]*/, over);

					System.Threading.Thread.Sleep(1);
				}
			}
			catch (Exception ex)
			{
				Logger.Write(ex);
			}
			finally
			{
				localReadStream.Close();
			}
		}
	}
}
