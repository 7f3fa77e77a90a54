using System;
using System.ComponentModel;
using PriroBex.Common;

namespace PriroBex.Models
{
    /// <summary>
    /// The loading dialog's text, which a running job may change (LoadingDialog.SetText).
    /// </summary>
    public class LoadingDialogModel : INotifyPropertyChanged
    {
        private string _message;

        public LoadingDialogModel(string message)
        {
            _message = message;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Message
        {
            get { return _message; }
            set { this.MutateVerbose(ref _message, value, args => PropertyChanged?.Invoke(this, args)); }
        }
    }
}
