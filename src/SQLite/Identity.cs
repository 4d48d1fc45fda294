/*
 * A sqlite-net table row holding one value of the app's identity, keyed by its type.
 */
using Light.Shared.LocalStorage;

namespace SQLite
{
    public class Identity
    {
        [PrimaryKey]
        public IdentityType Type { get; set; }

        public string Value { get; set; }
    }
}
