namespace com.evrotra.amazon.email
{
    /// <summary>
    /// Represents the response from AWS when sending the email.
    /// </summary>
    public class EmailResponse
    {
        /// <summary>
        /// Set only in the constructor and exposed read-only through the properties below.
        /// </summary>
        protected bool isSuccess;
        protected string title;
        protected string message;

        /// <summary>
        /// Gets or sets the duration in second beween when request is sent and the response is received.
        /// </summary>
        /// <value>The duration in second beween when request is sent and the response is received.</value>
        public float responseTime;

        /// <summary>
        /// Gets or sets the response detail.
        /// </summary>
        /// <value>The response detail.</value>
        public BaseResponse responseDetail;

        /// <summary>
        /// Initializes a new instance of the <see cref="com.evrotra.amazon.email.EmailResponse"/> class.
        /// </summary>
        /// <param name="isSuccess">If if set to <c>true</c> is success.</param>
        /// <param name="title">Title.</param>
        /// <param name="message">Message.</param>
        public EmailResponse(bool isSuccess, string title, string message)
        {
            this.isSuccess = isSuccess;
            this.title = title;
            this.message = message;
            // Null until a detail is assigned. getDetail then returns an empty string.
            this.responseDetail = null;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is success.
        /// </summary>
        /// <value><c>true</c> if this instance is success; otherwise, <c>false</c>.</value>
        public bool IsSuccess
        {
            get
            {
                return this.isSuccess;
            }
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get
            {
                return this.title;
            }
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message
        {
            get
            {
                return this.message;
            }
        }

        /// <summary>
        /// Gets the detail of the response.
        /// </summary>
        /// <returns>The detail.</returns>
        public string getDetail()
        {
            // Returns an empty string rather than null, so callers can append it directly.
            return this.responseDetail != null ? this.responseDetail.ToString() : string.Empty;
        }
    }

    /// <summary>
    /// Common base for the detail types. Their ToString supplies the text that getDetail returns.
    /// </summary>
    public abstract class BaseResponse
    {
        protected BaseResponse()
        {
        }
    }

    public class ErrorResponse : BaseResponse
    {
        public string value;
        public string type;
        public string code;
        public string message;
        public string requestID;

        public ErrorResponse()
            : base()
        {
        }

        public override string ToString()
        {
            // Each field starts with a newline so the block can follow a header line. A null field
            // prints as empty text.
            return "\nValue: " + this.value +
                "\nType: " + this.type +
                "\nCode: " + this.code +
                "\nMessage: " + this.message +
                "\nRequestID: " + this.requestID;
        }
    }

    public class SuccessfulResponse : BaseResponse
    {
        public string value;
        public string messageID;
        public string requestID;

        public SuccessfulResponse()
            : base()
        {
        }

        public override string ToString()
        {
            // Same layout as ErrorResponse.ToString.
            return "\nValue: " + this.value +
                "\nMessageID: " + this.messageID +
                "\nRequestID: " + this.requestID;
        }
    }
}
