/*
 * A loading control whose shown message lives in a LoadingDialogModel set as its DataContext.
 * SetText queues a change to that message on the control's dispatcher.
 */
using System.Windows;
using System.Windows.Controls;

namespace PriroBex.Models
{
    /// <summary>
    /// Interaction logic for LoadingDialog.xaml
    /// </summary>
    public partial class LoadingDialog : UserControl
    {
        public LoadingDialog(string message)
        {
            InitializeComponent();
            this.DataContext = new Models.LoadingDialogModel(message);
        }

        public void SetText(string mesg)
        {
            // BeginInvoke returns at once, so the new text appears only after the UI thread runs
            // the queued action.
            this.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                ((Models.LoadingDialogModel)this.DataContext).Message = mesg;
            }));
        }
    }
}
