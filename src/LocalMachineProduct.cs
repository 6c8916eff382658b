using System;
using InstallerExplorer.Classes;
using Microsoft.Win32;

namespace InstallerExplorer {
    /// <summary>
    /// Reads the same values as ARPProduct but takes SystemComponent from the registry and leaves
    /// DisplayIcon empty.
    /// </summary>
    public class LocalMachineProduct : RegistryProduct {
        #region Member functions
        /// <summary>Loads registry values from the given registry key</summary>
        /// <param name="parentRegistryKey">Registry key to load from</param>
        public override void Load(RegistryKey parentRegistryKey) {
            // Disposes the key passed in, so the caller must not use it after Load returns.
            using (parentRegistryKey) {
                // Load all data from the given registry key
                Title = parentRegistryKey.GetValue("DisplayName") as string;
                Version = parentRegistryKey.GetValue("DisplayVersion") as string;
                Publisher = parentRegistryKey.GetValue("Publisher") as string;
                UninstallString = parentRegistryKey.GetValue("UninstallString") as string;
                RegistryPath = parentRegistryKey.Name;

                LocalFile = parentRegistryKey.GetValue(@"LocalPackage") as string;
                OriginalFile = parentRegistryKey.GetValue(@"InstallSource") as string;

                InstalledPath = parentRegistryKey.GetValue(@"InstallLocation") as string;

                // A missing value gives null and so false; a nonzero DWORD gives true, e.g. 1
                // gives true and 0 gives false. A string value other than "True" or "False" throws
                // FormatException.
                SystemComponent = Convert.ToBoolean(parentRegistryKey.GetValue(@"SystemComponent"));
                // Set to an empty string rather than null, so this product always shows a blank
                // icon path.
                DisplayIcon = "";
            }
        }
        #endregion

        #region constructor/destructor
        /// <summary>
        /// Default constructor of LocalMachineProduct
        /// </summary>
        public LocalMachineProduct() {
        }
        /// <summary>Constructs a local machine product from a Registry Key</summary>
        /// <param name="parentRegistryKey">Registry key to load product values from</param>
        public LocalMachineProduct(RegistryKey parentRegistryKey) {
            // The base parameterless constructor runs first, so Load runs only once here.
            Load(parentRegistryKey);
        }
        #endregion
    }
}
