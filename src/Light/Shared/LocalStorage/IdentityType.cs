/*
 * Tells apart the two values of an app identity: its id and its token.
 */
namespace Light.Shared.LocalStorage
{
    public enum IdentityType
    {
        AppId,
        Token
    }
}
