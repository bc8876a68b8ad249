using System;
using System.ComponentModel;
using Elviria.Resources;

namespace Elviria.Models
{
    /// <summary>
    /// One sub-account row of the allocation grid. Its state is ExclusionType (Utils.ExclustionTypes:
    /// 0 Included = enabled and active, 1 Full = disabled, 2 Allocation = enabled but inactive);
    /// Enabled and Active are read from it and write it back. A direct move between Full and
    /// Allocation is refused (the value stays) and raises FullToAllocation or AllocationToFull:
    /// either may only move to Included. The *Server values are what the server last sent;
    /// AnyChange tells whether the row differs from them.
    /// </summary>
    public class AllocationDataItem : Base_Model
    {
        #region Events

        /// <summary>Raised when a move from Full (1) straight to Allocation (2) is refused.</summary>
        public event EventHandler FullToAllocation;

        /// <summary>Raised when a move from Allocation (2) straight to Full (1) is refused.</summary>
        public event EventHandler AllocationToFull;

        #endregion Events

        #region Properties

        public string Login
        {
            get => _Login;
            set => this.MutateVerbose(ref _Login, value, RaisePropertyChanged());
        }

        public string Name
        {
            get => _Name;
            set => this.MutateVerbose(ref _Name, value, RaisePropertyChanged());
        }

        public string Group
        {
            get => _Group;
            set => this.MutateVerbose(ref _Group, value, RaisePropertyChanged());
        }

        public string Leverage
        {
            get => _Leverage;
            set => this.MutateVerbose(ref _Leverage, value, RaisePropertyChanged());
        }

        public string Balance
        {
            get => _Balance;
            set => this.MutateVerbose(ref _Balance, value, RaisePropertyChanged());
        }

        public string Equity
        {
            get => _Equity;
            set => this.MutateVerbose(ref _Equity, value, RaisePropertyChanged());
        }

        public string Margin
        {
            get => _Margin;
            set => this.MutateVerbose(ref _Margin, value, RaisePropertyChanged());
        }

        public string FreeMargin
        {
            get => _FreeMargin;
            set => this.MutateVerbose(ref _FreeMargin, value, RaisePropertyChanged());
        }

        /// <summary>
        /// 0 Included, 1 Full (disabled), 2 Allocation (inactive). Setting 2 while 1, or 1 while 2,
        /// is refused with FullToAllocation / AllocationToFull, and the old value is announced
        /// again so a bound control reverts.
        /// </summary>
        public int ExclusionType
        {
            get => _ExclusionType;
            set
            {
                if (_ExclusionType == 1 && value == 2)
                {
                    RaisePropertyChanged()(new PropertyChangedEventArgs(nameof(ExclusionType)));
                    FullToAllocation?.Invoke(this, EventArgs.Empty);
                    return;
                }
                if (_ExclusionType == 2 && value == 1)
                {
                    RaisePropertyChanged()(new PropertyChangedEventArgs(nameof(ExclusionType)));
                    AllocationToFull?.Invoke(this, EventArgs.Empty);
                    return;
                }

                bool wasEnabled = Enabled, wasActive = Active;
                this.MutateVerbose(ref _ExclusionType, value, RaisePropertyChanged());
                if (wasEnabled != Enabled)
                {
                    RaisePropertyChanged()(new PropertyChangedEventArgs(nameof(Enabled)));
                    RaisePropertyChanged()(new PropertyChangedEventArgs(nameof(ActiveEnabled)));
                }
                if (wasActive != Active)
                    RaisePropertyChanged()(new PropertyChangedEventArgs(nameof(Active)));
                RaisePropertyChanged()(new PropertyChangedEventArgs(nameof(AnyChange)));
            }
        }

        public int ExclusionTypeServer
        {
            get => _ExclusionTypeServer;
            set
            {
                this.MutateVerbose(ref _ExclusionTypeServer, value, RaisePropertyChanged());
                RaisePropertyChanged()(new PropertyChangedEventArgs(nameof(AnyChange)));
            }
        }

        /// <summary>
        /// False only for Full (1). Disabling sets Full; enabling sets Included (0).
        /// </summary>
        public bool Enabled
        {
            get => ExclusionType != 1;
            set
            {
                if (value != Enabled)
                    ExclusionType = value ? 0 : 1;
            }
        }

        /// <summary>
        /// True only for Included (0). On an enabled row, deactivating sets Allocation (2) and
        /// activating sets Included (0); a disabled row stays Full.
        /// </summary>
        public bool Active
        {
            get => ExclusionType == 0;
            set
            {
                if (value != Active && Enabled)
                    ExclusionType = value ? 0 : 2;
                else if (value != Active)
                    RaisePropertyChanged()(new PropertyChangedEventArgs(nameof(Active)));
            }
        }

        /// <summary>
        /// Whether the Active box may be toggled: only on an enabled row.
        /// </summary>
        public bool ActiveEnabled => Enabled;

        /// <summary>
        /// Whether the server allows Full exclusion (disabling) to be chosen for this account.
        /// </summary>
        public bool ShowFullExclusionType
        {
            get => _ShowFullExclusionType;
            set => this.MutateVerbose(ref _ShowFullExclusionType, value, RaisePropertyChanged());
        }

        public string LotFactor
        {
            get => _LotFactor;
            set
            {
                this.MutateVerbose(ref _LotFactor, value, RaisePropertyChanged());
                RaisePropertyChanged()(new PropertyChangedEventArgs(nameof(AnyChange)));
            }
        }

        public string LotFactorServer
        {
            get => _LotFactorServer;
            set
            {
                this.MutateVerbose(ref _LotFactorServer, value, RaisePropertyChanged());
                RaisePropertyChanged()(new PropertyChangedEventArgs(nameof(AnyChange)));
            }
        }

        public string RiskMultiplier
        {
            get => _RiskMultiplier;
            set
            {
                this.MutateVerbose(ref _RiskMultiplier, value, RaisePropertyChanged());
                RaisePropertyChanged()(new PropertyChangedEventArgs(nameof(AnyChange)));
            }
        }

        public string RiskMultiplierServer
        {
            get => _RiskMultiplierServer;
            set
            {
                this.MutateVerbose(ref _RiskMultiplierServer, value, RaisePropertyChanged());
                RaisePropertyChanged()(new PropertyChangedEventArgs(nameof(AnyChange)));
            }
        }

        /// <summary>
        /// True when the exclusion type, risk multiplier or lot factor differs from the server's.
        /// </summary>
        public bool AnyChange =>
            ExclusionType != ExclusionTypeServer
            || RiskMultiplier != RiskMultiplierServer
            || LotFactor != LotFactorServer;

        public bool IsSelected
        {
            get => _IsSelected;
            set => this.MutateVerbose(ref _IsSelected, value, RaisePropertyChanged());
        }

        #endregion Properties

        #region Fields

        private string _Login = "";
        private string _Name = "";
        private string _Group = "";
        private string _Leverage = "";
        private string _Balance = "";
        private string _Equity = "";
        private string _Margin = "";
        private string _FreeMargin = "";
        private int _ExclusionType;
        private int _ExclusionTypeServer;
        private bool _ShowFullExclusionType;
        private string _LotFactor = "1";
        private string _LotFactorServer = "1";
        private string _RiskMultiplier = "1";
        private string _RiskMultiplierServer = "1";
        private bool _IsSelected;

        #endregion Fields
    }
}
