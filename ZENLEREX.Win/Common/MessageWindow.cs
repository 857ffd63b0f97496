/*
 * Thin wrapper over MessageBox.Show. The one-argument overload uses
 * StaticVariable.MessageBoxTitle, which stays empty until login assigns it, with an OK button and
 * an information icon.
 */
using System;
using System.Windows.Forms;

namespace ZENLEREX.Win.Common
{
    /// <summary>
    /// 消息窗口
    /// </summary>
    public class MessageWindow
    {
        public static DialogResult Show(string sText)
        {
            return Show(sText, StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult Show(string sText, string sCaption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(sText, sCaption, buttons, icon);
        }
    }
}
