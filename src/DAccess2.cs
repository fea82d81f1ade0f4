/*
 * Runs SQL against the database named by the Enterprise connection string, using the provider
 * factory that its providerName selects. command opens a new connection on every call and fills
 * the parameters. select_method, insert_method and scalar each dispose that command and its
 * connection after one use, so no connection is kept between calls. The other methods look up the
 * default finance year, round amounts to whole numbers and append to an error log.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Web;

// Data access of the finance module: the connection string "Enterprise" of web.config names the
// database and, by its providerName, the ADO.NET factory (DbProviderFactories).
public class DAccess2
{
    ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["Enterprise"];

    DbProviderFactory factory
    {
        get { return DbProviderFactories.GetFactory(setting.ProviderName); }
    }

    DbCommand command(string sql, Hashtable hat, string type)
    {
        DbConnection con = factory.CreateConnection();
        con.ConnectionString = setting.ConnectionString;
        con.Open();
        DbCommand cmd = con.CreateCommand();
        cmd.CommandText = sql;
        // Parsed ignoring case, so "text" and "StoredProcedure" both work; a name that is not a
        // CommandType member throws ArgumentException.
        cmd.CommandType = (CommandType)Enum.Parse(typeof(CommandType), type, true);
        foreach (DictionaryEntry entry in hat)
        {
            DbParameter param = cmd.CreateParameter();
            param.ParameterName = entry.Key.ToString();
            // A null value in the Hashtable is sent as DBNull.Value, that is, SQL NULL.
            param.Value = entry.Value ?? DBNull.Value;
            cmd.Parameters.Add(param);
        }
        return cmd;
    }

    public DataSet select_method(string sql, Hashtable hat, string type)
    {
        // The connection that command opened belongs to the caller, so it is disposed here
        // together with the command.
        using (DbCommand cmd = command(sql, hat, type))
        using (cmd.Connection)
        {
            DbDataAdapter da = factory.CreateDataAdapter();
            da.SelectCommand = cmd;
            DataSet ds = new DataSet();
            da.Fill(ds);
            return ds;
        }
    }

    public DataSet select_method_wo_parameter(string sql, string type)
    {
        return select_method(sql, new Hashtable(), type);
    }

    public int insert_method(string sql, Hashtable hat, string type)
    {
        using (DbCommand cmd = command(sql, hat, type))
        using (cmd.Connection)
        {
            return cmd.ExecuteNonQuery();
        }
    }

    string scalar(string sql, Hashtable hat)
    {
        using (DbCommand cmd = command(sql, hat, "Text"))
        using (cmd.Connection)
        {
            // Convert.ToString turns both no row (null) and a NULL column (DBNull) into an empty
            // string.
            return Convert.ToString(cmd.ExecuteScalar());
        }
    }

    public string GetFunction(string sql)
    {
        return scalar(sql, new Hashtable());
    }

    public string getCurrentFinanceYear(string collegecode)
    {
        Hashtable hat = new Hashtable();
        hat.Add("@collegecode", collegecode);
        string finyear = scalar("select FinYearPK from FM_FinYearMaster where IsDefault=1 and CollegeCode=@collegecode", hat);
        // When the college has no default finance-year row, the result is "0" rather than an empty
        // string.
        return finyear == "" ? "0" : finyear;
    }

    public string contraamtcal(string amount)
    {
        // Rounds to a whole number with halves away from zero: "2000.5" gives "2001" and "-2.5"
        // gives "-3". Text that is not a number throws FormatException.
        return Math.Round(Convert.ToDecimal(amount), MidpointRounding.AwayFromZero).ToString("0");
    }

    public void WriteErrorLog(Exception ex)
    {
        try
        {
            // Appends the time and the exception's full text to App_Data/ErrorLog.txt, and
            // swallows any failure while writing, so logging itself never throws.
            File.AppendAllText(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "ErrorLog.txt"), DateTime.Now + " " + ex + Environment.NewLine);
        }
        catch (Exception)
        {
        }
    }
}
