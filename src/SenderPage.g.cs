// What the phone SDK's markup compiler generates from SenderPage.xaml: a field for each x:Name
// element, and InitializeComponent, which loads the page from its XAML.

namespace ContactManagerPro {
    
    
    public partial class SenderPage : Microsoft.Phone.Controls.PhoneApplicationPage {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.StackPanel TitlePanel;
        
        internal System.Windows.Controls.TextBlock ApplicationTitle;
        
        internal System.Windows.Controls.TextBlock PageTitle;
        
        internal System.Windows.Controls.Grid ContentPanel;
        
        internal System.Windows.Controls.CheckBox phoNumber;
        
        internal System.Windows.Controls.CheckBox emailAddy;
        
        internal System.Windows.Controls.CheckBox compnyName;
        
        internal System.Windows.Controls.CheckBox phyAddy;
        
        internal System.Windows.Controls.TextBlock InputHeader;
        
        internal System.Windows.Controls.TextBox InputBox;
        
        internal System.Windows.Controls.TextBlock SearchHeader;
        
        internal System.Windows.Controls.Button SearchButton;
        
        internal System.Windows.Controls.Grid SPAdControl;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/ContactManagerPro;component/SenderPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.TitlePanel = ((System.Windows.Controls.StackPanel)(this.FindName("TitlePanel")));
            this.ApplicationTitle = ((System.Windows.Controls.TextBlock)(this.FindName("ApplicationTitle")));
            this.PageTitle = ((System.Windows.Controls.TextBlock)(this.FindName("PageTitle")));
            this.ContentPanel = ((System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
            this.phoNumber = ((System.Windows.Controls.CheckBox)(this.FindName("phoNumber")));
            this.emailAddy = ((System.Windows.Controls.CheckBox)(this.FindName("emailAddy")));
            this.compnyName = ((System.Windows.Controls.CheckBox)(this.FindName("compnyName")));
            this.phyAddy = ((System.Windows.Controls.CheckBox)(this.FindName("phyAddy")));
            this.InputHeader = ((System.Windows.Controls.TextBlock)(this.FindName("InputHeader")));
            this.InputBox = ((System.Windows.Controls.TextBox)(this.FindName("InputBox")));
            this.SearchHeader = ((System.Windows.Controls.TextBlock)(this.FindName("SearchHeader")));
            this.SearchButton = ((System.Windows.Controls.Button)(this.FindName("SearchButton")));
            this.SPAdControl = ((System.Windows.Controls.Grid)(this.FindName("SPAdControl")));
        }
    }
}
