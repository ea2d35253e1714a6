<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MsgDesign.aspx.cs" Inherits="WebApp.searchportal.MsgDesign" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>消息设计</title>
    <script type="text/javascript" src="/searchportal/portal.js"></script>
    <script type="text/javascript">
        // 生成 WeiXin.aspx 回复所用的 XML 片段，填入打开本页的窗口的 textContent
        function cdata(tag, id) {
            return '<' + tag + '><![CDATA[' + document.getElementById(id).value + ']]></' + tag + '>';
        }
        function Design() {
            var xml;
            if (document.getElementById('msgType').value == 'news') {
                xml = '<ArticleCount>1</ArticleCount><Articles><item>' + cdata('Title', 'newsTitle') + cdata('Description', 'newsDesc')
                    + cdata('PicUrl', 'newsImg') + cdata('Url', 'newsLink') + '</item></Articles>';
            } else {
                xml = cdata('Content', 'content');
            }
            window.parent.document.getElementById('textContent').value = xml;
            window.parent.CloseFrame();
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <p>类型
        <select id="msgType" onchange="ShowContent(this.value)">
            <option value="text">文本</option>
            <option value="news">图文</option>
        </select></p>
    <div id="textFields"><p>内容<br /><textarea id="content" rows="6" cols="60"></textarea></p></div>
    <div id="newsFields" style="display:none">
        <p>标题 <input id="newsTitle" size="50" /></p>
        <p>描述 <input id="newsDesc" size="50" /></p>
        <p>图片 <input id="newsImg" size="50" /> <a href="javascript:OpenFrame('Upload.aspx?rid=newsImg')">上传</a></p>
        <p>链接 <input id="newsLink" size="50" /></p>
    </div>
    <input type="button" value="确定" onclick="Design()" />
    </form>
</body>
</html>
