/*
 * Provides all static data access for the user table. Each query builds a SelectStringBuilder,
 * InsertStringBuilder or UpdateStringBuilder against TableName using the c_ column-name constants,
 * runs it, and maps result rows into User objects through AccountInfoFromDataRow. Lookups for
 * lists of IDs loop over the single-ID queries, so each ID costs one query. Login state lives in
 * the State and IpPort columns: SetLogin and the SetLogout methods write it, and the online-status
 * and endpoint getters read it. Coin changes load a User, adjust Coins and write the record back
 * through ModifyAccountInfo. Password recovery mails a new 12-digit password through one shared
 * SmtpClient and stores its hash only after the send succeeds.
 */
using System;
using System.Net.Mail;
using System.Text;
using MelleLin.Data;
using MelleLin.Misc;
using System.Data;
using System.Net;
using System.Collections.Generic;
using System.Security.Cryptography;
using MelleLin.Msgs;

namespace MelleLin.DBService
{
    /// <summary>
    /// 对db_user表访问的全部操作都由此类完成
    /// </summary>
    public static class TUser
    {
        //=============================private===============================

        /// <summary>
        /// 发邮件容器(SMTP主机和端口见App.config的appSettings: SmtpHost, SmtpPort)
        /// </summary>
        private static SmtpClient _smtp = new SmtpClient(System.Configuration.ConfigurationManager.AppSettings["SmtpHost"], int.Parse(System.Configuration.ConfigurationManager.AppSettings["SmtpPort"]));
        /// <summary>
        /// 邮件发送容器是否正忙
        /// </summary>
        private static bool _isSmtpBusy=false;

        /// <summary>
        /// 构造分配资源
        /// </summary>
        static TUser()
        {
            // The handler is registered once, so every SendAsync from FetchPassword ends in
            // OnSendCompletedCallback. That callback writes the new password hash and clears
            // _isSmtpBusy.
            _smtp.SendCompleted +=new SendCompletedEventHandler(OnSendCompletedCallback);
        }

        //===============================public=================================
        //===============================public=================================

        #region 字段名称变量

        public static readonly string TableName = "X_User";

        /// <summary>
        /// c_IPEndPoint holds an endpoint as the text produced by IPEndPoint.ToString, or an empty
        /// string after a logout. c_MobilePhone maps to the Tel column.
        /// </summary>
        public static readonly string c_AccountID = "UserID";
        public static readonly string c_IPEndPoint = "IpPort";
        public static readonly string c_State = "State";
        public static readonly string c_Password = "Password";
        public static readonly string c_RegTime = "RegTime";
        public static readonly string c_TrueName = "TrueName";
        public static readonly string c_UserName = "UserName";
        public static readonly string c_Sex = "Sex";
        public static readonly string c_Birthday = "Birthday";
        public static readonly string c_EMail = "EMail";
        public static readonly string c_QQ = "QQ";
        public static readonly string c_MSN = "MSN";
        public static readonly string c_School = "School";
        public static readonly string c_Grade = "Grade";
        public static readonly string c_Class = "Class";
        public static readonly string c_MobilePhone = "Tel";
        public static readonly string c_Address = "Address";
        public static readonly string c_Note = "Note";
        public static readonly string c_GenearchName = "GenearchName";
        public static readonly string c_GenearchTelephone = "GenearchTelephone";
        public static readonly string c_GenearchMobilephone = "GenearchMobilephone";
        public static readonly string c_HeaderImageName="HeaderImage";
        public static readonly string c_StudyLevel = "StudyLevel";
        public static readonly string c_UserType = "UserType";
        public static readonly string c_DocumentsType = "DocumentsType";
        public static readonly string c_DocumentsCode = "DocumentsCode";
        public static readonly string c_DocumentsImage = "DocumentsImage";
        public static readonly string c_DiskSize = "DiskSize";
        public static readonly string c_DiskPath = "DiskPath";
        public static readonly string c_XhfEmail = "XhfEmail";
        public static readonly string c_Coins = "Coins";


        #endregion

