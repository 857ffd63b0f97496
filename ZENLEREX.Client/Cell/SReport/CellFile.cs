/*
 * Moves spreadsheet files between two local folders and a remote service through a spreadsheet
 * control. SaveFileToDb opens each listed .mod or .rep file from the receive folder and encodes
 * the control's buffer as Base64. It sends that with a name/value condition table to an insert
 * command, falling back to an update command, and noted cells go along as an extra table.
 * SaveDbToFile queries the service for templates or reports matching CompanyTable. SaveFile
 * decodes each returned content into the control, writes it into the send folder and records every
 * written path in SendFileList. CompanyTable must be filled before either call, and the control
 * held in _Cell may be swapped for a new one when it fails.
 */
using System;
using System.Data;
using System.IO;

namespace ZENLEREX.Client.Cell.SReport
{
    /// <summary>
    /// 电子表格文件操作类。
    /// 将电子表格文件存入数据库，以及从数据库中还原文件。
    /// </summary>
    public class CellFile
    {
        /// <summary>
        /// The control used for every open, buffer and save. It is null after the parameterless
        /// constructor: SaveFileToDb then replaces it through its fallback, while SaveDbToFile
        /// refuses to run.
        /// </summary>
        private AxCELL50Lib.AxCell _Cell = null;
        /// <summary>
        /// Rows describing what to send or fetch. Columns are read by name, so a table assigned
        /// through CompanyTable needs the same column names.
        /// </summary>
        private DataTable dtCompany;
        private string sendPath;
        private string recPath;
        /// <summary>
        /// Comma-separated list of files written by SaveDbToFile. It is reset only when a call
        /// passes that method's precondition check.
        /// </summary>
        private string FullFileName;

        /// <summary>
        /// 创建一个不关联电子表格的对象。
        /// </summary>
        public CellFile()
        {
            initialize();
        }

        /// <summary>
        /// 创建一个关联电子表格的对象。
        /// </summary>
        /// <param name="_AxCell">电子表格对象</param>
        public CellFile(AxCELL50Lib.AxCell _AxCell)
        {
            initialize();
            _Cell = _AxCell;
        }

        /// <summary>
        /// Both folder paths come from the working directory at the time the object is built, so
        /// changing the directory later does not move them. recPath is built before "\\发送" is
        /// appended to sendPath; reversing those steps would nest the receive folder inside the
        /// send folder.
        /// </summary>
        private void initialize()
        {
            dtCompany = new DataTable("Company");
            dtCompany.Columns.Add("CompanyID");
            dtCompany.Columns.Add("CompanyName");
            dtCompany.Columns.Add("ReportModelCode");
            dtCompany.Columns.Add("ReportModelName");
            dtCompany.Columns.Add("ReportTime");
            dtCompany.Columns.Add("FileName");

            sendPath = Directory.GetCurrentDirectory();
            recPath = sendPath + "\\接收";
            sendPath += "\\发送";
            if (!Directory.Exists(sendPath)) Directory.CreateDirectory(sendPath);
            if (!Directory.Exists(recPath)) Directory.CreateDirectory(recPath);

            FullFileName = "";

        }

        /// <summary>
        /// 文件接收目录
        /// </summary>
        public string FilePath
        {
            get { return recPath; }
        }

        /// <summary>
        /// 文件发送目录
        /// </summary>
        public string FilePathSend
        {
            get { return sendPath; }
        }


        /// <summary>
        /// 待发送文件清单
        /// </summary>
        public string SendFileList
        {
            get { return FullFileName; }
        }



        /// <summary>
        /// 存储公司信息表格
        /// </summary>
        public DataTable CompanyTable
        {
            get { return dtCompany; }
            set { dtCompany = value; }
        }


