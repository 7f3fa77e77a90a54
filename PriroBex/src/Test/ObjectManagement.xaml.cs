/*
 * A test window that lists PKCS#11-style object records given by the caller. Those records are
 * wrapped in ObjectManagementModel, which becomes the window's DataContext. Each record holds only
 * four display strings, so the window just shows them and holds no token handles.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;

namespace PriroBex.Test
{
    public class ObjectManagementModel
    {
        /// <summary>
        /// Bound list; the constructor stores the caller's list as given, with no copy and no null
        /// check.
        /// </summary>
        public List<P11Object> Items { get; set; }

        public class P11Object
        {
            public string ClassName
            {
                get;
                set;
            }
            public string Type
            {
                get;
                set;
            }
            public string Label
            {
                get;
                set;
            }
            public string ID
            {
                get;
                set;
            }
        }

        /// <summary>
        /// A null list is stored as is, so the bound view gets no items.
        /// </summary>
        public ObjectManagementModel(List<P11Object> objects)
        {
            this.Items = objects;
        }
    }
    
    /// <summary>
    /// Interaction logic for ObjectManagement.xaml
    /// </summary>
    public partial class ObjectManagement : Window
    {
        public ObjectManagement(List<ObjectManagementModel.P11Object> objects)
        {
            this.InitializeComponent();
            // The model is set after InitializeComponent, so the bindings declared in XAML resolve
            // against it.
            this.DataContext = new ObjectManagementModel(objects);
        }
    }
}
