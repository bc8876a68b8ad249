/*
 * Backs the main window with a Main model: it builds the risk multiplier choices, turns button
 * clicks into flips of model flags or into events such as FullRefresh and ApplyAllocationChanges
 * for a listener to handle, and takes in allocation and order rows from outside. Each allocation
 * row added through AddAllocationDataItems is watched. Any change to its selection, activity or
 * enabled state reruns SetAllocationSelected, which rebuilds the selected-row list and the summary
 * flags behind the select-all and activate-all controls. Bulk actions work on that selected list,
 * and refused disables show one shared dialog instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.ComponentModel;
using TranslateMe;
using MaterialDesignThemes.Wpf;


using Elviria.Models;
using Elviria.Resources;
using static Elviria.Resources.Utils;
using Elviria.Views;

namespace Elviria.ViewModels
{
    public class Main_ViewModel
    {
        //reference to dialog for DisabledFullExclusionDialogue
        Dialog_Ok_UserControl DisabledFullExclusionDialogue;

        //Handle the Main View model instance
        public Main Main_M { get; set; }
        /// <summary>
        /// Forwards the Main model's error text with this view model as sender.
        /// </summary>
        public event SingleStringEventHandler NotifyError;
        /// <summary>
        /// Raised with the Order text of the master order whenever the selection becomes non-null.
        /// </summary>
        public event SingleStringEventHandler MasterOrderSelected;
      
        /// <summary>
        /// While true, DataItem_PropertyChanged skips SetAllocationSelected, so row changes leave
        /// the selected list and summary flags as they were until the next rescan.
        /// </summary>
        public bool ignorePropertyChanged = false;
        /// <summary>
        /// Public, and true only while SetAllocationSelected, called without a forced value, writes
        /// Main_M.AllChecked; at every other time it is false.
        /// </summary>
        public bool ignoreAllChecked = false;

        //Forward errors raised by the Main model
        private void NotifyErrorNow(Object sender, SingleStringEventArgs args)
        {
            if (NotifyError != null)
            {
                NotifyError(this, new SingleStringEventArgs(args.str));
            }
        }

        public Main_ViewModel()
        {
            Logger.Log.Trace("Entering...");

            try
            {
                Main_M = new Main();
                Main_M.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Main_M_PropertyChanged);
                Main_M.ActivateAllToggle += Main_M_ActivateAllToggle;
                Main_M.NotifyError += new SingleStringEventHandler(NotifyErrorNow);
                
                //Populate master column risk multipliers
                for (double i = 1; i < 50.1; i+=0.1)
                {
                    // Stepping a double by 0.1 builds up binary error (1.1 plus 0.1 gives
                    // 1.2000000000000002), so each value is rounded to one decimal before it
                    // becomes text. The list starts at "1" and goes up in tenths.
                    Main_M.RiskMultipliers.Add(Math.Round(i, 1).ToString());
                }

                // The master column popup starts closed; CloseMasterColumnsAction then flips it.
                Main_M.Popup_IsOpen_MasterColumns = false;
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }

        private void Main_M_ActivateAllToggle(object sender, EventArgs e)
        {
            try
            {
                // The desired bool state travels as the event's sender, not in the args; a sender
                // of any other type is ignored.
                if (sender is bool)
                {
                    bool forceActive = (bool)sender;
                    if (Main_M.SelectedAllocationDataItems.Count>0)
                    {
                        foreach (AllocationDataItem item in Main_M.SelectedAllocationDataItems)
                        {
                            // Only selected rows that are both enabled and allowed to change
                            // activity are set; the other rows keep their Active value.
                            if (item.Enabled && item.ActiveEnabled)
                            {
                                item.Active = forceActive;
                            }
                        }
                    }                    
                }
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }

        private void Main_M_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                // Only SelectedMasterOrderData is handled; other model properties are ignored.
                if (e.PropertyName.Equals("SelectedMasterOrderData"))
                {
                    //update UI for navigation buttons, MAM state etc
                    if (Main_M.SelectedMasterOrderData == null)
                    {
                        // A cleared selection sets NoMasterSelected and does not raise
                        // MasterOrderSelected.
                        Main_M.NoMasterSelected = true;
                    }
                    else
                    {
                        Main_M.NoMasterSelected = false;
                        if (MasterOrderSelected != null)
                        {
                            MasterOrderSelected(this, new SingleStringEventArgs(Main_M.SelectedMasterOrderData.Order));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }

        //commands
        #region EnableCommand
        public ICommand EnableCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(EnableAction));
            }
        }
        public void EnableAction(object obj)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                // Any parameter that is not an AllocationDataItem, null included, is ignored.
                if (obj is AllocationDataItem)
                {
                    // Only a switch from enabled to disabled can be refused, and only for a row
                    // whose ShowFullExclusionType is false and whose ExclusionTypeServer differs
                    // from 1. A refused row keeps its state and the dialog is shown instead;
                    // enabling is never blocked.
                    AllocationDataItem item = obj as AllocationDataItem;

                    //check show full exclusion warning suppression flag and don't send command if enabled(was disabled)
                    if (!item.ShowFullExclusionType && item.Enabled && item.ExclusionTypeServer != 1)
                    {
                        ShowDialogMessage();
                       
                    }
                    else
                    {
                        //Switch enabled state on all related to this config item
                        item.Enabled = !item.Enabled;
                    }
                }
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }

        /// <summary>
        /// The dialog is created on first use and the same instance is reused, with its title and
        /// message rewritten on every call.
        /// </summary>
        private void ShowDialogMessage()
        {
            if (DisabledFullExclusionDialogue == null)
            {
                DisabledFullExclusionDialogue = new Dialog_Ok_UserControl();
            }

            DisabledFullExclusionDialogue.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.Title = TM.Tr("PLE9", "Please Confirm");
            DisabledFullExclusionDialogue.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.Message = TM.Tr("DIS2", "Disabling accounts is restricted in the MAM configuration.Accounts can only be made Inactive");
            // A dialog that already has focus is not shown again. DialogHost.Show returns a task
            // that is not awaited here, so the caller goes on without waiting for the user to
            // close the dialog. "MainDialogHost" must match the identifier of a DialogHost in the
            // view.
            if (!DisabledFullExclusionDialogue.IsFocused)
            {
                DialogHost.Show(DisabledFullExclusionDialogue, "MainDialogHost");
            }
        }

        #endregion


        #region CloseMasterColumnsCommand
        public ICommand CloseMasterColumnsCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(CloseMasterColumnsAction));
            }
        }

        public void CloseMasterColumnsAction(object obj)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                // Each call flips the flag, so the same command both opens and closes the popup.
                Main_M.Popup_IsOpen_MasterColumns = !Main_M.Popup_IsOpen_MasterColumns;
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }
        #endregion

        #region ResetZoomCommand
        public ICommand ResetZoomCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(ResetZoomAction));
            }
        }

        public void ResetZoomAction(object obj)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                // Sets an absolute zoom rather than stepping it, so clicks after the first change
                // nothing.
                Main_M.Zoom = 1.0;
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }
        #endregion



        //functional
        public void CheckBalances()
        {
            Logger.Log.Trace("Entering...");

            try
            {
                // Both flags use exact inequality, so any difference at all between the master
                // balance and the sub-account sum, or the active balance, sets the matching flag.
                // The flags are only as current as the last call.
                Main_M.BalanceMismatch = Main_M.MasterBalance != Main_M.SumOfSubAccountBalances;
                Main_M.ActiveBalanceMismatch = Main_M.MasterBalance != Main_M.ActiveBalance;
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }

        //commands
        #region ShowHideAllocationGridCommand
        public ICommand ShowHideAllocationGridCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(ShowHideAllocationGridAction));
            }
        }

        public void ShowHideAllocationGridAction(object obj)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                // The grid commands each flip one expansion flag; a second call restores the
                // earlier state.
                Main_M.AllocationIsExpanded = !Main_M.AllocationIsExpanded;
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }
        #endregion


        #region ShowHideMasterGridCommand
        public ICommand ShowHideMasterGridCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(ShowHideMasterGridAction));
            }
        }

        public void ShowHideMasterGridAction(object obj)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                Main_M.MasterIsExpanded = !Main_M.MasterIsExpanded;
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }
        #endregion


        #region ShowHideSubGridCommand
        public ICommand ShowHideSubGridCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(ShowHideSubGridAction));
            }
        }

        public void ShowHideSubGridAction(object obj)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                Main_M.SubIsExpanded = !Main_M.SubIsExpanded;
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }
        #endregion

        #region MasterOrdersRefreshCommand
        public ICommand MasterOrdersRefreshCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(MasterOrdersRefreshAction));
            }
        }

        /// <summary>
        /// These events, like FullRefresh, DemoButton and SelectAllAllocations, are raised with
        /// null EventArgs, so handlers must not read the args. With no subscriber, the matching
        /// button does nothing.
        /// </summary>
        public event EventHandler RefreshAllocationTable;
        public event EventHandler RefreshMasterOrdersTable;
        public event EventHandler ApplyAllocationChanges;
        public void MasterOrdersRefreshAction(object obj)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                if (RefreshMasterOrdersTable != null)
                {
                    RefreshMasterOrdersTable(this, null);
                }
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }
        #endregion


        #region DemoCommand

        public event EventHandler FullRefresh;
        public event EventHandler DemoButton;
        public ICommand DemoCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(DemoAction));
            }
        }

        public void DemoAction(object obj)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                if (DemoButton != null)
                {
                    DemoButton(this, null);
                }
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }
        #endregion

        #region FullRefreshCommand
        public ICommand FullRefreshCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(FullRefreshAction));
            }
        }

        public void FullRefreshAction(object obj)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                if (FullRefresh != null)
                {
                    FullRefresh(this, null);
                }
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }
        #endregion

        #region AllocationsColumnConfigCommand
        public ICommand AllocationsColumnConfigCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(AllocationsColumnConfigAction));
            }
        }

        public void AllocationsColumnConfigAction(object obj)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                Main_M.AllocationsColumnConfigIsOpen = !Main_M.AllocationsColumnConfigIsOpen;
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }
        #endregion

        #region AllocationsRefreshCommand
        public ICommand AllocationsRefreshCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(AllocationsRefreshAction));
            }
        }

        public void AllocationsRefreshAction(object obj)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                if (RefreshAllocationTable != null)
                {
                    RefreshAllocationTable(this, null);
                }                    
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }
        #endregion

        #region IsSelectedChanged
        public event EventHandler SelectAllAllocations;
        public ICommand SelectAllAllocationsCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(SelectAllAllocationsAction));
            }
        }

        public void SelectAllAllocationsAction(object obj)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                if (SelectAllAllocations!=null)
                {
                    SelectAllAllocations(this, null);
                }  
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }
        #endregion


        #region AllocationsApplyChangesCommand
        public ICommand AllocationsApplyChangesCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(AllocationsApplyChangesAction));
            }
        }

        public void AllocationsApplyChangesAction(object obj)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                if (ApplyAllocationChanges != null)
                {
                    ApplyAllocationChanges(this, null);
                }
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }
        #endregion

        #region AllocationsActivateAllCommand
        public ICommand AllocationsActivateAllCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(AllocationsActivateAllAction));
            }
        }

        /// <summary>
        /// Sets Active on every selected row that is enabled, checking Enabled alone. The toggle
        /// path in Main_M_ActivateAllToggle also requires ActiveEnabled and can deactivate rows as
        /// well.
        /// </summary>
        public void AllocationsActivateAllAction(object obj)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                if (Main_M.SelectedAllocationDataItems.Count > 0)
                {
                    foreach (AllocationDataItem item in Main_M.SelectedAllocationDataItems)
                    {
                        if (item.Enabled)
                        {
                            item.Active = true;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }
        #endregion

        #region AllocationsEnableAllCommand
        public ICommand AllocationsEnableAllCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(AllocationsEnableAllAction));
            }
        }

        /// <summary>
        /// The new state is the inverse of the first selected row's state, and every selected row
        /// is set to it rather than each being flipped. For example, with rows [enabled, disabled]
        /// selected, newstate is false and both end disabled, apart from refused rows.
        /// </summary>
        public void AllocationsEnableAllAction(object obj)
        {
            Logger.Log.Trace("Entering...");

            //Force only one warning dialog
            bool WarningDialogShown = false;

            try
            {
                if (Main_M.SelectedAllocationDataItems.Count > 0)
                {
                    //invert the enabled state
                    bool newstate =!Main_M.SelectedAllocationDataItems[0].Enabled;
                    foreach (AllocationDataItem item in Main_M.SelectedAllocationDataItems)
                    {
                        //intercept any that are disabling/deactivating Full Exclusions and show message overlay
                        //between enabling/disabling, CAN and STANDARD are both ok, FULL is not OK
                        //Check item is for Full and trying to Disable but always allow enable
                        if (!item.ShowFullExclusionType && !newstate && item.ExclusionTypeServer != 1)
                        {
                            // A refused row keeps its state; the flag limits the dialog to one
                            // showing per click, however many rows are refused.
                            if (!WarningDialogShown)
                            {
                                WarningDialogShown = true;
                                ShowDialogMessage();
                            }                              
                        }
                        else
                        {
                            // Each write may raise the row's PropertyChanged and so start a full
                            // rescan through DataItem_PropertyChanged unless ignorePropertyChanged
                            // is set.
                            item.Enabled = newstate;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }
        #endregion

        #region MasterOrdersColumnConfigCommand
        public ICommand MasterOrdersColumnConfigCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(MasterOrdersColumnConfigAction));
            }
        }

        public void MasterOrdersColumnConfigAction(object obj)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                Main_M.MasterOrdersColumnConfigIsOpen = !Main_M.MasterOrdersColumnConfigIsOpen;
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }
        #endregion

        #region SubOrdersColumnConfigCommand
        public ICommand SubOrdersColumnConfigCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(SubOrdersColumnConfigAction));
            }
        }

        public void SubOrdersColumnConfigAction(object obj)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                Main_M.SubOrdersColumnConfigIsOpen = !Main_M.SubOrdersColumnConfigIsOpen;
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }
        #endregion
        
        //network 
        public void AddAllocationDataItems(List<AllocationDataItem> dataItems)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                // Each row is subscribed before it joins AllocationData, so its changes from then
                // on update the selection summary. No rescan runs here; the flags stay as they
                // were until a row changes or SetAllocationSelected is called.
                foreach (AllocationDataItem item in dataItems)
                {
                    item.PropertyChanged += DataItem_PropertyChanged;
                    Main_M.AllocationData.Add(item);
                }
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }

        private void DataItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e!=null)
            {
                // Only these three properties affect the selected list and summary flags; other
                // row changes cause no rescan, and null args are ignored.
                if (e.PropertyName.Equals("IsSelected") || e.PropertyName.Equals("Active") || e.PropertyName.Equals("Enabled"))
                {
                    if (!ignorePropertyChanged)
                    {
                        SetAllocationSelected(null);
                    }
                }
            }            
        }

        /// <summary>
        /// Rescans every allocation row to rebuild SelectedAllocationDataItems and the summary
        /// flags. A forceValue of true or false first sets IsSelected on every row, for select-all
        /// or clear-all; null keeps each row's own selection. If rows raise PropertyChanged for
        /// IsSelected, each forced write re-enters this method through DataItem_PropertyChanged
        /// unless ignorePropertyChanged is true.
        /// </summary>
        public void SetAllocationSelected(bool? forceValue)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                // A fresh list is assigned rather than the old one being cleared, so a loop
                // already walking the old list, such as in Main_M_ActivateAllToggle, is not
                // changed by a rescan that its row updates trigger.
                Main_M.SelectedAllocationDataItems = new List<AllocationDataItem>();

                // Each flag starts true and is ANDed once per qualifying row, so a flag stays true
                // when no row qualifies. With no rows at all, every flag ends true; with rows but
                // none selected, every flag except all_checked ends true.
                bool all_active = true;
                bool all_inactive = true;
                bool check_all_inactive = true;
                bool all_active_disabled = true;
                bool all_checked = true;

                foreach (AllocationDataItem item in Main_M.AllocationData)
                {
                    if (forceValue != null)
                    {
                        item.IsSelected = (bool)forceValue;
                    }

                    // all_checked covers every row, selected or not, so it is true only when each
                    // row is selected or there are no rows.
                    all_checked = all_checked && item.IsSelected;

                    if (item.IsSelected)
                    {
                        Main_M.SelectedAllocationDataItems.Add(item);
                        // Among selected rows, all_active_disabled and check_all_inactive both
                        // stay true only when no row has ActiveEnabled. all_active tracks whether
                        // every ActiveEnabled row is Active, and all_inactive tracks whether every
                        // row without ActiveEnabled is Active.
                        all_active_disabled = all_active_disabled && !item.ActiveEnabled;
                        check_all_inactive = check_all_inactive && !item.ActiveEnabled;
                        
                        if (item.ActiveEnabled)
                        {
                            all_active = all_active && item.Active;
                        }
                        else
                        {
                            all_inactive = all_inactive && item.Active;
                        }
                    }
                }

                // if all are inactivated, pretend they are all active to make one click reactive 
                if (check_all_inactive)
                {
                    // When no selected row has ActiveEnabled, all_active takes the value of
                    // all_inactive. For example, two selected rows, neither ActiveEnabled and both
                    // Active, give ActivateAll true; one ActiveEnabled row that is not Active
                    // makes check_all_inactive false and ActivateAll false.
                    all_active = all_inactive;
                }
                // ignoreAllChecked brackets only the AllChecked write, and only for an unforced
                // rescan; a forced call leaves it false.
                if (forceValue == null)
                    ignoreAllChecked = true;

                Main_M.AllChecked = all_checked;

                // return to false if they want to us it again 
                if (forceValue == null)
                    ignoreAllChecked = false;


                // IgnoreActivate is held true across both activate-all writes and cleared
                // afterwards.
                Main_M.IgnoreActivate = true;
                Main_M.ActivateAll = all_active;
                // The activate-all control is enabled when at least one selected row has
                // ActiveEnabled.
                Main_M.EnableActivateAll = (!all_active_disabled);
                Main_M.IgnoreActivate = false;


                // True only for two or more selected rows; a single selection does not count as
                // multi-selected.
                Main_M.AllocationMultiSelected = Main_M.SelectedAllocationDataItems.Count > 1;
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }

        /// <summary>
        /// Rows are appended after the existing ones and, unlike allocation rows, get no
        /// PropertyChanged subscription.
        /// </summary>
        public void AddMasterOrderDataItems(List<OrderDataItem> dataItems)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                foreach (OrderDataItem item in dataItems)
                {
                    Main_M.MasterOrderData.Add(item);
                }
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }

        public void AddSubOrderDataItems(OrderDataItem masterOrder, List<OrderDataItem> dataItems)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                // A null master order drops the rows without any error; otherwise they are
                // appended to that order's own SubOrderData, not to a collection on the model.
                if (masterOrder != null)
                {
                    foreach (OrderDataItem item in dataItems)
                    {
                        masterOrder.SubOrderData.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                Main_M.LogError(ex);
            }
        }
    }
}
