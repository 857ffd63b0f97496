// Stand-in for the ZENLEREX business server (the real one is another program, not rebuilt here).
// HTTP side and login methods: listens on http://127.0.0.1:<port>/ only, reads a DataSet XML posted to /<Method>,
// answers GetDataServer / GetCountingRoomName / GetCoWithUser / GetCoFramework / Login from the system data
// (<dataFolder>/System.xml, made from the seed Data/System.xml) and passes Execute to the database's Store.
// Protocol: README.md, "Stand-in server data".
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Threading;

namespace ZENLEREX.Server
{
    /// <summary>
    /// 业务服务器替身：HTTP 监听、登录相关方法和 Execute 的分发。所有请求在同一把锁下处理。
    /// </summary>
    public class BusinessServer
    {
        private const string Admin = "000";

        private readonly object sync = new object();
        private readonly string seedFolder;
        private readonly string dataFolder;
        private readonly Dictionary<string, Store> stores = new Dictionary<string, Store>(StringComparer.Ordinal);
        private DataSet system;
        private DataSet seed;
        private HttpListener listener;
        private Thread thread;

        /// <summary>
        /// seedFolder：种子文件（Data/*.xml）所在目录；dataFolder：数据目录（不存在时创建）。
        /// </summary>
        public BusinessServer(string seedFolder, string dataFolder)
        {
            this.seedFolder = seedFolder;
            this.dataFolder = dataFolder;
        }

