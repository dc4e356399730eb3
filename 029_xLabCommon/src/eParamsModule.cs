/*
 * Holds a module-name constant for use as a parameter module key.
 */
namespace xLab.Common
{
    public class eParamsModule
    {
        public const string ePainManagement = "PainManagement";
    }

}
