namespace FT.Constant
{
    /// <summary>
    /// Rights an admin may hold on a screen's actions (nSubScreenId of mf_user_acl).
    /// </summary>
    public enum ACLSubScreens
    {
        MF_SIK_SYSTEMATIC_ORDER_BOOK_DELETE = 1,
        MF_SIK_SYSTEMATIC_ORDER_BOOK_STOP = 2
    }
}
