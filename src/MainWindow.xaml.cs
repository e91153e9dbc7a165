/*
 * Loads all entries from the XML store once, shows them as pooled Web_Item buttons in a wrap panel
 * and filters them through a search box. Entries saved with a password have their url and name
 * encrypted with that password and the password encrypted under a fixed key. Such entries appear
 * only when the search text equals the password. The add panel's three text boxes feed the add,
 * update and delete handlers, which write through Date_xml and then patch the in-memory list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace pellalia
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// In-memory copy of the stored entries; searches read this list rather than the file.
        /// </summary>
        List<Data_Url> urlDataList = new List<Data_Url>();
        /// <summary>
        /// Pool of every Web_Item created; hidden ones are free for GetItem to reuse.
        /// </summary>
        List<Web_Item> web_ItemList = new List<Web_Item>();
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.ResizeMode = ResizeMode.NoResize;
            // Data must load before InitUI, which iterates the list filled here.
            InitData();
            InitUI();
        }
        private void InitData()
        {
            this.urlDataList = Date_xml.GetAllXmlDatas();
        }
        private void InitUI()
        {
            this._wp_all.Children.Clear();
            foreach (var item in this.urlDataList)
            {
                string item_password = item.password;
                // Only entries without a password are shown at start; protected ones wait for a
                // matching search.
                if (string.IsNullOrEmpty(item_password))
                {
                    Web_Item Web_Item = GetItem();
                    Web_Item.Width = 294;
                    Web_Item.SetData(item.url,item.name,item.password);
                    Web_Item.Visibility = Visibility.Visible;
                }
            }
        }
        private Web_Item GetItem()
        {
            // Returns the first hidden control; otherwise it creates one and adds it both to the
            // panel and to the pool, so later searches can hide and reuse it.
            for (int i = 0; i < this.web_ItemList.Count; i++)
            {
                if (this.web_ItemList[i].Visibility == Visibility.Hidden)
                {
                    return this.web_ItemList[i];
                }
            }
            Web_Item Web_Item = new Web_Item();
            this._wp_all.Children.Add(Web_Item);
            this.web_ItemList.Add(Web_Item);
            return Web_Item;
        }
        //关闭程序
        private void Close_App(object sender,RoutedEventArgs e)
        {
            // Terminates the whole process with exit code 0.
            Environment.Exit(0);
        }
        private void Move_Window(object sender,MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        private void SearchUrl(object sender,RoutedEventArgs e)
        {
            string searchWord = this._Search_word.Text;
            // Hiding every pooled control first resets the view, so only this search's matches are
            // shown.
            foreach (var item in this.web_ItemList)
            {
                item.Visibility = Visibility.Hidden;
            }
            foreach (var item in urlDataList)
            {
                string item_url = item.url;
                string item_name = item.name;
                string item_password = item.password;
                bool isAdd = false;
                // With an empty search every unprotected entry is shown; with text, an unprotected
                // entry shows if its name or url contains it, case-sensitively.
                if (string.IsNullOrEmpty(searchWord)&& string.IsNullOrEmpty(item_password))
                {
                    isAdd = true;
                }
                if (!string.IsNullOrEmpty(searchWord) && string.IsNullOrEmpty(item_password))
                {
                    if (item_name.IndexOf(searchWord) >= 0)
                    {
                        isAdd = true;
                    }
                    if (item_url.IndexOf(searchWord) >= 0)
                    {
                        isAdd = true;
                    }
                }
                // A protected entry shows only when the search text equals its decrypted password;
                // for example, an entry saved with "abc" appears when "abc" is typed, and its name
                // and url are then decrypted with "abc".
                if (item_password.Length>0)
                {
                    if (AesClass.AesDecrypt(item_password, "1120").Length > 0)
                    {
                        if (AesClass.AesDecrypt(item_password, "1120") == searchWord)
                        {
                            item_password = AesClass.AesDecrypt(item_password, "1120");
                            item_name = AesClass.AesDecrypt(item_name, item_password);
                            item_url = AesClass.AesDecrypt(item_url, item_password);
                            isAdd = true;
                        }
                    }
                    
                }
                if (isAdd)
                {
                    Web_Item Web_Item = GetItem();
                    Web_Item.SetData(item_url, item_name, item_password);
                    Web_Item.Visibility = Visibility.Visible;
                }
            }
        }
        private void AddUrl(object sender, RoutedEventArgs e)
        {
            string url = this._addUrl_url.Text;
            string name = this._addUrl_name.Text;
            string password = this._addUrl_password.Text;
            // Checks url, then name, showing one message and saving nothing if either is blank.
            if (string.IsNullOrWhiteSpace(url))
            {
                MessageBox.Show("网址不能为空");
            }
            else if (string.IsNullOrWhiteSpace(name))
            {
                MessageBox.Show("名称不能为空");
            }
            else
            {
                // With a password, url and name are encrypted under it and the password under the
                // fixed key, matching what SearchUrl decrypts.
                if (!string.IsNullOrEmpty(password))
                {
                    url = AesClass.AesEncrypt(url, password);
                    name = AesClass.AesEncrypt(name, password);
                    password = AesClass.AesEncrypt(password,"1120");
                }
                Data_Url new_data = Date_xml.AddUrl(url, name, password);
                // The new entry joins the list but is not displayed until the next search.
                this.urlDataList.Add(new_data);
                MessageBox.Show("添加成功");
            }
        }
        private void UpdateUrl(object sender, RoutedEventArgs e)
        {
            string url = this._addUrl_url.Text;
            string name = this._addUrl_name.Text;
            string password = this._addUrl_password.Text;
            if (string.IsNullOrWhiteSpace(url))
            {
                MessageBox.Show("网址不能为空");
                return;
            }
            if (string.IsNullOrWhiteSpace(name))
            {
                MessageBox.Show("名称不能为空");
                return;
            }
            // ECB with the same key is deterministic, so this reproduces the stored url ciphertext
            // only when the typed url and password equal those used when adding.
            if (!string.IsNullOrEmpty(password))
            {
                url = AesClass.AesEncrypt(url, password);
                name = AesClass.AesEncrypt(name, password);
                password = AesClass.AesEncrypt(password, "1120");
            }
            Date_xml.UpdateUrl(url, name, password);
            // The cached list is patched the same way as the file, so later searches see the new
            // name and password.
            foreach (var item in this.urlDataList)
            {
                if (item.url == url)
                {
                    item.name = name;
                    item.password = password;
                }
            }
            MessageBox.Show("修改成功");
        }
        private void DelUrl(object sender, RoutedEventArgs e)
        {
            string url = this._addUrl_url.Text;
            string name = this._addUrl_name.Text;
            string password = this._addUrl_password.Text;
            if (string.IsNullOrWhiteSpace(url))
            {
                MessageBox.Show("网址不能为空");
                return;
            }
            if (string.IsNullOrWhiteSpace(name))
            {
                MessageBox.Show("名称不能为空");
                return;
            }
            if (!string.IsNullOrEmpty(password))
            {
                url = AesClass.AesEncrypt(url, password);
                name = AesClass.AesEncrypt(name, password);
                password = AesClass.AesEncrypt(password, "1120");
            }
            // Entries are matched by url alone, in the file and in the list, after the same
            // encryption as when adding.
            Date_xml.DelUrl(url);
            this.urlDataList.RemoveAll(item => item.url == url);
            MessageBox.Show("删除成功");
        }
        private void AddUrlPanelClick(object sender,RoutedEventArgs e)
        {
            this._addUrl_url.Text = "";
            this._addUrl_name.Text = "";
            this._addUrl_password.Text = "";
            this._AddPanel.Visibility = Visibility.Visible;
        }
        private void HideUrlPanelClick(object sender, MouseButtonEventArgs e)
        {
            this._AddPanel.Visibility = Visibility.Hidden;
        }
    }
}
