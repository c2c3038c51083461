/*
 * Produces the login captcha image. Page_Load asks for a 4-character code built from digits and
 * upper-case letters with a cryptographic random source, stores it in Session["code"] for the
 * login page to compare, and draws it into a small JPEG that is written straight into the
 * response. Each character gets its own colour and a small random offset.
 */
using System;
using System.Data;
using System.Web;
using System.Drawing;
using System.Security.Cryptography;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace sellerex
{
    public class GetCode : System.Web.UI.Page
    {
        /// <summary>
        /// 36 symbols; RndNumbers relies on this length dividing 252 evenly.
        /// </summary>
        const string chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            OutputImage(4);
        }

        private void OutputImage(int length)
        {
            string numbers = RndNumbers(length);	//生成指定长度的数字 
            Session["code"] = numbers;
            CreateImage(numbers);
        }

        private string RndNumbers(int length)
        {
            //随机数生成 
            string list = string.Empty;
            byte[] buffer = new byte[1];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                for (int i = 0; i < length; i++)
                {
                    // Bytes 252 to 255 are drawn again because 252 = 7 × 36, so keeping only
                    // 0..251 gives each of the 36 characters exactly 7 byte values and buffer[0] %
                    // 36 has no bias. Example: byte 75 gives 75 % 36 = 3, the character '3'.
                    do
                    {
                        rng.GetBytes(buffer);
                    }
                    while (buffer[0] >= 252);
                    list += chars.Substring(buffer[0] % chars.Length, 1);
                }
            }
            return list;
        }

        private Color GetColor()
        {
            //获取随意系数 
            Random rnd = new Random((int)DateTime.Now.Ticks);
            // Both generators are seeded from the clock tick count; the sleep of 0 to 49 ms moves
            // the clock so the second seed usually differs from the first, giving separate red and
            // green values.
            System.Threading.Thread.Sleep(rnd.Next(50));
            Random rndom = new Random((int)DateTime.Now.Ticks);
            int red = rnd.Next(256);
            int green = rndom.Next(256);
            // Blue tops the sum of the channels up to 400 and is then capped at 255. Example: red
            // 100 and green 50 give blue 250; red 30 and green 20 give 350, capped to 255; red 250
            // and green 200 give 0.
            int blue = (red + green > 400 ? 0 : 400 - red - green);
            blue = (blue > 255 ? 255 : blue);
            return Color.FromArgb(red, green, blue);
        }

        private void CreateImage(string numbers)
        {
            ////验证码背景输出的生成图片的大小。 
            int int_width = numbers.Length * 13 + 5;
            // 13 pixels per character plus 5 of margin, so the 4-character code gives a 57 × 20
            // image.
            Bitmap bmp = new Bitmap(int_width, 20);

            Graphics g = Graphics.FromImage(bmp);
            g.Clear(Color.White);
            System.Random rand = new Random();


            //画边框
            g.DrawRectangle(new Pen(Color.LightGray, 1), 0, 0, int_width - 1, 20 - 1);
            //输出不同颜色的字符   
            Font font = new Font("Arial", 10.0f);
            for (int i = 0; i < numbers.Length; i++)
            {
                string chrTmp = numbers.Substring(i, 1);
                SolidBrush tmpBrush = new SolidBrush(GetColor());
                // Characters start at 13-pixel steps with a jitter of 1 to 3 pixels across and
                // down.
                Point tmpPoint = new Point(i * 13 + rand.Next(3) + 1, 1 + rand.Next(3));
                g.DrawString(chrTmp, font, tmpBrush, tmpPoint);
            }

            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);

            Response.ClearContent();
            Response.ContentType = "image/jpg";
            Response.BinaryWrite(ms.ToArray());
            g.Dispose();
            bmp.Dispose();
            // Ending the response here keeps any page markup from being appended after the image
            // bytes.
            Response.End();
        }

    }
}
