using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace com.evrotra.amazon.email
{
    /// <summary>
    /// Settings and helpers for sending email through Amazon SES: keys, region, default content,
    /// the mailbox simulator addresses, request signing and the parsing of the answer.
    /// </summary>
    public class BaseEmailController : MonoBehaviour
    {
        public static bool IS_DEBUG = false;
        public static string AWS_ACCESS_KEY = string.Empty;
        public static string AWS_SECRET_KEY = string.Empty;

        public static string DEFAULT_SOURCE = "noreply@gamestudio.example";
        public static string DEFAULT_SUBJECT = "Evrotra Game";
        public static string DEFAULT_BODY = "Hello from Evrotra Game.";

        /* Amazon SES mailbox simulator: each address gives that result */
        public static string MAILBOX_SUCCESS = "success@simulator.amazonses.com";
        public static string MAILBOX_BOUNCE = "bounce@simulator.amazonses.com";
        public static string MAILBOX_OUT_OF_OFFICE = "ooto@simulator.amazonses.com";
        public static string MAILBOX_COMPLAINT = "complaint@simulator.amazonses.com";
        public static string MAILBOX_SUPPRESSION = "suppressionlist@simulator.amazonses.com";

        public enum AWS_REGION
        {
            US_EAST_1,
            US_WEST_2,
            EU_WEST_1
        }

        public static AWS_REGION SELECTED_AWS_REGION = AWS_REGION.US_EAST_1;

        /// <summary>
        /// The SES endpoint of each region, in AWS_REGION order. Public: the setting that points
        /// the mail at another server.
        /// </summary>
        public static string[] AMAZON_MAIL_SERVICE_URL = new string[]
        {
            "https://email.us-east-1.amazonaws.com/",
            "https://email.us-west-2.amazonaws.com/",
            "https://email.eu-west-1.amazonaws.com/"
        };

        public enum EMAIL_SEND_RESULT
        {
            SUCCESS,
            BOUNCE,
            OUT_OF_OFFICE,
            COMPLAINT,
            SUPPRESSION
        }

        public delegate void OnReceiveResponse(EmailResponse response);

        protected OnReceiveResponse onReceiveResponse;

        public static void initAWSKey(string accessKey, string secretKey)
        {
            AWS_ACCESS_KEY = accessKey;
            AWS_SECRET_KEY = secretKey;
        }

        public static bool validateEmailSyntax(string email)
        {
            return email != null && Regex.IsMatch(email, @"^[A-Za-z0-9._%+-]+@[A-Za-z0-9-]+(\.[A-Za-z0-9-]+)*\.[A-Za-z]{2,}$");
        }

        /// <summary>
        /// Both addresses well formed, subject and body not empty.
        /// </summary>
        public static bool validateEmailParams(string destinationEmail, string senderEmail, string subject, string body)
        {
            return validateEmailSyntax(destinationEmail) && validateEmailSyntax(senderEmail) &&
                !string.IsNullOrEmpty(subject) && !string.IsNullOrEmpty(body);
        }

        /// <summary>
        /// Percent-encodes a query value.
        /// </summary>
        public static string escapeURL(string text)
        {
            return Uri.EscapeDataString(text);
        }

        /// <summary>
        /// Base64 of the HMAC-SHA256 of the request's Date header, keyed with the secret key.
        /// </summary>
        public static string getEmailSignature(string secretKey, string date)
        {
            return Convert.ToBase64String(HMACSHA256.HashData(Encoding.UTF8.GetBytes(secretKey), Encoding.UTF8.GetBytes(date)));
        }

        /// <summary>
        /// A SendEmailResponse gives a successful response, an ErrorResponse (or anything else) a
        /// failed one.
        /// </summary>
        public static EmailResponse parseXMLResponse(string xml)
        {
            XMLElement root;
            try
            {
                root = new XMLParser(xml).Parse();
            }
            catch (Exception e)
            {
                return new EmailResponse(false, "Unreadable response", e.Message);
            }

            if (root.name == "SendEmailResponse")
            {
                SuccessfulResponse success = new SuccessfulResponse();
                success.value = xml;
                success.messageID = findText(root, "SendEmailResult", "MessageId");
                success.requestID = findText(root, "ResponseMetadata", "RequestId");
                EmailResponse response = new EmailResponse(true, "Email sent", "MessageId: " + success.messageID);
                response.responseDetail = success;
                return response;
            }

            ErrorResponse error = new ErrorResponse();
            error.value = xml;
            error.type = findText(root, "Error", "Type");
            error.code = findText(root, "Error", "Code");
            error.message = findText(root, "Error", "Message");
            error.requestID = findText(root, "RequestId");
            EmailResponse failure = new EmailResponse(false, error.code, error.message);
            failure.responseDetail = error;
            return failure;
        }

        public void registerResponseCallback(OnReceiveResponse callback)
        {
            this.onReceiveResponse = callback;
        }

        private static string findText(XMLElement element, params string[] path)
        {
            foreach (string name in path)
            {
                element = element.Children.Find(child => child.name == name);
                if (element == null)
                {
                    return string.Empty;
                }
            }
            return element.Children.Count > 0 ? element.Children[0].value : string.Empty;
        }
    }
}
