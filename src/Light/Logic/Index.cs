/*
 * Grid position compared by both coordinates; Equals and the hash code agree with ==.
 */
namespace Light.Logic
{
    public struct Index
    {
        public int i;
        public int j;

        #region [Operator]
        public static bool operator ==(Index index_1, Index index_2)
        {
            return index_1.i == index_2.i && index_1.j == index_2.j;
        }
        public static bool operator !=(Index index_1, Index index_2)
        {
            return index_1.i != index_2.i || index_1.j != index_2.j;
        }
        public override string ToString()
        {
            return i.ToString() + ";" + j.ToString();
        }
        public override bool Equals(object obj)
        {
            if (!(obj is Index))
                return false;

            return ((Index)obj) == this;
        }

        public override int GetHashCode()
        {
            // XOR makes mirrored positions share a hash, e.g. (1,2) and (2,1) both give 3, and
            // (k,k) always gives 0.
            return this.i.GetHashCode() ^ j.GetHashCode();
        }
        #endregion
    }
}
