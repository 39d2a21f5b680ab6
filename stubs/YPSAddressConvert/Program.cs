// Stand-in for the YPS address converter (the maker's YPSAddressConvert.exe), which LicenseToolPatch writes out
// and runs as its last step and which is not in this source. It changes nothing and exits 0.
// See README, "Stand-ins (stubs/)".
namespace YPSAddressConvert
{
    class Program
    {
        static void Main()
        {
        }
    }
}
