/*
 * Describes the input columns of a grid and builds them from a column-definition table.
 * GridInputColumnAttribute holds one column's settings and maps its numeric DataType code to a
 * .NET type. GridInputColumnCollection keeps these settings in the order they were added and finds
 * them by Name. AddColumn reads one definition row through FromRow, which reads every field
 * through Text, so a missing, null or blank cell falls back to a default. It then registers the
 * settings and adds a matching C1FlexGrid column. GridValidityValue keeps a check message for each
 * row key in a hashtable.
 */
using System;
using System.Collections;
using System.Data;

namespace ZENLEREX.Win.UserControl
{
    /// <summary>
    /// 列的数据类型
    /// </summary>
    public class ResultDataType
    {
        public const int StringDataType = 0;
        public const int IntegerDataType = 1;
        public const int DecimalDataType = 2;
        public const int DateDataType = 3;
        public const int BooleanDataType = 4;
    }

    /// <summary>
    /// 各行的校验结果,键为"{行号}",空为通过
    /// </summary>
    public class GridValidityValue
    {
        /// <summary>
        /// Keys are row-key strings; a key that was never set reads back as an empty string rather
        /// than null.
        /// </summary>
        private Hashtable htValue = new Hashtable();

        public string this[string sRowKey]
        {
            get { return htValue.Contains(sRowKey) ? (string)htValue[sRowKey] : string.Empty; }
            set { htValue[sRowKey] = value; }
        }
    }

    /// <summary>
    /// 表格列的属性。DataType:0字符,1整数,2数值,3日期,4逻辑
    /// </summary>
    public class GridInputColumnAttribute
    {
        public string Name = string.Empty;
        public string FieldsName = string.Empty;
        public string Caption = string.Empty;
        public int DataType = ResultDataType.StringDataType;
        public bool Edit = true;
        public bool ReturnData = true;
        public bool CopyData = true;
        public bool NotAllowEmpty = false;
        public bool Sum = false;
        public int InputLength = 50;
        public int IntLength = 12;
        public int DecimalLength = 2;
        public string ConsultCode = string.Empty;
        /// <summary>
        /// 参照结果填入的列(名称;...),为空时填入同名的各列
        /// </summary>
        public string ReferenceFieldName = string.Empty;
        public string ConsultSql = string.Empty;
        public string ValidityCheckCode = string.Empty;
        public string ValidityCheckSql = string.Empty;
        public GridValidityValue ValidityValue = new GridValidityValue();

        /// <summary>
        /// 列的.NET类型
        /// </summary>
        public Type ColumnType
        {
            get
            {
                // Codes outside 1 to 4, including 0 and any unknown number, fall through to
                // string.
                switch (DataType)
                {
                    case ResultDataType.IntegerDataType: return typeof(int);
                    case ResultDataType.DecimalDataType: return typeof(decimal);
                    case ResultDataType.DateDataType: return typeof(DateTime);
                    case ResultDataType.BooleanDataType: return typeof(bool);
                }
                return typeof(string);
            }
        }
    }

    /// <summary>
    /// 表格列属性集合,按列名取
    /// </summary>
    public class GridInputColumnCollection : IEnumerable
    {
        /// <summary>
        /// Holds GridInputColumnAttribute items in insertion order; Add does not reject a name that
        /// is already present.
        /// </summary>
        private ArrayList alColumn = new ArrayList();

        public GridInputColumnAttribute this[string sName]
        {
            get
            {
                // Linear search by Name: with duplicate names the first one added wins, and a name
                // that is not found gives null.
                foreach (GridInputColumnAttribute a in alColumn)
                {
                    if (a.Name == sName) return a;
                }
                return null;
            }
        }

        public GridInputColumnAttribute this[int i]
        {
            get { return (GridInputColumnAttribute)alColumn[i]; }
        }

        public int Count
        {
            get { return alColumn.Count; }
        }

