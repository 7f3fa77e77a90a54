/*
 * Wraps a list of ServerNotification items for binding. The constructor stores the list reference
 * it is given, so a null list stays null.
 */
using System.Collections.Generic;

namespace PriroBex.Models
{
    public class NewsViewModel
    {
        public NewsViewModel(List<ServerNotification> items)
        {
            this.Items = items;
        }
        public List<ServerNotification> Items { get; set; }
    }
}
