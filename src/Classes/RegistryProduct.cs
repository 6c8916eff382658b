/*
 * Holds the common data for an installed-product entry read from the registry: string and boolean
 * properties that a subclass's Load fills from one registry key, plus a validity check over those
 * values. The ComponentModel attributes give each property a description, read-only flag and
 * category for property-grid style display. Subclasses decide which registry values map to which
 * property.
 */
using InstallerExplorer.Interfaces;
using System;
using System.ComponentModel;
using Microsoft.Win32;

namespace InstallerExplorer.Classes {
    public abstract class RegistryProduct : IRegistryProduct {

        #region Abstract Functions
        /// <summary>
        /// The overrides shown read named values from the key and then dispose it by wrapping it in
        /// a using block, which matches the interface contract.
        /// </summary>
        public abstract void Load(RegistryKey parentRegistryKey);
        #endregion

        #region public functions
        /// <summary>
        /// Returns if product is valid (has an uninstall string,
        /// a title or a cached installer)
        /// </summary>
        /// <returns>true if valid, else false</returns>
        public bool IsValid() {
            // Any one non-empty value is enough: a key with only DisplayName set passes through
            // Title, while all three null or empty gives false.
            return !String.IsNullOrEmpty(UninstallString) ||
                !String.IsNullOrEmpty(Title) ||
                !String.IsNullOrEmpty(LocalFile);
        }
        #endregion

        #region properties

        [Description("Title of the Product"), ReadOnly(true), Category("Public settings")]
        public string Title {
            get;
            set;
        }

        [Category("Public settings"), ReadOnly(true)]
        [Description("Version of the product")]
        public string Version {
            get;
            set;
        }

        [ReadOnly(true)]
        [Description("The publisher of the product")]
        [Category("Public settings")]
        public string Publisher {
            get;
            set;
        }

        [ReadOnly(true)]
        [Category("Advanced settings")]
        [Description("Command line used when uninstalling this product")]
        public string UninstallString {
            get;
            set;
        }

        [Category("Advanced settings"),
            ReadOnly(true),
            Description("Location in registry")]
        public string RegistryPath {
            get;
            set;
        }

        [Category("Advanced settings"),
            ReadOnly(true),
            Description("Path of cached installer")]
        public string LocalFile {
            get;
            set;
        }

        [ReadOnly(true)]
        [Category("Advanced settings")]
        [Description("Path of original Installer")]
        public string OriginalFile {
            get;
            set;
        }

        [Category("Public settings"),
            ReadOnly(true),
            Description("Path to icon used to represent this product")]
        public string DisplayIcon {
            get;
            set;
        }
        [ReadOnly(true),
            Category("Advanced settings"),
            Description("The path this product is installed to")]
        public string InstalledPath {
            get;
            set;
        }

        [ReadOnly(true),
            Category("Advanced settings"),
            Description("Marked as System component")]
        public bool SystemComponent {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Calls the abstract Load from the base constructor, so the derived override runs after the
        /// derived field initializers but before the derived constructor body.
        /// </summary>
        public RegistryProduct(RegistryKey parentRegistryKey) {
            // The key is handed to Load, which disposes it, so the caller should not use the key
            // after this constructor returns.
            Load(parentRegistryKey);
        }

        /// <summary>
        /// All properties stay at their defaults (null strings, false) until Load is called.
        /// </summary>
        public RegistryProduct() {
        }
    }
}
