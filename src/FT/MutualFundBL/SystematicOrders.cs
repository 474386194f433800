/*
 * Queries and changes systematic orders in mf_sys_orders and their installments in
 * mf_sys_installments, every call going through SqlHelper with positional parameters. The order
 * book returns three tables keyed by column ids; the other methods each act on one order by its
 * transaction number. Each change carries its status precondition in its WHERE clause, so an order
 * in the wrong state updates no row and the response reports false.
 */
using System;
using FT.GenericBL;

namespace FT.MutualFundBL
{
    /// <summary>
    /// The client's systematic orders (SIP, SWP, STP) and the actions on them.
    /// </summary>
    public class SystematicOrders
    {
        #region Order Book
        /// <summary>
        /// Table 0: the orders, each column named by its column id; Table 1: the screen's columns in grid order;
        /// Table 2: the columns the user may see.
        /// </summary>
        public static GenericResponse GetSystematicOrderBook(string strConString, string strUserId, string strGroupId,
            string strXUserGroupId, bool bMainBrokerAccount, int intExchangeCode, string strAMCCode, string strSchemeName,
            string strTransType, string strTransMode, string strOrderType, int intStatus, string strDateType,
            string strFromDate, string strToDate, int intColorCodeId)
        {
            // Aliases are column ids (those of ColIds plus 417, 422 to 425, 428 and 100001), and
            // arguments bind by position to @p0..@p14. With @p1 every client shows, limited to
            // group @p2 unless empty; otherwise only user @p3 in group @p4. Sentinels skip a
            // filter: exchange 0, AMC '0', empty scheme text (else case-insensitive substring),
            // type '0', mode 'A', status 0, empty dates, colour 0. STP searches the TO leg. Date
            // type N filters the next installment date, others the registration date. Table 1
            // lists all column ids, Table 2 visible ones.
            return SqlHelper.GetResponse("SystematicOrders", "GetSystematicOrderBook", strConString,
                "select o.nTransactionNo as \"401\", o.sUserId as \"402\", u.sGroupId as \"403\", o.nExchangeCode as \"404\", " +
                "s.sRTACode as \"405\", a.sAMCName as \"406\", a.sAMCCode as \"428\", s.sSchemeName as \"407\", o.nSchemeCode as \"414\", " +
                "o.sTransactionMode as \"408\", o.sTransactionType as \"409\", o.sFrequency as \"410\", o.nInstallmentAmount as \"411\", " +
                "o.nRemainingDues as \"412\", o.sOption as \"413\", o.sChannel as \"415\", o.sDigitalType as \"416\", o.nStatus as \"417\", " +
                "c.sColorDescription as \"418\", case when u.bIsInactive then 'N' else 'Y' end as \"419\", " +
                "to_char(o.dtStartDate, 'DD-Mon-YYYY') as \"422\", to_char(o.dtNextTransactionDate, 'DD-Mon-YYYY') as \"423\", " +
                "st.sErrorDescription as \"425\", o.sActionInProgress as \"424\", u.nClientStatus as \"100001\" " +
                "from mf_sys_orders o join mf_user_master u on u.sUserId = o.sUserId " +
                "join mf_scheme_master s on s.nSchemeCode = o.nSchemeCode and s.nExchangeCode = o.nExchangeCode " +
                "join mf_amc_master a on a.sAMCCode = s.sAMCCode left join mf_color_code c on c.nColorCodeId = s.nColorCodeId " +
                "left join mf_order_status_master st on st.sOrderType = o.sOrderType and st.sErrorCode = o.nStatus::text " +
                "where o.sOrderType = @p0 and (@p1 and (@p2 = '' or u.sGroupId = @p2) or not @p1 and o.sUserId = @p3 and u.sGroupId = @p4) " +
                "and (@p5 = 0 or o.nExchangeCode = @p5) and (@p6 = '0' or a.sAMCCode = @p6) " +
                "and (@p7 = '' or s.sSchemeName ilike '%' || @p7 || '%') " +
                "and (@p8 = '0' or o.sTransactionType = case @p8 when 'STP' then 'TO' else @p8 end) " +
                "and (@p9 = 'A' or o.sTransactionMode = @p9) and (@p10 = 0 or o.nStatus = @p10) " +
                "and (@p12 = '' or case @p11 when 'N' then o.dtNextTransactionDate else o.dtRegistrationDate end >= nullif(@p12, '')::date) " +
                "and (@p13 = '' or case @p11 when 'N' then o.dtNextTransactionDate else o.dtRegistrationDate end <= nullif(@p13, '')::date) " +
                "and (@p14 = 0 or s.nColorCodeId = @p14) order by o.nTransactionNo desc; " +
                "select nColId from mf_screen_columns order by nDisplayOrder; " +
                "select nColId, sDisplayName, sDataCSSClass, sHeaderCSSClass, sFooterCSSClass, nWidth, sToolTipText " +
                "from mf_screen_columns where bVisible order by nDisplayOrder",
                strOrderType, bMainBrokerAccount, strXUserGroupId ?? "", strUserId, strGroupId, intExchangeCode, strAMCCode,
                strSchemeName, strTransType, strTransMode, intStatus, strDateType, strFromDate, strToDate, intColorCodeId);
        }
        #endregion

