/*
 * A plain record of four public string fields, with no behaviour of its own.
 */
namespace GCLaunch
{
    public class catagoryType
    {
        public string Catagory;
        public string CatagoryInfo;
        public string Exec;
        public string IconPath;
    }
}
