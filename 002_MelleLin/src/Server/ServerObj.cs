/*
 * Starts the server. It opens the listening port, creates the services in nested using blocks, and
 * runs the WinForms main window on this thread until that window closes. Each using disposes its
 * object when its block ends, so once Application.Run returns the services are torn down in
 * reverse order of creation. Only after all of them are disposed is the network closed and the log
 * saved.
 */
using MelleLin.Net;
using MelleLin.Misc;
using MelleLin.Msgs;
using MelleLin.Data;
using System.Windows.Forms;
using MelleLin.DBService;

namespace MelleLin.Server
{
    public class ServerObj
    {

        public static void Run()
        {

            // 启动监听
            Network.GetSingleton().ListenPort(Ipports.Server.Port, true);

            // DBConLiftTime is the outermost block, so it is disposed last, after every service.
            using (new DBConLiftTime())
            {

                using (new Service_AutoUpdate())
                {
                    using (new Service_Account())
                    {
                        using (new Service_Contact())
                        {
                            using (new Service_SystemBroadcast())
                            {
                                using (new Service_Classroom())
                                {
                                    //现在支持的数据传输类型：
                                    //1. 课件抓取对象
                                    using (new Service_P2P())
                                    {
                                        //2. 批量XML数据
                                        using (new Service_XmlDBQuery())
                                        {

                                            //3. 留言
                                            using (new Service_LeaveWord())
                                            {

                                                //4. 语音服务器
                                                using (new Service_VoiceChatTcpServer())
                                                {
                                                    // Application.Run blocks here until MainForm closes;
                                                    // everything after it runs at shutdown.
                                                    Application.Run(new MainForm());
                                                }
                                            }
                                        }
                                    }
                                }//end service_class
                            }
                        }
                    }
                }
            }
            Network.GetSingleton().Close();

            Logger.Save(Application.ProductName, true);

        }

    }
}
