using System;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;

namespace DrabeTra
{
    /// <summary>
    /// 上传图片：检查类型和大小，以新文件名保存
    /// </summary>
    public class UploadFilePic
    {
        public string _dirUrl;
        public string _weburl;
        public string _PicType;
        public int FileLength;
        public string _NewFileName;

        public void UploadPic(FileUpload file)
        {
            string ext = Path.GetExtension(file.FileName).TrimStart('.').ToLower();
            if (Array.IndexOf(_PicType.Split('|'), ext) < 0)
            {
                DrabeTra_fc.Show_Msg("图片只支持－－－" + _PicType);
            }
            if (file.PostedFile.ContentLength > FileLength * 1024)
            {
                DrabeTra_fc.Show_Msg("图片不能大于" + FileLength + "K");
            }
            string name = DateTime.Now.ToString("yyyyMMddHHmmssfff") + new Random().Next(1000, 9999) + "." + ext;
            file.PostedFile.SaveAs(HttpContext.Current.Server.MapPath("~") + _dirUrl + name);
            _NewFileName = _weburl + name;
        }
    }
}
