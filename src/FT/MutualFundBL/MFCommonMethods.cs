/*
 * Static helpers that turn stored mutual fund codes into screen text and reformat dates. Each code
 * mapper returns its input unchanged when the code is unknown, null included, so unmapped values
 * still show.
 */
using System;
using System.Globalization;

namespace FT.MutualFundBL
{
    /// <summary>
    /// Conversions of the mutual fund codes to the text shown on screens.
    /// </summary>
    public class MFCommonMethods
    {
        /// <summary>
        /// "dd-MM-yyyy" to "yyyy-MM-dd"; empty when the text is no such date.
        /// </summary>
        public static string ConvertToNormalDate(string strDate)
        {
            DateTime dtDate;
            // Null becomes empty and surrounding spaces are trimmed; the exact dd-MM-yyyy pattern
            // rejects single-digit days or months and impossible days, all of which give an empty
            // string.
            if (DateTime.TryParseExact((strDate ?? "").Trim(), "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtDate))
                return dtDate.ToString("yyyy-MM-dd");
            return string.Empty;
        }

        /// <summary>
        /// TO and TI, the out and in legs of a transfer, get their own labels besides SIP, SWP and
        /// STP.
        /// </summary>
        public static string GetTransactionTypeText(string strTransType)
        {
            switch (strTransType)
            {
                case "SIP": return "Systematic Investment Plan";
                case "SWP": return "Systematic Withdrawal Plan";
                case "STP": return "Systematic Transfer Plan";
                case "TO": return "Transfer Out";
                case "TI": return "Transfer In";
                default: return strTransType;
            }
        }

        public static string GetAllocationModeText(string strMode)
        {
            switch (strMode)
            {
                // Here P means Web, while GetSchemeOptionText reads P as Dividend Payout; the
                // mapper chosen decides the meaning.
                case "D": return "Demat";
                case "P": return "Web";
                case "E": return "Physical";
                default: return strMode;
            }
        }

        public static string GetFrequencyText(string strFrequency)
        {
            switch (strFrequency)
            {
                case "D": return "Daily";
                case "W": return "Weekly";
                case "F": return "Fortnightly";
                case "M": return "Monthly";
                case "Q": return "Quarterly";
                case "H": return "Half Yearly";
                case "Y": return "Yearly";
                default: return strFrequency;
            }
        }

        public static string GetSchemeOptionText(string strOption)
        {
            switch (strOption)
            {
                case "G": return "Growth";
                case "P": return "Dividend Payout";
                case "R": return "Dividend Reinvest";
                default: return strOption;
            }
        }

        public static string GetChannel(string strChannel)
        {
            switch (strChannel)
            {
                case "W": return "Web";
                case "M": return "Mobile";
                case "B": return "Branch";
                default: return strChannel;
            }
        }

        /// <summary>
        /// "XYZ Mutual Fund" to "XYZ MF".
        /// </summary>
        public static string ConvertToShortAMCName(string strAMCName)
        {
            // The replace is case-sensitive, so "mutual fund" stays; Trim then drops outer spaces,
            // e.g. "ABC Mutual Fund " becomes "ABC MF".
            return strAMCName.Replace("Mutual Fund", "MF").Trim();
        }
    }
}
