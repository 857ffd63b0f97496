/*
 * Runs a fixed-asset change bill on a Windows form: the user enters or is handed an asset code,
 * the card is fetched from the server, a change type is picked, edits are made and the bill is
 * saved. BrowseOperation keeps the fetched card in CardBrowDS. Choosing a change type reloads that
 * card, unlocks only the fields that type may edit, and snapshots the bill into CardOldDS. Leaving
 * an edited field recalculates linked values such as original value, adjustment, salvage value and
 * salvage rate. Saving runs the period, changed-content and amount checks in turn, sends the bill
 * through SaveOperation, and on success resets the form for the next asset.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;
using System.Data;
using ZENLEREX.Win.UserControl.CommUserControl;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.UserControl.Public;

namespace ZENLEREX.Client.Gdzc
{
	/// <summary>
	/// 资产变动 的摘要说明。
	/// </summary>
	public class Gdzc_AssetChange : FrmBill
	{
		/// <summary>
		/// Toolbar buttons; the click handler picks the action by each button's Tag string, so a
		/// Tag must match its case label.
		/// </summary>
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton QuitButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Result of the last successful card query; ToolInputTextStateSet refills the form from
		/// it, so switching change type throws away edits made under the previous type.
		/// </summary>
		private System.Data.DataSet CardBrowDS=new DataSet();
		/// <summary>
		/// Snapshot of the bill taken right after a change type is chosen; ContentChange compares
		/// the current bill with it to refuse saving an unchanged asset.
		/// </summary>
		private System.Data.DataSet CardOldDS=new DataSet();
		private string sCompanyID;
		/// <summary>
		/// Backing field for BrowIn; when true before Load, FormLoad fetches the card for AssetCode
		/// straight away.
		/// </summary>
		private bool sBrowIn=false;
		/// <summary>
		/// Asset code used as the query condition; BrowseOperation clears it when the query fails.
		/// </summary>
		private string sAssetCode=string.Empty;
		public Gdzc_AssetChange()
		{
			InitializeComponent();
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

		#region 窗体设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Gdzc_AssetChange));
			this.SaveButton = new System.Windows.Forms.ToolBarButton();
			this.QuitButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			// 
			// imageListBase
			// 
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// toolBarBase
			// 
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							this.SaveButton,
																							this.QuitButton,
																							this.toolBarButton3,
																							this.SysHelpButton,
																							this.ExitButton});
			this.toolBarBase.ButtonSize = new System.Drawing.Size(27, 26);
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(678, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
			// 
			// SaveButton
			// 
			this.SaveButton.Enabled = false;
			this.SaveButton.ImageIndex = 2;
			this.SaveButton.Tag = "SaveButton";
			this.SaveButton.Text = "保存";
			this.SaveButton.ToolTipText = "保存单据(F6)";
			// 
			// QuitButton
			// 
			this.QuitButton.Enabled = false;
			this.QuitButton.ImageIndex = 4;
			this.QuitButton.Tag = "QuitButton";
			this.QuitButton.Text = "放弃";
			// 
			// ExitButton
			// 
			this.ExitButton.ImageIndex = 13;
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// SysHelpButton
			// 
			this.SysHelpButton.ImageIndex = 12;
			this.SysHelpButton.Tag = "SysHelpButton";
			this.SysHelpButton.Text = "帮助";
			this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
			// 
			// Gdzc_AssetChange
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(680, 403);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.GetKyYearPeriodDateObjectCode = "BillDate";
			this.GridInputName = "";
			this.InputTextStylesCode = "Gdzc_AssetChangeBill";
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Gdzc_AssetChange";
			this.ServerInsertOperationObjectCode = "Gdzc_AssetChange_InsertOperation";
			this.ServerQueryOperationObjectCode = "Gdzc_AssetChange_QueryCard";
			this.Text = "FrmBill---新增";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Gdzc_CardAddnew_KeyDown);
			this.InputTextTextChangedLeave += new System.EventHandler(this.Gdzc_AssetChange_InputTextTextChangedLeave);
			this.InputComboBoxSelectedIndexChanged += new System.EventHandler(this.Gdzc_AssetChange_InputComboBoxSelectedIndexChanged);
			this.Load += new System.EventHandler(this.Gdzc_CardAddnew_Load);

		}
		#endregion
		#region 保存
		/// <summary>
		/// Runs the base bill checks, then ValidityJudge, and stops at the first failure. On
		/// success it resets the form through QuitButtonOperation; on failure it shows the Message
		/// column of the first row of the server's first output table.
		/// </summary>
		private void SaveButtonOperation()
		{
			//单据数据验证
			if(!BillDataValidity())
				return;
			if(!ValidityJudge())//验证
			    return;

			//数据保存
			System.Data.DataSet InPutParam;
			System.Data.DataSet BillData;
			System.Data.DataSet OutPutParam=null;
			BillData=GetBillData;
			// The bill data set is sent to the server as the input parameter itself.
			InPutParam=BillData;
			if(SaveOperation(ServerInsertOperationObjectCode,InPutParam,out OutPutParam))
			{
				MessageWindow.Show("保存完毕！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
				QuitButtonOperation();
			}
			else
				MessageWindow.Show(OutPutParam.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
		}
		#endregion
		#region 放弃
		/// <summary>
		/// Locks every header input, restores the bill inputs, then clears the asset code and
		/// disables VarCode so the next change must start from a new asset code.
		/// </summary>
		private void  QuitButtonOperation()
		{
			ReadOnlySet();
			BillInputControlResume();
			QuitAssetCodeState();
		}
		#endregion
		#region 工具栏Button被点击事件处理
		/// <summary>
		/// Buttons with no Tag, such as the separator, do nothing here.
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			//判断是哪一个Button被按下
			if(e.Button.Tag==null)return;
			switch(e.Button.Tag.ToString())
			{
				case "QuitButton"://放弃
					QuitButtonOperation();
					break;
				case "SaveButton":	//保存
					SaveButtonOperation();
					break;
				case "SysHelpButton":
					// Sends an F1 keystroke, so help opens the same way as when the user presses
					// F1.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":	//退出
					Close();
					break;
			}
		}
		#endregion

		/// <summary>
		/// FormLoad runs before the company ID is read; JudgeAboutKjYearPeriod later uses
		/// sCompanyID to build its period information.
		/// </summary>
		private void Gdzc_CardAddnew_Load(object sender, System.EventArgs e)
		{
			FormLoad();
			//构造公司ID
			sCompanyID=((InputComboBox)FindControl("CompanyID")).Value.ToString().Trim();
		}

		private void Gdzc_CardAddnew_KeyDown(object sender, KeyEventArgs e)
		{
			System.Windows.Forms.Keys key=e.KeyCode;
			switch(key)
			{
				// F6 saves only while SaveButton is enabled, which is only after a change type has
				// been chosen.
				case Keys.F6:
					if(SaveButton.Enabled)//保存
						SaveButtonOperation();
					break;
			}
		}

		//保存验证(会计期间、数据一致性等验证)
		private bool ValidityJudge()
		{
			//会计期间验证
			if(!JudgeAboutKjYearPeriod())
				return false;
			//变动内容验证
			if(!ContentChange())
                 return false;
			//折旧验证
			if(!BillDataValidated())
				return false;
			// Change type "304" is the one the combo handler maps to DeprMethodAdjust; with
			// depreciation method "03" a monthly depreciation rate is required.
			InputComboBox VarCode=(InputComboBox)FindControl("VarCode");
			if(VarCode.Value.Trim()=="304")//固定资产调整
			{
				if(((MyInputText)FindControl("DeprMethodCode")).TextBoxText.Trim()=="03")//折旧方法为“年限平均法”
				{
					if(FindControl("DeprRate")==null)
					{
						MessageWindow.Show("月折旧率不能为空或为零！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
						FindControl("DeprRate").Focus();
						return false;
					}
					// The rate text is compared to "0" as a string; the 0 to 1 range itself is
					// checked earlier in BillDataValidated.
					if((FindControl("DeprRate")).Text.Trim()=="0")
					{
						MessageWindow.Show("月折旧率不能为空或为零！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
						FindControl("DeprRate").Focus();
						return false;
					}
				}
			}
			return true;
		}

		//（验证）会计期间
		private bool JudgeAboutKjYearPeriod()
		{
			// Period, bill date and company period bounds are read here; the three checks below
			// run in order and stop at the first failure.
			string sKjYear=FindControl("KjYear").Text.Trim();
			string sPeriod=FindControl("Period").Text.Trim();
			DateTime BillDate=System.Convert.ToDateTime(((MyInputText)FindControl("BillDate")).TextBoxText.ToString());
			Gdzc_Common gdzc_common=new Gdzc_Common(sCompanyID);
			DateTime CurrentBeginDate=System.Convert.ToDateTime(gdzc_common.CurrentBeginDate);
			DateTime CurrentEndDate=System.Convert.ToDateTime(gdzc_common.CurrentEndDate);
			// Together with CurrentEndDate this gives the allowed window: the bill date must be no
			// earlier than MaxBillDate and inside the current period, which is what the third
			// message shows.
			DateTime MaxBillDate=System.Convert.ToDateTime(gdzc_common.CurrentMaxDateTime);
			//判断"变动日期"是否在当前"KjYear"年"Period"期之内
			if(!(BillDate>=CurrentBeginDate&&BillDate<=CurrentEndDate))
			{
				MessageWindow.Show("\"变动日期\"为非当前会计期间日期,不能进行资产变动！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				((MyInputText)FindControl("BillDate")).Focus();
				return false;
			}
			//判断是否处于"新增资产"的当前期
            else if(gdzc_common.CurrentYear.Trim()==sKjYear&&gdzc_common.CurrentPeriod.Trim()==sPeriod&&FindControl("CardType").Text.Trim()=="1")
            {
            	// Refused when the form's accounting year and period equal the company's current
            	// ones and CardType is "1".
            	MessageWindow.Show("当前会计期间\"新增资产\",不能进行资产变动！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
            	return false;
            }
            else if(BillDate<MaxBillDate)
            {
            	MessageWindow.Show("\"变动日期\"应在\""+MaxBillDate.ToShortDateString()+"\"和\""+CurrentEndDate.ToShortDateString()+"\"之间！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				((MyInputText)FindControl("BillDate")).Focus();
				return false;
            }
			return true;
		}
		//（验证）资产变动内容是否发生变化
		private bool ContentChange()
		{
			// Compares the current bill with the CardOldDS snapshot column by column by index, so
			// both must come from GetBillData with the same column order. BillDate and VarReason
			// are skipped, so editing only the date or reason counts as no change.
			System.Data.DataSet tempDS=GetBillData;
			DataTable tempDT=tempDS.Tables["BillMainDataTable"];
			DataTable oldDT=CardOldDS.Tables["BillMainDataTable"];
			for (int i=0;i<oldDT.Columns.Count;i++)
			{
				if(oldDT.Columns[i].ColumnName=="BillDate"||oldDT.Columns[i].ColumnName=="VarReason")
					continue;
				// The first differing value, compared as trimmed text, is enough to pass.
				if(tempDT.Rows[0][i].ToString().Trim()!=oldDT.Rows[0][i].ToString().Trim())
				    return true;
			}
			MessageWindow.Show("当前资产未发生变动！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
            return false;
		}

        //单据数据验证
		private bool BillDataValidated()
		{
			//判断"累计折旧sDepr_Sum"+"净残值"是否小于等于"原值"
			if(!(decimal.Parse(((MyInputText)FindControl("DeprSum")).TextBoxText.ToString())+ParseAmount(((MyInputText)FindControl("SalvageValue")).TextBoxText)<=decimal.Parse(((MyInputText)FindControl("FaValue")).TextBoxText.ToString())))
			{
				// Accumulated depreciation plus salvage value must not exceed original value; a
				// blank salvage value counts as 0. Example: value 1000, depreciation 900, salvage
				// 150 gives 1050 and is rejected.
				MessageWindow.Show("\"累计折旧+净残值\"不能大于\"资产原值\"！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			//判断减值准备是否小于等于剩余折旧值
			if(ParseAmount(((MyInputText)FindControl("DeValue")).TextBoxText)>0)
				if(decimal.Parse(((MyInputText)FindControl("DeValue")).TextBoxText.ToString())>decimal.Parse(((MyInputText)FindControl("FaValue")).TextBoxText.ToString())-decimal.Parse(((MyInputText)FindControl("DeprSum")).TextBoxText.ToString()))
				{
					// Checked only when impairment is above zero: it must not exceed value minus
					// depreciation. With 1000 and 900 the limit is 100, so 120 is rejected and the
					// field is cleared.
					MessageWindow.Show("\"减值准备\"不能大于\"资产原值-累计折旧\"！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					((MyInputText)FindControl("DeValue")).TextBoxText="";
					((MyInputText)FindControl("DeValue")).Focus();
					return false;
				}
			//方法为工作量法必须存在工作总量   
			if(((MyInputText)FindControl("DeprMethodCode")).TextBoxText.ToString().Trim()=="05")
			{
				// Method "05" needs a nonzero total workload; blank text here makes decimal.Parse
				// throw rather than return 0.
				if(decimal.Parse(((MyInputText)FindControl("JobTotal")).TextBoxText.ToString())==0)
				{
					MessageWindow.Show("\"工作总量\"不能为零！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					((MyInputText)FindControl("JobTotal")).Focus();
					return false;
				}
				// The used-workload limit is checked only when both used workload and total
				// workload are above zero.
				if(decimal.Parse(((MyInputText)FindControl("UsedJobTotal")).TextBoxText.ToString())>0)
					if(decimal.Parse(((MyInputText)FindControl("JobTotal")).TextBoxText.ToString())>0)
						if(decimal.Parse(((MyInputText)FindControl("UsedJobTotal")).TextBoxText.ToString())>decimal.Parse(((MyInputText)FindControl("JobTotal")).TextBoxText.ToString()))//累计工作量大于工作总量提示出错
						{
							MessageWindow.Show("\"累计工作量\"不能大于\"工作总量\"！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
							((MyInputText)FindControl("JobTotal")).TextBoxText="";
							((MyInputText)FindControl("JobTotal")).Focus();
							return false;
						}
			}
			//判断净残值是否大于资产原值
			if(((MyInputText)FindControl("FaValue")).TextBoxText!=null)
				if(ParseAmount(((MyInputText)FindControl("SalvageValue")).TextBoxText)>decimal.Parse(((MyInputText)FindControl("FaValue")).TextBoxText.ToString()))//净残值大于原始价值提示出错
				{
					// FaValue is parsed directly, while a blank salvage value counts as 0.
					MessageWindow.Show("\"净残值\"不能大于\"资产原值\"！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					((MyInputText)FindControl("SalvageValue")).TextBoxText="";
					((MyInputText)FindControl("SalvageValue")).Focus();
					return false;
				}
			//判断净残值率是否在零和一之间
			if(((MyInputText)FindControl("SalvageRate")).TextBoxText!=null)
				if(decimal.Parse(((MyInputText)FindControl("SalvageRate")).TextBoxText.ToString())>1||decimal.Parse(((MyInputText)FindControl("SalvageRate")).TextBoxText.ToString())<0)
				{
					// The message names only the upper bound, but negative rates are refused too.
					MessageWindow.Show("\"净残值率\"不能大于1！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					((MyInputText)FindControl("SalvageRate")).TextBoxText="";
					((MyInputText)FindControl("SalvageRate")).Focus();
					return false;
				}
			//判断月折旧率是否在零和一之间
			if(((MyInputText)FindControl("DeprRate")).TextBoxText!=null)
				if(decimal.Parse(((MyInputText)FindControl("DeprRate")).TextBoxText.ToString())>1||decimal.Parse(((MyInputText)FindControl("DeprRate")).TextBoxText.ToString())<0)
				{
					// Same 0 to 1 range rule as the salvage rate, applied to the monthly
					// depreciation rate.
					MessageWindow.Show("\"月折旧率\"不能大于1！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					((MyInputText)FindControl("DeprRate")).TextBoxText="";
					((MyInputText)FindControl("DeprRate")).Focus();
					return false;
				}
			return true;
		}
				
		/// <summary>
		/// A non-empty selection reloads the card and locks the form, then unlocks the fields for
		/// the chosen code; an empty selection reloads it with only the asset code editable.
		/// </summary>
		private void Gdzc_AssetChange_InputComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			InputComboBox cmbTemp=(InputComboBox)sender;
			if(cmbTemp.Text!="")
			{
				ToolInputTextStateSet(false);
				//构造相关的ToolInputTextState状态
				switch(cmbTemp.Value.Trim())
				{
					case "301": //固定资产原值调整
						FaValueAdjust();
						break;
					case "302": //部门转移
						DeptTransfer();
						break;
					case "303": //资产状态调整
						StateAdjust();
						break;
					case "304": //折旧方法调整
						DeprMethodAdjust();
						break;
					case "305":		//累计折旧调整
						DeprSumAdjust();
						break;
					case "306":		//使用年限调整
						UseYearsAdjust();
						break;
					case "307":		//工作总量调整
						JobTotalAdjust();
						break;
					case "308":		//净残值调整
						SalvageAdjust();
						break;
					case "309":		//使用分类调整
						SortAdjust();
						break;
					case "310":		//减值准备调整
						DeValueAdjust();
						break;
				}
			}
			else ToolInputTextStateSet(true);
			((MyInputText)FindControl("AdjustValue")).Text="0";
			// Taking the snapshot last matters: an earlier snapshot would include the reload and
			// the reset and could report changes the user never made.
			CardOldDS=GetBillData;
		}

		//ComboText类型设置Control状态，True为空,False为不为空
		private void ToolInputTextStateSet(bool ComboTextEmpty)
		{
			//先读入一次数据
			BillBrowseData(CardBrowDS,false);
			//Control的状态设置
			ReadOnlySet();
			((InputComboBox)FindControl("VarCode")).Enabled=true;
			// ReadOnlySet leaves VarCode as it is, so it is re-enabled above; the save and quit
			// buttons follow whether a change type is chosen.
			if(!ComboTextEmpty)//ComboText内容不为空
			{	
				SaveButton.Enabled=true;
				QuitButton.Enabled=true;
				((MyInputText)FindControl("VarReason")).ReadOnly=false;
				((MyInputText)FindControl("BillDate")).ReadOnly=false;
			}
			else//为空
			{
				SaveButton.Enabled=false;
				QuitButton.Enabled=false;
				((MyInputText)FindControl("AssetCode")).ReadOnly=false;
				((MyInputText)FindControl("VarReason")).ReadOnly=true;
				((MyInputText)FindControl("BillDate")).ReadOnly=true;
			}
		}
		//VarCtrlText资产编号
		private void VarCodeEditState()
		{
			// VarCode stays disabled when the query failed, because BrowseOperation clears
			// AssetCode on failure.
			AssetCode=((MyInputText)FindControl("AssetCode")).TextBoxText.ToString();
			BrowseOperation();
			((InputComboBox)FindControl("VarCode")).Enabled=AssetCode!=string.Empty;
		}
		//固定资产原值调整
		private void FaValueAdjust()
		{
			((MyInputText)FindControl("FaValue")).ReadOnly=false;
			((MyInputText)FindControl("SalvageRate")).ReadOnly=false;
			((MyInputText)FindControl("SalvageValue")).ReadOnly=false;
			((MyInputText)FindControl("AdjustValue")).ReadOnly=false;
		}
		//部门转移
		private void DeptTransfer()
		{
			//部门权限，可修改
			((MyInputText)FindControl("DeptCode")).ReadOnly=false;
			((MyInputText)FindControl("PlaceCode")).ReadOnly=false;
		}
		//资产状态调整
		private void StateAdjust()
		{
			((MyInputText)FindControl("StateCode")).ReadOnly=false;
		}
		//折旧方法调整
		private void DeprMethodAdjust()
		{
			((MyInputText)FindControl("DeprMethodCode")).ReadOnly=false;
			// The rate becomes editable only for the method shown now; if the method is changed
			// later, DeprMethod re-decides when that field is left.
			if(((MyInputText)FindControl("DeprMethodCode")).TextBoxText.Trim()=="03")
				((MyInputText)FindControl("DeprRate")).ReadOnly=false;
		}
		//累计折旧调整
		private void DeprSumAdjust()
		{
			((MyInputText)FindControl("DeprSum")).ReadOnly=false;
		}
		//使用年限调整
		private void UseYearsAdjust()
		{
			((MyInputText)FindControl("UseYears")).ReadOnly=false;
			((MyInputText)FindControl("UseMonths")).ReadOnly=false;
			((MyInputText)FindControl("DeprRate")).ReadOnly=false;
		}
		//工作总量调整	
		private void JobTotalAdjust()
		{
			// Workload changes need method "05"; otherwise the selection goes back to index 0 and
			// the date and reason fields are locked again.
			if(((MyInputText)FindControl("DeprMethodCode")).TextBoxText.ToString().Trim()=="05")
				((MyInputText)FindControl("JobTotal")).ReadOnly=false;
			else
			{
				MessageWindow.Show("非\"工作量法\"不能进行\"工作总量调整\"！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				((InputComboBox)FindControl("VarCode")).Focus();
				((InputComboBox)FindControl("VarCode")).SelectedIndex=0;
				((MyInputText)FindControl("VarReason")).ReadOnly=true;
				((MyInputText)FindControl("BillDate")).ReadOnly=true;
			}
		}
		//净残值调整
		private void SalvageAdjust()
		{
			((MyInputText)FindControl("SalvageRate")).ReadOnly=false;
			((MyInputText)FindControl("SalvageValue")).ReadOnly=false;
		}
		//使用类别调整	
		private void SortAdjust()
		{
			((MyInputText)FindControl("SortCode")).ReadOnly=false;
		}
		//减值准备调整
		private void DeValueAdjust()
		{
			((MyInputText)FindControl("DeValue")).ReadOnly=false;
		}

		//自动计算信息
		private void Gdzc_AssetChange_InputTextTextChangedLeave(object sender, System.EventArgs e)
		{
			MyInputText txtTemp=(MyInputText)sender;
			// Blank fields trigger no recalculation, so the parsers below never see empty text
			// from the field that was left.
			if(txtTemp.TextBoxText==null||txtTemp.TextBoxText.Trim()=="")
				return;
			switch(txtTemp.Name)
			{
				case "AssetCode"://资产编号
					VarCodeEditState();
					break;
				// A new original value updates the salvage value and gives the adjustment as new
				// value minus OldFaValue.
				case "FaValue"://资产原值
					//计算净残值
					ComputeSalvageValue();
					//计算调增值
					ComputAdjustValue();
					break;
				case "SalvageRate"://净残值率
					//计算净残值
					ComputeSalvageValue();
					break;
				case "SalvageValue"://净残值
					//计算净残值率
					ComputeSalvageRate();
					break;
				case "DeprMethodCode"://折旧方法
					DeprMethod();
					break;
				// The reverse of the FaValue case. Example: OldFaValue 1000 and adjustment 200
				// give 1200; typing 1500 into FaValue instead gives an adjustment of 500.
				case "AdjustValue":
					//计算资产原值
					ComputeFaValue();
					break;
			}
			return;
		}
		private void ComputeFaValue()//计算资产原值
		{
			// OldFaValue holds the value before the change and is the base for both directions of
			// the calculation.
			decimal oldFaValue=decimal.Parse(FindControl("OldFaValue").Text);
			decimal AdjustValue=decimal.Parse(FindControl("AdjustValue").Text);
			decimal FaValue=AdjustValue+oldFaValue;
			FindControl("FaValue").Text=FaValue.ToString();
		}
		private void ComputAdjustValue()//计算调增值
		{
			decimal FaValue=decimal.Parse(FindControl("FaValue").Text);
			decimal oldFaValue=decimal.Parse(FindControl("OldFaValue").Text);
			decimal temp=FaValue-oldFaValue;
			FindControl("AdjustValue").Text=temp.ToString();
		}
		/// <summary>
		/// Salvage value equals original value times rate, rounded by CommonFunction.MoneyDeci.
		/// Example: 1200 times 0.05 gives 60. A blank or zero rate leaves the salvage value
		/// unchanged.
		/// </summary>
		private void ComputeSalvageValue()//计算净残值
		{
			decimal SalvageRate=ParseAmount(FindControl("SalvageRate").Text);
			decimal FaValue=decimal.Parse(FindControl("FaValue").Text);
			if(SalvageRate>0)
				FindControl("SalvageValue").Text=CommonFunction.MoneyDeci(FaValue*SalvageRate).ToString();
		}
		/// <summary>
		/// Turns null or blank text into 0; other text goes to decimal.Parse, which throws on
		/// non-numeric input.
		/// </summary>
		private decimal ParseAmount(string sText)
		{
			if(sText==null||sText.Trim()=="")
				return 0;
			return decimal.Parse(sText);
		}
		/// <summary>
		/// Salvage rate equals salvage value divided by original value, rounded by
		/// CommonFunction.NumberDeci. Example: 60 divided by 1200 gives 0.05. It runs only when the
		/// salvage value is above zero.
		/// </summary>
		private void ComputeSalvageRate()//计算净残值率
		{
			decimal SalvageValue=decimal.Parse(FindControl("SalvageValue").Text);
			decimal FaValue=decimal.Parse(FindControl("FaValue").Text);
			if(SalvageValue>0)
				FindControl("SalvageRate").Text=CommonFunction.NumberDeci(SalvageValue/FaValue).ToString();
		}
		//折旧方法
		private void DeprMethod()
		{
			// Method "05" unlocks both workload fields; any other method clears and locks them.
			// Method "03" alone unlocks the depreciation rate.
			if(((MyInputText)FindControl("DeprMethodCode")).TextBoxText.ToString().Trim()=="05")//方法为"工作量法"
			{
				((MyInputText)FindControl("JobTotal")).ReadOnly=false;
				((MyInputText)FindControl("UsedJobTotal")).ReadOnly=false;
			}
			else//不为"工作量法"
			{
				((MyInputText)FindControl("JobTotal")).TextBoxText="";
				((MyInputText)FindControl("UsedJobTotal")).TextBoxText="";
				((MyInputText)FindControl("JobTotal")).ReadOnly=true;
				((MyInputText)FindControl("UsedJobTotal")).ReadOnly=true;
			}
			if(((MyInputText)FindControl("DeprMethodCode")).TextBoxText.ToString().Trim()=="03")
				((MyInputText)FindControl("DeprRate")).ReadOnly=false;
			else
				((MyInputText)FindControl("DeprRate")).ReadOnly=true;
		}
		//非正常情况，资产编号没找到，回复到初始状态
		private void QuitAssetCodeState() //非正常情况，资产编号没找到，回复到初始状态
		{
			((MyInputText)FindControl("AssetCode")).TextBoxText="";
			((MyInputText)FindControl("AssetName")).TextBoxText="";
			((MyInputText)FindControl("AssetCode")).ReadOnly=false;
			((MyInputText)FindControl("AssetCode")).Focus();
			((InputComboBox)FindControl("VarCode")).Enabled=false;
		}

		/// <summary>
		/// Set by the caller before the form loads, together with AssetCode, to open straight onto
		/// a given card.
		/// </summary>
		public bool BrowIn
		{
			get{return sBrowIn;}
			set{sBrowIn=value;}
		}
		public string AssetCode
		{
			get{return sAssetCode;}
			set{sAssetCode=value;}
		}

		/// <summary>
		/// Every header input starts locked except the asset code; VarCode is enabled at once only
		/// when a card has been fetched on load.
		/// </summary>
		private void FormLoad()
		{
			ReadOnlySet();
			if(!BrowIn)
			{
				((MyInputText)FindControl("AssetCode")).ReadOnly=false;
				((InputComboBox)FindControl("VarCode")).Enabled=false;
			}
			else
			{
				BrowseOperation();
				((MyInputText)FindControl("AssetCode")).ReadOnly=false;
				((InputComboBox)FindControl("VarCode")).Enabled=true;
			}
		}


		/// <summary>
		/// Builds a one-row QueryCondition table holding AssetCode, attaches it to the input set
		/// for the card query, and calls the web service.
		/// </summary>
		private void  BrowseOperation()
		{
			//构造查询条件表
			System.Data.DataTable QueryConditionTable=new DataTable("QueryCondition");
			QueryConditionTable.Columns.Add("AssetCode");
			DataRow newRow= QueryConditionTable.NewRow();
			newRow["AssetCode"]=AssetCode;
			QueryConditionTable.Rows.Add(newRow);
			//开始查询
			DataSet SPInDS=(new AccessDataSet()).CreatInDataSet("Gdzc_AssetChange_QueryCard");
			SPInDS.Tables.Add(QueryConditionTable);
			System.Data.DataSet OutPutParam1=null;
            if(StaticVariable.sZENLEREXWebService.Execute(SPInDS,ref OutPutParam1))
			{
				// The result is stored for ToolInputTextStateSet to reload from and is also shown
				// on the form.
				CardBrowDS=OutPutParam1;
				BillBrowseData(OutPutParam1,false);
				// The condition table is detached before the input set is disposed, on both paths.
				SPInDS.Tables.Remove(QueryConditionTable);
				SPInDS.Dispose();
			}
			else
			{
				// Clearing the code is what makes VarCodeEditState keep VarCode disabled after a
				// failed lookup.
				AssetCode=string.Empty;
				SPInDS.Tables.Remove(QueryConditionTable);
				SPInDS.Dispose();
				MessageWindow.Show(OutPutParam1.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void ReadOnlySet()
		{
			// Locks every MyInputText in the header panel except EnterAccCountDate; other controls
			// such as combo boxes keep their state.
			for (int i=0;i<panelHead.Controls.Count;i++)
			{
				if(panelHead.Controls[i].Name=="EnterAccCountDate")
					continue;
				if(panelHead.Controls[i] is MyInputText)
					((MyInputText)FindControl(panelHead.Controls[i].Name)).ReadOnly=true;
			}
			// Also resets the window title, replacing the text set in InitializeComponent.
			Text="资产变动";//FrmBill标头
		}
	}
}
