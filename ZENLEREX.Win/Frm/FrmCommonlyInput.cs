/*
 * Provides a record edit dialog whose input controls are generated from a style code, and a
 * subclass that saves coded records under a level scheme. The base form keeps an operation state
 * (insert, update, browse) that sets the controls' state and raises OperationStateChange on every
 * assignment. It fills controls from a response's first row, packs control values plus the record
 * key in QueryCondition into a request, and merges saved records back into the list result
 * QueryData. FrmCodeSchemeInput loads a scheme such as 4-2-2, checks and splits the code on save,
 * sends an insert or update request, then re-queries the record by its key and merges it into
 * QueryData.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// 编辑窗体的状态
    /// </summary>
    public enum OperationStateEnum
    {
        INSERTINPUT = 0,
        UPDATEINPUT = 1,
        BROWSEINPUT = 2
    }

    /// <summary>
    /// 记录编辑对话框:输入控件由外观编码生成,表名MainTableName;
    /// OperationState:0新增,1修改,2浏览,每次设置都发生OperationStateChange;
    /// QueryCondition(Name,Value)是当前记录的键,QueryData是列表的结果
    /// </summary>
    public class FrmCommonlyInput : FrmBase
    {
        public event EventHandler OperationStateChange;

        public ZENLEREX.Win.UserControl.XPButton SaveButton;
        public ZENLEREX.Win.UserControl.XPButton CancelOperationButton;
        private string sInputControlsStylesCode = string.Empty;
        private int iOperationState = 0;
        private bool bIsAllowOperation = true;
        /// <summary>
        /// Name of the key control; used as the Name of the single QueryCondition row created when
        /// no key exists yet.
        /// </summary>
        public string QueryConditionObjectCode = string.Empty;
        public string QueryConditionComObjectCode = string.Empty;
        public string ServerQueryOperationObjectCode = string.Empty;
        public string ServerInsertOperationObjectCode = string.Empty;
        public string ServerUpdateOperationObjectCode = string.Empty;
        /// <summary>
        /// 复制当前记录新增
        /// </summary>
        public bool Copy = false;
        /// <summary>
        /// 当前记录的键
        /// </summary>
        public DataTable QueryCondition = null;
        /// <summary>
        /// 列表的查询结果
        /// </summary>
        public DataTable QueryData = null;

        public FrmCommonlyInput()
        {
            SaveButton = new XPButton();
            SaveButton.Name = "SaveButton";
            SaveButton.Text = "保存(&S)";
            SaveButton.Size = new Size(75, 24);
            CancelOperationButton = new XPButton();
            CancelOperationButton.Name = "CancelOperationButton";
            CancelOperationButton.Text = "取消(&C)";
            CancelOperationButton.Size = new Size(75, 24);
            Controls.Add(SaveButton);
            Controls.Add(CancelOperationButton);
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
        }

        #region 属性
        /// <summary>
        /// 外观编码:生成输入控件
        /// </summary>
        public string InputControlsStylesCode
        {
            get { return sInputControlsStylesCode; }
            set
            {
                sInputControlsStylesCode = value;
                // Controls are built on the form itself, reset to defaults, then set for the
                // current state, so changing the style code keeps the operation state.
                BuildStyles(value, this);
                ResumeInputControls();
                SetInputControlsState(iOperationState);
            }
        }
        /// <summary>
        /// 记录表名
        /// </summary>
        public string MainTableName
        {
            // Always this fixed name, used both to build the request table and to read the
            // response table.
            get { return "BaseSetDataTable"; }
        }
        /// <summary>
        /// 状态:0新增,1修改,2浏览;设为新增时输入控件恢复默认值(保存后继续新增)
        /// </summary>
        public int OperationState
        {
            get { return iOperationState; }
            set
            {
                // Defaults are restored before the state changes, so switching to insert after a
                // save starts from empty controls; other states keep the current values.
                if (value == 0) ResumeInputControls();
                iOperationState = value;
                SetInputControlsState(value);
                // Raised on every assignment, even when the value is unchanged.
                if (OperationStateChange != null) OperationStateChange(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// 允许操作;记录读取失败时为false,不能保存
        /// </summary>
        public bool IsAllowOperation
        {
            get { return bIsAllowOperation; }
            // The save button follows this flag directly.
            set { bIsAllowOperation = value; SaveButton.Enabled = value; }
        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            // 窗体放得下外观生成的各控件和下方的按钮
            Size szFit = ClientSize;
            // Grows but never shrinks the client area: each control gets 8 pixels to its right and
            // 40 below it for the button row, so a control ending at 300 by 200 needs at least 308
            // by 240.
            foreach (Control c in alInputControl) szFit = new Size(Math.Max(szFit.Width, c.Right + 8), Math.Max(szFit.Height, c.Bottom + 40));
            ClientSize = szFit;
            // Buttons are placed only while still at the origin, so positions set in a derived
            // designer are kept; with width 400, Save spans 230 to 305 and Cancel 312 to 387, both
            // 32 above the bottom.
            if (SaveButton.Location == Point.Empty) SaveButton.Location = new Point(ClientSize.Width - 170, ClientSize.Height - 32);
            if (CancelOperationButton.Location == Point.Empty) CancelOperationButton.Location = new Point(ClientSize.Width - 88, ClientSize.Height - 32);
            base.OnLoad(e);
        }

        #region 数据
        /// <summary>
        /// 把输入控件的值作为一行表MainTableName加入请求;修改时加上当前记录的键
        /// </summary>
        public void CommonlyInputGetData(DataSet dsIn)
        {
            dsIn.Tables.Add(InputControlsData(MainTableName));
            // The key goes in only for update or browse and only if the request has no
            // QueryCondition table yet; a copy is added because a DataTable can belong to just one
            // DataSet.
            if (iOperationState != 0 && QueryCondition != null && dsIn.Tables["QueryCondition"] == null) dsIn.Tables.Add(QueryCondition.Copy());
        }

        /// <summary>
        /// 用应答中MainTableName表的第一行填输入控件;复制时只填可复制的控件
        /// </summary>
        public void CommonlyInputBrowseData(DataSet dsData)
        {
            DataTable dt = dsData.Tables[MainTableName];
            // A missing table or an empty one leaves every control unchanged; only the first row
            // is ever read.
            if (dt == null || dt.Rows.Count == 0) return;
            foreach (Control c in alInputControl)
            {
                string sField = FieldOf(c);
                if (!dt.Columns.Contains(sField)) continue;
                // In copy mode, MyInputText controls with CopyData false keep their current value.
                if (Copy && c is MyInputText && !((MyInputText)c).CopyData) continue;
                SetValueOf(c, dt.Rows[0][sField]);
            }
        }

        /// <summary>
        /// 检查输入控件
        /// </summary>
        public bool CommonlyInputDataValidity()
        {
            return InputControlsValidity();
        }

        /// <summary>
        /// 用输入控件的值更新键QueryCondition,以便保存后重新查询到这条记录
        /// </summary>
        public void UpdateQueryCondition()
        {
            if (QueryCondition == null) QueryCondition = FrmList.NewQueryConditionTable();
            // With no key rows, one row named QueryConditionObjectCode with an empty value is
            // created so a new record can be queried again.
            if (QueryCondition.Rows.Count == 0) QueryCondition.Rows.Add(new object[] { QueryConditionObjectCode, string.Empty });
            foreach (DataRow dr in QueryCondition.Rows)
            {
                Control c = FindControl(dr["Name"].ToString());
                // Rows whose Name matches no control keep their previous Value.
                if (c != null) dr["Value"] = c.Text.Trim();
            }
        }

        /// <summary>
        /// 把保存后的记录写回列表的结果:键相同的行更新,没有时增加
        /// </summary>
        public void UpdateQueryData(DataTable dtRecord)
        {
            // Nothing is merged without a list result, a record and at least one key row.
            if (QueryData == null || dtRecord == null || QueryCondition == null || QueryCondition.Rows.Count == 0) return;
            // Only the first key row's Name is used as the matching column.
            string sKey = QueryCondition.Rows[0]["Name"].ToString();
            foreach (DataRow drRecord in dtRecord.Rows)
            {
                DataRow dr = null;
                foreach (DataRow r in QueryData.Rows)
                {
                    // A full scan in which the last matching row wins; if either table lacks the
                    // key column nothing matches and the record is appended as a new row.
                    if (QueryData.Columns.Contains(sKey) && dtRecord.Columns.Contains(sKey) && r[sKey].ToString() == drRecord[sKey].ToString()) dr = r;
                }
                bool bNew = dr == null;
                if (bNew) dr = QueryData.NewRow();
                foreach (DataColumn dc in dtRecord.Columns)
                {
                    if (QueryData.Columns.Contains(dc.ColumnName))
                    {
                        // A value the target column rejects with ArgumentException is skipped,
                        // leaving the old value, or the column default in a new row.
                        try { dr[dc.ColumnName] = drRecord[dc]; }
                        catch (ArgumentException) { }
                    }
                }
                // A new row is added only after all its columns are filled.
                if (bNew) QueryData.Rows.Add(dr);
            }
        }
        #endregion
    }

    /// <summary>
    /// 按编码方案录入编码的编辑窗体(如会计科目):编码方案为各级长度,如"4-2-2";
    /// 保存时由编码算出级次和上级编码
    /// </summary>
    public class FrmCodeSchemeInput : FrmCommonlyInput
    {
        /// <summary>
        /// Names of the controls that hold the code, its level and its parent code, and of the one
        /// that shows the scheme.
        /// </summary>
        public string CodeInputObjectCode = string.Empty;
        public string CodeLevelObjectCode = string.Empty;
        public string ParentCodeObjectCode = string.Empty;
        public string CodeSchemeCode = string.Empty;
        public string CodeSchemeShowObjectCode = string.Empty;
        /// <summary>
        /// Length of each level; empty until GetCodeScheme succeeds, and while empty SaveOperation
        /// skips the code check.
        /// </summary>
        private int[] iLevelLength = new int[0];

        /// <summary>
        /// 读取编码方案(Gy_CodeScheme_QueryOne,条件CodeSchemeCode)并显示在控件中
        /// </summary>
        public void GetCodeScheme(string sCodeSchemeCode, string sShowObjectCode)
        {
            DataTable dt = FrmList.NewQueryConditionTable();
            dt.Rows.Add(new object[] { "CodeSchemeCode", sCodeSchemeCode });
            DataSet dsReturn;
            // On failure the error is shown and the previously loaded lengths stay in force.
            if (!FrmList.Execute("Gy_CodeScheme_QueryOne", new DataTable[] { dt }, out dsReturn))
            {
                FrmList.ShowException(dsReturn);
                return;
            }
            DataTable dtScheme = dsReturn.Tables["ReturnTable"];
            // No row or no CodeScheme column leaves the lengths and the display control unchanged.
            if (dtScheme.Rows.Count == 0 || !dtScheme.Columns.Contains("CodeScheme")) return;
            string sScheme = dtScheme.Rows[0]["CodeScheme"].ToString().Trim();
            string[] s = sScheme.Split('-');
            iLevelLength = new int[s.Length];
            // "4-2-2" becomes {4, 2, 2}; each part must parse as an integer or int.Parse throws.
            for (int i = 0; i < s.Length; i++) iLevelLength[i] = int.Parse(s[i]);
            Control c = FindControl(sShowObjectCode);
            if (c != null) c.Text = sScheme;
        }

        /// <summary>
        /// 保存:检查输入和编码方案,算出级次和上级编码,新增或修改后写回列表的结果
        /// </summary>
        public bool SaveOperation()
        {
            if (!CommonlyInputDataValidity()) return false;
            Control cCode = FindControl(CodeInputObjectCode);
            // The scheme check runs only when the code control exists and a scheme was loaded;
            // otherwise the record is saved as entered.
            if (cCode != null && iLevelLength.Length > 0)
            {
                string sCode = cCode.Text.Trim();
                int iLength = 0, iLevel = 0, iParentLength = 0;
                // Adds level lengths until the code is covered, keeping the total before the last
                // level as the parent length: with 4-2-2 and code 100201 the total reaches 6 after
                // two levels, giving level 2 and parent 1002.
                while (iLevel < iLevelLength.Length && iLength < sCode.Length)
                {
                    iParentLength = iLength;
                    iLength += iLevelLength[iLevel++];
                }
                // A code that does not end exactly on a level boundary is rejected: 10020
                // overshoots to 6, and a code longer than 8 stops at 8. An empty code never enters
                // the loop and passes with level 0 and an empty parent.
                if (iLength != sCode.Length)
                {
                    MessageWindow.Show("编码不符合编码方案！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    cCode.Focus();
                    return false;
                }
                Control cLevel = FindControl(CodeLevelObjectCode);
                if (cLevel != null) cLevel.Text = iLevel.ToString();
                Control cParent = FindControl(ParentCodeObjectCode);
                if (cParent != null) cParent.Text = sCode.Substring(0, iParentLength);
                // 记录的键即其编码:键控件(QueryConditionObjectCode)另有时随编码,保存后才能按键重新查到这条记录
                Control cKey = FindControl(QueryConditionObjectCode);
                if (cKey != null && cKey != cCode) cKey.Text = sCode;
            }
            // State 0 uses the insert operation; every other state uses the update operation.
            DataSet dsIn = new AccessDataSet().CreatInDataSet(OperationState == 0 ? ServerInsertOperationObjectCode : ServerUpdateOperationObjectCode);
            CommonlyInputGetData(dsIn);
            DataSet dsReturn = null;
            // A failed save shows the error and returns false before QueryData is touched.
            if (!StaticVariable.sZENLEREXWebService.Execute(dsIn, ref dsReturn))
            {
                FrmList.ShowException(dsReturn);
                return false;
            }
            if (QueryData != null)
            {
                // The key is refreshed from the controls first so the saved record is found again;
                // a failed re-query still returns true, because the save call already succeeded.
                UpdateQueryCondition();
                if (FrmList.Execute(ServerQueryOperationObjectCode, new DataTable[] { QueryCondition }, out dsReturn))
                    UpdateQueryData(dsReturn.Tables[MainTableName]);
            }
            return true;
        }
    }
}
