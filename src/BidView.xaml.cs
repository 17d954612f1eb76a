/*
 * Shows one tender read-only. It reads the first row that WebSrv.srv.BiddingGet returns for the id
 * and copies its name, kind, publisher, company and both dates into text fields, with the dates as
 * yyyy-MM-dd.
 */
using System;
using System.Data;
using System.Windows;

namespace Melvaria
{
    /// <summary>
    /// BidView.xaml 的交互逻辑
    /// </summary>
    public partial class BidView : Window
    {
        public BidView(string bidId)
        {
            InitializeComponent();
            DataRow row = WebSrv.srv.BiddingGet(bidId).Tables[0].Rows[0];
            this.txtBidName.Text = row["BidName"].ToString();
            this.txtBidKind.Text = row["BidKind"].ToString();
            this.txtPublishMelvaria.Text = row["PublishMelvaria"].ToString();
            this.txtCompanyMelvaria.Text = row["CompanyMelvaria"].ToString();
            this.txtPublishDate.Text = ((DateTime)row["PublishDate"]).ToString("yyyy-MM-dd");
            this.txtBidEndDate.Text = ((DateTime)row["BidEndDate"]).ToString("yyyy-MM-dd");
        }
    }
}
