using MelleLin.Data;

namespace MelleLin.Msgs
{
    /// <summary>
    /// Builds the received message: reads the MsgName at the start of the package without
    /// consuming it, then hands the whole package to that message's package constructor, which
    /// reads the name itself. Returns null for a name no message class carries.
    /// </summary>
    public static class MsgFactory
    {
        public static Msg CreateMsg(NetworkPackage package)
        {
            MsgName name = (MsgName)new NetworkPackage(package.Data).ReadInt();
            switch (name)
            {
                case MsgName.UdpReceivedFeedback: return new MUdpReceivedFeedback(package);
                case MsgName.PartMsg: return new MsgPart(package);
                case MsgName.UdpHello: return new MUdpHello(package);
                case MsgName.Network_BuildP2PGroupCS: return new MBuildP2PGroupCS(package);
                case MsgName.Network_BuildP2PGroupSC: return new MBuildP2PGroupSC(package);
                case MsgName.Network_ReportPeerIPPort: return new MReportPeerIPPort(package);
                case MsgName.Network_ReportPeerIPPortFeedback: return new MReportPeerIPPortFeedback(package);
                case MsgName.User_Login: return new MLogin(package);
                case MsgName.User_LoginResult: return new MLoginResult(package);
                case MsgName.User_Logout: return new MLogout(package);
                case MsgName.User_LogoutResult: return new MLogoutResult(package);
                case MsgName.TellMyAccount: return new MTellMyAccount(package);
                case MsgName.User_Register: return new MRegister(package);
                case MsgName.User_RegisterResult: return new MRegisterResult(package);
                case MsgName.User_FetchPassword: return new MFetchPassword(package);
                case MsgName.User_FetchPasswordResult: return new MFetchPasswordResult(package);
                case MsgName.Common_Chat: return new MChat(package);
                case MsgName.Common_PicChat: return new MPictureChat(package);
                case MsgName.User_GetAccountInfo: return new MGetAccountInfo(package);
                case MsgName.User_GetAccountInfoResult: return new MGetAccountInfoResult(package);
                case MsgName.User_ModifyAccountInfo: return new MModifyAccountInfo(package);
                case MsgName.User_ModifyAccountInfoResult: return new MModifyAccountInfoResult(package);
                case MsgName.User_GetFriendsInfo: return new MGetFriendsInfo(package);
                case MsgName.User_GetFriendsInfoResult: return new MGetFriendsInfoResult(package);
                case MsgName.Common_SystemBroadcast: return new MSystemBroadcast(package);
                case MsgName.Classroom_Create: return new MClassroom_Create(package);
                case MsgName.Classroom_CreateResult: return new MClassroom_CreateResult(package);
                case MsgName.Classroom_Modify: return new MClassroom_Modify(package);
                case MsgName.Classroom_ModifyResult: return new MClassroom_ModifyResult(package);
                case MsgName.Classroom_Destroy: return new MClassroom_Destroy(package);
                case MsgName.Classroom_DestroyResult: return new MClassroom_DestroyResult(package);
                case MsgName.Classroom_GetClassroomListOfMyInstitude: return new MClassroom_GetClassroomListOfMyInstitude(package);
                case MsgName.Classroom_GetClassroomListOfMyInstitudeResult: return new MClassroom_GetClassroomListOfMyInstitudeResult(package);
                case MsgName.Classroom_GetClassroom: return new MClassroom_GetClassroom(package);
                case MsgName.Classroom_GetClassroomResult: return new MClassroom_GetClassroomResult(package);
                case MsgName.Classroom_Search: return new MClassroom_Search(package);
                case MsgName.Classroom_SearchResult: return new MClassroom_SearchResult(package);
                case MsgName.Classroom_EnterClassroom: return new MClassroom_EnterClassroom(package);
                case MsgName.Classroom_EnterClassroomResult: return new MClassroom_EnterClassroomResult(package);
                case MsgName.Classroom_QuitClassroom: return new MClassroom_QuitClassroom(package);
                case MsgName.Classroom_QuitClassroomResult: return new MClassroom_QuitClassroomResult(package);
                case MsgName.Classroom_TextChat: return new MClassroom_TextChat(package);
                case MsgName.Classroom_Video: return new MClassroom_Video(package);
                case MsgName.Classroom_Audio: return new MClassroom_Audio(package);
                case MsgName.Classroom_Doc_GoToPage: return new MClassroom_Doc_GoToPage(package);
                case MsgName.FileShare_GetFileList: return new MFileShare_GetFileList(package);
                case MsgName.FileShare_GetFileListResult: return new MFileShare_GetFileListResult(package);
                case MsgName.FileShare_DownloadFile: return new MFileShare_DownloadFile(package);
                case MsgName.FileShare_DownloadFileResult: return new MFileShare_DownloadFileResult(package);
                case MsgName.Contact_SearchContact: return new MSearchContact(package);
                case MsgName.Contact_SearchContactResult: return new MSearchContactResult(package);
                case MsgName.Contact_Add: return new MAddContact(package);
                case MsgName.Contact_AddResult: return new MAddContactResult(package);
                case MsgName.Contact_Remove: return new MRemoveContact(package);
                case MsgName.Contact_RemoveResult: return new MRemoveContactResult(package);
                case MsgName.AutoUpdate_GetNewVersionInfo: return new MAutoUpdate_GetNewVersionInfo(package);
                case MsgName.AutoUpdate_NewVersionNotification: return new MAutoUpdate_NewVersionNotification(package);
                case MsgName.Common_GetInfoFromXmlDB: return new MGetInfoFromXmlDB(package);
                case MsgName.Common_GetInfoFromXmlDBResult: return new MGetInfoFromXmlDBResult(package);
                case MsgName.Common_GetCatalog: return new Msgs_GetCatalog(package);
                case MsgName.Common_GetCatalogResult: return new Msgs_GetCatalogResult(package);
                case MsgName.Course_CreateOrModify: return new MCourse_CreateOrModify(package);
                case MsgName.Course_CreateOrModifyResult: return new MCourse_CreateOrModifyResult(package);
                case MsgName.Course_RemoveCourse: return new MCourse_RemoveCourse(package);
                case MsgName.Course_RemoveCourseResult: return new MCourse_RemoveCourseResult(package);
                case MsgName.Course_GetCourseTable: return new MCourse_GetCourseTable(package);
                case MsgName.Course_GetCourseTableResult: return new MCourse_GetCourseTableResult(package);
                case MsgName.Network_DigHole: return new MUdpDigHole(package);
                case MsgName.Network_DigHoleFeedback: return new MUdpDigHoleFeedback(package);
                case MsgName.Common: return new MCommon(package);
                case MsgName.Class_JoinOrQuit: return new MClass_JoinOrQuit(package);
                default: return null;
            }
        }
    }
}
