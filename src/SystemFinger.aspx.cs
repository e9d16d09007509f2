/*
 * Shows a read-only summary of the web server and the current process. On the first load only, it
 * fills each label from one source: request data, server variables, Environment, the registry, the
 * file system, the garbage collector, the current Process or session state. The breadcrumb is set
 * on every request.
 */
using System;
using System.Data;
using EvreTix.BLL;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
public partial class manage_Common_SystemFinger : CustomerPageAction
{
    #region 执行
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            #region 计算
            // Reading AbsoluteUri throws NullReferenceException when the request has no referring
            // page, so a request opened directly goes to WriteErrMsg. The referrer value itself is
            // not kept.
            try
            {
                string referrer = Request.UrlReferrer.AbsoluteUri;
            }
            catch (System.NullReferenceException)
            {

                EvreTix.Common.function.WriteErrMsg("<li>错误的Url或非法的请求！</li>", "");
            }
            lbServerName.Text = "http://" + System.Web.HttpContext.Current.Request.Url.Host + System.Web.HttpContext.Current.Request.ApplicationPath;
            lbIp.Text = Request.ServerVariables["LOCAL_ADDR"];
            lbDomain.Text = Request.ServerVariables["SERVER_NAME"].ToString();//站点域
            lbPort.Text = Request.ServerVariables["Server_Port"].ToString();//服务器端口
            lbIISVer.Text = Request.ServerVariables["Server_SoftWare"].ToString();//IIS版本
            lbPhPath.Text = Request.PhysicalApplicationPath;//站点的物理路径
            lbOperat.Text = Environment.OSVersion.ToString();//操作系统
            lbSystemPath.Text = Environment.SystemDirectory.ToString();//系统目录
            lbTimeOut.Text = (Server.ScriptTimeout).ToString() + "秒";//解析超时
            lbLan.Text = System.Globalization.CultureInfo.InstalledUICulture.EnglishName;//系统语言
            lbAspnetVer.Text = Environment.Version.Major + "." + Environment.Version.Minor + "." + Environment.Version.Build + "." + Environment.Version.Revision;//.net版本
            lbCurrentTime.Text = DateTime.Now.ToString();//系统当前时间
            // If the key or its "IE" value is absent, the text "未检测到" is shown.
            using (RegistryKey ieKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Version Vector"))
            {
                lbIEVer.Text = ieKey == null ? "未检测到" : ieKey.GetValue("IE", "未检测到").ToString();//IE版本
            }
            // TickCount counts milliseconds since the system started, and integer division cuts it
            // down to whole minutes. For example, 7,380,000 ms becomes 7,380 s, which becomes 123
            // minutes.
            lbServerLastStartToNow.Text = (Environment.TickCount / 1000 / 60).ToString() + "分钟";//服务器上次启动至今

            //逻辑盘
            string[] LogicDrivers = Directory.GetLogicalDrives();
            // Drive names are joined with no separator, for example "C:\D:\".
            for (int i = 0; i < LogicDrivers.Length; i++)
            {
                lbLogicDriver.Text += LogicDrivers[i];
            }

            lbCpuNum.Text = Environment.GetEnvironmentVariable("NUMBER_OF_PROCESSORS").ToString();//cpu个数
            lbCpuType.Text = Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER").ToString();//cpu类型
            // Integer division gives whole megabytes here, while the next two lines divide by
            // 1048576.0 and show two decimals.
            lbMemory.Text = (Environment.WorkingSet / 1048576).ToString() + "M";
            lbMemoryPro.Text = (GC.GetTotalMemory(false) / 1048576.0).ToString("N2") + "M";//程序占用内存
            lbMemoryNet.Text = (Process.GetCurrentProcess().WorkingSet64 / 1048576.0).ToString("N2") + "M";//占用内存
            lbCpuNet.Text = Process.GetCurrentProcess().TotalProcessorTime.TotalSeconds.ToString("N0");//cpu占用时间
            // Count is the number of items stored in the current user's session state.
            lbSessionNum.Text = (Session.Contents.Count).ToString();//当前Session总数
            lbSession.Text = Session.Contents.SessionID;//本人SessionID
            lbUser.Text = Environment.UserName;//用户名
            #endregion
        }
        // This runs on every request, postbacks included, while the labels above are filled only
        // on the first load.
        Call.SetBreadCrumb(Master, "<li><a href='" + CustomerPageAction.customPath2 + "I/Main.aspx'>工作台</a></li><li><a href='"+CustomerPageAction.customPath2+ "I/DatalistProfile.aspx'>扩展功能</a></li> <li><a href='" + CustomerPageAction.customPath2 + "I/RunSql.aspx'>开发中心</a></li><li><a href=\'SystemFinger.aspx\'>服务器信息总览</a></li>" + Call.GetHelp(72));
    }

    #endregion
}