        #region Order Details
        /// <summary>
        /// Table 0: the installments of an order (both legs of an STP).
        /// </summary>
        public static GenericResponse GetSystematicOrderDetails(string strTransNo, string strConString)
        {
            // Each installment joins its own scheme, so an STP's TO and TI legs show their out and
            // in schemes; ordering by type descending puts TO before TI within one installment
            // number. A non-numeric strTransNo throws from Convert.ToInt32 before GetResponse is
            // called.
            return SqlHelper.GetResponse("SystematicOrders", "GetSystematicOrderDetails", strConString,
                "select s.sSchemeName as \"sSchemeName\", i.nTransactionNo as \"nTransactionNo\", " +
                "to_char(i.dtTransactionDate, 'DD-Mon-YYYY') as \"dtTransactionDate\", i.sStatus as \"sStatus\", " +
                "i.sTransactionType as \"sTransactionType\", to_char(i.dtValueDate, 'DD-Mon-YYYY') as \"dtValueDate\", " +
                "i.nConfUnits as \"nConfUnits\", i.nConfPrice as \"nConfPrice\", i.nConfAmount as \"nConfAmount\" " +
                "from mf_sys_installments i join mf_sys_orders o on o.nTransactionNo = i.nTransactionNo " +
                "join mf_scheme_master s on s.nSchemeCode = i.nSchemeCode and s.nExchangeCode = o.nExchangeCode " +
                "where i.nTransactionNo = @p0 order by i.nInstallmentNo, i.sTransactionType desc", Convert.ToInt32(strTransNo));
        }
        #endregion

        #region Order Entry
        /// <summary>
        /// Changes the installment amount of a pending order (status 1).
        /// </summary>
        public static GenericResponse ModifySystematicOrder(string strConString, string strTransNo, decimal decInstallmentAmount)
        {
            // The WHERE limits the change to pending orders in status 1; a registered order,
            // another status or an unknown number changes no row and the response is false.
            return SqlHelper.ExecuteResponse("SystematicOrders", "ModifySystematicOrder", strConString,
                "update mf_sys_orders set nInstallmentAmount = @p1 where nTransactionNo = @p0 and sOrderType = 'P' and nStatus = 1",
                Convert.ToInt32(strTransNo), decInstallmentAmount);
        }

        /// <summary>
        /// Puts a stopped or cancelled order back to pending (status 1) with its remaining dues.
        /// </summary>
        public static GenericResponse ContinueSystematicOrder(string strConString, string strTransNo, decimal decInstallmentAmount)
        {
            // Only orders in status 6 or 8 with dues left qualify; sOrderType is reset to P, so a
            // resumed registered order moves to the pending book.
            return SqlHelper.ExecuteResponse("SystematicOrders", "ContinueSystematicOrder", strConString,
                "update mf_sys_orders set sOrderType = 'P', nStatus = 1, nInstallmentAmount = @p1 " +
                "where nTransactionNo = @p0 and nStatus in (6, 8) and nRemainingDues > 0",
                Convert.ToInt32(strTransNo), decInstallmentAmount);
        }
        #endregion

        #region Actions
        /// <summary>
        /// Skips the next installment of a registered order: records it as skipped (both legs of an STP),
        /// one remaining due less, and the next installment one period later.
        /// </summary>
        public static GenericResponse CancelSystematicInstallment(string strConString, string strTransNo, string strTransType,
            string strUserId, string strMobileUser)
        {
            // The insert runs first so it records the date being skipped and still sees
            // nRemainingDues above 0 before the update lowers it. For a TO order unnest yields TO
            // and TI rows, the TI row taking the in-scheme; the max+1 subquery sees the table as
            // before the statement, so both legs share one installment number. The update moves
            // the next date by the frequency, M or any unlisted code by one month: a monthly order
            // with 10 dues goes to 9, one month on. ResponseStatus counts rows of both statements.
            return SqlHelper.ExecuteResponse("SystematicOrders", "CancelSystematicInstallment", strConString,
                "insert into mf_sys_installments (nTransactionNo, nInstallmentNo, sTransactionType, nSchemeCode, dtTransactionDate, sStatus) " +
                "select o.nTransactionNo, (select coalesce(max(nInstallmentNo), 0) + 1 from mf_sys_installments where nTransactionNo = o.nTransactionNo), " +
                "l.sLeg, case l.sLeg when 'TI' then o.nInSchemeCode else o.nSchemeCode end, o.dtNextTransactionDate, 'Skipped' " +
                "from mf_sys_orders o, unnest(case o.sTransactionType when 'TO' then array['TO', 'TI'] else array[o.sTransactionType::text] end) l(sLeg) " +
                "where o.nTransactionNo = @p0 and o.sOrderType = 'R' and o.nStatus = 7 and o.nRemainingDues > 0; " +
                "update mf_sys_orders set nRemainingDues = nRemainingDues - 1, dtNextTransactionDate = dtNextTransactionDate + " +
                "case sFrequency when 'D' then interval '1 day' when 'W' then interval '7 days' when 'F' then interval '14 days' " +
                "when 'Q' then interval '3 months' when 'H' then interval '6 months' when 'Y' then interval '1 year' else interval '1 month' end " +
                "where nTransactionNo = @p0 and sOrderType = 'R' and nStatus = 7 and nRemainingDues > 0",
                Convert.ToInt32(strTransNo));
        }

        /// <summary>
        /// Stops a registered order (status 6).
        /// </summary>
        public static GenericResponse StopSystematicInstallment(string strConString, string strTransNo)
        {
            // Only a registered order in status 7 stops; any other state leaves the row and
            // returns false, and ContinueSystematicOrder can later resume it.
            return SqlHelper.ExecuteResponse("SystematicOrders", "StopSystematicInstallment", strConString,
                "update mf_sys_orders set nStatus = 6 where nTransactionNo = @p0 and sOrderType = 'R' and nStatus = 7",
                Convert.ToInt32(strTransNo));
        }
        #endregion
    }
}
