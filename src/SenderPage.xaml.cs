/*
 * Sends one contact's details, passed in through the navigation query string, by email or SMS. The
 * recipient is either picked from the phone's contacts or typed into InputBox. The query's
 * SendType picks the mode in OnNavigatedTo, which writes the page title, and that exact title text
 * is the only thing searchButton_Click and inputbox_keydown test to choose the email or SMS path.
 * Each send path reads the isolated-storage keys CheckBoxSetting2 to CheckBoxSetting5 to decide
 * which details go into the body, then holds the compose task behind a consent prompt tied to
 * CheckBoxSetting. The constructor seeds those four detail keys, and the Loaded and Unloaded
 * handlers add and remove an ad control.
 */
using Microsoft.Phone.Controls;
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Phone.Tasks;
using Microsoft.Advertising.Mobile.UI;
using System.IO.IsolatedStorage;
using System.Windows.Media.Imaging;

namespace ContactManagerPro
{
    public partial class SenderPage : PhoneApplicationPage
    {
        /// <summary>
        /// adControl_Loader replaces this instance before adding any control to the page.
        /// </summary>
        AdControl adControl = new AdControl();
        /// <summary>
        /// One InputScope instance is shared: the constructor assigns it to InputBox, and
        /// OnNavigatedTo adds the email or telephone scope name to its Names.
        /// </summary>
        InputScope Keyboard = new InputScope();
        /// <summary>
        /// Both chooser fields are replaced with a new task on every search, and the Completed
        /// handler is attached to that new instance.
        /// </summary>
        EmailAddressChooserTask emailAddressChooserTask;
        PhoneNumberChooserTask textChooserTask;

        // Constructor
        public SenderPage()
        {
            InitializeComponent();
            InputBox.InputScope = Keyboard;

            this.Unloaded += new RoutedEventHandler(AdControlPage_Unloaded);
            this.Loaded += new RoutedEventHandler(adControl_Loader);

            // Keys CheckBoxSetting2 to CheckBoxSetting5 are seeded to true, matching the defaults
            // in AppSettings, so a first send includes phone, email, company and address.
            // CheckBoxSetting is not seeded here, so while it is absent every send asks for
            // consent first.
            if (!(IsolatedStorageSettings.ApplicationSettings.Contains(
                "CheckBoxSetting2"))) //check the settings for a value
            {
                IsolatedStorageSettings.ApplicationSettings[
                    "CheckBoxSetting2"] = true; //if the key was never set set it to true
                // Each seeded key is saved at once, so the values persist even if the page is left
                // before any send.
                IsolatedStorageSettings.ApplicationSettings.Save();//save the settings   
            }
            if (!(IsolatedStorageSettings.ApplicationSettings.Contains(
            "CheckBoxSetting3"))) //check the settings for a value
            {
                IsolatedStorageSettings.ApplicationSettings[
                    "CheckBoxSetting3"] = true; //if the key was never set set it to true
                IsolatedStorageSettings.ApplicationSettings.Save();//save the settings   
            }
            if (!(IsolatedStorageSettings.ApplicationSettings.Contains(
            "CheckBoxSetting4"))) //check the settings for a value
            {
                IsolatedStorageSettings.ApplicationSettings[
                    "CheckBoxSetting4"] = true; //if the key was never set set it to true
                IsolatedStorageSettings.ApplicationSettings.Save();//save the settings   
            }
            if (!(IsolatedStorageSettings.ApplicationSettings.Contains(
            "CheckBoxSetting5"))) //check the settings for a value
            {
                IsolatedStorageSettings.ApplicationSettings[
                    "CheckBoxSetting5"] = true; //if the key was never set set it to true
                IsolatedStorageSettings.ApplicationSettings.Save();//save the settings   
            }
        }
        /// <summary>
        /// Filled from the query string in OnNavigatedTo. Each send handler works on its own copies:
        /// an unchecked detail becomes null, and a checked one gets a trailing newline.
        /// </summary>
        String CName = string.Empty;
        String CCompany = string.Empty;
        String CEmail = string.Empty;
        String CPhone = string.Empty;
        String CAddress = string.Empty;
        BitmapImage CPic = new BitmapImage();
        /// <summary>
        /// Settings are compared as text. A stored bool true gives "True" from ToString, so only
        /// true matches, and false or any other stored value counts as off.
        /// </summary>
        string value = "True";

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            String sendtype;

