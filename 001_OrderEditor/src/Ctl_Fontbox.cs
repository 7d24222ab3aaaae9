/*
 * Font picker control that lists installed font families and four style check boxes, and publishes
 * the chosen font through OnFontChange. Any edit to the combo box or a check box goes through
 * OnChangeFont, which builds a size-100 font and stores it through SelectedFont. The setter then
 * syncs the controls and notifies subscribers. The family list is filled lazily, because a host
 * may assign SelectedFont before the Load event runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace OrderEditor
{
    /// <summary>
    /// The combo box and check boxes are the editing surface, and _selectedFont is the single
    /// stored result that subscribers receive.
    /// </summary>
    public class Ctl_Fontbox : UserControl
    {
        /// <summary>
        /// Subscribers receive the stored Font instance itself.
        /// </summary>
        public delegate void FontChangeEventHandler(Font font);

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox _cbbFontType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox _cbBold;
        private System.Windows.Forms.CheckBox _cbUnderline;
        private System.Windows.Forms.CheckBox _cbItalic;
        private System.Windows.Forms.CheckBox _cbStrikeout;

        public event FontChangeEventHandler OnFontChange;

        #region Selected Font
        /// <summary>
        /// Starts as the system default font, so the getter never returns null before the first
        /// assignment.
        /// </summary>
        private Font _selectedFont = SystemFonts.DefaultFont;
        // Set while the setter shows the assigned font in the combo box and check boxes.
        private bool _syncing;
        public Font SelectedFont
        {
            set
            {
                // Assigning the combo box and check boxes below raises their change events;
                // OnChangeFont ignores them while _syncing is set, so the assigned font is stored
                // as it is and subscribers receive it once. The equality test returns early when
                // an edit rebuilds the font already stored.
                if (!_selectedFont.Equals(value))
                {
                    _selectedFont = value;
                    _syncing = true;

                    // The list must be filled before the family name can be matched. The host's
                    // designer code sets this property before Load.
                    PrepareFontTypesIfNecessay();
                    // A family that is not installed leaves the current combo selection as it is,
                    // while the style check boxes are still updated.
                    if(_cbbFontType.Items.Contains(value.FontFamily.Name))
                    {
                        _cbbFontType.SelectedItem = value.FontFamily.Name;
                    }
                    _cbBold.Checked = value.Bold;
                    _cbItalic.Checked = value.Italic;
                    _cbUnderline.Checked = value.Underline;
                    _cbStrikeout.Checked = value.Strikeout;
                    _syncing = false;

                    InvokeFontChange();
                }
            }

            get
            {
                return _selectedFont;
            }
        }
        #endregion
        public Ctl_Fontbox()
        {
            InitializeComponent();
        }

        private void Ctl_Fontbox_Load(object sender, EventArgs e)
        {
            PrepareFontTypesIfNecessay();
        }

        /// <summary>
        /// Runs at most one real fill, because the item count is zero only before the first call.
        /// Later calls from Load or the setter do nothing.
        /// </summary>
        private void PrepareFontTypesIfNecessay()
        {
            if (_cbbFontType.Items.Count == 0)
            {
                InstalledFontCollection fonts = new InstalledFontCollection();
                foreach (FontFamily family in fonts.Families)
                {
                    _cbbFontType.Items.Add(family.Name);
                }
                // Preselects this family only when it is installed. Otherwise the combo box keeps
                // no selection.
                var song_ti = "宋体";
                if (_cbbFontType.Items.Contains(song_ti))
                {
                    _cbbFontType.SelectedItem = song_ti;
                }
            }
        }

        private void OnChangeFont(object sender, EventArgs e)
        {
            if (_syncing)
            {
                return;
            }
            // Builds the style flags from the check boxes. For example, Bold and Italic checked
            // gives Bold | Italic.
            FontStyle style = FontStyle.Regular;
            if (_cbBold.Checked)
            {
                style |= FontStyle.Bold;
            }
            if (_cbItalic.Checked)
            {
                style |= FontStyle.Italic;
            }
            if (_cbUnderline.Checked)
            {
                style |= FontStyle.Underline;
            }
            if (_cbStrikeout.Checked)
            {
                style |= FontStyle.Strikeout;
            }

            // The size is always 100, and hosts rescale it themselves. If the family cannot take
            // the requested style, the Font constructor throws and the exception is swallowed, so
            // SelectedFont keeps its previous value.
            try
            {
                SelectedFont = new Font(_cbbFontType.Text, 100, style);
            }
            catch { }
        }

        private void _picFontShow_Click(object sender, EventArgs e)
        {
            InvokeFontChange();
        }

        /// <summary>
        /// Calls each subscriber in turn through DynamicInvoke. If one handler throws, the
        /// exception propagates and later handlers are skipped.
        /// </summary>
        void InvokeFontChange()
        {
            if (OnFontChange != null)
            {
                var handlers = OnFontChange.GetInvocationList();
                foreach (var handler in handlers)
                {
                    handler.DynamicInvoke(_selectedFont);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ctl_Fontbox));
            this._cbbFontType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this._cbBold = new System.Windows.Forms.CheckBox();
            this._cbUnderline = new System.Windows.Forms.CheckBox();
            this._cbItalic = new System.Windows.Forms.CheckBox();
            this._cbStrikeout = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _cbbFontType
            // 
            this._cbbFontType.AccessibleDescription = null;
            this._cbbFontType.AccessibleName = null;
            resources.ApplyResources(this._cbbFontType, "_cbbFontType");
            this._cbbFontType.BackgroundImage = null;
            this._cbbFontType.DropDownHeight = 180;
            this._cbbFontType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbbFontType.DropDownWidth = 150;
            this._cbbFontType.Font = null;
            this._cbbFontType.FormattingEnabled = true;
            this._cbbFontType.Name = "_cbbFontType";
            this._cbbFontType.SelectedIndexChanged += new System.EventHandler(this.OnChangeFont);
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // _cbBold
            // 
            this._cbBold.AccessibleDescription = null;
            this._cbBold.AccessibleName = null;
            resources.ApplyResources(this._cbBold, "_cbBold");
            this._cbBold.BackgroundImage = null;
            this._cbBold.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this._cbBold.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this._cbBold.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this._cbBold.Name = "_cbBold";
            this._cbBold.UseVisualStyleBackColor = true;
            this._cbBold.CheckedChanged += new System.EventHandler(this.OnChangeFont);
            // 
            // _cbUnderline
            // 
            this._cbUnderline.AccessibleDescription = null;
            this._cbUnderline.AccessibleName = null;
            resources.ApplyResources(this._cbUnderline, "_cbUnderline");
            this._cbUnderline.BackgroundImage = null;
            this._cbUnderline.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this._cbUnderline.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this._cbUnderline.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this._cbUnderline.Name = "_cbUnderline";
            this._cbUnderline.UseVisualStyleBackColor = true;
            this._cbUnderline.CheckedChanged += new System.EventHandler(this.OnChangeFont);
            // 
            // _cbItalic
            // 
            this._cbItalic.AccessibleDescription = null;
            this._cbItalic.AccessibleName = null;
            resources.ApplyResources(this._cbItalic, "_cbItalic");
            this._cbItalic.BackgroundImage = null;
            this._cbItalic.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this._cbItalic.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this._cbItalic.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this._cbItalic.Name = "_cbItalic";
            this._cbItalic.UseVisualStyleBackColor = true;
            this._cbItalic.CheckedChanged += new System.EventHandler(this.OnChangeFont);
            // 
            // _cbStrikeout
            // 
            this._cbStrikeout.AccessibleDescription = null;
            this._cbStrikeout.AccessibleName = null;
            resources.ApplyResources(this._cbStrikeout, "_cbStrikeout");
            this._cbStrikeout.BackgroundImage = null;
            this._cbStrikeout.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this._cbStrikeout.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this._cbStrikeout.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this._cbStrikeout.Name = "_cbStrikeout";
            this._cbStrikeout.UseVisualStyleBackColor = true;
            this._cbStrikeout.CheckedChanged += new System.EventHandler(this.OnChangeFont);
            // 
            // Ctl_Fontbox
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = null;
            this.Controls.Add(this._cbStrikeout);
            this.Controls.Add(this._cbItalic);
            this.Controls.Add(this._cbUnderline);
            this.Controls.Add(this._cbBold);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._cbbFontType);
            this.Font = null;
            this.Name = "Ctl_Fontbox";
            this.Load += new System.EventHandler(this.Ctl_Fontbox_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
