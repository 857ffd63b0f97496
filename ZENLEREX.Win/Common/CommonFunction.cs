/*
 * Static helpers shared by the forms. They load embedded icons and bitmaps, check permissions and
 * round values using the login state in StaticVariable, search nested controls by name, and
 * convert Chinese text to pinyin initials through GB2312 code ranges. Permission and registration
 * checks can report failure through MessageWindow. Nothing here holds state of its own, so results
 * depend on login having filled StaticVariable first.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ZENLEREX.Win.Common
{
    /// <summary>
    /// 公共函数
    /// </summary>
    public class CommonFunction
    {
        #region 资源
        /// <summary>
        /// 读取程序集中嵌入的图标,没有时返回null
        /// </summary>
        public static Icon LoadIcon(Type type, string sResourceName)
        {
            Stream s = type.Assembly.GetManifestResourceStream(sResourceName);
            // A missing resource name yields null rather than an exception, so callers must check
            // the result.
            if (s == null) return null;
            return new Icon(s);
        }
        /// <summary>
        /// 读取程序集中嵌入的位图;bTransparent为true时以pTransparent处的颜色为透明色
        /// </summary>
        public static Bitmap LoadBitmap(Type type, string sResourceName, bool bTransparent, Point pTransparent)
        {
            Stream s = type.Assembly.GetManifestResourceStream(sResourceName);
            if (s == null) return null;
            Bitmap bmp = new Bitmap(s);
            // The point is only checked against width and height; the color found there is made
            // transparent everywhere in the image.
            if (bTransparent && pTransparent.X < bmp.Width && pTransparent.Y < bmp.Height)
                bmp.MakeTransparent(bmp.GetPixel(pTransparent.X, pTransparent.Y));
            return bmp;
        }
        #endregion

        #region 注册
        /// <summary>
        /// 用StaticVariable.Key解开注册信息,得到使用权单位。
        /// 注册信息只能用厂商的密钥解开,本程序不带此密钥,所以返回空
        /// </summary>
        public static string Decrypto(bool bShowMessage)
        {
            // Every path returns an empty string; the message box appears only when the
            // registration info and key are both non-empty and bShowMessage is true.
            if (StaticVariable.RegistrationInfo == string.Empty || StaticVariable.Key == string.Empty) return string.Empty;
            if (bShowMessage)
                MessageWindow.Show("注册信息无效！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return string.Empty;
        }
        #endregion

        #region 权限
        /// <summary>
        /// 检查当前用户是否有该权限,没有时提示
        /// </summary>
        public static bool Security(string sRightCode)
        {
            return Security(sRightCode, true);
        }
        /// <summary>
        /// 检查当前用户是否有该权限;系统管理员000拥有全部权限
        /// </summary>
        public static bool Security(string sRightCode, bool bShowMessage)
        {
            // User code 000 bypasses the right table entirely, even when dtUserRight is null.
            if (StaticVariable.OperationUserCode == "000") return true;
            if (StaticVariable.dtUserRight != null)
            {
                foreach (DataRow dr in StaticVariable.dtUserRight.Rows)
                {
                    // Stored codes are trimmed before comparing but sRightCode is not, so it must
                    // be passed without padding; the comparison is case-sensitive.
                    if (dr["RightCode"].ToString().Trim() == sRightCode) return true;
                }
            }
            if (bShowMessage)
                MessageWindow.Show("您没有此操作的权限！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return false;
        }
        #endregion

        #region 控件
        /// <summary>
        /// 按名称查找子控件(含各级子控件),没有时返回null
        /// </summary>
        public static Control FindControl(Control parent, string sName)
        {
            if (parent == null || sName == null) return null;
            foreach (Control c in parent.Controls)
            {
                if (c.Name == sName) return c;
            }
            // Direct children are all checked before any descent, so a same-named direct child
            // wins over a deeper control; below that the search goes depth-first in Controls
            // order.
            foreach (Control c in parent.Controls)
            {
                Control found = FindControl(c, sName);
                if (found != null) return found;
            }
            return null;
        }
        #endregion

        #region 精度
        /// <summary>
        /// 按金额小数位数舍入
        /// </summary>
        public static decimal MoneyDeci(decimal dValue)
        {
            // Midpoints round away from zero: with 2 money digits, 2.345 becomes 2.35 and -2.345
            // becomes -2.35, where the default banker's rounding would give 2.34.
            return Math.Round(dValue, StaticVariable.MoneyDecimalDigits, MidpointRounding.AwayFromZero);
        }
        /// <summary>
        /// 按数量小数位数舍入
        /// </summary>
        public static decimal NumberDeci(decimal dValue)
        {
            return Math.Round(dValue, StaticVariable.NumberDecimalDigits, MidpointRounding.AwayFromZero);
        }
        /// <summary>
        /// 按单价小数位数舍入
        /// </summary>
        public static decimal UnitPriceDeci(decimal dValue)
        {
            return Math.Round(dValue, StaticVariable.UnitPriceDecimalDigits, MidpointRounding.AwayFromZero);
        }
        #endregion

        #region 拼音
        /// <summary>
        /// GB2312一级汉字按拼音排列,各声母的第一个汉字的区位码
        /// </summary>
        private static readonly int[] iLetterCode = { 0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC,
            0xC2E8, 0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA };
        /// <summary>
        /// Holds 23 letters against 24 boundaries. Letter i covers codes from iLetterCode[i] up to
        /// but excluding iLetterCode[i+1], so the last entry only closes the final range.
        /// </summary>
        private const string sLetter = "ABCDEFGHJKLMNOPQRSTWXYZ";
        /// <summary>
        /// 取汉字的拼音首字母,其他字符不变
        /// </summary>
        public static string GetFirstLetter(string sText)
        {
            Encoding gb = Encoding.GetEncoding(936);
            StringBuilder sb = new StringBuilder();
            foreach (char c in sText)
            {
                byte[] b = gb.GetBytes(c.ToString());
                // Characters that encode to a single byte, such as ASCII, are copied unchanged.
                if (b.Length < 2)
                {
                    sb.Append(c);
                    continue;
                }
                // The two GB bytes form a big-endian code; for example, bytes 0xC1 and 0x32 give
                // 0xC1*256+0x32 = 0xC132.
                int iCode = b[0] * 256 + b[1];
                char cLetter = c;
                for (int i = 0; i < sLetter.Length; i++)
                {
                    // A code outside every range, including one at or past the last boundary,
                    // keeps the original character.
                    if (iCode >= iLetterCode[i] && iCode < iLetterCode[i + 1])
                    {
                        cLetter = sLetter[i];
                        break;
                    }
                }
                sb.Append(cLetter);
            }
            return sb.ToString();
        }
        #endregion
    }
}