            // Without SendType nothing here runs: the contact fields stay empty strings and the
            // title is not set to either mode string.
            if (this.NavigationContext.QueryString.TryGetValue("SendType", out sendtype))
            {
                // objects here are strings.

                if (sendtype == "email") {
                    // The title doubles as the mode flag. searchButton_Click and inputbox_keydown
                    // compare it to this exact literal, trailing spaces included, so changing the
                    // text here means changing those comparisons too.
                    PageTitle.Text = "以邮件发送        ";
                    InputHeader.Text = "输入邮件地址             ";
                    InputScopeName inputs = new InputScopeName();
                    inputs.NameValue = InputScopeNameValue.EmailSmtpAddress;
                    Keyboard.Names.Add(inputs);
                }

                // A SendType other than "email" or "text" skips both blocks but still reads the
                // contact fields below.
                if (sendtype == "text") {
                    PageTitle.Text = "以文本发送       ";
                    InputHeader.Text = "输入电话号码            ";
                    InputScopeName inputs = new InputScopeName();
                    inputs.NameValue = InputScopeNameValue.TelephoneNumber;
                    Keyboard.Names.Add(inputs);
                }

                // The indexer throws KeyNotFoundException when a key is missing, so a URI carrying
                // SendType must also carry cname, ccompany, cemail, cphone and caddress.
                CName = this.NavigationContext.QueryString["cname"];
                CCompany = this.NavigationContext.QueryString["ccompany"];
                CEmail = this.NavigationContext.QueryString["cemail"];
                CPhone = this.NavigationContext.QueryString["cphone"];
                CAddress = this.NavigationContext.QueryString["caddress"];
            }
        }

        /// <summary>
        /// Dispatches on the title set in OnNavigatedTo. Both branches are tested separately, and a
        /// title matching neither leaves the click with no effect.
        /// </summary>
        private void searchButton_Click(object sender, EventArgs e)
        {
            if (PageTitle.Text == "以邮件发送        ") {
                // The chooser methods ignore their arguments, so nulls are passed.
                search_contact_email(null, null);
            }

            if (PageTitle.Text == "以文本发送       ") {
                search_contact_text(null, null);
            }
        }

        /// <summary>
        /// Opens the system email-address picker; the contact is sent only after the picker reports
        /// back through emailAddressButtonTask_Completed.
        /// </summary>
        private void search_contact_email(object sender, EventArgs e)
        {
            //Create a new task
            emailAddressChooserTask = new EmailAddressChooserTask();
            emailAddressChooserTask.Completed += emailAddressButtonTask_Completed;
            // Show is wrapped so any exception it raises is dropped and the page simply stays as
            // it was.
            try
            {
                emailAddressChooserTask.Show();
            }
            catch
            {
                // If an exception gets thrown, simply do nothing else
            }
        }

