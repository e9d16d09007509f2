/*
 * Static helpers for back-office pages: one writes navigation HTML into the master page, and one
 * builds a help link.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace EvreTix.BLL
{
    public class Call
    {
        /// <summary>
        /// 把导航写入母版页的BreadCrumb
        /// </summary>
        public static void SetBreadCrumb(MasterPage master, string html)
        {
            ((Literal)master.FindControl("BreadCrumb")).Text = html;
        }

        /// <summary>
        /// 帮助链接
        /// </summary>
        public static string GetHelp(int id)
        {
            // For id 7 this gives "/manage/Help.aspx?id=7", which opens in a new window.
            return "<li><a href='" + CustomerPageAction.customPath2 + "Help.aspx?id=" + id + "' target='_blank'>帮助</a></li>";
        }
    }
}
