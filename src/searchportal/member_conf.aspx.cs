using System;
using System.Text;
using System.Xml;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WebXinLib.Db;
using WebXinLib.Utils;

namespace WebApp.searchportal
{
  /// <summary>
  /// Edits the message a member sends to new subscribers. It is stored as a type plus an XML
  /// fragment.
  /// </summary>
  public class Member_Conf : MemberPage
  {
    protected HtmlForm form1;
    protected DropDownList ddMsgType;
    protected TextBox textContent;
    protected TextBox newsTitle1;
    protected TextBox newsDesc1;
    protected TextBox newsImg1;
    protected TextBox newsLink1;
    protected Button Button1;

    private string _username = "";

    protected void Page_Load(object sender, EventArgs e)
    {
      Response.Buffer = true;
      Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(-1);
      Response.Expires = 0;
      Response.CacheControl = "no-cache";
      Response.AppendHeader("Pragma", "No-Cache");

      if (!IsManager()) Response.Redirect("login.aspx");

      // The member is picked by "uid", and the config is keyed by that member's user name.
      int id = RequestUtil.getInt(Request,"uid");
      _username = ObjectFactory.Instance.GetMemberDao.GetUserName(id);
      if (!IsPostBack)
      {
          BindData();
      }
    }
    public void BindData()
    {
      DataField df = ObjectFactory.Instance.GetMemberConfDao.Get(_username);
      if (df != null)
      {
        string msgType = df.GetString("Subscribe_SendMsgType");
        string xmlContent = df.GetString("Subscribe_SendMsgText");
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.LoadXml(xmlContent);
        XmlElement xe = xmldoc.DocumentElement;
        // The fragment must match what Button1_Click writes. For "text" the root is <Content>; for
        // "news" it is <Articles> with one <item>.
        if (msgType.Equals("text")) textContent.Text = xe.InnerText;
        else if (msgType.Equals("news"))
        {
          // LoadXml drops the newline that AppendLine puts after <Articles>, so FirstChild is the
          // <item> element.
          XmlNode itemNode = xe.FirstChild;
          newsTitle1.Text = itemNode.SelectSingleNode("Title").InnerText;
          newsDesc1.Text = itemNode.SelectSingleNode("Description").InnerText;
          newsImg1.Text = itemNode.SelectSingleNode("PicUrl").InnerText;
          newsLink1.Text = itemNode.SelectSingleNode("Url").InnerText;
        }
        //设定下拉list默认值
        System.Web.UI.WebControls.ListItem li = ddMsgType.Items.FindByValue(msgType);
        if (li != null) li.Selected = true;
        // Shows the panel for the stored type once the page has loaded in the browser.
        Page.ClientScript.RegisterStartupScript(this.GetType(), "member_conf", "ShowContent('" + msgType + "');", true);
      }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
      string msgType = ddMsgType.SelectedValue;
      StringBuilder sbConfig = new StringBuilder();
      if (msgType.Equals("text"))
      {
        // Splitting "]]>" keeps the CDATA section from ending early. "a]]>b" becomes
        // "a]]]]><![CDATA[>b", which reads back as "a]]>b".
        sbConfig.Append("<Content><![CDATA[").Append(textContent.Text.Replace("]]>", "]]]]><![CDATA[>")).Append("]]></Content>");
      }
      else if (msgType.Equals("news"))
      {
        sbConfig.AppendLine("<Articles>");
        sbConfig.AppendLine("<item>");
        sbConfig.Append("<Title><![CDATA[").Append(newsTitle1.Text.Replace("]]>", "]]]]><![CDATA[>")).Append("]]></Title>");
        sbConfig.Append("<Description><![CDATA[").Append(newsDesc1.Text.Replace("]]>", "]]]]><![CDATA[>")).Append("]]></Description>");
        sbConfig.Append("<PicUrl><![CDATA[").Append(newsImg1.Text.Replace("]]>", "]]]]><![CDATA[>")).Append("]]></PicUrl>");
        sbConfig.Append("<Url><![CDATA[").Append(newsLink1.Text.Replace("]]>", "]]]]><![CDATA[>")).Append("]]></Url>");
        sbConfig.Append("</item>");
        sbConfig.AppendLine("</Articles>");
      }
      // Types other than "text" and "news" save an empty fragment.
      ObjectFactory.Instance.GetMemberConfDao.Mod(_username, msgType, sbConfig.ToString());
      Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "member_conf", "window.parent.CloseFrame();", true);
    }

    /// <summary>
    /// Switches the visible panel on the client when the type changes, without a postback.
    /// </summary>
    protected void ddMsgType_PreRender(object sender, EventArgs e)
    {
      ((System.Web.UI.WebControls.DropDownList)sender).Attributes["onchange"] = "ShowContent(this.options[this.selectedIndex].value)";
    }

  }
}
