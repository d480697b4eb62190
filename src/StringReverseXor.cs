public class StringReverseXor
{
    /// <summary>
    /// Reverses the string in place by swapping characters with three XORs; odd-length strings
    /// leave the middle character alone.
    /// </summary>
    public static string ReverseXor(string s)
    {
        if (s == null)
        {
            return null;
        }
        char[] array = s.ToCharArray();
        int i = s.Length - 1;
        int num = 0;
        // Stops when the indices meet, since XOR-swapping a slot with itself would zero it.
        while (num < i)
        {
            array[num] ^= array[i];
            array[i] ^= array[num];
            array[num] ^= array[i];
            num++;
            i--;
        }
        return new string(array);
    }

    /// <summary>
    /// Same result as ReverseXor using a temporary variable; null gives null.
    /// </summary>
    public static string ReverseNormal(string s)
    {
        if (s == null)
        {
            return null;
        }
        char[] array = s.ToCharArray();
        int num = array.Length / 2;
        for (int i = 0; i < num; i++)
        {
            char c = array[i];
            array[i] = array[array.Length - i - 1];
            array[array.Length - i - 1] = c;
        }
        return new string(array);
    }
}
