/*
 * A borderless popup hidden from the taskbar that wraps a Ctl_Trackbar and forwards every value
 * change through ValueSelected. It closes itself as soon as it loses activation.
 */
using System;
using System.Windows.Forms;

using MelleLin.Data;

namespace MelleLin.Gui
{
    public partial class Form_Trackbar : Form
    {
        public delegate void ValueSelectedEventHandler(int value);
        public event ValueSelectedEventHandler ValueSelected;

        public int SelectedValue
        {
            get { return ctl_Trackbar.SelectedValue; }
            set { ctl_Trackbar.SelectedValue = value; }
        }

        /// <summary>
        /// Runs after InitializeComponent, so these arguments override the designer's name and 1–30
        /// range.
        /// </summary>
        public Form_Trackbar(string ValueName, int minValue, int maxValue)
        {
            InitializeComponent();

            ctl_Trackbar.ValueName = ValueName;
            ctl_Trackbar.ValueMin = minValue;
            ctl_Trackbar.ValueMax = maxValue;
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            // Activating any other window closes and dismisses the popup.
            this.Close();
        }


        private void ctl_Trackbar_ValueChanged(int value)
        {
            if (ValueSelected != null)
                ValueSelected(value);
        }
    }
}