        /// <summary>
        /// 将本地的电子表格文件保存到数据库。
        /// 结构：CompanyTable = CompanyID,CompanyName,ReportModelCode,ReportModelName,ReportTime,FileName六列。
        /// </summary>
        /// <returns>保存是否成功</returns>
        public bool SaveFileToDb(bool bModel)
        {
            // Only a failed update sets this to false. An exception outside the update step
            // returns false at once and leaves later rows unsaved.
            bool bSaved = true;
            try
            {
                // 循环更新选中的报表模板内容

                foreach (DataRow dr in CompanyTable.Rows)
                {
                    string GetFileCode = dr["FileName"].ToString().Trim();
                    // A blank FileName ends the loop instead of skipping the row, so later rows
                    // are never saved, yet the method can still return true.
                    if (GetFileCode == "") { break; }

                    string rep = "";
                    string src = recPath + "\\" + GetFileCode;
                    // The row holds the name without extension. For example, FileName "X" in
                    // template mode opens recPath\X.mod, and in report mode recPath\X.rep.
                    if (bModel)
                    {
                        rep = src + ".mod";
                        try
                        {
                            _Cell.OpenFile(rep, null);
                        }
                        catch
                        {
                            // If opening fails, including when _Cell is null, a new hbChild's
                            // Cell1 replaces the control for this and all later calls. A second
                            // failure reaches the outer catch.
                            hbChild f = new hbChild();
                            _Cell = f.Cell1;
                            _Cell.OpenFile(rep, null);
                        }
                    }
                    else
                    {
                        rep = src + ".rep";
                        try
                        {
                            _Cell.OpenFile(rep, null);
                        }
                        catch
                        {
                            hbChild f = new hbChild();
                            _Cell = f.Cell1;
                            _Cell.OpenFile(rep, null);
                        }
                    }

                    #region 生成传输流
                    object objBuffer = null;
                    // The buffer object is cast to a byte array and sent as Base64 text. SaveFile
                    // reverses this with FromBase64String and ReadFromBuffer.
                    _Cell.SaveToBuffer(ref objBuffer);
                    byte[] inData = (byte[])objBuffer;
                    string sSavePath = System.Convert.ToBase64String(inData, 0, inData.Length);
                    #endregion

                    #region 生成数据集
                    ZENLEREX.Win.Common.AccessDataSet ad = new ZENLEREX.Win.Common.AccessDataSet();
                    DataSet dsBase;
                    if (bModel) dsBase = ad.CreatInDataSet("XML_QueryReport_InsertModel");
                    else dsBase = ad.CreatInDataSet("XML_QueryReport_InsertReport");

                    // Conditions go as Name/Value rows. The same table is reused for the update
                    // request, so it is built once per file, before the insert is tried.
                    DataTable dtBase = new DataTable("QueryCondition");
                    dtBase.Columns.Add("Name");
                    dtBase.Columns.Add("Value");
                    DataRow _drNew;

                    _drNew = dtBase.NewRow();
                    _drNew["Name"] = "ReportModelCode";
                    _drNew["Value"] = dr["ReportModelCode"].ToString().Trim();
                    dtBase.Rows.Add(_drNew);
                    if (bModel)
                    {
                        _drNew = dtBase.NewRow();
                        _drNew["Name"] = "ReportModelName";
                        _drNew["Value"] = dr["ReportModelName"].ToString().Trim();
                        dtBase.Rows.Add(_drNew);

                        _drNew = dtBase.NewRow();
                        _drNew["Name"] = "ReportModelContent";
                        _drNew["Value"] = sSavePath;
                        dtBase.Rows.Add(_drNew);
                    }
                    else
                    {
                        _drNew = dtBase.NewRow();
                        _drNew["Name"] = "ReportTime";
                        _drNew["Value"] = dr["ReportTime"].ToString().Trim();
                        dtBase.Rows.Add(_drNew);

                        _drNew = dtBase.NewRow();
                        _drNew["Name"] = "ReportContent";
                        _drNew["Value"] = sSavePath;
                        dtBase.Rows.Add(_drNew);

                    }
                    _drNew = dtBase.NewRow();
                    _drNew["Name"] = "EndEditPerson";
                    _drNew["Value"] = ZENLEREX.Win.Common.StaticVariable.OperationUserCode;
                    dtBase.Rows.Add(_drNew);

                    _drNew = dtBase.NewRow();
                    _drNew["Name"] = "EndEditTime";
                    // ToShortDateString follows the current culture's short date format, so the
                    // text sent depends on the machine's settings.
                    _drNew["Value"] = DateTime.Now.ToShortDateString();
                    dtBase.Rows.Add(_drNew);


                    dsBase.Tables.Add(dtBase);

                    // Reads notes from the sheet just opened, so it must run after OpenFile. A
                    // null result means no extra table is sent.
                    DataTable dtRowCol = GetRowColNotes(dr);
                    if (dtRowCol != null) dsBase.Tables.Add(dtRowCol);


                    #endregion

                    #region 更新远程表
                    DataSet ret = new DataSet();
                    if (!ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(dsBase, ref ret))
                    {
                        dsBase = null;
                        ret = null;
                        try
                        {
                            if (bModel) dsBase = ad.CreatInDataSet("XML_QueryReport_UpdateModel");
                            else dsBase = ad.CreatInDataSet("XML_QueryReport_UpdateReport");

                            // Copies are needed because a DataTable that belongs to one DataSet
                            // cannot be added to another. The originals still belong to the
                            // discarded insert dataset.
                            dsBase.Tables.Add(dtBase.Copy());
                            if (dtRowCol != null) dsBase.Tables.Add(dtRowCol.Copy());

                            ret = new DataSet();
                            // The file is deleted only after the insert or the update succeeds, so
                            // a failed save leaves it in the receive folder for another attempt.
                            // A failed or throwing update makes the method return false, while the
                            // remaining rows are still processed.
                            if (ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(dsBase, ref ret)) File.Delete(rep);
                            else bSaved = false;
                        }
                        catch { bSaved = false; }
                    }
                    else
                    {
                        File.Delete(rep);
                    }
                    #endregion
                }
            }
            catch { return false; }
            return bSaved;
        }

