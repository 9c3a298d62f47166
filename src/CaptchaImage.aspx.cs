using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;

/// <summary>
/// This draws the captcha code in Session["CaptchaImageText"] as a PNG image, never cached, so
/// that a new code shows as soon as the form asks for the image again.
/// </summary>
public partial class CaptchaImage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        using (Bitmap bitmap = new Bitmap(140, 40))
        using (Graphics g = Graphics.FromImage(bitmap))
        using (Font font = new Font(FontFamily.GenericMonospace, 20, FontStyle.Bold))
        using (MemoryStream png = new MemoryStream())
        {
            g.Clear(Color.White);
            g.DrawString(Convert.ToString(Session["CaptchaImageText"]), font, Brushes.Black, 6, 4);
            bitmap.Save(png, ImageFormat.Png);
            Response.Clear();
            Response.ContentType = "image/png";
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.BinaryWrite(png.ToArray());
            Response.End();
        }
    }
}
