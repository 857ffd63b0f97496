// Stand-in for the ZENLEREX business server (the real one is another program, not rebuilt here).
// The operations whose work an OperationMap row can't say, each named by its code, done from the store beside the
// generic Execute of Store.cs.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace ZENLEREX.Server
{
    internal partial class Store
    {
        /// <summary>
        /// 自己处理的操作：返回答复；其他操作返回 null，照常处理（报表接收只补上条件行）。
        /// </summary>
        private DataSet Handle(DataSet request, string objectCode, DataTable condition)
        {
            switch (objectCode)
            {
                case "PM_SortEmp_Add":
                    return SortEmpAdd(request);
                case "Qc_StockCheck_RepeatCheck":
                case "Qc_ProductCheck_RepeatCheck":
                    return RepeatCheck(objectCode.Substring(0, objectCode.LastIndexOf('_')), condition);
                case "Qc_StockCheck_DisposeCheck":
                    return DisposeCheck("Qc_StockCheck", "Qc_RejectDisposal", condition);
                case "Qc_ProductCheck_DisposeCheck":
                    return DisposeCheck("Qc_ProductCheck", "Qc_ProductRejectDisposal", condition);
                case "Cwzz_CashFlowAdjust_Insert":
                    return CashFlowAllot(request);
                case "XML_QueryReport_InsertReport":
                case "XML_QueryReport_UpdateReport":
                    ReportPeriod(condition);
                    break;
            }
            return null;
        }

        /// <summary>
        /// 工资类别增加人员：人员档案中符合 AddQueryCondition、还不在类别（QueryCondition）中的人员加入类别；
        /// 答复类别的人员（BaseSetDataTable）和新增的人数（RenShuDataTable）。
        /// </summary>
        private DataSet SortEmpAdd(DataSet request)
        {
            List<Condition> sort = Conditions(request.Tables["QueryCondition"]);
            List<Condition> picks = Conditions(request.Tables["AddQueryCondition"]).FindAll(c => c.Name.Length > 0 && c.Value.Length > 0);
            DataTable employees = Table("PM_SortEmp.BaseSetDataTable");
            int added = 0;
            foreach (DataRow person in Matching(Table("Gy_Person.BaseSetDataTable"), picks))
            {
                if (Matching(employees, new List<Condition>(sort) { new Condition("PersonCode", Text(person, "PersonCode")) }).Count > 0)
                    continue;
                DataRow row = employees.NewRow();
                foreach (DataColumn column in person.Table.Columns)
                {
                    if (employees.Columns.Contains(column.ColumnName))
                        SetValue(row, employees.Columns[column.ColumnName], person[column]);
                }
                sort.ForEach(c => SetValue(row, employees.Columns[c.Name], c.Value));
                SetValue(row, employees.Columns["SortEmpID"], NextCounter(IdCounter).ToString(CultureInfo.InvariantCulture));
                SetValue(row, employees.Columns["StopFlag"], "False");
                employees.Rows.Add(row);
                added++;
            }
            DataSet reply = new DataSet();
            Query("PM_SortEmp", request.Tables["QueryCondition"], false, null, null, reply);
            DataTable count = new DataTable("RenShuDataTable");
            count.Columns.Add("RenShu", typeof(int));
            count.Rows.Add(added);
            reply.Tables.Add(count);
            return reply;
        }

        /// <summary>
        /// 由检验单（条件的 …MainID）复检出的单据：实体中 RelaCheckMainID 为该 ID 的第一行（没有时为 null）。
        /// </summary>
        private DataRow Repeat(string entity, Condition slip)
        {
            foreach (DataTable table in EntityTables(entity))
            {
                if (!table.Columns.Contains("RelaCheckMainID") || !table.Columns.Contains(slip.Name))
                    continue;
                List<DataRow> rows = Matching(table, new List<Condition> { new Condition("RelaCheckMainID", slip.Value) });
                if (rows.Count > 0)
                    return rows[0];
            }
            return null;
        }

        /// <summary>
        /// 复检检查：RepeatCheck(RepeatFlag, …MainID)，RepeatFlag 0 = 还没有复检单（ID 为原检验单），1 = 已有（ID 为复检单）。
        /// </summary>
        private DataSet RepeatCheck(string entity, DataTable condition)
        {
            Condition slip = Conditions(condition)[0];
            DataRow repeat = Repeat(entity, slip);
            return Flagged("RepeatCheck", "RepeatFlag", repeat == null ? "0" : "1", slip.Name, repeat == null ? slip.Value : Text(repeat, slip.Name));
        }

        /// <summary>
        /// 评审检查：DisposeCheck(IsDispose, …MainID)。有复检单时评审复检单，否则评审检验单；
        /// IsDispose 0 = 检验单未评审，1 = 检验单已评审，2 = 复检单未评审，3 = 复检单已评审（评审单以所评审单据的 ID 为键）。
        /// </summary>
        private DataSet DisposeCheck(string entity, string disposal, DataTable condition)
        {
            Condition slip = Conditions(condition)[0];
            DataRow repeat = Repeat(entity, slip);
            string id = repeat == null ? slip.Value : Text(repeat, slip.Name);
            List<Condition> key = new List<Condition> { new Condition(slip.Name, id) };
            int state = repeat == null ? 0 : 2;
            if (EntityTables(disposal).Exists(t => t.Columns.Contains(slip.Name) && Matching(t, key).Count > 0))
                state++;
            return Flagged("DisposeCheck", "IsDispose", state.ToString(CultureInfo.InvariantCulture), slip.Name, id);
        }

        private static DataSet Flagged(string table, string flagName, string flag, string idName, string id)
        {
            DataTable answer = new DataTable(table);
            answer.Columns.Add(flagName, typeof(string));
            answer.Columns.Add(idName, typeof(string));
            answer.Rows.Add(flag, id);
            DataSet reply = new DataSet();
            reply.Tables.Add(answer);
            return reply;
        }

        /// <summary>
        /// 现金流量分配：凭证（VoucherMainID 表）的分配行（GridDataTable）替换原有的行，带上项目名称和流入流出标志，
        /// 年度、期间存为 VoucherKjYear、VoucherPeriod；凭证各行的 CashFlowMoney 记下分配金额合计（流入加、流出减）。
        /// </summary>
        private DataSet CashFlowAllot(DataSet request)
        {
            List<Condition> voucher = new List<Condition> { new Condition("VoucherMainID", Text(request.Tables["VoucherMainID"].Rows[0], "VoucherMainID")) };
            DataTable lines = request.Tables["GridDataTable"].Copy();
            lines.Columns["KjYear"].ColumnName = "VoucherKjYear";
            lines.Columns["Period"].ColumnName = "VoucherPeriod";
            lines.Columns.Add("CashFlowItemName", typeof(string));
            lines.Columns.Add("FlowInFlag", typeof(string));
            decimal total = 0;
            foreach (DataRow line in lines.Rows)
            {
                foreach (DataRow item in Matching(Table("Gy_CashFlowItem.BaseSetDataTable"), new List<Condition> { new Condition("CashFlowItemCode", Text(line, "CashFlowItemCode")) }))
                {
                    line["CashFlowItemName"] = item["CashFlowItemName"];
                    line["FlowInFlag"] = item["FlowInFlag"];
                }
                decimal money = decimal.Parse(Text(line, "Money"), NumberStyles.Number, CultureInfo.InvariantCulture);
                total += Text(line, "FlowInFlag") == "01" ? money : -money;
            }
            Remove(TargetTable("Cwzz_CashFlowAdjust", lines), voucher);
            Append("Cwzz_CashFlowAdjust", lines);
            foreach (DataRow row in Matching(Table("Cwzz_CashFlowAdjust.ReturnTable"), voucher))
                SetValue(row, row.Table.Columns["CashFlowMoney"], total.ToString(CultureInfo.InvariantCulture));
            DataSet reply = new DataSet();
            reply.Tables.Add(CurrentId(voucher[0].Value));
            return reply;
        }

        /// <summary>
        /// 报表接收只送报表时间（如 资产负债表_2026-11-30）：没有 KjYear 时，由其“_”后的日期补上 KjYear、Period、ReportDate 条件行。
        /// </summary>
        private static void ReportPeriod(DataTable condition)
        {
            List<Condition> conditions = Conditions(condition);
            Condition time = conditions.Find(c => c.Name == "ReportTime");
            DateTime date;
            if (time == null || conditions.Exists(c => c.Name == "KjYear") || !TryDate(time.Value.Substring(time.Value.LastIndexOf('_') + 1), out date))
                return;
            condition.Rows.Add(new object[] { "KjYear", date.Year.ToString(CultureInfo.InvariantCulture) });
            condition.Rows.Add(new object[] { "Period", date.Month.ToString(CultureInfo.InvariantCulture) });
            condition.Rows.Add(new object[] { "ReportDate", date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) });
        }
    }
}
