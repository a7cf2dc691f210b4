/*
 * Builds a random four-character code, keeps it in session state, and sends it to the browser
 * drawn on a small GIF crossed with noise lines.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;

/// <summary>
/// 登录验证码图片：生成随机验证码存入会话 Session["CheckCode"]，由登录页比较
/// </summary>
public partial class Admins_CheckCode : System.Web.UI.Page
{
    private const string Chars = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";

    protected void Page_Load(object sender, EventArgs e)
    {
        Random random = new Random();
        string code = string.Empty;
        for (int i = 0; i < 4; i++)
        {
            code += Chars[random.Next(Chars.Length)];
        }
        // Each request replaces the stored code, so only the most recently loaded image matches.
        Session["CheckCode"] = code;

        using (Bitmap image = new Bitmap(60, 22))
        using (Graphics g = Graphics.FromImage(image))
        using (Font font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold))
        using (MemoryStream ms = new MemoryStream())
        {
            g.Clear(Color.White);
            for (int i = 0; i < 10; i++)
            {
                g.DrawLine(Pens.Silver, random.Next(60), random.Next(22), random.Next(60), random.Next(22));
            }
            g.DrawString(code, font, Brushes.DarkBlue, 2, 2);
            image.Save(ms, ImageFormat.Gif);
            // Clears any buffered output so the response body is the GIF bytes alone.
            Response.ClearContent();
            Response.ContentType = "image/gif";
            Response.BinaryWrite(ms.ToArray());
        }
    }
}
