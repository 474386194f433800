/*
 * Business methods for the mutual fund screens. The master helpers filter cached exchange and
 * order status tables in memory, while the query methods go through SqlHelper.GetResponse and
 * return a GenericResponse whose tables use double-quoted aliases, so PostgreSQL keeps the
 * mixed-case column names that this code and its callers read. GetTransactionDetails then adds
 * readable option-name columns to both of its tables.
 */
using System;
using System.Data;
using FT.GenericBL;

namespace FT.MutualFundBL
{
    public class MFManager
    {
        /// <summary>
        /// How a column of an order book screen is shown.
        /// </summary>
        public class ColumnTemplate
        {
            /// <summary>
            /// The properties match the visible-column table of the order book: display name, three
            /// CSS classes, width and tooltip.
            /// </summary>
            public string DisplayName { get; set; }
            public string DataCSSClass { get; set; }
            public string HeaderCSSClass { get; set; }
            public string FooterCSSClass { get; set; }
            public int ColumnWidth { get; set; }
            public string ToolTipText { get; set; }
        }

        #region Masters
        /// <summary>
        /// The exchanges a user may trade on: all for an admin, else those of his comma list.
        /// </summary>
        public static DataTable GetAllowedExchange(DataTable dtExchangeMaster, string strUserExchange, bool bAdminUser)
        {
            // Clone copies the columns only, so the result starts empty with the master's schema.
            DataTable dtAllowed = dtExchangeMaster.Clone();
            // Spaces are removed and the list wrapped in commas so only whole codes match: "1, 3"
            // becomes ",1,3,", which contains ",3," but not ",13,".
            string strAllowed = "," + strUserExchange.Replace(" ", "") + ",";
            foreach (DataRow dr in dtExchangeMaster.Rows)
            {
                // An admin gets every row whatever his list holds.
                if (bAdminUser || strAllowed.Contains("," + dr["nExchangeCode"] + ","))
                    dtAllowed.ImportRow(dr);
            }
            return dtAllowed;
        }

        /// <summary>
        /// Whether any exchange besides the RTA (1) is allowed, which brings the transaction modes.
        /// </summary>
        public static bool IsExchangeModeAllowed(DataTable dtAllowedExchange)
        {
            // Example: allowed codes 1 and 2 give true; code 1 alone gives false; an empty table
            // gives false.
            return dtAllowedExchange.Select("nExchangeCode <> 1").Length > 0;
        }

        /// <summary>
        /// The statuses of one order type (P pending, R registered).
        /// </summary>
        public static DataTable GetOrderStatusList(DataTable dtOrderStatusMaster, string strOrderType)
        {
            DataView dvStatus = new DataView(dtOrderStatusMaster);
            // Doubling quotes keeps the order type a literal in the filter; the view has no sort,
            // so ToTable keeps the master's row order.
            dvStatus.RowFilter = "sOrderType = '" + strOrderType.Replace("'", "''") + "'";
            return dvStatus.ToTable();
        }

        /// <summary>
        /// Table 0: the AMCs having schemes on the exchange (0 = any).
        /// </summary>
        public static GenericResponse GetMastersList(string strConString, string strXPlazaGroupId, int intExchangeCode)
        {
            // @p0 = 0 drops the exchange test; an AMC is listed only when at least one of its
            // schemes passes it.
            return SqlHelper.GetResponse("MFManager", "GetMastersList", strConString,
                "select a.sAMCCode as \"sAMCCode\", a.sAMCName as \"sAMCName\" from mf_amc_master a where exists " +
                "(select 1 from mf_scheme_master s where s.sAMCCode = a.sAMCCode and (@p0 = 0 or s.nExchangeCode = @p0)) order by a.sAMCName",
                intExchangeCode);
        }
        #endregion

