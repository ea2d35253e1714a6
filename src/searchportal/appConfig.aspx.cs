using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;

using System.Web.Caching;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Security.Cryptography;


namespace WebApp.searchportal
{
  /// <summary>
  /// Edits the key/value entries of app.config in the site root.
  /// </summary>
  public class AppConfig : MemberPage
  {
      protected Literal liHtm;
      protected TextBox tbikey;
      protected TextBox tbAppId;
      protected TextBox tbAppSecret;
      protected TextBox tbSiteName;
      protected DropDownList ddtype;
      protected TextBox tbip;
      protected TextBox tbname;
      protected TextBox tbusername;
      protected TextBox tbpassword;
      protected TextBox tbmanageuserid;
      protected TextBox tbmanagepassword;
      protected Button Button1;

      protected void Page_Load(object sender, EventArgs e)
      {
          if (!IsManager()) Response.Redirect("login.aspx");
          if (!IsPostBack)
          {
              BindData();
          }
      }

      protected void BindData()
      {
        ListItem li = null;
        string appconfig = Server.MapPath("/app.config");
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.Load(appconfig);
        // Every child of the root must be an element with a "key" attribute. A comment or text
        // node fails the XmlElement cast in the foreach.
        XmlNodeList xnl = xmldoc.DocumentElement.ChildNodes; 
        foreach(XmlElement xe in xnl){
          switch(xe.Attributes["key"].InnerXml){
            case "token": tbikey.Text = xe.Attributes["value"].Value; break; 
            case "AppId": tbAppId.Text = xe.Attributes["value"].Value; break; 
            case "AppSecret": tbAppSecret.Text = xe.Attributes["value"].Value; break; 
            case "SiteName": tbSiteName.Text = xe.Attributes["value"].Value; break; 
            // The stored type is selected only if it matches an option. Otherwise no item is
            // marked here, and saving writes whichever option is then selected.
            case "db.type":
              {
                li = ddtype.Items.FindByValue(xe.Attributes["value"].Value);
                if (li != null) li.Selected = true;
              }break; 
            case "db.ip": tbip.Text = xe.Attributes["value"].Value; break; 
            case "db.name": tbname.Text = xe.Attributes["value"].Value; break; 
            case "db.username": tbusername.Text = xe.Attributes["value"].Value; break;
            case "db.password": tbpassword.Text = xe.Attributes["value"].Value; break;
            case "manage.userid": tbmanageuserid.Text = xe.Attributes["value"].Value; break; 
            case "manage.password": tbmanagepassword.Text = xe.Attributes["value"].Value; break;   

          }
        }
      }

      protected void Button1_Click(object sender, EventArgs e)
      {
        // The file is reloaded and only the listed keys are overwritten. Any other entries and
        // attributes are written back unchanged.
        string appconfig = Server.MapPath("/app.config");
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.Load(appconfig);
        XmlNodeList xnl = xmldoc.DocumentElement.ChildNodes;
        foreach (XmlElement xe in xnl)
        {
          switch (xe.Attributes["key"].InnerXml)
          {
            case "token": xe.Attributes["value"].Value = tbikey.Text; break;
            case "AppId": xe.Attributes["value"].Value = tbAppId.Text; break;
            case "AppSecret": xe.Attributes["value"].Value = tbAppSecret.Text; break;
            case "SiteName": xe.Attributes["value"].Value = tbSiteName.Text; break;
            case "db.type": xe.Attributes["value"].Value = ddtype.SelectedValue; break;
            case "db.ip": xe.Attributes["value"].Value = tbip.Text; break;
            case "db.name": xe.Attributes["value"].Value =  tbname.Text ; break;
            case "db.username": xe.Attributes["value"].Value=tbusername.Text; break;
            case "db.password": xe.Attributes["value"].Value=tbpassword.Text; break;
            case "manage.userid": xe.Attributes["value"].Value= tbmanageuserid.Text; break;
            case "manage.password": xe.Attributes["value"].Value= tbmanagepassword.Text; break;

          }
        }
        try
        {
          xmldoc.Save(appconfig);
          liHtm.Text = "<h2>成功修改配置参数</h2>";
        }
        catch (Exception ex)
        {
          // On failure the full exception text is shown, and the file keeps its previous contents.
          liHtm.Text = "<h2>出错了，以下是出错详细信息：</h2><p>" + ex.ToString() + "</p>";
        }
      }
  }
}
