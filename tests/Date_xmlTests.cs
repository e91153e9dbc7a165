/*
 * Tests Date_xml's read, add, update and delete calls against a scratch copy of the data.xml
 * shipped beside the test binary. The constructor points the static data_path at a new temp file
 * before each test, and Dispose deletes it, so entries never carry over between tests.
 * AddProtected stores entries the way a protected entry is built, and the tests decrypt them with
 * AesClass to check what each password reveals.
 */
using System;
using System.IO;
using pellalia;
using Xunit;

public class Date_xmlTests : IDisposable
{
    // 每个测试用随程序发布的 data.xml 的临时副本
    public Date_xmlTests()
    {
        Date_xml.data_path = Path.GetTempFileName();
        // Overwrite must be allowed because GetTempFileName has already created the empty target
        // file.
        File.Copy(AppContext.BaseDirectory + "data.xml", Date_xml.data_path, true);
    }

    public void Dispose()
    {
        File.Delete(Date_xml.data_path);
    }

    // 与 MainWindow.AddUrl 相同：网址和名称用密码加密，密码用 "1120" 加密
    private static Data_Url AddProtected(string url, string name, string password)
    {
        // The entry's password is itself stored encrypted under the fixed "1120" key, so a reader
        // first recovers it and then uses it to decrypt url and name.
        return Date_xml.AddUrl(AesClass.AesEncrypt(url, password), AesClass.AesEncrypt(name, password), AesClass.AesEncrypt(password, "1120"));
    }

    [Fact]
    public void ShippedDataLoadsEmpty()
    {
        Assert.Empty(Date_xml.GetAllXmlDatas());
    }

    [Fact]
    public void AddPlainAndProtected()
    {
        Date_xml.AddUrl("https://a.example", "甲", "");
        AddProtected("https://b.example", "乙", "pw");

        var datas = Date_xml.GetAllXmlDatas();
        Assert.Equal(2, datas.Count);
        // Entries come back in insertion order, and a plain entry is stored verbatim.
        Assert.Equal(("https://a.example", "甲", ""), (datas[0].url, datas[0].name, datas[0].password));
        Assert.DoesNotContain("b.example", datas[1].url);
        Assert.NotEqual("乙", datas[1].name);
        Assert.NotEqual("pw", datas[1].password);
    }

    [Fact]
    public void ProtectedRevealsOnlyWithItsPassword()
    {
        AddProtected("https://b.example", "乙", "pw");

        Data_Url data = Date_xml.GetAllXmlDatas()[0];
        string password = AesClass.AesDecrypt(data.password, "1120");
        Assert.Equal("pw", password);
        Assert.Equal("https://b.example", AesClass.AesDecrypt(data.url, password));
        Assert.Equal("乙", AesClass.AesDecrypt(data.name, password));
        // A wrong password must not reproduce the plaintext, whatever AesDecrypt returns instead.
        Assert.NotEqual("https://b.example", AesClass.AesDecrypt(data.url, "wrong"));
        Assert.NotEqual("乙", AesClass.AesDecrypt(data.name, "wrong"));

        // 中文密码
        AddProtected("https://c.example", "丙", "密码");
        // Index 1 because the "pw" entry stays first.
        data = Date_xml.GetAllXmlDatas()[1];
        Assert.Equal("https://c.example", AesClass.AesDecrypt(data.url, AesClass.AesDecrypt(data.password, "1120")));
    }

    [Fact]
    public void UpdateChangesOnlyThatUrl()
    {
        Date_xml.AddUrl("https://a.example", "甲", "");
        Date_xml.AddUrl("https://b.example", "乙", "");

        // The entry is found by its url; only its name changes.
        Date_xml.UpdateUrl("https://b.example", "丙", "");

        Assert.Equal(new[] { "甲", "丙" }, Date_xml.GetAllXmlDatas().ConvertAll(data => data.name));
    }

    [Fact]
    public void DelRemovesOnlyThatUrl()
    {
        Date_xml.AddUrl("https://a.example", "甲", "");
        Date_xml.AddUrl("https://b.example", "乙", "");

        Date_xml.DelUrl("https://a.example");

        // Assert.Single fails unless exactly one entry remains and returns it.
        Data_Url data = Assert.Single(Date_xml.GetAllXmlDatas());
        Assert.Equal("https://b.example", data.url);
    }
}
