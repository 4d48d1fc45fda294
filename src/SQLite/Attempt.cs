/*
 * A sqlite-net table row for one attempt at a level: its session, its level, the seconds played
 * and how it ended.
 */
using System;

namespace SQLite
{
    public class Attempt
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public int SessionId { get; set; }

        public int LevelId { get; set; }

        public int Seconds { get; set; }

        public AttemptResult Result { get; set; }

        public DateTime Started { get; set; }
    }
}
