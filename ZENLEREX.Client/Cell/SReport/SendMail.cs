/*
 * Sends an HTML mail through System.Web.Mail using SMTP authentication. Callers first set the
 * server, sender, password and attachment properties. SendEMail then checks that a recipient is
 * set and hands the stored recipient, subject and body to SendMail1. SendMail1 can also be called
 * directly with its own recipient, subject and body, but it still reads the server, sender,
 * password and attachments from the properties. Errors are shown to the user in a warning box and
 * reported as a false return, not thrown.
 */
using System;
using System.Web.Mail;
using System.Windows.Forms;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Cell.SReport
{
	/// <summary>
	/// 邮件发送类。
	/// </summary>
	public class SendMail
	{
		/// <summary>
		/// Attachment file paths. Null or an empty array sends the mail without attachments.
		/// </summary>
		private string[] sPathMailAtta = null;
		private string sMailAddr = null;
		private string sSubject = "新世纪ERP";
		private string sMailBody = "您好！";
		/// <summary>
		/// The sender address, which also supplies the SMTP login name.
		/// </summary>
		private string sMailFrom = "";
		private string sSmtpServer = "";
		private string sPWD = "";

        /// <summary>
		/// 构造函数
		/// </summary>
		public SendMail()
		{
		}

		/// <summary>
		/// 邮件发送函数
		/// </summary>
		/// <param name="to">目标地址</param>
		/// <param name="subject">主题</param>
		/// <param name="body">体</param>
		/// <returns>是否成功</returns>
		public bool SendMail1(string to,string subject,string body)
		{
          string delimStr = "@";
          string sSmtpLogin="";
          // The login name is the part of MailFrom before the first '@', trimmed. For example,
          // "sales@host" gives "sales".
          string[] str=MailFrom.Split(delimStr.ToCharArray());
          if(str.Length!=0)
            sSmtpLogin=str[0].Trim();
          MailMessage myMailMessage = new MailMessage();
          // SmtpMail.SmtpServer is static, so this setting is shared across the whole process and
          // the last caller's value is used.
          SmtpMail.SmtpServer=this.SmtpServer.Trim();
          // These fields turn on SMTP authentication with the derived login name and PWD.
          myMailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate","1");
          myMailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername",sSmtpLogin);
          myMailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword",this.PWD);
         
          myMailMessage.From = this.MailFrom;
          myMailMessage.To = to.ToString();
          myMailMessage.Bcc = "";
          myMailMessage.Cc = "";
          myMailMessage.Subject = subject;
          myMailMessage.Body = body;
          myMailMessage.BodyFormat = MailFormat.Html;
          myMailMessage.Priority=MailPriority.High;  //设为最高优先级    
         
          try 
          {
            // If any attachment fails, such as a path that cannot be found, no mail is sent and
            // the method returns false.
            if(MailAttaFile!=null && MailAttaFile.Length!=0)
            {
					MailAttachment at;
					foreach(string fname in MailAttaFile)
					{
						at=new MailAttachment(fname);
						if(at!=null)
							myMailMessage.Attachments.Add(at);
					}
            }
          }
          catch (Exception excep)
          {
            MessageWindow.Show("附加附件时发生错误！\n来源:" + excep.Source, StaticVariable.MessageBoxTitle, MessageBoxButtons.OK,MessageBoxIcon.Warning); 
            return false;
          }
         
          try
          {
            // Send errors are caught and shown to the user, so the caller only sees false.
            SmtpMail.Send(myMailMessage);
          }    
          catch (Exception excep)
          {
            MessageWindow.Show("邮件发送失败！\n来源:" + excep.Source, StaticVariable.MessageBoxTitle, MessageBoxButtons.OK,MessageBoxIcon.Warning); 
            return false;
          }
          return true;
		}

		/// <summary>
		/// 发送邮件函数
		/// </summary>
		/// <returns>发送是否成功</returns>
		public bool SendEMail()
		{
			// Only null is rejected here. An empty address still goes on to SendMail1.
			if(sMailAddr == null)
			{
				MessageWindow.Show("无收件人Email地址！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK,MessageBoxIcon.Warning); 
				return false;
			}
			return SendMail1(this.MailAddr,this.Subject,this.MailBody);
		}

		/// <summary>
		/// 附加文件列表
		/// </summary>
		public string[] MailAttaFile
		{
			get{return sPathMailAtta;}
			set{sPathMailAtta = value;}
		}

		/// <summary>
		/// 目的地址
		/// </summary>
		public string MailAddr
		{
			get{return sMailAddr;}
			set{sMailAddr = value;}
		}

		/// <summary>
		/// 主题
		/// </summary>
		public string Subject
		{
			get{return sSubject;}
			set{sSubject = value;}
		}

		/// <summary>
		/// 体
		/// </summary>
		public string MailBody
		{
			get{return sMailBody;}
			set{sMailBody = value;}
		}

		/// <summary>
		/// 发送者邮件服务器登录用户名
		/// </summary>
		public string MailFrom
		{
			get{return sMailFrom;}
			set{sMailFrom = value;}
		}
   
		/// <summary>
		/// 发送者SMTP服务器
		/// </summary>
		public string SmtpServer
		{
            get{return sSmtpServer;}
            set{sSmtpServer = value;}
		}
    
		/// <summary>
		/// 发送者邮件服务器登录密码
		/// </summary>
		public string PWD
		{
            get{return sPWD;}
            set{sPWD = value;}
		}
	}
}
