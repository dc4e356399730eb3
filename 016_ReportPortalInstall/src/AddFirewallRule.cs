using System;
namespace ReportPortalInstall
{
    /// <summary>
    /// Helper function to adjust the firewall rules in windows, to add a new exception
    /// </summary>
    public class AddFirewallRule
    {
        /// <summary>
        /// Exception message display if an error occured
        /// </summary>
        public static string AddrRuleError = string.Empty;

        /// <summary>
        /// Method to add a new firewall rule for our Report Portal
        /// </summary>
        public static bool AddFireWallRule(int port_, string RuleName_)
        {            
            // Left null here; the second block runs only after the first one succeeded, because a
            // failed creation returns early.
            NetFwTypeLib.INetFwMgr firewallManager = null;
            try
            {
                firewallManager = (NetFwTypeLib.INetFwMgr)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwMgr"));
            }
            catch (Exception exc)
            {
                AddrRuleError = exc.Message;
                return false;
            }
        
            try
            {
                NetFwTypeLib.INetFwOpenPort openPort = (NetFwTypeLib.INetFwOpenPort)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FWOpenPort"));
                // The rule goes into the currently active firewall profile only, not into every
                // profile.
                NetFwTypeLib.INetFwProfile firewallPolicy = firewallManager.LocalPolicy.CurrentProfile;

                openPort.Scope = NetFwTypeLib.NET_FW_SCOPE_.NET_FW_SCOPE_ALL;
                openPort.Enabled = true;
                openPort.Protocol = NetFwTypeLib.NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
                openPort.Name = RuleName_;
                openPort.Port = port_;

                // All properties are set before adding, so the port is opened with the final
                // scope, protocol and name.
                firewallPolicy.GloballyOpenPorts.Add(openPort);

                return true;
            }
            catch (Exception exc)
            {
                AddrRuleError = exc.Message;
                return false;
            }
        }
    }
}
