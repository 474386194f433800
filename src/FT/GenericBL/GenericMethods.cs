namespace FT.GenericBL
{
    public class GenericMethods
    {
        /// <summary>
        /// Shows a client together with his group, as "CLIENT-GROUP".
        /// </summary>
        public static string GetCombinedClientIdGroupId(string strUserId, string strGroupId)
        {
            if (string.IsNullOrEmpty(strGroupId) || strGroupId == "&nbsp;")
                return strUserId;
            return strUserId + "-" + strGroupId;
        }
    }
}
