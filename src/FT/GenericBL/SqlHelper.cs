/*
 * Runs parameterised PostgreSQL commands through Npgsql. CreateCommand binds the arguments by
 * position, GetDataSet fills one DataSet table per result set, and ExecuteNonQuery opens its
 * connection and returns the affected row count. GetResponse and ExecuteResponse wrap these two,
 * turning any exception into a logged error and a message on a GenericResponse instead of
 * throwing.
 */
using System;
using System.Data;
using Npgsql;

namespace FT.GenericBL
{
    /// <summary>
    /// Plain SQL against the MF database; the parameters are named @p0, @p1, ... in their order.
    /// </summary>
    public class SqlHelper
    {
        public static DataSet GetDataSet(string strConString, string strSql, params object[] arrParams)
        {
            DataSet dsResult = new DataSet();
            // The using blocks close and dispose the connection even when Fill throws; Fill opens
            // the closed connection itself, so no explicit Open is needed here.
            using (NpgsqlConnection oConnection = new NpgsqlConnection(strConString))
            using (NpgsqlCommand oCommand = CreateCommand(oConnection, strSql, arrParams))
            using (NpgsqlDataAdapter oAdapter = new NpgsqlDataAdapter(oCommand))
            {
                // A batch of statements separated by semicolons yields Tables[0], Tables[1], ...
                // in statement order.
                oAdapter.Fill(dsResult);
            }
            return dsResult;
        }

        public static int ExecuteNonQuery(string strConString, string strSql, params object[] arrParams)
        {
            using (NpgsqlConnection oConnection = new NpgsqlConnection(strConString))
            using (NpgsqlCommand oCommand = CreateCommand(oConnection, strSql, arrParams))
            {
                oConnection.Open();
                // For a batch, Npgsql reports the rows affected by all its statements together.
                return oCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The query's tables; an error is logged under the caller's class and method, and is the response's message.
        /// </summary>
        public static GenericResponse GetResponse(string strClassName, string strMethodName, string strConString, string strSql, params object[] arrParams)
        {
            GenericResponse gResponse = new GenericResponse();
            try
            {
                gResponse.ResponseDataset = GetDataSet(strConString, strSql, arrParams);
                // On failure ResponseStatus keeps its default false and ResponseDataset stays
                // null, so callers must check the status before reading tables.
                gResponse.ResponseStatus = true;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(strClassName, strMethodName, GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
                gResponse.Messages.Add(ex.Message);
            }
            return gResponse;
        }

        /// <summary>
        /// Runs the change; ResponseStatus says whether it changed any row. Errors as in GetResponse.
        /// </summary>
        public static GenericResponse ExecuteResponse(string strClassName, string strMethodName, string strConString, string strSql, params object[] arrParams)
        {
            GenericResponse gResponse = new GenericResponse();
            try
            {
                // Zero affected rows, such as a WHERE that matches nothing, gives a false status
                // with no message.
                gResponse.ResponseStatus = ExecuteNonQuery(strConString, strSql, arrParams) > 0;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(strClassName, strMethodName, GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
                gResponse.Messages.Add(ex.Message);
            }
            return gResponse;
        }

        private static NpgsqlCommand CreateCommand(NpgsqlConnection oConnection, string strSql, object[] arrParams)
        {
            NpgsqlCommand oCommand = new NpgsqlCommand(strSql, oConnection);
            // The i-th argument becomes parameter pi, so @p0 in the SQL takes arrParams[0]; a null
            // argument is sent as DBNull.Value, which is SQL NULL.
            for (int i = 0; i < arrParams.Length; i++)
                oCommand.Parameters.AddWithValue("p" + i, arrParams[i] ?? System.DBNull.Value);
            return oCommand;
        }
    }
}
