// Stand-in for BSE StAR MF (see StarMFOrderService): the exchange's answer to a request.
namespace BSEStarMF
{
    public class StarMFResponse
    {
        public bool Accepted { get; set; }
        /// <summary>Why the request was refused, or the exchange's reference when accepted.</summary>
        public string Reason { get; set; }
    }
}
