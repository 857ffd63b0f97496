/*
 * Lists bulletins fetched from the web service in a details list view. The user can open a
 * bulletin in an edit dialog, or save its attachment and launch it. Loading runs on the control's
 * Load event, on the refresh toolbar button and on RefreshItem, each time clearing and refilling
 * the list. Every row keeps the bulletin code in a zero-width third column, which the double-click
 * and attachment handlers read back as the query key. On failure, the error text is taken from the
 * first row of the returned Exception table.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using DevExpress.XtraBars;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Client.Gy;

namespace ZENLEREX.Win.LoginDesktop
{
	/// <summary>
	/// FrmCallBoard 的摘要说明。
	/// </summary>
	public class FrmCallBoard : System.Windows.Forms.UserControl
	{
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.Bar bar1;
		private DevExpress.XtraBars.BarButtonItem barButtonItem1;
		private System.Windows.Forms.ListView lvCallBoard;
		private System.Windows.Forms.ColumnHeader CallBoardName;
		private System.Windows.Forms.ColumnHeader IssueTime;
		private System.Windows.Forms.ColumnHeader CallBoardCode;
		private System.Windows.Forms.ColumnHeader Att;
		private DevExpress.XtraBars.BarButtonItem barButtonItem2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmCallBoard()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.lvCallBoard = new System.Windows.Forms.ListView();
			this.CallBoardName = new System.Windows.Forms.ColumnHeader();
			this.IssueTime = new System.Windows.Forms.ColumnHeader();
			this.CallBoardCode = new System.Windows.Forms.ColumnHeader();
			this.Att = new System.Windows.Forms.ColumnHeader();
			this.barManager1 = new DevExpress.XtraBars.BarManager();
			this.bar1 = new DevExpress.XtraBars.Bar();
			this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.lvCallBoard);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl1.Location = new System.Drawing.Point(0, 21);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(280, 227);
			this.panelControl1.TabIndex = 27;
			this.panelControl1.Text = "panelControl1";
			// 
			// lvCallBoard
			// 
			this.lvCallBoard.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvCallBoard.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.CallBoardName,
																						  this.IssueTime,
																						  this.CallBoardCode,
																						  this.Att});
			this.lvCallBoard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvCallBoard.FullRowSelect = true;
			this.lvCallBoard.Location = new System.Drawing.Point(2, 2);
			this.lvCallBoard.Name = "lvCallBoard";
			this.lvCallBoard.Size = new System.Drawing.Size(276, 223);
			this.lvCallBoard.TabIndex = 24;
			this.lvCallBoard.View = System.Windows.Forms.View.Details;
			this.lvCallBoard.DoubleClick += new System.EventHandler(this.lvCallBoard_DoubleClick);
			// 
			// CallBoardName
			// 
			this.CallBoardName.Text = "公告标题";
			this.CallBoardName.Width = 180;
			// 
			// IssueTime
			// 
			this.IssueTime.Text = "发布日期";
			this.IssueTime.Width = 80;
			// 
			// CallBoardCode
			// 
			this.CallBoardCode.Text = "公告编号";
			this.CallBoardCode.Width = 0;
			// 
			// Att
			// 
			this.Att.Text = "附件";
			this.Att.Width = 40;
			// 
			// barManager1
			// 
			this.barManager1.AllowCustomization = false;
			this.barManager1.AllowMoveBarOnToolbar = false;
			this.barManager1.AllowQuickCustomization = false;
			this.barManager1.AllowShowToolbarsPopup = false;
			this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
																			 this.bar1});
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
																				  this.barButtonItem1,
																				  this.barButtonItem2});
			this.barManager1.MaxItemId = 2;
			this.barManager1.ShowFullMenusAfterDelay = false;
			this.barManager1.ShowScreenTipsInToolbars = false;
			this.barManager1.ShowShortcutInScreenTips = false;
			this.barManager1.UseAltKeyForMenu = false;
			this.barManager1.UseF10KeyForMenu = false;
			// 
			// bar1
			// 
			this.bar1.BarName = "Custom 1";
			this.bar1.DockCol = 0;
			this.bar1.DockRow = 0;
			this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																							  new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
																							  new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem2)});
			this.bar1.OptionsBar.AllowQuickCustomization = false;
			this.bar1.OptionsBar.RotateWhenVertical = false;
			this.bar1.OptionsBar.UseWholeRow = true;
			this.bar1.Text = "Custom 1";
			// 
			// barButtonItem1
			// 
			this.barButtonItem1.Caption = "打开附件";
			this.barButtonItem1.Id = 0;
			this.barButtonItem1.Name = "barButtonItem1";
			this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
			// 
			// barButtonItem2
			// 
			this.barButtonItem2.Caption = "刷新";
			this.barButtonItem2.Id = 1;
			this.barButtonItem2.Name = "barButtonItem2";
			this.barButtonItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem2_ItemClick);
			// 
			// this
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.panelControl1);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "FrmCallBoard";
			this.Size = new System.Drawing.Size(280, 248);
			this.Load += new System.EventHandler(this.FrmCallBoard_Load);
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void FrmCallBoard_Load(object sender, System.EventArgs e)
		{
            // No condition table is added to this request, so the result is whatever that query
            // returns unfiltered; rows come back in BaseSetDataTable.
            DataSet dsSend = new AccessDataSet().CreatInDataSet("Gy_CallBoard_Query");
			
			DataSet dsReturn=null;
			if(StaticVariable.sZENLEREXWebService.Execute(dsSend,ref dsReturn))
			{
				DataTable dtReturn= dsReturn.Tables["BaseSetDataTable"];
				lvCallBoard.Items.Clear();
				string strAtt;
				ListViewItem li;
				foreach(DataRow dr in dtReturn.Rows)
				{	
					// A non-blank AttName becomes the marker text in the attachment column. A
					// blank or whitespace-only name leaves that cell empty.
					strAtt = dr["AttName"].ToString().Trim();
					if(strAtt!=string.Empty)
						strAtt = "有";
					// The subitem order must match the column headers: title, date, code,
					// attachment. DateTime.Parse throws if IssueTime is not a parseable date.
					li= new ListViewItem(new string[]{
												 dr["CallBoardName"].ToString(),
												 System.DateTime.Parse(dr["IssueTime"].ToString()).ToString("yyyy-MM-dd"),
												 dr["CallBoardCode"].ToString(),
												 strAtt});
					lvCallBoard.Items.Add(li);
				}
			}
			else			
				MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);			
		}

		private void lvCallBoard_DoubleClick(object sender, System.EventArgs e)
		{
			if(lvCallBoard.SelectedItems.Count == 0) return;
			DataTable dtInput = new DataTable("QueryCondition");
			dtInput.Columns.Add("Name");
			dtInput.Columns.Add("Value");
			DataRow dr=dtInput.NewRow();			
			dr["Name"] = "CallBoardCode";
			// SubItems[2] is the code column, whose width is 0 so it stays hidden but still
			// carries the key set during loading.
			dr["Value"] = lvCallBoard.SelectedItems[0].SubItems[2].Text;
			dtInput.Rows.Add(dr);

			// The dialog is modal and receives the same single Name/Value QueryCondition shape
			// that the attachment query sends.
			Gy_CallBoardEdit frmCallBoardEdit = new Gy_CallBoardEdit();
			frmCallBoardEdit.QueryCondition = dtInput;
			frmCallBoardEdit.OperationState = 2;
			frmCallBoardEdit.ShowDialog();
		}

		private void barButtonItem1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if(lvCallBoard.SelectedItems.Count == 0) return;
			
			DataSet dsSend = new AccessDataSet().CreatInDataSet("Gy_CallBoard_QueryAtt");						
			DataTable dtInput1 = new DataTable("QueryCondition");
			dtInput1.Columns.Add("Name");
			dtInput1.Columns.Add("Value");
			DataRow dr=dtInput1.NewRow();			
			dr["Name"] = "CallBoardCode";
			dr["Value"] = lvCallBoard.SelectedItems[0].SubItems[2].Text;
			dtInput1.Rows.Add(dr);
			// Only the first selected item is used, and its condition table must be attached
			// before Execute.
			dsSend.Tables.Add(dtInput1);			
			DataSet dsReturn=null;
			if(StaticVariable.sZENLEREXWebService.Execute(dsSend,ref dsReturn))
			{
				DataTable dtReturn= dsReturn.Tables["BaseSetDataTable"];
				try
				{
					// GetFileName keeps only the last path segment of the stored name, so
					// 'a\b\x.doc' becomes 'x.doc'.
					string attname = Path.GetFileName(dtReturn.Rows[0]["AttName"].ToString().Trim());
					string attcontent = dtReturn.Rows[0]["AttContent"].ToString();
					// A blank content or name ends the handler without writing anything or telling
					// the user.
					if(attcontent == string.Empty) return;
					if(attname == string.Empty) return;
					string tempDir = Path.GetFullPath(Path.GetTempPath());
					// A trailing separator is added so the prefix test below cannot match a
					// sibling directory whose name merely begins with the temp path.
					if(!tempDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
						tempDir += Path.DirectorySeparatorChar;
					attname = Path.GetFullPath(Path.Combine(tempDir, attname));
					// GetFullPath collapses '..' segments. A result outside the temp directory, or
					// equal to it, is rejected before any file is written.
					if(!attname.StartsWith(tempDir, StringComparison.OrdinalIgnoreCase) || attname.Length == tempDir.Length) return;
					// AttContent is Base64 text; malformed input makes FromBase64String throw, and
					// the catch below absorbs that.
					MemoryStream ms=new MemoryStream(Convert.FromBase64String(attcontent));
					// FileMode.Create overwrites any earlier file of the same name in the temp
					// directory.
					FileStream fs = new FileStream(attname,FileMode.Create);
					byte[] datas = ms.ToArray();
					BinaryWriter sw = new BinaryWriter(fs);
					sw.Write(datas);
					sw.Close();
					fs.Close();
					// Opens the saved file with whatever the shell associates with its extension.
					System.Diagnostics.Process.Start(attname);
				}
				catch{}
			}
			else			
				MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
		}

		private void barButtonItem2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Reruns the load handler, which uses neither argument, so passing nulls works.
			FrmCallBoard_Load(null,null);
		}

		public void RefreshItem()
		{
			// Lets code outside the control reload the list the same way the refresh button does.
			FrmCallBoard_Load(null,null);
		}
	}
}