        /// <summary>
        /// Builds a SELECT * and adds the study-level and sex conditions only when their values are
        /// non-empty; with both empty it returns every row. Both keys must be present in keywords,
        /// because the dictionary indexer throws KeyNotFoundException for a missing key.
        /// </summary>
        public static List<User> Search(Dictionary<string, string> keywords)
        {
            var list = new List<User>();
            var s = new SelectStringBuilder();
            s.TableName = TableName;

            s.SELECT_ADD("*");
            string sLevel = keywords[SearchKeyword.StudyLevel];
            string sSex = keywords[SearchKeyword.Sex];

            if (!string.IsNullOrEmpty(sLevel))
                s.WHERE_ADD(c_StudyLevel, sLevel);

            if (!string.IsNullOrEmpty(sSex))
            {
                s.WHERE_ADD(c_Sex, sSex);
            }

            // Each matching row becomes one User, in the order the query returns them.
            var table = s.Run();
            foreach (DataRow row in table.Rows)
            {
                var u=AccountInfoFromDataRow(row);
                if (u != null)
                    list.Add(u);
            }
            
            return list;
        }
        /// <summary>
        /// 得到帐户的信息(根据UserID)
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public static User GetUserInfo(long account)
        {
            // Loads the full row for one UserID. Only the first matching row is mapped, and no
            // match returns null.
            var s = new SelectStringBuilder();

            s.TableName = TableName;
            s.SELECT_ADD("*");
            s.WHERE_ADD(c_AccountID, account);


            var dt = s.Run();
            if (dt.Rows.Count > 0)
            {

                return AccountInfoFromDataRow(dt.Rows[0]);
            }
            else
                return null;

        }
        public static List<User> GetAllAccountInfo() 
        {
            List<User> liAccountInfo = new List<User>();

            // There is no WHERE clause, so every row in the table is read and mapped.
            SelectStringBuilder s = new SelectStringBuilder();

            s.TableName = TableName;
            s.SELECT_ADD("*");

            DataTable dtAccount = s.Run();
            foreach (DataRow r in dtAccount.Rows)
            {
                User ai=AccountInfoFromDataRow(r);
                if (ai != null)
                    liAccountInfo.Add(ai);
            }
                       
            return liAccountInfo;
        }

        /// <summary>
        /// 根据IP和端口得到用户信息
        /// </summary>
        /// <param name="ipport"></param>
        /// <returns></returns>
        public static User GetUserInfo(IPEndPoint ipport)
        {
            var s = new SelectStringBuilder();

            s.TableName = TableName;
            s.SELECT_ADD("*");
            s.WHERE_ADD(c_IPEndPoint,ipport.ToString());

            var dt = s.Run();
            if (dt.Rows.Count > 0)
                return AccountInfoFromDataRow(dt.Rows[0]);
            else
                return null;
        }
        /// <summary>
        /// 得到一组用户信息
        /// </summary>
        /// <param name="userIDs"></param>
        /// <returns></returns>
        public static Dictionary<long, User> GetUserInfo(List<long> userIDs)
        {
            var ret = new Dictionary<long, User>();
            // Each ID runs its own query. IDs with no row are left out rather than mapped to null,
            // and a repeated ID overwrites its own entry.
            foreach (long userID in userIDs)
            {
                User info = GetUserInfo(userID);
                if (info != null)
                    ret[userID] = info;
            }
            return ret;
        }
        /// <summary>
        /// 获取用户ID,根据客户端的地址，没有找到返回0
        /// </summary>
        /// <param name="peerName"></param>
        /// <returns></returns>
        public static long GetUserID(string peerName)
        {
            // Selects only the UserID column of the first row whose IpPort text equals peerName.
            var s = new SelectStringBuilder();
            s.TableName = TableName;

            s.SELECT_ADD(c_AccountID);
            s.WHERE_ADD(c_IPEndPoint, peerName);
            var dt = s.Run();

            if (dt.Rows.Count > 0)//找到数据库里这个用户
            {
                return ConvertEx.ToLong(dt.Rows[0][c_AccountID], 0);
            }
            else//没有找这个用户,
            {
                // Returns 0 when no row matches, so callers treat 0 as "not found".
                return 0;
            }
        }
        /// <summary>
        /// 通过Email得到用户信息
        /// </summary>
        /// <remarks>如果没有找到，返回null</remarks>
        /// <param name="email"></param>
        /// <returns></returns>
        public static User GetUserInfoByEmail(string email)
        {
            SelectStringBuilder s = new SelectStringBuilder();
            s.TableName = TableName;

            s.SELECT_ADD("*");
            s.WHERE_ADD(c_EMail, email);
            DataTable dt = s.Run();

            // Exactly one match returns the user. More than one match is logged as a
            // duplicate-email error and returns null, like no match, so callers cannot tell these
            // cases apart.
            if (dt.Rows.Count == 1)
            {
                return AccountInfoFromDataRow(dt.Rows[0]);
            }
            else if (dt.Rows.Count > 1)
                Logger.Write("严重错误：函数GetUserInfoByEmail: 发现有重复的Email");

            return null;
        }
        /// <summary>通过qq得到用户信息</summary>
        /// <remarks>如果没有找到，返回null</remarks>
        /// <seealso cref="GetUserInfo(IPEndPoint)"/>
        /// <param name="qq"></param>
        public static User GetUserInfoByQQ(string qq)
        {
            // Uses the same one-match rule as GetUserInfoByEmail, applied to the QQ column;
            // duplicates are logged and yield null.
            SelectStringBuilder s = new SelectStringBuilder();
            s.TableName = TableName;

            s.SELECT_ADD("*");
            s.WHERE_ADD(c_QQ, qq);
            DataTable dt = s.Run();

            if (dt.Rows.Count == 1)
            {
                return AccountInfoFromDataRow(dt.Rows[0]);
            }
            else if (dt.Rows.Count > 1)
                Logger.Write("严重错误：函数GetUserInfoByQQ: 发现有重复的QQ");

            return null;
        }

