/*
 * Shows one selection control per supported interface in a vertical panel. The constructor binds
 * the SupportIFList dependency property to the SupportIFList property of the DataContext. Each
 * time that bound value changes, the change callback builds a UsSelectIFControl for each list item
 * and appends it to stackPanel.
 */
using System.Collections.Generic;
using System.Windows;

using Selnevel.IJ.Common.View.Views;
using Selnevel.IJ.USetup.View.MyUserControl;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.USetup.View.Views
{
    /// <summary>
    /// Interaction logic for UsSelectIFForUniqueProductsView.xaml
    /// </summary>
    public partial class UsSelectIFForUniqueProductsView : DirectionFocusUserControl
    {
        /// <summary>
        /// constructor
        /// </summary>
        public UsSelectIFForUniqueProductsView()
        {
            InitializeComponent();
            // The binding uses the inherited DataContext, so the list arrives and the callback
            // fires once a view model with SupportIFList is set.
            this.SetBinding(SupportIFListProperty, "SupportIFList");
        }


        /// <summary>
        /// Supported interface data.
        /// </summary>
        public List<SupportIF> SupportIFList
        {
            // The as cast gives null when the stored value is null or is not a List<SupportIF>.
            get => GetValue(SupportIFListProperty) as List<SupportIF>;
            set => SetValue(SupportIFListProperty, value);
        }

        #region DependencyProperty 宣言
        /// <summary>
        /// This property stores the property of supported interface data list.
        /// </summary>
        public static readonly DependencyProperty SupportIFListProperty = RegisterDependency<List<SupportIF>>("SupportIFList");
        /// <summary>
        /// Helper function to register dependency property.
        /// </summary>
        /// <param name="propertyName">The property name.
        ///</param>
        /// <returns>The dependency property.
        ///</returns> 
        static DependencyProperty RegisterDependency<T>(string propertyName)
        {
            // Only SupportIFList gets the change callback; any other name would be registered with
            // default(T) and no callback.
            if(propertyName == "SupportIFList")
            {
                return DependencyProperty.Register(propertyName, typeof(T), typeof(UsSelectIFForUniqueProductsView), new FrameworkPropertyMetadata(null, OnDependencyPropertyChanged));
            }

            return DependencyProperty.Register(propertyName, typeof(T), typeof(UsSelectIFForUniqueProductsView), new FrameworkPropertyMetadata(default(T)));
        }

        static void OnDependencyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var view = obj as UsSelectIFForUniqueProductsView;
            if(view != null && e.Property.Name == "SupportIFList")
            {
                // A null list leaves the panel as it is and adds no controls.
                if (view.SupportIFList == null)
                {
                    return;
                }

                // Controls are appended after any children already there, in list order, so a
                // three-item list adds three controls.
                for(int i = 0;i< view.SupportIFList.Count;i++)
                {
                    view.stackPanel.Children.Add(new UsSelectIFControl(view.SupportIFList[i]));
                }
            }
        }
        #endregion
    }
}
