/*
 * Drives the Account scene through the test host by typing into numbered fields, pressing buttons
 * and sending messages, then checks the host's screen dump and the outbox of its mail server. It
 * covers the address and password checks on registering, the verification mail, failed answers
 * from a wrong AWS secret or an unreachable mail URL, logout and login, and each argument form of
 * sendMail.
 */
using System.Linq;
using com.evrotra.amazon.email;
using Xunit;

public class AccountTests : GameTest
{
    /// <summary>
    /// Fills field #1 with the address and field #2 with the password, presses Register, and
    /// returns the screen dump from a tenth of a second of waiting, so callers see the screen after
    /// that wait has run.
    /// </summary>
    private static string Register(string email, string password)
    {
        Host.Do("type #1 " + email);
        Host.Do("type #2 " + password);
        Host.Do("press Register");
        return Host.Do("wait 0.1");
    }

    [Fact]
    public void RegisteringSendsTheVerificationEmailAndItsSuccessVerifies()
    {
        Play("Account");
        Assert.Contains("text \"Email address is invalid.\"", Register("rider@example", "secret1"));
        Assert.Contains("text \"Password is too short.", Register("rider@example.com", "pw"));
        string screen = Register("rider@example.com", "secret1");
        Assert.Contains("label \"Email: rider@example.com\"", screen);
        Assert.Contains("label \"Is send verification email: True\"", screen);
        Assert.Contains("label \"Is verified: True\"", screen);
        Assert.Equal("Evrotra Game Account Verification", Host.server.Outbox.Single(m => m.To == "rider@example.com").Subject);
    }

    [Fact]
    public void AWrongAwsSecretGivesAFailedAnswer()
    {
        // The secret is set before the scene starts, so login still goes through but the
        // verification mail is never accepted.
        Play("Account", "set BaseEmailController.AWS_SECRET_KEY wrong");
        string screen = Register("rider@example.com", "secret1");
        Assert.Contains("label \"Is log in: True\"", screen);
        Assert.Contains("label \"Is verified: False\"", screen);
        Assert.Empty(Host.server.Outbox);
    }

    [Fact]
    public void AnUnreachableMailServerGivesAFailedAnswerWithAnEmptyDetail()
    {
        Play("Account");
        // The mail URL is looked up by the selected region's index, so only that entry is pointed
        // at an address the request cannot reach.
        BaseEmailController.AMAZON_MAIL_SERVICE_URL[(int)BaseEmailController.SELECTED_AWS_REGION] = "http://127.0.0.1:1/";
        EmailResponse answer = null;
        Any("Account").GetComponent<EmailController>().registerResponseCallback(response => answer = response);
        Host.Do("send Account sendMail rider@example.com");
        Host.Do("wait 0.1");
        Assert.False(answer.IsSuccess);
        Assert.Equal(string.Empty, answer.getDetail());
    }

    [Fact]
    public void LogoutThenLoginWithTheRightPasswordOnlyAndATakenNameFails()
    {
        Play("Account");
        Register("rider@example.com", "secret1");
        Host.Do("press Logout");
        Assert.False(com.evrotra.appwarp.user.UserManager.isLogin());
        Assert.Contains("already exists", Register("rider@example.com", "secret2"));

        // Fields #3 and #4 are the login form, separate from the registration fields #1 and #2.
        Host.Do("type #3 rider@example.com");
        Host.Do("type #4 secret2");
        Assert.Contains("did not match", Host.Do("press Login"));
        Assert.False(com.evrotra.appwarp.user.UserManager.isLogin());
        Host.Do("type #4 secret1");
        Host.Do("press Login");
        string screen = Host.Do("wait 0.1");
        Assert.Contains("label \"Is log in: True\"", screen);
        Assert.Contains("label \"Email: rider@example.com\"", screen);
    }

    [Fact]
    public void SendMailInEachFormSendsAndInvalidParametersSendNothing()
    {
        // Of these six commands only three mails arrive, in the order they were sent. The
        // one-argument form uses the default subject, SUCCESS goes to the MAILBOX_SUCCESS address,
        // and an empty subject or a malformed address sends nothing.
        Play("Account", "send Account sendMail rider@example.com", "send Account sendMail SUCCESS",
            "send Account sendMail a@b.com \"Hi there\" \"The body\"", "send Account sendMail a@b.com \"\" body",
            "send Account sendMail not-an-address", "wait 0.1");
        Assert.Equal(new[] { "rider@example.com", BaseEmailController.MAILBOX_SUCCESS, "a@b.com" }, Host.server.Outbox.Select(m => m.To));
        Assert.Equal("The body", Host.server.Outbox[2].Body);
        Assert.Equal(BaseEmailController.DEFAULT_SUBJECT, Host.server.Outbox[0].Subject);
    }
}