        #region Order Details
        /// <summary>
        /// Table 0: the order with its confirmed totals; Table 1: its systematic registration.
        /// </summary>
        public static GenericResponse GetTransactionDetails(string strTransNo, string strTransType, string strConString)
        {
            // strTransNo is converted before GetResponse runs, so non-numeric text throws to the
            // caller instead of becoming a message. The lateral subquery totals installments other
            // than TI legs, and the left join keeps an order with none; price is amount over units
            // rounded to 4 places, e.g. 2000 over 100 units gives 20.0000, and null when units
            // total zero. Table 1's total is installment times total dues, e.g. 500 × 12 = 6000.
            GenericResponse gResponse = SqlHelper.GetResponse("MFManager", "GetTransactionDetails", strConString,
                "select o.nTransactionNo as \"nTransactionNo\", o.sUserId as \"sUserId\", u.sGroupId as \"sGroupId\", " +
                "o.nSchemeCode as \"nSchemeCode\", s.sSchemeName as \"sSchemeName\", s.sAMCCode as \"sAMCCode\", " +
                "o.nExchangeCode as \"nExchangeCode\", o.sTransactionMode as \"sTransactionMode\", o.sClientAccountNo as \"sClientAccountNo\", " +
                "o.sOption as \"sOption\", o.nInstallmentAmount as \"nAppAmount\", 0.0000::numeric(18,4) as \"nAppUnits\", " +
                "i.nConfAmount as \"nConfAmount\", i.nConfUnits as \"nConfUnits\", i.nConfPrice as \"nConfPrice\", " +
                "i.dtValueDate as \"dtValueDate\", o.dtRegistrationDate as \"dtPostedDate\", " +
                "case u.nClientStatus when 9 then 'Y' else 'N' end as \"sCloseAccount\" " +
                "from mf_sys_orders o join mf_user_master u on u.sUserId = o.sUserId " +
                "join mf_scheme_master s on s.nSchemeCode = o.nSchemeCode and s.nExchangeCode = o.nExchangeCode " +
                "left join lateral (select sum(nConfAmount) as nConfAmount, sum(nConfUnits) as nConfUnits, " +
                "round(sum(nConfAmount) / nullif(sum(nConfUnits), 0), 4) as nConfPrice, max(dtValueDate) as dtValueDate " +
                "from mf_sys_installments where nTransactionNo = o.nTransactionNo and sTransactionType <> 'TI') i on true " +
                "where o.nTransactionNo = @p0; " +
                "select o.nInstallmentAmount * o.nTotalDues as \"nTotalAmount\", o.nInstallmentAmount as \"nInstallmentAmount\", " +
                "o.sFrequency as \"sFrequency\", to_char(o.dtStartDate, 'DD-Mon-YYYY') as \"StartDate\", o.nTotalDues as \"nTotalDues\", " +
                "o.nRemainingDues as \"nRemainingDues\", o.nFailedAttempts as \"nFailedAttempts\", o.nStatus as \"nStatus\", " +
                "o.dtNextTransactionDate as \"dtNextTransactionDate\", o.sOption as \"sOption\", s.sSchemeName as \"sSTPOutSchemeName\", " +
                "o.nInSchemeCode as \"nInSchemeCode\", ti.sSchemeName as \"sSTPInSchemeName\", o.sInOption as \"sInOption\" " +
                "from mf_sys_orders o join mf_scheme_master s on s.nSchemeCode = o.nSchemeCode and s.nExchangeCode = o.nExchangeCode " +
                "left join mf_scheme_master ti on ti.nSchemeCode = o.nInSchemeCode and ti.nExchangeCode = o.nExchangeCode " +
                "where o.nTransactionNo = @p0", Convert.ToInt32(strTransNo));
            // The names are added only on success, because on failure ResponseDataset is null.
            if (gResponse.ResponseStatus)
            {
                AddOptionName(gResponse.ResponseDataset.Tables[0], "sOption", "sOptionName");
                // Table 1 holds a transfer's in-scheme option; where sInOption is null the name
                // comes out empty.
                AddOptionName(gResponse.ResponseDataset.Tables[1], "sInOption", "sInOptionName");
            }
            return gResponse;
        }

        private static void AddOptionName(DataTable dtOrder, string strOptionColumn, string strNameColumn)
        {
            // Columns.Add with only a name adds a string column; a null option reads as empty text
            // and maps to an empty name.
            dtOrder.Columns.Add(strNameColumn);
            foreach (DataRow dr in dtOrder.Rows)
                dr[strNameColumn] = MFCommonMethods.GetSchemeOptionText(dr[strOptionColumn].ToString());
        }

        /// <summary>
        /// Table 0: the scheme of an exchange, one column a detail.
        /// </summary>
        public static GenericResponse GetSchemeDetails(string strConString, int intSchemeCode, int intExchangeCode)
        {
            // Aliases with spaces serve as the detail labels; the colour join is left so a scheme
            // without a colour code still returns, with a null colour.
            return SqlHelper.GetResponse("MFManager", "GetSchemeDetails", strConString,
                "select s.nSchemeCode as \"Scheme Code\", s.sSchemeName as \"Scheme Name\", a.sAMCName as \"AMC\", " +
                "e.sExchangeName as \"Exchange\", s.sRTACode as \"RTA Code\", c.sColorDisplay as \"Colour Code\" " +
                "from mf_scheme_master s join mf_amc_master a on a.sAMCCode = s.sAMCCode " +
                "join mf_exchange_master e on e.nExchangeCode = s.nExchangeCode left join mf_color_code c on c.nColorCodeId = s.nColorCodeId " +
                "where s.nSchemeCode = @p0 and s.nExchangeCode = @p1", intSchemeCode, intExchangeCode);
        }
        #endregion
    }
}
