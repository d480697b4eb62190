// Stands in for Amazon SES "SendEmail" (GET /?Action=SendEmail&..., signed with the AWS3-HTTPS header).
using System;
using System.Collections.Generic;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Services
{
    public partial class StubServer
    {
        const string SesNs = "http://ses.amazonaws.com/doc/2010-12-01/";
        static readonly Regex EmailPattern = new Regex(@"^[^@\s<>]+@[^@\s<>]+\.[^@\s<>]+$");
        static readonly Dictionary<string, string> Keys = LoadKeys();

        static Dictionary<string, string> LoadKeys()
        {
            var keys = new Dictionary<string, string>();
            foreach (var row in ReadData("keys.txt")) keys[row[0]] = row[1];
            return keys;
        }

        void HandleMail(HttpListenerContext context)
        {
            var request = context.Request;
            var query = request.QueryString;
            if (query["Action"] != "SendEmail")
            {
                MailError(context, 400, "InvalidAction", $"Unsupported action: '{query["Action"]}'. Only SendEmail is available.");
                return;
            }

            // X-Amzn-Authorization: AWS3-HTTPS AWSAccessKeyId=<key>,Signature=<sig>,Algorithm=HmacSHA256
            string auth = request.Headers["X-Amzn-Authorization"];
            string date = request.Headers["Date"];
            var fields = new Dictionary<string, string>();
            if (auth != null && auth.StartsWith("AWS3-HTTPS "))
                foreach (string part in auth.Substring(11).Split(','))
                {
                    int eq = part.IndexOf('=');
                    if (eq > 0) fields[part.Substring(0, eq).Trim()] = part.Substring(eq + 1).Trim();
                }
            if (string.IsNullOrEmpty(date) || !fields.TryGetValue("AWSAccessKeyId", out string accessKey) || !fields.TryGetValue("Signature", out string signature))
            {
                MailError(context, 403, "MissingAuthenticationToken",
                    "Request must contain a Date header and 'X-Amzn-Authorization: AWS3-HTTPS AWSAccessKeyId=...,Signature=...,Algorithm=HmacSHA256'.");
                return;
            }
            if (!Keys.TryGetValue(accessKey, out string secret))
            {
                MailError(context, 403, "InvalidClientTokenId", $"The access key '{accessKey}' is not known to this server.");
                return;
            }
            // Only the HMAC of the Date header is checked, not how old that date is; SES also
            // refuses a request whose Date is too far from its own clock.
            string expected = Convert.ToBase64String(HMACSHA256.HashData(Encoding.UTF8.GetBytes(secret), Encoding.UTF8.GetBytes(date)));
            if (signature != expected)
            {
                MailError(context, 403, "SignatureDoesNotMatch",
                    "The signature is not Base64(HMAC-SHA256(secret key, Date header)) for the given access key.");
                return;
            }

            // Only the first To address is read; any further To, Cc or Bcc members, which SES
            // would also accept, are dropped here.
            string source = query["Source"], to = query["Destination.ToAddresses.member.1"];
            string subject = query["Message.Subject.Data"], body = query["Message.Body.Text.Data"];
            string problem = null, code = "MissingParameter";
            if (string.IsNullOrEmpty(source)) problem = "Source (the sender address) is required.";
            else if (string.IsNullOrEmpty(to)) problem = "Destination.ToAddresses.member.1 (the recipient address) is required.";
            else if (string.IsNullOrEmpty(subject)) problem = "Message.Subject.Data must not be empty.";
            else if (string.IsNullOrEmpty(body)) problem = "Message.Body.Text.Data must not be empty.";
            else if (!EmailPattern.IsMatch(source)) (problem, code) = ($"Source is not a valid email address: '{source}'.", "InvalidParameterValue");
            else if (!EmailPattern.IsMatch(to)) (problem, code) = ($"Destination is not a valid email address: '{to}'.", "InvalidParameterValue");
            if (problem != null)
            {
                MailError(context, 400, code, problem);
                return;
            }

            // The mail is only recorded, and the sender is never checked against verified
            // identities, as SES does before it accepts a message.
            lock (outbox) outbox.Add(new SentMail(to, source, subject, body));
            Console.WriteLine($"Mail server: sent \"{subject}\" from {source} to {to}");
            Answer(context, 200, $"<SendEmailResponse xmlns=\"{SesNs}\"><SendEmailResult><MessageId>{Guid.NewGuid():N}-000000</MessageId></SendEmailResult>"
                + $"<ResponseMetadata><RequestId>{Guid.NewGuid()}</RequestId></ResponseMetadata></SendEmailResponse>");
        }

        static void MailError(HttpListenerContext context, int status, string code, string message)
        {
            Answer(context, status, $"<ErrorResponse xmlns=\"{SesNs}\"><Error><Type>Sender</Type><Code>{code}</Code>"
                + $"<Message>{SecurityElement.Escape(message)}</Message></Error><RequestId>{Guid.NewGuid()}</RequestId></ErrorResponse>");
        }
    }
}
