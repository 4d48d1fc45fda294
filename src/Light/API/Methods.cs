/*
 * Method names that Server appends to HOST to build each request URI.
 */
namespace Light.API
{
    public static class Methods
    {
        public const string GET_APP_ID = "getAppId";
        public const string UPDATE_STATISTICS = "updateStatistics";
        public const string DATA_SYNC = "dataSync";
        public const string FEEDBACK = "createTicket";
    }
}