        /// <summary>
        /// Scans every cell of the current sheet, with row index i outer and column index j inner;
        /// the control's getters take the column first. Each cell with a non-blank trimmed note
        /// yields one row. That row carries the company row's ReportModelCode and ReportTime, the
        /// note as ReportIndex and the cell text as IndexValue.
        /// </summary>
        private DataTable GetRowColNotes(DataRow drCode)
        {
            int sheet = _Cell.GetCurSheet(); //取当前表
            int row = _Cell.GetRows(sheet);
            int col = _Cell.GetCols(sheet);

            DataTable dr = new DataTable("Cell1");
            dr.Columns.Add("ReportModelCode");
            dr.Columns.Add("ReportTime");
            dr.Columns.Add("ReportIndex");
            dr.Columns.Add("IndexValue");
            try
            {
                for (int i = 0; i < row; i++)
                    for (int j = 0; j < col; j++)
                    {
                        if (_Cell.GetCellNote(j, i, sheet).Trim() != "")
                        {
                            DataRow _dr = dr.NewRow();
                            _dr["ReportModelCode"] = drCode["ReportModelCode"].ToString().Trim();
                            _dr["ReportTime"] = drCode["ReportTime"].ToString().Trim();
                            _dr["ReportIndex"] = _Cell.GetCellNote(j, i, sheet).Trim();
                            _dr["IndexValue"] = _Cell.GetCellString(j, i, sheet).Trim();
                            // When the first text getter returns blank, GetCellString2 is tried
                            // for the same cell.
                            if (_dr["IndexValue"].ToString().Trim() == "") _dr["IndexValue"] = _Cell.GetCellString2(j, i, sheet).Trim();
                            dr.Rows.Add(_dr);
                        }
                    }
            }
            catch { return null; }

            // An empty result and any exception during the scan both give null, which SaveFileToDb
            // treats as nothing to attach.
            if (dr.Rows.Count == 0) return null;
            else return dr;
        }



