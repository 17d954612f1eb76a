/*
 * Edits one tender in a dialog. The parameterless constructor opens an empty form for a new
 * tender, with today as the end date. The bidId constructor fills the form from the row that
 * WebSrv.srv.BiddingGet returns. Save adds or updates the tender depending on whether BidID was
 * set.
 */
using System;
using System.Data;
using System.Windows;

namespace Melvaria
{
    /// <summary>
    /// BidEdit.xaml 的交互逻辑
    /// </summary>
    public partial class BidEdit : Window
    {
        /// <summary>
        /// Null for a new tender.
        /// </summary>
        string BidID;

        public BidEdit()
        {
            InitializeComponent();
            this.dpBidEndDate.SelectedDate = DateTime.Today;
        }

        /// <summary>
        /// Because of : this(), InitializeComponent runs first, so the fields exist before the row
        /// is copied in. The stored end date then replaces today.
        /// </summary>
        public BidEdit(string bidId) : this()
        {
            BidID = bidId;
            DataRow row = WebSrv.srv.BiddingGet(bidId).Tables[0].Rows[0];
            this.txtBidName.Text = row["BidName"].ToString();
            this.txtBidKind.Text = row["BidKind"].ToString();
            this.dpBidEndDate.SelectedDate = (DateTime)row["BidEndDate"];
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.txtBidName.Text == "")
                {
                    MessageBox.Show("请填写招标名称！", "编辑招标", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                // An empty name stops the save with a prompt, and the window stays open.
                if (BidID == null)
                {
                    WebSrv.srv.BiddingAdd(AppUser.Melvaria, AppUser.CompanyMelvaria, this.txtBidKind.Text, this.txtBidName.Text, this.dpBidEndDate.SelectedDate.Value);
                }
                else
                {
                    WebSrv.srv.BiddingUpdate(BidID, this.txtBidKind.Text, this.txtBidName.Text, this.dpBidEndDate.SelectedDate.Value);
                }
                // The window closes only when the service call did not throw. Any exception is
                // shown and the form stays open, including the one from .Value when the date
                // picker has been cleared.
                this.Close();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "编辑招标", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
    }
}
