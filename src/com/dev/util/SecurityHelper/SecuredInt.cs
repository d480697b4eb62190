namespace com.dev.util.SecurityHelper
{
    /// <summary>
    /// One int kept masked in memory with a fresh random mask on every write.
    /// </summary>
    public class SecuredInt
    {
        private static readonly System.Random random = new System.Random();

        private int mask;

        private int masked;

        public int Value
        {
            get { return masked ^ mask; }
            set
            {
                mask = random.Next();
                masked = value ^ mask;
            }
        }
    }
}
