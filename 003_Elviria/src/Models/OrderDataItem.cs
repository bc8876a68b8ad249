using System.Collections.ObjectModel;
using Elviria.Resources;

namespace Elviria.Models
{
    /// <summary>
    /// One row of the master-order or sub-order grid, all values as the server sent them. A master
    /// order holds its sub-orders in SubOrderData.
    /// </summary>
    public class OrderDataItem : Base_Model
    {
        #region Properties

        public string Login
        {
            get => _Login;
            set => this.MutateVerbose(ref _Login, value, RaisePropertyChanged());
        }

        /// <summary>
        /// The order (MT4) or position (MT5) number; "0" in sub-orders means the share-percentage
        /// layout.
        /// </summary>
        public string Order
        {
            get => _Order;
            set => this.MutateVerbose(ref _Order, value, RaisePropertyChanged());
        }

        public string Symbol
        {
            get => _Symbol;
            set => this.MutateVerbose(ref _Symbol, value, RaisePropertyChanged());
        }

        public string Command
        {
            get => _Command;
            set => this.MutateVerbose(ref _Command, value, RaisePropertyChanged());
        }

        /// <summary>
        /// The server's text is kept unparsed, so no culture formatting or rounding happens here.
        /// </summary>
        public string Volume
        {
            get => _Volume;
            set => this.MutateVerbose(ref _Volume, value, RaisePropertyChanged());
        }

        public string OpenTime
        {
            get => _OpenTime;
            set => this.MutateVerbose(ref _OpenTime, value, RaisePropertyChanged());
        }

        public string OpenPrice
        {
            get => _OpenPrice;
            set => this.MutateVerbose(ref _OpenPrice, value, RaisePropertyChanged());
        }

        public string StopLoss
        {
            get => _StopLoss;
            set => this.MutateVerbose(ref _StopLoss, value, RaisePropertyChanged());
        }

        public string TakeProfit
        {
            get => _TakeProfit;
            set => this.MutateVerbose(ref _TakeProfit, value, RaisePropertyChanged());
        }

        public string Swap
        {
            get => _Swap;
            set => this.MutateVerbose(ref _Swap, value, RaisePropertyChanged());
        }

        public string ClientCommission
        {
            get => _ClientCommission;
            set => this.MutateVerbose(ref _ClientCommission, value, RaisePropertyChanged());
        }

        public string ProfitLoss
        {
            get => _ProfitLoss;
            set => this.MutateVerbose(ref _ProfitLoss, value, RaisePropertyChanged());
        }

        /// <summary>
        /// The sub-orders of this master order; empty for a sub-order.
        /// </summary>
        public ObservableCollection<OrderDataItem> SubOrderData
        {
            get => _SubOrderData;
            // Replacing the collection raises a change for this property. Adding or removing
            // sub-orders is reported by the ObservableCollection itself.
            set => this.MutateVerbose(ref _SubOrderData, value, RaisePropertyChanged());
        }

        #endregion Properties

        #region Fields

        /// <summary>
        /// Every text field starts as "" rather than null, so a new row binds and compares without
        /// null checks.
        /// </summary>
        private string _Login = "";
        private string _Order = "";
        private string _Symbol = "";
        private string _Command = "";
        private string _Volume = "";
        private string _OpenTime = "";
        private string _OpenPrice = "";
        private string _StopLoss = "";
        private string _TakeProfit = "";
        private string _Swap = "";
        private string _ClientCommission = "";
        private string _ProfitLoss = "";
        /// <summary>
        /// Each row gets its own collection, so sub-orders are never shared between master rows,
        /// and a sub-order's collection stays empty.
        /// </summary>
        private ObservableCollection<OrderDataItem> _SubOrderData = new ObservableCollection<OrderDataItem>();

        #endregion Fields
    }
}
