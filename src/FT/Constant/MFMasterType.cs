namespace FT.Constant
{
    /// <summary>
    /// The mutual fund masters that CacheManager keeps.
    /// </summary>
    public enum MFMasterType
    {
        MFExchangeMaster,
        MFOrderStatusMaster,
        MFCOLORCODE
    }
}
