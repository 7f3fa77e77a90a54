using System.Windows.Controls;
using System.Windows.Navigation;

namespace PriroBex.Models
{
    /// <summary>
    /// Interaction logic for NewContent.xaml
    /// </summary>
    public partial class NewContent : UserControl
    {
        /// <summary>
        /// The notification becomes the DataContext, and the template shows its Content inside a
        /// hyperlink.
        /// </summary>
        public NewContent(ServerNotification not)
        {
            InitializeComponent();
            this.DataContext = not;
        }

        private void OpenPageRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
        }
    }
}
