/*
 * Calls BaseEmailController's static helpers and XMLParser directly, without playing a scene. It
 * covers address syntax and parameter checks, the request signature, and parsing of the mail
 * service's success and error answers and of gift code answers.
 */
using com.evrotra.amazon.email;
using Xunit;

public class EmailParsingTests : GameTest
{
    [Fact]
    public void EmailSyntaxAcceptsAddressesOnly()
    {
        Assert.True(BaseEmailController.validateEmailSyntax("rider.one+x@mail.example.com"));
        Assert.False(BaseEmailController.validateEmailSyntax("rider"));
        Assert.False(BaseEmailController.validateEmailSyntax("rider@mail"));
        Assert.False(BaseEmailController.validateEmailSyntax("a b@mail.com"));
        Assert.False(BaseEmailController.validateEmailSyntax(null));
        // A full set of parameters with an empty body is still refused.
        Assert.False(BaseEmailController.validateEmailParams("a@b.com", "c@d.com", "Subject", string.Empty));
    }

    [Fact]
    public void SignatureIsBase64OfHmacSha256OfTheDate()
    {
        Assert.Equal("97yD9DBThCSxMpjmqm+xQ+9NWaFJRhdZl0edvC0aPNg=",
            BaseEmailController.getEmailSignature("key", "The quick brown fox jumps over the lazy dog"));
    }

    [Fact]
    public void SendEmailResponseParsesToSuccessAndErrorResponseToFailure()
    {
        // The success answer carries an XML namespace on its root and still parses. In the error
        // answer, Code becomes Title and Message becomes Message.
        EmailResponse ok = BaseEmailController.parseXMLResponse(
            "<SendEmailResponse xmlns=\"http://ses.amazonaws.com/doc/2010-12-01/\">\n  <SendEmailResult><MessageId>m-1</MessageId></SendEmailResult>\n"
            + "  <ResponseMetadata><RequestId>r-1</RequestId></ResponseMetadata>\n</SendEmailResponse>");
        EmailResponse bad = BaseEmailController.parseXMLResponse(
            "<ErrorResponse><Error><Type>Sender</Type><Code>SignatureDoesNotMatch</Code><Message>Wrong signature</Message></Error>"
            + "<RequestId>r-2</RequestId></ErrorResponse>");

        Assert.True(ok.IsSuccess);
        Assert.Equal("m-1", ((SuccessfulResponse)ok.responseDetail).messageID);
        Assert.Equal("r-1", ((SuccessfulResponse)ok.responseDetail).requestID);
        Assert.False(bad.IsSuccess);
        Assert.Equal("SignatureDoesNotMatch", bad.Title);
        Assert.Equal("Wrong signature", bad.Message);
        Assert.Equal("r-2", ((ErrorResponse)bad.responseDetail).requestID);
        // A body that is not XML at all gives a failed response rather than throwing.
        Assert.False(BaseEmailController.parseXMLResponse("Service Unavailable").IsSuccess);
    }

    [Fact]
    public void GiftCodeAnswersParseToTheElementsTheControllerReads()
    {
        XMLElement paid = new XMLParser("<result>\n <status>1</status>\n <message>Gift code accepted</message>\n <amount>500</amount>\n</result>").Parse();
        XMLElement refused = new XMLParser("<result><error>Gift code is not valid</error></result>").Parse();

        // Whitespace between elements makes no children, so status, message and amount are all of
        // paid's children. An element's text sits in the value of its first child.
        Assert.Equal(3, paid.Children.Count);
        Assert.Equal("500", paid.Children[2].Children[0].value);
        Assert.Equal("Gift code is not valid", refused.Children[0].Children[0].value);
    }
}
