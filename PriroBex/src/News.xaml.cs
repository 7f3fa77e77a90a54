/*
 * Shows a news notification when its button is clicked: the button's Tag holds a notification id,
 * and the first item in the view model's Items with that id is displayed. HTML notifications open
 * in their own NewsViewer window, while others open in the dialog host named RootDialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PriroBex.Models;
using MaterialDesignThemes.Wpf;
namespace PriroBex
{
    /// <summary>
    /// Interaction logic for News.xaml
    /// </summary>
    public partial class News : UserControl
    {
        public News()
        {
            InitializeComponent();
        }


        private void OpenNotify(object sender, RoutedEventArgs e)
        {
            String btnTag = (String)((Button)sender).Tag;
            if (btnTag == null)
            {
                return;
            }

            NewsViewModel dbc = null;
            try
            {
                // If DataContext is another type, the cast throws, and the empty catch leaves dbc
                // null so the handler returns quietly.
                dbc = (NewsViewModel)DataContext;
            }
            catch (Exception)
            {

            }
            if (dbc == null || dbc.Items == null)
            {
                return;
            }
            foreach (ServerNotification p in dbc.Items)
            {
                // Only the first item with a matching id is shown, so later items with the same id
                // are never opened.
                if (p.id.Equals(btnTag))
                {
                    _viewNotify(p);
                    return;
                }
            }
        }
        private void _viewNotify(ServerNotification item)
        {
            if (item.IsHtml())
            {
                Models.NewsViewer nv = new Models.NewsViewer(item);
                nv.Show();
            }
            else
            {
                DialogHost.Show(new NewContent(item), "RootDialog");
            }
        }
    }
}