        public void Add(GridInputColumnAttribute attribute, string sName)
        {
            // Name is always overwritten with sName, but FieldsName is filled only when it is
            // empty, so a field name set beforehand is kept.
            attribute.Name = sName;
            if (attribute.FieldsName == string.Empty) attribute.FieldsName = sName;
            alColumn.Add(attribute);
        }

        public void Remove(string sName)
        {
            GridInputColumnAttribute a = this[sName];
            // Removes only the first entry found under that name; an unknown name does nothing.
            if (a != null) alColumn.Remove(a);
        }

        public void Clear()
        {
            alColumn.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return alColumn.GetEnumerator();
        }

        /// <summary>
        /// 按列定义表的一行增加表格列和列属性:名称、标题、类型、宽度、是否可见,数值右对齐,日期按年-月-日显示;
        /// 表格已有该列时返回null
        /// </summary>
        public C1.Win.C1FlexGrid.Column AddColumn(C1.Win.C1FlexGrid.ColumnCollection cols, DataRow dr)
        {
            GridInputColumnAttribute a = FromRow(dr);
            // The check is against the grid's own columns, so a grid column added by other code
            // also blocks the row; in that case nothing is registered in this collection either.
            if (cols[a.Name] != null) return null;
            Add(a, a.Name);
            C1.Win.C1FlexGrid.Column c = cols.Add();
            c.Name = a.Name;
            c.Caption = a.Caption;
            c.DataType = a.ColumnType;
            // Width and Visible are read here rather than in FromRow because they apply only to
            // the grid column. A blank Width gives 80, and int.Parse or bool.Parse throw
            // FormatException on other text, e.g. Visible "1".
            c.Width = int.Parse(Text(dr, "Width", "80"));
            c.Visible = bool.Parse(Text(dr, "Visible", "True"));
            if (a.DataType == ResultDataType.IntegerDataType || a.DataType == ResultDataType.DecimalDataType) c.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            if (a.DataType == ResultDataType.DateDataType) c.Format = "yyyy-MM-dd";
            return c;
        }

        /// <summary>
        /// 由列定义表(Name,Caption,DataType,Width,Visible,Edit,NotAllowEmpty,CopyData,Sum,DecimalLength,ConsultCode,ReferenceFieldName)生成
        /// </summary>
        public static GridInputColumnAttribute FromRow(DataRow dr)
        {
            GridInputColumnAttribute a = new GridInputColumnAttribute();
            // Caption falls back to Name, so a row with Name "Qty" and a blank Caption gets the
            // caption "Qty".
            a.Name = Text(dr, "Name", string.Empty);
            a.FieldsName = a.Name;
            a.Caption = Text(dr, "Caption", a.Name);
            // DataType text must parse as an integer; a number such as 7 parses, but ColumnType
            // then treats the column as string.
            a.DataType = int.Parse(Text(dr, "DataType", "0"));
            a.Edit = bool.Parse(Text(dr, "Edit", "True"));
            a.NotAllowEmpty = bool.Parse(Text(dr, "NotAllowEmpty", "False"));
            a.CopyData = bool.Parse(Text(dr, "CopyData", "True"));
            a.Sum = bool.Parse(Text(dr, "Sum", "False"));
            a.DecimalLength = int.Parse(Text(dr, "DecimalLength", "2"));
            a.ConsultCode = Text(dr, "ConsultCode", string.Empty);
            a.ReferenceFieldName = Text(dr, "ReferenceFieldName", string.Empty);
            return a;
        }

        /// <summary>
        /// 取列定义表中的值,没有该列或为空时取默认值
        /// </summary>
        public static string Text(DataRow dr, string sColumn, string sDefault)
        {
            // Whitespace-only cells count as blank, e.g. "  " with default "80" returns "80";
            // non-blank values are returned trimmed.
            if (!dr.Table.Columns.Contains(sColumn) || dr[sColumn] == DBNull.Value || dr[sColumn].ToString().Trim() == string.Empty) return sDefault;
            return dr[sColumn].ToString().Trim();
        }
    }
}
