using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebXinLib.Utils;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;

namespace WebApp.searchportal
{
    public partial class Index_Config : MemberPage
    {
        public string _tbname = "";

        protected void Page_Load(object sender, EventArgs e)
        {

            // GetFileName keeps only the last path segment, e.g. "../x" becomes "x", so the file
            // resolves to Config/x.xml. A null value returns null and is caught by the check
            // below.
            _tbname = Path.GetFileName(Request.QueryString["tbname"]);
            if (string.IsNullOrEmpty(_tbname))
            {
                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "indexconfig", "alert('表名不能为空!');history.back();", true);
                // Returning here only skips LoadXml. Control events still run after Page_Load on a
                // postback.
                return;
            }
            // Fill the boxes only on first load, so posted edits are not overwritten before
            // Button1_Click reads them.
            if (!IsPostBack)
            {
                lbTableName.Text = _tbname;
                LoadXml();
            }
        }

        public void LoadXml()
        {
            IndexConfigUtil iniConfigUtil = new IndexConfigUtil();
            IndexConfig ic = iniConfigUtil.Deserialize(Server.MapPath("Config/"+_tbname+".xml"));
            tbDbConnStr.Text = ic.DbConnStr;
            tbKeyName.Text = ic.KeyName;
            tbSqlStr.Text = ic.SqlStr;
            tbTable.Text = ic.Table;
            tbFields.Text = ic.Fields;
            

        }

        /// <summary>
        /// Rewrites the whole config file from the five boxes. Any field left blank is saved blank.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            string dbConnStr = tbDbConnStr.Text;
            string keyName = tbKeyName.Text;
            string sqlStr = tbSqlStr.Text;
            string table = tbTable.Text;
            string fields = tbFields.Text;

            //添加更改xml节点
            IndexConfigUtil iniConfigUtil = new IndexConfigUtil();
            IndexConfig iconfig = new IndexConfig();
            iconfig.DbConnStr = dbConnStr;
            iconfig.KeyName = keyName;
            iconfig.Fields = fields;
            iconfig.SqlStr = sqlStr;
            iconfig.Table = table;
            iniConfigUtil.Serialize(iconfig, Server.MapPath("Config/" + _tbname + ".xml"));

            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "indexconfig", "alert('成功更改配置!');location.href='Tables.aspx';", true);
            
        }


    }
}
