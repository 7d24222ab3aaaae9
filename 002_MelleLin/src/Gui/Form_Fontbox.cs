/*
 * Hosts a font picker in a borderless popup form and exposes its SelectedFont. When the form loses
 * activation, it closes and then passes the current font to each FontSelected handler in turn, so
 * clicking elsewhere commits the choice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelleLin.Gui
{
    public partial class Form_Fontbox : Form
    {
        public Form_Fontbox()
        {
            InitializeComponent();
        }

        public Font SelectedFont
        {
            get { return this._fontbox.SelectedFont; }
            set { this._fontbox.SelectedFont = value; }
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            PerformFontSelected();
        }

        private void PerformFontSelected()
        {
            this.Close();
            if (FontSelected != null)
            {
                // Each handler is called with the font as it stands after Close, so every
                // subscriber sees the same selection.
                foreach (FontSelectedEventHandler eh in FontSelected.GetInvocationList())
                    eh(this.SelectedFont);
            }
        }

        public delegate void FontSelectedEventHandler(Font selectedFont);
        public event FontSelectedEventHandler FontSelected;
    }
}
