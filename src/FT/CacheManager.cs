/*
 * Serves the exchange, order status and colour code masters from the application cache, reading
 * each from the MF database only when its key is absent. GetMFMasterFromCache picks the query by
 * master type and hands it to GetTableFromCache, which MsgManager also calls directly for the
 * messages table.
 */
using System.Data;
using System.Web;
using FT.Constant;
using FT.GenericBL;

namespace FT
{
    /// <summary>
    /// Keeps the masters read from the database in the application cache.
    /// </summary>
    public class CacheManager
    {
        public static DataTable GetMFMasterFromCache(MFMasterType eMasterType, string strCacheKey)
        {
            // Any type other than the exchange and order status masters, MFCOLORCODE included,
            // gets the colour code query.
            switch (eMasterType)
            {
                case MFMasterType.MFExchangeMaster:
                    return GetTableFromCache(strCacheKey, "select nExchangeCode, sExchangeName from mf_exchange_master order by nExchangeCode");
                case MFMasterType.MFOrderStatusMaster:
                    return GetTableFromCache(strCacheKey, "select sOrderType, sErrorCode, sErrorDescription from mf_order_status_master order by sOrderType, nDisplayOrder");
                default:
                    return GetTableFromCache(strCacheKey, "select nColorCodeId, sColorDescription, sColorDisplay, sColorHexCode from mf_color_code order by nColorCodeId");
            }
        }

        internal static DataTable GetTableFromCache(string strCacheKey, string strSql)
        {
            DataTable dtMaster = HttpRuntime.Cache[strCacheKey] as DataTable;
            if (dtMaster == null)
            {
                dtMaster = SqlHelper.GetDataSet(ConfigManager.MFConString, strSql).Tables[0];
                // Inserted with no expiry or dependency, the table stays until the cache evicts it
                // or the key is removed.
                HttpRuntime.Cache.Insert(strCacheKey, dtMaster);
            }
            return dtMaster;
        }
    }
}
