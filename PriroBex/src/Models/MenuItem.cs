using System.ComponentModel;
using System.Windows.Controls;
using PriroBex.Common;

namespace PriroBex.Models
{
    /// <summary>
    /// One entry of the main window's menu: its name, icon (a PackIcon kind) and the pane it
    /// shows, which the window swaps (certificates, no token, welcome).
    /// </summary>
    public class MenuItem : INotifyPropertyChanged
    {
        private object _contentModel;

        public MenuItem(string name, string icon, object content)
        {
            Name = name;
            Icon = icon;
            _contentModel = content;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; }

        public string Icon { get; }

        public object ContentModel
        {
            get { return _contentModel; }
            set { this.MutateVerbose(ref _contentModel, value, args => PropertyChanged?.Invoke(this, args)); }
        }

        public ScrollBarVisibility VerticalScrollBarVisibilityRequirement { get; set; }
    }
}
