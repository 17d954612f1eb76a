using System;
using System.Windows;
using System.Windows.Controls;

namespace Melvaria
{
    /// <summary>
    /// MdPage.xaml 的交互逻辑
    /// </summary>
    public partial class MdPage : UserControl
    {
        public MdPage()
        {
            InitializeComponent();
        }

        int CurPage = 1;

        /// <summary>
        /// The page the user asked for with 上一页 or 下一页, read by the Click handlers.
        /// </summary>
        public int NewPage { get; private set; }

        public event RoutedEventHandler Click;

        /// <summary>
        /// pcount is the number of matching rows, not of pages: the page count comes from it and
        /// pageSize, and is at least 1.
        /// </summary>
        public void SetPages(int page, int pcount, int pageSize)
        {
            int cPages = Math.Max(1, (pcount + pageSize - 1) / pageSize);
            CurPage = page;
            this.lblPage.Content = string.Format("第 {0}/{1} 页 共 {2} 条", page, cPages, pcount);
            this.btnPrev.IsEnabled = page > 1;
            this.btnNext.IsEnabled = page < cPages;
        }

        private void btnPage_Click(object sender, RoutedEventArgs e)
        {
            NewPage = sender == this.btnPrev ? CurPage - 1 : CurPage + 1;
            if (Click != null)
            {
                Click(this, e);
            }
        }
    }
}
