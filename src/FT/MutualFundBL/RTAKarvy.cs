/*
 * Writes order book rows as a dBase III file for the RTA. GenerateSIPMasterFile picks one of two
 * field lists by export type, writes the header and one 32-byte descriptor per field, then one
 * fixed-width record per row, and FormatField makes each cell exactly its field's width. Each
 * ColId names the DataTable column a field reads. A missing column or a failing parse throws, is
 * logged, and the call returns false.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using FT.Constant;

namespace FT.MutualFundBL
{
    /// <summary>
    /// Files exchanged with the RTA (Karvy).
    /// </summary>
    public class RTAKarvy
    {
        // dBase field: name, type (C text, N number, D date), length, decimals, column id of the order book row
        private static readonly (string Name, char Type, int Length, int Decimals, string ColId)[] arrSIPMasterFields =
        {
            ("TRXN_NO", 'N', 10, 0, "401"), ("CLIENT_ID", 'C', 20, 0, "402"), ("SCH_CODE", 'C', 10, 0, "414"),
            ("RTA_CODE", 'C', 20, 0, "405"), ("AMOUNT", 'N', 15, 2, "411"), ("FREQUENCY", 'C', 1, 0, "410"),
            ("DUES", 'N', 5, 0, "412"), ("START_DATE", 'D', 8, 0, "422"), ("STATUS", 'C', 30, 0, "425")
        };
        /// <summary>
        /// The status-only export writes just these two fields, so its header is 33 + 32 × 2 = 97
        /// bytes and each record is 1 + 10 + 30 = 41 bytes.
        /// </summary>
        private static readonly (string Name, char Type, int Length, int Decimals, string ColId)[] arrStatusFields =
        {
            ("TRXN_NO", 'N', 10, 0, "401"), ("STATUS", 'C', 30, 0, "425")
        };

        /// <summary>
        /// Writes the order book rows as a dBase III file at strRootPath + "\" + strFileName; returns whether it was written.
        /// </summary>
        public static bool GenerateSIPMasterFile(string strFileName, string strRootPath, DataTable dtOrders, MFConstants.SIPMasterExportType eExportType)
        {
            try
            {
                var arrFields = eExportType == MFConstants.SIPMasterExportType.ALL ? arrSIPMasterFields : arrStatusFields;
                using (BinaryWriter bwFile = new BinaryWriter(File.Create(strRootPath + "\\" + strFileName)))
                {
                    DateTime dtToday = DateTime.Today;
                    // The dBase III header opens with version byte 3, then the file date as years
                    // since 1900, month and day.
                    bwFile.Write(new byte[] { 3, (byte)(dtToday.Year - 1900), (byte)dtToday.Month, (byte)dtToday.Day });
                    bwFile.Write(dtOrders.Rows.Count);
                    // Header length is the 32-byte header, plus 32 bytes per field, plus the 0x0D
                    // terminator; for the nine-field list that is 33 + 32 × 9 = 321.
                    bwFile.Write((short)(33 + 32 * arrFields.Length));
                    // Record length adds the one-byte deletion flag to the field widths: 1 + 119 =
                    // 120 for the full list.
                    bwFile.Write((short)(1 + arrFields.Sum(f => f.Length)));
                    bwFile.Write(new byte[20]);
                    foreach (var oField in arrFields)
                    {
                        // The name is NUL-padded to 11 bytes; a name longer than 11 bytes would
                        // make CopyTo throw.
                        byte[] arrName = new byte[11];
                        Encoding.ASCII.GetBytes(oField.Name).CopyTo(arrName, 0);
                        bwFile.Write(arrName);
                        bwFile.Write((byte)oField.Type);
                        bwFile.Write(new byte[4]);
                        bwFile.Write(new byte[] { (byte)oField.Length, (byte)oField.Decimals });
                        bwFile.Write(new byte[14]);
                    }
                    bwFile.Write((byte)0x0D);
                    foreach (DataRow dr in dtOrders.Rows)
                    {
                        // A space is the record's not-deleted flag; ASCII gives one byte per
                        // character, so each record keeps the length written in the header.
                        bwFile.Write((byte)' ');
                        foreach (var oField in arrFields)
                            bwFile.Write(Encoding.ASCII.GetBytes(FormatField(oField.Type, oField.Length, oField.Decimals, dr[oField.ColId])));
                    }
                    bwFile.Write((byte)0x1A);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("RTAKarvy", "GenerateSIPMasterFile", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
                return false;
            }
        }

        /// <summary>
        /// Numbers are right-aligned and text is left-aligned, each cut to the field width; an
        /// AMOUNT of 5000 becomes "5000.00" padded to 15 characters. A DBNull cell converts to an
        /// empty string and so is written as blanks, whatever the field type.
        /// </summary>
        private static string FormatField(char cType, int intLength, int intDecimals, object oValue)
        {
            string strValue = Convert.ToString(oValue, CultureInfo.InvariantCulture);
            if (cType == 'N' && strValue.Length > 0)
                return Convert.ToDecimal(oValue).ToString("F" + intDecimals, CultureInfo.InvariantCulture).PadLeft(intLength).Substring(0, intLength);
            // Dates must arrive as dd-MMM-yyyy text and leave as eight yyyyMMdd digits, which
            // fills the D field's length of 8.
            if (cType == 'D' && strValue.Length > 0)
                return DateTime.ParseExact(strValue, "dd-MMM-yyyy", CultureInfo.InvariantCulture).ToString("yyyyMMdd");
            return strValue.PadRight(intLength).Substring(0, intLength);
        }
    }
}
