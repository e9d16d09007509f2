namespace EvreTix.BLL
{
    /// <summary>
    /// 后台页面的基类
    /// </summary>
    public class CustomerPageAction : System.Web.UI.Page
    {
        /// <summary>
        /// 后台目录，导航链接由此开始
        /// </summary>
        public static string customPath2 = "/manage/";
    }
}
