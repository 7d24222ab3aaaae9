using MelleLin.Misc;
using MelleLin.Net;
namespace MelleLin.Msgs
{
    public delegate void MsgHandler(Network net, Msg msg);

    public enum MsgName
    { 
        /*消息名  消息编码*/
        /*     1 公用网络协议*/
        Unknown=0,
        /*任意消息*/
        AnyMsg,
        /*当接收服务端数据成功，向客户端发一条反馈信息*/
        UdpReceivedFeedback,

        PartMsg, //用于连续udp数据传输
        UdpHello,

        Network_BuildP2PGroupCS, //客户端请求建立P2P连接
        Network_BuildP2PGroupSC, //通知客户端对端的连接地址
        Network_ReportPeerIPPort,//P2P:汇报自己的真实IP和端口
        Network_ReportPeerIPPortFeedback,//P2P:P2P:通知对方peer客户端自己的IP和端口
        /*     2 用户管理消息*/
        User_Login, /*用户登陆*/
        User_LoginResult, /*用户登陆返回*/
        User_Logout, /*用户退出*/
        User_LogoutResult, /*用户退出返回*/
        TellMyAccount, /*络性汇报等录用户账号关联其登录udp*/
        User_Register, /*用户注册*/
        User_RegisterResult, /*用户注册返回*/
        User_FetchPassword, /*用户找回密码*/
        User_FetchPasswordResult, /*用户找回密码返回*/
        /*     3 基础聊天消息*/
        Common_Chat, /*公共聊天*/
        Common_Chat_Voice, /*公共消息声音聊天*/
        Common_PicChat, /*公共图片聊天*/
        /*     4 用户与好友操作*/
        User_GetAccountInfo,/*读取个人信息*/
        User_GetAccountInfoResult,/*读取个人信息返回*/
        User_ModifyAccountInfo, /*修改个人信息*/
        User_ModifyAccountInfoResult,/*修改个人信息返回*/
        User_GetFriendsInfo, /*获取自已好友个人信息*/
        User_GetFriendsInfoResult,/*获取自已好友个个人信息返回*/
        /*     5 后台通知*/
        Common_SystemBroadcast, /*系统广播*/
        /*     6 查询XML数据*/
        Common_GetInfoFromXmlDB,/*查询广播公告*/
        Common_GetInfoFromXmlDBResult,/*查询广播公告返回*/
        /*     7 知识点下载*/
        KnowledgePoint_Download,/*知识点下载*/
        KnowledgePoint_DownloadResult,/*知识点下载返回*/
        /*     8 教室操作*/
        Classroom_Create,/*创建课堂*/
        Classroom_CreateResult,//创建课堂返回
        Classroom_Modify,/*修改课堂*/
        Classroom_ModifyResult,//修改课堂返回
        Classroom_Destroy,/*删除课堂*/
        Classroom_DestroyResult,//删除课堂返回

        Classroom_GetClassroomListOfMyInstitude,
        Classroom_GetClassroomListOfMyInstitudeResult,
        Classroom_GetClassroom,
        Classroom_GetClassroomResult,

        Classroom_Search,/*搜索课堂*/
        Classroom_SearchResult,/*搜索课堂返回*/
        Classroom_EnterClassroom,/*进入课堂*/
        Classroom_EnterClassroomResult,/*进入课堂返回*/
        Classroom_QuitClassroom,/*退出课堂*/
        Classroom_QuitClassroomResult,/*退出课堂返回*/
        Classroom_TextChat,/*课堂聊天*/
        Classroom_VGAction,/*课堂白版行为*/
        Classroom_VG_Add,/*添加图形*/
        Classroom_VG_Remove,/*删除图形*/
        Classroom_VG_Replace,/*替换图形*/
        Classroom_VG_Modify,/*修改图形*/
        Classroom_VG_ModifyColor,/*修改图形颜色*/
        Classroom_VG_Clear,/*清除图形*/
        Classroom_Video,/*视频数据*/
        Classroom_Audio,/*音频消息*/
        Classroom_Doc_GoToPage,
        /*     9 文件共享操作*/
        FileShare_GetFileList,/*取文件列表*/
        FileShare_GetFileListResult,/*取文件列表返回*/
        FileShare_DownloadFile,/*下载文件*/
        FileShare_DownloadFileResult,/*下载文件返回*/

        Common_NotifyAudioChannelInfoCS,/*汇报声音的设备信息*/
        Common_NotifyAudioChannelInfoSC,/*汇报声音的设备信息*/
        Common_NotifyDeviceOpenClose,/*通知设备打开or关闭*/
        
        //10 联系人相关
        Contact_SearchContact,/*搜索联系人*/
        Contact_SearchContactResult,/*搜索联系人返回*/
        Contact_Add,/*Need发起联系人请求*/
        Contact_AddResult,/*联系人请求返回*/
        Contact_Remove,//Need撤销联系人请求
        Contact_RemoveResult,//撤销联系人请求返回

        //11 自动更新
        AutoUpdate_GetNewVersionInfo,//客户端查询最新版本
        AutoUpdate_NewVersionNotification,//通知客户端有新版本了

        //12 Catalog
        Common_GetCatalog,//得到分类
        Common_GetCatalogResult,//得到分类

        //13 Course
        Course_CreateOrModify,
        Course_CreateOrModifyResult,

        Course_RemoveCourse,
        Course_RemoveCourseResult,

        Course_GetCourseTable,
        Course_GetCourseTableResult,
        //14 P2P打洞
        Network_DigHole,
        Network_DigHoleFeedback,
        
        //Mulicast
        Common_Command,

        Common,

        /// <summary>
        /// 成员加入/退出了对象(班级/好友/群组）
        /// </summary>
        Class_JoinOrQuit,
    }
}
