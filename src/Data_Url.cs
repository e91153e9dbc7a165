/*
 * Plain record of one entry's url, name and password strings.
 */
namespace pellalia
{
    class Data_Url
    {
        public string url = "";
        public string name = "";
        public string password = "";
        public Data_Url()
        {
        }
    }
}
