namespace com.dev.util.SecurityHelper
{
    /// <summary>
    /// One long kept masked in memory with a fresh random mask on every write.
    /// </summary>
    public class SecuredLong
    {
        private static readonly System.Random random = new System.Random();

        private long mask;

        private long masked;

        public long Value
        {
            get { return masked ^ mask; }
            set
            {
                mask = random.NextInt64();
                masked = value ^ mask;
            }
        }
    }
}
