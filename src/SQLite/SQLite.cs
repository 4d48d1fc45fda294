/*
 * Result and flag enums for the SQLite layer; CreateFlags and SQLiteOpenFlags are bit flags that
 * are combined with OR.
 */
#pragma warning disable 1591 // XML Doc Comments
#nullable enable

using System;
using System.Linq.Expressions;

namespace SQLite
{
    public enum AttemptResult
    {
        Fail,
        Completed
    }

    [Flags]
    public enum CreateFlags
    {
        None = 0,
        ImplicitPK = 1,
        ImplicitIndex = 2,
        /// <summary>
        /// AllImplicit is 3, the OR of ImplicitPK (1) and ImplicitIndex (2).
        /// </summary>
        AllImplicit = 3,
        AutoIncPK = 4
    }

    [Flags]
    public enum SQLiteOpenFlags
    {
        /// <summary>
        /// These first values follow the SQLite C API's open flags for sqlite3_open_v2.
        /// </summary>
        ReadOnly = 1, ReadWrite = 2, Create = 4,
        NoMutex = 0x8000, FullMutex = 0x10000,
        SharedCache = 0x20000, PrivateCache = 0x40000,
        ProtectionComplete = 0x00100000,
        ProtectionCompleteUnlessOpen = 0x00200000,
        ProtectionCompleteUntilFirstUserAuthentication = 0x00300000,
        ProtectionNone = 0x00400000
    }
}
