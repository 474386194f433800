using System.Data;
using System.Globalization;

namespace FT
{
    /// <summary>
    /// Names shown on screens, in the current UI culture's text where mf_culture_names has one.
    /// </summary>
    public class ResourceManager
    {
        public static string GetCultureSpecificNames(string strName)
        {
            DataRow[] arrRows = CacheManager.GetTableFromCache("MFCultureNames", "select sCulture, sName, sText from mf_culture_names")
                .Select("sCulture = '" + CultureInfo.CurrentUICulture.Name.Replace("'", "''") + "' and sName = '" + strName.Replace("'", "''") + "'");
            return arrRows.Length > 0 ? arrRows[0]["sText"].ToString() : strName;
        }
    }
}
