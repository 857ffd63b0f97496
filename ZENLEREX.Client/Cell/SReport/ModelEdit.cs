/*
 * Lets the user check companies, templates or reports in a tree, then applies, sends, mails or
 * imports the checked items, depending on a mode number given to the constructor. On load, the
 * mode sets the captions, shows one action button and sets bModel (templates or reports), and then
 * QueryModelFactory fills the tree. It fills the tree either from a web service query or, through
 * GetFileInfo, from local files. Both sources pass a RootCode/RootName/SecondCode/SecondName table
 * to AddCompanyTreeNode. Each button handler gathers the checked leaves with CallRecursive into a
 * NodeTag/NodeIndex table and sends that table to the web service or to CellFile. Callers set
 * sModeCode and sModeName before the form loads, because the first query already sends sModeCode.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Client.Dzbb.Formula;
using System.Web;

namespace ZENLEREX.Client.Cell.SReport
{
	/// <summary>
	/// ModelEdit 的摘要说明。
	/// </summary>
	public class ModelEdit : System.Windows.Forms.Form
	{
		#region 变量

		private ZENLEREX.Win.UserControl.XPButton btnExit;
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.Label label1;
		private ZENLEREX.Win.UserControl.XPButton btnApply;
		private ZENLEREX.Win.UserControl.XPButton btnExtend;
		/// <summary>
		/// Cell control handed to CellFile when mailing and importing; the constructor creates a
		/// new one when given null.
		/// </summary>
		private AxCELL50Lib.AxCell _Cell;
		/// <summary>
		/// True for modes 0 to 2 (templates, "*.mod" files) and false for modes 3 and 4 (reports,
		/// "*.rep" files); set in ModelEdit_Load and read by GetFileInfo, GetModelCode,
		/// SaveDbToFile and SaveFileToDb.
		/// </summary>
		private bool bModel;
		/// <summary>
		/// Mode chosen by the caller; ModelEdit_Load, QueryModelFactory and the button handlers
		/// branch on the values 0 to 4.
		/// </summary>
		private int Kinds;
		private ZENLEREX.Win.UserControl.XPButton btnSendMail;
		private ZENLEREX.Win.UserControl.XPButton btnSave;

		#endregion

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		public MainWindow MainForm=null;
		/// <summary>
		/// Template code sent as the "ModeCode" table in queries; while it is empty, applying and
		/// sending a template stop with an error message.
		/// </summary>
		public string sModeCode="";
		public string sModeName="";
		private Hashtable hModelContent=new Hashtable();
		public ModelEdit(AxCELL50Lib.AxCell _AxCell,int iKinds)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
            
			if(_AxCell!=null)
				_Cell=_AxCell;
			else
				_Cell=new AxCELL50Lib.AxCell();

			// Only stored here; it is read when the form loads, so it must be final before the
			// form is shown.
			Kinds=iKinds;
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.btnApply = new ZENLEREX.Win.UserControl.XPButton();
            this.btnExtend = new ZENLEREX.Win.UserControl.XPButton();
            this.btnExit = new ZENLEREX.Win.UserControl.XPButton();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSendMail = new ZENLEREX.Win.UserControl.XPButton();
            this.btnSave = new ZENLEREX.Win.UserControl.XPButton();
            this.SuspendLayout();
            // 
            // btnApply
            // 
            this.btnApply.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnApply.Location = new System.Drawing.Point(6, 392);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(74, 23);
            this.btnApply.TabIndex = 1;
            this.btnApply.Text = "应用";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnExtend
            // 
            this.btnExtend.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnExtend.Location = new System.Drawing.Point(6, 392);
            this.btnExtend.Name = "btnExtend";
            this.btnExtend.Size = new System.Drawing.Size(72, 23);
            this.btnExtend.TabIndex = 2;
            this.btnExtend.Text = "数据传输";
            this.btnExtend.Click += new System.EventHandler(this.btnExtend_Click);
            // 
            // btnExit
            // 
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnExit.Location = new System.Drawing.Point(300, 392);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(80, 23);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "退出";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // treeView1
            // 
            this.treeView1.CheckBoxes = true;
            this.treeView1.ImageIndex = -1;
            this.treeView1.Location = new System.Drawing.Point(0, 24);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = -1;
            this.treeView1.Size = new System.Drawing.Size(384, 360);
            this.treeView1.TabIndex = 5;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 17);
            this.label1.TabIndex = 6;
            this.label1.Text = "公司选择:";
            // 
            // btnSendMail
            // 
            this.btnSendMail.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSendMail.Location = new System.Drawing.Point(88, 392);
            this.btnSendMail.Name = "btnSendMail";
            this.btnSendMail.Size = new System.Drawing.Size(72, 23);
            this.btnSendMail.TabIndex = 7;
            this.btnSendMail.Text = "发送邮件";
            this.btnSendMail.Click += new System.EventHandler(this.btnSendMail_Click);
            // 
            // btnSave
            // 
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSave.Location = new System.Drawing.Point(6, 392);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(72, 23);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "导入文件";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // ModelEdit
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(386, 422);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnSendMail);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnExtend);
            this.Controls.Add(this.btnApply);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModelEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "模板编辑-公司选择";
            this.Load += new System.EventHandler(this.ModelEdit_Load);
            this.ResumeLayout(false);

        }
		#endregion
		/// <summary>
		/// btnApply, btnExtend and btnSave share one location, so each case shows at most one of
		/// them; btnSendMail sits beside it and appears only for the two sending modes.
		/// </summary>
		private void ModelEdit_Load(object sender, System.EventArgs e)
		{
			switch(Kinds)
			{
				case 0:
						this.Text="模板应用";
						label1.Text="公司选择:";
						btnApply.Visible=true;
						btnExtend.Visible=false;
						btnSendMail.Visible=false;
						btnSave.Visible=false;
                        bModel = true;
						break;
				case 1:
						this.Text="模板下发";
						label1.Text="模板选择:";
						btnApply.Visible=false;
						btnExtend.Visible=true;
						btnSendMail.Visible=true;
						btnSave.Visible=false;
                        bModel = true;
						break;
				case 2:
						this.Text="模板接收";
						label1.Text="模板选择:";
						btnApply.Visible=false;
						btnExtend.Visible=false;
						btnSendMail.Visible=false;
						btnSave.Visible=true;
                        bModel = true;
						break;
				case 3:
						this.Text="报表上传";
						label1.Text="报表选择:";
						btnApply.Visible=false;
						btnExtend.Visible=true;
						btnSendMail.Visible=true;
						btnSave.Visible=false;
						bModel=false;
						break;
				case 4:
						this.Text="报表接收";
						label1.Text="报表选择:";
						btnApply.Visible=false;
						btnExtend.Visible=false;
						btnSendMail.Visible=false;
						btnSave.Visible=true;
						bModel=false;
						break;
			}

			// Runs after the switch because GetFileInfo reads bModel to pick the file extension.
			QueryModelFactory(treeView1);
		}

		
		#region 方法

		#region 查询数据库模板列表
		/// <summary>
		/// 查询数据库模板列表
		/// </summary>
		/// <returns></returns>
		private bool QueryModelFactory(TreeView tv)
		{
			// Picks the server request by mode; modes 2 and 4 skip the server and read local
			// files, and the method returns GetFileInfo's result.
			DataSet dsQuery=new DataSet();
			if (Kinds==0)
				dsQuery=new AccessDataSet().CreatInDataSet("XML_QueryReport_QueryModelFactory"); 
			else if(Kinds==1)
				dsQuery=new AccessDataSet().CreatInDataSet("XML_QueryReport_QueryModelFactory_2");
			else if(Kinds==2 || Kinds==4)
			{
				tv.Nodes.Clear();
				return GetFileInfo();
			}
			else if(Kinds==3)
				dsQuery=new AccessDataSet().CreatInDataSet("XML_QueryReport_QueryModelReport");
			
			// The request carries two one-row Name/Value tables: "QueryCondition" with the
			// operating company id and "ModeCode" with the current template code.
			DataTable dtCondition=new DataTable("QueryCondition");
			dtCondition.Columns.Add("Name");
			dtCondition.Columns.Add("Value");
			DataRow dr=dtCondition.NewRow();
			dr["Name"]="CompanyID";
			dr["Value"]=StaticVariable.OperationCompanyID;
			dtCondition.Rows.Add(dr);
			dsQuery.Tables.Add(dtCondition);

			// 添加模板编码
			DataTable dtMode = new DataTable("ModeCode");
			dtMode.Columns.Add("Name");
			dtMode.Columns.Add("Value");
			DataRow drMode = dtMode.NewRow();
			drMode["Name"] = "ModeCode";
			drMode["Value"] = sModeCode;
			dtMode.Rows.Add(drMode);
			dsQuery.Tables.Add(dtMode);

			DataSet dsReturn=new DataSet();
			// On success the reply must hold a "ReturnTable" with the four columns that
			// AddCompanyTreeNode reads.
			if(StaticVariable.sZENLEREXWebService.Execute(dsQuery,out dsReturn))
			{
				DataTable dtReturn=new DataTable();
				dtReturn=dsReturn.Tables["ReturnTable"];

				AddCompanyTreeNode(dtReturn,tv);
				return true;
			}
			else
			{
				// On failure the first row of the reply's "Exception" table gives the message, and
				// the tree is left empty.
				MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				tv.Nodes.Clear();
				return false;
			}
		}
		#endregion

		#region 生成公司树
		/// <summary>
		/// 生成公司树,树为三层关系，即根节点、二级节点、末级节点
		/// </summary>
		/// <param name="dtCodeHelp">输入的包含公司名称及末级公司的datatable</param>
		/// <param name="tvTree">输出的treeview</param>
		private void AddCompanyTreeNode(DataTable dtCodeHelp, TreeView tvTree)
		{
			// An empty table only clears the tree, so an empty result shows no nodes and selects
			// nothing.
			if(dtCodeHelp.Rows.Count==0)
			{
				tvTree.BeginUpdate();
				tvTree.Nodes.Clear();
				tvTree.EndUpdate();
				return;
			}

			tvTree.BeginUpdate();
			tvTree.Nodes.Clear();
			// The first row seeds the first root, so the loop's first pass takes the matching
			// branch and adds its child under that root.
			string sOldParentID=dtCodeHelp.Rows[0]["RootCode"].ToString().Trim();
			string sOldParentName=dtCodeHelp.Rows[0]["RootName"].ToString().Trim();

			// 添加根节点
			TreeNode _Parent = new TreeNode(sOldParentName);
			_Parent.Tag=sOldParentID;

			tvTree.Nodes.Add(_Parent);

			for(int i=0;i<dtCodeHelp.Rows.Count;i++)
			{
				// A new root starts only when RootCode differs from the previous row, so rows must
				// arrive grouped by RootCode; for example RootCodes A, A, B, A give roots A (two
				// children), B (one child) and a second A (one child).
				if(dtCodeHelp.Rows[i]["RootCode"].ToString().Trim()==sOldParentID)
				{
					string sCode=dtCodeHelp.Rows[i]["SecondCode"].ToString().Trim();
					string sName=dtCodeHelp.Rows[i]["SecondName"].ToString().Trim();
					
					TreeNode _Child = new TreeNode(sName);
					// Tag keeps the code and Text the name; CallRecursive later reads both of them
					// back.
					_Child.Tag=sCode;

					_Parent.Nodes.Add(_Child);

					sOldParentID=dtCodeHelp.Rows[i]["RootCode"].ToString().Trim();
					sOldParentName=dtCodeHelp.Rows[i]["RootName"].ToString().Trim();
				}
				else
				{
					sOldParentID=dtCodeHelp.Rows[i]["RootCode"].ToString().Trim();
					sOldParentName=dtCodeHelp.Rows[i]["RootName"].ToString().Trim();

					_Parent = new TreeNode(sOldParentName);
					_Parent.Tag=sOldParentID;

					tvTree.Nodes.Add(_Parent);
						
					string sCode=dtCodeHelp.Rows[i]["SecondCode"].ToString().Trim();
					string sName=dtCodeHelp.Rows[i]["SecondName"].ToString().Trim();
					
					TreeNode _Child = new TreeNode(sName);
					_Child.Tag=sCode;

					_Parent.Nodes.Add(_Child);
				}
			}
			// Expanding the tree shows every leaf, and selecting the first root gives the tree an
			// initial selection.
			tvTree.ExpandAll();
			tvTree.EndUpdate();
			if(tvTree.Nodes.Count>0)
				tvTree.SelectedNode=tvTree.Nodes[0];
		}
		#endregion

		#region 递归树，选中或取消所有节点
		//递归树，选中或取消所有节点
		private void CheckRecursive(TreeNode treeNode, bool CheckFlag)
		{
			// Sets every descendant to the parent's state; a child's change does not update its
			// parent.
			foreach(TreeNode tn in treeNode.Nodes)
			{
				tn.Checked = CheckFlag;
				CheckRecursive(tn, CheckFlag);
			}
		}

		private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Checking or unchecking a node spreads the same state to its whole subtree.
			CheckRecursive(e.Node, e.Node.Checked);
		}
		#endregion

		#region 检索选中节点
		//检索选中节点
		private DataTable CallRecursive(TreeView treeView)
		{
			// NodeIndex holds the node's text, not an index.
			DataTable dtCheck = new DataTable("CheckTable");
			DataRow dr = null;

			dtCheck.Columns.Add("NodeTag");
			dtCheck.Columns.Add("NodeIndex");

			TreeNodeCollection nodes = treeView.Nodes;
			foreach (TreeNode n in nodes)
			{
				// Only checked nodes with no children are collected, so a checked root with
				// children adds just its checked leaves, while a root without children counts as a
				// leaf.
				if(n.Checked == true&&n.Nodes.Count==0)
				{
					dr = dtCheck.NewRow();
					dr["NodeTag"]=n.Tag.ToString();
					dr["NodeIndex"]=n.Text.ToString().Trim();
					dtCheck.Rows.Add(dr);
				}
				// Recurses into every root whether or not it is checked, so leaves checked one by
				// one are found too; rows follow tree order, depth first.
				GetRecursive(n, dtCheck);
			}

			return dtCheck;

		}

		//递归检索
		private void GetRecursive(TreeNode treeNode, DataTable dtCheck)
		{
			DataRow dr = null;

			foreach(TreeNode tn in treeNode.Nodes)
			{
				if(tn.Checked == true&&tn.Nodes.Count==0)
				{
					dr = dtCheck.NewRow();
					dr["NodeTag"]=tn.Tag.ToString();
					dr["NodeIndex"]=tn.Text.ToString().Trim();
					dtCheck.Rows.Add(dr);
				}
				GetRecursive(tn, dtCheck);
			}
		}
		#endregion

		#region 模板应用
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			if(sModeCode=="")
			{
				// 没有模板
				MessageWindow.Show("没有模板,不能将模板应用于所选公司！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}

			// Sends the checked leaves as "CheckTable" together with the template code; the reply
			// only decides which message is shown.
			DataSet dsQuery=new AccessDataSet().CreatInDataSet("XML_QueryReport_ApplyModelFactory"); 

			DataTable dt=CallRecursive(treeView1);
			dsQuery.Tables.Add(dt);

			// 添加模板编码
			DataTable dtMode = new DataTable("ModeCode");
			dtMode.Columns.Add("Name");
			dtMode.Columns.Add("Value");
			DataRow drMode = dtMode.NewRow();
			drMode["Name"] = "ModeCode";
			drMode["Value"] = sModeCode;
			dtMode.Rows.Add(drMode);
			dsQuery.Tables.Add(dtMode);

			DataSet dsReturn=new DataSet();
			if(StaticVariable.sZENLEREXWebService.Execute(dsQuery,out dsReturn))
				MessageWindow.Show("成功将模板应用于所选公司！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
			else
				MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
		}

		#endregion

		#region 模板下发
		private void btnExtend_Click(object sender, System.EventArgs e)
		{
			//防止重复提交
			btnExtend.Enabled=false;
            //-------------------------------- 模板下发 --------------------------------
            if (Kinds == 1)
            {
                if (sModeCode == "")
                {
                    // 没有模板
                    MessageWindow.Show("没有模板,不能将模板下发到所选公司！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    btnExtend.Enabled = true;
                    return;
                }

                // Mode 1 sends the template code with the checked companies; an empty selection
                // stops the send before any request is made.
                DataSet dsQuery = new AccessDataSet().CreatInDataSet("XML_QueryReport_ExtendModelFactory");

                DataTable dt = CallRecursive(treeView1);
                if (dt.Rows.Count == 0)
                {
                    // 没有选择任何模板
                    MessageWindow.Show("没有选择任何模板！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    btnExtend.Enabled = true;
                    return;
                }
                dsQuery.Tables.Add(dt);

                // 添加模板编码
                DataTable dtMode = new DataTable("ModeCode");
                dtMode.Columns.Add("Name");
                dtMode.Columns.Add("Value");
                DataRow drMode = dtMode.NewRow();
                drMode["Name"] = "ModeCode";
                drMode["Value"] = sModeCode;
                dtMode.Rows.Add(drMode);
                dsQuery.Tables.Add(dtMode);

                DataSet dsReturn = new DataSet();
                if (StaticVariable.sZENLEREXWebService.Execute(dsQuery, out dsReturn))
                    MessageWindow.Show("成功将模板下发到所选公司！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            else if (Kinds == 3)
            {
                //-------------------------------- 报表下发 --------------------------------
                // 客户端 取所选的报表数据
                DataSet dsQuery = new AccessDataSet().CreatInDataSet("XML_QueryReport_RepRecOperation");

                DataTable dt = CallRecursive(treeView1);
                if (dt.Rows.Count == 0)
                {
                    // 没有选中报表
                    MessageWindow.Show("没有选择任何报表！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    btnExtend.Enabled = true;
                    return;
                }
                dsQuery.Tables.Add(dt);

                DataSet dsReturn = new DataSet();
                if (StaticVariable.sZENLEREXWebService.Execute(dsQuery, out dsReturn))
                {
                    MessageWindow.Show("成功传输所选报表！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                    MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            // 防止重复提交
            btnExtend.Enabled=true;
		}
		#endregion

        #region 退出
        private void btnExit_Click(object sender, System.EventArgs e)
		{
			if(this.Disposing)
				components.Dispose();
			this.Close();
		}
        #endregion


        #region 获取下级机构目录模板或报表文件
        /// <summary>
        /// Builds the tree from "*.mod" or "*.rep" files in CellFile.FilePath and returns false if
        /// parsing or tree building throws; the directory listing itself is outside the try.
        /// </summary>
        private bool GetFileInfo()
		{
			CellFile cFile = new CellFile();
			string[] sFile;
			if(bModel)
				sFile=System.IO.Directory.GetFiles(cFile.FilePath,"*.mod");
			else
				sFile=System.IO.Directory.GetFiles(cFile.FilePath,"*.rep");

			DataTable dtCodeHelp = new DataTable("ReturnTable");
			dtCodeHelp.Columns.Add("RootCode");
			dtCodeHelp.Columns.Add("RootName");
			dtCodeHelp.Columns.Add("SecondCode");
			dtCodeHelp.Columns.Add("SecondName");

            try
            {
                foreach (string sF in sFile)
                {
                    // Splits on both backslash and slash so the last segment is the bare file
                    // name.
                    string sr = "\\/";
                    string[] sTemp = sF.Split(sr.ToCharArray());

                    string s = sTemp[sTemp.Length - 1];
                    string sra = "%";
                    string[] sTemp2 = s.Split(sra.ToCharArray());
                    // Names that do not split into exactly four '%' parts are skipped; for example
                    // "a%b%c%d.rep" gives RootCode "a" and RootName "b".
                    if (sTemp2.Length == 4)
                    {
                        DataRow drc = dtCodeHelp.NewRow();
                        drc["RootCode"] = sTemp2[0];
                        drc["RootName"] = sTemp2[1];
                        // For templates the leaf code is the third part ("c"); for reports it is
                        // the fourth part without its extension ("d").
                        if (bModel)
                            drc["SecondCode"] = sTemp2[2];
                        else
                            drc["SecondCode"] = GetFileName(sTemp2[3]);
                        // The whole file name becomes the leaf text, which btnSave_Click later
                        // splits again through GetModelCode and GetFileName.
                        drc["SecondName"] = s;
                        dtCodeHelp.Rows.Add(drc);
                    }
                }

                AddCompanyTreeNode(dtCodeHelp, treeView1);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
		}
        #endregion

        #region 发送邮件

		private void btnSendMail_Click(object sender, System.EventArgs e)
		{
			//防止重复提交
			btnSendMail.Enabled=false;

			// Mailing copies the checked items to files, looks up mail addresses, sends the files
			// as attachments and, after a successful send, deletes the send folder.
			DataTable dtCheck = CallRecursive(treeView1);
			if(dtCheck==null||dtCheck.Rows.Count==0)
			{
				// 没有选择任何公司
				MessageWindow.Show("未选中任何项！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				btnSendMail.Enabled=true;
				return;
			}
			CellFile cFile = new CellFile(_Cell);
			// Clone copies only the columns of CellFile's table, and the rows for this send are
			// filled in below.
			DataTable dtCompany= cFile.CompanyTable.Clone();
			string sCompanyID="";
			for (int i=0; i<dtCheck.Rows.Count; i++)
			{
				DataRow dr=dtCompany.NewRow();                                       
				// In mode 1 each leaf is a company, and its tag is also added to a quoted comma
				// list; for example tags 01 and 02 give "'01','02'".
				if(Kinds==1)
				{// 发送邮件的同时包含下发功能
					dr["CompanyID"]=((DataRow)dtCheck.Rows[i])["NodeTag"].ToString().Trim();
					dr["CompanyName"]=((DataRow)dtCheck.Rows[i])["NodeIndex"].ToString().Trim();
					dr["ReportModelCode"]=sModeCode;
					dr["ReportModelName"]=sModeName;
					dr["ReportTime"]="";
					if(sCompanyID=="")
						sCompanyID="'" + ((DataRow)dtCheck.Rows[i])["NodeTag"].ToString().Trim() + "'";
					else
						sCompanyID=sCompanyID+",'" + ((DataRow)dtCheck.Rows[i])["NodeTag"].ToString().Trim()+"'";
				}
				else
				{
					// In the other modes each leaf is a report, so its tag goes to
					// ReportModelCode, its text to ReportTime, and the company list stays empty.
					dr["CompanyID"]="";
					dr["CompanyName"]="";
					dr["ReportModelCode"]=((DataRow)dtCheck.Rows[i])["NodeTag"].ToString().Trim();;
					dr["ReportModelName"]="";
					dr["ReportTime"]=((DataRow)dtCheck.Rows[i])["NodeIndex"].ToString().Trim();
				}
				dtCompany.Rows.Add(dr);
			}
			
 			// CellFile reads this table when it writes the files.
 			cFile.CompanyTable=dtCompany;

			// 将模板或者报表拷贝到SReport\sendfile\XX目录下
			if(!cFile.SaveDbToFile(bModel))
			{// 拷贝文件失败
				btnSendMail.Enabled=true;
				return;
			}
			else
			{// 拷贝文件成功
				// 查询自身的邮件地址及收件单位或上级单位的邮件地址
				DataSet dsQuery=new AccessDataSet().CreatInDataSet("XML_QueryReport_QueryCompany"); 

				// 添加接收公司编号
				DataTable dtCondition=new DataTable("QueryCondition");
				dtCondition.Columns.Add("Name");
				dtCondition.Columns.Add("Value");
				DataRow dr=dtCondition.NewRow();
				dr["Name"]="sCompanyID";
				// The quoted company list built above is sent as the "sCompanyID" condition and is
				// empty outside mode 1.
				dr["Value"]=sCompanyID;
				dtCondition.Rows.Add(dr);
				dsQuery.Tables.Add(dtCondition);

				DataSet dsReturn=new DataSet();
				if(!StaticVariable.sZENLEREXWebService.Execute(dsQuery,out dsReturn))
				{
					MessageWindow.Show(dsReturn.Tables["Exception"].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					btnSendMail.Enabled=true;
					return;
				}

				SendMail smTest = new SendMail();
				// This reads the first SendCompany row once Execute has succeeded above.
				smTest.MailFrom=dsReturn.Tables["SendCompany"].Rows[0]["Email"].ToString().Trim();
				smTest.SmtpServer=dsReturn.Tables["SendCompany"].Rows[0]["SmtpServer"].ToString().Trim();
				smTest.PWD=dsReturn.Tables["SendCompany"].Rows[0]["EmailPWD"].ToString().Trim();

				// 接收公司邮件地址
				sCompanyID="";
				// For templates with at least one "ModRecCompany" row, only that first row's
				// address is used; otherwise every "RecCompany" address is joined with ';', for
				// example "x;y".
				if(bModel	&& dsReturn.Tables["ModRecCompany"].Rows.Count!=0)
				{
					sCompanyID = dsReturn.Tables["ModRecCompany"].Rows[0]["Email"].ToString().Trim();
				}
				else
				{
					foreach(DataRow drReceive in dsReturn.Tables["RecCompany"].Rows)
					{
						if(sCompanyID=="")
							sCompanyID = drReceive["Email"].ToString().Trim();
						else
							sCompanyID = sCompanyID + ";" + drReceive["Email"].ToString().Trim();
					}
				}
				// If no address was found, MailAddr is left at whatever value SendMail has.
				if(sCompanyID!="")
					smTest.MailAddr = sCompanyID;
				// 附件地址
				string strr = ",";

				// The attachment paths come from CellFile's comma-separated SendFileList.
				smTest.MailAttaFile = cFile.SendFileList.Split(strr.ToCharArray());
				// The send folder is deleted with its contents only after a successful send; if
				// the send fails, the files stay and this method shows no message.
				if(smTest.SendEMail())
				{
					MessageWindow.Show("邮件发送完成！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // 删除 Temp 目录下的文件
                    System.IO.Directory.Delete(cFile.FilePathSend, true);
				}	
				//防止重复提交
				btnSendMail.Enabled=true;

			}
		}
		#endregion

		#endregion

		// 文件导入数据库 2006-9-19
		#region 文件导入数据库 2006-9-19
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			//防止重复提交
			btnSave.Enabled = false;

			// Importing turns each checked file leaf into a row for CellFile.SaveFileToDb, then
			// reloads the tree.
			DataTable dtCheck = CallRecursive(treeView1);
			if(dtCheck == null || dtCheck.Rows.Count==0)
			{
				// 没有选择任何公司
				MessageWindow.Show("未选中任何项！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				btnSave.Enabled = true;
				return;
			}
			CellFile cFile = new CellFile(_Cell);
			DataTable dtCompany = cFile.CompanyTable.Clone();

			for (int i=0; i<dtCheck.Rows.Count; i++)
			{
				DataRow dr = dtCompany.NewRow();  
                // 模板接收
                if (Kinds == 2)
                {
                    dr["ReportModelCode"]=((DataRow)dtCheck.Rows[i])["NodeTag"].ToString().Trim();
                    dr["ReportModelName"]=GetModelCode(((DataRow)dtCheck.Rows[i])["NodeIndex"].ToString().Trim());
                }
                // 报表接收
                else
                {
                    // Mode 4 leaf: for "a%b%c%d.rep", ReportModelCode is "c" and ReportTime is the
                    // tag "d".
                    dr["ReportModelCode"]=GetModelCode(((DataRow)dtCheck.Rows[i])["NodeIndex"].ToString().Trim());
                    dr["ReportTime"]=((DataRow)dtCheck.Rows[i])["NodeTag"].ToString().Trim();
                }
				// GetFileName drops the extension only when the name has exactly one '.', giving
				// "a%b%c%d" in the example.
				dr["FileName"]=GetFileName(((DataRow)dtCheck.Rows[i])["NodeIndex"].ToString().Trim());
				dtCompany.Rows.Add(dr);
			}
        
			cFile.CompanyTable = dtCompany;
			if(cFile.SaveFileToDb(bModel))
			{// 导入数据库成功
				MessageWindow.Show("文件导入成功！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				// 重新加树
				QueryModelFactory(treeView1);
			}
			//防止重复提交
			btnSave.Enabled = true;

		}
		#endregion

		#region 获取模板名，方法在SaveFile时使用
		/// <summary>
		/// 获取模板名，方法在SaveFile时使用
		/// </summary>
		/// <param name="s">包含模板名的字符串</param>
		/// <returns></returns>
		private string GetModelCode(string s)
		{
			// Returns the fourth '%' part for templates or the third for reports, each passed
			// through GetFileName; text that does not split into four parts is returned unchanged.
			string st = "%";
			string[] sa = s.Split(st.ToCharArray());
			if(sa.Length==4)
			{
				if(bModel)  // 模板
				{
					return GetFileName(sa[3].Trim());
				}
				else        // 报表
				{ // 这里取的是目录名，接收时目录名即为模板号
					return GetFileName(sa[2].Trim());
				}
			}
			else
				return s;

		}
		#endregion
		#region 获取文件名，主要是摘掉扩展名
		/// <summary>
		/// 获取文件名，主要是摘掉扩展名
		/// </summary>
		/// <param name="s">文件名，带扩展名</param>
		/// <returns></returns>
		private string GetFileName(string s)
		{
			// Splits on '.'; "x.mod" gives "x", but "x" or "x.y.mod" is returned unchanged because
			// the split does not give exactly two parts.
			string st = ".";
			string[] sa = s.Split(st.ToCharArray());
			if(sa.Length==2)
				return sa[0].Trim();
			else
				return s;

		}
		#endregion
	}
}
