using System.Windows.Forms;
using System.Collections;

namespace InstallerExplorer {
    /// <summary>
    /// Sorts ListViewItems by the text of one subitem, case-insensitively, in the direction set by
    /// Order.
    /// </summary>
    public class ListViewColumnSorter : IComparer {
        #region Member variables
        private int ColumnToSort;
        private SortOrder OrderOfSort;

        // Case-insensitive comparer object.
        private CaseInsensitiveComparer ObjectCompare;
        #endregion

        #region Constructor
        /// <summary>
        /// Gets an instance of the ListViewColumnSorter
        /// </summary>
        public ListViewColumnSorter() {
            // Initialize the column to '0'.
            this.ColumnToSort = 0;

            // Initialize the sort order to 'none'.
            this.OrderOfSort = SortOrder.None;

            // Initialize the CaseInsensitiveComparer object.
            this.ObjectCompare = new CaseInsensitiveComparer();
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Compares the two items in the ListView
        /// </summary>
        /// <param name="x">First list view item to compare</param>
        /// <param name="y">Second list view item to compare</param>
        /// <returns>
        /// When -, first string comes before second string
        /// When +, second string comes before first string
        /// When 0, identical
        /// </returns>
        public int Compare(object x, object y) {
            // SubItems[ColumnToSort] throws if an item has fewer subitems than SortColumn + 1.
            int compareResult;
            ListViewItem listViewX;
            ListViewItem listViewY;

            // Cast the objects to be compared to ListViewItem objects.
            listViewX = (ListViewItem)x;
            // Throws InvalidCastException if the list holds anything other than ListViewItem.
            listViewY = (ListViewItem)y;

            // Compare the two items.
            compareResult = this.ObjectCompare.Compare(
                listViewX.SubItems[ColumnToSort].Text,
                listViewY.SubItems[ColumnToSort].Text);

            // Calculate correct return value based on object comparison.
            if (OrderOfSort == SortOrder.Ascending) {
                // Ascending sort is selected, return normal result of compare operation.
                return compareResult;
            }
            else if (OrderOfSort == SortOrder.Descending) {
                // Descending sort is selected, return negative result of compare operation.
                return (-compareResult);
            }

            // Return '0' to indicate they are equal.
            return 0;
        }
        #endregion

        #region Properties
        /// <summary>Current column to sort ListView by</summary>
        public int SortColumn {
            // Not range-checked; a negative or too-large column fails later in Compare.
            set {
                ColumnToSort = value;
            }
            get {
                return ColumnToSort;
            }
        }

        /// <summary>Current SortOrder of the ListView</summary>
        public SortOrder Order {
            // With SortOrder.None every pair compares equal, so a sort keeps no defined order.
            set {
                OrderOfSort = value;
            }
            get {
                return OrderOfSort;
            }
        }
        #endregion
    }
}
