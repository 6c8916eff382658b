using System;
using Microsoft.Win32;

namespace InstallerExplorer.Classes {
    public class ARPProduct : RegistryProduct {
        #region public functions
        /// <summary>Loads registry values from the given registry key</summary>
        /// <param name="parentRegistryKey">Registry key to load from</param>
        public override void Load(RegistryKey parentRegistryKey) {
            // Disposes the key passed in, so the caller must not use it again after Load returns.
            using (parentRegistryKey) {
                // Load all data from the given registry key
                Title = parentRegistryKey.GetValue("DisplayName") as string;
                // Values stored as a non-string type, such as a DWORD, come back as null through
                // the "as string" cast rather than throwing.
                Version = parentRegistryKey.GetValue("DisplayVersion") as string;
                Publisher = parentRegistryKey.GetValue("Publisher") as string;
                UninstallString = parentRegistryKey.GetValue("UninstallString") as string;
                // Name is the full key path, including the hive, not only the subkey name.
                RegistryPath = parentRegistryKey.Name;

                LocalFile = parentRegistryKey.GetValue("LocalPackage") as string;
                OriginalFile = parentRegistryKey.GetValue("InstallSource") as string;

                InstalledPath = parentRegistryKey.GetValue("InstallLocation") as string;

                // Fixed to false here; the SystemComponent registry value is not read for this
                // product type.
                SystemComponent = false;

                DisplayIcon = parentRegistryKey.GetValue("DisplayIcon") as string;

            }
        }

        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// Default constructor of ARPProduct
        /// </summary>
        public ARPProduct() {
        }
        /// <summary>Constructs an ARP product from a Registry Key</summary>
        /// <param name="parentRegistryKey">Registry key to load product values from</param>
        public ARPProduct(RegistryKey parentRegistryKey) {
            // The base parameterless constructor runs first, so Load is called exactly once.
            Load(parentRegistryKey);
        }
        #endregion
    }
}
