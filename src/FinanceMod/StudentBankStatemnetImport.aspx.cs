/*
 * Imports a spreadsheet of student fee payments into FT_FeeAllot. On first load it fills the
 * member-type, mode, bank, header and ledger lists in that order, because the bank query reads the
 * member-type selection and the ledger query reads the header selection. On import, the uploaded
 * workbook is saved, its Sheet1 is read into the shared dt table, and each data row is matched to
 * a Registration row filtered by the checked modes. An insert-or-update statement is then run for
 * that student and month. Each handler catches its own exceptions and passes them to
 * WriteErrorLog.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ExcelDataReader;

public partial class StudentBankStatemnetImport : System.Web.UI.Page
{
    DAccess2 d2 = new DAccess2();
    /// <summary>
    /// Empty parameter table handed to select_method and insert_method; nothing in this class adds
    /// entries, so every query here carries its values inline in the SQL text.
    /// </summary>
    Hashtable hat = new Hashtable();
    /// <summary>
    /// Both span-error fields are set only by smserror, which splits a message into a first part
    /// (SpanError1) and the rest (SpanError).
    /// </summary>
    string SpanError1 = "";
    string SpanError = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                loadmemtype();
                loadmode();
                getBank();
                getHeader();
                // If no header rows were bound, ddlheader.SelectedItem is null inside
                // getgroupLedger. The resulting exception is caught and logged there, leaving the
                // ledger list empty.
                getgroupLedger();
                FileUpload1.Attributes.Add("onchange", "btn()");
                ddlmemtype.Attributes.Add("Onchange", "JavaScript:return modeset()");
            }
            catch (Exception ex)
            {
                d2.WriteErrorLog(ex);
            }
        }
    }
    #region clear
    public void clr()
    {
        try
        {
        }
        catch (Exception ex)
        {
            d2.WriteErrorLog(ex);
        }
    }
    #endregion

    #region loadmemtype

    public void loadmemtype()
    {
        try
        {
            ddlmemtype.Items.Clear();
            // Member types are textvaltable rows with criterion FinHr for the session college,
            // shown as TextVal with TextCode as value. That value is later used as a college code
            // by getBank, by the finance-year lookup and by the inserted College_Code.
            string selq = "select * from textvaltable where textcriteria = 'FinHr' and college_code = '" + Session["collegecode"] + "'";
            DataSet ds = d2.select_method_wo_parameter(selq, "Text");
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                ddlmemtype.DataSource = ds.Tables[0];
                ddlmemtype.DataTextField = "TextVal";
                ddlmemtype.DataValueField = "TextCode";
                ddlmemtype.DataBind();
            }
        }
        catch (Exception ex)
        {
            d2.WriteErrorLog(ex);
        }
    }
    #endregion


    #region mode


    protected void cbmode_changed(object sender, EventArgs e)
    {
        try
        {
            // Select-all box: checking it selects every mode and shows the count, e.g. Mode(4) for
            // four modes; unchecking clears them all and restores the placeholder.
            if (cbmode.Checked == true)
            {
                for (int i = 0; i < cblmode.Items.Count; i++)
                {
                    cblmode.Items[i].Selected = true;
                }
                txtmode.Text = "Mode(" + (cblmode.Items.Count) + ")";
            }
            else
            {
                for (int i = 0; i < cblmode.Items.Count; i++)
                {
                    cblmode.Items[i].Selected = false;
                }
                txtmode.Text = "--Select--";
            }
        }
        catch (Exception ex)
        {
            d2.WriteErrorLog(ex);
        }
    }


    protected void cblmode_selected(object sender, EventArgs e)
    {
        try
        {
            // Recounts from scratch on each change. With 3 of 5 items selected the text ends as
            // Mode(3) and the select-all box stays cleared; with all 5 selected it becomes
            // checked. With no items at all, 0 equals the count, so the box is checked too.
            cbmode.Checked = false;
            int commcount = 0;
            txtmode.Text = "--Select--";
            for (int i = 0; i < cblmode.Items.Count; i++)
            {
                if (cblmode.Items[i].Selected == true)
                {
                    commcount = commcount + 1;
                    txtmode.Text = "Mode(" + commcount.ToString() + ")";
                }
            }
            if (commcount == cblmode.Items.Count)
            {
                cbmode.Checked = true;
            }
        }
        catch (Exception ex)
        {
            d2.WriteErrorLog(ex);
        }
    }

    #endregion
    public void loadmode()
    {
        try
        {
            txtmode.Text = "--Select--";
            // Lists each mode once, taken from students whose subjectchooser row matches their
            // current semester, batch year and admission date.
            string selq = "select distinct ss.mode from subjectchooser ss,registration r where ss.roll_no=r.roll_no and r.current_semester=ss.semester and r.batch_year=ss.batch_year and r.adm_date=ss.adm_date group by ss.mode";

            DataSet ds = d2.select_method_wo_parameter(selq, "Text");
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                cblmode.DataSource = ds.Tables[0];
                cblmode.DataTextField = "mode";
                cblmode.DataValueField = "mode";
                cblmode.DataBind();

                // All modes start selected, so an untouched form imports for every mode.
                for (int i = 0; i < cblmode.Items.Count; i++)
                {
                    cblmode.Items[i].Selected = true;
                }
                cbmode.Checked = true;
                txtmode.Text = "Mode(" + (cblmode.Items.Count) + ")";
            }
        }
        catch (Exception ex)
        {
            d2.WriteErrorLog(ex);
        }
    }

    #region getHeader

    public void getHeader()
    {
        try
        {
            ddlheader.Items.Clear();
            // Lists headers owning a ledger whose group's account number contains Fee, limited to
            // the session college. HeaderFK is the item value that getgroupLedger filters on.
            string Selq = "select distinct HeaderFK,headername from FM_LedgerMaster lm,FM_HeaderMaster h,acctinfo a where lm.HeaderFK=h.HeaderPK and h.CollegeCode='" + Session["collegecode"] + "' and accountnumber like '%Fee%' and a.groupcode=lm.groupcode and a.college_code=h.CollegeCode and a.headercode=lm.HeaderFK";
            DataSet ds = d2.select_method_wo_parameter(Selq, "Text");
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                ddlheader.DataSource = ds.Tables[0];
                ddlheader.DataTextField = "headername";
                ddlheader.DataValueField = "HeaderFK";
                ddlheader.DataBind();
            }
        }
        catch (Exception ex)
        {
            d2.WriteErrorLog(ex);
        }
    }

    #endregion

    #region getgroupLedger

    public void getgroupLedger()
    {
        try
        {
            ddlledger.Items.Clear();
            // Lists ledgers under the selected header; the bound item value is accountnumber,
            // while the shown text is ledgername.
            string Selq = "select distinct LedgerPK,ledgername,accountnumber from FM_LedgerMaster lm,FM_HeaderMaster h,acctinfo a where lm.HeaderFK=h.HeaderPK and h.CollegeCode='" + Session["collegecode"] + "' and accountnumber like '%Fee%' and a.groupcode=lm.groupcode and a.college_code=h.CollegeCode and a.headercode=lm.HeaderFK and HeaderFK='" + ddlheader.SelectedItem.Value + "'";
            DataSet ds = d2.select_method_wo_parameter(Selq, "Text");
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                ddlledger.DataSource = ds.Tables[0];
                ddlledger.DataTextField = "ledgername";
                ddlledger.DataValueField = "accountnumber";
                ddlledger.DataBind();
            }
        }
        catch (Exception ex)
        {
            d2.WriteErrorLog(ex);
        }
    }

    #endregion

    #region getBank
    public void getBank()
    {
        try
        {
            ddlbank.Items.Clear();
            // Lists banks joined through checkmaster_new and filtered by the member-type value
            // used as college code. That value is appended without quotes, so an empty or
            // non-numeric value makes the query fail, and the failure is caught and logged.
            string selq = "select distinct bankname,bankcode from  checkmaster_new a join Banktable b on a.bankpkdd=b.bank_pk  where college_code=" + ddlmemtype.SelectedValue;
            DataSet ds = d2.select_method_wo_parameter(selq, "Text");
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                ddlbank.DataSource = ds.Tables[0];
                ddlbank.DataTextField = "bankname";
                ddlbank.DataValueField = "bankcode";
                ddlbank.DataBind();
            }
            // Because this runs on first load, it also hides the popup's close button and clears
            // the alert text.
            btn_errorclose.Visible = false;
            lbl_alert.Text = "";
        }
        catch (Exception ex)
        {
            d2.WriteErrorLog(ex);
        }
    }

    #endregion
    #region Span Error Validation
    public void smserror(string msgerr)
    {
        // Example: a 12-character message first sets SpanError from index 10. Then, because 0 - 12
        // < 0, senderr becomes 6 and the halves replace it: SpanError1 gets characters 0-5 and
        // SpanError gets 6-11. A null message throws at Length, and nothing here catches it.
        int senderr = 0;
        int len = msgerr.Length;
        if (len > 10)
        {
            SpanError = msgerr.Substring(10);
        }
        if (senderr - len < 0)
        {
            senderr = len / 2;
            SpanError1 = msgerr.Substring(0, senderr);
            SpanError = msgerr.Substring(senderr);
        }
        else
        {
            SpanError1 = msgerr;
        }
    }
    #endregion 
    /// <summary>
    /// Rebinds the ledger list each time the header selection changes.
    /// </summary>
    protected void ddlheader_SelectedIndexChanged(object sender, EventArgs e)
    {
        getgroupLedger();
    }
    #region btnimport_Click
    protected void btnimport_Click(object sender, EventArgs e)
    {
        importdata();
    }

    protected void errclose(object sender, EventArgs e)
    {
    }

    protected void lnkhelp_Click(object sender, EventArgs e)
    {
        lbl_alert.Text = "";
        lbl_alert.Text = "Order of Import File are: Vouchnumber as Receipt number,Date,Amount and Bank  Bank Column: give ‘0’ for cash";
        imgdiv2.Visible = true;
        btn_errorclose.Visible = true;
    }

    public void importdata()
    {
        try
        {
            string filename = "";
            filename = FileUpload1.PostedFile.FileName;
            string FolderPath = Server.MapPath("~/Import_Excel/");
            // An empty file name means nothing was posted, so the method stops before saving or
            // reading anything.
            if (string.IsNullOrEmpty(filename))
            {
                lbl_alert.Text = "Please select the file";
                imgdiv2.Visible = true;
                btn_errorclose.Visible = true;
                return;
            }
            // Only the file-name part of the client path is kept, so the saved copy always lands
            // directly in the Import_Excel folder.
            string FilePath = FolderPath + Path.GetFileName(FileUpload1.PostedFile.FileName);
            FileUpload1.SaveAs(FilePath);

            // dt is null if reading failed or the workbook has no Sheet1. Once the finance year
            // check passes, the row loop then throws and the outer catch shows Import Failed.
            dt = getexceldatatable(FilePath);

            string appno = "";
            string headerfk = "";
            string ledgerfk = "";
            string period = "";
            string date = "";
            string amount = "";
            string monthyear = "";
            string receiptnumber = "";
            int count = 0;
            string rollno = "";
            string examcode = "";

            rollno = "";


            // The finance year is looked up by the member-type value. An empty or non-numeric
            // result makes Convert.ToInt64 throw into the outer catch; a result of 0 shows the
            // finance-year message instead.
            string finyr = d2.getCurrentFinanceYear(ddlmemtype.SelectedValue);
            Int64 finyearid = Convert.ToInt64(finyr);


            if (finyearid != 0)
            {
                string sqlmode1 = "";
                string sqlmode = "";
                string usercode = Convert.ToString(Session["usercode"]);
                // The ChequeReturnType setting of the current user decides below how the mode
                // filter is written.
                string chequereturntype = d2.GetFunction("select value from Master_Settings where settings='ChequeReturnType' and usercode in(" + usercode + ")");
                if (cblmode.Items.Count > 0)
                {
                    // Example: checked values A and C produce sqlmode1 = 'A','C'.
                    for (int i = 0; i < cblmode.Items.Count; i++)
                    {
                        if (cblmode.Items[i].Selected == true)
                        {
                            if (sqlmode1 == "")
                                sqlmode1 = "'" + cblmode.Items[i].Value + "'";
                            else
                                sqlmode1 = sqlmode1 + ",'" + cblmode.Items[i].Value + "'";
                        }
                    }
                }
                if (sqlmode1 != "")
                {
                    // Setting 2 filters by the checked values directly. Any other setting keeps
                    // only those checked values that also appear as PaymentMode in
                    // FT_FinTransDetails. With nothing checked, the filter falls back to mode 9.
                    if (chequereturntype == "2")
                    {
                        sqlmode = "Mode in(" + sqlmode1 + ")";
                    }
                    else
                    {
                        sqlmode = " Mode in(select distinct PaymentMode from FT_FinTransDetails where PaymentMode in(" + sqlmode1 + "))";
                    }
                }
                else
                {
                    sqlmode = "Mode in('9')";
                }

                if (sqlmode != "")
                {
                    // Starts at i = 2 and reads row i - 1, so table row 0, the sheet's first row,
                    // is skipped. Columns read: 0 roll number, 1 amount, 2 mode-of-payment number,
                    // 3 cheque number, 4 receipt number, 5 bank, 6 date.
                    for (int i = 2; i <= dt.Rows.Count; i++)
                    {
                        // Single quotes are doubled because each cell value is placed inside
                        // quoted SQL literals.
                        rollno = dt.Rows[i - 1][0].ToString().Replace("'", "''");

                        examcode = "";
                        string advancesearch = "";
                        string std = "";
                        if (ddlmemtype.SelectedItem.Text.Trim().ToLower() == rollno.Trim().ToLower())
                        {
                            if (advancesearch != "")
                                advancesearch = advancesearch + " or ";
                            std = std + "a.To_No='" + rollno + "'";
                            advancesearch = "(" + std + ")";
                        }
                        else
                        {
                            // For an ordinary cell the filter grows into (r.Roll_no='X')  and
                            // isnull(r.Mode,'')<>'9'  and  r.Mode in('A'), with the mode part
                            // taken from sqlmode.
                            std = std + "r.Roll_no='" + rollno + "'";
                            advancesearch = "(" + std + ")";
                        }

                        if (advancesearch != "")
                            advancesearch = advancesearch + " and ";
                        advancesearch = advancesearch + " isnull(r.Mode,'')<>'9' ";

                        if (advancesearch != "")
                            advancesearch = advancesearch + " and ";
                        advancesearch = advancesearch + " r." + sqlmode + "";


                        // count rises once per row, so the header and ledger keys are fetched only
                        // on the first row and reused for every later row. The college-scoped
                        // queries run only when both global lookups return empty.
                        if (count == 0)
                        {
                            headerfk = d2.GetFunction("Select HeaderFK from FM_LedgerMaster where groupcode in(select groupcode from acctinfo where accountnumber like '%Fee%')");
                            ledgerfk = d2.GetFunction("Select LedgerPK from FM_LedgerMaster where groupcode in(select groupcode from acctinfo where accountnumber like '%Fee%')");
                            if (string.IsNullOrEmpty(headerfk) && string.IsNullOrEmpty(ledgerfk))
                            {
                                headerfk = d2.GetFunction("select HeaderFK from FM_LedgerMaster lm,FM_HeaderMaster h,acctinfo a where lm.HeaderFK=h.HeaderPK and h.CollegeCode='" + Session["collegecode"] + "' and accountnumber like '%Fee%' and a.groupcode=lm.groupcode and a.college_code=h.CollegeCode and a.headercode=lm.HeaderFK ");
                                ledgerfk = d2.GetFunction("select distinct LedgerPK from FM_LedgerMaster lm,FM_HeaderMaster h,acctinfo a where lm.HeaderFK=h.HeaderPK and h.CollegeCode='" + Session["collegecode"] + "' and accountnumber like '%Fee%' and a.groupcode=lm.groupcode and a.college_code=h.CollegeCode and a.headercode=lm.HeaderFK");
                            }
                        }
                        string checkno = "";
                        string modeofpaymentno = dt.Rows[i - 1][2].ToString().Replace("'", "''");
                        string bankfk = "";
                        date = dt.Rows[i - 1][6].ToString();
                        // A row is skipped silently when its mode-of-payment number or date is
                        // empty, the date is 0, or the part before the first slash is not above
                        // zero. A non-numeric part there makes Convert.ToInt64 throw, which ends
                        // the whole import in the outer catch; rows already written stay written.
                        if (modeofpaymentno != "" && modeofpaymentno != null && date != "" && date != null)
                        {
                            if (date != "0")
                            {
                                string[] tosplit1 = date.Split('/');
                                if (Convert.ToInt64(tosplit1[0]) > 0)
                                {
                                    // Convert.ToDateTime parses with the server's current culture,
                                    // so the day/month order in the cell must match that culture.
                                    DateTime dts = Convert.ToDateTime(date);

                                    string sqry = "select Roll_no from Registration r where" + advancesearch;
                                    DataSet dss = d2.select_method(sqry, hat, "Text");
                                    // Rows with no Registration match under the mode filters are
                                    // skipped; otherwise the roll number of the first match is
                                    // used.
                                    if (dss.Tables.Count > 0 && dss.Tables[0].Rows.Count > 0)
                                    {
                                        rollno = dss.Tables[0].Rows[0]["Roll_no"].ToString();
                                        period = "0";
                                        // MonthYear is part of the existence check below, so each
                                        // student gets one allotment row per calendar month; a
                                        // March date gives a yyyyMM value ending in 03.
                                        monthyear = dts.ToString("yyyyMM");
                                        receiptnumber = dt.Rows[i - 1][4].ToString().Replace("'", "''");
                                        amount = dt.Rows[i - 1][1].ToString();
                                        checkno = dt.Rows[i - 1][3].ToString().Replace("'", "''");
                                        modeofpaymentno = dt.Rows[i - 1][2].ToString().Replace("'", "''");
                                        bankfk = dt.Rows[i - 1][5].ToString().Replace("'", "''");
                                        // Any minus sign is removed, so negative amounts are
                                        // handled as positive. The contraamtcal result must be an
                                        // integer string, because Convert.ToInt64 is applied to it
                                        // while the SQL below is built.
                                        if (amount.Contains('-'))
                                        {
                                            amount = d2.contraamtcal(amount.Replace("-", ""));

                                        }
                                        else
                                            amount = d2.contraamtcal(amount);
                                        appno = d2.GetFunction("select app_no from registration where Roll_No='" + rollno + "'");

                                        // If no FT_FeeAllot row exists for this app number, roll
                                        // number, header, ledger, month and college with Deduction
                                        // 2 and member type 1, a row is inserted with TransType 3,
                                        // mode 9 and the amount as fee, deduction and balance.
                                        // Otherwise the amount is added to deductamout and
                                        // balamount, and the cheque, receipt, bank and date fields
                                        // are overwritten. Importing the same sheet twice
                                        // therefore adds each amount again.
                                        string sqlInsert = "if not exists(select * from FT_FeeAllot where LedgerFK=" + ledgerfk + " and HeaderFK=" + headerfk + " and LedgerFK=" + ledgerfk + " and MemberType='" + 1 + "' and App_No='" + appno + "' and Roll_No='" + rollno + "' and Deduction = '2' and MonthYear='" + monthyear + "' and College_Code='" + Session["collegecode"] + "') insert into FT_FeeAllot(HeaderFK,LedgerFK,TransType,AllotDate,FeeAmount,FeeCategory,DeductAmout,BalAmount,MemberType,App_No,IsCanceled,Deduction,ChequeNo,ReceiptNo,ModeOfPaymentNo,Roll_No,Mode,MonthYear,ExamCode,BankFK,College_Code)values(" + headerfk + "," + ledgerfk + ",3,'" + dts.ToString() + "'," + Convert.ToInt64(amount) + ",'" + period + "'," + Convert.ToInt64(amount) + "," + Convert.ToInt64(amount) + ",1,'" + appno + "',0,2,'" + checkno + "','" + receiptnumber + "','" + modeofpaymentno + "','" + rollno + "',9,'" + monthyear + "','" + examcode + "','" + bankfk + "'," + ddlmemtype.SelectedValue + ")else update ft_feeallot set deductamout=deductamout+'" + Convert.ToInt64(amount) + "',allotdate='" + dts.ToString() + "',balamount =balamount+'" + Convert.ToInt64(amount) + "',chequeno='" + checkno + "',receiptno='" + receiptnumber + "',modeofpaymentno='" + modeofpaymentno + "',mode=9,BankFK= '" + bankfk + "' ,catchangelog=feeamount,Feecategory='" + Convert.ToInt64(period) + "',ExamCode='" + examcode + "'  where App_No='" + appno + "' and Roll_No='" + rollno + "' and LedgerFK=" + ledgerfk + " and HeaderFK=" + headerfk + " and Deduction = '2' and college_code='" + Session["collegecode"] + "' and membertype ='1' and MonthYear='" + monthyear + "'";
                                        d2.insert_method(sqlInsert, hat, "Text");
                                    }
                                }
                            }
                        }
                        count = count + 1;
                    }
                    // This message appears even when some or all rows were skipped by the checks
                    // above.
                    lbl_alert.Text = "Imported Successfully";
                    lbl_alert.Visible = true;
                    imgdiv2.Visible = true;
                    btn_errorclose.Visible = true;
                }

                getHeaderLedger();
            }
            else
            {
                lbl_alert.Text = "Finance Year Not Yet Defined. Please go to Finance Settings --> General Settings --> Default Finance Year.";
                lbl_alert.Visible = true;
                imgdiv2.Visible = true;
                btn_errorclose.Visible = true;
            }

        }
        catch (Exception ex)
        {
            d2.WriteErrorLog(ex);
            lbl_alert.Text = "Import Failed";
            lbl_alert.Visible = true;
            imgdiv2.Visible = true;
            btn_errorclose.Visible = true;
        }
    }

    #endregion
    protected void btn_errorclose_Click(object sender, EventArgs e)
    {
        try
        {
            imgdiv2.Visible = false;
        }
        catch (Exception ex)
        {
            d2.WriteErrorLog(ex);
        }
    }

    #region getHeaderLedger
    public void getHeaderLedger()
    {
        // Reads the user code from label lbl_uc inside the master's cphh container, falling back
        // to the session value when the label is empty. If the container or label is missing it
        // throws. When called from importdata, the catch there replaces the success message with
        // Import Failed.
        Control cphh = Master.FindControl("cphh");
        Label lbl_usercode = (Label)cphh.FindControl("lbl_uc");
        string usercode1 = lbl_usercode.Text;
        if (usercode1 == null || usercode1 == "")
        {
            usercode1 = Session["usercode"].ToString();
        }
    }
    #endregion
    DataSet ds = new DataSet();
    DataTable dt = new DataTable();
    /// <summary>
    /// Each worksheet becomes a table in the shared ds, named after the sheet, with one unnamed
    /// column per field and one row per read row, first row included. Only the table named Sheet1
    /// is returned, and that is null when no sheet has that name.
    /// </summary>
    public DataTable getexceldatatable(string path)
    {
        try
        {
            string strExtension = Path.GetExtension(path);
            FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read);
            IExcelDataReader reader = null;
            // Extensions are compared case-sensitively. Any extension other than .xls or .xlsx
            // leaves reader null, so reader.Name throws, the catch logs it and null is returned.
            if (strExtension == ".xls")
            {
                reader = ExcelReaderFactory.CreateBinaryReader(stream);
            }
            else if (strExtension == ".xlsx")
            {
                reader = ExcelReaderFactory.CreateOpenXmlReader(stream);
            }

            using (stream)
            using (reader)
            {
                do
                {
                    DataTable sheet = ds.Tables.Add(reader.Name);
                    // FieldCount is read before the first Read, so each sheet's column count is
                    // fixed from the reader's initial field count.
                    for (int column = 0; column < reader.FieldCount; column++)
                        sheet.Columns.Add();
                    while (reader.Read())
                    {
                        DataRow row = sheet.Rows.Add();
                        for (int column = 0; column < reader.FieldCount; column++)
                            row[column] = reader.GetValue(column);
                    }
                } while (reader.NextResult());
            }
            return ds.Tables["Sheet1"];
        }
        catch (Exception ex)
        {
            d2.WriteErrorLog(ex);
            return null;
        }
    }
}