        /// <summary>
        /// 判断这个Email是否已经存在
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public static bool IsEmailExist(string email)
        {
            // Selects only UserID, since just the row count matters. Unlike GetUserInfoByEmail,
            // duplicates count as existing here.
            var s = new SelectStringBuilder();
            s.TableName = TableName;

            s.SELECT_ADD(c_AccountID);
            s.WHERE_ADD(c_EMail, email);

            return s.Run().Rows.Count > 0;
        }

        /// <summary>
        /// 得到onlinestatus
        /// </summary>
        /// <param name="accountID"></param>
        /// <returns></returns>
        public static OnlineStatus GetUserOnlineStatus(long accountID)
        {
            // Reads only the State column for one account.
            SelectStringBuilder s = new SelectStringBuilder();

            s.TableName = TableName;
            s.SELECT_ADD(c_State);
            s.WHERE_ADD(c_AccountID, accountID);
            
            DataTable dtRet = s.Run();
            if (dtRet.Rows.Count > 0 && dtRet.Columns.Count > 0)
            {
                // A missing row and a NULL State are both treated as Logout. Any other stored
                // integer is cast to OnlineStatus as-is.
                if (dtRet.Rows[0][c_State] == DBNull.Value) return OnlineStatus.Logout;
                return (OnlineStatus)ConvertEx.ToInt(dtRet.Rows[0][c_State]);
            }
            else
            {
                return OnlineStatus.Logout;
            }
        }

        public static UserOnlineInfo GetUserOnlineInfo(long accountID)
        {
            // Runs two separate queries, state then endpoint. The object is returned even for an
            // unknown ID, with Logout and a null endpoint.
            var ret = new UserOnlineInfo();
            ret.UserID = accountID;
            ret.OnlineStatus = GetUserOnlineStatus(accountID);
            ret.IPEndPoint = GetIPEndPoint(accountID);
            return ret;
        }

        public static UserOnlineInfoList GetUserOnlineInfo(List<long> userIDs)
        {
            // GetUserOnlineInfo always returns an object, so every ID in the list gets an entry,
            // in list order.
            var ret = new UserOnlineInfoList();
            foreach (long userID in userIDs)
            {
                UserOnlineInfo info = GetUserOnlineInfo(userID);
                if (info != null)
                    ret.Add(info);
            }
            return ret;
        }

