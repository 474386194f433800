namespace FT.Constant
{
    /// <summary>
    /// Column ids of the order book screens; the grid's data fields and header cells are named by them.
    /// </summary>
    public enum ColIds
    {
        trxn_no = 401,
        client_id = 402,
        group_id = 403,
        exchange_code = 404,
        rta_code = 405,
        amc_name = 406,
        scheme_name = 407,
        exch_trxn_mode = 408,
        trans_type = 409,
        frequency = 410,
        inst_amt = 411,
        rem_dues = 412,
        _option_id = 413,
        scheme_code = 414,
        channel = 415,
        exch_digital_type = 416,
        color_code_desc = 418,
        active_inactive = 419,
        mult_ord_action = 420,
        action = 421
    }
}
