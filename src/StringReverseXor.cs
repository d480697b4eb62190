/// <summary>
/// Two ways to reverse the order of characters in a string, both returning null for null.
/// ReverseXor swaps each pair with three XORs, ReverseNormal uses a temporary variable, and with an
/// odd length the middle character stays put, so "abc" becomes "cba".
/// </summary>
public class StringReverseXor
{
    public static string ReverseXor(string s)
    {
        if (s == null)
        {
            return null;
        }
        char[] chars = s.ToCharArray();
        int right = s.Length - 1;
        int left = 0;
        while (left < right)
        {
            chars[left] ^= chars[right];
            chars[right] ^= chars[left];
            chars[left] ^= chars[right];
            left++;
            right--;
        }
        return new string(chars);
    }

    public static string ReverseNormal(string s)
    {
        if (s == null)
        {
            return null;
        }
        char[] chars = s.ToCharArray();
        int half = chars.Length / 2;
        for (int i = 0; i < half; i++)
        {
            char c = chars[i];
            chars[i] = chars[chars.Length - i - 1];
            chars[chars.Length - i - 1] = c;
        }
        return new string(chars);
    }
}
