/*
 * Looks up message text by code in mf_messages, cached under the MFMessages key, returning the
 * code itself when no row matches.
 */
using System.Data;

namespace FT
{
    /// <summary>
    /// The product's messages by code (mf_messages).
    /// </summary>
    public class MsgManager
    {
        public static string GetMsgCodeValue(string strMsgCode)
        {
            // Doubling quotes keeps the code a literal in the Select filter.
            DataRow[] arrRows = CacheManager.GetTableFromCache("MFMessages", "select sMsgCode, sMsgValue from mf_messages")
                .Select("sMsgCode = '" + strMsgCode.Replace("'", "''") + "'");
            return arrRows.Length > 0 ? arrRows[0]["sMsgValue"].ToString() : strMsgCode;
        }
    }
}
