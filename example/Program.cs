// The host's part: opens the sender page with the query given as the argument, as another page of
// the app would, and hands the console to the phone stand-in's screen.
using System;
using Microsoft.Phone.Controls;

var frame = new PhoneApplicationFrame();
frame.Navigate(new Uri("/ContactManagerPro;component/SenderPage.xaml?" + (args.Length > 0 ? args[0] : ""), UriKind.Relative));
frame.Run();
