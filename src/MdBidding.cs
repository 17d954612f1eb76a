/*
 * Shows tender listings in a four-tab WPF control: listings from BiddingListAll, the user's own
 * bids, bids awaiting review, and the user's focus categories. Each list comes from WebSrv.srv as
 * a DataSet. CreateGridItem turns each row into a Grid, which goes into a TreeView, and a pager
 * control reloads later pages. Each tab is loaded lazily, once, through the DataIsLoaded flags;
 * tab 0 is filled by InitBiddingData rather than by the selection handler. Row action links find
 * their bid by walking from the clicked Hyperlink up to a parent whose Uid holds the BidID, so
 * that parent chain must stay as CreateGridItem builds it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using Melvaria;

namespace Melvaria
{
    /// <summary>
    /// MdBidding.xaml 的交互逻辑
    /// </summary>
    public partial class MdBidding : System.Windows.Controls.UserControl
    {
        public MdBidding()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Index of the previously selected tab, so the selection handler can restore that tab's
        /// header colours; it starts at 0, the first tab.
        /// </summary>
        int BidPreIndex = 0;
        /// <summary>
        /// One load flag per tab, indexed like tabZbView.SelectedIndex. A tab's list is fetched on
        /// its first visit only, so later visits keep the page last shown until a pager click
        /// reloads it.
        /// </summary>
        bool[] DataIsLoaded = new bool[4];
        /// <summary>
        /// Recolours the tab headers, then loads the newly selected tab's data the first time that
        /// tab is shown. Any exception, from the service or from a missing header, ends in one
        /// message box.
        /// </summary>
        private void tabZbView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                int curTab = this.tabZbView.SelectedIndex;
                Label tabHeader = (this.tabZbView.SelectedItem as TabItem).Header as Label;
                if (tabHeader != null)
                {
                    // The selected header is drawn white on a light blue background; headers that
                    // are not Labels are left unstyled.
                    tabHeader.Foreground = System.Windows.Media.Brushes.White;
                    tabHeader.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 98, 190, 229));
                }

                // BidPreIndex must be updated here, or the next change would reset the wrong
                // header and leave this one coloured.
                if (BidPreIndex != curTab)
                {
                    tabHeader = (this.tabZbView.Items[BidPreIndex] as TabItem).Header as Label;
                    if (tabHeader != null)
                    {
                        tabHeader.Foreground = System.Windows.Media.Brushes.Black;
                        tabHeader.Background = System.Windows.Media.Brushes.LightGray;
                    }
                    BidPreIndex = curTab;
                }

                // Index 0 has no branch here because InitBiddingData loads it.
                if (this.tabZbView.SelectedIndex == 1)
                {
                    if (!DataIsLoaded[1])
                    {
                        // The flag is set only after a successful load, so a failed fetch is
                        // retried on the next visit to the tab.
                        ListSelfBidding(1);
                        DataIsLoaded[1] = true;
                    }
                }
                else if (this.tabZbView.SelectedIndex == 2)
                {
                    if (!DataIsLoaded[2])
                    {
                        ListCheckBidding(1);
                        DataIsLoaded[2] = true;
                    }
                }
                else if (this.tabZbView.SelectedIndex == 3)
                {
                    if (!DataIsLoaded[3])
                    {
                        // The company checkbox stays visible only for administrators whose
                        // MelvariaType is not 1. Only they can add a focus under the company
                        // account in btnAddKind_Click.
                        if (!AppUser.IsAdmin || AppUser.MelvariaType == 1)
                        {
                            // Hidden keeps the checkbox's layout space, unlike Collapsed.
                            this.chkCompany.Visibility = System.Windows.Visibility.Hidden;
                        }
                        ListBiddingFocus();
                        DataIsLoaded[3] = true;
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "招标信息", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Reloads the own-bids list at the page number the pager exposes as NewPage.
        /// </summary>
        private void pgBidSelf_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ListSelfBidding(this.pgBidSelf.NewPage);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "我的招标", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void pgBidCheck_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ListCheckBidding(this.pgBidCheck.NewPage);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        /// <summary>
        /// Fetches one page of the user's own bids, ten per page, and builds the rows with onlyview
        /// false so that state, action links and publish date appear. The count returned through
        /// pcount goes to the pager with the same page size.
        /// </summary>
        private void ListSelfBidding(int page)
        {
            int pcount;
            var ds = WebSrv.srv.BiddingListSelf(AppUser.Melvaria, page, 10, out pcount);
            ListBidding(ds, false, this.treeBidSelf);
            this.pgBidSelf.SetPages(page, pcount, 10);
        }

        private void ListCheckBidding(int page)
        {
            int pcount;
            DataSet ds;
            // A CompanyMelvaria other than "10000" sees only that company's bids for review;
            // "10000" sees every company's bids.
            if (AppUser.CompanyMelvaria != "10000")
            {
                ds = WebSrv.srv.BiddingListCompanyForCheck(AppUser.CompanyMelvaria, page, 10, out pcount);
            }
            else
            {
                ds = WebSrv.srv.BiddingListAllForCheck(page, 10, out pcount);
            }
            ListBidding(ds, false, this.treeBidCheck);
            this.pgBidCheck.SetPages(page, pcount, 10);
        }

        /// <summary>
        /// Adds one tag per focus row without first clearing plKinds, so it relies on
        /// DataIsLoaded[3] to run only once.
        /// </summary>
        private void ListBiddingFocus()
        {
            DataSet ds = WebSrv.srv.BiddingFocusList(AppUser.Melvaria);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                AddTagControl(row["ID"].ToString(), row["FocusKind"].ToString(), row["FocusType"].ToString());
            }
        }

        /// <summary>
        /// Public entry that fills the first tab; the DataIsLoaded[0] guard makes repeated calls
        /// cost nothing after the first success.
        /// </summary>
        public void InitBiddingData()
        {
            try
            {
                if (!DataIsLoaded[0])
                {
                    // The review tab is hidden for any account whose name does not start with
                    // "admin@".
                    if (!AppUser.Melvaria.StartsWith("admin@"))
                    {
                        this.tabBidCheck.Visibility = System.Windows.Visibility.Hidden;
                    }
                    ListNewsBidding(1);
                    DataIsLoaded[0] = true;
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "最新招标", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void pgBidNews_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ListNewsBidding(this.pgBidNews.NewPage);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "最新招标", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Uses fifteen rows per page, unlike the ten of the other lists, and builds rows with
        /// onlyview true: kind label shown; state, links and publish date left out.
        /// </summary>
        private void ListNewsBidding(int page)
        {
            int pcount;
            var ds = WebSrv.srv.BiddingListAll(AppUser.Melvaria, page, 15, out pcount);
            ListBidding(ds, true, this.treeBidNews);
            this.pgBidNews.SetPages(page, pcount, 15);
        }

        /// <summary>
        /// Clears the view and rebuilds it from the first table of the DataSet. An empty table
        /// leaves the view empty.
        /// </summary>
        private void ListBidding(DataSet ds, bool onlyview, TreeView cView)
        {
            cView.Items.Clear();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                var brow = CreateGridItem(onlyview, row);
                cView.Items.Add(brow);
            }
        }

        /// <summary>
        /// Builds one bid row as a 3×4 Grid. Row 0 holds kind (column 0), name (column 1, star
        /// width), state (2) and end date (3). Row 1 holds the action links across columns 0–2 and
        /// the publish date in column 3. Row 2 is a 1-pixel separator.
        /// </summary>
        private Grid CreateGridItem(bool onlyview, DataRow row)
        {
            Grid cBrow = new Grid();

            cBrow.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            cBrow.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            cBrow.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            cBrow.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            cBrow.ColumnDefinitions.Add(new ColumnDefinition());
            cBrow.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            cBrow.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // Pulls the row 16 units to the left of where the TreeView places it.
            cBrow.Margin = new Thickness(-16, 0, 0, 0);
            // linkName_Click reads the BidID from this Uid.
            cBrow.Uid = row["BidID"].ToString();

            // The kind label gets no SetColumn, so it sits in row 0, column 0. In onlyview rows it
            // also shifts later child indices by one, which is why the Children[1] lookup in the
            // approve and reject handlers holds only for rows built with onlyview false.
            if (onlyview)
            {
                var cKind = row["BidKind"].ToString();
                if (!string.IsNullOrEmpty(cKind))
                {
                    var cKindControl = new Label
                    {
                        Content = "[" + cKind + "]",
                        Foreground = System.Windows.Media.Brushes.Green,
                        Padding = new Thickness(2),
                        FontSize = 10,
                        Margin = new Thickness(1, 1, 0, 0),
                    };
                    cBrow.Children.Add(cKindControl);
                }
            }

            var cNameControl = new TextBlock();
            Hyperlink cNameLabel = new Hyperlink();
            cNameLabel.Inlines.Add(row["BidName"].ToString());
            cNameLabel.Click += linkName_Click;
            cNameControl.Inlines.Add(cNameLabel);
            cNameControl.Padding = new Thickness(2);
            cBrow.Children.Add(cNameControl);
            Grid.SetColumn(cNameControl, 1);

            // Stays null for onlyview rows; the permission checks below run only when it has been
            // read.
            string cState = null;
            if(!onlyview)
            {
                cState = row["State"].ToString();
                var cStateControl = new Label
                {
                    Content = GetState(cState),
                    Foreground = System.Windows.Media.Brushes.Gray,
                    Padding = new Thickness(2),
                    FontSize = 10,
                    Margin = new Thickness(1, 1, 0, 0),
                };
                cBrow.Children.Add(cStateControl);
                Grid.SetColumn(cStateControl, 2);
            }

            // BidEndDate must hold a DateTime. A DBNull there makes the cast throw, which aborts
            // the whole list and reaches the caller's message box.
            var cDateControl = new Label
            {
                Content = ((DateTime)row["BidEndDate"]).ToString("yyyy-MM-dd"),
                Foreground = System.Windows.Media.Brushes.Red,
                Padding = new Thickness(2),
                FontSize = 10,
                Margin = new Thickness(1, 1, 0, 0),
            };
            cBrow.Children.Add(cDateControl);
            Grid.SetColumn(cDateControl, 3);

            if (!onlyview)
            {
                // The panel carries the BidID too, because the delete, view, edit, approve and
                // reject handlers reach this panel rather than the Grid.
                var cLinkPanel = new StackPanel { Orientation = Orientation.Horizontal, Uid = row["BidID"].ToString() };
                cBrow.Children.Add(cLinkPanel);
                Grid.SetRow(cLinkPanel, 1);
                Grid.SetColumnSpan(cLinkPanel, 3);

                // Edit and delete are shown to the admin of the bid's company, or to its publisher
                // while State compares at or below "2". For example, a publisher sees edit/delete
                // at state "1" but only view at state "3". Everyone else gets the view link.
                if (AppUser.Melvaria == "admin@" + row["CompanyMelvaria"].ToString() || (string.Compare(cState, "2") <= 0 && AppUser.Melvaria == row["PublishMelvaria"].ToString()))
                {
                    Hyperlink cLinkDel = new Hyperlink();
                    cLinkDel.Inlines.Add("删除");
                    cLinkDel.Foreground = System.Windows.Media.Brushes.Red;
                    cLinkDel.Click += linkDel_Click;
                    TextBlock cControlDel = new TextBlock();
                    cControlDel.Inlines.Add(cLinkDel);
                    cControlDel.Margin = new Thickness(2, 0, 2, 0);
                    cLinkPanel.Children.Add(cControlDel);

                    Hyperlink cLinkEdit = new Hyperlink();
                    cLinkEdit.Inlines.Add("编辑");
                    cLinkEdit.Foreground = System.Windows.Media.Brushes.Green;
                    cLinkEdit.Click += linkEdit_Click;
                    TextBlock cControlEdit = new TextBlock();
                    cControlEdit.Inlines.Add(cLinkEdit);
                    cControlEdit.Margin = new Thickness(2, 0, 2, 0);
                    cLinkPanel.Children.Add(cControlEdit);
                }
                else
                {
                    Hyperlink cLinkView = new Hyperlink();
                    cLinkView.Inlines.Add("查看");
                    cLinkView.Foreground = System.Windows.Media.Brushes.Green;
                    cLinkView.Click += linkView_Click;
                    TextBlock cControlView = new TextBlock();
                    cControlView.Inlines.Add(cLinkView);
                    cControlView.Margin = new Thickness(2, 0, 2, 0);
                    cLinkPanel.Children.Add(cControlView);
                }

                // Approve/reject is shown to the company admin while State is at most "3", and to
                // "admin@10000" while State is at least "2". For example, at state "3" both can
                // act. At state "4" only "admin@10000" can, and at state "0" only the company
                // admin.
                if ((AppUser.Melvaria == "admin@" + row["CompanyMelvaria"].ToString() && string.Compare(cState, "3") <= 0)
                    || (AppUser.Melvaria == "admin@10000" && string.Compare(cState, "2") >= 0))
                {
                    Hyperlink cLinkAccess = new Hyperlink();
                    cLinkAccess.Inlines.Add("通过");
                    cLinkAccess.Foreground = System.Windows.Media.Brushes.Blue;
                    cLinkAccess.Click += linkAccess_Click;
                    TextBlock cControlAccess = new TextBlock();
                    cControlAccess.Inlines.Add(cLinkAccess);
                    cControlAccess.Margin = new Thickness(2, 0, 2, 0);
                    cLinkPanel.Children.Add(cControlAccess);

                    Hyperlink cLinkReject = new Hyperlink();
                    cLinkReject.Inlines.Add("拒绝");
                    cLinkReject.Foreground = System.Windows.Media.Brushes.Blue;
                    cLinkReject.Click += linkReject_Click;
                    TextBlock cControlReject = new TextBlock();
                    cControlReject.Inlines.Add(cLinkReject);
                    cControlReject.Margin = new Thickness(2, 0, 2, 0);
                    cLinkPanel.Children.Add(cControlReject);
                }

                // The publish date sits under the end date in row 1, column 3.
                var cDatePubControl = new Label
                {
                    Content = ((DateTime)row["PublishDate"]).ToString("yyyy-MM-dd"),
                    Foreground = System.Windows.Media.Brushes.Green,
                    Padding = new Thickness(2),
                    FontSize = 10,
                    Margin = new Thickness(1, 1, 0, 0),
                };
                cBrow.Children.Add(cDatePubControl);
                Grid.SetRow(cDatePubControl, 1);
                Grid.SetColumn(cDatePubControl, 3);
            }

            // The separator fills the 1-pixel row 2 across all four columns; its negative bottom
            // margin lets it extend 6 units below the row.
            var sepLine = new Border
            {
                Height = 1,
                Background = new SolidColorBrush(Color.FromRgb(255, 220, 220)),
                Margin = new Thickness(0, 0, 0, -6),
                SnapsToDevicePixels = true
            };
            cBrow.Children.Add(sepLine);
            Grid.SetRow(sepLine, 2);
            Grid.SetColumnSpan(sepLine, 4);

            return cBrow;
        }

        /// <summary>
        /// After confirmation, deletes the bid on the server and then removes its row.
        /// </summary>
        private void linkDel_Click(object sender, RoutedEventArgs e)
        {
            var ret = MessageBox.Show("确认要删除该招标信息么？", "招标信息", MessageBoxButton.OKCancel, MessageBoxImage.Question);
            if (ret == MessageBoxResult.OK)
            {
                try
                {
                    // Hyperlink → TextBlock → StackPanel is the chain CreateGridItem builds; the
                    // panel's Uid is the BidID.
                    var cLinkPanel = ((sender as Hyperlink).Parent as TextBlock).Parent as StackPanel;
                    // The server call comes first, so if it throws, the row stays in the list. The
                    // Grid's parent is the TreeView because ListBidding adds each Grid directly to
                    // Items.
                    WebSrv.srv.BiddingDel(cLinkPanel.Uid);
                    var cGrid = cLinkPanel.Parent as Grid;
                    (cGrid.Parent as TreeView).Items.Remove(cGrid);
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message, "删除招标", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }

        /// <summary>
        /// The name link sits directly in the row Grid, so it reads the BidID from the Grid's Uid
        /// instead of the link panel.
        /// </summary>
        private void linkName_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var cGrid = ((sender as Hyperlink).Parent as TextBlock).Parent as Grid;
                BidView cView = new BidView(cGrid.Uid);
                cView.ShowDialog();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "查看招标", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void linkView_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var cLinkPanel = ((sender as Hyperlink).Parent as TextBlock).Parent as StackPanel;
                BidView cView = new BidView(cLinkPanel.Uid);
                cView.ShowDialog();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "查看招标", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Opens the edit dialog for this row's bid; the row is not rebuilt after the dialog
        /// closes.
        /// </summary>
        private void linkEdit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var cLinkPanel = ((sender as Hyperlink).Parent as TextBlock).Parent as StackPanel;
                BidEdit cView = new BidEdit(cLinkPanel.Uid);
                cView.ShowDialog();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "编辑招标", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Approval sets state "4" when the user is "admin@10000" and "3" for anyone else. The
        /// state label is then updated in place with the text GetState gives for that code, without
        /// reloading the list.
        /// </summary>
        private void linkAccess_Click(object sender, RoutedEventArgs e)
        {
            var ret = MessageBox.Show("确认要审核通过该招标信息么？", "招标信息", MessageBoxButton.OKCancel, MessageBoxImage.Question);
            if (ret == MessageBoxResult.OK)
            {
                try
                {
                    var cLinkPanel = ((sender as Hyperlink).Parent as TextBlock).Parent as StackPanel;
                    if (AppUser.Melvaria == "admin@10000")
                    {
                        WebSrv.srv.BiddingUpdateState(cLinkPanel.Uid, "4");
                        // Children[1] is the state label because in rows built with onlyview false
                        // the name TextBlock is child 0 and the state Label is child 1.
                        var cStateControl = (cLinkPanel.Parent as Grid).Children[1] as Label;
                        cStateControl.Content = "已发布";
                    }
                    else
                    {
                        WebSrv.srv.BiddingUpdateState(cLinkPanel.Uid, "3");
                        var cStateControl = (cLinkPanel.Parent as Grid).Children[1] as Label;
                        cStateControl.Content = "企业通过";
                    }
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message, "招标审核", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }

        /// <summary>
        /// Rejection sets state "2" for "admin@10000" and "1" for anyone else; both codes fall to
        /// GetState's default label, so one text fits either case.
        /// </summary>
        private void linkReject_Click(object sender, RoutedEventArgs e)
        {
            var ret = MessageBox.Show("确认要拒绝通过该招标信息么？", "招标信息", MessageBoxButton.OKCancel, MessageBoxImage.Question);
            if (ret == MessageBoxResult.OK)
            {
                try
                {
                    var cLinkPanel = ((sender as Hyperlink).Parent as TextBlock).Parent as StackPanel;
                    if (AppUser.Melvaria == "admin@10000")
                    {
                        WebSrv.srv.BiddingUpdateState(cLinkPanel.Uid, "2");
                    }
                    else
                    {
                        WebSrv.srv.BiddingUpdateState(cLinkPanel.Uid, "1");
                    }
                    var cStateControl = (cLinkPanel.Parent as Grid).Children[1] as Label;
                    cStateControl.Content = "未通过";
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message, "招标审核", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }

        /// <summary>
        /// Maps the state codes "0", "3" and "4" to their labels. Every other value, including "1",
        /// "2" and null, gets the rejected label.
        /// </summary>
        private string GetState(string state)
        {
            switch (state)
            {
                case "0": return "新建";
                case "3": return "企业通过";
                case "4": return "已发布";
                default: return "未通过";
            }
        }

        /// <summary>
        /// Opens the edit dialog with no bid id. The lists are not refreshed afterwards, and any
        /// exception is dropped without a message.
        /// </summary>
        private void btnNewBidding_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                BidEdit cView = new BidEdit();
                cView.ShowDialog();
            }
            catch { }
        }

        /// <summary>
        /// Adds a focus category from the text box. An empty text shows a prompt and stops before
        /// any service call.
        /// </summary>
        private void btnAddKind_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.txtFocusKind.Text == "")
                {
                    MessageBox.Show("请填写关注的类别名称！", "招标关注", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                // The focus goes under the company account when the checkbox is checked, otherwise
                // under the user's own account; the service returns the new focus ID.
                string cid = WebSrv.srv.BiddingFocusAdd(this.chkCompany.IsChecked == true ? AppUser.CompanyMelvaria : AppUser.Melvaria, this.txtFocusKind.Text);
                // Type "1" is passed so the new tag always gets its delete button.
                AddTagControl(cid, this.txtFocusKind.Text, "1");
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "招标关注", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Adds one focus tag to plKinds: a bordered Grid with the category text and, when allowed,
        /// a small delete button in a second, auto-width column.
        /// </summary>
        private void AddTagControl(string id, string kind, string type)
        {
            var cGrid = new Grid();
            cGrid.ColumnDefinitions.Add(new ColumnDefinition());
            cGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var cText = new Label();
            cText.Padding = new Thickness(3);
            cText.Content = kind;
            cGrid.Children.Add(cText);

            // Administrators can delete any tag; other users only tags whose type is "1".
            if (AppUser.IsAdmin || type == "1")
            {
                Label cLbl = new Label { Padding = new Thickness(0), Margin = new Thickness(2, -3, 0, 0), Content = "×", ToolTip = "删除关注点" };
                Button cButton = new Button();
                cButton.Content = cLbl;
                cButton.Width = 12;
                cButton.Height = 12;
                cButton.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                cButton.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                // The style is looked up as a dynamic resource, so a missing "NoBorderButtonStyle"
                // key leaves the default button style in place.
                cButton.SetResourceReference(Button.StyleProperty, "NoBorderButtonStyle");
                cButton.Click += btnDelKind_Click;

                cGrid.Children.Add(cButton);
                Grid.SetColumn(cButton, 1);
            }

            Border cBorder = new Border();
            cBorder.CornerRadius = new CornerRadius(3);
            cBorder.Background = Brushes.AliceBlue;
            cBorder.BorderThickness = new Thickness(1);
            cBorder.BorderBrush = Brushes.Gray;
            cBorder.Margin = new Thickness(8);
            // The focus ID is kept in Uid for btnDelKind_Click, which reaches it via Button, then
            // Grid, then Border.
            cBorder.Uid = id;
            cBorder.Child = cGrid;

            this.plKinds.Children.Add(cBorder);
        }

        private void btnDelKind_Click(object sender, RoutedEventArgs e)
        {
            // 删除指定的关注类别
            try
            {
                // Walks Button → Grid → Border to reach the focus ID stored by AddTagControl.
                var cBorder = ((sender as Button).Parent as Grid).Parent as Border;
                // The server delete comes first; if it throws, the tag stays on screen.
                WebSrv.srv.BiddingFocusDelete(cBorder.Uid);
                this.plKinds.Children.Remove(cBorder);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "招标关注", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
    }
}
