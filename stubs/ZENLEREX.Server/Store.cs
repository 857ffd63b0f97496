// Stand-in for the ZENLEREX business server (the real one is another program, not rebuilt here).
// One database's store: a DataSet of entity tables ("<Entity>.<Table>") saved as <dataFolder>/<DataBasesName>.xml,
// and the generic Execute (Insert / Update / Delete / Check / AbandonCheck / query, bill numbers) described in
// README.md ("Stand-in server data"); Handlers.cs does the operations a map row can't say. Callers hold the server's lock.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace ZENLEREX.Server
{
    /// <summary>
    /// 一个账套的数据：实体表加计数器表 Counter(Name, Value)，每次修改后写回文件。
    /// </summary>
    internal partial class Store
    {
        private const string CounterTable = "Counter";
        private const string IdCounter = "ID";
        // 审核写入前各列的原值（每次审核一行：操作编码、列名、原值以 Tab 分隔），弃审据此恢复；不随查询答复
        private const string UndoColumn = "CheckUndo";

        private readonly DataSet data;
        private readonly string path;
        /// <summary>
        /// 用户表 Gy_User(UserCode, UserName)，审核写入用户编码时在旁边存入其名称。
        /// </summary>
        public DataTable Users;

        private Store(DataSet data, string path)
        {
            this.data = data;
            this.path = path;
        }

        /// <summary>
        /// 读取账套文件；文件不存在时用种子中的实体表新建并保存。
        /// </summary>
        public static Store Open(string path, DataSet seed)
        {
            DataSet ds = new DataSet("Store");
            if (File.Exists(path))
            {
                ds.ReadXml(path, XmlReadMode.ReadSchema);
                return new Store(ds, path);
            }
            foreach (DataTable table in seed.Tables)
            {
                if (table.TableName.IndexOf('.') > 0)
                    ds.Tables.Add(table.Copy());
            }
            DataTable counter = new DataTable(CounterTable);
            counter.Columns.Add("Name", typeof(string));
            counter.Columns.Add("Value", typeof(long));
            // Generated IDs start after the largest whole-number ID of the base data, so they never collide.
            counter.Rows.Add(IdCounter, MaxId(ds));
            ds.Tables.Add(counter);
            Store store = new Store(ds, path);
            store.Save();
            return store;
        }

        /// <summary>
        /// 实体表（不存在时为 null）。
        /// </summary>
        public DataTable Table(string name)
        {
            foreach (DataTable table in data.Tables)
            {
                if (table.TableName == name)
                    return table;
            }
            return null;
        }

        /// <summary>
        /// 执行 ObjectCode 指定的操作（UpdateUserPassWord 由 BusinessServer 处理）；user：请求所在会话登录的用户。
        /// </summary>
        public DataSet Execute(DataSet request, string objectCode, DataTable operationMap, string user)
        {
            DataSet reply = new DataSet();
            DataTable condition = ConditionTable(request);
            if (objectCode == "Gy_BillIdCode_Get")
            {
                reply.Tables.Add(BillIdCode(condition));
                Save();
                return reply;
            }
            DataSet handled = Handle(request, objectCode, condition);
            if (handled != null)
            {
                Save();
                return handled;
            }

            int last = objectCode.LastIndexOf('_');
            string operation = Mapped(objectCode, operationMap, "Operation") ?? (last >= 0 ? objectCode.Substring(last + 1) : "");
            string entity = Mapped(objectCode, operationMap, "Entity") ?? (last >= 0 ? objectCode.Substring(0, last) : objectCode);
            List<DataTable> tables = new List<DataTable>();
            foreach (DataTable table in request.Tables)
            {
                if (table.TableName != "InOperation" && !IsConditionTable(table))
                    tables.Add(table);
            }
            // OperationMap.Key：识别记录的条件名（逗号分隔），其余条件是值；OperationMap.Record：条件的 Name/Value
            // 行本身是要保存的一条记录（存入该表）；OperationMap.Rename：值的条件名到列名（如 UserCode=Checker）。
            string[] keyNames = (Mapped(objectCode, operationMap, "Key") ?? "").Split(',');
            // OperationMap.Values：请求中一张 Name/Value 表（如单据表头 BillInfo），其值写入其他各数据表的每一行，本身不保存；
            // OperationMap.Id：行自己的键不是第一个空着的 …ID 列时指明它（如 ParaId、OrderSubID、ChangeID,DetailID），见 NumberRows。
            string values = Mapped(objectCode, operationMap, "Values");
            string[] rowId = (Mapped(objectCode, operationMap, "Id") ?? "").Split(',');
            if (values != null && request.Tables.Contains(values))
            {
                tables.Remove(request.Tables[values]);
                foreach (DataTable table in tables)
                    WriteValues(table, request.Tables[values]);
            }
            string record = Mapped(objectCode, operationMap, "Record");
            if (record != null && condition != null)
                tables.Add(RecordTable(record, condition));
            // OperationMap.User：写入会话登录用户编码的列（考勤统计的审核只发送勾选行的 ID，审核人取自登录）
            string userColumn = Mapped(objectCode, operationMap, "User");
            if (userColumn != null && condition != null && !condition.Columns.Contains("Name"))
            {
                condition.Columns.Add(userColumn, typeof(string));
                foreach (DataRow row in condition.Rows)
                    row[userColumn] = user;
            }
            // OperationMap.Other：重复检查中指明记录本身的条件（如 PersonCode），只与其他记录比较；
            // OperationMap.Empty：值为空时也比较的条件（如各项目编码），只与该列为空的记录相同
            string other = Mapped(objectCode, operationMap, "Other") ?? "";
            string empty = Mapped(objectCode, operationMap, "Empty") ?? "";
            if ((other + empty).Length > 0 && condition != null && condition.Columns.Contains("Name"))
            {
                if (!condition.Columns.Contains("QueryConnectionType"))
                    condition.Columns.Add("QueryConnectionType", typeof(string));
                foreach (DataRow row in condition.Rows)
                {
                    if (Array.IndexOf(other.Split(','), Text(row, "Name").Trim()) >= 0)
                        row["QueryConnectionType"] = "<>";
                    else if (Array.IndexOf(empty.Split(','), Text(row, "Name").Trim()) >= 0 && Text(row, "Value").Trim().Length == 0)
                        row["Value"] = "IS NULL";
                }
            }
            if (keyNames[0].Length > 0 && condition != null)
                condition = KeyFirst(condition, keyNames, Mapped(objectCode, operationMap, "Rename"), record != null);

            if (Is(operation, "Insert") || Is(operation, "Update"))
                tables = WithParameters(tables);
            // OperationMap.Fill：保存的行空着或没有的列取该实体中 …ID 键相同的记录的值（如批量变动取各卡片的值）
            string fill = Mapped(objectCode, operationMap, "Fill");
            if (fill != null)
                tables = tables.ConvertAll(table => Joined(table, EntityTables(fill)));
            if (Is(operation, "Insert"))
            {
                string idColumn;
                DataTable current = Insert(entity, tables, rowId, keyNames, out idColumn);
                reply.Tables.Add(current);
                // 新键也以其列名为表名返回（如 Gy_Presentiment_Msg_Level_Insert 从 MsgID 表读新级次的 ID）。
                if (idColumn != null && idColumn != current.TableName)
                {
                    DataTable named = current.Copy();
                    named.TableName = idColumn;
                    reply.Tables.Add(named);
                }
            }
            else if (Is(operation, "Update"))
                reply.Tables.Add(Update(entity, condition, tables, keyNames, rowId));
            else if (Is(operation, "Delete"))
                Delete(entity, condition);
            else if (Is(operation, "Check") && condition == null && keyNames[0].Length > 0)
                CheckRows(entity, tables, keyNames, Mapped(objectCode, operationMap, "Rename"), objectCode);
            else if (Is(operation, "Check"))
                Check(entity, condition, objectCode);
            else if (Is(operation, "AbandonCheck"))
                // 弃审撤销同名的审核（AbandonCheck1 撤销 Check1，UnCheckReport 撤销 CheckReport）
                AbandonCheck(entity, condition, objectCode.Substring(0, last + 1) + Regex.Replace(objectCode.Substring(last + 1), "^(Abandon|Un)", ""));
            else
            {
                string columns = Mapped(objectCode, operationMap, "Columns");
                Query(entity, WithTableConditions(condition, tables), Is(operation, "QueryOne"), Mapped(objectCode, operationMap, "Join"),
                    columns == null ? null : columns.Split(','), reply);
                Sort(reply, Mapped(objectCode, operationMap, "Order"));
                return reply;
            }
            // OperationMap.Answer：修改后还答复该实体按条件查到的各表（如检验单保存后的判定等级 BillGrade）
            string answer = Mapped(objectCode, operationMap, "Answer");
            if (answer != null)
            {
                DataSet answered = new DataSet();
                Query(answer, condition, false, null, null, answered);
                foreach (DataTable table in answered.Tables)
                {
                    if (!reply.Tables.Contains(table.TableName))
                        reply.Tables.Add(table.Copy());
                }
            }
            Save();
            return reply;
        }

        #region 操作

        /// <summary>
        /// 追加各数据表的行到 E.T，每行自己的键为空时取新值（NumberRows）。idColumn：CurrentID 的值所在的列。
        /// 表中已有 OperationMap.Key 各列的值都相同的行时，如数据库的键一样拒绝，什么也不保存。
        /// </summary>
        private DataTable Insert(string entity, List<DataTable> tables, string[] rowId, string[] keyNames, out string idColumn)
        {
            foreach (DataTable table in tables)
            {
                DataTable target = Table(entity + "." + table.TableName);
                if (target == null || !Array.TrueForAll(keyNames, k => table.Columns.Contains(k) && target.Columns.Contains(k)))
                    continue;
                foreach (DataRow row in table.Rows)
                {
                    List<Condition> key = new List<string>(keyNames).ConvertAll(k => new Condition(k, ValueText(row[k])));
                    if (Matching(target, key).Count > 0)
                        throw new InvalidOperationException(string.Join(" ", key.ConvertAll(k => k.Value.Trim()).FindAll(v => v.Length > 0).ToArray()) + " 已存在，不能重复保存！");
                }
            }
            string first = null;
            idColumn = null;
            foreach (DataTable table in tables)
            {
                string column;
                string id = NumberRows(table, rowId, new List<Condition>(), out column);
                if (first == null && id != null)
                {
                    first = id;
                    idColumn = column;
                }
                Append(entity, table);
            }
            if (first == null)
            {
                foreach (DataTable table in tables)
                {
                    DataColumn id = table.Columns.Contains(rowId[0]) ? table.Columns[rowId[0]] : FirstIdColumn(table, c => true);
                    if (id != null && table.Rows.Count > 0)
                    {
                        first = ValueText(table.Rows[0][id]);
                        idColumn = id.ColumnName;
                        break;
                    }
                }
            }
            return CurrentId(first);
        }

        /// <summary>
        /// 按键删除 E.T 中的旧行再追加新行。键 = 名称是 T 的列且值非空的条件；没有时按每行第一个有值的 …ID 列。
        /// OperationMap.Key 列出的键不在条件中而是 T 的列时（表格录入的一行，如 UserCode），逐行按条件的键加该行的键替换，
        /// 行中空着的条件键列取条件的值。
        /// </summary>
        private DataTable Update(string entity, DataTable condition, List<DataTable> tables, string[] keyNames, string[] rowId)
        {
            string current = null;
            foreach (DataTable table in tables)
            {
                DataTable target = TargetTable(entity, table);
                int position = -1;
                List<Condition> key = new List<Condition>();
                foreach (Condition c in Conditions(condition))
                {
                    if (c.Value.Length > 0 && table.Columns.Contains(c.Name))
                        key.Add(new Condition(c.Name, c.Value));
                }
                // 保留的和新增的行都有行 ID（如新增后未重新读取就修改的计划，明细没有 PlanSubID）
                string numbered;
                NumberRows(table, rowId, key, out numbered);
                List<string> rowKeys = new List<string>();
                foreach (string name in keyNames)
                {
                    if (table.Columns.Contains(name) && !key.Exists(k => k.Name == name))
                        rowKeys.Add(name);
                }
                if (rowKeys.Count > 0)
                {
                    foreach (DataRow row in table.Rows)
                    {
                        List<Condition> rowKey = new List<Condition>(key);
                        foreach (Condition k in key)
                        {
                            if (ValueText(row[k.Name]).Trim().Length == 0)
                                SetValue(row, table.Columns[k.Name], k.Value);
                        }
                        foreach (string name in rowKeys)
                            rowKey.Add(new Condition(name, ValueText(row[name]).Trim()));
                        DataTable one = table.Clone();
                        one.ImportRow(row);
                        Append(entity, one, Remove(target, rowKey));
                    }
                    if (current == null && key.Count > 0)
                        current = key[0].Value;
                    continue;
                }
                if (key.Count > 0)
                {
                    position = Remove(target, key);
                    if (current == null)
                        current = key[0].Value;
                }
                else
                {
                    foreach (DataRow row in table.Rows)
                    {
                        foreach (DataColumn column in table.Columns)
                        {
                            string value = ValueText(row[column]).Trim();
                            if (!IsIdColumn(column, rowId) || value.Length == 0)
                                continue;
                            int removed = Remove(target, new List<Condition> { new Condition(column.ColumnName, value) });
                            if (position < 0)
                                position = removed;
                            if (current == null)
                                current = value;
                            break;
                        }
                    }
                }
                // 修改后的行留在原来的位置
                Append(entity, table, position);
            }
            return CurrentId(current);
        }

        /// <summary>
        /// 每行自己的键（OperationMap.Id 的列，否则第一个空着或为 0 的 …ID 列，修改的键列除外）为空时取计数器的下一个值；
        /// 其他空着的 …ID 列是表单没有填的关联，保持为空。返回第一个新值（没有时为 null），column 为其列名。
        /// </summary>
        private string NumberRows(DataTable table, string[] rowId, List<Condition> key, out string column)
        {
            string first = null;
            column = null;
            List<string> mapped = new List<string>(rowId).FindAll(table.Columns.Contains);
            foreach (DataRow row in table.Rows)
            {
                List<DataColumn> own = mapped.ConvertAll(name => table.Columns[name]);
                if (own.Count == 0)
                    own.Add(FirstIdColumn(table, c => NoId(row[c]) && !key.Exists(k => k.Name == c.ColumnName)));
                foreach (DataColumn c in own.FindAll(c => c != null && NoId(row[c])))
                {
                    string id = NextCounter(IdCounter).ToString(CultureInfo.InvariantCulture);
                    SetValue(row, c, id);
                    if (first == null)
                    {
                        first = id;
                        column = c.ColumnName;
                    }
                }
            }
            return first;
        }

        /// <summary>
        /// 从实体中含有全部条件列的每张表删除匹配的行；同名的几个条件各删一条；没有可用条件时不删除。
        /// </summary>
        private void Delete(string entity, DataTable condition)
        {
            List<DataTable> tables = EntityTables(entity);
            List<Condition> key = new List<Condition>();
            foreach (Condition c in Conditions(condition))
            {
                if (c.Value.Length > 0 && tables.Exists(t => t.Columns.Contains(c.Name)))
                    key.Add(new Condition(c.Name, c.Value));
            }
            if (key.Count == 0)
                return;
            // 同名的几个条件各是一条记录的键（如 PM_SortEmp_Delete 为选中的每一行发一个 SortEmpID），逐条删除。
            List<Condition> single = key.FindAll(c => key.FindAll(k => k.Name == c.Name).Count == 1);
            List<List<Condition>> keys = new List<List<Condition>>();
            foreach (Condition c in key)
            {
                if (!single.Contains(c))
                    keys.Add(new List<Condition>(single) { c });
            }
            if (keys.Count == 0)
                keys.Add(key);
            foreach (DataTable table in tables)
            {
                if (key.TrueForAll(c => table.Columns.Contains(c.Name)))
                    keys.ForEach(k => Remove(table, k));
            }
        }

        /// <summary>
        /// Name/Value 表的各值写入表的每一行（缺少的列按字符串列增加）。
        /// </summary>
        private static void WriteValues(DataTable table, DataTable values)
        {
            foreach (Condition c in Conditions(values))
            {
                if (c.Name.Length == 0)
                    continue;
                if (!table.Columns.Contains(c.Name))
                    table.Columns.Add(c.Name, typeof(string));
                foreach (DataRow row in table.Rows)
                    SetValue(row, table.Columns[c.Name], c.Value);
            }
        }

        /// <summary>
        /// 条件的 Name/Value 行作为一行记录的表。
        /// </summary>
        private static DataTable RecordTable(string name, DataTable condition)
        {
            DataTable record = new DataTable(name);
            DataRow row = record.NewRow();
            foreach (Condition c in Conditions(condition))
            {
                if (c.Name.Length == 0 || record.Columns.Contains(c.Name))
                    continue;
                record.Columns.Add(c.Name, typeof(string));
                row[c.Name] = c.Value;
            }
            record.Rows.Add(row);
            return record;
        }

        /// <summary>
        /// 键条件在前、值条件在后（按 Rename 改名）的条件表；onlyKey 时只留键条件。
        /// </summary>
        private static DataTable KeyFirst(DataTable condition, string[] keyNames, string rename, bool onlyKey)
        {
            DataTable result = new DataTable("QueryCondition");
            result.Columns.Add("Name", typeof(string));
            result.Columns.Add("Value", typeof(string));
            List<Condition> conditions = Conditions(condition);
            foreach (Condition c in conditions)
            {
                if (Array.IndexOf(keyNames, c.Name) >= 0)
                    result.Rows.Add(new object[] { c.Name, c.Value });
            }
            result.ExtendedProperties["KeyCount"] = result.Rows.Count;
            foreach (Condition c in conditions)
            {
                if (onlyKey || Array.IndexOf(keyNames, c.Name) >= 0)
                    continue;
                string name = c.Name;
                foreach (string pair in (rename ?? "").Split(';'))
                {
                    string[] names = pair.Split('=');
                    if (names.Length == 2 && names[0].Trim() == name)
                        name = names[1].Trim();
                }
                result.Rows.Add(new object[] { name, c.Value });
            }
            return result;
        }

        /// <summary>
        /// 键条件：条件表标明了键的个数时为前几个，否则为第一个。
        /// </summary>
        private static List<Condition> KeyOf(DataTable condition, List<Condition> conditions)
        {
            int count = condition.ExtendedProperties.Contains("KeyCount") ? (int)condition.ExtendedProperties["KeyCount"] : 1;
            return conditions.GetRange(0, Math.Min(count, conditions.Count));
        }

        /// <summary>
        /// 审核：键 = 第一个条件（或 OperationMap.Key 列出的条件）；其余条件的 Name/Value 写入匹配的行，
        /// 用户编码（列名以 er 结尾，如 Checker、Checker1）旁边存入用户名（CheckerName、CheckerName1）。
        /// 写入前的值按操作编码记在行的 CheckUndo 中，供弃审恢复。
        /// </summary>
        private void Check(string entity, DataTable condition, string objectCode)
        {
            foreach (DataTable group in CheckGroups(condition))
            {
                List<Condition> conditions = Conditions(group);
                if (conditions.Count == 0 || conditions[0].Value.Length == 0)
                    continue;
                List<Condition> key = KeyOf(group, conditions);
                List<Condition> values = conditions.GetRange(key.Count, conditions.Count - key.Count).FindAll(c => c.Name.Length > 0);
                foreach (Condition c in values.ToArray())
                {
                    // 请求已带用户名（如多级审核的最后一级送 CheckerName）时不再加
                    string user = UserName(c.Value), name = Regex.Replace(c.Name, "er([0-9]*)$", "erName$1");
                    if (user != null && name != c.Name && !values.Exists(v => v.Name == name))
                        values.Add(new Condition(name, user));
                }
                foreach (DataTable table in EntityTables(entity))
                {
                    if (!key.TrueForAll(k => table.Columns.Contains(k.Name)))
                        continue;
                    foreach (Condition c in values.FindAll(v => !table.Columns.Contains(v.Name)))
                        table.Columns.Add(c.Name, typeof(string));
                    if (!table.Columns.Contains(UndoColumn))
                        table.Columns.Add(UndoColumn, typeof(string));
                    foreach (DataRow row in Matching(table, key))
                    {
                        string undo = objectCode;
                        foreach (Condition c in values)
                        {
                            undo += "\t" + c.Name + "\t" + ValueText(row[c.Name]);
                            SetValue(row, table.Columns[c.Name], c.Value);
                        }
                        row[UndoColumn] = (ValueText(row[UndoColumn]) + "\n" + undo).TrimStart('\n');
                    }
                }
            }
        }

        /// <summary>
        /// 没有条件行的审核（写入）：请求中含有全部 Key 列的数据表的每一行是一个键，该行的其余列和其他单行表的列（按 Rename 改名）
        /// 写入匹配的行，如勾选的计划分录（PlanMainID、PlanSubID）写入分配的供应商。
        /// </summary>
        private void CheckRows(string entity, List<DataTable> tables, string[] keyNames, string rename, string objectCode)
        {
            DataTable keys = tables.Find(t => Array.TrueForAll(keyNames, k => t.Columns.Contains(k)));
            if (keys == null)
                return;
            foreach (DataRow row in keys.Rows)
            {
                DataTable condition = new DataTable("QueryCondition");
                condition.Columns.Add("Name", typeof(string));
                condition.Columns.Add("Value", typeof(string));
                foreach (DataColumn column in keys.Columns)
                    condition.Rows.Add(column.ColumnName, ValueText(row[column]));
                foreach (DataTable table in tables)
                {
                    if (table == keys || table.Rows.Count != 1)
                        continue;
                    foreach (DataColumn column in table.Columns)
                        condition.Rows.Add(column.ColumnName, ValueText(table.Rows[0][column]));
                }
                Check(entity, KeyFirst(condition, keyNames, rename, false), objectCode);
            }
        }

        /// <summary>
        /// 弃审：键 = 第一个条件（或 OperationMap.Key 列出的条件）；匹配行中该审核操作写入的列恢复原值（多级审核的各级一起撤销，
        /// 其他审核操作如发货单的确认不动）。没有记录的行（种子数据中已审核的）清空审核人、审核人名称、审核日期和审核级次
        /// （带审核操作编码末尾的号，如 Checker1）。
        /// </summary>
        private void AbandonCheck(string entity, DataTable condition, string checkCode)
        {
            string n = Regex.Match(checkCode, "[0-9]*$").Value;
            foreach (DataTable group in CheckGroups(condition))
            {
                List<Condition> conditions = Conditions(group);
                if (conditions.Count == 0 || conditions[0].Value.Length == 0)
                    continue;
                List<Condition> key = KeyOf(group, conditions);
                foreach (DataTable table in EntityTables(entity))
                {
                    if (!key.TrueForAll(k => table.Columns.Contains(k.Name)))
                        continue;
                    foreach (DataRow row in Matching(table, key))
                    {
                        List<string> undo = new List<string>(Text(row, UndoColumn).Split('\n'));
                        List<string> done = undo.FindAll(u => u.Split('\t')[0] == checkCode);
                        if (done.Count == 0)
                            done.Add(string.Format("{0}\tChecker{1}\t\tCheckerName{1}\t\tCheckDate{1}\t\tCheckLevel{1}\t", checkCode, n));
                        // 后写入的先恢复，同一列写了几次时留下最早的原值
                        for (int i = done.Count - 1; i >= 0; i--)
                        {
                            string[] values = done[i].Split('\t');
                            for (int j = values.Length - 2; j > 0; j -= 2)
                            {
                                if (table.Columns.Contains(values[j]))
                                    SetValue(row, table.Columns[values[j]], values[j + 1].Length == 0 ? (object)DBNull.Value : values[j + 1]);
                            }
                        }
                        undo.RemoveAll(done.Contains);
                        if (table.Columns.Contains(UndoColumn))
                            row[UndoColumn] = string.Join("\n", undo.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// 查询：实体的每张表按条件过滤后以自己的名称返回，第一张同时作为 ReturnTable 和 BaseSetDataTable。
        /// 按键取一张单据（QueryOne）而条件中没有任何值时，不返回行。
        /// OperationMap.Join 指定的表（如单据明细 BillSubDataTable）最先返回，每行先补上实体其他表中同一 …ID 键的行的各列（如表头）；
        /// OperationMap.Columns 列出时，各表只返回这些列（如引用计划分录只带计划的编号、物料和数量，不带其审核人）。
        /// </summary>
        private void Query(string entity, DataTable condition, bool one, string join, string[] columns, DataSet reply)
        {
            DataTable first = null;
            bool noKey = one && !Conditions(condition).Exists(c => c.Value.Trim().Length > 0);
            List<DataTable> tables = EntityTables(entity);
            int joined = tables.FindIndex(t => t.TableName == entity + "." + join);
            if (joined >= 0)
            {
                DataTable lines = Joined(tables[joined], tables);
                tables.RemoveAt(joined);
                tables.Insert(0, lines);
            }
            foreach (DataTable table in tables)
            {
                List<Condition> filter = new List<Condition>();
                foreach (Condition c in Conditions(condition))
                {
                    string field = c.FieldName.Length > 0 && table.Columns.Contains(c.FieldName) ? c.FieldName : c.Name;
                    if (c.Value.Length > 0 && table.Columns.Contains(field))
                        filter.Add(new Condition(field, c.Value) { Operator = c.Operator, Group = c.Group });
                }
                DataTable result = table.Clone();
                result.TableName = table.TableName.Substring(entity.Length + 1);
                foreach (DataRow row in noKey ? new List<DataRow>() : Matching(table, filter))
                    result.ImportRow(row);
                if (result.Columns.Contains(UndoColumn))
                    result.Columns.Remove(UndoColumn);
                for (int i = result.Columns.Count - 1; columns != null && i >= 0; i--)
                {
                    if (Array.IndexOf(columns, result.Columns[i].ColumnName) < 0)
                        result.Columns.RemoveAt(i);
                }
                reply.Tables.Add(result);
                if (first == null)
                    first = result;
            }
            foreach (string name in new[] { "ReturnTable", "BaseSetDataTable" })
            {
                if (reply.Tables.Contains(name))
                    continue;
                DataTable copy = first != null ? first.Copy() : new DataTable();
                copy.TableName = name;
                reply.Tables.Add(copy);
            }
        }

        /// <summary>
        /// OperationMap.Order：答复的各表按该列排序（比较同条件的比较），列名后跟 DESC 时倒序（如 ReportTime DESC，最新的报表在前）；
        /// 相等的行保持原来的顺序。
        /// </summary>
        private static void Sort(DataSet reply, string order)
        {
            string[] words = (order ?? "").Split(' ');
            int sign = words.Length > 1 && words[1].Equals("DESC", StringComparison.OrdinalIgnoreCase) ? -1 : 1;
            foreach (DataTable table in reply.Tables)
            {
                if (!table.Columns.Contains(words[0]))
                    continue;
                List<DataRow> rows = new List<DataRow>(table.Select());
                Comparison<DataRow> compare = (a, b) => Compare(a[words[0]], ">", ValueText(b[words[0]])) ? sign
                    : Compare(a[words[0]], "<", ValueText(b[words[0]])) ? -sign : table.Rows.IndexOf(a).CompareTo(table.Rows.IndexOf(b));
                rows.Sort(compare);
                List<object[]> items = rows.ConvertAll(r => r.ItemArray);
                table.Rows.Clear();
                items.ForEach(r => table.Rows.Add(r));
            }
        }

        /// <summary>
        /// 表的副本，每行空着或没有的列取其他表中 …ID 键列相同的第一行的值。
        /// </summary>
        private static DataTable Joined(DataTable lines, List<DataTable> tables)
        {
            DataTable joined = lines.Copy();
            foreach (DataTable other in tables)
            {
                List<string> keys = new List<string>();
                foreach (DataColumn column in other.Columns)
                {
                    if (other != lines && IsIdColumn(column) && lines.Columns.Contains(column.ColumnName))
                        keys.Add(column.ColumnName);
                }
                if (keys.Count == 0)
                    continue;
                foreach (DataColumn column in other.Columns)
                {
                    if (!joined.Columns.Contains(column.ColumnName))
                        joined.Columns.Add(column.ColumnName, column.DataType);
                }
                foreach (DataRow row in joined.Rows)
                {
                    if (keys.Exists(k => ValueText(row[k]).Length == 0))
                        continue;
                    List<DataRow> match = Matching(other, keys.ConvertAll(k => new Condition(k, ValueText(row[k]))));
                    foreach (DataColumn column in other.Columns)
                    {
                        if (match.Count > 0 && ValueText(row[column.ColumnName]).Length == 0)
                            SetValue(row, joined.Columns[column.ColumnName], match[0][column]);
                    }
                }
            }
            return joined;
        }

        /// <summary>
        /// 单据号：BillID = ID 计数器的下一个值；BillCode = 规则 + yyyyMM + 按（规则, 年月）的四位流水号。
        /// </summary>
        private DataTable BillIdCode(DataTable condition)
        {
            string rule = "";
            string billDate = "";
            foreach (Condition c in Conditions(condition))
            {
                if (c.Name == "BillIdNumberCode")
                    rule = c.Value;
                else if (c.Name == "BillDate")
                    billDate = c.Value;
            }
            DateTime date;
            if (!TryDate(billDate, out date))
                date = DateTime.Today;
            string month = date.ToString("yyyyMM", CultureInfo.InvariantCulture);
            long id = NextCounter(IdCounter);
            long serial = NextCounter("Bill:" + rule + ":" + month);

            DataTable table = new DataTable("ReturnTable");
            table.Columns.Add("BillID", typeof(string));
            table.Columns.Add("BillCode", typeof(string));
            table.Rows.Add(id.ToString(CultureInfo.InvariantCulture), rule + month + serial.ToString("0000", CultureInfo.InvariantCulture));
            return table;
        }

        #endregion

        #region 辅助

        /// <summary>
        /// 查询条件的一行。
        /// </summary>
        private class Condition
        {
            public string Name;
            public string Value;
            public string FieldName = "";
            public string Operator = "=";
            // 0：必须满足；大于 0：多行条件表的第几行，行与行之间满足其一即可
            public int Group;

            public Condition(string name, string value)
            {
                Name = name;
                Value = value;
            }
        }

        private static List<Condition> Conditions(DataTable condition)
        {
            List<Condition> list = new List<Condition>();
            if (condition == null)
                return list;
            foreach (DataRow row in condition.Rows)
            {
                // 没有 Name 列的条件表（如 QueryCondition(AssetCode)）：每列是一个条件，列名 = 单元格的值。
                if (!condition.Columns.Contains("Name"))
                {
                    foreach (DataColumn column in condition.Columns)
                        list.Add(new Condition(column.ColumnName, ValueText(row[column])));
                    continue;
                }
                string name = Text(row, "Name").Trim();
                // 没有 Value 列时，值在以 Name 为名的列中（如 Name=ItemAccCodeID 的行的 ItemAccCodeID 列）
                Condition c = new Condition(name, condition.Columns.Contains("Value") ? Text(row, "Value") : Text(row, name));
                c.FieldName = Text(row, "FieldName").Trim();
                int.TryParse(Text(row, "Group"), out c.Group);
                string op = Text(row, "QueryConnectionType").Trim();
                if (op.Length > 0)
                    c.Operator = op;
                list.Add(c);
            }
            return list;
        }

        /// <summary>
        /// 条件表：QueryCondition，以及名称以 QueryCondition 结尾、有 Name 列的表（GridQueryCondition、AddQueryCondition 等），按请求中的顺序合成一张。
        /// </summary>
        private static bool IsConditionTable(DataTable table)
        {
            return table.TableName == "QueryCondition"
                || table.TableName.EndsWith("QueryCondition", StringComparison.Ordinal) && table.Columns.Contains("Name");
        }

        private static DataTable ConditionTable(DataSet request)
        {
            DataTable condition = null;
            foreach (DataTable table in request.Tables)
            {
                if (!IsConditionTable(table))
                    continue;
                if (condition == null)
                    condition = table.Clone();
                condition.Merge(table, false, MissingSchemaAction.Add);
            }
            return condition;
        }

        /// <summary>
        /// 审核、弃审的条件组：有 Name 列的条件表是一组；没有 Name 列的条件表每行一组，
        /// 如 QueryCondition(AttendanceStatResultID) 的每一行是一条勾选记录的键。
        /// </summary>
        private static List<DataTable> CheckGroups(DataTable condition)
        {
            List<DataTable> groups = new List<DataTable>();
            if (condition == null || condition.Columns.Contains("Name"))
            {
                groups.Add(condition);
                return groups;
            }
            foreach (DataRow row in condition.Rows)
            {
                DataTable one = condition.Clone();
                one.ImportRow(row);
                groups.Add(one);
            }
            return groups;
        }

        /// <summary>
        /// 新增、修改请求中的参数表：只有一列且列名与表名相同的一行表（如 MsgCode(MsgCode)、MsgLevel(MsgLevel)），或列名为 Value 的表
        /// （如批量变动的卡片 CardID(Value)），不作为数据保存，其值写入其他数据表各行中为空的该列（没有时增加），新行由此带上所属记录的键；
        /// 几个值时每行按每个值各存一行。没有其他数据表时照常保存。
        /// </summary>
        private static List<DataTable> WithParameters(List<DataTable> tables)
        {
            List<DataTable> parameters = tables.FindAll(t => t.Rows.Count > 0 && t.Columns.Count == 1
                && (t.Rows.Count == 1 && t.Columns[0].ColumnName == t.TableName || t.Columns[0].ColumnName == "Value"));
            List<DataTable> data = tables.FindAll(t => !parameters.Contains(t));
            if (parameters.Count == 0 || data.Count == 0)
                return tables;
            foreach (DataTable table in data)
            {
                foreach (DataTable parameter in parameters)
                {
                    string name = parameter.TableName;
                    if (!table.Columns.Contains(name))
                        table.Columns.Add(name, parameter.Columns[0].DataType);
                    foreach (DataRow row in table.Select())
                    {
                        object[] items = row.ItemArray;
                        table.Rows.Remove(row);
                        foreach (DataRow value in parameter.Rows)
                        {
                            DataRow added = table.Rows.Add(items);
                            if (ValueText(added[name]).Trim().Length == 0)
                                SetValue(added, table.Columns[name], value[0]);
                        }
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// OperationMap 中该操作编码的 Entity 或 Operation（没有或为空时为 null）。
        /// </summary>
        private static string Mapped(string objectCode, DataTable operationMap, string column)
        {
            if (operationMap == null || !operationMap.Columns.Contains("ObjectCode") || !operationMap.Columns.Contains(column))
                return null;
            foreach (DataRow row in operationMap.Rows)
            {
                if (Text(row, "ObjectCode").Trim() == objectCode && Text(row, column).Trim().Length > 0)
                    return Text(row, column).Trim();
            }
            return null;
        }

        /// <summary>
        /// 查询条件加上请求中其他表给出的条件：单行的 Name/Value 表为“Name = Value”，其他表的每列为“列名 = 值”，
        /// 几行的表的各行是几组条件，满足其一即可。
        /// </summary>
        private static DataTable WithTableConditions(DataTable condition, List<DataTable> tables)
        {
            DataTable all = condition != null && condition.Columns.Contains("Name") ? condition.Copy() : new DataTable("QueryCondition");
            foreach (string name in new[] { "Name", "Value", "Group" })
            {
                if (!all.Columns.Contains(name))
                    all.Columns.Add(name, typeof(string));
            }
            // 没有 Name 列的条件表：每列是一个条件（同 Conditions）。
            if (condition != null && !condition.Columns.Contains("Name"))
                tables = new List<DataTable>(tables) { condition };
            int group = 0;
            foreach (DataTable table in tables)
            {
                bool nameValue = table.Columns.Contains("Name") && table.Columns.Contains("Value");
                // 几行的表中有一行没有值时，满足它即可，不是条件
                if (table.Rows.Count > 1 && (nameValue || Array.Exists(table.Select(), r => Array.TrueForAll(r.ItemArray, v => ValueText(v).Trim().Length == 0))))
                    continue;
                // 几行的表（如勾选的几行计划分录）：满足其中一行即可
                foreach (DataRow row in table.Rows)
                {
                    group += table.Rows.Count > 1 ? 1 : 0;
                    foreach (DataColumn column in table.Columns)
                    {
                        DataRow added = all.NewRow();
                        added["Name"] = nameValue ? Text(row, "Name") : column.ColumnName;
                        added["Value"] = nameValue ? Text(row, "Value") : ValueText(row[column]);
                        added["Group"] = table.Rows.Count > 1 ? group : 0;
                        all.Rows.Add(added);
                        if (nameValue)
                            break;
                    }
                }
            }
            return all;
        }

        private static bool Is(string operation, string word)
        {
            return operation.StartsWith(word, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsIdColumn(DataColumn column, string[] rowId)
        {
            return IsIdColumn(column) || Array.IndexOf(rowId, column.ColumnName) >= 0;
        }

        private static bool NoId(object value)
        {
            string text = ValueText(value).Trim();
            return text.Length == 0 || text == "0";
        }

        private static bool IsIdColumn(DataColumn column)
        {
            return column.ColumnName.EndsWith("ID", StringComparison.Ordinal) && column.Expression.Length == 0;
        }

        private static DataColumn FirstIdColumn(DataTable table, Predicate<DataColumn> match)
        {
            foreach (DataColumn column in table.Columns)
            {
                if (IsIdColumn(column) && match(column))
                    return column;
            }
            return null;
        }

        private static long MaxId(DataSet ds)
        {
            long max = 0;
            foreach (DataTable table in ds.Tables)
            {
                foreach (DataColumn column in table.Columns)
                {
                    if (!IsIdColumn(column))
                        continue;
                    foreach (DataRow row in table.Rows)
                    {
                        long value;
                        if (long.TryParse(ValueText(row[column]).Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out value) && value > max)
                            max = value;
                    }
                }
            }
            return max;
        }

        private long NextCounter(string name)
        {
            DataTable counter = Table(CounterTable);
            if (counter == null)
            {
                counter = new DataTable(CounterTable);
                counter.Columns.Add("Name", typeof(string));
                counter.Columns.Add("Value", typeof(long));
                data.Tables.Add(counter);
            }
            foreach (DataRow row in counter.Rows)
            {
                if (Text(row, "Name") == name)
                {
                    long next = Convert.ToInt64(row["Value"], CultureInfo.InvariantCulture) + 1;
                    row["Value"] = next;
                    return next;
                }
            }
            counter.Rows.Add(name, 1L);
            return 1;
        }

        private static DataTable CurrentId(string value)
        {
            DataTable table = new DataTable("CurrentID");
            table.Columns.Add("Value", typeof(string));
            table.Rows.Add(value ?? "");
            return table;
        }

        private List<DataTable> EntityTables(string entity)
        {
            List<DataTable> list = new List<DataTable>();
            foreach (DataTable table in data.Tables)
            {
                if (table.TableName.StartsWith(entity + ".", StringComparison.Ordinal))
                    list.Add(table);
            }
            return list;
        }

        /// <summary>
        /// 存储表 E.T，没有时新建；缺少的列按传入列的类型补上。
        /// </summary>
        private DataTable TargetTable(string entity, DataTable incoming)
        {
            string name = entity + "." + incoming.TableName;
            DataTable target = Table(name);
            if (target == null)
            {
                target = new DataTable(name);
                data.Tables.Add(target);
            }
            foreach (DataColumn column in incoming.Columns)
            {
                if (!target.Columns.Contains(column.ColumnName))
                    target.Columns.Add(column.ColumnName, column.DataType);
            }
            return target;
        }

        private void Append(string entity, DataTable incoming)
        {
            Append(entity, incoming, -1);
        }

        /// <summary>
        /// 追加行；position 不小于 0 时从该位置插入。
        /// </summary>
        private void Append(string entity, DataTable incoming, int position)
        {
            DataTable target = TargetTable(entity, incoming);
            foreach (DataRow row in incoming.Rows)
            {
                DataRow added = target.NewRow();
                foreach (DataColumn column in incoming.Columns)
                {
                    DataColumn to = target.Columns[column.ColumnName];
                    if (to.Expression.Length == 0)
                        SetValue(added, to, row[column]);
                }
                if (position >= 0 && position <= target.Rows.Count)
                    target.Rows.InsertAt(added, position++);
                else
                    target.Rows.Add(added);
            }
        }

        /// <summary>
        /// 删除匹配的行，返回第一行原来的位置（没有时为 -1）。
        /// </summary>
        private static int Remove(DataTable table, List<Condition> key)
        {
            List<DataRow> rows = Matching(table, key);
            int position = rows.Count > 0 ? table.Rows.IndexOf(rows[0]) : -1;
            foreach (DataRow row in rows)
                table.Rows.Remove(row);
            return position;
        }

        /// <summary>
        /// 满足各必须的条件、并满足某一组（Group）全部条件的行。
        /// </summary>
        private static List<DataRow> Matching(DataTable table, List<Condition> conditions)
        {
            List<DataRow> rows = new List<DataRow>();
            List<Condition> groups = conditions.FindAll(c => c.Group > 0);
            foreach (DataRow row in table.Rows)
            {
                Predicate<Condition> match = c => Compare(row[c.Name], c.Operator, c.Value);
                if (conditions.FindAll(c => c.Group == 0).TrueForAll(match)
                    && (groups.Count == 0 || groups.Exists(g => groups.FindAll(c => c.Group == g.Group).TrueForAll(match))))
                    rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// 比较：值为 IS NOT NULL / IS NULL 时看存储的值是否非空 / 为空；
        /// 两边都是数字按数字（没有存值的数字列按 0，如数据库中默认为 0 的税率），都是日期按日期，否则按去空格的字符串；
        /// like = 不区分大小写的包含（忽略 %）。
        /// 客户端的比较方式也写作数字：0等于, 1大于等于, 2小于等于, 3相似于。不认识的比较符按 = 处理。
        /// </summary>
        private static bool Compare(object stored, string op, string value)
        {
            string left = ValueText(stored).Trim();
            string right = (value ?? "").Trim();
            if (string.Equals(right, "IS NOT NULL", StringComparison.OrdinalIgnoreCase))
                return left.Length > 0;
            if (string.Equals(right, "IS NULL", StringComparison.OrdinalIgnoreCase))
                return left.Length == 0;
            op = op.Trim().ToLowerInvariant();
            if (op == "1") op = ">=";
            else if (op == "2") op = "<=";
            if (op == "like" || op == "3")
                return left.IndexOf(right.Replace("%", ""), StringComparison.OrdinalIgnoreCase) >= 0;

            int result;
            decimal leftNumber, rightNumber;
            DateTime leftDate, rightDate;
            NumberStyles number = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;
            if (decimal.TryParse(stored is DBNull ? "0" : left, number, CultureInfo.InvariantCulture, out leftNumber)
                && decimal.TryParse(right, number, CultureInfo.InvariantCulture, out rightNumber))
                result = leftNumber.CompareTo(rightNumber);
            else if (TryDate(left, out leftDate) && TryDate(right, out rightDate))
                result = leftDate.CompareTo(rightDate);
            else
                result = string.CompareOrdinal(left, right);

            switch (op)
            {
                case "<>": return result != 0;
                case ">": return result > 0;
                case ">=": return result >= 0;
                case "<": return result < 0;
                case "<=": return result <= 0;
                default: return result == 0;
            }
        }

        private static bool TryDate(string text, out DateTime date)
        {
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date);
        }

        /// <summary>
        /// 赋值；空字符串写入非字符串列时存 DBNull；日期写入文本列时存为种子数据的形式 yyyy-MM-dd（有时刻时后跟 HH:mm:ss）。
        /// </summary>
        private static void SetValue(DataRow row, DataColumn column, object value)
        {
            string text = value as string;
            if (value == null || value is DBNull || (text != null && text.Trim().Length == 0 && column.DataType != typeof(string)))
                row[column] = DBNull.Value;
            else if (value is DateTime && column.DataType == typeof(string))
                row[column] = ValueText(value).Replace(" 00:00:00", "");
            else
                row[column] = value;
        }

        /// <summary>
        /// 行中某列的文本（列不存在或为空时为 ""）。
        /// </summary>
        internal static string Text(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? ValueText(row[column]) : "";
        }

        /// <summary>
        /// 值的文本（不依赖区域设置；日期为 yyyy-MM-dd HH:mm:ss）。
        /// </summary>
        internal static string ValueText(object value)
        {
            if (value == null || value is DBNull)
                return "";
            if (value is DateTime)
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 用户编码的名称（不是用户编码时为 null）。
        /// </summary>
        private string UserName(string code)
        {
            foreach (DataRow row in Users == null ? new DataRow[0] : Users.Select())
            {
                if (Text(row, "UserCode") == code.Trim())
                    return Text(row, "UserName");
            }
            return null;
        }

        /// <summary>
        /// 写回账套文件（先写临时文件再替换）。
        /// </summary>
        private void Save()
        {
            string temp = path + ".tmp";
            data.WriteXml(temp, XmlWriteMode.WriteSchema);
            if (File.Exists(path))
                File.Delete(path);
            File.Move(temp, path);
        }

        #endregion
    }
}
