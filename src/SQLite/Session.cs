/*
 * A sqlite-net table row for one run of the game: when it started, and for how many seconds it
 * was in front.
 */
using System;

namespace SQLite
{
    public class Session
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public DateTime Started { get; set; }

        public int Seconds { get; set; }
    }
}
