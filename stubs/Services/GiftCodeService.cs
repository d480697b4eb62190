// Stands in for the gift-code checking server (GET /default/checkcode/index/product_id/{p}/code/{c}/kenh/{k}).
using System;
using System.Collections.Generic;
using System.Net;

namespace Services
{
    public partial class StubServer
    {
        static readonly Dictionary<string, int> GiftCodes = LoadGiftCodes();
        readonly HashSet<string> usedCodes = new HashSet<string>();

        static Dictionary<string, int> LoadGiftCodes()
        {
            var codes = new Dictionary<string, int>();
            foreach (var row in ReadData("giftcodes.txt")) codes[row[0] + " " + row[1]] = int.Parse(row[2]);
            return codes;
        }

        void HandleGiftCode(HttpListenerContext context)
        {
            // default/checkcode/index/product_id/{p}/code/{c}/kenh/{k}
            string[] parts = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).Trim('/').Split('/');
            if (parts.Length != 9 || parts[2] != "index" || parts[3] != "product_id" || parts[5] != "code" || parts[7] != "kenh")
            {
                Answer(context, 404, null);
                return;
            }
            string key = parts[4] + " " + parts[6];
            string answer;
            lock (usedCodes)
            {
                if (!GiftCodes.TryGetValue(key, out int amount)) answer = "<result><error>Gift code is not valid</error></result>";
                else if (!usedCodes.Add(key)) answer = "<result><error>Gift code has already been used</error></result>";
                else answer = $"<result><status>1</status><message>Gift code accepted</message><amount>{amount}</amount></result>";
            }
            Answer(context, 200, answer);
        }
    }
}
