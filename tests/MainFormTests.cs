/*
 * Tests MainForm against a private registry. The static constructor points Mono's registry at a
 * random temporary folder and writes three Uninstall entries and two Installer product keys, all
 * before any form is built. Each test gets a newly built and shown form, which reads that data in
 * its constructor. The tests then check the listed rows, column sorting and the property view for
 * a selected row.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using InstallerExplorer.Classes;
using Microsoft.Win32;
using Xunit;

namespace InstallerExplorer.Tests {
    /// <summary>
    /// Goes through MainForm on a temporary registry holding products of both kinds
    /// </summary>
    public class MainFormTests : IDisposable {
        /// <summary>
        /// Built once per test instance; the static constructor has already run, so the registry
        /// data exists when MainForm reads it.
        /// </summary>
        private readonly MainForm form = new MainForm();

        /// <summary>Shows the main window, as Application.Run does</summary>
        public MainFormTests() {
            form.Show();
        }

        #region Registry data
        static MainFormTests() {
            // Mono reads MONO_REGISTRY_PATH once, at the first registry access of the process.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH",
                Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            const string keyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\";
            AddProduct(keyPath + @"Uninstall\Zeta", "Zeta Tool", "1.0", "Acme");
            AddProduct(keyPath + @"Uninstall\alpha", "alpha viewer", "2.5", "Zorro Ltd");
            // With no title only DisplayVersion is written; the tests expect this entry to be left
            // out of the list.
            AddProduct(keyPath + @"Uninstall\OnlyVersion", null, "9.9", null);
            const string productsPath = keyPath + @"Installer\UserData\S-1-5-18\Products\";
            AddProduct(productsPath + @"ABC\InstallProperties", "Msi Product", "4.0", "Contoso");
            // Has no InstallProperties subkey, so AddProducts finds no product key there and skips
            // it.
            Registry.LocalMachine.CreateSubKey(productsPath + "NoInstallProperties").Close();
        }

        private static void AddProduct(string path, string title, string version, string publisher) {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(path)) {
                key.SetValue("DisplayVersion", version);
                if (title != null) {
                    key.SetValue("DisplayName", title);
                    key.SetValue("Publisher", publisher);
                    key.SetValue("SystemComponent", 1);
                    key.SetValue("DisplayIcon", "icon.ico");
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns one column's texts in the list's current display order.
        /// </summary>
        private string[] Column(int column) {
            return form.productListView.Items.Cast<ListViewItem>().Select(item => item.SubItems[column].Text).ToArray();
        }

        [Fact]
        public void ListsValidProductsOfBothSources() {
            // Sorted here because the unsorted order follows registry enumeration.
            Assert.Equal(new[] { "alpha viewer", "Msi Product", "Zeta Tool" }, Column(0).OrderBy(title => title));
            foreach (ListViewItem item in form.productListView.Items) {
                RegistryProduct product = (RegistryProduct)item.Tag;
                Assert.Equal(new[] { product.Title, product.Version, product.Publisher }, item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(subItem => subItem.Text));
                // Only Windows Installer products read SystemComponent; they leave DisplayIcon empty.
                bool fromInstaller = product.Title == "Msi Product";
                Assert.Equal(fromInstaller, product is LocalMachineProduct);
                Assert.Equal(fromInstaller, product.SystemComponent);
                Assert.Equal(fromInstaller ? "" : "icon.ico", product.DisplayIcon);
            }
        }

        [Fact]
        public void ColumnClickSortsAscendingThenFlipsOrder() {
            // The first click on a new column sorts ascending; the expected lowercase "alpha
            // viewer" first is not what an ordinal comparison would give.
            form.ProductListView_ColumnClick(form.productListView, new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "alpha viewer", "Msi Product", "Zeta Tool" }, Column(0));
            form.ProductListView_ColumnClick(form.productListView, new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "Zeta Tool", "Msi Product", "alpha viewer" }, Column(0));
            // A different column resets to ascending rather than flipping the previous order.
            form.ProductListView_ColumnClick(form.productListView, new ColumnClickEventArgs(2));
            Assert.Equal(new[] { "Acme", "Contoso", "Zorro Ltd" }, Column(2));
        }

        [Fact]
        public void SelectingRowShowsItsProduct() {
            ListViewItem item = form.productListView.Items[1];
            item.Selected = true;
            // The selection change reaches the handler, which puts the row's Tag object itself
            // into the grid.
            Assert.Same(item.Tag, form.productPropertyGrid.SelectedObject);
            item.Selected = false;
            Assert.Null(form.productPropertyGrid.SelectedObject);
        }

        public void Dispose() {
            form.Dispose();
        }
    }
}
