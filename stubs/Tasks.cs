// Stand-in for the Windows Phone runtime: the choosers and launchers of Microsoft.Phone.Tasks, on
// the console.
using System;
using Microsoft.Phone.Controls;

namespace Microsoft.Phone.Tasks
{
    /// <summary>
    /// The phone's TaskResult also has a None value, which this stub lacks.
    /// </summary>
    public enum TaskResult { OK, Cancel }

    public class TaskEventArgs : EventArgs
    {
        public TaskResult TaskResult { get; internal set; }
    }

    public class EmailResult : TaskEventArgs
    {
        public string Email { get; internal set; }
    }

    public class PhoneNumberResult : TaskEventArgs
    {
        public string PhoneNumber { get; internal set; }
    }

    /// <summary>
    /// Asks for the chosen contact's detail on one line; an empty line cancels. The chooser's screen
    /// leaves the page (Unloaded), and the way back raises Loaded.
    /// </summary>
    public abstract class ChooserBase<TTaskEventArgs> where TTaskEventArgs : TaskEventArgs, new()
    {
        public event EventHandler<TTaskEventArgs> Completed;

        internal abstract string Asked { get; }

        internal abstract void Choose(TTaskEventArgs result, string chosen);

        public void Show()
        {
            var page = (PhoneApplicationPage)PhoneApplicationFrame.Current?.Content;
            page?.RaiseUnloaded();
            Console.WriteLine(Asked + " (an empty line cancels):");
            string chosen = Console.ReadLine()?.Trim();
            page?.RaiseLoaded();
            var result = new TTaskEventArgs { TaskResult = string.IsNullOrEmpty(chosen) ? TaskResult.Cancel : TaskResult.OK };
            if (result.TaskResult == TaskResult.OK)
                Choose(result, chosen);
            // Completed is raised here before Show returns. On the phone, Show returns at once and
            // Completed comes only after the user is back in the app.
            Completed?.Invoke(this, result);
        }
    }

    public class EmailAddressChooserTask : ChooserBase<EmailResult>
    {
        internal override string Asked => "The contact's e-mail address";

        internal override void Choose(EmailResult result, string chosen) => result.Email = chosen;
    }

    public class PhoneNumberChooserTask : ChooserBase<PhoneNumberResult>
    {
        internal override string Asked => "The contact's phone number";

        internal override void Choose(PhoneNumberResult result, string chosen) => result.PhoneNumber = chosen;
    }

    /// <summary>Prints the message as the compose screen shows it.</summary>
    public class EmailComposeTask
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }

        public void Show() => Console.WriteLine("== E-mail ==" + Environment.NewLine + "To: " + To + Environment.NewLine
            + "Subject: " + Subject + Environment.NewLine + "Body:" + Environment.NewLine + Body);
    }

    public class SmsComposeTask
    {
        public string To { get; set; }
        public string Body { get; set; }

        public void Show() => Console.WriteLine("== Text message ==" + Environment.NewLine + "To: " + To + Environment.NewLine
            + "Body:" + Environment.NewLine + Body);
    }
}
