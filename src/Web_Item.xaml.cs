/*
 * A pooled button for one entry: SetData stores url, name and password and labels the button with
 * the name, while the click handlers copy the url to the clipboard or open it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace pellalia
{
    /// <summary>
    /// Web_Item.xaml 的交互逻辑
    /// </summary>
    public partial class Web_Item : UserControl
    {
        public string _url = "";
        public string _name = "";
        public string _password = "";
        public Web_Item()
        {
            InitializeComponent();
        }
        public void SetData(string url,string name,string password)
        {
            _url = url;
            _name = name;
            _password = password;
            _button_web_name.Content = name;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetDataObject(this._url);
        }

        private void CopyButton_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Clipboard errors are swallowed here, while Button_Click lets them propagate.
                Clipboard.SetDataObject(this._url);
            }
            catch
            {
            }
        }

        private void JumpUrlClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Process.Start is given the stored url directly; any failure is rethrown
                // unchanged.
                System.Diagnostics.Process.Start(this._url);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
