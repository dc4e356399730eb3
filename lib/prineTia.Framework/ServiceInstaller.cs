using System;
using System.Diagnostics;
using System.ServiceProcess;
using Microsoft.Win32;

namespace prineTia.Framework
{
    public enum ServiceState
    {
        eUnknown = 0,
        eStopped = 1,
        eStartPending = 2,
        eStopPending = 3,
        eRunning = 4,
        eContinuePending = 5,
        ePausePending = 6,
        ePaused = 7,
    }

    /// <summary>Program and database folder a service is registered with.</summary>
    public class APService
    {
        public string exepath { get; set; }
        public string dbpath { get; set; }
    }

    /// <summary>
    /// Windows services of the product: looked up in the registry (HKLM\SYSTEM\CurrentControlSet\Services),
    /// started and stopped through the service manager, created with sc.exe. Where there is no
    /// Windows service manager (Mono on Linux) no service is installed and the other calls fail.
    /// </summary>
    public static class ServiceInstaller
    {
        private const string ServicesKey = @"SYSTEM\CurrentControlSet\Services\";

        public static bool ServiceIsInstalled(string serviceName_)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(ServicesKey + serviceName_))
                return key != null;
        }

        public static void StartService(string serviceName_)
        {
            using (var sc = new ServiceController(serviceName_))
            {
                if (sc.Status != ServiceControllerStatus.Running)
                {
                    sc.Start();
                    sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                }
            }
        }

        public static void StopService(string serviceName_)
        {
            using (var sc = new ServiceController(serviceName_))
            {
                if (sc.Status != ServiceControllerStatus.Stopped)
                {
                    sc.Stop();
                    sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                }
            }
        }

        public static ServiceState GetServiceStatus(string serviceName_)
        {
            if (!ServiceIsInstalled(serviceName_)) return ServiceState.eUnknown;
            using (var sc = new ServiceController(serviceName_))
                return (ServiceState)(int)sc.Status;
        }

        /// <summary>
        /// The service's program and the folder after its --db-path= argument, read from its
        /// command line (ImagePath); empty values when the service is not installed.
        /// </summary>
        public static APService ServiceInfo(string serviceName_)
        {
            var info = new APService { exepath = string.Empty, dbpath = string.Empty };
            using (var key = Registry.LocalMachine.OpenSubKey(ServicesKey + serviceName_))
            {
                string image = key?.GetValue("ImagePath") as string;
                if (string.IsNullOrEmpty(image)) return info;
                string rest;
                if (image.StartsWith("\""))
                {
                    int end = image.IndexOf('"', 1);
                    info.exepath = image.Substring(1, end - 1);
                    rest = image.Substring(end + 1);
                }
                else
                {
                    int space = image.IndexOf(' ');
                    info.exepath = space < 0 ? image : image.Substring(0, space);
                    rest = space < 0 ? string.Empty : image.Substring(space);
                }
                int db = rest.IndexOf("--db-path=");
                if (db >= 0)
                    info.dbpath = rest.Substring(db + "--db-path=".Length).Trim().Trim('"');
            }
            return info;
        }

        /// <summary>Registers the service with the service manager (sc.exe create).</summary>
        public static void Install(string serviceName_, string displayName_, string exePath_, string args_, bool autoStart_)
        {
            string binPath = "\\\"" + exePath_ + "\\\"" + (string.IsNullOrEmpty(args_) ? string.Empty : " " + args_);
            var psi = new ProcessStartInfo("sc.exe", "create " + serviceName_ + " binPath= \"" + binPath + "\" DisplayName= \"" + displayName_ + "\" start= " + (autoStart_ ? "auto" : "demand"))
            {
                UseShellExecute = false,
                CreateNoWindow = true,
            };
            using (var p = Process.Start(psi))
            {
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new InvalidOperationException("sc.exe create " + serviceName_ + " failed with " + p.ExitCode);
            }
        }

        /// <summary>Points the service at a new program and database folder (its ImagePath).</summary>
        public static void UpdateServiceDbPath(string serviceName_, string exePath_, string dbPath_, string dbArg_)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(ServicesKey + serviceName_, true))
            {
                if (key == null)
                    throw new InvalidOperationException("Service " + serviceName_ + " is not installed");
                key.SetValue("ImagePath", "\"" + exePath_ + "\" " + dbArg_ + "\"" + dbPath_ + "\"", RegistryValueKind.ExpandString);
            }
        }

        /// <summary>Reads a registry value of a hive named like "HKEY_CURRENT_USER"; false when it is missing.</summary>
        public static bool ReadRegistryValue(string hive_, string keyPath_, string valueName_, out object value_)
        {
            value_ = Registry.GetValue(hive_ + "\\" + keyPath_, valueName_, null);
            return value_ != null;
        }
    }
}
