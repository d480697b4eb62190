using System.Collections;
using UnityEngine;

namespace com.evrotra.amazon.email
{
    /// <summary>
    /// An email controller controls the process of sending email to a mailbox. It provides many useful functions for sending emails easily.
    /// </summary>
    public class EmailController : BaseEmailController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="com.evrotra.amazon.email.EmailController"/> class.
        /// </summary>
        public EmailController() : base()
        {
        }

        /// <summary>
        /// Sends email to destination email.
        /// </summary>
        /// <param name="destinationEmail">Destination email.</param>
        /// <param name="senderEmail">Sender email.</param>
        /// <param name="subject">The title of the email.</param>
        /// <param name="body">Content of the email.</param>
        public void sendMail(string destinationEmail, string senderEmail, string subject, string body)
        {
            // When validation fails nothing is sent and onReceiveResponse is never called.
            if (validateEmailParams(destinationEmail, senderEmail, subject, body))
            {
                // Runs as a coroutine, so the result arrives later through onReceiveResponse and
                // this component must stay active until then.
                this.StartCoroutine(this.sendMailCoroutine(destinationEmail, senderEmail, subject, body));
            }
        }

        /// <summary>
        /// Sends email to destination email.
        /// </summary>
        /// <param name="destinationEmail">Destination email.</param>
        /// <param name="subject">The title of the email.</param>
        /// <param name="body">Content of the email.</param>
        public void sendMail(string destinationEmail, string subject, string body)
        {
            this.sendMail(destinationEmail, EmailController.DEFAULT_SOURCE, subject, body);
        }

        /// <summary>
        /// Sends email to destination email.
        /// </summary>
        /// <param name="destinationEmail">Destination email.</param>
        public void sendMail(string destinationEmail)
        {
            this.sendMail(destinationEmail, EmailController.DEFAULT_SOURCE, EmailController.DEFAULT_SUBJECT, EmailController.DEFAULT_BODY);
        }

        /// <summary>
        /// Sends email to the mailbox corresponds to expected email result.
        /// </summary>
        /// <param name="expectedEmailResult">Expected email result.</param>
        public void sendMail(EmailController.EMAIL_SEND_RESULT expectedEmailResult)
        {
            // Each expected result maps to a fixed mailbox with default source, subject and body.
            // Values not listed send nothing.
            switch (expectedEmailResult)
            {
                case EmailController.EMAIL_SEND_RESULT.SUCCESS:
                    this.sendMail(EmailController.MAILBOX_SUCCESS);
                    break;
                case EmailController.EMAIL_SEND_RESULT.BOUNCE:
                    this.sendMail(EmailController.MAILBOX_BOUNCE);
                    break;
                case EmailController.EMAIL_SEND_RESULT.OUT_OF_OFFICE:
                    this.sendMail(EmailController.MAILBOX_OUT_OF_OFFICE);
                    break;
                case EmailController.EMAIL_SEND_RESULT.COMPLAINT:
                    this.sendMail(EmailController.MAILBOX_COMPLAINT);
                    break;
                case EmailController.EMAIL_SEND_RESULT.SUPPRESSION:
                    this.sendMail(EmailController.MAILBOX_SUPPRESSION);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Every field is escaped into the query string, so the request body is empty. The region
        /// enum indexes AMAZON_MAIL_SERVICE_URL, so the enum order must match the array order.
        /// </summary>
        private IEnumerator sendMailCoroutine(string destinationEmail, string senderEmail, string subject, string body)
        {
            /* Create URL for sending mail */
            string sendMailURL = AMAZON_MAIL_SERVICE_URL[(int)EmailController.SELECTED_AWS_REGION] + "?Action=SendEmail" +
                "&Source=" + EmailController.escapeURL(senderEmail) +
                "&Destination.ToAddresses.member.1=" + EmailController.escapeURL(destinationEmail) +
                "&Message.Subject.Data=" + EmailController.escapeURL(subject) +
                "&Message.Body.Text.Data=" + EmailController.escapeURL(body);

            // Debug output includes the full URL, addresses and body.
            if (EmailController.IS_DEBUG)
            {
                Debug.Log("Preparing content...");
                Debug.Log("Mail Service URL: " + sendMailURL);
                Debug.Log("Destination email: " + destinationEmail);
                Debug.Log("Sender email: " + senderEmail);
                Debug.Log("Subject: " + subject);
                Debug.Log("Body: " + body);
                Debug.Log("Sending request...");
            }

            /* Create the HTTP request */
            HTTP.Request request = new HTTP.Request("GET", sendMailURL);

            /* Set HTTP request header */
            request.headers.Set("Content-Type", "application/x-www-form-urlencoded");
            request.headers.Set("Content-Length", "0");
            // The "r" format does not convert the time, it only labels it GMT, so the value must
            // be made UTC first.
            string currentDateTime = System.DateTime.Now.ToUniversalTime().ToString("r");
            request.headers.Set("Date", currentDateTime);
            // The signature is computed over the same Date string sent in the header. Both must
            // come from currentDateTime, or the two would differ.
            request.headers.Set("X-Amzn-Authorization", "AWS3-HTTPS " + "AWSAccessKeyId=" + EmailController.AWS_ACCESS_KEY + ",Signature=" +
                EmailController.getEmailSignature(EmailController.AWS_SECRET_KEY, currentDateTime) + ",Algorithm=HmacSHA256");

            /* End the preparing request content process; perform the HTTP request; and get the response */
            float sendTime = Time.realtimeSinceStartup;
            // Suspends until Send completes. realtimeSinceStartup is used so Time.timeScale does
            // not distort the measured time.
            yield return request.Send();
            float responseTime = Time.realtimeSinceStartup - sendTime;

            // Without a listener, the response body is not parsed at all.
            if (this.onReceiveResponse != null)
            {
                if (request.exception != null)
                {
                    // For transport failures the exception message becomes the title and the stack
                    // trace the message.
                    EmailResponse emailResponse = new EmailResponse(false, request.exception.Message, request.exception.StackTrace);
                    emailResponse.responseTime = responseTime;
                    this.onReceiveResponse(emailResponse);
                }
                else
                {
                    HTTP.Response response = request.response;
                    /* Handle the response */
                    EmailResponse emailResponse = parseXMLResponse(response.Text);
                    // Set after parsing because parseXMLResponse builds a new EmailResponse.
                    emailResponse.responseTime = responseTime;
                    this.onReceiveResponse(emailResponse);
                }
            }

            if (EmailController.IS_DEBUG)
            {
                Debug.Log("Response time: " + responseTime.ToString() + "s");
                // The response is read only when there was no exception.
                if (request.exception != null)
                {
                    Debug.Log("Error:" + request.exception.Message);
                }
                else
                {
                    HTTP.Response response = request.response;
                    Debug.Log("Response received.\nStatus: " + response.status);
                    Debug.Log("Message: " + response.Text);
                }
            }
        }
    }
}