        /// <summary>
        /// 将数据库中的电子表格文件保存到本地目录。
        /// 结构：CompanyTable = Length为1的数据行，列结构不限制，
        /// 需要数据行中包含<CompanyID,CompanyName,ReportModelCode,ReportModelName,ReportTime,FileName>六类字段的内容。
        /// </summary>
        /// <returns>保存是否成功</returns>
        public bool SaveDbToFile(bool bModel)
        {
            // An empty table or a null control returns false before any request is made.
            if ((CompanyTable.Rows.Count == 0) || (_Cell == null)) return false;
            else
            {
                FullFileName = "";
                // 提取所有需要解包的报表模板
                DataSet _dsBase;
                DataTable _dtBase = new DataTable("QueryCondition");
                _dtBase.Columns.Add("Name");
                _dtBase.Columns.Add("Value");
                DataRow _drNew;

                // In template mode only the first row's ReportModelCode is the condition. SaveFile
                // then writes each returned template once per company row.
                if (bModel)
                {
                    _dsBase = new ZENLEREX.Win.Common.AccessDataSet().CreatInDataSet("XML_QueryReport_GetModelData");

                    _drNew = _dtBase.NewRow();
                    _drNew["Name"] = "ReportModelCode";
                    _drNew["Value"] = CompanyTable.Rows[0]["ReportModelCode"];
                    _dtBase.Rows.Add(_drNew);
                }
                else
                {
                    _dsBase = new ZENLEREX.Win.Common.AccessDataSet().CreatInDataSet("XML_QueryReport_GetReprotData");

                    _drNew = _dtBase.NewRow();
                    _drNew["Name"] = "ReportTime";
                    string strValues = "";
                    // Report mode packs every row into one ReportTime condition of quoted
                    // code+time pairs joined by commas. For example, rows (R1, T1) and (R2, T2)
                    // give 'R1T1','R2T2'.
                    foreach (DataRow dr in CompanyTable.Rows)
                    {
                        if (strValues == "") strValues = "'" + dr["ReportModelCode"].ToString().Trim() + dr["ReportTime"].ToString().Trim() + "'";
                        else strValues += ",'" + dr["ReportModelCode"].ToString().Trim() + dr["ReportTime"].ToString().Trim() + "'";
                    }
                    _drNew["Value"] = strValues;

                    _dtBase.Rows.Add(_drNew);
                }
                _dsBase.Tables.Add(_dtBase);

                //向WebService请求
                DataSet ret = new DataSet();
                if (ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(_dsBase, ref ret))
                {
                    DataTable returntable = ret.Tables["ReturnTable"];
                    if (returntable.Rows.Count == 0) return false;
                    else
                    {
                        try
                        {
                            // An exception in any SaveFile call returns false. Files written for
                            // earlier rows stay in the send folder and in SendFileList.
                            foreach (DataRow dr in returntable.Rows)
                            {
                                SaveFile(dr, bModel);
                            }
                            return true;
                        }
                        catch { return false; }
                    }
                }
                else
                {
                    // On failure the message is read from the first row of the returned Exception
                    // table and shown in an error box.
                    ZENLEREX.Win.Common.MessageWindow.Show(ret.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
                }
            }
        }

        /// <summary>
        /// Writes one returned row to the send folder and appends each written path to
        /// FullFileName. A null row writes nothing.
        /// </summary>
        private void SaveFile(DataRow drReport, bool bModel)
        {
            if (drReport == null) return;

            // A template is written once per CompanyTable row as
            // CompanyID%CompanyName%ReportModelCode%ReportModelName.mod, so the same content is
            // saved under each company's name. Both branches read the content from ReportContent.
            if (bModel)
            {
                string sFileName;
                foreach (DataRow dr in CompanyTable.Rows)
                {
                    sFileName = sendPath + "\\";
                    sFileName += dr["CompanyID"].ToString().Trim();
                    sFileName += "%" + dr["CompanyName"].ToString().Trim();
                    sFileName += "%" + drReport["ReportModelCode"].ToString().Trim();
                    sFileName += "%" + drReport["ReportModelName"].ToString().Trim();

                    // 还原文件
                    CheckSendFileName(sFileName + ".mod");
                    byte[] _getBuffer = System.Convert.FromBase64String(drReport["ReportContent"].ToString());
                    object _buffer = _getBuffer;
                    // A ReadFromBuffer failure here is not retried with a new control; it
                    // propagates to SaveDbToFile, which returns false.
                    _Cell.ReadFromBuffer(_buffer);

                    _Cell.SaveFile(sFileName + ".mod", 0);  // 0:文件另存
                    _Cell.closefile();

                    if (FullFileName == "") FullFileName = sFileName + ".mod";
                    else FullFileName = FullFileName + "," + sFileName + ".mod";
                }
            }
            else
            {

                    string sFileName;
                    sFileName = sendPath + "\\";
                    sFileName += "";
                    // The first segment appended is empty, so the name begins with "%" and then
                    // holds the operating company name, ReportModelCode and ReportTime.
                    sFileName += "%"+ZENLEREX.Win.Common.StaticVariable.OperationCompanyName.Trim();
                    sFileName += "%" + drReport["ReportModelCode"].ToString().Trim();
                    sFileName += "%" + drReport["ReportTime"].ToString().Trim();

                    // 还原文件
                    CheckSendFileName(sFileName + ".rep");
                    byte[] _getBuffer = System.Convert.FromBase64String(drReport["ReportContent"].ToString());
                    object _buffer = _getBuffer;
                    try
                    {
                        _Cell.ReadFromBuffer(_buffer);
                    }
                    catch
                    {
                        // Same fallback as in SaveFileToDb. The new control is kept for all later
                        // calls.
                        hbChild f = new hbChild();
                        _Cell = f.Cell1;
                        _Cell.ReadFromBuffer(_buffer);
                    }
                    _Cell.SaveFile(sFileName + ".rep", 0);  // 0:文件另存
                    _Cell.closefile();
                    if (FullFileName == "") FullFileName = sFileName + ".rep";
                    else FullFileName = FullFileName + "," + sFileName + ".rep";
            }


        }

        /// <summary>
        /// Throws IOException unless the resolved path lies inside the send folder. This rejects
        /// names built from company or report fields that resolve elsewhere, for example through
        /// ".." segments. The exception reaches SaveDbToFile's catch and becomes false.
        /// </summary>
        private void CheckSendFileName(string fileName)
        {
            // The trailing separator makes the prefix test exact: a sibling folder such as ...\发送2
            // starts with ...\发送 but not with ...\发送\. The comparison ignores case.
            string basePath = Path.GetFullPath(sendPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullName = Path.GetFullPath(fileName);
            if (!fullName.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new IOException("文件名不在发送目录内：" + fileName);
        }



    }
}
