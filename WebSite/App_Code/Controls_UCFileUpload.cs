/*
 * Saves an image posted through the button under a timestamped name in the uploadfiles folder and
 * can also write a reduced JPEG copy. The resulting relative URLs are kept in view state so they
 * survive postbacks. btn_Upload_Click runs MakeThumbnail, which checks the MIME type and extension
 * and saves the original. When Type is UploadMaxAndMinPic it also calls the three-argument
 * overload for the small copy. It then swaps the stored URLs through UpdatePicPath, which deletes
 * the file the old URL pointed to, and writes the outcome as HTML into lbl_Result. Static helpers
 * draw a text or image watermark into a file and put the result back under the original name.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using OBNERIO.Common;
using System.Text;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

public class Controls_UCFileUpload : System.Web.UI.UserControl
{
    protected FileUpload FileUpload1;
    protected Button btn_Upload;
    protected Label lbl_Result;

    #region ==枚举==

    /// <summary>
    /// Only UploadMaxAndMinPic changes what MakeThumbnail does. The other two values both save just
    /// the posted file, and both still require an image type.
    /// </summary>
    public enum UploadType
    {
        /// <summary>
        /// 上传图片最大图和最小图
        /// </summary>
        UploadMaxAndMinPic,

        /// <summary>
        /// 只上传图片最大图
        /// </summary>
        UploadMax,

        /// <summary>
        /// 上传文件
        /// </summary>
        UploadFile
    }

    #endregion

    #region ==属性==

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)(this.Context.Profile);
        }
    }

    protected new HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    public UploadType Type { get; set; }

    /// <summary>
    /// Width and Height are copied onto FileUpload1 in Page_Load, with defaults of 200 by 22.
    /// </summary>
    private int _Width = 200;
    public int Width
    {
        set { this._Width = value; }
        get { return this._Width; }
    }

    private int _Height = 22;
    public int Height
    {
        set { this._Height = value; }
        get { return this._Height; }
    }

    /// <summary>
    /// Kept in view state so the URL persists across postbacks; returns an empty string when
    /// nothing has been stored.
    /// </summary>
    private string _MaxPicUrl = string.Empty;
    public string MaxPicUrl
    {
        get
        {
            object obj = ViewState["MaxPicUrl"];
            return (obj == null) ? string.Empty : (string)obj;
        }
        set
        {
            ViewState["MaxPicUrl"] = value;
        }
    }

    /// <summary>
    /// Same view-state storage as MaxPicUrl, under its own key.
    /// </summary>
    private string _MinPicUrl = string.Empty;
    public string MinPicUrl
    {
        get
        {
            object obj = ViewState["MinPicUrl"];
            return (obj == null) ? string.Empty : (string)obj;
        }
        set
        {
            ViewState["MinPicUrl"] = value;
        }
    }

    private string _CssClass = string.Empty;
    public string CssClass
    {
        set { _CssClass = value; }
        get { return _CssClass; }
    }

    #endregion

    #region ==生命周期==

    protected void Page_Load(object sender, EventArgs e)
    {
        FileUpload1.Width = Width;
        FileUpload1.Height = Height;
        FileUpload1.CssClass = CssClass;
    }

    protected void btn_Upload_Click(object sender, EventArgs e)
    {
        MakeThumbnail();
    }

    #endregion

    #region ==方法== 

    /// <summary>
    /// 上传文件
    /// </summary>
    public void MakeThumbnail()
    {
        // Clears and shows the label first, so every path ends with the text built in sbErr. If no
        // file was posted, the label ends up empty.
        lbl_Result.Text = "";
        lbl_Result.Visible = true;
        StringBuilder sbErr = new StringBuilder();
        try
        {
            string path = "uploadfiles";
            // Stored names have one-second resolution, so two uploads in the same second map to
            // the same path.
            string FileName = DateTime.Now.ToString("yyyyMMddHHmmss");
            // These locals shadow the properties of the same name; the properties are written
            // through this. further down.
            string MaxPicUrl = ""; string MinPicUrl = "";
            if (FileUpload1.HasFile)
            {
                string filetype = FileUpload1.PostedFile.ContentType;//获取上传文件类型
                string fileExt = Path.GetExtension(FileUpload1.PostedFile.FileName).TrimStart('.').ToLowerInvariant();//上传文件后缀名
                // Both the browser-reported MIME type and the extension must be in the image
                // lists. For example, a .png file, or a .jpg sent as image/png, is rejected.
                if ((filetype == "image/bmp" || filetype == "image/gif" || filetype == "image/jpeg" || filetype == "image/pjpeg")
                    && (fileExt == "bmp" || fileExt == "gif" || fileExt == "jpg" || fileExt == "jpeg"))
                {
                    //如果不存在上传路径的话
                    if (!File.Exists(Server.MapPath("..\\" + path + "\\" + FileUpload1.FileName)))
                    {
                        // The extension is the text after the last dot of the posted name with its
                        // case kept, e.g. photo.JPG gives JPG.
                        string name = FileUpload1.PostedFile.FileName;
                        string[] str = name.Split('.');
                        string ex = str[str.Length - 1];//后缀名
                        #region 生成相关图片路径
                        MaxPicUrl = path + "/" + FileName + "." + ex;//最大图
                        // Server.MapPath resolves these paths one folder above the current
                        // request's folder.
                        string MaxPath = Server.MapPath("..\\" + path + "\\" + FileName + "." + ex);
                        // The thumbnail always gets a _min suffix and a .jpeg extension, so it
                        // never collides with the original, even when the original is itself
                        // .jpeg.
                        MinPicUrl = path + "/" + FileName + "_min." + "jpeg";//最小图（与 .jpeg 最大图不同名）
                        string MinPath = Server.MapPath("..\\" + path + "\\" + FileName + "_min." + "jpeg");
                        #endregion
                        //保存最大图　　　　　
                        FileUpload1.SaveAs(MaxPath);
                        // With iSize 3, each side of an image larger than 200 pixels in either
                        // dimension is divided by 3.
                        if (Type == UploadType.UploadMaxAndMinPic)
                        {
                            //保存最小图
                            int iSize = 3;
                            MakeThumbnail(MaxPath, MinPath, iSize);
                        }

                        #region 更新图片地址
                        // The new name differs from the stored one, so UpdatePicPath deletes the
                        // file this control uploaded last time and returns the new URL.
                        this.MaxPicUrl = UpdatePicPath(MaxPicUrl, this.MaxPicUrl);
                        // In the other modes MinPicUrl keeps whatever value it had before.
                        if (Type == UploadType.UploadMaxAndMinPic)
                        {
                            this.MinPicUrl = UpdatePicPath(MinPicUrl, this.MinPicUrl);
                        }
                        #endregion

                        sbErr.Append("<span style=\"Color:red;\">上传成功！</span>");
                    }
                    else
                    {
                        // The link uses the client file name, which is the name the existence
                        // check looked up.
                        sbErr.Append("<span style=\"Color:red;\">文件 【<a href=../" + path + "/" + FileUpload1.FileName + " target=\"_blank\">" + FileUpload1.FileName + "</a>】 已存在！</span>");
                    }
                }
                else
                {
                    sbErr.Append("只支持上传 <span style=\"Color:red;\">bmp、gif、jpg</span> 格式的图片");
                }
            }
        }
        catch (Exception ex)
        {
            // The user sees only a generic message; the exception text goes to the log.
            sbErr.Append("上传失败");
            LogClass.Add(LogClass.LogType.EVENT, ex.ToString(), "MakeThumbnail");
        }
        lbl_Result.Text = sbErr.ToString();
    }

    /// <summary>
    /// 生成上传图片缩略图
    /// </summary>
    /// <param name="picPath">原图地址</param>
    /// <param name="reSizePicPath">缩略图地址</param>
    /// <param name="iSize">比例</param>
    public void MakeThumbnail(string picPath, string reSizePicPath, int iSize)
    {
        //原始图片

        Bitmap bitmap = new Bitmap(picPath);
        int width;
        int height;
        // Example with iSize 3: a 900x600 source becomes 300x200, and a 601x100 source becomes
        // 200x33 because of integer division. A 180x150 source is copied at full size, since
        // neither side is over 200.
        if (bitmap.Width > 200 || bitmap.Height > 200)
        {
            //设置缩略图比例        
            width = bitmap.Width / iSize;
            height = bitmap.Height / iSize;
        }
        else
        {
            width = bitmap.Width;
            height = bitmap.Height;
        }
        // The result is always encoded as JPEG, whatever extension reSizePicPath has.
        Bitmap reSizePic = new Bitmap(width, height);
        Graphics g = Graphics.FromImage(reSizePic);
        g.InterpolationMode = InterpolationMode.High;
        g.SmoothingMode = SmoothingMode.HighQuality;
        g.CompositingQuality = CompositingQuality.HighQuality;
        g.SmoothingMode = SmoothingMode.AntiAlias;
        g.DrawImage(bitmap, new Rectangle(0, 0, width, height), new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
        reSizePic.Save(reSizePicPath, ImageFormat.Jpeg);
        g.Dispose();
        reSizePic.Dispose();
        bitmap.Dispose();
    }

    /// <summary>
    /// 更新图片地址
    /// </summary>
    /// <param name="newUrl"></param>
    /// <param name="oldUrl"></param>
    /// <returns></returns>
    private string UpdatePicPath(string newUrl, string oldUrl)
    {
        // Equal URLs leave both files alone. Otherwise the old URL is mapped relative to the
        // parent folder, that file is deleted if it exists, and the new URL becomes the stored
        // value.
        if (!(newUrl.Equals(oldUrl)))
        {
            string OldPath = Server.MapPath("../" + oldUrl);
            if (File.Exists(OldPath))
            {
                File.Delete(OldPath);
            }
            return newUrl;
        }
        return oldUrl;
    }

    /// <summary>
    /// 复制图片
    /// </summary>
    /// <param name="Path"></param>
    /// <param name="Path_sy"></param>
    private static void CopyPic(string Path, string Path_sy)
    {
        // Replaces Path with a copy of Path_sy and then removes Path_sy, so the processed image
        // ends up under the original name and the intermediate file is gone.
        if (File.Exists(Path))
        {
            File.Delete(Path);
        }
        File.Copy(Path_sy, Path);
        File.Delete(Path_sy);
    }

    /// <summary>
    /// 加文字水印
    /// </summary>
    /// <param name="Path">原文件地址</param>
    /// <param name="Path_sy">加了水印的文件地址</param>
    public static void AddWater(string Path, string Path_sy)
    {
        // Draws fixed red 16-point Verdana text at offset (50,0) and saves the result to Path_sy.
        // The image is disposed before CopyPic, because Image.FromFile keeps the source file
        // locked until disposal and CopyPic deletes that file.
        string addText = "示例商贸";
        System.Drawing.Image image = System.Drawing.Image.FromFile(Path);
        Graphics g = Graphics.FromImage(image);
        g.DrawImage(image, 0, 0, image.Width, image.Height);
        System.Drawing.Font f = new System.Drawing.Font("Verdana", 16);
        System.Drawing.Brush b = new System.Drawing.SolidBrush(System.Drawing.Color.Red);
        g.DrawString(addText, f, b, 50, 0);
        g.Dispose();

        image.Save(Path_sy);
        image.Dispose();
        CopyPic(Path, Path_sy);
    }

    /// <summary>
    /// 加图片水印
    /// </summary>
    /// <param name="Path">原文件地址</param>
    /// <param name="Path_syp">加水印的文件地址</param>
    /// <param name="Path_sypf">水印文件地址</param>
    public static void AddWaterPic(string Path, string Path_syp, string Path_sypf)
    {
        System.Drawing.Image image = System.Drawing.Image.FromFile(Path);
        System.Drawing.Image copyImage = System.Drawing.Image.FromFile(Path_sypf);
        Graphics g = Graphics.FromImage(image);
        // Anchors the mark at the bottom-right corner; e.g. an 800x600 image with a 100x50 mark
        // draws it at (700,550).
        Rectangle r = new Rectangle(image.Width - copyImage.Width, image.Height - copyImage.Height, copyImage.Width, copyImage.Height);
        g.DrawImage(copyImage, r, 0, 0, copyImage.Width, copyImage.Height, GraphicsUnit.Pixel);
        g.Dispose();

        image.Save(Path_syp);
        image.Dispose();
        CopyPic(Path, Path_syp);
    }
    #endregion
}
