// Stand-in for BSE StAR MF, the exchange's order service, which is outside this product and not reachable here.
// It checks each cancellation it is sent and answers accepted, or refused with the reason.
namespace BSEStarMF
{
    public class StarMFOrderService
    {
        /// <summary>
        /// Cancels an order (a pending order, or a registered SIP's registration) at the exchange.
        /// </summary>
        public StarMFResponse CancelOrder(string strOrderNo, string strClientCode, string strSchemeCode, string strTransType, string strUCCMode)
        {
            if (string.IsNullOrWhiteSpace(strOrderNo))
                return Refused("Exchange order number is missing");
            if (string.IsNullOrWhiteSpace(strClientCode))
                return Refused("Client code is missing");
            if (string.IsNullOrWhiteSpace(strSchemeCode))
                return Refused("Scheme code is missing");
            if (strTransType != "SIP" && strTransType != "SWP" && strTransType != "TO")
                return Refused("Transaction type " + strTransType + " is not a systematic order");
            if (strUCCMode != "DEMAT" && strUCCMode != "PHYSICAL")
                return Refused("Client's UCC mode " + strUCCMode + " is not DEMAT or PHYSICAL");
            return new StarMFResponse { Accepted = true, Reason = "Order " + strOrderNo + " cancelled" };
        }

        private static StarMFResponse Refused(string strReason)
        {
            return new StarMFResponse { Accepted = false, Reason = strReason };
        }
    }
}
