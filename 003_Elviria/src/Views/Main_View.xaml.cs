/*
 * Code-behind for the main panel; it binds a new Main_ViewModel and handles work that touches the
 * grids directly. The view model raises SelectAllAllocations to select every row in both
 * allocation grids. ClearDataGridSorting removes the sort order from four grids, and Loaded raises
 * UpdateLanguage for subscribers. The allocation checkbox handlers call SetAllocationSelected
 * while ignorePropertyChanged is set.
 */
using Elviria.ViewModels;
using MaterialDesignThemes.Wpf;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Elviria.Resources;
using Elviria.Models;
using static Elviria.Resources.Logger;
using QuasaVo.MT5CommonAPI;

namespace Elviria.Views
{
    /// <summary>
    /// Interaction logic for main_view.xaml
    /// </summary>
    public partial class Main_View : UserControl
    {
        public Main_ViewModel Main_VM { get; set; } = new Main_ViewModel();

        public Main_View()
        {
            InitializeComponent();
            Main_VM.SelectAllAllocations += Main_VM_SelectAllAllocations;
            this.DataContext = Main_VM;
        }

        private void Main_VM_SelectAllAllocations(object sender, EventArgs e)
        {
            AllocationsDataGrid.SelectAll();
            // Both the standard and the MT5 allocation grids are selected on every raise.
            AllocationsDataGridMT5.SelectAll();
        }

        public void ClearDataGridSorting()
        {
            Log.Trace("Entering...");
            try
            {
                // Each grid is reset the same way. Clearing the default view's SortDescriptions
                // returns the rows to source order, and setting each column's SortDirection to
                // null removes the sort arrows. A grid with a null ItemsSource yields a null view
                // and is skipped.
                ICollectionView dataView = CollectionViewSource.GetDefaultView(AllocationsDataGrid.ItemsSource);
                if (dataView != null)
                {
                    dataView.SortDescriptions.Clear();
                    foreach (DataGridColumn dataGridColumn in AllocationsDataGrid.Columns)
                        dataGridColumn.SortDirection = null;
                }
                dataView = CollectionViewSource.GetDefaultView(AllocationsDataGridMT5.ItemsSource);
                if (dataView != null)
                {
                    dataView.SortDescriptions.Clear();
                    foreach (DataGridColumn dataGridColumn in AllocationsDataGridMT5.Columns)
                        dataGridColumn.SortDirection = null;
                }
                dataView = CollectionViewSource.GetDefaultView(MasterOrdersDataGrid.ItemsSource);
                if (dataView != null)
                {
                    dataView.SortDescriptions.Clear();
                    foreach (DataGridColumn dataGridColumn in MasterOrdersDataGrid.Columns)
                        dataGridColumn.SortDirection = null;
                }
                dataView = CollectionViewSource.GetDefaultView(SubOrdersDataGrid.ItemsSource);
                if (dataView != null)
                {
                    dataView.SortDescriptions.Clear();
                    foreach (DataGridColumn dataGridColumn in SubOrdersDataGrid.Columns)
                        dataGridColumn.SortDirection = null;
                }
            }
            catch (Exception e)
            {
                Main_VM.Main_M.LogError(e);
            }
        }

        private void PopupBox_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Resets Handled so the mouse-up keeps routing to the popup and its content.
            e.Handled = false;
        }

        public event EventHandler UpdateLanguage;
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Raised with null event args; subscribers receive this control as the sender.
            UpdateLanguage?.Invoke(this, null);
        }



        #region DataGrid
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // ignorePropertyChanged stays true only while SetAllocationSelected runs, so the view
            // model's property-change handling is suppressed during the bulk update and resumes
            // afterwards.
            Main_VM.ignorePropertyChanged = true;
            Main_VM.SetAllocationSelected(true);
            Main_VM.ignorePropertyChanged = false;
        }
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking skips the bulk deselect while ignoreAllChecked is set, whereas checking
            // always applies.
            if (Main_VM.ignoreAllChecked == false)
            {
                Main_VM.ignorePropertyChanged = true;
                Main_VM.SetAllocationSelected(false);
                Main_VM.ignorePropertyChanged = false;
            }
        }
        #endregion
    }
}
