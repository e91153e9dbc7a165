/*
 * Keeps entries in data.xml beside the executable, under a root Datas element holding Data
 * elements with url, name and password children. Each method loads the whole file, changes the
 * tree and saves it back, so no state is kept between calls. File or format errors propagate to
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace pellalia
{
    class Date_xml
    {
        public static string data_path = AppDomain.CurrentDomain.BaseDirectory + "data.xml";
        
        public static List<Data_Url> GetAllXmlDatas()
        {
            XDocument xDocument = XDocument.Load(data_path);//准备xml文件 
            XElement Datas = xDocument.Element("Datas");
            List<Data_Url> datas = new List<Data_Url>();
            // Descendants finds Data elements at any depth; a Data element missing any of the
            // three children throws.
            foreach (var data in Datas.Descendants("Data"))
            {
                Data_Url new_data = new Data_Url();
                new_data.url = data.Element("url").Value;
                new_data.name = data.Element("name").Value;
                new_data.password = data.Element("password").Value;
                datas.Add(new_data);
            }
            return datas;
        }
        public static Data_Url AddUrl(string url,string name,string password)
        {
            Data_Url urldata = new Data_Url();
            XDocument xDocument = XDocument.Load(data_path);
            XElement Datas = xDocument.Element("Datas");
            XElement NewData = new XElement("Data");
            NewData.Add(new XElement("url", url));
            NewData.Add(new XElement("name", name));
            NewData.Add(new XElement("password", password));
            Datas.Add(NewData);
            xDocument.Save(data_path);
            urldata.url = url;
            urldata.name = name;
            urldata.password = password;
            // The returned object mirrors what was written, so callers can add it to their list
            // without reloading the file.
            return urldata;
        }
        public static void UpdateUrl(string url, string name, string password)
        {
            XDocument xDocument = XDocument.Load(data_path);
            XElement Datas = xDocument.Element("Datas");
            foreach (var data in Datas.Descendants("Data"))
            {
                // Matching is exact on the stored url text; every matching entry is updated, and
                // no match saves the file unchanged.
                if (data.Element("url").Value == url)
                {
                    data.Element("name").Value = name;
                    data.Element("password").Value = password;
                }
            }
            xDocument.Save(data_path);
        }
        public static void DelUrl(string url)
        {
            XDocument xDocument = XDocument.Load(data_path);
            XElement Datas = xDocument.Element("Datas");
            // Removes every entry whose url equals the argument; if none match, the file is saved
            // as it was.
            Datas.Descendants("Data").Where(data => data.Element("url").Value == url).Remove();
            xDocument.Save(data_path);
        }
    }
}
