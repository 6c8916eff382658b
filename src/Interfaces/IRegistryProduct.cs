namespace InstallerExplorer.Interfaces {
    public interface IRegistryProduct {
        /// <summary>
        /// Loads a registry product from a given parent registry RegistryKey.
        /// </summary>
        /// <remarks>
        /// The implementing class should call Dispose() on the parentRegistryKey after it
        /// is done with it.
        /// </remarks>
        /// <param name="parentRegistryKey">The parent RegistryKey.</param>
        void Load(Microsoft.Win32.RegistryKey parentRegistryKey);
        /// <summary>
        /// True when the product has at least one of: uninstall string, title or cached installer
        /// path.
        /// </summary>
        bool IsValid();
    }
}
