/*
 * Wraps a set of stored procedures behind typed C# methods. Apart from IsAlive and
 * GetConnectionString, each public method builds its own SqlProviders with the "SqlBrimenex"
 * connection string and fills a fresh ListDictionary of named "@" parameters. It then makes a
 * single call to LoadFromSql, LoadFromSqlScalar, LoadFromSqlDataTable or LoadFromSqlDataSet. The
 * result is shaped in one of four ways: tables in a DataSet are renamed by position, a single
 * table is renamed, rows are mapped into InfoO.CustomerDebit objects, or the first cell of the
 * first row is returned with a default when there are no rows. The methods share no fields of this
 * class, so none of them depends on another having run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;


using static BrileVo.Common.Static.IO;
using BrileVo.Common.InfoO;
using System.Collections.Specialized;
using BrileVo.Common.Static;
using BrileVo.Common.BL;
using System.Configuration;
using System.Data.Common;

namespace BrileVo.Common
{
    /// <summary>
    /// Data-access engine: every public method builds a parameter list, runs one stored procedure
    /// on the "SqlBrimenex" connection, and names or maps the result. Result-set order and column
    /// names are fixed by the procedures, so renaming a column or reordering a SELECT there breaks
    /// the mapping here.
    /// </summary>
    public class BrileVoEngine : BaseEngine
    {
        /// <summary>
        /// for write output debuger
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern void OutputDebugString(string lpOutputString);
        /// <summary>
        /// Hands the event-log name, the certificate flag and the verbose-debug flag straight to
        /// BaseEngine and adds no state of its own, so every method below works only with its
        /// arguments and the configuration file.
        /// </summary>
        public BrileVoEngine(string sEventLog, bool bIgnoreCertificate, bool bVerboseDebug)
            : base(sEventLog, bIgnoreCertificate, bVerboseDebug)
        {
        }
        /// <summary>
        /// Returns a RetO that reports success without touching the database. The call is logged
        /// through FunctionActivity, so a caller learns that the engine object can be built and can
        /// run the activity bookkeeping, not that the stored procedures can be reached.
        /// </summary>
        public RetO IsAlive()
        {
            string strError = null;
            RetO objReturn = new RetO();
            // The activity is created before the try so that the finally block can always close
            // it. The value 201 is passed as given to FunctionActivity.
            FunctionActivity fa = new FunctionActivity(this, 201);
            try
            {
                objReturn.Success = true;

            }
            catch (Exception ex)
            {
                objReturn.Success = false;
                strError = GetRecursiveException(ex);
                objReturn.ErrorMessage = GetRecursiveException(ex);
            }
            finally
            {
                // Finalize gets the final Success flag and any error text. Its own failures are
                // swallowed by the empty catch, so a problem while recording the activity never
                // replaces or hides the RetO returned to the caller.
                try
                {
                    fa.Finalize(objReturn.Success, strError);
                }
                catch { }
            }
            return objReturn;
        }
        /// <summary>
        /// Throws NullReferenceException if the "SqlBrimenex" entry is missing from configuration,
        /// because the indexer then returns null.
        /// </summary>
        public string GetConnectionString()
        {
            return ConfigurationManager.ConnectionStrings["SqlBrimenex"].ConnectionString;
        }
        #region System
        /// <summary>
        /// Loads the customers for one debit month and year and maps each row to a CustomerDebit by
        /// column name (ID, SubscriberNum, Title, IsActive, EndService). If the procedure renames
        /// any of these columns, the DataRow indexer throws for that name.
        /// </summary>
        public List<InfoO.CustomerDebit> GetAllCustomersForDebitsFull(int Month, int Year, int CustomerIDLast)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@DebitMonth", Month);
            objParametes.Add("@DebitYear", Year);
            objParametes.Add("@CustomerIDLast", CustomerIDLast);
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_get_customersForDebits", objParametes);
            List<InfoO.CustomerDebit> lstCustomers = new List<InfoO.CustomerDebit>();
            foreach (DataRow rw in tbRes.Rows)
            {
                InfoO.CustomerDebit objCustomer = new InfoO.CustomerDebit();
                // Each column goes through Input.Num, Input.Str or Input.Bool, so how a database
                // null turns into 0, text or false is decided by those helpers and not here.
                objCustomer.ID = Input.Num(rw["ID"]);
                objCustomer.SubscriberNum = Input.Str(rw["SubscriberNum"]);
                objCustomer.Title = Input.Str(rw["Title"]);
                objCustomer.IsActive = Input.Bool(rw["IsActive"]);
                // Inactive customers get the EndService text added to their title in parentheses
                // with no space before it, so a Title of "Shop" with an EndService of "E" becomes
                // "Shop(E)". Code that compares titles must allow for this suffix.
                if (!objCustomer.IsActive)
                    objCustomer.Title = objCustomer.Title + "(" + Input.Str(rw["EndService"]) + ")";
                lstCustomers.Add(objCustomer);
            }
            return lstCustomers;
        }
        /// <summary>
        /// Maps the rows of sp_get_customersAllActive into CustomerDebit objects. companyID is
        /// nullable and is added to the parameter list even when it is null, so the provider and
        /// the procedure decide what a null company filter means.
        /// </summary>
        public List<InfoO.CustomerDebit> GetAllCustomersActive(int CustomerIDLast,Nullable<int> companyID)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@CustomerIDLast", CustomerIDLast);
            objParametes.Add("@CompanyID", companyID);
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_get_customersAllActive", objParametes);
            List<InfoO.CustomerDebit> lstCustomers = new List<InfoO.CustomerDebit>();
            foreach (DataRow rw in tbRes.Rows)
            {
                InfoO.CustomerDebit objCustomer = new InfoO.CustomerDebit();
                objCustomer.ID = Input.Num(rw["ID"]);
                objCustomer.SubscriberNum = Input.Str(rw["SubscriberNum"]);
                objCustomer.Title = Input.Str(rw["Title"]);
                // IsActive is set to true for every row rather than read from the result, so the
                // flag reflects the method chosen and not a column value.
                objCustomer.IsActive = true;
                lstCustomers.Add(objCustomer);
            }
            return lstCustomers;
        }

        public List<InfoO.CustomerDebit> SearchCustomer(int CustomerIDLast, int SearchCode, string SearchParameter, bool isActive, Nullable<int> companyID=null)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@CustomerIDLast", CustomerIDLast);
            objParametes.Add("@SearchCode", SearchCode);
            objParametes.Add("@SearchParameter", SearchParameter);
            objParametes.Add("@isActive", isActive);
            objParametes.Add("@CompanyID", companyID);
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_get_customersSearch", objParametes);
            List<InfoO.CustomerDebit> lstCustomers = new List<InfoO.CustomerDebit>();
            foreach (DataRow rw in tbRes.Rows)
            {
                InfoO.CustomerDebit objCustomer = new InfoO.CustomerDebit();
                objCustomer.ID = Input.Num(rw["ID"]);
                objCustomer.SubscriberNum = Input.Str(rw["SubscriberNum"]);
                objCustomer.Title = Input.Str(rw["Title"]);
                // Each returned customer gets the isActive argument that was used as the filter,
                // not a value read from the row. Searching with isActive false therefore marks
                // every result as inactive, and unlike GetAllCustomersForDebitsFull no EndService
                // suffix is added to the title.
                objCustomer.IsActive = isActive;
                lstCustomers.Add(objCustomer);
            }
            return lstCustomers;
        }
        /// <summary>
        /// Returns the customer's documents as a table renamed to "Docs", the same name
        /// SetCustomerDocs gives its result, so callers can treat the two results in the same way.
        /// </summary>
        public DataTable GetCustomerDocs(int CustomerID)
        {
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@CustomerID", CustomerID);
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_get_customer_docs", objParametes);
            tbRes.TableName = "Docs";
            return tbRes;
        }
        /// <summary>
        /// Sends one document record (id, owner, PDF flag, title, file path, user, active flag) to
        /// sp_set_customer_docs and returns whatever table the procedure selects back, renamed to
        /// "Docs".
        /// </summary>
        public DataTable SetCustomerDocs(int ID, int CustomerID, bool IsPDF, string Title, string FilePath, int UserID, bool IsActive)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@ID", ID);
            objParametes.Add("@CustomerID", CustomerID);
            objParametes.Add("@IsPDF", IsPDF);
            objParametes.Add("@Title", Title);
            objParametes.Add("@FilePath", FilePath);
            objParametes.Add("@UserID", UserID);
            objParametes.Add("@IsActive", IsActive);
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_set_customer_docs", objParametes);
            tbRes.TableName = "Docs";
            return tbRes;
        }
        /// <summary>
        /// Looks up the isExistSubNum value for a subscriber number and customer and returns it as
        /// a string, read from the first row only. Any further rows are ignored.
        /// </summary>
        public string GetSubnumberIsactiveByCustomer(string SubscriberNum, int CustomerID)
        {
            // When the procedure returns no rows the result stays "1", so an empty result set
            // cannot be told apart from a row whose value is "1".
            string returnValue = "1";
            SqlProviders objSqlProviders = new SqlProviders();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@SubscriberNum", SubscriberNum);
            objParametes.Add("@CustomerID", CustomerID);
            // Reads the same "SqlBrimenex" entry that GetConnectionString reads, directly from
            // ConfigurationManager. Renaming the key in GetConnectionString alone would leave this
            // line on the old name.
            objSqlProviders.RawConnectionString = ConfigurationManager.ConnectionStrings["SqlBrimenex"].ConnectionString;
            DataTable objDataTable = objSqlProviders.LoadFromSqlDataTable("sp_get_subnumber_isactive_by_customer", objParametes);
            if (objDataTable.Rows.Count > 0)
                returnValue = Input.Str(objDataTable.Rows[0]["isExistSubNum"]);
            return returnValue;
        }
        /// <summary>
        /// Returns the IsReternFictive flag from the first row for the customer, or false when the
        /// procedure returns no rows. A missing customer and a customer whose flag is off both give
        /// false.
        /// </summary>
        public bool GetIsReternFictive(int CustomerID)
        {
            bool returnValue = false;
            SqlProviders objSqlProviders = new SqlProviders();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@CustomerID", CustomerID);
            objSqlProviders.RawConnectionString = ConfigurationManager.ConnectionStrings["SqlBrimenex"].ConnectionString;
            DataTable objDataTable = objSqlProviders.LoadFromSqlDataTable("sp_get_IsReternFictive", objParametes);
            if (objDataTable.Rows.Count > 0)
                returnValue = Input.Bool(objDataTable.Rows[0]["IsReternFictive"]);
            return returnValue;
        }
        /// <summary>
        /// Writes the IsReternFictive flag for one customer through LoadFromSql and returns
        /// nothing, so a caller gets no sign of whether a row was changed.
        /// </summary>
        public void SetIsReternFictive(int CustomerID, bool IsReternFictive)
        {
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@CustomerID", CustomerID);
            objParametes.Add("@IsReternFictive", IsReternFictive);
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objSqlProviders.LoadFromSql("sp_set_IsReternFictive", objParametes);
        }
        /// <summary>
        /// Returns the subscriber numbers in process as a table renamed to "Numbers".
        /// </summary>
        public DataTable GetManageSubscribernumInprocess()
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            // null is passed in place of a parameter list because the procedure takes no
            // arguments, so how null is handled is up to SqlProviders.
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_get_manage_subscribernum_inprocess", null);
            tbRes.TableName = "Numbers";
            return tbRes;
        }
        /// <summary>
        /// Passes LastID to sp_get_next_question_in_script and returns the result renamed to
        /// "Questions". GetFiratQuestionAllScript uses the same table name.
        /// </summary>
        public DataTable GetNextQuestionInSscript(int LastID)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@LastID", LastID);
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_get_next_question_in_script", objParametes);
            tbRes.TableName = "Questions";
            return tbRes;
        }
        /// <summary>
        /// Stores a path string against one call script. The path is sent unchanged, with no check
        /// on its format.
        /// </summary>
        public void SetPathInScript(int CallScriptID, string CallScriptPath)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@CallScriptID", CallScriptID);
            objParametes.Add("@CallScriptPath", CallScriptPath);
            // LoadFromSqlScalar is used here for its side effect only, and the scalar it returns
            // is discarded.
            objSqlProviders.LoadFromSqlScalar("sp_set_path_in_script", objParametes);
        }
        /// <summary>
        /// Passes LastID to sp_get_first_question_all_script. The result carries the same
        /// "Questions" name as GetNextQuestionInSscript, so callers can bind either one to the same
        /// consumer.
        /// </summary>
        public DataTable GetFiratQuestionAllScript(int LastID)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@LastID", LastID);
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_get_first_question_all_script", objParametes);
            tbRes.TableName = "Questions";
            return tbRes;
        }
        /// <summary>
        /// Sets the active question text for a question, and IsDeleteAnswers is sent as a flag for
        /// the procedure to act on. As with the other setters in this region, the scalar result is
        /// ignored.
        /// </summary>
        public void SetIdxQuestionActive(int QuestionID, int QuestionTextID, bool IsDeleteAnswers)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@QuestionID", QuestionID);
            objParametes.Add("@QuestionTextID", QuestionTextID);
            objParametes.Add("@IsDeleteAnswers", IsDeleteAnswers);
            objSqlProviders.LoadFromSqlScalar("sp_set_idxQuestion_active", objParametes);
        }
        /// <summary>
        /// Sets the active answer for a question through sp_set_idxAnswer_active and ignores the
        /// scalar returned.
        /// </summary>
        public void SetIdxAnswerActive(int QuestionID, int AnswerID)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@QuestionID", QuestionID);
            objParametes.Add("@AnswerID", AnswerID);
            objSqlProviders.LoadFromSqlScalar("sp_set_idxAnswer_active", objParametes);
        }
        #endregion

        #region Customer Dashboard
        public DataTable WebLoginDeshBoars(string Subscriber, string Password, int CompanyID)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@customer_code", Subscriber);
            objParametes.Add("@customer_password", Password);
            objParametes.Add("@company_id", CompanyID);
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_get_dashboard_user_login", objParametes);
            tbRes.TableName = "UserLogin";
            return tbRes;
        }
        /// <summary>
        /// Saves a verification code against a customer and returns the procedure's result as
        /// "UpdateVerificationCode". ConfirmUserVerificationCode is the method that later checks
        /// this code.
        /// </summary>
        public DataTable UpdateDashboardUserVerificationCode(int CustomerID, string CustomerVarificationCode)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@customer_id", CustomerID);
            objParametes.Add("@customer_varification_code", CustomerVarificationCode);
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_update_dashboard_user_verification_code", objParametes);
            tbRes.TableName = "UpdateVerificationCode";
            return tbRes;
        }
        /// <summary>
        /// Writes one free-text line through sp_set_logs. DownLoadFileListen writes its trace
        /// through the same procedure, so both end up in the same log.
        /// </summary>
        public void Add2Log(string strLog)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes.Add("@mess_desc", strLog);
            objSqlProviders.LoadFromSql("sp_set_logs", objParametes);
        }
        /// <summary>
        /// Sends the customer id, the code stored by UpdateDashboardUserVerificationCode and the
        /// company to the confirmation procedure, and returns its rows as
        /// "ConfirmVerificationCode". Whether the code matched has to be read from those rows.
        /// </summary>
        public DataTable ConfirmUserVerificationCode(int CustomerID, string CustomerVarificationCode, int CompanyID)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@customer_id", CustomerID);
            objParametes.Add("@customer_varification_code", CustomerVarificationCode);
            objParametes.Add("@company_id", CompanyID);
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_dashboard_user_login_confirm_verification", objParametes);
            tbRes.TableName = "ConfirmVerificationCode";

            return tbRes;
        }
        /// <summary>
        /// Returns the dashboard details for one company as a table named "CompanyDetails".
        /// </summary>
        public DataTable GetDashboardCompanyDetails(int CompanyID)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@company_id", CompanyID);
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_get_dashboard_company_details", objParametes);
            tbRes.TableName = "CompanyDetails";

            return tbRes;
        }
        /// <summary>
        /// Loads call descriptions together with several counter breakdowns for one customer and
        /// date range as a single DataSet named "CallByCustomer". The tables are named by their
        /// position in the procedure's output.
        /// </summary>
        public DataSet GetCallsDescriptionByCustomerIDForDashBoard(int CustomerID, DateTime FromDateTime, DateTime ToDateTime)
        {
            // A CustomerID of 0 returns null without opening a connection, so callers must check
            // for null as well as for an empty DataSet. Negative ids are not caught here and go to
            // the procedure.
            if (CustomerID == 0)
                return null;

            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@CustomerID", CustomerID);
            // ToDateTime is sent as @EndTime while FromDateTime is sent as @StartDate. The names
            // must match the procedure's parameters, not each other.
            objParametes.Add("@StartDate", FromDateTime);
            objParametes.Add("@EndTime", ToDateTime);
            DataSet ds = objSqlProviders.LoadFromSqlDataSet("sp_get_calls_desc_forDashBoard", objParametes);
            ds.DataSetName = "CallByCustomer";
            // Each rename is guarded by the table count, so a procedure that returns fewer result
            // sets leaves the later names unset instead of throwing. For example, three result
            // sets become CallsDescriptionData, CountersAllData and CountersDayData, and the
            // remaining four names are simply skipped.
            if (ds.Tables.Count > 0)
                ds.Tables[0].TableName = "CallsDescriptionData";
            if (ds.Tables.Count > 1)
                ds.Tables[1].TableName = "CountersAllData";
            if (ds.Tables.Count > 2)
                ds.Tables[2].TableName = "CountersDayData";
            if (ds.Tables.Count > 3)
                ds.Tables[3].TableName = "CountersWeekData";
            if (ds.Tables.Count > 4)
                ds.Tables[4].TableName = "CountersMonthData";
            if (ds.Tables.Count > 5)
                ds.Tables[5].TableName = "CountersMonthByDayData";
            // This seventh table carries the same name, Counters6MontshData, that
            // GetCountCallsLastMonth gives its result, so code reading that table by name works
            // with either method.
            if (ds.Tables.Count > 6)
                ds.Tables[6].TableName = "Counters6MontshData";
            return ds;
        }
        /// <summary>
        /// Returns one table of call descriptions for a customer and date range, passing LastID
        /// through to the procedure. As with the DataSet version, a CustomerID of 0 returns null.
        /// </summary>
        public DataTable GetCallsDashBoardSmall(int CustomerID, DateTime FromDateTime, DateTime ToDateTime, int LastID)
        {
            if (CustomerID == 0)
                return null;

            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@CustomerID", CustomerID);
            objParametes.Add("@StartDate", FromDateTime);
            objParametes.Add("@EndTime", ToDateTime);
            objParametes.Add("@LastID", LastID);
            DataTable dt = objSqlProviders.LoadFromSqlDataTable("sp_get_calls_desc_forDashBoardSmall", objParametes);
            dt.TableName = "CallsDescriptionData";
            return dt;
        }
        /// <summary>
        /// Returns only the counter tables for a customer and date range as a DataSet named
        /// "CallCounters". Note that the positions differ from
        /// GetCallsDescriptionByCustomerIDForDashBoard, because here index 0 is already
        /// CountersAllData.
        /// </summary>
        public DataSet GetCountersDashBoard(int CustomerID, DateTime FromDateTime, DateTime ToDateTime)
        {
            if (CustomerID == 0)
                return null;

            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@CustomerID", CustomerID);
            objParametes.Add("@StartDate", FromDateTime);
            objParametes.Add("@EndTime", ToDateTime);
            // The procedure name is written in square brackets, unlike the other calls, and the
            // string is passed to SqlProviders exactly as written.
            DataSet ds = objSqlProviders.LoadFromSqlDataSet("[sp_get_counters_forDashBoard]", objParametes);
            ds.DataSetName = "CallCounters";
            if (ds.Tables.Count > 0)
                ds.Tables[0].TableName = "CountersAllData";
            if (ds.Tables.Count > 1)
                ds.Tables[1].TableName = "CountersDayData";
            if (ds.Tables.Count > 2)
                ds.Tables[2].TableName = "CountersWeekData";
            if (ds.Tables.Count > 3)
                ds.Tables[3].TableName = "CountersMonthData";
            if (ds.Tables.Count > 4)
                ds.Tables[4].TableName = "CountersMonthByDayData";
            // A sixth result set, if present, is named CustomerTitle. The dataset from
            // GetBinaTopicsArticles uses the same name at index 3.
            if (ds.Tables.Count > 5)
                ds.Tables[5].TableName = "CustomerTitle";
            return ds;
        }
        /// <summary>
        /// Despite its name, this runs sp_get_count_calls_6month_forDashBoard and names its table
        /// Counters6MontshData. A CustomerID of 0 returns null.
        /// </summary>
        public DataTable GetCountCallsLastMonth(int CustomerID, DateTime FromDateTime, DateTime ToDateTime)
        {
            if (CustomerID == 0)
                return null;

            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@CustomerID", CustomerID);
            objParametes.Add("@StartDate", FromDateTime);
            objParametes.Add("@EndTime", ToDateTime);
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_get_count_calls_6month_forDashBoard", objParametes);
            tbRes.TableName = "Counters6MontshData";
            return tbRes;
        }
        /// <summary>
        /// Loads the not-available reasons and time intervals in one call, with no parameters, into
        /// a DataSet named "NotAvailabity". SetContactAvailabilityFromDashBoard later takes the ids
        /// from these two tables as ReasonID and TimeIntervalID.
        /// </summary>
        public DataSet GetNotAvailabityReasonsIimes()
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            DataSet dsRes = objSqlProviders.LoadFromSqlDataSet("sp_get_dashboard_notAvailabityReasonsTimes", null);
            dsRes.DataSetName = "NotAvailabity";
            if (dsRes.Tables.Count > 0)
                dsRes.Tables[0].TableName = "NotAvailabityReasons";
            if (dsRes.Tables.Count > 1)
                dsRes.Tables[1].TableName = "NotAvailabityTimeIntervals";
            return dsRes;
        }
        /// <summary>
        /// Returns the contacts of a customer with their availability. IsActiveNow is passed
        /// through to the procedure as a filter.
        /// </summary>
        public DataTable GetAllContactsForDashBoard(int CustomerID, bool IsActiveNow)
        {
            DataTable tbRes = new DataTable();
            tbRes.TableName = "ContactAvailability";
            // For a CustomerID of 0 or below no query runs, and the caller gets an empty table
            // with no columns named "ContactAvailability" instead of null. This differs from the
            // zero-id guards above, which return null.
            if (CustomerID > 0)
            {
                SqlProviders objSqlProviders = new SqlProviders();
                objSqlProviders.RawConnectionString = GetConnectionString();
                ListDictionary objParametes = new ListDictionary();
                objParametes.Add("@CustomerID", CustomerID);
                objParametes.Add("@IsActiveNow", IsActiveNow);
                // The loaded table replaces the empty one, so the "ContactAvailability" name set
                // above only applies on the no-query path. The loaded table is returned as the
                // provider built it.
                tbRes = objSqlProviders.LoadFromSqlDataTable("sp_get_contactAvailability_forDashBoard", objParametes);
            }
            return tbRes;
        }
        /// <summary>
        /// Records a contact's availability change using a reason id and a time-interval id, such
        /// as those returned by GetNotAvailabityReasonsIimes, and returns the procedure's result
        /// table.
        /// </summary>
        public DataTable SetContactAvailabilityFromDashBoard(int CustomerID, int UserID, int ReasonID, int TimeIntervalID, bool IsAvailabity)
        {
            DataTable tbRes = new DataTable();
            tbRes.TableName = "ContactAvailability";

            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@CustomerID", CustomerID);
            objParametes.Add("@user_id", UserID);
            objParametes.Add("@ReasonID", ReasonID);
            objParametes.Add("@TimeIntervalID", TimeIntervalID);
            objParametes.Add("@IsAvailabity", IsAvailabity);
            // The result of sp_set_contactAvailabilityFromDashBoardNew is returned directly as the
            // provider built it.
            return objSqlProviders.LoadFromSqlDataTable("sp_set_contactAvailabilityFromDashBoardNew", objParametes);
        }
        /// <summary>
        /// Builds a download address for a recording by appending RijndaelClass.EncryptIt(FilePath)
        /// to the ListenFilesURL app setting. It returns "" for an empty path, a blank encryption
        /// result or any exception, and it writes a trace of each step to sp_set_logs on every
        /// call.
        /// </summary>
        public string DownLoadFileListen(int CustomerID, string FilePath)
        {
            string returnValue = "";
            // The trace collects numbered steps separated by semicolons. For customer 7, path
            // "a.wav" and an encrypted value E, it ends as "1:7,a.wav;3:enc=E;4:returnValue="
            // followed by the address.
            string strLogParam = "1:" + CustomerID + "," + FilePath + ";";
            try
            {
                // A null or empty FilePath skips encryption, so the method returns "" and logs
                // only steps 1 and 4.
                if (!string.IsNullOrEmpty(FilePath))
                {
                    // The encrypted text is logged before it is used, so the log still shows it
                    // even if reading ListenFilesURL fails on the next step.
                    var strEnc = RijndaelClass.EncryptIt(FilePath);
                    strLogParam = strLogParam + "3:enc=" + strEnc + ";";
                    // The URL is only built when the encrypted text has something other than
                    // whitespace. If ListenFilesURL is missing from configuration, AppSettings
                    // returns null, ToString throws, and the catch below records the error.
                    if (strEnc.Trim().Length > 0)
                        returnValue = ConfigurationManager.AppSettings["ListenFilesURL"].ToString() + strEnc;
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is kept, not the stack or inner exceptions. The method then
                // carries on to log and return "" instead of throwing.
                strLogParam = strLogParam + "catch Error=" + ex.Message + ";";
            }
            strLogParam = strLogParam + "4:returnValue=" + returnValue + ";";

            // The log write is outside the try, so a database failure here reaches the caller even
            // though failures during encryption did not.
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = ConfigurationManager.ConnectionStrings["SqlBrimenex"].ConnectionString;
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@mess_desc", strLogParam);
            objSqlProviders.LoadFromSql("sp_set_logs", objParametes);

            return returnValue;
        }
        /// <summary>
        /// Loads the details of one call for sending by email. The same pattern as
        /// GetAllContactsForDashBoard applies: a table is pre-named "CallDetails" and then
        /// replaced.
        /// </summary>
        public DataTable GetCallsDescForDashBoardSendEmail(int CallID)
        {
            DataTable tbRes = new DataTable();
            tbRes.TableName = "CallDetails";

            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@CallID", CallID);
            // This assignment discards the pre-named table, so the returned table has whatever
            // name the provider gives it.
            tbRes = objSqlProviders.LoadFromSqlDataTable("sp_get_calls_desc_forDashBoardSendEmail", objParametes);
            return tbRes;
        }
        /// <summary>
        /// Sets the done flag on one call and returns nothing.
        /// </summary>
        public void SetCallsIsdone(int CallID, bool IsDone)
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = ConfigurationManager.ConnectionStrings["SqlBrimenex"].ConnectionString;
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@CallID", CallID);
            objParametes.Add("@IsDone", IsDone);
            objSqlProviders.LoadFromSql("sp_set_calls_isdone", objParametes);
        }
        /// <summary>
        /// Records how a call was handled: a handling id, free-text description and contact id are
        /// sent unchanged to sp_set_calls_handling.
        /// </summary>
        public void SetCallsHandling(int CallID, int HandlingID, string HandlingDesc, int ContactID)
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = ConfigurationManager.ConnectionStrings["SqlBrimenex"].ConnectionString;
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@CallID", CallID);
            objParametes.Add("@HandlingID", HandlingID);
            objParametes.Add("@HandlingDesc", HandlingDesc);
            objParametes.Add("@ContactID", ContactID);
            objSqlProviders.LoadFromSql("sp_set_calls_handling", objParametes);
        }
        /// <summary>
        /// Loads a customer's topics, articles, topic-article links and title in one DataSet named
        /// "BinaTopicsArticles", naming each table by position with the same count guards as above.
        /// </summary>
        public DataSet GetBinaTopicsArticles(int CustomerID)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@CustomerID", CustomerID);
            DataSet ds = objSqlProviders.LoadFromSqlDataSet("sp_get_binaTopicsArticles", objParametes);
            ds.DataSetName = "BinaTopicsArticles";
            if (ds.Tables.Count > 0)
                ds.Tables[0].TableName = "BinaTopics";
            if (ds.Tables.Count > 1)
                ds.Tables[1].TableName = "BinaArticles";
            if (ds.Tables.Count > 2)
                ds.Tables[2].TableName = "BinaTopicsArticles";
            if (ds.Tables.Count > 3)
                ds.Tables[3].TableName = "CustomerTitle";
            return ds;
        }
        /// <summary>
        /// Saves one topic and returns the TopicID column of the first result row.
        /// </summary>
        public int SetBinaTopic(int TopicID, int CustomerID, string TopicName, bool IsActive, int ContactID)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@ID", TopicID);
            objParametes.Add("@CustomerID", CustomerID);
            objParametes.Add("@TopicName", TopicName);
            objParametes.Add("@IsActive", IsActive);
            objParametes.Add("@ContactID", ContactID);
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_set_binaTopic", objParametes);
            // If the procedure selects no row the method returns 0, so a caller cannot tell "no id
            // returned" apart from an id of 0.
            if (tbRes.Rows.Count > 0)
                return Input.Num(tbRes.Rows[0]["TopicID"]);
            return 0;
        }
        /// <summary>
        /// Saves one article together with its topic links and returns a DataSet that uses the same
        /// DataSetName as GetBinaTopicsArticles.
        /// </summary>
        public DataSet SetBinaArticle(int ArticleID, int CustomerID, string Title, string ArticleText, string Tags, bool IsActive, int ContactID, string listTopicsID)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@ID", ArticleID);
            objParametes.Add("@CustomerID", CustomerID);
            objParametes.Add("@Title", Title);
            objParametes.Add("@ArticleText", ArticleText);
            objParametes.Add("@Tags", Tags);
            objParametes.Add("@IsActive", IsActive);
            objParametes.Add("@ContactID", ContactID);
            // listTopicsID is a single string passed through unparsed, so its format is fixed by
            // the procedure and not checked here.
            objParametes.Add("@listTopicsID", listTopicsID);
            DataSet dsRes = objSqlProviders.LoadFromSqlDataSet("sp_set_binaArticle", objParametes);
            // Table 0 is named "ArticleID", while tables 1 and 2 reuse the BinaArticles and
            // BinaTopicsArticles names from GetBinaTopicsArticles. A caller can therefore read the
            // refreshed lists under the same names as the original load.
            dsRes.DataSetName = "BinaTopicsArticles";
            if (dsRes.Tables.Count > 0)
                dsRes.Tables[0].TableName = "ArticleID";
            if (dsRes.Tables.Count > 1)
                dsRes.Tables[1].TableName = "BinaArticles";
            if (dsRes.Tables.Count > 2)
                dsRes.Tables[2].TableName = "BinaTopicsArticles";
            return dsRes;
        }
        /// <summary>
        /// Sends an id and a TypeAction string to sp_set_binaCounts. TypeAction is not checked
        /// against any set of values here.
        /// </summary>
        public void SetBinaCounts(int ID, string TypeAction)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@ID", ID);
            objParametes.Add("@TypeAction", TypeAction);
            objSqlProviders.LoadFromSql("sp_set_binaCounts", objParametes);
        }
        /// <summary>
        /// Returns the customer descriptions with no parameters and no table rename, so the table
        /// keeps whatever name the provider assigns.
        /// </summary>
        public DataTable GetCustomerDescription()
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_get_customerDescription", null);
            return tbRes;
        }
        #endregion

        #region Activity

        /// <summary>
        /// Returns the customer-manager users of one company as a table named "Users".
        /// </summary>
        public DataTable GetCustomerManagerUsers(int companyID) {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@CompanyID", companyID);

            var dtUsers = objSqlProviders.LoadFromSqlDataTable("sp_get_customer_manager_users", objParametes);
            dtUsers.TableName = "Users";
            return dtUsers;
        }

        public DataTable GetAllUsers(Nullable<int> companyID = null)
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@CompanyID", companyID);



            var dtUsers = objSqlProviders.LoadFromSqlDataTable("sp_get_all_users",objParametes);
            dtUsers.TableName = "Users";
            return dtUsers;
        }
        /// <summary>
        /// Saves a user record by sending every argument as a named parameter to sp_set_user, and
        /// returns the first cell of the first row, or 0 when no row comes back. Password is sent
        /// exactly as the caller passes it.
        /// </summary>
        public int SetUsers(int ID, string FirstName, string LastName, string Username, string Password, bool IsActive, float Pph, float Bonus, int MinMsgToBonus, int CoefficientEmMsg,
            string customers_only,string user_tz,
            bool SecurityLevel_1, bool SecurityLevel_2, bool SecurityLevel_3,bool SecurityLevel_4,bool SecurityLevel_5, 
            DateTime StartDateWork, int Experience, int AgentID, bool TeamLeader, int ConnectToTeamLeader, int PermissionID, bool IsCRM, int MeckanoWorkerTag, int companyID, bool IsCustomerManager)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@ID", ID);
            objParametes.Add("@FirstName", FirstName);
            objParametes.Add("@LastName", LastName);
            objParametes.Add("@Username", Username);
            objParametes.Add("@Password", Password);
            objParametes.Add("@IsActive", IsActive);
            objParametes.Add("@Pph", Pph);
            objParametes.Add("@Bonus", Bonus);
            objParametes.Add("@MinMsgToBonus", MinMsgToBonus);
            objParametes.Add("@CoefficientEmMsg", CoefficientEmMsg);
            objParametes.Add("@customers_only", customers_only);
            objParametes.Add("@user_tz", user_tz);
            objParametes.Add("@SecurityLevel_1", SecurityLevel_1);
            objParametes.Add("@SecurityLevel_2", SecurityLevel_2);
            objParametes.Add("@SecurityLevel_3", SecurityLevel_3);
            objParametes.Add("@SecurityLevel_4", SecurityLevel_4);
            objParametes.Add("@SecurityLevel_5", SecurityLevel_5);
            objParametes.Add("@StartDateWork", StartDateWork);
            objParametes.Add("@Experience", Experience);
            objParametes.Add("@AgentID", AgentID);
            objParametes.Add("@TeamLeader", TeamLeader);
            objParametes.Add("@ConnectToTeamLeader", ConnectToTeamLeader);
            // PermissionID is sent under the snake_case name @permission_id, unlike the PascalCase
            // names around it. Renaming it to match them would break binding to the procedure.
            objParametes.Add("@permission_id", PermissionID);
            objParametes.Add("@IsCRM", IsCRM);
            objParametes.Add("@MeckanoWorkerTag", MeckanoWorkerTag);
            objParametes.Add("@CompanyID", companyID);
            objParametes.Add("@IsCustomerManager", IsCustomerManager);
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_set_user", objParametes);
            // Reads the first column by position rather than by name, so the procedure must keep
            // the returned value in its first column.
            if (tbRes.Rows.Count > 0)
                return Input.Num(tbRes.Rows[0][0]);
            return 0;
        }
        /// <summary>
        /// Sends the user name and password to sp_get_user_login and returns the rows as
        /// "UserLogin". WebLoginDeshBoars uses the same table name for dashboard logins.
        /// </summary>
        public DataTable GetUserLogin(string UserName, string UserPassword)
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@UserName", UserName);
            objParametes.Add("@UserPassword", UserPassword);
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_get_user_login", objParametes);
            tbRes.TableName = "UserLogin";
            return tbRes;
        }
        /// <summary>
        /// Records one login attempt with the user's IP, whether it succeeded and an error message.
        /// This is a separate call from GetUserLogin, so the caller has to make it.
        /// </summary>
        public void SetUserLogin(string UserName, string UserIP, bool IsLogin, string ErrorMessage)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@UserName", UserName);
            objParametes.Add("@UserIP", UserIP);
            objParametes.Add("@IsLogin", IsLogin);
            objParametes.Add("@ErrorMessage", ErrorMessage);
            objSqlProviders.LoadFromSql("sp_set_user_login", objParametes);
        }
        /// <summary>
        /// Stores a device id string against the user with the given ID.
        /// </summary>
        public void SetUserDevice(int ID, string deviceId)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@ID", ID);
            objParametes.Add("@DeviceId", deviceId);
            objSqlProviders.LoadFromSql("sp_set_user_device", objParametes);
        }
        /// <summary>
        /// Records one back-office change as user, customer, screen id and free-text description.
        /// GetBackOfficeChangesFilters returns the users and screens that those ids refer to.
        /// </summary>
        public void SetBackOfficeChanges(int UserID, int CustomerID, int ScreenID, string DescChange)
        {
            ListDictionary objParametes = new ListDictionary();
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            objParametes = new ListDictionary();
            objParametes.Add("@UserID", UserID);
            objParametes.Add("@CustomerID", CustomerID);
            objParametes.Add("@ScreenID", ScreenID);
            objParametes.Add("@DescChange", DescChange);
            objSqlProviders.LoadFromSql("sp_set_BackOfficeChanges", objParametes);
        }
        /// <summary>
        /// Loads the filter lists for back-office changes as two tables, "Users" and "Screens".
        /// Unlike the other DataSet loaders, no DataSetName is set.
        /// </summary>
        public DataSet GetBackOfficeChangesFilters()
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            DataSet dsRes = objSqlProviders.LoadFromSqlDataSet("sp_get_BackOfficeChanges_filters", null);
            if (dsRes.Tables.Count > 0)
                dsRes.Tables[0].TableName = "Users";
            if (dsRes.Tables.Count > 1)
                dsRes.Tables[1].TableName = "Screens";
            return dsRes;
        }
        public DataTable GetCallReportsUsers(int UserID, int CustomerID, DateTime FromDateTime, DateTime ToDateTime, int lastID)
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@UserID", UserID);
            objParametes.Add("@CustomerID", CustomerID);
            objParametes.Add("@FromDateTime", FromDateTime);
            objParametes.Add("@ToDateTime", ToDateTime);
            objParametes.Add("@lastID", lastID);
            DataTable dtRes = objSqlProviders.LoadFromSqlDataTable("sp_get_callReportsUsers", objParametes);
            dtRes.TableName = "Calls";
            return dtRes;

        }
        /// <summary>
        /// Loads the CRM lookup tables in one call and names the seven possible result sets, in
        /// order, from the string values of Enums.NameTablesCRM. Changing one of those strings
        /// changes the table name callers receive, and the position order must match the
        /// procedure's output.
        /// </summary>
        public DataSet GetCRMTables()
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            DataSet dsRes = objSqlProviders.LoadFromSqlDataSet("sp_get_crm_tables", null);
            if (dsRes.Tables.Count > 0)
                dsRes.Tables[0].TableName = Enums.GetStringValue(Enums.NameTablesCRM.CRM_TICKET_TYPES);
            if (dsRes.Tables.Count > 1)
                dsRes.Tables[1].TableName = Enums.GetStringValue(Enums.NameTablesCRM.CRM_TICKET_TITLES);
            if (dsRes.Tables.Count > 2)
                dsRes.Tables[2].TableName = Enums.GetStringValue(Enums.NameTablesCRM.CRM_TICKET_PRIORITIES);
            if (dsRes.Tables.Count > 3)
                dsRes.Tables[3].TableName = Enums.GetStringValue(Enums.NameTablesCRM.CRM_TICKET_STATUSES);
            if (dsRes.Tables.Count > 4)
                dsRes.Tables[4].TableName = Enums.GetStringValue(Enums.NameTablesCRM.CRM_TICKET_CONSERVATION_TITLES);
            if (dsRes.Tables.Count > 5)
                dsRes.Tables[5].TableName = Enums.GetStringValue(Enums.NameTablesCRM.CRM_TICKET_CHANNEL_RECEIVE);
            if (dsRes.Tables.Count > 6)
                dsRes.Tables[6].TableName = Enums.GetStringValue(Enums.NameTablesCRM.CRM_USERS_CRM);
            return dsRes;
        }
        /// <summary>
        /// Writes one row of a CRM lookup table. TableName is sent as data to the procedure and is
        /// not checked here against the names GetCRMTables assigns.
        /// </summary>
        public void SetCrmTables(string TableName, int ID, string Name,int TicketTypeID, bool IsActive)
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@TableName", TableName);
            objParametes.Add("@ID", ID);
            objParametes.Add("@Name", Name);
            objParametes.Add("@TicketTypeID", TicketTypeID);
            objParametes.Add("@IsActive", IsActive);
            objSqlProviders.LoadFromSql("sp_set_crm_tables", objParametes);
        }
        /// <summary>
        /// Returns a customer's CRM tickets as "Tickets". FromDate and ToDate are strings, not
        /// DateTime, so their format is agreed between the caller and the procedure.
        /// </summary>
        public DataTable GetCRMTickets(int CustomerID, int LastID, string FromDate, string ToDate)
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@CustomerID", CustomerID);
            objParametes.Add("@LastID", LastID);
            objParametes.Add("@FromDate", FromDate);
            objParametes.Add("@ToDate", ToDate);
            DataTable dtRes = objSqlProviders.LoadFromSqlDataTable("sp_get_crm_tickets", objParametes);
            dtRes.TableName = "Tickets";
            return dtRes;
        }
        /// <summary>
        /// Returns the new CRM tickets of a company for a string date range, under the same
        /// "Tickets" name that GetCRMTickets uses.
        /// </summary>
        public DataTable GetNewCRMTickets(string FromDate, string ToDate, int companyID)
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@FromDate", FromDate);
            objParametes.Add("@ToDate", ToDate);
            objParametes.Add("@CompanyID", companyID);
            DataTable dtRes = objSqlProviders.LoadFromSqlDataTable("sp_get_new_crm_tickets", objParametes);
            dtRes.TableName = "Tickets";
            return dtRes;
        }
        /// <summary>
        /// Runs the bonus calculation procedure with the same eight values that
        /// SaveCRMBonusParameters stores, and returns its table unrenamed. fixedGroupTarget and
        /// targetPercentage are strings, not numbers.
        /// </summary>
        public DataTable GetNewCRMBonus(int companyID, int month, int year, string fixedGroupTarget, string targetPercentage, int bonus, int groupBonus, int salesBonus)
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@FixedGroupTarget", fixedGroupTarget);
            objParametes.Add("@TargetPercentage", targetPercentage);
            objParametes.Add("@Bonus", bonus);
            objParametes.Add("@GroupBonus", groupBonus);
            objParametes.Add("@SalesBonus", salesBonus);
            objParametes.Add("@Month", month);
            objParametes.Add("@Year", year);
            objParametes.Add("@CompanyID", companyID);
            DataTable dtRes = objSqlProviders.LoadFromSqlDataTable("sp_get_new_crm_bonus", objParametes);
            return dtRes;
        }
        /// <summary>
        /// Saves one CRM ticket and returns the first cell of the procedure's first row, or 0 if
        /// there is none. TicketDateReturn and TicketDateCancellation are non-nullable DateTime
        /// values, so some date is always sent for both.
        /// </summary>
        public int SetCRMTickets(int ID, int CustomerID, int TicketTypeID, int TicketTitleID, int TicketPriorityID, int TicketStatusID, string TicketDesc, int TicketChannelReceiveID, DateTime TicketDateReturn, string TicketConservationActions, DateTime TicketDateCancellation, int TicketConservationTitleID, string TicketContact, int UserCreatedID, int UserModifiedID)
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@ID", ID);
            objParametes.Add("@CustomerID", CustomerID);
            objParametes.Add("@TicketTypeID", TicketTypeID);
            objParametes.Add("@TicketTitleID", TicketTitleID);
            objParametes.Add("@TicketPriorityID", TicketPriorityID);
            objParametes.Add("@TicketStatusID", TicketStatusID);
            objParametes.Add("@TicketDesc", TicketDesc);
            objParametes.Add("@TicketChannelReceiveID", TicketChannelReceiveID);
            objParametes.Add("@TicketDateReturn", TicketDateReturn);
            objParametes.Add("@TicketConservationActions", TicketConservationActions);
            objParametes.Add("@TicketDateCancellation", TicketDateCancellation);
            objParametes.Add("@TicketConservationTitleID", TicketConservationTitleID);
            objParametes.Add("@TicketContact", TicketContact);
            objParametes.Add("@UserCreatedID", UserCreatedID);
            objParametes.Add("@UserModifiedID", UserModifiedID);
            DataTable dtRes = objSqlProviders.LoadFromSqlDataTable("sp_set_crm_ticket", objParametes);
            // The returned value is read by position from column 0, so the procedure must keep it
            // first.
            if (dtRes.Rows.Count > 0)
                return Input.Num(dtRes.Rows[0][0]);
            return 0;
        }
        public DataTable GetCRMInitializeParameters(int CompanyID, int month, int year)
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@CompanyID", CompanyID);
            objParametes.Add("@month", month);
            objParametes.Add("@year", year);
            DataTable dtRes = objSqlProviders.LoadFromSqlDataTable("sp_initialize_bonus_parameters", objParametes);
            return dtRes;
        }
        /// <summary>
        /// Returns the open cancellation ticket rows for a customer, unrenamed.
        /// </summary>
        public DataTable GetOpenedCancellationTicket(int CustomerID)
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@CustomerID", CustomerID);
            // The procedure name has no "sp_" prefix, unlike the others, and is passed exactly as
            // written.
            DataTable dtRes = objSqlProviders.LoadFromSqlDataTable("GetOpenedCancellationTicket", objParametes);
            return dtRes;
        }

        /// <summary>
        /// Loads agents and team leaders in one call as "Agents" and "TeamLeaders", with the usual
        /// count guards.
        /// </summary>
        public DataSet GetTeamLeaderUsers()
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            DataSet dsRes = objSqlProviders.LoadFromSqlDataSet("sp_get_teamleader_users", null);
            if (dsRes.Tables.Count > 0)
                dsRes.Tables[0].TableName = "Agents";
            if (dsRes.Tables.Count > 1)
                dsRes.Tables[1].TableName = "TeamLeaders";
            return dsRes;
        }
        /// <summary>
        /// Returns the team-leader statistics for a date range, user and team leader as a table
        /// named "Statistic".
        /// </summary>
        public DataTable GetTeamLeaderStatistic(DateTime FromDate, DateTime ToDate, int UserID, int TeamLeaderID)
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@FromDate", FromDate);
            objParametes.Add("@ToDate", ToDate);
            objParametes.Add("@UserID", UserID);
            objParametes.Add("@TeamLeaderID", TeamLeaderID);
            DataTable dtRes = objSqlProviders.LoadFromSqlDataTable("sp_get_teamleader_statistic", objParametes);
            dtRes.TableName = "Statistic";
            return dtRes;
        }
        /// <summary>
        /// Saves a monthly evaluation of one user by a team leader: six listening scores each with
        /// a comment, averages and percentage targets, the manager's evaluation and the editing
        /// user. It returns the first cell of the first row, or 0.
        /// </summary>
        public int SetTeamLeaderStatistic(
            int TeamLeaderID,
            int UserID,
            int Year,
            int Month,
            float Listen1,
            string Listen1Comment,
            float Listen2,
            string Listen2Comment,
            float Listen3,
            string Listen3Comment,
            float Listen4,
            string Listen4Comment,
            float Listen5,
            string Listen5Comment,
            float Listen6,
            string Listen6Comment,
            float AverageCurrent,
            float AverageTarget,
            float PercentCallDustributedTarget,
            float PercentFillQuestionsTarget,
            float AverageCallDurationTarget,
            float PercentTalk,
            float PercentTalkTarget,
            string EvaluationManager,
            int UserIDEdited)
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@TeamLeaderID", TeamLeaderID);
            objParametes.Add("@UserID", UserID);
            objParametes.Add("@Year", Year);
            objParametes.Add("@Month", Month);
            objParametes.Add("@Listen1", Listen1);
            objParametes.Add("@Listen1Comment", Listen1Comment);
            objParametes.Add("@Listen2", Listen2);
            objParametes.Add("@Listen2Comment", Listen2Comment);
            objParametes.Add("@Listen3", Listen3);
            objParametes.Add("@Listen3Comment", Listen3Comment);
            objParametes.Add("@Listen4", Listen4);
            objParametes.Add("@Listen4Comment", Listen4Comment);
            objParametes.Add("@Listen5", Listen5);
            objParametes.Add("@Listen5Comment", Listen5Comment);
            objParametes.Add("@Listen6", Listen6);
            objParametes.Add("@Listen6Comment", Listen6Comment);
            objParametes.Add("@AverageCurrent", AverageCurrent);
            objParametes.Add("@AverageTarget", AverageTarget);
            objParametes.Add("@PercentCallDustributedTarget", PercentCallDustributedTarget);
            objParametes.Add("@PercentFillQuestionsTarget", PercentFillQuestionsTarget);
            objParametes.Add("@AverageCallDurationTarget", AverageCallDurationTarget);
            objParametes.Add("@PercentTalk", PercentTalk);
            objParametes.Add("@PercentTalkTarget", PercentTalkTarget);
            objParametes.Add("@EvaluationManager", EvaluationManager);
            objParametes.Add("@UserIDEdited", UserIDEdited);
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_set_teamleader_statistic", objParametes);
            // Zero is returned both when no row comes back and when the first cell itself is 0.
            if (tbRes.Rows.Count > 0)
                return Input.Num(tbRes.Rows[0][0]);
            return 0;
        }
        #endregion

        /// <summary>
        /// Returns the subscriber numbers as a table named "Subscribernums".
        /// </summary>
        public DataTable GetManageSubscribernum()
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_get_manage_subscribernum", null);
            tbRes.TableName = "Subscribernums";
            return tbRes;
        }
        /// <summary>
        /// Runs the "_new" variant of the subscriber-number procedure and gives its result the same
        /// "Subscribernums" name, so either result can be handled by the same code.
        /// </summary>
        public DataTable GetManageSubscribernumNew()
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_get_manage_subscribernum_new", null);
            tbRes.TableName = "Subscribernums";
            return tbRes;
        }
        /// <summary>
        /// Saves one subscriber-number record with its customer, category and status flags, and
        /// returns the first cell of the first row, or 0.
        /// </summary>
        public int SetManageSubscribernum(
            int ID,
        string SubscriberNum,
        int CustomerID,
        string CustomerNameTmp,
        int BizCategoryID,
        bool IsActive,
        string SubscriberNumDesc,
        bool IsNeutralization,
        bool IsSpecifiedBoard,
        int ConnectCustomerID,
        bool IsNotUse,
        bool IsBlock,
        bool IsInProcess,
        int UserID,
        bool IsReternFictive
            )
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@ID", ID);
            objParametes.Add("@SubscriberNum", SubscriberNum);
            objParametes.Add("@CustomerID", CustomerID);
            objParametes.Add("@CustomerNameTmp", CustomerNameTmp);
            objParametes.Add("@BizCategoryID", BizCategoryID);
            objParametes.Add("@IsActive", IsActive);
            objParametes.Add("@SubscriberNumDesc", SubscriberNumDesc);
            objParametes.Add("@IsNeutralization", IsNeutralization);
            objParametes.Add("@IsSpecifiedBoard", IsSpecifiedBoard);
            objParametes.Add("@ConnectCustomerID", ConnectCustomerID);
            objParametes.Add("@IsNotUse", IsNotUse);
            objParametes.Add("@IsBlock", IsBlock);
            objParametes.Add("@IsInProcess", IsInProcess);
            objParametes.Add("@UserID", UserID);
            // IsReternFictive is also written here, so this save and SetIsReternFictive can both
            // change the flag.
            objParametes.Add("@IsReternFictive", IsReternFictive);
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_set_manage_subscribernum", objParametes);
            if (tbRes.Rows.Count > 0)
                return Input.Num(tbRes.Rows[0][0]);
            return 0;
        }
        /// <summary>
        /// ID is a string here, not an int, and is passed unparsed to
        /// sp_set_manage_subscribernum_new together with the acting user.
        /// </summary>
        public void SetManageSubscribernumNew(string ID, int UserID)
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@ID", ID);
            objParametes.Add("@UserID", UserID);
            objSqlProviders.LoadFromSql("sp_set_manage_subscribernum_new", objParametes);
        }

        /// <summary>
        /// Stores the bonus parameters for a company, month and year. These are the same values
        /// that GetNewCRMBonus sends when it calculates.
        /// </summary>
        public void SaveCRMBonusParameters(int companyID, int month, int year,string fixedGroupTarget,string targetPercentage,int bonus,int groupBonus,int salesBonus)
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@CompanyID", companyID);
            objParametes.Add("@Month", month);
            objParametes.Add("@Year", year);
            objParametes.Add("@FixedGroupTarget", fixedGroupTarget);
            objParametes.Add("@TargetPercentage", targetPercentage);
            objParametes.Add("@Bonus", bonus);
            objParametes.Add("@GroupBonus", groupBonus);
            objParametes.Add("@SalesBonus", salesBonus);
            objSqlProviders.LoadFromSql("sp_set_bonus_parameters", objParametes);
        }


        /// <summary>
        /// Links a customer to a form through sp_CustomerPortal_Update and returns the first cell
        /// of the first row as text.
        /// </summary>
        public string SetCustomerPortal(int customerID, int formID)
        {
            SqlProviders objSqlProviders = new SqlProviders();
            objSqlProviders.RawConnectionString = GetConnectionString();
            ListDictionary objParametes = new ListDictionary();
            objParametes.Add("@CustomerID", customerID);
            objParametes.Add("@FormID", formID);          
            DataTable tbRes = objSqlProviders.LoadFromSqlDataTable("sp_CustomerPortal_Update", objParametes);
            // When the procedure returns no rows the result is string.Empty, never null.
            if (tbRes.Rows.Count > 0)
                return Input.Str(tbRes.Rows[0][0]);
            return string.Empty;
        }
    }
}
