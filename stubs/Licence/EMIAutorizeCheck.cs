// Stand-in for the maker's licence client (WelviVio.LIB.EMIAutorizeCheck).
// There is no licence service here: every module is refused, and nothing changes that.
namespace WelviVio.LIB
{
    public enum EMIModuleType
    {
        P_EMI_PipeS
    }

    public static class EMIAutorizeCheck
    {
        public static bool IsEmiAuthorizeOk(EMIModuleType moduleType)
        {
            return false;
        }
    }
}
