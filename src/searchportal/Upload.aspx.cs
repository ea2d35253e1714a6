using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using WebXinLib.Utils;

namespace WebApp.searchportal
{
    /// <summary>
    /// 文件上传
    /// </summary>
    public partial class Upload : MemberPage
    {

        /// <summary>
        /// rid is the id of the parent page's input that receives the file URL. It defaults to
        /// "Photo".
        /// </summary>
        public string rid = "Photo";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsManager())
            {
                Response.Redirect("login.aspx");
            }
            if (!string.IsNullOrEmpty(Request.QueryString["rid"]))
            {
                rid = Request.QueryString["rid"];
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (this.FileUpload1.HasFile)
            {
                Boolean FileOK = false;
                String fileExt = Path.GetExtension(FileUpload1.FileName);
                // The leading dot is removed. A name with no extension gives "", which matches
                // nothing in the list.
                if (fileExt.Length > 0) fileExt = fileExt.Substring(1);
                String extension = "jpg|png|gif|bmp|swf|fla|flv|mp3|wmv|rm|rmvb|ram|avi|wma|rar|zip|doc|txt|xls";
                String[] allowedExtensions = extension.Split('|');
                for (int i = 0; i < allowedExtensions.Length; i++)
                {
                    if (string.Equals(fileExt, allowedExtensions[i], StringComparison.OrdinalIgnoreCase))
                    {
                        FileOK = true;
                        // The saved extension comes from the list, not the user's name, so case is
                        // normalized. For example, "A.JPG" is saved with ".jpg".
                        fileExt = "." + allowedExtensions[i];
                        break;
                    }
                }
                if (FileOK)
                {
                    string separator = "\\";

                    // Server.MapPath("/upload") resolves from the site root rather than the
                    // application path.
                    string rootDir = Server.MapPath("/upload") + separator;
                    FileUtil.MakeFolder(rootDir);
                    string folder = DateUtil.GetShortDateString();
              
                    string directoryPath = rootDir + separator + folder + separator;
                    FileUtil.MakeFolder(directoryPath);
                    // The file name is a time string inside a date folder. FileMode.Create
                    // overwrites any existing file with the same name.
                    string fileName = DateUtil.GetTimeNumString();
                    string fileSaveName = fileName + fileExt;
                    string path = directoryPath + fileSaveName;
                    string resultPath = "/upload/" + folder + "/" + fileSaveName;
                    StringBuilder sb = new StringBuilder();
                    sb.Append("<script language=\"javascript\">");
                    try
                    {
                        int file_size = FileUpload1.PostedFile.ContentLength;
                        // The limit is 102400 * 1024 = 104,857,600 bytes (100 MB).
                        if (file_size > 102400 * 1024)
                        {
                            sb.Append("alert(\"您上传的文件大小：" + file_size + "超出最大允许的上传文件大小：102400K\");	");
                        }
                        else
                        {

                            // The file is copied in 500-byte reads until ContentLength bytes have
                            // arrived. Read may return fewer bytes than asked, so only j bytes are
                            // written each time.
                            int step = 500;
                            int readSize = 0;
                            Byte[] buffer = new Byte[step];
                            using (FileStream fStream = new FileStream(path, FileMode.Create))
                            {
                                while (readSize < file_size)
                                {
                                    int j = FileUpload1.PostedFile.InputStream.Read(buffer, 0, step);

                                    fStream.Write(buffer, 0, j);
                                    readSize = readSize + j;
                                }
                            }

                            string url = HttpContext.Current.Request.Url.Host + HttpContext.Current.Request.ApplicationPath + resultPath;
                            url=url.Replace("//", "/");
                            // Both values are JS-encoded because they are placed inside quoted
                            // script strings. The parent page must contain an element with this
                            // id.
                            sb.Append("window.parent.document.getElementById('" + HttpUtility.JavaScriptStringEncode(rid) + "').value='http://" + HttpUtility.JavaScriptStringEncode(url) + "';");
                            sb.Append("window.parent.CloseFrame();");
                        }
                        sb.Append("</script>");
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "upload_ok", sb.ToString());
                    }
                    catch (Exception ex)
                    {
                        // Any failure while saving is shown in Label1 instead of the closing
                        // script.
                        this.Label1.Text = "发生错误：" + ex.Message;
                    }
                }
                else
                {
                    Label1.Text = "请选择正确的文件类型！";
                }
            }
            else
            {
                Label1.Text = "没有选择要上传的文件！";
            }
        }
    }
}
