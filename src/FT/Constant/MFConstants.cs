namespace FT.Constant
{
    public class MFConstants
    {
        /// <summary>
        /// What the SIP master file for the RTA holds.
        /// </summary>
        public enum SIPMasterExportType
        {
            ALL,
            ONLY_SIP_STATUS_UPDATION
        }
    }
}
