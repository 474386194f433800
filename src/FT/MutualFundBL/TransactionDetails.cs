/*
 * Loads the identifiers of one systematic order in the constructor and cancels that order either
 * through BSE StAR MF or directly in mf_sys_orders. The constructor's fields feed
 * CancelOnlineTransaction's exchange request, and both cancel paths end in the shared Cancel
 * update, which sets status 8.
 */
using System;
using System.Data;
using BSEStarMF;
using FT.GenericBL;

namespace FT.MutualFundBL
{
    /// <summary>
    /// One order, loaded by its transaction number, and the cancellations of it.
    /// </summary>
    public class TransactionDetails
    {
        private readonly string strTransNo;
        /// <summary>
        /// Set only when the order row is found; they stay null otherwise.
        /// </summary>
        private string strUserId, strSchemeCode, strTransactionType, strExchangeOrderNo;

        /// <summary>
        /// False when no row matches or the load threw, in which case the fields above stay unset.
        /// </summary>
        public bool IsDetailsRetrieved { get; private set; }
        public int ExchangeCode { get; private set; }
        /// <summary>The client's mode at BSE: DEMAT for demat orders, else PHYSICAL.</summary>
        public string BSEUCCMode { get; private set; }

        public TransactionDetails(string strTransNo, string strTransType, string strConString)
        {
            this.strTransNo = strTransNo;
            try
            {
                DataTable dtOrder = SqlHelper.GetDataSet(strConString,
                    "select sUserId, nSchemeCode, sTransactionType, sTransactionMode, nExchangeCode, sExchangeOrderNo " +
                    "from mf_sys_orders where nTransactionNo = @p0", Convert.ToInt32(strTransNo)).Tables[0];
                if (dtOrder.Rows.Count > 0)
                {
                    DataRow dr = dtOrder.Rows[0];
                    strUserId = dr["sUserId"].ToString();
                    strSchemeCode = dr["nSchemeCode"].ToString();
                    strTransactionType = dr["sTransactionType"].ToString();
                    strExchangeOrderNo = dr["sExchangeOrderNo"].ToString();
                    ExchangeCode = Convert.ToInt32(dr["nExchangeCode"]);
                    // Any mode other than D, including empty, maps to PHYSICAL.
                    BSEUCCMode = dr["sTransactionMode"].ToString() == "D" ? "DEMAT" : "PHYSICAL";
                    IsDetailsRetrieved = true;
                }
            }
            catch (Exception ex)
            {
                // Failures, a non-numeric transaction number included, are logged and not thrown,
                // leaving IsDetailsRetrieved false.
                ErrorLog.WriteLog("TransactionDetails", "TransactionDetails", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
        }

        /// <summary>
        /// Sends the cancellation to BSE StAR MF; the order is cancelled (status 8) only when the exchange accepts.
        /// </summary>
        public GenericResponse CancelOnlineTransaction(int intOrderAction, string strUserUniqueId, string strRemarks,
            string strConString, string strXPlazaStatus, string strIPAddress, string strBSEUCCMode)
        {
            // The mode sent is the strBSEUCCMode argument, not the BSEUCCMode property.
            StarMFResponse oAnswer = new StarMFOrderService().CancelOrder(strExchangeOrderNo, strUserId, strSchemeCode, strTransactionType, strBSEUCCMode);
            // On rejection a fresh response is returned, so ResponseStatus is false and nothing
            // changes locally.
            GenericResponse gResponse = oAnswer.Accepted ? Cancel(strConString, "CancelOnlineTransaction") : new GenericResponse();
            // The exchange's reason is added in both cases, after any database error message.
            gResponse.Messages.Add(oAnswer.Reason);
            return gResponse;
        }

        /// <summary>
        /// Cancels the order here (status 8), without the exchange.
        /// </summary>
        public GenericResponse CancelOrRejectTransaction(int intOrderAction, string strUserUniqueId, string strRemarks,
            string strConString, string strXPlazaStatus, string strIPAddress, string strBSEUCCMode, bool bSystematicOrder)
        {
            return Cancel(strConString, "CancelOrRejectTransaction");
        }

        private GenericResponse Cancel(string strConString, string strMethodName)
        {
            // nStatus <> 8 makes a repeated cancel change no row, so it reports false.
            return SqlHelper.ExecuteResponse("TransactionDetails", strMethodName, strConString,
                "update mf_sys_orders set nStatus = 8 where nTransactionNo = @p0 and nStatus <> 8", Convert.ToInt32(strTransNo));
        }
    }
}
