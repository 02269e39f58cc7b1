/*
 * Drives the sender page as a user would. Each test opens it through
 * PhoneApplicationFrame.Navigate with a query naming the send mode and the contact, feeds console
 * lines to Run, and checks the text the frame printed to the redirected console. While a chooser
 * or message box is open, Run's loop waits inside the click or key handler, and the dialog reads
 * the very next line, so a test's lines mix frame commands with dialog answers. The settings
 * singleton lives for the whole process and nothing here resets it, so each test first writes the
 * keys it relies on, and a later Use in the same test sees what an earlier one left.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows.Controls;
using System.Windows.Input;
using ContactManagerPro;
using Microsoft.Advertising.Mobile.UI;
using Microsoft.Phone.Controls;
using Xunit;

// The page is driven as a user does, through the frame and the console, which all tests share.
public class SenderPageTests
{
    /// <summary>
    /// Appended after a SendType pair, so it starts with &amp;. Navigate unescapes each value,
    /// which turns caddress's %20 into the space of "1 Main St" in Body.
    /// </summary>
    const string Contact = "&cname=Ann&ccompany=Acme&cemail=ann@acme.example&cphone=5551234&caddress=1%20Main%20St";
    /// <summary>
    /// Counting this prompt in the screen text tells how many times consent was asked.
    /// </summary>
    const string Consent = "发送联系人？";
    /// <summary>
    /// The body as the compose stubs print it when every detail is ticked: a Body: line, then name,
    /// company, e-mail, phone and address, one per line.
    /// </summary>
    static readonly string Body = string.Join(Environment.NewLine, "Body:", "Ann", "Acme", "ann@acme.example", "5551234", "1 Main St");
    static readonly string[] DetailKeys = { "CheckBoxSetting2", "CheckBoxSetting3", "CheckBoxSetting4", "CheckBoxSetting5" };
    /// <summary>
    /// ApplicationSettings caches its instance, so this is the same store the page reads and
    /// writes.
    /// </summary>
    static readonly IsolatedStorageSettings Settings = IsolatedStorageSettings.ApplicationSettings;

    PhoneApplicationFrame frame;

    /// <summary>
    /// Navigate prints the first screen to whatever Console.Out is at that moment, so callers
    /// redirect it first.
    /// </summary>
    SenderPage Open(string query)
    {
        frame = new PhoneApplicationFrame();
        frame.Navigate(new Uri("/ContactManagerPro;component/SenderPage.xaml?" + query, UriKind.Relative));
        return (SenderPage)frame.Content;
    }

    /// <summary>Opens the page, plays the user's lines, leaves it, and gives what the screen showed.</summary>
    string Use(string query, params string[] lines)
    {
        var screen = new StringWriter();
        Console.SetOut(screen);
        // The lines are joined with a trailing newline. With no lines, this still yields one empty
        // line, which Run answers with its help text before the end of input leaves the page.
        Console.SetIn(new StringReader(string.Join(Environment.NewLine, lines) + Environment.NewLine));
        Open(query);
        frame.Run();
        return screen.ToString();
    }

    /// <summary>
    /// Writes only to memory; nothing here calls Save.
    /// </summary>
    static void Details(bool consent, bool phone = true)
    {
        Settings["CheckBoxSetting"] = consent;
        Settings["CheckBoxSetting2"] = phone;
        Settings["CheckBoxSetting3"] = Settings["CheckBoxSetting4"] = Settings["CheckBoxSetting5"] = true;
    }

    /// <summary>
    /// Counts occurrences: "a To: b To:" splits into three parts, giving 2.
    /// </summary>
    static int Count(string text, string part) => text.Split(part).Length - 1;

    /// <summary>
    /// The expected titles and headers keep their trailing spaces because Assert.Equal compares
    /// them exactly.
    /// </summary>
    [Theory]
    [InlineData("email", "以邮件发送        ", "输入邮件地址             ", InputScopeNameValue.EmailSmtpAddress)]
    [InlineData("text", "以文本发送       ", "输入电话号码            ", InputScopeNameValue.TelephoneNumber)]
    public void OpensInTheModeThatTheQueryNames(string sendType, string title, string header, InputScopeNameValue keyboard)
    {
        Console.SetOut(new StringWriter());
        SenderPage page = Open("SendType=" + sendType + Contact);
        Assert.Equal(title, ((TextBlock)page.FindName("PageTitle")).Text);
        Assert.Equal(header, ((TextBlock)page.FindName("InputHeader")).Text);
        Assert.Equal(keyboard, Assert.Single(((TextBox)page.FindName("InputBox")).InputScope.Names).NameValue);
    }

    [Fact]
    public void WithoutSendTypeThePageKeepsItsTitleAndSendsNothing()
    {
        Details(consent: true);
        string screen = Use("", "type InputBox bob@example.com", "enter InputBox", "tap SearchButton");
        // The newline right after the title shows that nothing was appended to it.
        Assert.Contains("PageTitle: 发送联系人" + Environment.NewLine, screen);
        Assert.DoesNotContain("To:", screen);
    }

    [Fact]
    public void TheConstructorSeedsMissingDetailKeysToTrue()
    {
        // Open alone runs the constructor and navigation without Run, so the page is never left.
        foreach (string key in DetailKeys)
            Settings.Remove(key);
        Console.SetOut(new StringWriter());
        Open("SendType=email" + Contact);
        foreach (string key in DetailKeys)
            Assert.Equal(true, Settings[key]);
    }

    [Fact]
    public void AnUntickedDetailIsStoredAndLeftOutOfTheBody()
    {
        Details(consent: true);
        // Details set the phone flag to true, so one tap unticks it.
        string screen = Use("SendType=email" + Contact, "tap phoNumber", "type InputBox bob@example.com", "enter InputBox");
        Assert.Contains("phoNumber: [ ] 电话号码", screen);
        Assert.False(new AppSettings().CheckBoxSetting2);
        Assert.Contains(Body.Replace("5551234" + Environment.NewLine, ""), screen);

        // The first Use left CheckBoxSetting2 false in the shared store, so this tap ticks it
        // again.
        screen = Use("SendType=email" + Contact, "tap phoNumber");
        Assert.Contains("phoNumber: [x] 电话号码", screen);
        Assert.True(new AppSettings().CheckBoxSetting2);
    }

    [Fact]
    public void EnterSendsAnEmailToTheTypedAddress()
    {
        Details(consent: true);
        string screen = Use("SendType=email" + Contact, "type InputBox bob@example.com", "enter InputBox");
        Assert.Contains(string.Join(Environment.NewLine, "== E-mail ==", "To: bob@example.com", "Subject: Sending Contact: Ann", Body), screen);
    }

    [Fact]
    public void EnterSendsATextToTheTypedNumber()
    {
        Details(consent: true);
        string screen = Use("SendType=text" + Contact, "type InputBox 555-1234", "enter InputBox");
        Assert.Contains(string.Join(Environment.NewLine, "== Text message ==", "To: 555-1234", Body), screen);
        Assert.DoesNotContain("Subject:", screen);
    }

    [Fact]
    public void RejectedInputsWarnClearTheBoxAndSendNothing()
    {
        Details(consent: true);
        // An address the page rejects: the box is emptied and nothing is composed.
        string screen = Use("SendType=email" + Contact, "type InputBox bob.example.com", "enter InputBox");
        Assert.Contains("请输入一个有效的邮件地址", screen);
        Assert.Equal("", ((TextBox)((SenderPage)frame.Content).FindName("InputBox")).Text);
        Assert.DoesNotContain("To:", screen);

        foreach (string number in new[] { "555123", "call me" })
        {
            // Six digits and a non-number are both rejected. The valid number that follows is then
            // sent once.
            screen = Use("SendType=text" + Contact, "type InputBox " + number, "enter InputBox", "type InputBox 5551234", "enter InputBox");
            Assert.Contains("请输入一个有效的数字", screen);
            Assert.Equal(1, Count(screen, "To:"));
            // A rejected entry leaves the next body as it was.
            Assert.Contains(Body + Environment.NewLine + "---", screen);
        }
    }

    [Fact]
    public void ConsentIsAskedOnceAndCancelSendsNothing()
    {
        // Removing the key after Details tests the case where consent was never stored. The answer
        // "cancel" is read by the message box, and anything but "ok" cancels.
        Details(consent: false);
        Settings.Remove("CheckBoxSetting");
        string screen = Use("SendType=email" + Contact, "type InputBox bob@example.com", "enter InputBox", "cancel");
        Assert.Contains(Consent, screen);
        Assert.DoesNotContain("To:", screen);
        Assert.False(Settings.Contains("CheckBoxSetting"));

        Settings["CheckBoxSetting"] = false;
        // After "ok", the second enter sends again without asking, so the prompt appears once and
        // the body twice.
        screen = Use("SendType=email" + Contact, "type InputBox bob@example.com", "enter InputBox", "ok", "enter InputBox");
        Assert.Equal(1, Count(screen, Consent));
        Assert.Equal(2, Count(screen, Body + Environment.NewLine + "---"));
        Assert.True(new AppSettings().CheckBoxSetting);
    }

    [Fact]
    public void SearchSendsToTheChosenContactAndACancelSendsNothing()
    {
        Details(consent: true);
        // The line after each tap is the chooser's answer. The empty one cancels, so only carol's
        // address gets a message.
        string screen = Use("SendType=email" + Contact, "tap SearchButton", "carol@example.com", "tap SearchButton", "");
        Assert.Equal(1, Count(screen, "To:"));
        Assert.Contains("To: carol@example.com" + Environment.NewLine + "Subject: Sending Contact: Ann" + Environment.NewLine + Body, screen);

        // No cancel follows, and the end of input then leaves the page.
        screen = Use("SendType=text" + Contact, "tap SearchButton", "5559876");
        Assert.Contains("== Text message ==" + Environment.NewLine + "To: 5559876" + Environment.NewLine + Body, screen);
    }

    [Fact]
    public void TheAdStripIsShownWhileThePageIsOpen()
    {
        // Use leaves the page at the end, so the strip is checked after Unloaded.
        Use("SendType=email" + Contact);
        var strip = (Grid)((SenderPage)frame.Content).FindName("SPAdControl");
        Assert.Empty(strip.Children);

        // Each chooser leaves the page and comes back, and the ad is still taken out each time.
        Use("SendType=email" + Contact, "tap SearchButton", "", "tap SearchButton", "");
        Assert.Empty(((Grid)((SenderPage)frame.Content).FindName("SPAdControl")).Children);

        // A fresh writer keeps Navigate's screen out of the earlier tests' output.
        Console.SetOut(new StringWriter());
        strip = (Grid)Open("SendType=email" + Contact).FindName("SPAdControl");
        var ad = Assert.IsType<AdControl>(Assert.Single(strip.Children));
        // Open without Run never leaves the page, so the single AdControl from Loaded is still
        // there at 480 by 80.
        Assert.Equal((480.0, 80.0), (ad.Width, ad.Height));
    }
}
