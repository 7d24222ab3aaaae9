/*
 * Modal dialog that edits one text label's content, colour, font family and style, and its bounds.
 * It loads from and returns a TextAttribute. Fonts are kept at 8.25 points in the dialog so the
 * preview stays readable. They are stored at 100 points outside it, matching the size Ctl_Fontbox
 * produces. The rotation angle is carried through untouched.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OrderEditor
{
    public class FormText : Form
    {
        /// <summary>
        /// No control edits this value. It is copied in by the TextAttribute setter and handed back
        /// unchanged by the getter.
        /// </summary>
        int _rotateAngle;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox _tbText;
        private System.Windows.Forms.Label lbl_Text;
        private System.Windows.Forms.Button _bnCancel;
        private System.Windows.Forms.Button _bnOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown _nudTop;
        private System.Windows.Forms.NumericUpDown _nudHeight;
        private System.Windows.Forms.Label lbl_Y;
        private System.Windows.Forms.NumericUpDown _nudWidth;
        private System.Windows.Forms.Label lbl_H;
        private System.Windows.Forms.Label lbl_W;
        private System.Windows.Forms.NumericUpDown _nudLeft;
        private System.Windows.Forms.Label lbl_X;
        private Ctl_Fontbox _fontBox;
        private System.Windows.Forms.Button _bnColor;

        /// <summary>
        /// Only family and style survive a round trip. For example, Arial Bold at 36 comes in, the
        /// text box shows Arial Bold 8.25, and the getter returns Arial Bold 100.
        /// </summary>
        public TextAttribute TextAttribute
        {
            set
            {
                _tbText.Text = value.Text;
                _tbText.ForeColor = value.Color;
                var font = value.Font;
                _tbText.Font = new System.Drawing.Font(font.FontFamily, 8.25f, font.Style);
                // Passing the preview font makes the font box select the same family and styles.
                // Its change event then calls _fontBox_OnFontChange, which resets the preview at
                // 8.25.
                _fontBox.SelectedFont = _tbText.Font;

                _nudLeft.Value = value.Bounds.Left;
                _nudTop.Value = value.Bounds.Top;
                _nudWidth.Value = value.Bounds.Width;
                _nudHeight.Value = value.Bounds.Height;

                _rotateAngle = value.RotateAngle;
            }

            get
            {
                TextAttribute textAttribute = new TextAttribute();
                textAttribute.Text = _tbText.Text;
                var font = _tbText.Font;
                // Rebuilt at 100 to match the size used by the font box, whatever size the dialog
                // displays.
                textAttribute.Font = new Font(font.FontFamily, 100, font.Style);
                textAttribute.Color = _tbText.ForeColor;
                // The spin box values are decimals and are truncated to int here.
                textAttribute.Bounds = new Rectangle((int)_nudLeft.Value, (int)_nudTop.Value, (int)_nudWidth.Value, (int)_nudHeight.Value);
                textAttribute.RotateAngle = _rotateAngle;
                return textAttribute;
            }
        }

        public FormText()
        {
            InitializeComponent();
        }

        private void btn_Confrim_Click(object sender, EventArgs e)
        {
            if (_tbText.Text == "")
            {
                MessageBox.Show("请输入内容！");
                return;
            }
        }

        private void _bnColor_Click(object sender, EventArgs e)
        {
            var colorDialog = new ColorDialog();
            // Starts the picker on the current colour. Cancelling leaves the colour unchanged.
            colorDialog.Color = _tbText.ForeColor;
            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _tbText.ForeColor = colorDialog.Color;
            }
        }

        private void _tbText_TextChanged(object sender, EventArgs e)
        {
            // _bnOK carries DialogResult.OK, so disabling it while the text is empty stops the
            // dialog from being accepted through that button with no content.
            _bnOK.Enabled = _tbText.Text.Length > 0;
        }

        private void _fontBox_OnFontChange(Font font)
        {
            // Keeps the preview at a fixed 8.25 points while applying the family and style chosen
            // in the font box.
            _tbText.Font = new System.Drawing.Font(font.FontFamily, 8.25f, font.Style);
        }

        private void _tbText_ForeColorChanged(object sender, EventArgs e)
        {
            // Only a colour equal to Color.White switches the text box to a black background, so
            // white text stays visible. Every other colour gets white.
            if (_tbText.ForeColor == Color.White)
            {
                _tbText.BackColor = Color.Black;
            }
            else
            {
                _tbText.BackColor = Color.White;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormText));
            this._tbText = new System.Windows.Forms.TextBox();
            this.lbl_Text = new System.Windows.Forms.Label();
            this._bnCancel = new System.Windows.Forms.Button();
            this._bnOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._nudTop = new System.Windows.Forms.NumericUpDown();
            this._nudHeight = new System.Windows.Forms.NumericUpDown();
            this.lbl_Y = new System.Windows.Forms.Label();
            this._nudWidth = new System.Windows.Forms.NumericUpDown();
            this.lbl_H = new System.Windows.Forms.Label();
            this.lbl_W = new System.Windows.Forms.Label();
            this._nudLeft = new System.Windows.Forms.NumericUpDown();
            this.lbl_X = new System.Windows.Forms.Label();
            this._bnColor = new System.Windows.Forms.Button();
            this._fontBox = new OrderEditor.Ctl_Fontbox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudLeft)).BeginInit();
            this.SuspendLayout();
            // 
            // _tbText
            // 
            this._tbText.AccessibleDescription = null;
            this._tbText.AccessibleName = null;
            resources.ApplyResources(this._tbText, "_tbText");
            this._tbText.BackgroundImage = null;
            this._tbText.Name = "_tbText";
            this._tbText.TextChanged += new System.EventHandler(this._tbText_TextChanged);
            this._tbText.ForeColorChanged += new System.EventHandler(this._tbText_ForeColorChanged);
            // 
            // lbl_Text
            // 
            this.lbl_Text.AccessibleDescription = null;
            this.lbl_Text.AccessibleName = null;
            resources.ApplyResources(this.lbl_Text, "lbl_Text");
            this.lbl_Text.Font = null;
            this.lbl_Text.Name = "lbl_Text";
            // 
            // _bnCancel
            // 
            this._bnCancel.AccessibleDescription = null;
            this._bnCancel.AccessibleName = null;
            resources.ApplyResources(this._bnCancel, "_bnCancel");
            this._bnCancel.BackgroundImage = null;
            this._bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._bnCancel.Font = null;
            this._bnCancel.Name = "_bnCancel";
            this._bnCancel.UseVisualStyleBackColor = true;
            // 
            // _bnOK
            // 
            this._bnOK.AccessibleDescription = null;
            this._bnOK.AccessibleName = null;
            resources.ApplyResources(this._bnOK, "_bnOK");
            this._bnOK.BackgroundImage = null;
            this._bnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._bnOK.Font = null;
            this._bnOK.Name = "_bnOK";
            this._bnOK.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this._nudTop);
            this.groupBox1.Controls.Add(this._nudHeight);
            this.groupBox1.Controls.Add(this.lbl_Y);
            this.groupBox1.Controls.Add(this._nudWidth);
            this.groupBox1.Controls.Add(this.lbl_H);
            this.groupBox1.Controls.Add(this.lbl_W);
            this.groupBox1.Controls.Add(this._nudLeft);
            this.groupBox1.Controls.Add(this.lbl_X);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _nudTop
            // 
            this._nudTop.AccessibleDescription = null;
            this._nudTop.AccessibleName = null;
            resources.ApplyResources(this._nudTop, "_nudTop");
            this._nudTop.Font = null;
            this._nudTop.Maximum = new decimal(new int[] {
            -1486618625,
            232830643,
            0,
            0});
            this._nudTop.Minimum = new decimal(new int[] {
            -1486618625,
            232830643,
            0,
            -2147483648});
            this._nudTop.Name = "_nudTop";
            // 
            // _nudHeight
            // 
            this._nudHeight.AccessibleDescription = null;
            this._nudHeight.AccessibleName = null;
            resources.ApplyResources(this._nudHeight, "_nudHeight");
            this._nudHeight.Font = null;
            this._nudHeight.Maximum = new decimal(new int[] {
            -1486618625,
            232830643,
            0,
            0});
            this._nudHeight.Minimum = new decimal(new int[] {
            -1486618625,
            232830643,
            0,
            -2147483648});
            this._nudHeight.Name = "_nudHeight";
            this._nudHeight.Value = new decimal(new int[] {
            140,
            0,
            0,
            0});
            // 
            // lbl_Y
            // 
            this.lbl_Y.AccessibleDescription = null;
            this.lbl_Y.AccessibleName = null;
            resources.ApplyResources(this.lbl_Y, "lbl_Y");
            this.lbl_Y.Font = null;
            this.lbl_Y.Name = "lbl_Y";
            // 
            // _nudWidth
            // 
            this._nudWidth.AccessibleDescription = null;
            this._nudWidth.AccessibleName = null;
            resources.ApplyResources(this._nudWidth, "_nudWidth");
            this._nudWidth.Font = null;
            this._nudWidth.Maximum = new decimal(new int[] {
            -1486618625,
            232830643,
            0,
            0});
            this._nudWidth.Minimum = new decimal(new int[] {
            -1486618625,
            232830643,
            0,
            -2147483648});
            this._nudWidth.Name = "_nudWidth";
            this._nudWidth.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            // 
            // lbl_H
            // 
            this.lbl_H.AccessibleDescription = null;
            this.lbl_H.AccessibleName = null;
            resources.ApplyResources(this.lbl_H, "lbl_H");
            this.lbl_H.Font = null;
            this.lbl_H.Name = "lbl_H";
            // 
            // lbl_W
            // 
            this.lbl_W.AccessibleDescription = null;
            this.lbl_W.AccessibleName = null;
            resources.ApplyResources(this.lbl_W, "lbl_W");
            this.lbl_W.Font = null;
            this.lbl_W.Name = "lbl_W";
            // 
            // _nudLeft
            // 
            this._nudLeft.AccessibleDescription = null;
            this._nudLeft.AccessibleName = null;
            resources.ApplyResources(this._nudLeft, "_nudLeft");
            this._nudLeft.Font = null;
            this._nudLeft.Maximum = new decimal(new int[] {
            -1486618625,
            232830643,
            0,
            0});
            this._nudLeft.Minimum = new decimal(new int[] {
            -1486618625,
            232830643,
            0,
            -2147483648});
            this._nudLeft.Name = "_nudLeft";
            // 
            // lbl_X
            // 
            this.lbl_X.AccessibleDescription = null;
            this.lbl_X.AccessibleName = null;
            resources.ApplyResources(this.lbl_X, "lbl_X");
            this.lbl_X.Font = null;
            this.lbl_X.Name = "lbl_X";
            // 
            // _bnColor
            // 
            this._bnColor.AccessibleDescription = null;
            this._bnColor.AccessibleName = null;
            resources.ApplyResources(this._bnColor, "_bnColor");
            this._bnColor.BackgroundImage = null;
            this._bnColor.Font = null;
            this._bnColor.Name = "_bnColor";
            this._bnColor.UseVisualStyleBackColor = true;
            this._bnColor.Click += new System.EventHandler(this._bnColor_Click);
            // 
            // _fontBox
            // 
            this._fontBox.AccessibleDescription = null;
            this._fontBox.AccessibleName = null;
            resources.ApplyResources(this._fontBox, "_fontBox");
            this._fontBox.BackColor = System.Drawing.Color.Transparent;
            this._fontBox.BackgroundImage = null;
            this._fontBox.Font = null;
            this._fontBox.Name = "_fontBox";
            this._fontBox.SelectedFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this._fontBox.OnFontChange += new OrderEditor.Ctl_Fontbox.FontChangeEventHandler(this._fontBox_OnFontChange);
            // 
            // FormText
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this._bnColor);
            this.Controls.Add(this._fontBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._bnCancel);
            this.Controls.Add(this._bnOK);
            this.Controls.Add(this.lbl_Text);
            this.Controls.Add(this._tbText);
            this.Font = null;
            this.Icon = null;
            this.Name = "FormText";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudLeft)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
