/*
 * Shows the opening-balance trial balance for one accounting year and period. The caller sets
 * KjYear and Period before showing the form. On Load, CheckBalance calls QueryBalanceByClass,
 * which sends both values to the web service and gets back one balance row per account class code.
 * CheckBalance writes each class's amount and debit/credit direction into labels found by name,
 * adds the classes into two side totals, and sets IsBalance when those totals cancel to within
 * 0.01. The OK and cancel buttons only close the form, so the caller reads IsBalance afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using System.Data;

namespace ZENLEREX.Client.Cwzz 
{
  /// <summary>
  /// Cwzz_StartBalanceBalance 的摘要说明。
  /// </summary>
  public class Cwzz_StartBalanceBalance : ZENLEREX.Win.Frm.FrmCommonlyInput
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

        #region 私有字段
        /// <summary>
        /// Stays false until CheckBalance runs, and only CheckBalance writes it, so IsBalance
        /// reports the result of the Load-time check.
        /// </summary>
        private bool _IsBalance = false;
        /// <summary>
        /// Sent to the service as the KjYear condition. It must be set through KjYear before Load,
        /// because the query runs on Load and is not repeated.
        /// </summary>
        private string _KjYear = "";
        /// <summary>
        /// Sent as the Period condition, with the same timing rule as _KjYear.
        /// </summary>
        private string _Period = "";
        /// <summary>
        /// Set when the last opening-balance query call failed.
        /// </summary>
        private bool _QueryFailed = false;
        #endregion

        #region 属性
        /// <summary>
        /// 获得是否试算平衡
        /// </summary>
        [CategoryAttribute("新增"),Description("是否试算平衡")]
        public bool IsBalance
        {
            get { return _IsBalance; }
        }

        /// <summary>
        /// 设置会计年
        /// </summary>
        [CategoryAttribute("新增"),Description("会计年")]
        public string KjYear
        {
            set { _KjYear = value; }
        }

        /// <summary>
        /// 设置会计期间
        /// </summary>
        [CategoryAttribute("新增"), Description("会计期间")]
        public string Period
        {
            set { _Period = value; }
        }
        #endregion

        #region 方法

        /// <summary>
        /// 按科目类别查询期初余额
        /// </summary>
        /// <returns></returns>
        private DataTable QueryBalanceByClass()
        {
            // The dataset from CreatInDataSet, keyed by the operation name, is what gets sent; the
            // condition table added below travels inside it.
            AccessDataSet add = new AccessDataSet();
            DataSet dsSend = add.CreatInDataSet("Cwzz_StartBalance_QueryBalanceByClass");
            //传进查询条件
            DataTable dtInBaseSetDataTable = new DataTable("QueryCondition");
            // Each condition is one row, with Name holding the parameter name and Value its text:
            // KjYear first, then Period.
            dtInBaseSetDataTable.Columns.Add("Name");
            dtInBaseSetDataTable.Columns.Add("Value");

            DataRow drBaseSetDataTable = dtInBaseSetDataTable.NewRow();
            drBaseSetDataTable["Name"] = "KjYear";
            drBaseSetDataTable["Value"] = _KjYear;
            dtInBaseSetDataTable.Rows.Add(drBaseSetDataTable);

            drBaseSetDataTable = dtInBaseSetDataTable.NewRow();
            drBaseSetDataTable["Name"] = "Period";
            drBaseSetDataTable["Value"] = _Period;
            dtInBaseSetDataTable.Rows.Add(drBaseSetDataTable);

            dsSend.Tables.Add(dtInBaseSetDataTable);

            DataSet dsReceive = new DataSet();
            // On a false return the code expects dsReceive to hold an Exception table whose first
            // row carries the message shown below.
            if (StaticVariable.sZENLEREXWebService.Execute(dsSend, ref dsReceive))
            {
                DataTable dtResult = dsReceive.Tables["BaseSetDataTable"];
                // A missing result table and an empty one both give null. Only the _QueryFailed
                // flag tells a failed call apart from no data.
                if (dtResult != null)
                {
                    if (dtResult.Rows.Count > 0)
                    {
                        return dtResult;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }

            }
            else
            {
                MessageWindow.Show(dsReceive.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
                    StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Lets CheckBalance tell this failure apart from the no-data nulls returned above.
                _QueryFailed = true;
                return null;
            }
        }

        /// <summary>
        /// 试算平衡
        /// </summary>
        private void CheckBalance()
        {
            // Cleared before each query, because only QueryBalanceByClass sets it, and only on
            // failure.
            _QueryFailed = false;
            DataTable dtBalance = QueryBalanceByClass();
            //表示之前没有录入数据
            if (dtBalance == null)
            {
                // Null without a failure means no opening balances were entered yet, which counts
                // as balanced; a failed call counts as unbalanced. In both cases the labels keep
                // their designer text.
                _IsBalance = !_QueryFailed;
                return;
            }

            // Slots 0 to 5 hold the amounts for class codes 10, 20, 30, 40, 50 and 60. Slot 6 is
            // the debit-side total and slot 7 the credit-side total. Classes missing from the
            // result stay 0.
            decimal[] decArrMoneyEnd_ori=new decimal[8];

            string strAccClassCode = "";
            string strMoneyEnd;
            // Rows with other class codes are ignored. If a code appears twice, the later row
            // overwrites the earlier amount and labels. MoneyEnd must parse as a decimal, or
            // decimal.Parse throws.
            foreach (DataRow drOne in dtBalance.Rows)
            {
                strAccClassCode = drOne["AccClassCode"].ToString().Trim();
                strMoneyEnd = drOne["MoneyEnd"].ToString().Trim();

                switch (strAccClassCode)
                {
                    case "10"://资产类
                        decArrMoneyEnd_ori[0] = decimal.Parse(strMoneyEnd);
                        // Positive means a debit balance (借), zero means balanced (平), and
                        // negative means a credit balance (贷). For credit the label shows the
                        // absolute value, so -1234.5 displays as 1,234.50 next to 贷. Codes 20, 40,
                        // 50 and 60 repeat this pattern with their own labels.
                        FindControl("lblAssMoney").Text = decArrMoneyEnd_ori[0].ToString("##,##0.00");
                        if (decArrMoneyEnd_ori[0] > 0)
                        {
                            FindControl("lblAssOri").Text = "借";
                        }
                        if (decArrMoneyEnd_ori[0] == 0)
                        {
                            FindControl("lblAssOri").Text = "平";
                        }
                        if (decArrMoneyEnd_ori[0] < 0)
                        {
                            FindControl("lblAssOri").Text = "贷";
                            FindControl("lblAssMoney").Text = (-decArrMoneyEnd_ori[0]).ToString("##,##0.00");
                        }

                        break;
                    case "20"://负债类
                        decArrMoneyEnd_ori[1] = decimal.Parse(strMoneyEnd);
                        FindControl("lblDebtMoney").Text = decArrMoneyEnd_ori[1].ToString("##,##0.00");
                        if (decArrMoneyEnd_ori[1] > 0)
                        {
                            FindControl("lblDebtOri").Text = "借";
                        }
                        if (decArrMoneyEnd_ori[1] == 0)
                        {
                            FindControl("lblDebtOri").Text = "平";
                        }
                        if (decArrMoneyEnd_ori[1] < 0)
                        {
                            FindControl("lblDebtOri").Text = "贷";
                            FindControl("lblDebtMoney").Text = (-decArrMoneyEnd_ori[1]).ToString("##,##0.00");
                        }
                        
                        break;
                    case "30"://共同类
                        // Code 30 is shown in two columns. A positive amount fills the debit
                        // labels and blanks lbl09 and the credit labels. A negative amount fills
                        // the credit labels with its absolute value and blanks lbl08 and the debit
                        // labels. Zero shows 0.00 on both sides.
                        decArrMoneyEnd_ori[2] = decimal.Parse(strMoneyEnd);

                        if (decArrMoneyEnd_ori[2] > 0)
                        {
                            FindControl("lblComSumDROri").Text = "借";
                            FindControl("lblComSumDR").Text = decArrMoneyEnd_ori[2].ToString("##,##0.00");
                            FindControl("lbl09").Text = "";
                            FindControl("lblComSumCROri").Text = "";
                            FindControl("lblComSumCR").Text = "";
                        }
                        if (decArrMoneyEnd_ori[2] == 0)
                        {
                            FindControl("lblComSumDROri").Text = "借";
                            FindControl("lblComSumDR").Text = "0.00";
                            FindControl("lblComSumCROri").Text = "贷";
                            FindControl("lblComSumCR").Text = "0.00";
                        }
                        if (decArrMoneyEnd_ori[2] < 0)
                        {
                            FindControl("lblComSumCROri").Text = "贷";
                            FindControl("lblComSumCR").Text = (-decArrMoneyEnd_ori[2]).ToString("##,##0.00");
                            FindControl("lbl08").Text = "";
                            FindControl("lblComSumDROri").Text = "";
                            FindControl("lblComSumDR").Text = "";
                        }

                        break;
                    case "40"://损益类
                        decArrMoneyEnd_ori[3] = decimal.Parse(strMoneyEnd);
                        FindControl("lblRightMoney").Text = decArrMoneyEnd_ori[3].ToString("##,##0.00");

                        if (decArrMoneyEnd_ori[3] > 0)
                        {
                            FindControl("lblRightOri").Text = "借";
                        }
                        if (decArrMoneyEnd_ori[3] == 0)
                        {
                            FindControl("lblRightOri").Text = "平";
                        }
                        if (decArrMoneyEnd_ori[3] < 0)
                        {
                            FindControl("lblRightOri").Text = "贷";
                            FindControl("lblRightMoney").Text = (-decArrMoneyEnd_ori[3]).ToString("##,##0.00");
                        }

                        break;
                    case "50"://成本类
                        decArrMoneyEnd_ori[4] = decimal.Parse(strMoneyEnd);
                        FindControl("lblCostMoney").Text = decArrMoneyEnd_ori[4].ToString("##,##0.00");
                        if (decArrMoneyEnd_ori[4] > 0)
                        {
                            FindControl("lblCostOri").Text = "借";
                        }
                        if (decArrMoneyEnd_ori[4] == 0)
                        {
                            FindControl("lblCostOri").Text = "平";
                        }
                        if (decArrMoneyEnd_ori[4] < 0)
                        {
                            FindControl("lblCostOri").Text = "贷";
                            FindControl("lblCostMoney").Text = (-decArrMoneyEnd_ori[4]).ToString("##,##0.00");
                        }

                        break;
                    case "60"://损益计算类
                        decArrMoneyEnd_ori[5] = decimal.Parse(strMoneyEnd);
                        FindControl("lblProfitAndLossMoney").Text = decArrMoneyEnd_ori[5].ToString("##,##0.00");
                        if (decArrMoneyEnd_ori[5] > 0)
                        {
                            FindControl("lblProfitAndLossOri").Text = "借";
                        }
                        if (decArrMoneyEnd_ori[5] == 0)
                        {
                            FindControl("lblProfitAndLossOri").Text = "平";
                        }
                        if (decArrMoneyEnd_ori[5] < 0)
                        {
                            FindControl("lblProfitAndLossOri").Text = "贷";
                            FindControl("lblProfitAndLossMoney").Text = (-decArrMoneyEnd_ori[5]).ToString("##,##0.00");
                        }

                        break;
                    default:
                        break;
                }

            }

            // Code 30 joins whichever side its sign points to: a positive amount goes to temD and
            // the debit total, while zero or negative goes to temJ and the credit total. For
            // example, -200 adds -200 to slot 7 and nothing to slot 6.
            decimal temD = 0, temJ = 0;
            if (decArrMoneyEnd_ori[2] > 0)
                temD = decArrMoneyEnd_ori[2];
            else
                temJ = decArrMoneyEnd_ori[2];

            // Debit side: classes 10 and 50 plus a debit code-30 balance, displayed with the same
            // sign-to-direction rule as the class rows.
            decArrMoneyEnd_ori[6] = decArrMoneyEnd_ori[0] + decArrMoneyEnd_ori[4]+ temD;
            FindControl("lblAssAndCostSum").Text = decArrMoneyEnd_ori[6].ToString("##,##0.00");
            if (decArrMoneyEnd_ori[6] > 0)
            {
                FindControl("lblAssAndCostSumOri").Text = "借";
            }
            if (decArrMoneyEnd_ori[6] == 0)
            {
                FindControl("lblAssAndCostSumOri").Text = "平";
            }
            if (decArrMoneyEnd_ori[6] < 0)
            {
                FindControl("lblAssAndCostSumOri").Text = "贷";
                FindControl("lblAssAndCostSum").Text = (-decArrMoneyEnd_ori[6]).ToString("##,##0.00");
            }

            // Credit side: classes 20, 40 and 60 plus a credit code-30 balance. Credit balances
            // are negative, so a balanced ledger makes this the negative of slot 6.
            decArrMoneyEnd_ori[7] = decArrMoneyEnd_ori[1] + decArrMoneyEnd_ori[3] + decArrMoneyEnd_ori[5] + temJ;
            FindControl("lblDebtAndProfitAndLossSum").Text = decArrMoneyEnd_ori[7].ToString("##,##0.00");
            if (decArrMoneyEnd_ori[7] > 0)
            {
                FindControl("lbDebtAndlProfitAndLossSumOri").Text = "借";
            }
            if (decArrMoneyEnd_ori[7] == 0)
            {
                FindControl("lbDebtAndlProfitAndLossSumOri").Text = "平";
            }
            if (decArrMoneyEnd_ori[7] < 0)
            {
                FindControl("lbDebtAndlProfitAndLossSumOri").Text = "贷";
                FindControl("lblDebtAndProfitAndLossSum").Text = (-decArrMoneyEnd_ori[7]).ToString("##,##0.00");
            }

            // Balanced when the two totals cancel to under 0.01. Example: code 10 at 1,000 and
            // code 50 at 500 give slot 6 = 1,500; code 20 at -1,200 and code 40 at -300 give slot
            // 7 = -1,500. The sum is 0, so the label turns blue and IsBalance becomes true.
            if (Math.Abs(decArrMoneyEnd_ori[6] + decArrMoneyEnd_ori[7]) < decimal.Parse("0.01"))
            {
                FindControl("lblIsBalance").Text = "试算平衡!";
                FindControl("lblIsBalance").ForeColor = System.Drawing.Color.Blue;
                _IsBalance = true;
            }
            else
            {
                FindControl("lblIsBalance").Text = "试算不平衡!";
                FindControl("lblIsBalance").ForeColor = System.Drawing.Color.Red;
                _IsBalance = false;
            }
        }
        #endregion

        #region 事件处理程序
        /// <summary>
        /// The balance check runs once, when the form loads, and nothing reruns it; setting KjYear
        /// or Period later has no effect on this instance.
        /// </summary>
        private void Cwzz_StartBalanceBalance_Load(object sender, System.EventArgs e)
        {
            // Replaces the title set in InitializeComponent.
            this.Text = "试算平衡";
            CheckBalance();
        }

        #endregion

        #region 窗体缺省生成代码
        /// <summary>
        /// InitializeComponent attaches the Load, OK and cancel handlers that drive this form.
        /// </summary>
        public Cwzz_StartBalanceBalance()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Owned components are released only when disposing is true, but the base form's
            // Dispose is called in both cases.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
        private void InitializeComponent()
        {
            this.CancelOperationButton.Location = new System.Drawing.Point(-100, 14);
            this.CancelOperationButton.Name = "CancelOperationButton";
            this.CancelOperationButton.Size = new System.Drawing.Size(76, 23);
            this.CancelOperationButton.Click += new System.EventHandler(this.CancelOperationButton_Click);
            this.SaveButton.Location = new System.Drawing.Point(192, 40);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Text = "确定";
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // Cwzz_StartBalanceBalance
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(514, 287);
            this.InputControlsStylesCode = "Cwzz_StartBalanceBalance";
            this.Name = "Cwzz_StartBalanceBalance";
            this.QueryConditionObjectCode = "OrderTypeCode";
            this.Text = "FrmCommonlyInput---新增";
            this.Load += new System.EventHandler(this.Cwzz_StartBalanceBalance_Load);

        }

        #endregion

        #endregion

        #region 其它事件
        /// <summary>
        /// InitializeComponent places this button at x = -100, off the visible client area. Closing
        /// here leaves IsBalance as it was computed on Load.
        /// </summary>
        private void CancelOperationButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The OK button (确定) saves nothing. IsBalance was already set on Load, and the caller
        /// reads it after the form closes.
        /// </summary>
        private void SaveButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
