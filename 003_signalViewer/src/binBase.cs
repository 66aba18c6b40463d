namespace signalViewer
{
    /// <summary>One pixel column (or one level-of-detail bin): the range of the samples that fall into it.</summary>
    public class binBase
    {
        public float min, max;
        public int binMembers;
        public int startIndex;

        public binBase(float initValue, int index)
        {
            min = max = initValue;
            startIndex = index;
        }

        public void reset()
        {
            min = max = float.NaN;
            binMembers = 0;
        }
    }
}
