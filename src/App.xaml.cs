/*
 * Passes the command-line arguments to SignIn.Login before any window opens; if that fails it
 * shows the usage message and exits, otherwise it shows an MdBidding control in a new window and
 * then loads its data.
 */
using System.Windows;

namespace Melvaria
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (!SignIn.Login(e.Args))
            {
                MessageBox.Show("请以 Melvaria.exe 账号 [类型] 启动，例如 Melvaria.exe zhang@20001", "招标信息", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                this.Shutdown();
                // Shutdown does not end this method, so without this return the tender window
                // would still be created.
                return;
            }
            MdBidding cBidding = new MdBidding();
            new Window { Title = "招标信息", Content = cBidding }.Show();
            cBidding.InitBiddingData();
        }
    }
}