        /// <summary>
        /// 服务器程序集旁边的 Data 目录。
        /// </summary>
        public static string DefaultSeedFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(new Uri(typeof(BusinessServer).Assembly.CodeBase).LocalPath), "Data"); }
        }

        /// <summary>
        /// 读取数据并开始监听 http://127.0.0.1:port/。
        /// </summary>
        public void Start(int port)
        {
            lock (sync)
            {
                if (listener != null)
                    throw new InvalidOperationException("ZENLEREX.Server is already started.");
                Load();
                HttpListener l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + port + "/");
                l.Start();
                listener = l;
                thread = new Thread(Listen);
                thread.IsBackground = true;
                thread.Name = "ZENLEREX.Server";
                thread.Start(l);
            }
        }

        /// <summary>
        /// 停止监听。
        /// </summary>
        public void Stop()
        {
            HttpListener l;
            Thread t;
            lock (sync)
            {
                l = listener;
                t = thread;
                listener = null;
                thread = null;
            }
            if (l == null)
                return;
            l.Close();
            t.Join(5000);
        }

        #region HTTP

        private void Listen(object state)
        {
            HttpListener l = (HttpListener)state;
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = l.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(Handle, context);
            }
        }

        private void Handle(object state)
        {
            HttpListenerContext context = (HttpListenerContext)state;
            DataSet reply;
            try
            {
                DataSet request = new DataSet();
                MemoryStream body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                if (body.Length > 0)
                {
                    body.Position = 0;
                    request.ReadXml(body, XmlReadMode.ReadSchema);
                }
                string method = context.Request.Url.AbsolutePath.Trim('/');
                string dataServer = Header(context.Request, "ZENLEREX-DataServer");
                string dataBase = Header(context.Request, "ZENLEREX-DataBase");
                // 登录后客户端在每个请求中带上登录的用户，如同会话
                string user = Header(context.Request, "ZENLEREX-User");
                lock (sync)
                {
                    reply = Dispatch(method, request, dataServer, dataBase, user);
                }
            }
            catch (Exception ex)
            {
                reply = Failure("error", ex.Message);
            }

            try
            {
                MemoryStream output = new MemoryStream();
                reply.WriteXml(output, XmlWriteMode.WriteSchema);
                byte[] bytes = output.ToArray();
                context.Response.StatusCode = 200;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.OutputStream.Close();
            }
            catch (Exception)
            {
                // The client went away or the server stopped.
            }
        }

        private static string Header(HttpListenerRequest request, string name)
        {
            string value = request.Headers[name];
            return string.IsNullOrEmpty(value) ? "" : Uri.UnescapeDataString(value);
        }

        private DataSet Dispatch(string method, DataSet request, string dataServer, string dataBase, string user)
        {
            switch (method)
            {
                case "GetDataServer":
                    return GetDataServer();
                case "GetCountingRoomName":
                    return GetCountingRoomName(Parameter(request, "DataServerName"));
                case "GetCoWithUser":
                    return GetCoWithUser(Parameter(request, "UserCode"));
                case "GetCoFramework":
                    return GetCoFramework();
                case "Login":
                    return Login(request, dataServer, dataBase);
                case "Execute":
                    return Execute(request, dataServer, dataBase, user);
                default:
                    return Failure("error", "未知的方法：" + method);
            }
        }

        #endregion

        #region 登录方法

        private DataSet GetDataServer()
        {
            DataSet reply = new DataSet();
            DataTable table = NewTable("Table", "DataServerName");
            foreach (DataRow row in Rows("DataServer"))
                table.Rows.Add(Store.Text(row, "DataServerName"));
            reply.Tables.Add(table);
            return reply;
        }

        private DataSet GetCountingRoomName(string dataServer)
        {
            bool known = false;
            foreach (DataRow row in Rows("DataServer"))
                known |= Store.Text(row, "DataServerName") == dataServer;
            if (!known)
                return Failure("error", "数据服务器不存在！");

            DataSet reply = new DataSet();
            DataTable table = NewTable("HDSystem_DataBases", "DataBasesName", "CountingRoomName");
            foreach (DataRow row in Rows("DataBases"))
            {
                if (Store.Text(row, "DataServerName") == dataServer)
                    table.Rows.Add(Store.Text(row, "DataBasesName"), Store.Text(row, "CountingRoomName"));
            }
            reply.Tables.Add(table);
            return reply;
        }

        private DataSet GetCoWithUser(string userCode)
        {
            DataSet reply = new DataSet();
            DataTable companies = NewTable("Gy_Company", "CompanyID", "CompanyName");
            bool known = FindUser(userCode) != null;
            foreach (DataRow row in Rows("Gy_Company"))
            {
                string company = Store.Text(row, "CompanyID");
                if (known && (userCode == Admin || HasCompany(userCode, company)))
                    companies.Rows.Add(company, Store.Text(row, "CompanyName"));
            }
            reply.Tables.Add(companies);
            reply.Tables.Add(Users());
            return reply;
        }

        private DataSet GetCoFramework()
        {
            DataSet reply = new DataSet();
            DataTable companies = NewTable("Gy_Company", "CompanyID", "CompanyName");
            foreach (DataRow row in Rows("Gy_Company"))
                companies.Rows.Add(Store.Text(row, "CompanyID"), Store.Text(row, "CompanyName"));
            reply.Tables.Add(companies);
            reply.Tables.Add(Users());
            return reply;
        }

        private DataSet Login(DataSet request, string dataServer, string dataBase)
        {
            if (FindDataBase(dataServer, dataBase) == null)
                return Failure("database", "账套不存在！");
            string companyId = Parameter(request, "CompanyID");
            string userCode = Parameter(request, "UserCode");
            DataRow user = FindUser(userCode);
            if (user == null)
                return Failure("user", "此用户不存在！");
            if (IsStopped(user))
                return Failure("user", "此用户已停用！");
            if (Store.Text(user, "PassWord") != Parameter(request, "PassWord"))
                return Failure("password", "密码错误！");
            if (userCode != Admin && !HasCompany(userCode, companyId))
                return Failure("user", "此用户没有该公司的权限！");

            DataSet reply = new DataSet();
            DataTable userTable = NewTable("Gy_User", "UserCode", "UserName");
            userTable.Rows.Add(userCode, Store.Text(user, "UserName"));
            reply.Tables.Add(userTable);

            DataTable information = GetStore(dataBase).Table("Gy_Information.Gy_Information");
            information = information != null ? information.Copy() : NewTable("", "Name", "Value");
            information.TableName = "Gy_Information";
            reply.Tables.Add(information);

            DataTable rights = NewTable("Gy_UserRight", "RightCode");
            List<string> seen = new List<string>();
            foreach (DataTable source in new[] { system.Tables["Gy_UserRight"], seed.Tables["Gy_UserRight"] })
            {
                if (source == null)
                    continue;
                foreach (DataRow row in source.Rows)
                {
                    string right = Store.Text(row, "RightCode");
                    if (Store.Text(row, "UserCode") == userCode && !seen.Contains(right))
                    {
                        seen.Add(right);
                        rights.Rows.Add(right);
                    }
                }
            }
            reply.Tables.Add(rights);
            return reply;
        }

        #endregion

        #region Execute

        private DataSet Execute(DataSet request, string dataServer, string dataBase, string user)
        {
            DataTable operation = request.Tables["InOperation"];
            if (operation == null || operation.Rows.Count == 0)
                throw new InvalidOperationException("请求中没有 InOperation 表。");
            string objectCode = Store.Text(operation.Rows[0], "ObjectCode").Trim();
            if (objectCode == "UpdateUserPassWord")
                return UpdateUserPassWord(request);
            if (FindDataBase(dataServer, dataBase) == null)
                throw new InvalidOperationException("账套不存在！");
            return GetStore(dataBase).Execute(request, objectCode, seed.Tables["OperationMap"], user);
        }

        /// <summary>
        /// 修改密码：InParameter(UserCode, PassWord, NewPassWord)，原密码必须正确；保存到 System.xml。
        /// </summary>
        private DataSet UpdateUserPassWord(DataSet request)
        {
            DataTable parameter = request.Tables["InParameter"];
            if (parameter == null || parameter.Rows.Count == 0)
                throw new InvalidOperationException("请求中没有 InParameter 表。");
            DataRow row = parameter.Rows[0];
            DataRow user = FindUser(Store.Text(row, "UserCode"));
            if (user == null)
                return Failure("user", "此用户不存在！");
            if (Store.Text(user, "PassWord") != Store.Text(row, "PassWord"))
                return Failure("password", "原密码错误！");
            user["PassWord"] = Store.Text(row, "NewPassWord");
            SaveSystem();
            return new DataSet();
        }

        #endregion

        #region 数据

        /// <summary>
        /// 读取系统数据（首次从种子复制）和合并后的种子文件。
        /// </summary>
        private void Load()
        {
            Directory.CreateDirectory(dataFolder);
            system = new DataSet("System");
            if (File.Exists(SystemPath))
                system.ReadXml(SystemPath, XmlReadMode.ReadSchema);
            else
            {
                system.ReadXml(Path.Combine(seedFolder, "System.xml"), XmlReadMode.ReadSchema);
                SaveSystem();
            }

            seed = new DataSet("Seed");
            List<string> files = new List<string>(Directory.GetFiles(seedFolder, "*.xml"));
            files.Sort((a, b) => string.CompareOrdinal(Path.GetFileName(a), Path.GetFileName(b)));
            foreach (string file in files)
            {
                if (string.Equals(Path.GetFileName(file), "System.xml", StringComparison.OrdinalIgnoreCase))
                    continue;
                DataSet part = new DataSet();
                part.ReadXml(file, XmlReadMode.Auto);
                seed.Merge(part, false, MissingSchemaAction.Add);
            }
            stores.Clear();
        }

        private string SystemPath
        {
            get { return Path.Combine(dataFolder, "System.xml"); }
        }

        private void SaveSystem()
        {
            string temp = SystemPath + ".tmp";
            system.WriteXml(temp, XmlWriteMode.WriteSchema);
            if (File.Exists(SystemPath))
                File.Delete(SystemPath);
            File.Move(temp, SystemPath);
        }

        private Store GetStore(string dataBase)
        {
            Store store;
            if (!stores.TryGetValue(dataBase, out store))
            {
                store = Store.Open(Path.Combine(dataFolder, dataBase + ".xml"), seed);
                store.Users = system.Tables["Gy_User"];
                stores.Add(dataBase, store);
            }
            return store;
        }

        private DataRowCollection Rows(string table)
        {
            DataTable t = system.Tables[table];
            return t != null ? t.Rows : new DataTable().Rows;
        }

        /// <summary>
        /// 请求头选定的账套（数据服务器为空时不比较）。
        /// </summary>
        private DataRow FindDataBase(string dataServer, string dataBase)
        {
            if (dataBase.Length == 0)
                return null;
            foreach (DataRow row in Rows("DataBases"))
            {
                if (Store.Text(row, "DataBasesName") == dataBase
                    && (dataServer.Length == 0 || Store.Text(row, "DataServerName") == dataServer))
                    return row;
            }
            return null;
        }

        private DataRow FindUser(string userCode)
        {
            foreach (DataRow row in Rows("Gy_User"))
            {
                if (Store.Text(row, "UserCode") == userCode)
                    return row;
            }
            return null;
        }

        private bool HasCompany(string userCode, string companyId)
        {
            foreach (DataRow row in Rows("Gy_UserCompany"))
            {
                if (Store.Text(row, "UserCode") == userCode && Store.Text(row, "CompanyID") == companyId)
                    return true;
            }
            return false;
        }

        private static bool IsStopped(DataRow user)
        {
            string flag = Store.Text(user, "StopFlag").Trim();
            return flag.Equals("True", StringComparison.OrdinalIgnoreCase) || flag == "1";
        }

        /// <summary>
        /// Gy_User(UserCode, UserName, StopFlag)，StopFlag 为文本 "True"/"False"。
        /// </summary>
        private DataTable Users()
        {
            DataTable table = NewTable("Gy_User", "UserCode", "UserName", "StopFlag");
            foreach (DataRow row in Rows("Gy_User"))
                table.Rows.Add(Store.Text(row, "UserCode"), Store.Text(row, "UserName"), IsStopped(row) ? "True" : "False");
            return table;
        }

        private static string Parameter(DataSet request, string column)
        {
            DataTable table = request.Tables["Parameter"];
            return table != null && table.Rows.Count > 0 ? Store.Text(table.Rows[0], column) : "";
        }

        private static DataTable NewTable(string name, params string[] columns)
        {
            DataTable table = new DataTable(name);
            foreach (string column in columns)
                table.Columns.Add(column, typeof(string));
            return table;
        }

        private static DataSet Failure(string code, string message)
        {
            DataSet reply = new DataSet();
            DataTable table = NewTable("Exception", "Code", "Message");
            table.Rows.Add(code, message);
            reply.Tables.Add(table);
            return reply;
        }

        #endregion
    }
}
