using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SearchControls
{
    /// <summary>
    /// 分页控件：点击页码时引发 Command，CommandArgument 为页码
    /// </summary>
    public class Pager : WebControl, IPostBackEventHandler
    {
        public event CommandEventHandler Command;

        public int PageSize
        {
            get { return ViewState["PageSize"] == null ? 10 : (int)ViewState["PageSize"]; }
            set { ViewState["PageSize"] = value; }
        }

        /// <summary>
        /// 当前页，从 1 开始；未选页时为 0
        /// </summary>
        public int CurrentIndex
        {
            get { return ViewState["CurrentIndex"] == null ? 0 : (int)ViewState["CurrentIndex"]; }
            set { ViewState["CurrentIndex"] = value; }
        }

        public int ItemCount
        {
            get { return ViewState["ItemCount"] == null ? 0 : (int)ViewState["ItemCount"]; }
            set { ViewState["ItemCount"] = value; }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            // Ceiling division: 25 items at 10 per page give (25 + 9) / 10 = 3 pages. With no
            // items one page is still shown.
            int pages = Math.Max(1, (ItemCount + PageSize - 1) / PageSize);
            // CurrentIndex 0 means no page is chosen yet, and page 1 is then shown as current.
            int current = Math.Max(1, CurrentIndex);
            writer.Write("共 " + ItemCount + " 条 ");
            for (int i = 1; i <= pages; i++)
            {
                if (i == current)
                {
                    writer.Write(" <b>" + i + "</b>");
                }
                else
                {
                    // The postback argument is the page number as text. It reaches handlers
                    // unchanged as the CommandArgument.
                    writer.Write(" <a href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString()) + "\">" + i + "</a>");
                }
            }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            if (Command != null)
            {
                // CommandName is always "Page". The argument is passed on without being parsed or
                // range-checked.
                Command(this, new CommandEventArgs("Page", eventArgument));
            }
        }
    }
}
