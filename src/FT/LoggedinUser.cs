namespace FT
{
    /// <summary>
    /// The user signed in for this session.
    /// </summary>
    public class LoggedinUser
    {
        public string UserId { get; set; }
        public string GroupId { get; set; }
        public string UserUniqueId { get; set; }
        public string XPlazaGroupId { get; set; }
        /// <summary>Comma list of the exchange codes the user may trade on.</summary>
        public string UserMFExchangeId { get; set; }
        public bool IsAdmin { get; set; }
        public bool IsInactive { get; set; }
        public UserInfo UserInfo { get; set; } = new UserInfo();
    }
}
