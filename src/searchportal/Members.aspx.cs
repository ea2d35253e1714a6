using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebXinLib.Utils;

namespace WebApp.searchportal
{
    /// <summary>
    /// 网站会员管理
    /// </summary>
    public partial class Members : MemberPage
    {
      
        #region ...

        /// <summary>
        /// -1 means no lock filter. It changes only when islock is present in the query.
        /// </summary>
        private int _lock =-1;


        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsManager())
            {
                Response.Redirect("login.aspx");
            }
            // islock is parsed only when present and non-empty, so an absent value keeps -1.
            if (!string.IsNullOrEmpty(Request.QueryString["islock"]))
            {
                _lock = RequestUtil.getInt(Request, "islock");
            }
            if (!IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            BindList();
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindList()
        {
            // The query and bind are timed in ticks of 100 ns. For example, 12,345,678 ticks is
            // 1.2345678 s, which shows as "1.23".
            long bdate = DateTime.Now.Ticks;
            int currentPage = RequestUtil.getInt(Request, "CurrentPage");
            // The query-string page is clamped to at least 1. A pager index set by a postback
            // takes priority over it.
            currentPage = currentPage < 1 ? 1 : currentPage;
            if (Pager1.CurrentIndex > 0)
            {
                currentPage = Pager1.CurrentIndex;
            }
            int psize = Pager1.PageSize;
            string key = tbKey.Text;
            RepeatList.DataSource = ObjectFactory.Instance.GetMemberDao.GetDataTable(_lock,key, currentPage, psize);
            // The list and the count use the same lock filter and search text, so the pager's
            // total matches the rows shown.
            Pager1.ItemCount = ObjectFactory.Instance.GetMemberDao.GetCount(_lock, key);
            this.RepeatList.DataBind();
            long edate = DateTime.Now.Ticks - bdate;
            TimeSpan ts1 = new TimeSpan(edate);

            this.LbUserTime.Text = String.Format("{0:#0.00}", ts1.TotalSeconds) + "秒 &nbsp; <a href=\"http://www.vendor.example/portal/\" style=\"color:blue;\" target=\"_blank\">平台技术支持</a>";
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Delete_Load(object sender, EventArgs e)
        {
            LinkButton bt;
            bt = (LinkButton)sender;
            // The browser confirm returns false on cancel, which stops the delete postback.
            bt.Attributes["onclick"] = "return confirm('确定删除吗?')";
        }
        /// <summary>
        /// 列表操作
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public void RepeatList_ItemCommand(Object source, RepeaterCommandEventArgs e)
        {
            int id;
            switch (e.CommandName)
            {
                case "edit":
                    // CommandArgument is appended to the URL as the id without being parsed.
                    Response.Redirect("Member_Edit.aspx?id=" + e.CommandArgument);
                    break;
                case "delete":
                    // Convert.ToInt32 throws if CommandArgument is not numeric.
                    id = Convert.ToInt32(e.CommandArgument);
                    ObjectFactory.Instance.GetMemberDao.Delete(id);
                    BindData();
                    break;
            }
        }

        /// <summary>
        /// 翻页事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void pager_Command(Object sender, CommandEventArgs e)
        {
            // The chosen index is stored on the pager first, because BindList reads
            // Pager1.CurrentIndex.
            int currentPageIndex = Convert.ToInt32(e.CommandArgument);
            Pager1.CurrentIndex = currentPageIndex;
            BindData();
        }


        


        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnSelect_Click(object sender, EventArgs e)
        {

            // Each row's box is inverted rather than all being set. A second click restores the
            // previous state.
            for (int i = 0; i < RepeatList.Items.Count; i++)
            {
                RepeaterItem item = RepeatList.Items[i];
                CheckBox ChkId = (CheckBox)item.FindControl("ChkId");

                if (ChkId.Checked)
                {
                    ChkId.Checked = false;
                }
                else
                {
                    ChkId.Checked = true;
                }
            }
        }
        /// <summary>
        /// 执行操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnRun_Click(object sender, EventArgs e)
        {
            // Index 0 counts as "no action chosen", so nothing runs and nothing is rebound.
            if (BatRunType.SelectedIndex > 0)
            {
                string oper = BatRunType.SelectedValue;
                switch (oper)
                {
                    case "delete":
                        for (int i = 0; i < RepeatList.Items.Count; i++)
                        {
                            RepeaterItem item = RepeatList.Items[i];
                            CheckBox ChkId = (CheckBox)item.FindControl("ChkId");
                            // The hidden ChkTxt box holds the row id that each action uses.
                            TextBox ChkTxt = (TextBox)item.FindControl("ChkTxt");
                            if (ChkId.Checked)
                            {
                                ObjectFactory.Instance.GetMemberDao.Delete(Convert.ToInt32(ChkTxt.Text));
                            }
                        }
                        break;
                    case "lock":
                        for (int i = 0; i < RepeatList.Items.Count; i++)
                        {
                            RepeaterItem item = RepeatList.Items[i];
                            CheckBox ChkId = (CheckBox)item.FindControl("ChkId");
                            TextBox ChkTxt = (TextBox)item.FindControl("ChkTxt");
                            if (ChkId.Checked)
                            {
                                // LockSet is called with 1 here to lock the chosen rows, and with
                                // 0 under "unlock".
                                ObjectFactory.Instance.GetMemberDao.LockSet(Convert.ToInt32(ChkTxt.Text), 1);
                            }
                        }
                        break;
                    case "unlock":
                        for (int i = 0; i < RepeatList.Items.Count; i++)
                        {
                            RepeaterItem item = RepeatList.Items[i];
                            CheckBox ChkId = (CheckBox)item.FindControl("ChkId");
                            TextBox ChkTxt = (TextBox)item.FindControl("ChkTxt");
                            if (ChkId.Checked)
                            {
                                ObjectFactory.Instance.GetMemberDao.LockSet(Convert.ToInt32(ChkTxt.Text), 0);
                            }
                        }
                        break;
                }
                // The list is rebound after any batch action so the rows reflect the new state.
                BindData();

            }
        }

        /// <summary>
        /// 查询信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button2_Click(object sender, EventArgs e)
        {
            BindList();
        }

        #endregion
    }
}
