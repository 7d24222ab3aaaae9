namespace OrderEditor {
	partial class FormNum {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNum));
			this.lbl_ID = new System.Windows.Forms.Label();
			this._tbNumBegin = new System.Windows.Forms.TextBox();
			this._bnCancel = new System.Windows.Forms.Button();
			this._bnOK = new System.Windows.Forms.Button();
			this._bnColor = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._nudTop = new System.Windows.Forms.NumericUpDown();
			this._nudHeight = new System.Windows.Forms.NumericUpDown();
			this.lbl_Y = new System.Windows.Forms.Label();
			this._nudWidth = new System.Windows.Forms.NumericUpDown();
			this.lbl_H = new System.Windows.Forms.Label();
			this.lbl_W = new System.Windows.Forms.Label();
			this._nudLeft = new System.Windows.Forms.NumericUpDown();
			this.lbl_X = new System.Windows.Forms.Label();
			this._tbNumEnd = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this._cbbNumStyle = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this._tbNumbers = new System.Windows.Forms.TextBox();
			this._bnGenNumbers = new System.Windows.Forms.Button();
			this._tbPrefix = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this._lblPreview = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this._lblNumCount = new System.Windows.Forms.Label();
			this.ctl_Fontbox1 = new Ctl_Fontbox();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._nudTop)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._nudHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._nudWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._nudLeft)).BeginInit();
			this.SuspendLayout();
			// 
			// lbl_ID
			// 
			this.lbl_ID.AccessibleDescription = null;
			this.lbl_ID.AccessibleName = null;
			resources.ApplyResources(this.lbl_ID, "lbl_ID");
			this.lbl_ID.Font = null;
			this.lbl_ID.Name = "lbl_ID";
			// 
			// _tbNumBegin
			// 
			this._tbNumBegin.AccessibleDescription = null;
			this._tbNumBegin.AccessibleName = null;
			resources.ApplyResources(this._tbNumBegin, "_tbNumBegin");
			this._tbNumBegin.BackgroundImage = null;
			this._tbNumBegin.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._tbNumBegin.Name = "_tbNumBegin";
			this._tbNumBegin.TextChanged += new System.EventHandler(this._tbNumBegin_TextChanged);
			this._tbNumBegin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tbNumBeginOrNumEnd_KeyPress);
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
			this._bnOK.Font = null;
			this._bnOK.Name = "_bnOK";
			this._bnOK.UseVisualStyleBackColor = true;
			this._bnOK.Click += new System.EventHandler(this._bnOK_Click);
			// 
			// _bnColor
			// 
			this._bnColor.AccessibleDescription = null;
			this._bnColor.AccessibleName = null;
			resources.ApplyResources(this._bnColor, "_bnColor");
			this._bnColor.BackColor = System.Drawing.SystemColors.Control;
			this._bnColor.BackgroundImage = null;
			this._bnColor.Font = null;
			this._bnColor.ForeColor = System.Drawing.SystemColors.ControlText;
			this._bnColor.Name = "_bnColor";
			this._bnColor.UseVisualStyleBackColor = false;
			this._bnColor.Click += new System.EventHandler(this._bnColor_Click);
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
			this._nudTop.Value = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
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
            150,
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
            380,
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
			this._nudLeft.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
			// 
			// lbl_X
			// 
			this.lbl_X.AccessibleDescription = null;
			this.lbl_X.AccessibleName = null;
			resources.ApplyResources(this.lbl_X, "lbl_X");
			this.lbl_X.Font = null;
			this.lbl_X.Name = "lbl_X";
			// 
			// _tbNumEnd
			// 
			this._tbNumEnd.AccessibleDescription = null;
			this._tbNumEnd.AccessibleName = null;
			resources.ApplyResources(this._tbNumEnd, "_tbNumEnd");
			this._tbNumEnd.BackgroundImage = null;
			this._tbNumEnd.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._tbNumEnd.Name = "_tbNumEnd";
			this._tbNumEnd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tbNumBeginOrNumEnd_KeyPress);
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// _cbbNumStyle
			// 
			this._cbbNumStyle.AccessibleDescription = null;
			this._cbbNumStyle.AccessibleName = null;
			resources.ApplyResources(this._cbbNumStyle, "_cbbNumStyle");
			this._cbbNumStyle.BackgroundImage = null;
			this._cbbNumStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbbNumStyle.Font = null;
			this._cbbNumStyle.FormattingEnabled = true;
			this._cbbNumStyle.Items.AddRange(new object[] {
            resources.GetString("_cbbNumStyle.Items"),
            resources.GetString("_cbbNumStyle.Items1"),
            resources.GetString("_cbbNumStyle.Items2")});
			this._cbbNumStyle.Name = "_cbbNumStyle";
			this._cbbNumStyle.SelectedIndexChanged += new System.EventHandler(this._cbbNumStyle_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.AccessibleDescription = null;
			this.label2.AccessibleName = null;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Font = null;
			this.label2.Name = "label2";
			// 
			// _tbNumbers
			// 
			this._tbNumbers.AccessibleDescription = null;
			this._tbNumbers.AccessibleName = null;
			resources.ApplyResources(this._tbNumbers, "_tbNumbers");
			this._tbNumbers.BackgroundImage = null;
			this._tbNumbers.Font = null;
			this._tbNumbers.Name = "_tbNumbers";
			this._tbNumbers.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._tbNumbers_PreviewKeyDown);
			// 
			// _bnGenNumbers
			// 
			this._bnGenNumbers.AccessibleDescription = null;
			this._bnGenNumbers.AccessibleName = null;
			resources.ApplyResources(this._bnGenNumbers, "_bnGenNumbers");
			this._bnGenNumbers.BackgroundImage = null;
			this._bnGenNumbers.Font = null;
			this._bnGenNumbers.Name = "_bnGenNumbers";
			this._bnGenNumbers.UseVisualStyleBackColor = true;
			this._bnGenNumbers.Click += new System.EventHandler(this._bnGenNumbers_Click);
			// 
			// _tbPrefix
			// 
			this._tbPrefix.AccessibleDescription = null;
			this._tbPrefix.AccessibleName = null;
			resources.ApplyResources(this._tbPrefix, "_tbPrefix");
			this._tbPrefix.BackgroundImage = null;
			this._tbPrefix.Name = "_tbPrefix";
			this._tbPrefix.TextChanged += new System.EventHandler(this._tbPrefix_TextChanged);
			this._tbPrefix.ForeColorChanged += new System.EventHandler(this._tbPrefix_ForeColorChanged);
			// 
			// label3
			// 
			this.label3.AccessibleDescription = null;
			this.label3.AccessibleName = null;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Font = null;
			this.label3.Name = "label3";
			// 
			// _lblPreview
			// 
			this._lblPreview.AccessibleDescription = null;
			this._lblPreview.AccessibleName = null;
			resources.ApplyResources(this._lblPreview, "_lblPreview");
			this._lblPreview.Name = "_lblPreview";
			// 
			// label4
			// 
			this.label4.AccessibleDescription = null;
			this.label4.AccessibleName = null;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Font = null;
			this.label4.Name = "label4";
			// 
			// _lblNumCount
			// 
			this._lblNumCount.AccessibleDescription = null;
			this._lblNumCount.AccessibleName = null;
			resources.ApplyResources(this._lblNumCount, "_lblNumCount");
			this._lblNumCount.Font = null;
			this._lblNumCount.Name = "_lblNumCount";
			// 
			// ctl_Fontbox1
			// 
			this.ctl_Fontbox1.AccessibleDescription = null;
			this.ctl_Fontbox1.AccessibleName = null;
			resources.ApplyResources(this.ctl_Fontbox1, "ctl_Fontbox1");
			this.ctl_Fontbox1.BackColor = System.Drawing.Color.Transparent;
			this.ctl_Fontbox1.BackgroundImage = null;
			this.ctl_Fontbox1.Font = null;
			this.ctl_Fontbox1.Name = "ctl_Fontbox1";
			this.ctl_Fontbox1.SelectedFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.ctl_Fontbox1.OnFontChange += new Ctl_Fontbox.FontChangeEventHandler(this.ctl_Fontbox1_OnFontChange);
			// 
			// FormNum
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.ctl_Fontbox1);
			this.Controls.Add(this._lblNumCount);
			this.Controls.Add(this.label4);
			this.Controls.Add(this._lblPreview);
			this.Controls.Add(this._tbPrefix);
			this.Controls.Add(this.label3);
			this.Controls.Add(this._tbNumbers);
			this.Controls.Add(this.label2);
			this.Controls.Add(this._cbbNumStyle);
			this.Controls.Add(this._tbNumEnd);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._bnColor);
			this.Controls.Add(this._bnCancel);
			this.Controls.Add(this._bnGenNumbers);
			this.Controls.Add(this._bnOK);
			this.Controls.Add(this._tbNumBegin);
			this.Controls.Add(this.lbl_ID);
			this.Icon = null;
			this.Name = "FormNum";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._nudTop)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._nudHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._nudWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._nudLeft)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lbl_ID;
		private System.Windows.Forms.TextBox _tbNumBegin;
		private System.Windows.Forms.Button _bnCancel;
		private System.Windows.Forms.Button _bnOK;
		private System.Windows.Forms.Button _bnColor;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.NumericUpDown _nudTop;
		private System.Windows.Forms.NumericUpDown _nudHeight;
		private System.Windows.Forms.Label lbl_Y;
		private System.Windows.Forms.NumericUpDown _nudWidth;
		private System.Windows.Forms.Label lbl_H;
		private System.Windows.Forms.Label lbl_W;
		private System.Windows.Forms.NumericUpDown _nudLeft;
		private System.Windows.Forms.Label lbl_X;
		private System.Windows.Forms.TextBox _tbNumEnd;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox _cbbNumStyle;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox _tbNumbers;
		private System.Windows.Forms.Button _bnGenNumbers;
		private System.Windows.Forms.TextBox _tbPrefix;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label _lblPreview;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label _lblNumCount;
		private Ctl_Fontbox ctl_Fontbox1;
	}
}
