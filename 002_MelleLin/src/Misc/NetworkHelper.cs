/*
 * Reports this machine's LAN address and its adapter MAC addresses. GetLanIP takes the first
 * locally resolved address whose text starts with 192.; otherwise it returns the loopback text,
 * which GetLanIPAddress then parses. GetMacAddress calls NETAPI32's Netbios: it enumerates LAN
 * adapter numbers, resets each one and asks for its adapter status. It reads the six address bytes
 * out of unmanaged buffers laid out by the private structs below.
 */
using System; 
using System.Net; 
using System.Runtime.InteropServices;
namespace MelleLin.Misc
{
	public static class NetworkHelper
	{
		
		public static string GetLanIP()
		{
			IPHostEntry ipHostEnty = Dns.GetHostEntry(Dns.GetHostName());
			foreach (IPAddress ipAdd in ipHostEnty.AddressList)
			{
				string sIP = ipAdd.ToString();
				// Only the text prefix is checked, so IPv6 entries and other ranges such as 10.x
				// are passed over. If nothing matches, the result is 127.0.0.1.
				if (sIP.StartsWith("192."))
					return sIP;
			}
			return "127.0.0.1";
		}
		public static IPAddress GetLanIPAddress()
		{
			return IPAddress.Parse(GetLanIP());
		}
		public static string GetMacAddress()
		{
			string sMacAddr = "";
			try
			{
				NCB ncb = new NCB();
				// The first call is NCBENUM, which fills a LANA_ENUM in a newly allocated buffer
				// with the adapter numbers.
				ncb.ncb_command = (byte)NCBCONST.NCBENUM;
				int iBufferSize = Marshal.SizeOf(typeof(LANA_ENUM));
				ncb.ncb_buffer = Marshal.AllocHGlobal(iBufferSize);
				ncb.ncb_length = (ushort)iBufferSize;
				char nReturn = Netbios(ref ncb);
				// The buffer is copied into managed memory and freed before the result code is
				// checked, so an early return leaves nothing allocated.
				LANA_ENUM lanaEnum = (LANA_ENUM)Marshal.PtrToStructure(ncb.ncb_buffer, typeof(LANA_ENUM));
				Marshal.FreeHGlobal(ncb.ncb_buffer);
				// A failed enumeration, or a failed reset below, returns an empty string and drops
				// any addresses already gathered.
				if(nReturn!=(char)NCBCONST.NRC_GOODRET) return "";
				for (int i=0; i<lanaEnum.length; i++)
				{
					// The same NCB is reused for every call, so each command overwrites only the
					// fields it sets.
					ncb.ncb_command   = (byte)NCBCONST.NCBRESET;
					ncb.ncb_lana_num   = lanaEnum.lana[i];
					nReturn = Netbios(ref ncb);
					if(nReturn!=(char)NCBCONST.NRC_GOODRET) return "";
					//获取Mac地址
					ncb.ncb_command   = (byte)NCBCONST.NCBASTAT;
					ncb.ncb_lana_num   = lanaEnum.lana[i];
					// A call name of asterisk asks NetBIOS for the status of the local adapter.
					ncb.ncb_callname[0] = (byte)'*';
					// The buffer holds an ADAPTER_STATUS followed by NUM_NAMEBUF (30) NAME_BUFFER
					// entries, which is the shape ASTAT describes. Only the status part is read
					// back.
					iBufferSize = Marshal.SizeOf(typeof(ADAPTER_STATUS)) + Marshal.SizeOf(typeof(NAME_BUFFER)) * (int)NCBCONST.NUM_NAMEBUF;
					ncb.ncb_buffer = Marshal.AllocHGlobal(iBufferSize);
					ncb.ncb_length = (ushort)iBufferSize;
					nReturn = Netbios(ref ncb);
					ASTAT adapter = new ASTAT();
					adapter.adapt = (ADAPTER_STATUS)Marshal.PtrToStructure(ncb.ncb_buffer, typeof(ADAPTER_STATUS));
					Marshal.FreeHGlobal(ncb.ncb_buffer);
					if (nReturn == (char)NCBCONST.NRC_GOODRET)
					{ 
						// The separator depends on the index, not on earlier successes, so a colon
						// goes before the address of every adapter after index 0.
						if (i > 0) sMacAddr += ":";
						// Each {n,2:X} right-aligns a byte in two characters padded with a space.
						// The final Replace turns that space into zero, so byte 0x0A becomes 0A
						// and six bytes give twelve hex digits.
						sMacAddr += string.Format("{0,2:X}{1,2:X}{2,2:X}{3,2:X}{4,2:X}{5,2:X}",
							adapter.adapt.adapter_address[0],
							adapter.adapt.adapter_address[1],
							adapter.adapt.adapter_address[2],
							adapter.adapt.adapter_address[3],
							adapter.adapt.adapter_address[4],
							adapter.adapt.adapter_address[5]);
					}
				}
			}
			catch
			{
				//ignored
			}
			// After an exception, whatever was gathered before it is returned.
			return sMacAddr.Replace(' ', '0');
		}
		#region Private Structs Define
		/// <summary>
		/// These sequential layouts mirror the native NetBIOS structures field by field, so field
		/// order and sizes must stay as they are.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		struct ADAPTER_STATUS
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=6)]
			public byte[] adapter_address;
			public byte rev_major;
			public byte reserved0;
			public byte adapter_type;
			public byte rev_minor;
			public ushort duration;
			public ushort frmr_recv;
			public ushort frmr_xmit;
			public ushort iframe_recv_err;
			public ushort xmit_aborts;
			public uint   xmit_success;
			public uint   recv_success;
			public ushort iframe_xmit_err;
			public ushort recv_buff_unavail;
			public ushort t1_timeouts;
			public ushort ti_timeouts;
			public uint   reserved1;
			public ushort free_ncbs;
			public ushort max_cfg_ncbs;
			public ushort max_ncbs;
			public ushort xmit_buf_unavail;
			public ushort max_dgram_size;
			public ushort pending_sess;
			public ushort max_cfg_sess;
			public ushort max_sess;
			public ushort max_sess_pkt_size;
			public ushort name_count;
		}
		/// <summary>
		/// ASTAT is never passed to native code. It only holds the adapt field copied out of the
		/// status buffer.
		/// </summary>
		[StructLayout(LayoutKind.Auto)]
		struct ASTAT
		{
			public ADAPTER_STATUS adapt;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=(int)NCBCONST.NUM_NAMEBUF)]
			public NAME_BUFFER[] NameBuff;
		}
		[StructLayout(LayoutKind.Sequential)]
		struct LANA_ENUM
		{
			public byte length;              // Number of valid entries in lana[]
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=(int)NCBCONST.MAX_LANA)]
			public byte[] lana;              // Array of LAN adapter numbers
		}
		[StructLayout(LayoutKind.Sequential)]
		struct NAME_BUFFER
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=(int)NCBCONST.NCBNAMSZ)]
			public byte[] name;
			public byte name_num;
			public byte name_flags;
		}
		[StructLayout(LayoutKind.Sequential)]
		struct NCB
		{
			public byte ncb_command;    /* 命令长度字节 */
			public byte ncb_retcode;    /* 立即返回的代码 */
			public byte ncb_lsn;        /* Local Session Number (返回码) */
			public byte ncb_num;
			public IntPtr ncb_buffer;   /* 指向消息缓冲区的指针 */
			public ushort ncb_length;   /* 缓冲区长度 */
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=(int)NCBCONST.NCBNAMSZ)]
			public byte[] ncb_callname; /* 被呼叫的名字或发送方名字*/
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=(int)NCBCONST.NCBNAMSZ)]
			public byte[] ncb_name;     /* 本地名字*/
			public byte ncb_rto;        /* 接收超时时间 (500ms的单位)*/
			public byte ncb_sto;        /* 发送超时时间 (500ms的单位)*/
			public IntPtr ncb_post;     /* POST程序的地址 */
			public byte ncb_lana_num;   /* LAN卡号 */
			public byte ncb_cmd_cplt;   /* 命令完成标志 */
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=10)]
			public byte[] ncb_reserve;  /* 保留用 */
			public IntPtr ncb_event;    /* WIN32事件句柄*/
		}
		#endregion
		#region Private Constants
		private enum NCBCONST : int
		{
			NCBNAMSZ = 16,   /* NCB名字最大长度 */
			MAX_LANA = 254,      /* 最大LAN卡数    */
			NCBENUM  = 0x37, /* NCB ENUM 枚举LAN卡的命令 */
			NRC_GOODRET = 0x00,    /* 无错 */
			NCBRESET = 0x32,     /* NCB RESET 命令*/
			NCBASTAT =   0x33,      /* NCB ADAPTER STATUS的命令 */
			NUM_NAMEBUF = 30,      /* NCB ADAPTER STATUS中用到的名字数*/
		}
		#endregion
		 

		/// <summary>
		/// The native result comes back as this char and is compared against NRC_GOODRET.
		/// </summary>
		[DllImport("NETAPI32.DLL")]
		static extern char Netbios(ref NCB ncb);
	}
}
