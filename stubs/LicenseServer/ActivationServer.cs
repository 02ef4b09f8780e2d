// Stand-in for the maker's licence server, which can't be had here.
// It always refuses: no licence code is valid, and no machine holds an activated licence.
namespace LicenseServer
{
    public static class ActivationServer
    {
        public static string Activate(string product, string email, string serial, string machineId)
        {
            return "The licence server refused the licence code \"" + serial + "\" for " + email + " on this machine.";
        }

        public static bool IsActivated(string product, string machineId)
        {
            return false;
        }
    }
}