        public static IPEndPoint GetIPEndPoint(long accountID)
        {
            var s = new SelectStringBuilder();
            
            s.SELECT_ADD(c_IPEndPoint);
            s.WHERE_ADD(c_AccountID, accountID);            
            s.TableName = TableName;

            var dt = s.Run();
            if (dt.Rows.Count > 0)
            {
                // The stored IpPort text is parsed by ConvertEx.ToIPEndPoint; null is returned
                // only when the ID has no row.
                return ConvertEx.ToIPEndPoint(dt.Rows[0][c_IPEndPoint].ToString());
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Uses Dictionary.Add, so a repeated ID in accounts throws ArgumentException. IDs whose
        /// lookup returns null are skipped.
        /// </summary>
        public static Dictionary<long, IPEndPoint> GetIPEndPoint(List<long> accounts)
        {
            var ret = new Dictionary<long, IPEndPoint>();
            foreach (long userID in accounts)
            {
                IPEndPoint ipEndPoint = GetIPEndPoint(userID);
                if (ipEndPoint != null)
                    ret.Add(userID, ipEndPoint);
            }
            return ret;
        }

        /// <summary>
        /// Does the same lookup as GetIPEndPointList but returns the list through an out parameter.
        /// The result does not record which endpoint belongs to which ID.
        /// </summary>
        public static void GetIPEndPoint(List<long> accounts, out List<IPEndPoint> ipendpoints)
        {
            ipendpoints = new List<IPEndPoint>();
            foreach (long userID in accounts)
            {
                IPEndPoint ipEndPoint = GetIPEndPoint(userID);
                if (ipEndPoint != null)
                    ipendpoints.Add(ipEndPoint);
            }
        }

        /// <summary>
        /// Returns endpoints in account order and skips null lookups; a repeated ID yields a
        /// repeated endpoint.
        /// </summary>
        public static List<IPEndPoint> GetIPEndPointList(List<long> accounts)
        {
            var ret = new List<IPEndPoint>();
            foreach (long userID in accounts)
            {
                IPEndPoint ipEndPoint = GetIPEndPoint(userID);
                if (ipEndPoint != null)
                    ret.Add(ipEndPoint);
            }
            return ret;
        }

        public static List<IPEndPoint> GetOnlineAccountIPEndPoint() { 
            SelectStringBuilder s = new SelectStringBuilder();
        
            s.TableName = TableName;
            s.SELECT_ADD(c_IPEndPoint);
            // Filters on State equal to Login, passed as a short. Rows whose IpPort text converts
            // to null are dropped below.
            s.WHERE_ADD(c_State, (short)OnlineStatus.Login);

            DataTable dtRet = s.Run();
            List<IPEndPoint> retArray = new List<IPEndPoint>();
            IPEndPoint ipTmp;
            foreach (DataRow rRow in dtRet.Rows) {
                ipTmp = ConvertEx.ToIPEndPoint(rRow[c_IPEndPoint].ToString());
                if (ipTmp != null)
                    retArray.Add(ipTmp);
            }

            return retArray;
        }        

        /// <summary>
        /// 得到好友的IPPort的集合
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static Dictionary<long,IPEndPoint> GetFriendsIPPorts(long userID)
        {
            // Resolves every Friend relation of userID to an endpoint through the dictionary
            // overload. Friends whose lookup returns null are left out, and a repeated ID from
            // GetRUsers would make that overload throw.
            List<long> liRelations = TCoupleRelation.GetRUsers(userID, CoupleRelationType.Friend);
            return GetIPEndPoint(liRelations);
        }

        /// <summary>
        /// 加入一个帐户信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static long AddAccount(User info)
        {
            // A null User returns 0 and writes nothing.
            if (info == null) return 0;

            // 自动创建UserID
            var lastTimeID= TUserIDGenInfo.GetUserIDCreatedLastTime() + 1;
            // The new ID starts one past the last generated ID and skips any ID already taken. For
            // example, if the last stored ID is 1000 and 1001 and 1002 exist, the result is 1003.
            // That value is saved before the insert, so the next call starts at 1004.
            while (ContainsAccount(lastTimeID))
                lastTimeID++;
            TUserIDGenInfo.SetUserIDCreatedLastTime(lastTimeID);

            // The assigned ID is written into the caller's User object and is also the return
            // value.
            info.Account = lastTimeID;

            // 添加账户记录
            InsertStringBuilder i = new InsertStringBuilder();
            i.TableName = TableName;
            i.VALUE_ADD(c_AccountID, info.Account);
            i.VALUE_ADD(c_Password, info.Password);
            i.VALUE_ADD(c_State, (int)info.OnlineStatus);
            // A null endpoint is stored as an empty string, the same value the SetLogout methods
            // write.
            i.VALUE_ADD(c_IPEndPoint, info.IPEndPoint == null ? "" : info.IPEndPoint.ToString());
            // RegTime uses the server's local clock. ModifyAccountInfo never updates this column,
            // so it is written only here.
            i.VALUE_ADD(c_RegTime, DateTime.Now);
            i.VALUE_ADD(c_TrueName, info.Name);
            i.VALUE_ADD(c_UserName, info.NickName);

            i.VALUE_ADD(c_Sex, info.Sex);
            i.VALUE_ADD(c_Birthday, info.Birthday);
            i.VALUE_ADD(c_EMail, info.Email);
            i.VALUE_ADD(c_QQ, info.QQ);
            i.VALUE_ADD(c_MobilePhone, info.MobilePhone);
            i.VALUE_ADD(c_Address, info.Address);
            i.VALUE_ADD(c_Note, info.Note);
            i.VALUE_ADD(c_HeaderImageName, info.HeaderImageName);

            i.VALUE_ADD(c_StudyLevel, info.StudyLevel);
            i.VALUE_ADD(c_Coins, info.Coins);

            // Run's result is not checked; the generated ID is returned either way.
            i.Run();

            return info.Account;
        }

        /// <summary>
        /// 修改和系统相关的信息(不能修改的字段:UserID,RegTime)
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool ModifyAccountInfo(User info)
        {
            // A null User returns false and writes nothing.
            if (info == null) return false;

            var q = new UpdateStringBuilder();
            q.TableName = TableName;

            // A null or empty Password leaves the stored password unchanged, so profile-only
            // updates can pass a User without one.
            if (!string.IsNullOrEmpty(info.Password))
                q.VALUE_ADD(c_Password, info.Password);
            
            // All these fields, Coins included, are overwritten with the object's current values.
            // State, IpPort, UserID and RegTime are not touched.
            q.VALUE_ADD(c_TrueName, info.Name);
            q.VALUE_ADD(c_UserName, info.NickName);
            q.VALUE_ADD(c_Sex, info.Sex);
            q.VALUE_ADD(c_Birthday, info.Birthday);
            q.VALUE_ADD(c_EMail, info.Email);
            q.VALUE_ADD(c_QQ, info.QQ);
            q.VALUE_ADD(c_MobilePhone, info.MobilePhone);
            q.VALUE_ADD(c_Address, info.Address);
            q.VALUE_ADD(c_Note, info.Note);
            q.VALUE_ADD(c_HeaderImageName, info.HeaderImageName);
            q.VALUE_ADD(c_StudyLevel, info.StudyLevel);
            q.VALUE_ADD(c_Coins, info.Coins);

            q.WHERE_ADD(c_AccountID, info.Account);
            // Returns true when at least one row with this UserID was updated.
            if (q.Run() > 0)
                return true;
            return false;
        }
        
        /// <summary>
        /// 是否存在这个accountID
        /// </summary>
        /// <param name="accountID"></param>
        /// <returns></returns>
        public static bool ContainsAccount(long accountID) {
            // IDs of 0 or below count as absent without a query. Otherwise only TrueName is
            // selected, because just the row count is used.
            if (accountID <= 0) return false;

            var s = new SelectStringBuilder();
            s.TableName= TableName;

            s.SELECT_ADD(c_TrueName);

            s.WHERE_ADD(c_AccountID, accountID);

            DataTable dtAccountInfo = s.Run();
            return dtAccountInfo.Rows.Count > 0;
        }

        public static void SetLogout(long accountID)
        {
            // Non-positive IDs are ignored.
            if (accountID <= 0) return;

            var i = new UpdateStringBuilder();
            i.TableName = TableName;

            // Clearing the endpoint together with setting Logout means endpoint lookups stop
            // finding this user.
            i.VALUE_ADD(c_State, (int)OnlineStatus.Logout);
            i.VALUE_ADD(c_IPEndPoint, "");
            i.WHERE_ADD(c_AccountID, accountID);
            i.Run();
        }

        public static void SetLogout(IPEndPoint ipport)
        {
            if (ipport == null) return;

            var i = new UpdateStringBuilder();
            i.TableName = TableName;

            i.VALUE_ADD(c_State, (int)OnlineStatus.Logout);
            i.VALUE_ADD(c_IPEndPoint, "");
            // Matches by the endpoint's text, so every row holding that endpoint is logged out.
            i.WHERE_ADD(c_IPEndPoint, ipport.ToString());
            i.Run();
        }

        public static void SetAllLogout()
        {
            // With no WHERE clause, every user is set to Logout with an empty endpoint.
            var i = new UpdateStringBuilder();
            i.TableName = TableName;

            i.VALUE_ADD(c_State, (int)OnlineStatus.Logout);
            i.VALUE_ADD(c_IPEndPoint, "");

            i.Run();
        }

        public static void SetLogin(long accountID, IPEndPoint ipport)
        {
            var i = new UpdateStringBuilder();
            i.TableName = TableName;

            i.VALUE_ADD(c_State, (int)OnlineStatus.Login);
            // A null ipport throws here, before anything is written.
            i.VALUE_ADD(c_IPEndPoint, ipport.ToString());
            i.WHERE_ADD(c_AccountID, accountID);
            

            i.Run();
        }

        /// <summary>
        /// accountFrom的钱移动到accountTo
        /// </summary>
        /// <param name="accountFrom"></param>
        /// <param name="accountTo"></param>
        /// <param name="coinsToMove"></param>
        /// <returns></returns>
        public static bool MoveCoins(long accountFrom, long accountTo, int coinsToMove)
        {
            // A non-positive amount throws ArgumentOutOfRangeException instead of returning false.
            if (coinsToMove <= 0) throw new ArgumentOutOfRangeException("coinsToMove小于等于0了");

            var infoFrom = GetUserInfo(accountFrom);
            if (infoFrom == null) 
                return false;
            // The sender must hold at least coinsToMove. For example, moving 30 from a balance of
            // 50 leaves 20, and the receiver gains 30.
            if (infoFrom.Coins >= coinsToMove)
            {
                var infoTo = GetUserInfo(accountTo);
                if (infoTo == null) return false;

                infoTo.Coins += coinsToMove;
                infoFrom.Coins -= coinsToMove;

                // The records are written one after the other. Because of &&, the receiver's
                // record is written only if the sender's update reports success.
                return ModifyAccountInfo(infoFrom) && ModifyAccountInfo(infoTo);
            }
            return false;            
        }

        /// <summary>
        /// 充值或扣费
        /// </summary>
        /// <param name="account"></param>
        /// <param name="coinsChangement"></param>
        /// <returns></returns>
        public static bool ChangeCoins(long account, int coinsChangement)
        {
            // A zero change returns false with no query.
            if (coinsChangement == 0)
                return false;

            var accountInfo = GetUserInfo(account);
            if (accountInfo != null)
            {
                // A negative value deducts; for example, a balance of 100 with -30 stores 70.
                accountInfo.Coins += coinsChangement;
                return ModifyAccountInfo(accountInfo);
            }
            return false;
        }

        /// <summary>
        /// 找回密码
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="async"></param>
        /// <returns>返回邮箱名称</returns>
        public static string FetchPassword(long userID, bool async)
        {

            //产生新密码
            var strNewPassword = GenerateNewPassword();

            //发送邮件内容
            User account = GetUserInfo(userID);
            // strFail is returned for an unknown user or a busy mail client. On success the
            // recipient's email address is returned instead.
            string strFail = "发送失败！";

            if (account != null)
            {
                string strToName = account.ToString_AccountName();
                string strToEmailAdress = account.Email;

                string subject = "示例课堂密码找回成功！";
                // The body carries the account ID and the new password in plain text.
                string strBodyOfEmail="尊敬的用户：\r\n    您帐户ID是："+account.Account.ToString()+"\r\n    新的密码是：" + strNewPassword + "\r\n    点击这里进入网站 http://www.school.example\r\n    点击这里下载软件 http://www.school.example/Download.aspx";

                string fromName = "示例课堂客服中心";
                string fromEmail = "service@school.example";
                
                var fromAdd = new MailAddress(fromEmail, fromName, Encoding.UTF8);
                // An empty or malformed Email makes the MailAddress constructor throw before
                // anything is sent.
                var toAdd = new MailAddress(strToEmailAdress);
                var mailMsg = new MailMessage(fromAdd, toAdd);
                mailMsg.Subject = subject;
                mailMsg.SubjectEncoding = Encoding.UTF8;
                mailMsg.Body = strBodyOfEmail;
                mailMsg.BodyEncoding = Encoding.UTF8;

                // In async mode the method returns as soon as sending starts. The stored password
                // changes later in OnSendCompletedCallback, and only if the send succeeded.
                if (async)
                {
                    // _isSmtpBusy lets one send at a time use the shared SmtpClient. A request
                    // that finds it set returns strFail without sending.
                    if (!_isSmtpBusy)
                    {
                        _isSmtpBusy = true;
                        // The plaintext password and the User travel as UserState, so the callback
                        // can hash and store the password.
                        _smtp.SendAsync(mailMsg, new object[] { strNewPassword, account });
                    }
                    else
                    {
                        return strFail;
                    }
                }
                else
                {
                    if (!_isSmtpBusy)
                    {
                        _isSmtpBusy = true;
                        // The finally clears the busy flag even when Send throws. The exception
                        // then propagates and the stored password stays unchanged.
                        try { _smtp.Send(mailMsg); }
                        finally { _isSmtpBusy = false; }
                        // Only the hash from ConvertEx.ToHashString is stored; the plaintext
                        // appears only in the mail.
                        account.Password = ConvertEx.ToHashString(strNewPassword);
                        ModifyAccountInfo(account);
                    }
                    else
                    {
                        return strFail;
                    }
                }
                return strToEmailAdress;
            }
            return strFail;
        }

        /// <summary>
        /// 产生新的密码
        /// </summary>
        /// <returns></returns>
        private static string GenerateNewPassword()
        {
            // Eight random bytes form an unsigned 64-bit number, which is reduced modulo 10^12 and
            // zero-padded to 12 digits. For example, a remainder of 4071 becomes "000000004071".
            byte[] bytes = new byte[8];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }

            //12位数字
            return (BitConverter.ToUInt64(bytes, 0) % 1000000000000).ToString("D12");
        }

        private static void OnSendCompletedCallback(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {

            // UserState is the array passed to SendAsync: the plaintext password first, then the
            // User.
            object[] userArray = (object[])e.UserState;
            string strNewPassword = userArray[0] as string;
            User account = userArray[1] as User;


            // An error or a cancellation leaves the stored password unchanged; only a completed
            // send writes the new hash.
            if (e.Error != null)
            {
            }
            else if (e.Cancelled)
            {
            }
            else
            {
                account.Password = ConvertEx.ToHashString(strNewPassword);
                ModifyAccountInfo(account);
            }
            // The busy flag is cleared on every outcome, so later FetchPassword calls can send
            // again.
            _isSmtpBusy = false;

        }


        /// <summary>
        /// 从数据行生成用户信息
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        private static User AccountInfoFromDataRow(DataRow r)
        {
            // Reads every column listed below by name, so the row must come from a SELECT *; a
            // missing column makes the DataRow indexer throw.
            User info = new User();

            
            info.Account = ConvertEx.ToLong(r[c_AccountID]);
            info.Password = Convert.ToString(r[c_Password]);

            info.Address = Convert.ToString(r[c_Address]); 
            info.Birthday = ConvertEx.ToDateTime(r[c_Birthday].ToString(),DateTime.Now);
            info.Email = Convert.ToString(r[c_EMail]);
            info.MobilePhone = Convert.ToString(r[c_MobilePhone]);
            info.Name = Convert.ToString(r[c_TrueName]);
            info.NickName = Convert.ToString(r[c_UserName]);
            info.Note = Convert.ToString(r[c_Note]);
            // State is cast straight to OnlineStatus, as in GetUserOnlineStatus.
            info.OnlineStatus = (OnlineStatus)ConvertEx.ToInt(r[c_State]);
            info.IPEndPoint = ConvertEx.ToIPEndPoint(r[c_IPEndPoint].ToString());
            info.QQ = Convert.ToString(r[c_QQ]);
            
            info.Sex = Convert.ToString(r[c_Sex]);
            info.HeaderImageName = Convert.ToString(r[c_HeaderImageName]);           

            info.Coins = ConvertEx.ToInt(r[c_Coins], 0);
            info.StudyLevel = Convert.ToString(r[c_StudyLevel]);
            info.TrimAllFields();
            return info;
        }
    }
}
