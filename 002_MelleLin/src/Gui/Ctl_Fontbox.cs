/*
 * Lets the user pick an installed font family, a size from 6 to 60 and four style check boxes, and
 * shows a sample drawn in the chosen font. Any change the user makes to these controls goes
 * through OnChangeFont, which builds a new Font and assigns it to SelectedFont. The SelectedFont
 * setter redraws the preview, writes the values back into the controls and raises OnFontChange.
 * The family list is filled once, either on Load or on the first SelectedFont assignment,
 * whichever comes first.
 */
namespace MelleLin.Gui
{
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;
    using System;

    public class Ctl_Fontbox : UserControl
    {
        #region 事件
        public delegate void FontChangeEventHandler(Font font);

        public event FontChangeEventHandler OnFontChange;
        #endregion
        public Font SelectedFont
        {
            get { return _selectedFont; }
            set
            {
                // Assigning a font equal to the current one does nothing: no redraw and no event.
                if (!_selectedFont.Equals(value))
                {
                    _selectedFont = value;
                    // The preview bitmap is created once, at the picture box size, on first use.
                    // Later assignments draw into the same bitmap.
                    if (_picFontShow.Image == null)
                        _picFontShow.Image = new Bitmap(_picFontShow.Width, _picFontShow.Height);
                    Graphics g = Graphics.FromImage(_picFontShow.Image);
                    g.Clear(Color.White);
                    string sample = "字体";
                    SizeF size = g.MeasureString(sample, _selectedFont);
                    // Centres the sample using its measured size, then lowers it by 3 pixels.
                    g.DrawString(sample, _selectedFont, Brushes.Black, (_picFontShow.Width - size.Width) / 2, (_picFontShow.Height - size.Height) / 2 + 3);
                    g.Dispose();
                    _picFontShow.Invalidate();

                    // Filling the list and writing the controls raise their change events;
                    // OnChangeFont ignores them meanwhile, so no partly written font replaces the
                    // assigned one.
                    _writingControls = true;
                    try
                    {
                        PrepareFontTypesIfNecessay();

                        // A family that is not among the installed names leaves the combo box
                        // selection as it was.
                        if (_cbbFontType.Items.Contains(value.FontFamily.Name))
                            _cbbFontType.SelectedItem = value.FontFamily.Name;
                        // A size outside the 6 to 60 range set in InitializeComponent is rejected by
                        // NumericUpDown with an exception.
                        _nudFontSize.Value = (decimal )value.Size;
                        _cbBold.Checked = value.Bold;
                        _cbItalic.Checked = value.Italic;
                        _cbUnderline.Checked = value.Underline;
                        _cbStrikeout.Checked = value.Strikeout;
                    }
                    finally
                    {
                        _writingControls = false;
                    }

                    InvokeFontChange();
                }
            }
        }
        private Font _selectedFont = SystemFonts.DefaultFont ;
        private bool _writingControls = false;
        private NumericUpDown _nudFontSize;
        private ComboBox _cbbFontType;
        private PictureBox _picFontShow;
        private Label label2;
        private CheckBox _cbBold;
        private CheckBox _cbUnderline;
        private CheckBox _cbItalic;
        private CheckBox _cbStrikeout;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Ctl_Fontbox()
        {
            // 该调用是 Windows 窗体设计器所必需的。
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs e) 
	    {
		    base.OnPaint (e);
		    ControlPaintEx.DrawControlBorder(e.Graphics ,ClientRectangle  );

	    }       

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ctl_Fontbox));
            this._nudFontSize = new System.Windows.Forms.NumericUpDown();
            this._cbbFontType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this._cbBold = new System.Windows.Forms.CheckBox();
            this._cbUnderline = new System.Windows.Forms.CheckBox();
            this._cbItalic = new System.Windows.Forms.CheckBox();
            this._cbStrikeout = new System.Windows.Forms.CheckBox();
            this._picFontShow = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this._nudFontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._picFontShow)).BeginInit();
            this.SuspendLayout();
            // 
            // _nudFontSize
            // 
            this._nudFontSize.AccessibleDescription = null;
            this._nudFontSize.AccessibleName = null;
            resources.ApplyResources(this._nudFontSize, "_nudFontSize");
            this._nudFontSize.Font = null;
            this._nudFontSize.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this._nudFontSize.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this._nudFontSize.Name = "_nudFontSize";
            this._nudFontSize.Value = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this._nudFontSize.ValueChanged += new System.EventHandler(this.OnChangeFont);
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
            // _picFontShow
            // 
            this._picFontShow.AccessibleDescription = null;
            this._picFontShow.AccessibleName = null;
            resources.ApplyResources(this._picFontShow, "_picFontShow");
            this._picFontShow.BackColor = System.Drawing.Color.White;
            this._picFontShow.BackgroundImage = null;
            this._picFontShow.Font = null;
            this._picFontShow.ImageLocation = null;
            this._picFontShow.Name = "_picFontShow";
            this._picFontShow.TabStop = false;
            this._picFontShow.Click += new System.EventHandler(this._picFontShow_Click);
            // 
            // Ctl_Fontbox
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BackgroundImage = null;
            this.Controls.Add(this._cbStrikeout);
            this.Controls.Add(this._cbItalic);
            this.Controls.Add(this._cbUnderline);
            this.Controls.Add(this._cbBold);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._picFontShow);
            this.Controls.Add(this._cbbFontType);
            this.Controls.Add(this._nudFontSize);
            this.Font = null;
            this.MaximumSize = new System.Drawing.Size(127, 91);
            this.MinimumSize = new System.Drawing.Size(127, 91);
            this.Name = "Ctl_Fontbox";
            this.Load += new System.EventHandler(this.Ctl_Fontbox_Load);
            ((System.ComponentModel.ISupportInitialize)(this._nudFontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._picFontShow)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void Ctl_Fontbox_Load(object sender, System.EventArgs e)
        {
            PrepareFontTypesIfNecessay();
        }

        /// <summary>
        /// Fills the list only while it is empty, so repeated calls do nothing. After filling, it
        /// selects the default family if that family is installed.
        /// </summary>
        private void PrepareFontTypesIfNecessay()
        {
            if (_cbbFontType.Items.Count == 0)
            {
                System.Drawing.Text.InstalledFontCollection col = new System.Drawing.Text.InstalledFontCollection();
                foreach ( FontFamily ff in col.Families )
                    _cbbFontType.Items.Add( ff.Name );
                string DefFont="宋体";
                if (_cbbFontType.Items.Contains (DefFont))
                    _cbbFontType .SelectedItem  =DefFont;
            }
        }

        /// <summary>
        /// Combines the checked styles as flags; for example, Bold and Underline checked gives Bold
        /// | Underline. The result is paired with the current family text and size.
        /// </summary>
        private void OnChangeFont(object sender, System.EventArgs e)
        {
            if (_writingControls) return;
            FontStyle fs = FontStyle.Regular ;
            if (_cbBold.Checked)
                fs |= FontStyle.Bold;
            if (_cbItalic.Checked)
                fs |= FontStyle.Italic;
            if (_cbUnderline.Checked)
                fs |= FontStyle.Underline;
            if (_cbStrikeout.Checked)
                fs |= FontStyle.Strikeout;
            // A family without a face in these styles (one with only a bold face, say) takes the
            // first style it has; the setter then shows that style in the check boxes.
            FontFamily ff = _cbbFontType.SelectedIndex < 0 ? null : new FontFamily(_cbbFontType.Text);
            foreach (FontStyle s in new FontStyle[] { FontStyle.Bold, FontStyle.Italic, FontStyle.Bold | FontStyle.Italic, FontStyle.Regular })
                if (ff != null && !ff.IsStyleAvailable(fs))
                    fs = s | (fs & (FontStyle.Underline | FontStyle.Strikeout));
            SelectedFont = new Font(_cbbFontType.Text, (float)_nudFontSize.Value, fs);
        }

        /// <summary>
        /// Clicking the preview raises OnFontChange again with the current font, without changing
        /// it.
        /// </summary>
        private void _picFontShow_Click(object sender, System.EventArgs e)
        {
            InvokeFontChange();
        }
        /// <summary>
        /// Passes the stored font to each subscriber in turn.
        /// </summary>
        private void InvokeFontChange()
        {
            if (OnFontChange != null)
            {
                Delegate[] ds = OnFontChange.GetInvocationList();
                foreach (Delegate d in ds)
                    d.DynamicInvoke(_selectedFont);
            }
        }



    }
}
