/*
 * Outcome of a request's response: Success or Error.
 */
namespace HttpClients
{
    public enum ResponseCode
    {
        Success,
        Error
    }
}
