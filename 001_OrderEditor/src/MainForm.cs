/*
 * Hosts the order editor control in a maximized form and, given a non-empty path, loads that order
 * file at startup.
 */
using System;
using System.Windows.Forms;

namespace OrderEditor {
    public partial class MainForm : Form {
        public MainForm(string path) {
            InitializeComponent();
            if (!String.IsNullOrEmpty(path)) {
                this.ctl_OrderEditor1.LoadOrderFile(path);
            }
        }
    }
}
