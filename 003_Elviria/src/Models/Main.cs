/*
 * Holds the state of one screen as properties: collections of allocation and order rows, account
 * summary text, allocation-rule flags, panel and per-column flags, zoom, theme and selection
 * state. Every setter passes its backing field, the new value and the result of
 * RaisePropertyChanged() to MutateVerbose, so all changes take that one path. No property is
 * computed from another, so related values such as the balance strings and the mismatch flags must
 * be kept in step by whoever assigns them. The only behaviour beyond storage is the ActivateAll
 * setter, which raises ActivateAllToggle unless IgnoreActivate is true at that moment.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Elviria.Resources;

namespace Elviria.Models
{
    public class Main : Base_Model
    {
        /// <summary>
        /// Created with the object, so readers find an empty collection rather than null. Adding,
        /// removing or clearing rows uses the collection's own CollectionChanged and never runs the
        /// setter below. Only assigning a whole new collection goes through MutateVerbose, and code
        /// still holding the old instance keeps working on the old rows.
        /// </summary>
        private ObservableCollection<AllocationDataItem> _AllocationData = new ObservableCollection<AllocationDataItem>();
        public ObservableCollection<AllocationDataItem> AllocationData
        {
            get { return _AllocationData; }
            // Every setter in this class follows this shape. The field is passed by ref so
            // MutateVerbose can store into it. RaisePropertyChanged() is an argument, so it is
            // evaluated on each assignment before MutateVerbose runs. Writing the underscore field
            // directly skips both calls.
            set { this.MutateVerbose(ref _AllocationData, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Same lifetime rules as AllocationData: mutating the rows bypasses the setter, and
        /// replacing the instance goes through MutateVerbose.
        /// </summary>
        private ObservableCollection<OrderDataItem> _MasterOrderData = new ObservableCollection<OrderDataItem>();
        public ObservableCollection<OrderDataItem> MasterOrderData
        {
            get { return _MasterOrderData; }
            set { this.MutateVerbose(ref _MasterOrderData, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Has no initializer, so it is null until something assigns it. Code reading it must
        /// handle null. NoMasterSelected is a separate field and does not follow this value.
        /// </summary>
        private OrderDataItem _SelectedMasterOrderData;
        public OrderDataItem SelectedMasterOrderData
        {
            get { return _SelectedMasterOrderData; }
            set { this.MutateVerbose(ref _SelectedMasterOrderData, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Multipliers are kept as text. Nothing here parses or validates them, so any numeric use
        /// needs a conversion by the reader.
        /// </summary>
        private ObservableCollection<string> _RiskMultipliers = new ObservableCollection<string>();
        public ObservableCollection<string> RiskMultipliers
        {
            get { return _RiskMultipliers; }
            set { this.MutateVerbose(ref _RiskMultipliers, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Starts closed (false) and changes only when something assigns it.
        /// </summary>
        private bool _Popup_IsOpen_MasterColumns = false;
        public bool Popup_IsOpen_MasterColumns
        {
            get { return _Popup_IsOpen_MasterColumns; }
            set { this.MutateVerbose(ref _Popup_IsOpen_MasterColumns, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Starts true, unlike most flags in this class, which start false.
        /// </summary>
        private bool _ClientGroupVisible = true;
        public bool ClientGroupVisible
        {
            get { return _ClientGroupVisible; }
            set { this.MutateVerbose(ref _ClientGroupVisible, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Login, UserName, DepositCurrency and ClientGroup start as empty strings and hold
        /// whatever text is assigned. No formatting or trimming happens here.
        /// </summary>
        private string _Login = "";
        public string Login
        {
            get { return _Login; }
            set { this.MutateVerbose(ref _Login, value, RaisePropertyChanged()); }
        }
        private string _UserName = "";
        public string UserName
        {
            get { return _UserName; }
            set { this.MutateVerbose(ref _UserName, value, RaisePropertyChanged()); }
        }
        private string _DepositCurrency = "";
        public string DepositCurrency
        {
            get { return _DepositCurrency; }
            set { this.MutateVerbose(ref _DepositCurrency, value, RaisePropertyChanged()); }
        }
        private string _ClientGroup = "";
        public string ClientGroup
        {
            get { return _ClientGroup; }
            set { this.MutateVerbose(ref _ClientGroup, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Client totals are strings, not numbers. Any arithmetic on them needs parsing by the
        /// caller, and non-numeric text is stored without complaint.
        /// </summary>
        private string _ActiveClients = "";
        public string ActiveClients
        {
            get { return _ActiveClients; }
            set { this.MutateVerbose(ref _ActiveClients, value, RaisePropertyChanged()); }
        }
        private string _InactiveClients = "";
        public string InactiveClients
        {
            get { return _InactiveClients; }
            set { this.MutateVerbose(ref _InactiveClients, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Holds the rule as text only. The seven RuleIs flags further down are not derived from
        /// it, so setting this string alone leaves them unchanged.
        /// </summary>
        private string _AllocationRule = "";
        public string AllocationRule
        {
            get { return _AllocationRule; }
            set { this.MutateVerbose(ref _AllocationRule, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Balance figures are stored as display text. The class never compares them or converts
        /// them to numbers.
        /// </summary>
        private string _MasterBalance = "";
        public string MasterBalance
        {
            get { return _MasterBalance; }
            set { this.MutateVerbose(ref _MasterBalance, value, RaisePropertyChanged()); }
        }
        private string _ActiveBalance = "";
        public string ActiveBalance
        {
            get { return _ActiveBalance; }
            set { this.MutateVerbose(ref _ActiveBalance, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Stored independently of MasterBalance. Nothing here adds anything up: the assigned text
        /// is kept exactly as given.
        /// </summary>
        private string _SumOfSubAccountBalances = "";
        public string SumOfSubAccountBalances
        {
            get { return _SumOfSubAccountBalances; }
            set { this.MutateVerbose(ref _SumOfSubAccountBalances, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Not computed from the balance strings. For example, MasterBalance "1000" and
        /// SumOfSubAccountBalances "950" leave this false until code assigns true, so it must be
        /// updated whenever either string changes.
        /// </summary>
        private bool _BalanceMismatch = false;
        public bool BalanceMismatch
        {
            get { return _BalanceMismatch; }
            set { this.MutateVerbose(ref _BalanceMismatch, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Pairs with ActiveBalance the same way BalanceMismatch pairs with the other balances. It
        /// stays false until explicitly assigned.
        /// </summary>
        private bool _ActiveBalanceMismatch = false;
        public bool ActiveBalanceMismatch
        {
            get { return _ActiveBalanceMismatch; }
            set { this.MutateVerbose(ref _ActiveBalanceMismatch, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Uses the WPF Visibility enum and starts Hidden. Hidden keeps the element's layout space,
        /// while Collapsed would remove it, so switching to Collapsed changes layout as well as
        /// appearance.
        /// </summary>
        private Visibility _DemoVisible = Visibility.Hidden;
        public Visibility DemoVisible
        {
            get { return _DemoVisible; }
            set { this.MutateVerbose(ref _DemoVisible, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Starts true. No member here turns it off during the *Updating flags; that link, if any,
        /// is up to the caller.
        /// </summary>
        private bool _RefreshIsEnabled = true;
        public bool RefreshIsEnabled
        {
            get { return _RefreshIsEnabled; }
            set { this.MutateVerbose(ref _RefreshIsEnabled, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Starts false. It is independent of the thirteen allocation column flags that follow.
        /// </summary>
        private bool _AllocationsColumnConfigIsOpen = false;
        public bool AllocationsColumnConfigIsOpen
        {
            get { return _AllocationsColumnConfigIsOpen; }
            set { this.MutateVerbose(ref _AllocationsColumnConfigIsOpen, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// First of thirteen allocation column flags, running from Login through FreeMargin. Each
        /// has its own field, and each starts true. Changing one never touches another, and no
        /// member resets the group together.
        /// </summary>
        private bool _AllocationsTable_ColumnIsVisible_Login = true;
        public bool AllocationsTable_ColumnIsVisible_Login
        {
            get { return _AllocationsTable_ColumnIsVisible_Login; }
            set { this.MutateVerbose(ref _AllocationsTable_ColumnIsVisible_Login, value, RaisePropertyChanged()); }
        }
        private bool _AllocationsTable_ColumnIsVisible_ExclusionType = true;
        public bool AllocationsTable_ColumnIsVisible_ExclusionType
        {
            get { return _AllocationsTable_ColumnIsVisible_ExclusionType; }
            set { this.MutateVerbose(ref _AllocationsTable_ColumnIsVisible_ExclusionType, value, RaisePropertyChanged()); }
        }
        private bool _AllocationsTable_ColumnIsVisible_RiskMultiplier = true;
        public bool AllocationsTable_ColumnIsVisible_RiskMultiplier
        {
            get { return _AllocationsTable_ColumnIsVisible_RiskMultiplier; }
            set { this.MutateVerbose(ref _AllocationsTable_ColumnIsVisible_RiskMultiplier, value, RaisePropertyChanged()); }
        }
        private bool _AllocationsTable_ColumnIsVisible_Active = true;
        public bool AllocationsTable_ColumnIsVisible_Active
        {
            get { return _AllocationsTable_ColumnIsVisible_Active; }
            set { this.MutateVerbose(ref _AllocationsTable_ColumnIsVisible_Active, value, RaisePropertyChanged()); }
        }
        private bool _AllocationsTable_ColumnIsVisible_Enabled = true;
        public bool AllocationsTable_ColumnIsVisible_Enabled
        {
            get { return _AllocationsTable_ColumnIsVisible_Enabled; }
            set { this.MutateVerbose(ref _AllocationsTable_ColumnIsVisible_Enabled, value, RaisePropertyChanged()); }
        }
        private bool _AllocationsTable_ColumnIsVisible_Name = true;
        public bool AllocationsTable_ColumnIsVisible_Name
        {
            get { return _AllocationsTable_ColumnIsVisible_Name; }
            set { this.MutateVerbose(ref _AllocationsTable_ColumnIsVisible_Name, value, RaisePropertyChanged()); }
        }
        private bool _AllocationsTable_ColumnIsVisible_Group = true;
        public bool AllocationsTable_ColumnIsVisible_Group
        {
            get { return _AllocationsTable_ColumnIsVisible_Group; }
            set { this.MutateVerbose(ref _AllocationsTable_ColumnIsVisible_Group, value, RaisePropertyChanged()); }
        }
        private bool _AllocationsTable_ColumnIsVisible_Leverage = true;
        public bool AllocationsTable_ColumnIsVisible_Leverage
        {
            get { return _AllocationsTable_ColumnIsVisible_Leverage; }
            set { this.MutateVerbose(ref _AllocationsTable_ColumnIsVisible_Leverage, value, RaisePropertyChanged()); }
        }
        private bool _AllocationsTable_ColumnIsVisible_LotFactor = true;
        public bool AllocationsTable_ColumnIsVisible_LotFactor
        {
            get { return _AllocationsTable_ColumnIsVisible_LotFactor; }
            set { this.MutateVerbose(ref _AllocationsTable_ColumnIsVisible_LotFactor, value, RaisePropertyChanged()); }
        }
        private bool _AllocationsTable_ColumnIsVisible_Balance = true;
        public bool AllocationsTable_ColumnIsVisible_Balance
        {
            get { return _AllocationsTable_ColumnIsVisible_Balance; }
            set { this.MutateVerbose(ref _AllocationsTable_ColumnIsVisible_Balance, value, RaisePropertyChanged()); }
        }
        private bool _AllocationsTable_ColumnIsVisible_Equity = true;
        public bool AllocationsTable_ColumnIsVisible_Equity
        {
            get { return _AllocationsTable_ColumnIsVisible_Equity; }
            set { this.MutateVerbose(ref _AllocationsTable_ColumnIsVisible_Equity, value, RaisePropertyChanged()); }
        }
        private bool _AllocationsTable_ColumnIsVisible_Margin = true;
        public bool AllocationsTable_ColumnIsVisible_Margin
        {
            get { return _AllocationsTable_ColumnIsVisible_Margin; }
            set { this.MutateVerbose(ref _AllocationsTable_ColumnIsVisible_Margin, value, RaisePropertyChanged()); }
        }
        private bool _AllocationsTable_ColumnIsVisible_FreeMargin = true;
        public bool AllocationsTable_ColumnIsVisible_FreeMargin
        {
            get { return _AllocationsTable_ColumnIsVisible_FreeMargin; }
            set { this.MutateVerbose(ref _AllocationsTable_ColumnIsVisible_FreeMargin, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Starts false. It is independent of the twelve master-order column flags below.
        /// </summary>
        private bool _MasterOrdersColumnConfigIsOpen = false;
        public bool MasterOrdersColumnConfigIsOpen
        {
            get { return _MasterOrdersColumnConfigIsOpen; }
            set { this.MutateVerbose(ref _MasterOrdersColumnConfigIsOpen, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// First of twelve master-order column flags, running from Order through Profit. All start
        /// true and are stored separately.
        /// </summary>
        private bool _MasterOrdersTable_ColumnIsVisible_Order = true;
        public bool MasterOrdersTable_ColumnIsVisible_Order
        {
            get { return _MasterOrdersTable_ColumnIsVisible_Order; }
            set { this.MutateVerbose(ref _MasterOrdersTable_ColumnIsVisible_Order, value, RaisePropertyChanged()); }
        }
        private bool _MasterOrdersTable_ColumnIsVisible_Login = true;
        public bool MasterOrdersTable_ColumnIsVisible_Login
        {
            get { return _MasterOrdersTable_ColumnIsVisible_Login; }
            set { this.MutateVerbose(ref _MasterOrdersTable_ColumnIsVisible_Login, value, RaisePropertyChanged()); }
        }
        private bool _MasterOrdersTable_ColumnIsVisible_Symbol = true;
        public bool MasterOrdersTable_ColumnIsVisible_Symbol
        {
            get { return _MasterOrdersTable_ColumnIsVisible_Symbol; }
            set { this.MutateVerbose(ref _MasterOrdersTable_ColumnIsVisible_Symbol, value, RaisePropertyChanged()); }
        }
        private bool _MasterOrdersTable_ColumnIsVisible_Type = true;
        public bool MasterOrdersTable_ColumnIsVisible_Type
        {
            get { return _MasterOrdersTable_ColumnIsVisible_Type; }
            set { this.MutateVerbose(ref _MasterOrdersTable_ColumnIsVisible_Type, value, RaisePropertyChanged()); }
        }
        private bool _MasterOrdersTable_ColumnIsVisible_Volume = true;
        public bool MasterOrdersTable_ColumnIsVisible_Volume
        {
            get { return _MasterOrdersTable_ColumnIsVisible_Volume; }
            set { this.MutateVerbose(ref _MasterOrdersTable_ColumnIsVisible_Volume, value, RaisePropertyChanged()); }
        }
        private bool _MasterOrdersTable_ColumnIsVisible_OpenTime = true;
        public bool MasterOrdersTable_ColumnIsVisible_OpenTime
        {
            get { return _MasterOrdersTable_ColumnIsVisible_OpenTime; }
            set { this.MutateVerbose(ref _MasterOrdersTable_ColumnIsVisible_OpenTime, value, RaisePropertyChanged()); }
        }
        private bool _MasterOrdersTable_ColumnIsVisible_OpenPrice = true;
        public bool MasterOrdersTable_ColumnIsVisible_OpenPrice
        {
            get { return _MasterOrdersTable_ColumnIsVisible_OpenPrice; }
            set { this.MutateVerbose(ref _MasterOrdersTable_ColumnIsVisible_OpenPrice, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// SL and TP follow the same pattern as the other master-order flags, each with its own
        /// backing field.
        /// </summary>
        private bool _MasterOrdersTable_ColumnIsVisible_SL = true;
        public bool MasterOrdersTable_ColumnIsVisible_SL
        {
            get { return _MasterOrdersTable_ColumnIsVisible_SL; }
            set { this.MutateVerbose(ref _MasterOrdersTable_ColumnIsVisible_SL, value, RaisePropertyChanged()); }
        }
        private bool _MasterOrdersTable_ColumnIsVisible_TP = true;
        public bool MasterOrdersTable_ColumnIsVisible_TP
        {
            get { return _MasterOrdersTable_ColumnIsVisible_TP; }
            set { this.MutateVerbose(ref _MasterOrdersTable_ColumnIsVisible_TP, value, RaisePropertyChanged()); }
        }
        private bool _MasterOrdersTable_ColumnIsVisible_Swap = true;
        public bool MasterOrdersTable_ColumnIsVisible_Swap
        {
            get { return _MasterOrdersTable_ColumnIsVisible_Swap; }
            set { this.MutateVerbose(ref _MasterOrdersTable_ColumnIsVisible_Swap, value, RaisePropertyChanged()); }
        }
        private bool _MasterOrdersTable_ColumnIsVisible_Commission = true;
        public bool MasterOrdersTable_ColumnIsVisible_Commission
        {
            get { return _MasterOrdersTable_ColumnIsVisible_Commission; }
            set { this.MutateVerbose(ref _MasterOrdersTable_ColumnIsVisible_Commission, value, RaisePropertyChanged()); }
        }
        private bool _MasterOrdersTable_ColumnIsVisible_Profit = true;
        public bool MasterOrdersTable_ColumnIsVisible_Profit
        {
            get { return _MasterOrdersTable_ColumnIsVisible_Profit; }
            set { this.MutateVerbose(ref _MasterOrdersTable_ColumnIsVisible_Profit, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Starts false. Opening or closing it does not affect MasterOrdersColumnConfigIsOpen or
        /// AllocationsColumnConfigIsOpen.
        /// </summary>
        private bool _SubOrdersColumnConfigIsOpen = false;
        public bool SubOrdersColumnConfigIsOpen
        {
            get { return _SubOrdersColumnConfigIsOpen; }
            set { this.MutateVerbose(ref _SubOrdersColumnConfigIsOpen, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Twelve sub-order column flags with the same suffixes as the master-order group. They are
        /// distinct fields, so hiding a column here leaves the matching master-order flag
        /// unchanged.
        /// </summary>
        private bool _SubOrdersTable_ColumnIsVisible_Order = true;
        public bool SubOrdersTable_ColumnIsVisible_Order
        {
            get { return _SubOrdersTable_ColumnIsVisible_Order; }
            set { this.MutateVerbose(ref _SubOrdersTable_ColumnIsVisible_Order, value, RaisePropertyChanged()); }
        }
        private bool _SubOrdersTable_ColumnIsVisible_Login = true;
        public bool SubOrdersTable_ColumnIsVisible_Login
        {
            get { return _SubOrdersTable_ColumnIsVisible_Login; }
            set { this.MutateVerbose(ref _SubOrdersTable_ColumnIsVisible_Login, value, RaisePropertyChanged()); }
        }
        private bool _SubOrdersTable_ColumnIsVisible_Symbol = true;
        public bool SubOrdersTable_ColumnIsVisible_Symbol
        {
            get { return _SubOrdersTable_ColumnIsVisible_Symbol; }
            set { this.MutateVerbose(ref _SubOrdersTable_ColumnIsVisible_Symbol, value, RaisePropertyChanged()); }
        }
        private bool _SubOrdersTable_ColumnIsVisible_Type = true;
        public bool SubOrdersTable_ColumnIsVisible_Type
        {
            get { return _SubOrdersTable_ColumnIsVisible_Type; }
            set { this.MutateVerbose(ref _SubOrdersTable_ColumnIsVisible_Type, value, RaisePropertyChanged()); }
        }
        private bool _SubOrdersTable_ColumnIsVisible_Volume = true;
        public bool SubOrdersTable_ColumnIsVisible_Volume
        {
            get { return _SubOrdersTable_ColumnIsVisible_Volume; }
            set { this.MutateVerbose(ref _SubOrdersTable_ColumnIsVisible_Volume, value, RaisePropertyChanged()); }
        }
        private bool _SubOrdersTable_ColumnIsVisible_OpenTime = true;
        public bool SubOrdersTable_ColumnIsVisible_OpenTime
        {
            get { return _SubOrdersTable_ColumnIsVisible_OpenTime; }
            set { this.MutateVerbose(ref _SubOrdersTable_ColumnIsVisible_OpenTime, value, RaisePropertyChanged()); }
        }
        private bool _SubOrdersTable_ColumnIsVisible_OpenPrice = true;
        public bool SubOrdersTable_ColumnIsVisible_OpenPrice
        {
            get { return _SubOrdersTable_ColumnIsVisible_OpenPrice; }
            set { this.MutateVerbose(ref _SubOrdersTable_ColumnIsVisible_OpenPrice, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// SL and TP here are separate from MasterOrdersTable_ColumnIsVisible_SL and _TP and must
        /// be set on their own.
        /// </summary>
        private bool _SubOrdersTable_ColumnIsVisible_SL = true;
        public bool SubOrdersTable_ColumnIsVisible_SL
        {
            get { return _SubOrdersTable_ColumnIsVisible_SL; }
            set { this.MutateVerbose(ref _SubOrdersTable_ColumnIsVisible_SL, value, RaisePropertyChanged()); }
        }
        private bool _SubOrdersTable_ColumnIsVisible_TP = true;
        public bool SubOrdersTable_ColumnIsVisible_TP
        {
            get { return _SubOrdersTable_ColumnIsVisible_TP; }
            set { this.MutateVerbose(ref _SubOrdersTable_ColumnIsVisible_TP, value, RaisePropertyChanged()); }
        }
        private bool _SubOrdersTable_ColumnIsVisible_Swap = true;
        public bool SubOrdersTable_ColumnIsVisible_Swap
        {
            get { return _SubOrdersTable_ColumnIsVisible_Swap; }
            set { this.MutateVerbose(ref _SubOrdersTable_ColumnIsVisible_Swap, value, RaisePropertyChanged()); }
        }
        private bool _SubOrdersTable_ColumnIsVisible_Commission = true;
        public bool SubOrdersTable_ColumnIsVisible_Commission
        {
            get { return _SubOrdersTable_ColumnIsVisible_Commission; }
            set { this.MutateVerbose(ref _SubOrdersTable_ColumnIsVisible_Commission, value, RaisePropertyChanged()); }
        }
        private bool _SubOrdersTable_ColumnIsVisible_Profit = true;
        public bool SubOrdersTable_ColumnIsVisible_Profit
        {
            get { return _SubOrdersTable_ColumnIsVisible_Profit; }
            set { this.MutateVerbose(ref _SubOrdersTable_ColumnIsVisible_Profit, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// OrdersUpdating, SubOrdersUpdating and AllocationsUpdating are plain bools, not counters.
        /// If two operations set one true and the first to finish sets it false, it reads false
        /// while the other is still running.
        /// </summary>
        private bool _OrdersUpdating = false;
        public bool OrdersUpdating
        {
            get { return _OrdersUpdating; }
            set { this.MutateVerbose(ref _OrdersUpdating, value, RaisePropertyChanged()); }
        }
        private bool _SubOrdersUpdating = false;
        public bool SubOrdersUpdating
        {
            get { return _SubOrdersUpdating; }
            set { this.MutateVerbose(ref _SubOrdersUpdating, value, RaisePropertyChanged()); }
        }
        private bool _AllocationsUpdating = false;
        public bool AllocationsUpdating
        {
            get { return _AllocationsUpdating; }
            set { this.MutateVerbose(ref _AllocationsUpdating, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Starts true and is not derived from SelectedMasterOrderData. Assigning a selection
        /// leaves this flag as it was until code updates it too.
        /// </summary>
        private bool _NoMasterSelected = true;
        public bool NoMasterSelected
        {
            get { return _NoMasterSelected; }
            set { this.MutateVerbose(ref _NoMasterSelected, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// First of seven rule flags: LOT, EQUITY, BALANCE, EVEN, CASH_EQUITY, CASH_BALANCE and
        /// CASH_EVEN. All start false. Nothing here keeps exactly one true or ties them to
        /// AllocationRule, so the assigning code must clear the others when it sets one.
        /// </summary>
        private bool _RuleIsLOT = false;
        public bool RuleIsLOT
        {
            get { return _RuleIsLOT; }
            set { this.MutateVerbose(ref _RuleIsLOT, value, RaisePropertyChanged()); }
        }
        private bool _RuleIsEQUITY = false;
        public bool RuleIsEQUITY
        {
            get { return _RuleIsEQUITY; }
            set { this.MutateVerbose(ref _RuleIsEQUITY, value, RaisePropertyChanged()); }
        }
        private bool _RuleIsBALANCE = false;
        public bool RuleIsBALANCE
        {
            get { return _RuleIsBALANCE; }
            set { this.MutateVerbose(ref _RuleIsBALANCE, value, RaisePropertyChanged()); }
        }
        private bool _RuleIsEVEN = false;
        public bool RuleIsEVEN
        {
            get { return _RuleIsEVEN; }
            set { this.MutateVerbose(ref _RuleIsEVEN, value, RaisePropertyChanged()); }
        }
        private bool _RuleIsCASH_EQUITY = false;
        public bool RuleIsCASH_EQUITY
        {
            get { return _RuleIsCASH_EQUITY; }
            set { this.MutateVerbose(ref _RuleIsCASH_EQUITY, value, RaisePropertyChanged()); }
        }
        private bool _RuleIsCASH_BALANCE = false;
        public bool RuleIsCASH_BALANCE
        {
            get { return _RuleIsCASH_BALANCE; }
            set { this.MutateVerbose(ref _RuleIsCASH_BALANCE, value, RaisePropertyChanged()); }
        }
        private bool _RuleIsCASH_EVEN = false;
        public bool RuleIsCASH_EVEN
        {
            get { return _RuleIsCASH_EVEN; }
            set { this.MutateVerbose(ref _RuleIsCASH_EVEN, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Starts false and is a separate field from IsMT5, which starts true. The two are never
        /// synchronised here.
        /// </summary>
        private bool _MT5Connection = false;
        public bool MT5Connection
        {
            get { return _MT5Connection; }
            set { this.MutateVerbose(ref _MT5Connection, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Starts false. Nothing in this class inspects order volumes to set it.
        /// </summary>
        private bool _OrderIsZero = false;
        public bool OrderIsZero
        {
            get { return _OrderIsZero; }
            set { this.MutateVerbose(ref _OrderIsZero, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Starts true. The class stores the theme choice only and applies nothing itself.
        /// </summary>
        private bool _IsLightTheme = true;
        public bool IsLightTheme
        {
            get { return _IsLightTheme; }
            set { this.MutateVerbose(ref _IsLightTheme, value, RaisePropertyChanged()); }
        } 
        /// <summary>
        /// AllocationIsExpanded, MasterIsExpanded and SubIsExpanded all start true and change
        /// independently.
        /// </summary>
        private bool _AllocationIsExpanded = true;
        public bool AllocationIsExpanded
        {
            get { return _AllocationIsExpanded; }
            set { this.MutateVerbose(ref _AllocationIsExpanded, value, RaisePropertyChanged()); }
        } 
        private bool _MasterIsExpanded = true;
        public bool MasterIsExpanded
        {
            get { return _MasterIsExpanded; }
            set { this.MutateVerbose(ref _MasterIsExpanded, value, RaisePropertyChanged()); }
        } 
        private bool _SubIsExpanded = true;
        public bool SubIsExpanded
        {
            get { return _SubIsExpanded; }
            set { this.MutateVerbose(ref _SubIsExpanded, value, RaisePropertyChanged()); }
        } 
        /// <summary>
        /// Starts at 1 as a double. The setter does no clamping, so 0, negative or very large
        /// values are stored exactly as assigned.
        /// </summary>
        private double _Zoom = 1;
        public double Zoom
        {
            get { return _Zoom; }
            set { this.MutateVerbose(ref _Zoom, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Starts true, while MT5Connection starts false. The two flags are set separately.
        /// </summary>
        private bool _IsMT5 = true;
        public bool IsMT5
        {
            get { return _IsMT5; }
            set { this.MutateVerbose(ref _IsMT5, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// A List with no initializer, so it is null until assigned. List has no change events, so
        /// adding to an existing list is not announced. Only assigning a new list goes through
        /// MutateVerbose.
        /// </summary>
        private List<AllocationDataItem> _SelectedAllocationDataItems;
        public List<AllocationDataItem> SelectedAllocationDataItems
        {
            get { return _SelectedAllocationDataItems; }
            set { this.MutateVerbose(ref _SelectedAllocationDataItems, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Not derived from SelectedAllocationDataItems. For example, assigning a list of three
        /// items leaves this false until code sets it.
        /// </summary>
        private bool _AllocationMultiSelected = false;
        public bool AllocationMultiSelected
        {
            get { return _AllocationMultiSelected; }
            set { this.MutateVerbose(ref _AllocationMultiSelected, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Raised from the ActivateAll setter with the current ActivateAll value, boxed, as the
        /// sender and null as the event arguments. Handlers read the bool from sender and must not
        /// dereference the arguments.
        /// </summary>
        public event EventHandler ActivateAllToggle;
        /// <summary>
        /// Read only in the ActivateAll setter. To change ActivateAll without raising
        /// ActivateAllToggle, set this true, assign ActivateAll, then set it back to false. If it
        /// stays true, every later toggle is suppressed.
        /// </summary>
        private bool _IgnoreActivate = false;
        public bool IgnoreActivate
        {
            get { return _IgnoreActivate; }
            set { this.MutateVerbose(ref _IgnoreActivate, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Starts false. Its setter is the only one in the class that does more than call
        /// MutateVerbose.
        /// </summary>
        private bool _ActivateAll = false;
        public bool ActivateAll
        {
            get { return _ActivateAll; }
            set
            {
                // Runs before the event so that the ActivateAll getter, used as the sender on the
                // next line, returns the value MutateVerbose has just stored.
                this.MutateVerbose(ref _ActivateAll, value, RaisePropertyChanged());
                // Runs on every assignment while IgnoreActivate is false, including one with the
                // same value, because nothing here compares old and new values. The
                // null-conditional call skips the raise when there are no subscribers. For
                // example, with IgnoreActivate false, assigning true raises the event with sender
                // true; with IgnoreActivate true, true is still stored but nothing is raised.
                if (!IgnoreActivate) ActivateAllToggle?.Invoke(ActivateAll, null);
            }
        }
        /// <summary>
        /// Starts false. The ActivateAll setter does not check it, so assigning ActivateAll while
        /// this is false still stores the value and can raise the event.
        /// </summary>
        private bool _EnableActivateAll = false;
        public bool EnableActivateAll
        {
            get { return _EnableActivateAll; }
            set { this.MutateVerbose(ref _EnableActivateAll, value, RaisePropertyChanged()); }
        }
        /// <summary>
        /// Starts false and is kept apart from ActivateAll. Setting either one leaves the other
        /// unchanged.
        /// </summary>
        private bool _AllChecked = false;
        public bool AllChecked
        {
            get { return _AllChecked; }
            set { this.MutateVerbose(ref _AllChecked, value, RaisePropertyChanged()); }
        }
    }
}
