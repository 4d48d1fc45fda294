/*
 * A sqlite-net table row recording whether one level in one pack is completed.
 */
using SQLite;


namespace SQLite
{
    public class Level
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public int PackIndex { get; set; }


        public int Index { get; set; }

        public bool Completed { get; set; }
    }
}
