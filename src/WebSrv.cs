namespace Melvaria
{
    /// <summary>
    /// The program's web service, shared by every module.
    /// </summary>
    public static class WebSrv
    {
        public static BiddingService srv = new BiddingService();
    }
}
