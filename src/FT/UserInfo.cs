namespace FT
{
    /// <summary>
    /// Where a signed-in user's data lives.
    /// </summary>
    public class UserInfo
    {
        public string MFConString { get; set; }
    }
}
