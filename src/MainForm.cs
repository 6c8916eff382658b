using System;
using System.Windows.Forms;
using InstallerExplorer.Classes;
using Microsoft.Win32;

namespace InstallerExplorer {
    /// <summary>
    /// Main window: lists the installed products beside a read-only view of the selected one.
    /// </summary>
    public class MainForm : Form {
        #region Member variables
        private const string UninstallKeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private const string ProductsKeyPath =
            @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData\S-1-5-18\Products";

        internal ListView productListView;
        internal PropertyGrid productPropertyGrid;
        private ListViewColumnSorter columnSorter;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the main window and fills its list from the registry
        /// </summary>
        public MainForm() {
            InitializeComponent();
            AddProducts(UninstallKeyPath, "", key => new ARPProduct(key));
            AddProducts(ProductsKeyPath, @"\InstallProperties", key => new LocalMachineProduct(key));
        }
        #endregion

        #region Private functions
        /// <summary>Lays out the product list and the property view</summary>
        private void InitializeComponent() {
            productListView = new ListView();
            productListView.Dock = DockStyle.Fill;
            productListView.View = View.Details;
            productListView.FullRowSelect = true;
            productListView.MultiSelect = false;
            productListView.Columns.Add("Title", 250);
            productListView.Columns.Add("Version", 100);
            productListView.Columns.Add("Publisher", 200);
            columnSorter = new ListViewColumnSorter();
            productListView.ListViewItemSorter = columnSorter;
            productListView.ColumnClick += ProductListView_ColumnClick;
            productListView.SelectedIndexChanged += ProductListView_SelectedIndexChanged;

            productPropertyGrid = new PropertyGrid();
            productPropertyGrid.Dock = DockStyle.Fill;

            SplitContainer splitContainer = new SplitContainer();
            splitContainer.Dock = DockStyle.Fill;
            splitContainer.Panel1.Controls.Add(productListView);
            splitContainer.Panel2.Controls.Add(productPropertyGrid);

            Text = "InstallerExplorer";
            ClientSize = new System.Drawing.Size(900, 500);
            Controls.Add(splitContainer);
            splitContainer.SplitterDistance = 560;
        }

        /// <summary>
        /// Adds a row for each valid product under a HKEY_LOCAL_MACHINE key
        /// </summary>
        /// <param name="keyPath">Key whose subkeys hold the products</param>
        /// <param name="productSubKeyPath">Path below each subkey to the product's values</param>
        /// <param name="createProduct">Loads a product from a key opened for it alone</param>
        private void AddProducts(string keyPath, string productSubKeyPath, Func<RegistryKey, RegistryProduct> createProduct) {
            using (RegistryKey parentKey = Registry.LocalMachine.OpenSubKey(keyPath)) {
                if (parentKey == null) {
                    return;
                }
                foreach (string subKeyName in parentKey.GetSubKeyNames()) {
                    RegistryKey productKey = parentKey.OpenSubKey(subKeyName + productSubKeyPath);
                    if (productKey == null) {
                        continue;
                    }
                    RegistryProduct product = createProduct(productKey);
                    if (product.IsValid()) {
                        ListViewItem item = new ListViewItem(new[] { product.Title, product.Version, product.Publisher });
                        item.Tag = product;
                        productListView.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>Sorts by the clicked column, flipping the order when it is already sorted</summary>
        internal void ProductListView_ColumnClick(object sender, ColumnClickEventArgs e) {
            if (e.Column == columnSorter.SortColumn && columnSorter.Order == SortOrder.Ascending) {
                columnSorter.Order = SortOrder.Descending;
            }
            else {
                columnSorter.SortColumn = e.Column;
                columnSorter.Order = SortOrder.Ascending;
            }
            productListView.Sort();
        }

        /// <summary>Shows the selected row's product in the property view</summary>
        private void ProductListView_SelectedIndexChanged(object sender, EventArgs e) {
            productPropertyGrid.SelectedObject =
                productListView.SelectedItems.Count > 0 ? productListView.SelectedItems[0].Tag : null;
        }
        #endregion
    }
}