        /// <summary>
        /// Runs when the email picker closes, and any result other than OK ends here with nothing
        /// sent. On OK it filters the detail copies by the settings, builds the email and passes it
        /// through the consent prompt.
        /// </summary>
        private void emailAddressButtonTask_Completed(object sender, EmailResult e)
        {
            // Copies of the contact fields, so that every send starts from the query's values.
            String CCompany = this.CCompany, CEmail = this.CEmail, CPhone = this.CPhone, CAddress = this.CAddress;

            // All code to handle the EmailAddressChooserTask result must be within the Completed event handler 
            if (e.TaskResult == TaskResult.OK)
            {
                // Each detail key controls one field: CheckBoxSetting2 the phone, 3 the email, 4
                // the company and 5 the address. A field that is on gets a trailing newline so the
                // next one starts on its own line. A field that is off becomes null, which string
                // concatenation treats as empty.
                if (IsolatedStorageSettings.ApplicationSettings.Contains(
                    "CheckBoxSetting2"))
                {
                    if (IsolatedStorageSettings.ApplicationSettings[
                    "CheckBoxSetting2"].ToString() != value)
                    {
                        CPhone = null;
                    }
                    else
                    {
                        CPhone = CPhone + Environment.NewLine;
                    }
                }

                if (IsolatedStorageSettings.ApplicationSettings.Contains(
                    "CheckBoxSetting3"))
                {
                    if (IsolatedStorageSettings.ApplicationSettings[
                    "CheckBoxSetting3"].ToString() != value)
                    {
                        CEmail = null;
                    }
                    else
                    {
                        CEmail = CEmail + Environment.NewLine;
                    }
                }
                if (IsolatedStorageSettings.ApplicationSettings.Contains(
                    "CheckBoxSetting4"))
                {
                    if (IsolatedStorageSettings.ApplicationSettings[
                    "CheckBoxSetting4"].ToString() != value)
                    {
                        CCompany = null;
                    }
                    else
                    {
                        CCompany = CCompany + Environment.NewLine;
                    }
                }
                // The address is last in the body, so when it is on it is kept without an added
                // newline.
                if (IsolatedStorageSettings.ApplicationSettings.Contains(
                "CheckBoxSetting5"))
                {
                    if (IsolatedStorageSettings.ApplicationSettings[
                    "CheckBoxSetting5"].ToString() != value)
                    {
                        CAddress = null;
                    }
                }
                EmailComposeTask em = new EmailComposeTask();

                // The recipient is the address chosen in the picker, not the contact's own CEmail.
                em.To = e.Email;
                em.Subject = "Sending Contact: " + CName;
                em.Body = CName + Environment.NewLine + CCompany + CEmail + CPhone + CAddress;
                // If CheckBoxSetting holds "True" the email opens at once. If it holds anything
                // else or is missing, the prompt is shown, and OK stores true before opening, so
                // later sends skip the prompt while that value stays stored. Cancel ends the send.
                if (IsolatedStorageSettings.ApplicationSettings.Contains(
               "CheckBoxSetting"))
                {

                    if (IsolatedStorageSettings.ApplicationSettings[
                          "CheckBoxSetting"].ToString() != value)
                    {
                        MessageBoxResult result = MessageBox.Show(
                            "单击“确定”，则允许此应用程序发送的个人资料。在设置界面中可关闭此询问。\r\n\r\n汉化:示例译者\r\n示例论坛\r\nhttp://translator.example                                                         ", "发送联系人？       ",
                            MessageBoxButton.OKCancel);
                        if (result == MessageBoxResult.OK)
                        {
                            // Writing true and saving at once means the stored value's ToString is
                            // "True", which the check above matches on the next send, even after
                            // the app restarts.
                            IsolatedStorageSettings.ApplicationSettings[
            "CheckBoxSetting"] = true;
                            IsolatedStorageSettings.ApplicationSettings.Save();
                            try
                            {
                                // An exception from Show is swallowed, so a composer that fails to
                                // open gives no message.
                                em.Show();
                            }
                            catch { }
                        }
                    }
                    else
                    {
                        try
                        {
                            em.Show();
                        }
                        catch { }
                    }
                }
                else
                {
                    // This branch covers a key that was never set; AppSettings also treats this
                    // key as false when it is missing.
                    MessageBoxResult result = MessageBox.Show(
                            "单击“确定”，则允许此应用程序发送的个人资料。在设置界面中可关闭此询问。\r\n\r\n汉化:示例译者\r\n示例论坛\r\nhttp://translator.example                                                         ", "发送联系人？       ",
                            MessageBoxButton.OKCancel);
                    if (result == MessageBoxResult.OK)
                    {
                        IsolatedStorageSettings.ApplicationSettings[
            "CheckBoxSetting"] = true;
                        IsolatedStorageSettings.ApplicationSettings.Save();
                        try
                        {
                            em.Show();
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as search_contact_email but with the system phone-number picker, whose
        /// result arrives in textButtonTask_Completed.
        /// </summary>
        private void search_contact_text(object sender, EventArgs e)
        {
            //Create a new task
            textChooserTask = new PhoneNumberChooserTask();
            textChooserTask.Completed += textButtonTask_Completed;
            try
            {
                textChooserTask.Show();
            }
            catch
            {
                // If an exception gets thrown, simply do nothing else
            }
        }

        /// <summary>
        /// Mirrors emailAddressButtonTask_Completed field by field and through the same consent
        /// prompt. The differences are that the message is an SMS with no subject and the recipient
        /// is the picked phone number.
        /// </summary>
        private void textButtonTask_Completed(object sender, PhoneNumberResult e)
        {
            // Copies of the contact fields, so that every send starts from the query's values.
            String CCompany = this.CCompany, CEmail = this.CEmail, CPhone = this.CPhone, CAddress = this.CAddress;

            // All code to handle the PhoneNumberChooserTask result must be within the Completed event handler 
            if (e.TaskResult == TaskResult.OK)
            {
                // Same key-to-field mapping as the email path: 2 phone, 3 email, 4 company, 5
                // address, with a newline after each kept field except the address.
                if (IsolatedStorageSettings.ApplicationSettings.Contains(
                "CheckBoxSetting2"))
                {
                    if (IsolatedStorageSettings.ApplicationSettings[
                    "CheckBoxSetting2"].ToString() != value)
                    {
                        CPhone = null;
                    }
                    else
                    {
                        CPhone = CPhone + Environment.NewLine;
                    }
                }

                if (IsolatedStorageSettings.ApplicationSettings.Contains(
                "CheckBoxSetting3"))
                {
                    if (IsolatedStorageSettings.ApplicationSettings[
                    "CheckBoxSetting3"].ToString() != value)
                    {
                        CEmail = null;
                    }
                    else
                    {
                        CEmail = CEmail + Environment.NewLine;
                    }
                }
                if (IsolatedStorageSettings.ApplicationSettings.Contains(
                "CheckBoxSetting4"))
                {
                    if (IsolatedStorageSettings.ApplicationSettings[
                    "CheckBoxSetting4"].ToString() != value)
                    {
                        CCompany = null;
                    }
                    else
                    {
                        CCompany = CCompany + Environment.NewLine;
                    }
                }
                if (IsolatedStorageSettings.ApplicationSettings.Contains(
                    "CheckBoxSetting5"))
                {
                    if (IsolatedStorageSettings.ApplicationSettings[
                    "CheckBoxSetting5"].ToString() != value)
                    {
                        CAddress = null;
                    }

                }
                // SmsComposeTask gets no subject, so the contact name appears only as the body's
                // first line.
                SmsComposeTask t = new SmsComposeTask();

                t.Body = CName + Environment.NewLine + CCompany + CEmail + CPhone + CAddress;
                t.To = e.PhoneNumber;
                // Same consent rules as the email path: stored "True" sends at once, otherwise OK
                // records consent and Cancel leaves the SMS unsent.
                if (IsolatedStorageSettings.ApplicationSettings.Contains(
               "CheckBoxSetting"))
                {

                    if (IsolatedStorageSettings.ApplicationSettings[
                          "CheckBoxSetting"].ToString() != value)
                    {
                        MessageBoxResult result = MessageBox.Show(
                            "单击“确定”，则允许此应用程序发送的个人资料。在设置界面中可关闭此询问。\r\n\r\n汉化:示例译者\r\n示例论坛\r\nhttp://translator.example                                                         ", "发送联系人？       ",
                            MessageBoxButton.OKCancel);
                        if (result == MessageBoxResult.OK)
                        {
                            IsolatedStorageSettings.ApplicationSettings[
            "CheckBoxSetting"] = true;
                            IsolatedStorageSettings.ApplicationSettings.Save();
                            try
                            {
                                t.Show();
                            }
                            catch { }
                        }
                    }
                    else
                    {
                        try
                        {
                            t.Show();
                        }
                        catch { }
                    }
                }
                else
                {
                    MessageBoxResult result = MessageBox.Show(
                            "单击“确定”，则允许此应用程序发送的个人资料。在设置界面中可关闭此询问。\r\n\r\n汉化:示例译者\r\n示例论坛\r\nhttp://translator.example                                                         ", "发送联系人？       ",
                            MessageBoxButton.OKCancel);
                    if (result == MessageBoxResult.OK)
                    {
                        IsolatedStorageSettings.ApplicationSettings[
            "CheckBoxSetting"] = true;
                        IsolatedStorageSettings.ApplicationSettings.Save();
                        try
                        {
                            t.Show();
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Enter sends to the typed address or number.
        /// </summary>
        private void inputbox_keydown(object sender, KeyEventArgs e)
        {
            // Copies of the contact fields, so that every send starts from the query's values.
            String CCompany = this.CCompany, CEmail = this.CEmail, CPhone = this.CPhone, CAddress = this.CAddress;
            // Only Enter acts; other keys do nothing in this method.
            if (e.Key == Key.Enter)
            {
                // The detail copies are filtered before the mode is checked, using the same
                // key-to-field mapping as the picker handlers, so both typed-recipient modes share
                // one filtered body.
                if (IsolatedStorageSettings.ApplicationSettings.Contains(
                    "CheckBoxSetting2"))
                {
                    if (IsolatedStorageSettings.ApplicationSettings[
                    "CheckBoxSetting2"].ToString() != value)
                    {
                        CPhone = null;
                    }
                    else
                    {
                        CPhone = CPhone + Environment.NewLine;
                    }
                }

                if (IsolatedStorageSettings.ApplicationSettings.Contains(
                    "CheckBoxSetting3"))
                {
                    if (IsolatedStorageSettings.ApplicationSettings[
                    "CheckBoxSetting3"].ToString() != value)
                    {
                        CEmail = null;
                    }
                    else
                    {
                        CEmail = CEmail + Environment.NewLine;
                    }
                }
                if (IsolatedStorageSettings.ApplicationSettings.Contains(
                    "CheckBoxSetting4"))
                {
                    if (IsolatedStorageSettings.ApplicationSettings[
                    "CheckBoxSetting4"].ToString() != value)
                    {
                        CCompany = null;
                    }
                    else
                    {
                        CCompany = CCompany + Environment.NewLine;
                    }
                }
                if (IsolatedStorageSettings.ApplicationSettings.Contains(
                    "CheckBoxSetting5"))
                {
                    if (IsolatedStorageSettings.ApplicationSettings[
                    "CheckBoxSetting5"].ToString() != value)
                    {
                        CAddress = null;
                    }
                }
                // Email mode: the typed text is the recipient.
                if (PageTitle.Text == "以邮件发送        ") {
                    if (InputBox.Text != null)
                    {
                        string InputString = InputBox.Text;

                        if (InputString != null)
                        {
                            if (InputString.Contains("@"))
                            {
                                EmailComposeTask em = new EmailComposeTask();

                                em.To = InputString;
                                em.Subject = "Sending Contact: " + CName;
                                em.Body = CName + Environment.NewLine + CCompany + CEmail + CPhone + CAddress;
                                // The consent prompt works exactly as in the picker handlers.
                                if (IsolatedStorageSettings.ApplicationSettings.Contains(
                             "CheckBoxSetting"))
                                {

                                    if (IsolatedStorageSettings.ApplicationSettings[
                                          "CheckBoxSetting"].ToString() != value)
                                    {
                                        MessageBoxResult result = MessageBox.Show(
                                            "单击“确定”，则允许此应用程序发送的个人资料。在设置界面中可关闭此询问。\r\n\r\n汉化:示例译者\r\n示例论坛\r\nhttp://translator.example                                                         ", "发送联系人？       ",
                                            MessageBoxButton.OKCancel);
                                        if (result == MessageBoxResult.OK)
                                        {
                                            IsolatedStorageSettings.ApplicationSettings[
                            "CheckBoxSetting"] = true;
                                            IsolatedStorageSettings.ApplicationSettings.Save();
                                            try
                                            {
                                                em.Show();
                                            }
                                            catch { }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            em.Show();
                                        }
                                        catch { }
                                    }
                                }
                                else
                                {
                                    MessageBoxResult result = MessageBox.Show(
                                            "单击“确定”，则允许此应用程序发送的个人资料。在设置界面中可关闭此询问。\r\n\r\n汉化:示例译者\r\n示例论坛\r\nhttp://translator.example                                                         ", "发送联系人？       ",
                                            MessageBoxButton.OKCancel);
                                    if (result == MessageBoxResult.OK)
                                    {
                                        IsolatedStorageSettings.ApplicationSettings[
                            "CheckBoxSetting"] = true;
                                        IsolatedStorageSettings.ApplicationSettings.Save();
                                        try
                                        {
                                            em.Show();
                                        }
                                        catch { }
                                    }
                                }
                            } else
                            {
                                // On rejection the box is cleared so the user starts over, and
                                // nothing is sent.
                                MessageBox.Show("请输入一个有效的邮件地址                      ");
                                InputBox.Text = "";
                            }
                        }
                    }
                }
                // SMS mode: the typed text must pass the checks below before it is used as the
                // recipient.
                if (PageTitle.Text == "以文本发送       ") {
                    string InputString = InputBox.Text;
                    // InputError becomes "Error" as soon as a letter is seen. The loop does not
                    // stop early, but the flag is only ever set, never cleared.
                    string InputError = string.Empty;
                    if (InputString != null)
                    {
                        foreach (char c in InputString)
                        {
                            // Char.IsLetter counts letters of any script, so digits, spaces, '+',
                            // '-' and parentheses are accepted, while any single letter rejects
                            // the whole input.
                            if (Char.IsLetter(c))
                            {
                                InputError = "Error";
                            }
                        }

                        // The input needs at least seven characters and no letters. "555 0100" (8
                        // characters) is sent, while "12345" is too short and "555012a" has a
                        // letter, so both are rejected.
                        if (InputString.Length > 6 && InputError != "Error")
                        {

                            SmsComposeTask t = new SmsComposeTask();

                            t.Body = CName + Environment.NewLine + CCompany + CEmail + CPhone + CAddress;
                            // The typed text is passed on unchanged, separators included.
                            t.To = InputString;
                            // Same consent rules as the other send paths.
                            if (IsolatedStorageSettings.ApplicationSettings.Contains(
                           "CheckBoxSetting"))
                            {

                                if (IsolatedStorageSettings.ApplicationSettings[
                                      "CheckBoxSetting"].ToString() != value)
                                {
                                    MessageBoxResult result = MessageBox.Show(
                                        "单击“确定”，则允许此应用程序发送的个人资料。在设置界面中可关闭此询问。\r\n\r\n汉化:示例译者\r\n示例论坛\r\nhttp://translator.example                                                         ", "发送联系人？       ",
                                        MessageBoxButton.OKCancel);
                                    if (result == MessageBoxResult.OK)
                                    {
                                        IsolatedStorageSettings.ApplicationSettings[
                            "CheckBoxSetting"] = true;
                                        IsolatedStorageSettings.ApplicationSettings.Save();
                                        try
                                        {
                                            t.Show();
                                        }
                                        catch { }
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        t.Show();
                                    }
                                    catch { }
                                }
                            }
                            else
                            {
                                MessageBoxResult result = MessageBox.Show(
                                        "单击“确定”，则允许此应用程序发送的个人资料。在设置界面中可关闭此询问。\r\n\r\n汉化:示例译者\r\n示例论坛\r\nhttp://translator.example                                                         ", "发送联系人？       ",
                                        MessageBoxButton.OKCancel);
                                if (result == MessageBoxResult.OK)
                                {
                                    IsolatedStorageSettings.ApplicationSettings[
                        "CheckBoxSetting"] = true;
                                    IsolatedStorageSettings.ApplicationSettings.Save();
                                    try
                                    {
                                        t.Show();
                                    }
                                    catch { }
                                }
                            }
                        }
                        else
                        {
                            // Both failures, too short or containing a letter, share this message
                            // and clear the box.
                            MessageBox.Show("请输入一个有效的数字                 ");
                            InputBox.Text = "";
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Configures a new AdControl with the application and ad unit identifiers, automatic
        /// refresh and a 480 by 80 size, then places it in SPAdControl.
        /// </summary>
        private void adControl_Loader(object sender, System.EventArgs e)
        {
            adControl = new AdControl();
            adControl.ApplicationId = "YOUR_APPLICATION_ID";
            adControl.AdUnitId = "YOUR_AD_UNIT_ID";
            adControl.IsAutoRefreshEnabled = true;
            adControl.Width = 480;
            adControl.Height = 80;

            // SPAdControl is the panel that hosts the ad; AdControlPage_Unloaded removes this same
            // instance from it.
            SPAdControl.Children.Add(adControl);
        }
        void AdControlPage_Unloaded(object sender, RoutedEventArgs e)
        {
            // Clean up the control... Without this, new pages you visit 
            // will have multiple ad controls. 
            if (SPAdControl.Children.Contains(adControl))
                SPAdControl.Children.Remove(adControl);

            // Null out the ad control
            // Both handlers stay attached, so each return to the page gets a new control, and
            // each leaving takes it out; adControl_Loader creates the control before using this
            // field.
            adControl = null;

        }
    }
}
