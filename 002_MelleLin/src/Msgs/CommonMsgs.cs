/*
 * Concrete classroom messages, each with one constructor that fills fields for sending and one
 * that rebuilds them from a received NetworkPackage. Every ToNetworkPackage calls the base first,
 * so the Msg header precedes the class's own fields, and the package constructor must read those
 * fields in exactly the order they were written. Most requests go to Ipports.Server, while results
 * go to an endpoint the caller passes and may carry an error. Session messages get a classroom ID
 * from MClassroom_SessionBase ahead of their own payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using MelleLin.Data;

namespace MelleLin.Msgs
{
	#region 教室消息类
	/// <summary>
	/// Asks the server to create the given classroom; the whole Classroom is written after the
	/// header.
	/// </summary>
	public class MClassroom_Create : Msg
	{
		public readonly Classroom Classroom;
		public MClassroom_Create(Classroom info)
			: base(MsgName.Classroom_Create, Ipports.Server)
		{
			Classroom = info;
		}

		/// <summary>
		/// Builds an empty Classroom and lets it read its own fields, so Classroom's read and write
		/// methods must agree on layout.
		/// </summary>
		public MClassroom_Create(NetworkPackage package)
			: base(package)
		{
			Classroom = new Classroom();
			Classroom.ReadFromNetworkPackage(package);
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			Classroom.WriteToNetworkPackage(package);
			return package;
		}
	}


	/// <summary>
	/// Reply to a create request; the classroom is serialized even when Error is set, so it must be
	/// non-null or ToNetworkPackage throws NullReferenceException.
	/// </summary>
	public class MClassroom_CreateResult : Msg
	{
		public     readonly Classroom 			Classroom;
		public MClassroom_CreateResult(Classroom classroom, IPEndPoint to, string error)
			: base(MsgName.Classroom_CreateResult, to, error)
		{
			Classroom = classroom;
		}

		public MClassroom_CreateResult(NetworkPackage package)
			: base(package)
		{
			Classroom = new Classroom();
			Classroom.ReadFromNetworkPackage(package);
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			Classroom.WriteToNetworkPackage(package);
			return package;
		}
	}

	//////////////////////////////////////////////////////////////////////////
	public class MClassroom_Modify : Msg
	{
		public readonly Classroom Classroom;
		/// <summary>
		/// Unlike the create request, the destination is passed in rather than fixed to
		/// Ipports.Server.
		/// </summary>
		public MClassroom_Modify(Classroom info, IPEndPoint to)
			: base(MsgName.Classroom_Modify, to)
		{
			Classroom = info;
		}

		public MClassroom_Modify(NetworkPackage package)
			: base(package)
		{
			Classroom = new Classroom();
			Classroom.ReadFromNetworkPackage(package);
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			Classroom.WriteToNetworkPackage(package);
			return package;
		}
	}

	public class MClassroom_ModifyResult : Msg
	{
		public readonly Classroom Classroom;
		/// <summary>
		/// Takes error before the endpoint, the reverse of MClassroom_CreateResult's constructor,
		/// so arguments must not be copied across blindly.
		/// </summary>
		public MClassroom_ModifyResult(Classroom classroom, string error, IPEndPoint sendto)
			: base(MsgName.Classroom_ModifyResult, sendto, error)
		{
			Classroom = classroom;
		}

		public MClassroom_ModifyResult(NetworkPackage package)
			: base(package)
		{
			Classroom = new Classroom();
			Classroom.ReadFromNetworkPackage(package);
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			Classroom.WriteToNetworkPackage(package);
			return package;
		}
	}

	//////////////////////////////////////////////////////////////////////////

	public class MClassroom_Destroy : Msg
	{
		public readonly List<long> ClassroomIDs;
		/// <summary>
		/// Takes a list of classroom IDs, so one message can name several rooms; the list goes out
		/// through WriteLongList and comes back through ReadLongList.
		/// </summary>
		public MClassroom_Destroy(List<long> classroomIDs)
			: base(MsgName.Classroom_Destroy, Ipports.Server)
		{
			ClassroomIDs = classroomIDs;
		}

		public MClassroom_Destroy(NetworkPackage package)
			: base(package)
		{
			ClassroomIDs = package.ReadLongList();
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteLongList(ClassroomIDs);
			return package;
		}
	}

	public class MClassroom_DestroyResult : Msg
	{
		public readonly List<long> ClassroomIDs;
		/// <summary>
		/// No error is passed, so Error starts null and Success reads true unless Error is set
		/// afterwards.
		/// </summary>
		public MClassroom_DestroyResult(List<long> classroomIDs, IPEndPoint to)
			: base(MsgName.Classroom_DestroyResult, to)
		{
			ClassroomIDs = classroomIDs;
		}

		public MClassroom_DestroyResult(NetworkPackage package)
			: base(package)
		{
			ClassroomIDs = package.ReadLongList();
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteLongList(ClassroomIDs);
			return package;
		}
	}
	//////////////////////////////////////////////////////////////////////////
	//浏览全部教室列表
	public class MClassroom_GetClassroomListOfMyInstitude : Msg
	{
		/// <summary>
		/// Has no payload: the header, with its name, is the whole request.
		/// </summary>
		public MClassroom_GetClassroomListOfMyInstitude()
			: base(MsgName.Classroom_GetClassroomListOfMyInstitude, Ipports.Server)
		{
		}

		public MClassroom_GetClassroomListOfMyInstitude(NetworkPackage package)
			: base(package)
		{
		}

		/// <summary>
		/// Returns the base package unchanged; nothing is appended.
		/// </summary>
		public override NetworkPackage ToNetworkPackage()
		{
			return base.ToNetworkPackage();
		}
	}

	/// <summary>
	/// On the wire the classrooms go as a count followed by each classroom; the dictionary keys
	/// themselves are never written.
	/// </summary>
	public class MClassroom_GetClassroomListOfMyInstitudeResult : Msg
	{
		public readonly Dictionary<long, Classroom> Classrooms;
		public MClassroom_GetClassroomListOfMyInstitudeResult(Dictionary<long, Classroom> classrooms,IPEndPoint to)
			: base(MsgName.Classroom_GetClassroomListOfMyInstitudeResult, to)
		{
			this.Classrooms = classrooms;
		}

		public MClassroom_GetClassroomListOfMyInstitudeResult(NetworkPackage package)
			: base(package)
		{
			Classrooms = new Dictionary<long, Classroom>();
			int count = package.ReadInt();
			for (int i = 0; i < count; i++)
			{
				Classroom classroom = new Classroom();
				classroom.ReadFromNetworkPackage(package);
				// Keys are rebuilt from each decoded ClassroomId, so a sender entry like {7: room
				// whose ClassroomId is 9} arrives as {9: room}, and two classrooms with the same
				// ID make Add throw ArgumentException.
				Classrooms.Add(classroom.ClassroomId, classroom);
			}
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteInt(Classrooms.Count);
			// Dictionary enumeration order sets the write order; the reader does not depend on it
			// because it keys by ID.
			foreach (var pair in Classrooms)
				pair.Value.WriteToNetworkPackage(package);
			return package;
		}
	}
	//////////////////////////////////////////////////////////////////////////
	public class MClassroom_GetClassroom : Msg
	{
		public readonly List<long> ClassroomIDs;
		/// <summary>
		/// Names specific classrooms by ID, unlike MClassroom_GetClassroomListOfMyInstitude, which
		/// sends no IDs.
		/// </summary>
		public MClassroom_GetClassroom(List<long> classroomIDs)
			: base(MsgName.Classroom_GetClassroom, Ipports.Server)
		{
			ClassroomIDs = classroomIDs;
		}

		public MClassroom_GetClassroom(NetworkPackage package)
			: base(package)
		{
			ClassroomIDs = package.ReadLongList();
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteLongList(ClassroomIDs);
			return package;
		}
	}


	public class MClassroom_GetClassroomResult : Msg
	{
		public readonly List<Classroom> Infos 		;
		public MClassroom_GetClassroomResult(List<Classroom> infos, IPEndPoint to)
			: base(MsgName.Classroom_GetClassroomResult, to)
		{
			Infos = infos;
		}

		public MClassroom_GetClassroomResult(NetworkPackage package)
			: base(package)
		{
			Infos = new List<Classroom>();
			// A count of 0 yields an empty list; the count must equal the number of classrooms
			// that follow, or every later read lands on the wrong bytes.
			int count = package.ReadInt();
			for (int i = 0; i < count; i++)
			{
				Classroom info = new Classroom();
				info.ReadFromNetworkPackage(package);
				Infos.Add(info);
			}
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteInt(Infos.Count);
			// Writes the count, then each classroom, mirroring the read loop above.
			for (int i = 0; i < Infos.Count; i++)
				Infos[i].WriteToNetworkPackage(package);
			return package;
		}
	}


	//////////////////////////////////////////////////////////////////////////
	public class MClassroom_Search : Msg
	{
		public readonly List<string> Keywords;
		/// <summary>
		/// The keywords go out as a single string list after the header.
		/// </summary>
		public MClassroom_Search(List<string> keywords)
			: base(MsgName.Classroom_Search, Ipports.Server)
		{
			this.Keywords = keywords;
		}

		public MClassroom_Search(NetworkPackage package)
			: base(package)
		{
			Keywords = package.ReadStringList();
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteStringList(Keywords);
			return package;
		}
	}


	public class MClassroom_SearchResult : Msg
	{
		/// <summary>
		/// Carries a keyword list next to the matched classrooms; on the wire the keywords come
		/// first, then a count and the classrooms.
		/// </summary>
		public readonly List<string> Keywords;
		public readonly List<Classroom> Classrooms;
		public MClassroom_SearchResult(List<string> keywords, List<Classroom> classrooms, IPEndPoint to)
			: base(MsgName.Classroom_SearchResult, to)
		{
			Keywords = keywords;
			Classrooms = classrooms;
		}

		public MClassroom_SearchResult(NetworkPackage package)
			: base(package)
		{
			Keywords = package.ReadStringList();
			Classrooms = new List<Classroom>();
			// The count is read only after the keyword list, matching the write order below.
			int count = package.ReadInt();
			for (int i = 0; i < count; i++)
			{
				Classroom classroom = new Classroom();
				classroom.ReadFromNetworkPackage(package);
				Classrooms.Add(classroom);
			}
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteStringList(Keywords);
			package.WriteInt(Classrooms.Count);
			for (int i = 0; i < Classrooms.Count; i++)
				Classrooms[i].WriteToNetworkPackage(package);
			return package;

		}
	}


	//////////////////////////////////////////////////////////////////////////
	public class MClassroom_EnterClassroom : Msg
	{
		public readonly long Account;
		public readonly long ClassroomID;
		/// <summary>
		/// Both IDs are longs, so swapping Account and ClassroomID in either the writer or the
		/// reader would raise no error; the two values would just trade meaning.
		/// </summary>
		public MClassroom_EnterClassroom(long account, long classroomID)
			: base(MsgName.Classroom_EnterClassroom, Ipports.Server)
		{
			Account = account;
			ClassroomID = classroomID;
		}

		public MClassroom_EnterClassroom(NetworkPackage package)
			: base(package)
		{
			// Account then ClassroomID, the same order ToNetworkPackage writes them.
			Account = package.ReadLong();
			ClassroomID = package.ReadLong();
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteLong(Account);
			package.WriteLong(ClassroomID);
			return package;
		}
	}


	public class MClassroom_EnterClassroomResult : Msg
	{
		public readonly Classroom Classroom;
		/// <summary>
		/// As with the other results, Classroom is always serialized, so it must be non-null even
		/// when an error is given.
		/// </summary>
		public MClassroom_EnterClassroomResult(Classroom classroom, string error, IPEndPoint to)
			: base(MsgName.Classroom_EnterClassroomResult, to,error)
		{
			Classroom = classroom;
		}

		public MClassroom_EnterClassroomResult(NetworkPackage package)
			: base(package)
		{
			Classroom = new Classroom();
			Classroom.ReadFromNetworkPackage(package);
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			Classroom.WriteToNetworkPackage(package);
			return package;
		}
	}
	//////////////////////////////////////////////////////////////////////////
	public class MClassroom_QuitClassroom : Msg
	{
		public readonly long Account;
		public readonly long ClassroomID;
		/// <summary>
		/// Same layout as the enter request: Account, then ClassroomID, after the header.
		/// </summary>
		public MClassroom_QuitClassroom(long account, long classroomID)
			: base(MsgName.Classroom_QuitClassroom, Ipports.Server)
		{
			Account = account;
			ClassroomID = classroomID;
		}

		public MClassroom_QuitClassroom(NetworkPackage package)
			: base(package)
		{
			Account = package.ReadLong();
			ClassroomID = package.ReadLong();
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteLong(Account);
			package.WriteLong(ClassroomID);
			return package;
		}
	}


	public  class MClassroom_QuitClassroomResult : Msg
	{
		public readonly long ClassroomID;
		/// <summary>
		/// Carries only the classroom ID and the error, with no classroom data.
		/// </summary>
		public MClassroom_QuitClassroomResult(long classroomID, string error, IPEndPoint to)
			: base(MsgName.Classroom_QuitClassroomResult, to, error)
		{
			ClassroomID = classroomID;
		}

		public MClassroom_QuitClassroomResult(NetworkPackage package)
			: base(package)
		{
			ClassroomID = package.ReadLong();
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteLong(ClassroomID);
			return package;
		}
	}
	//////////////////////////////////////////////////////////////////////////
	public abstract class MClassroom_SessionBase : Msg
	{
		/// <summary>
		/// Written straight after the Msg header, so in every session message the classroom ID sits
		/// at the same place, ahead of any subclass payload.
		/// </summary>
		public readonly long ClassroomID;
		/// <summary>
		/// Each subclass supplies its own MsgName here; this base fixes none.
		/// </summary>
		public MClassroom_SessionBase(long classroomID, MsgName msgname, IPEndPoint to)
			: base(msgname, to)
		{
			ClassroomID = classroomID;
		}

		public MClassroom_SessionBase(NetworkPackage package)
			: base(package)
		{
			ClassroomID = package.ReadLong();
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteLong(ClassroomID);
			return package;
		}
	}

	public class MClassroom_TextChat : MClassroom_SessionBase
	{
		public readonly long AccountFrom;
		public readonly ChatData  ChatData	;
		/// <summary>
		/// Layout after the session header is AccountFrom, then the ChatData fields.
		/// </summary>
		public MClassroom_TextChat(long classroomID, long accountFrom, ChatData data, IPEndPoint to)
			: base(classroomID, 
			MsgName.Classroom_TextChat, 
			to)
		{
			AccountFrom = accountFrom;
			ChatData = data;
		}

		public MClassroom_TextChat(NetworkPackage package)
			: base(package)
		{
			AccountFrom = package.ReadLong();
			ChatData = new ChatData();
			ChatData.ReadFromNetworkPackage(package);
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteLong(AccountFrom);
			ChatData.WriteToNetworkPackage(package);
			return package;
		}

		/// <summary>
		/// Replaces Msg.ToString, so logging a chat message shows the sender account and ChatData's
		/// own string instead of ID, endpoints and size.
		/// </summary>
		public override string ToString()
		{
			return AccountFrom.ToString() + "说:" + ChatData.ToString();
		}

	}
	/// <summary>
	/// Unlike most messages here, its fields are writable rather than readonly.
	/// </summary>
	public class MClassroom_Video : MClassroom_SessionBase, IUnReliableMsg
	{
		public long AccountFrom;
		public Byte[] VideoData;			

		private long _timeOfRequestingToSend									= DateTime.Now.Ticks;
		public MClassroom_Video(long classroomID, long accountFrom, byte[] videoData, IPEndPoint to)
			: base(classroomID,MsgName.Classroom_Video, to)
		{
			AccountFrom = accountFrom;
			VideoData = videoData;
		}

		/// <summary>
		/// Reads AccountFrom, then the byte block that WriteBytes produced.
		/// </summary>
		public MClassroom_Video(NetworkPackage package)
			: base(package)
		{
			AccountFrom = package.ReadLong();
			VideoData = package.ReadBytes();
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteLong(AccountFrom);
			package.WriteBytes(VideoData);
			return package;
		}

	}
	public class MClassroom_Audio : MClassroom_SessionBase , IUnReliableMsg
	{
		public readonly long AccountFrom;
		/// <summary>
		/// Numbered by its own static counter, separate from MsgID.
		/// </summary>
		public readonly long  AudioPackageID;
		public readonly byte[] AudioData;
		/// <summary>
		/// Starts at long.MinValue: the first audio message built gets MinValue, the next
		/// MinValue+1.
		/// </summary>
		static long s_audioPakcageIDGen = long.MinValue;

		public MClassroom_Audio(long classroomID, long accountFrom, byte[] audioData, IPEndPoint to)
			: base(classroomID, MsgName.Classroom_Audio, to)
		{
			AccountFrom = accountFrom;
			AudioPackageID = GenAudioPackageID();
			AudioData = audioData;
		}

		/// <summary>
		/// Keeps the sender's AudioPackageID instead of drawing a new one, so the number survives
		/// transmission.
		/// </summary>
		public MClassroom_Audio(NetworkPackage package)
			: base(package)
		{
			AccountFrom = package.ReadLong();
			AudioPackageID = package.ReadLong();
			AudioData = package.ReadBytes();
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteLong(AccountFrom);
			package.WriteLong(AudioPackageID);
			package.WriteBytes(AudioData);
			return package;
		}

		/// <summary>
		/// Returns the current counter value, then advances it with wraparound; e.g. at
		/// long.MaxValue it returns MaxValue and the next call returns long.MinValue.
		/// </summary>
		public static long GenAudioPackageID()
		{
			{
				long myid = s_audioPakcageIDGen;
				s_audioPakcageIDGen = s_audioPakcageIDGen == long.MaxValue ? long.MinValue : s_audioPakcageIDGen + 1;
				return myid;
			}
		}
	}

	#endregion

	#region 课堂中文档消息类
	//Teacher 让doc显示某页
	public class MClassroom_Doc_GoToPage : MClassroom_SessionBase
	{
		public readonly short DocID;
		public readonly int PageGoTo;
		/// <summary>
		/// DocID is a short sent via WriteShort/ReadShort and PageGoTo an int; changing either type
		/// means changing both sides.
		/// </summary>
		public MClassroom_Doc_GoToPage(long classroomID, short docID, int pageGoTo, IPEndPoint to)
			: base(classroomID, MsgName.Classroom_Doc_GoToPage, to)
		{
			DocID = docID;
			PageGoTo = pageGoTo;
		}

		public MClassroom_Doc_GoToPage(NetworkPackage package)
			: base(package)
		{
			// Reads DocID before PageGoTo, after the base constructor has consumed the classroom
			// ID.
			DocID = package.ReadShort();
			PageGoTo = package.ReadInt();
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteShort(DocID);
			package.WriteInt(PageGoTo);
			return package;
		}
	}

}
#endregion
