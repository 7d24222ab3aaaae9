namespace OrderEditor
{
    partial class Ctl_OrderEditor
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ctl_OrderEditor));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._bnNewSubOrder = new System.Windows.Forms.Button();
            this._dgvSubOrders = new System.Windows.Forms.DataGridView();
            this.Operate = new System.Windows.Forms.DataGridViewButtonColumn();
            this.SubOrders = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._ctrPigeonRing = new OrderEditor.Ctl_PigonRing();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this._tsbOpen = new System.Windows.Forms.ToolStripButton();
            this._tsbSave = new System.Windows.Forms.ToolStripButton();
            this._tsbSaveAs = new System.Windows.Forms.ToolStripButton();
            this._tslblCurrentOrderFilePath = new System.Windows.Forms.ToolStripLabel();
            this.label1 = new System.Windows.Forms.Label();
            this._tbShippingTo = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this._dtpShippingDate = new System.Windows.Forms.DateTimePicker();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvSubOrders)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this._bnNewSubOrder);
            this.splitContainer1.Panel1.Controls.Add(this._dgvSubOrders);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this._ctrPigeonRing);
            // 
            // _bnNewSubOrder
            // 
            resources.ApplyResources(this._bnNewSubOrder, "_bnNewSubOrder");
            this._bnNewSubOrder.Name = "_bnNewSubOrder";
            this._bnNewSubOrder.UseVisualStyleBackColor = true;
            this._bnNewSubOrder.Click += new System.EventHandler(this._bnNewSubOrder_Click);
            // 
            // _dgvSubOrders
            // 
            resources.ApplyResources(this._dgvSubOrders, "_dgvSubOrders");
            this._dgvSubOrders.AllowUserToAddRows = false;
            this._dgvSubOrders.AllowUserToDeleteRows = false;
            this._dgvSubOrders.AllowUserToOrderColumns = true;
            this._dgvSubOrders.AllowUserToResizeColumns = false;
            this._dgvSubOrders.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dgvSubOrders.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._dgvSubOrders.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvSubOrders.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Operate,
            this.SubOrders});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dgvSubOrders.DefaultCellStyle = dataGridViewCellStyle2;
            this._dgvSubOrders.MultiSelect = false;
            this._dgvSubOrders.Name = "_dgvSubOrders";
            this._dgvSubOrders.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dgvSubOrders.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this._dgvSubOrders.RowHeadersVisible = false;
            this._dgvSubOrders.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dgvSubOrders.SelectionChanged += new System.EventHandler(this._dgvSubOrders_SelectionChanged);
            this._dgvSubOrders.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgvSubOrders_CellContentClick);
            // 
            // Operate
            // 
            resources.ApplyResources(this.Operate, "Operate");
            this.Operate.Name = "Operate";
            this.Operate.ReadOnly = true;
            // 
            // SubOrders
            // 
            this.SubOrders.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.SubOrders, "SubOrders");
            this.SubOrders.Name = "SubOrders";
            this.SubOrders.ReadOnly = true;
            // 
            // _ctrPigeonRing
            // 
            resources.ApplyResources(this._ctrPigeonRing, "_ctrPigeonRing");
            this._ctrPigeonRing.BackColor = System.Drawing.SystemColors.Control;
            this._ctrPigeonRing.Name = "_ctrPigeonRing";
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsbOpen,
            this._tsbSave,
            this._tsbSaveAs,
            this._tslblCurrentOrderFilePath});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // _tsbOpen
            // 
            resources.ApplyResources(this._tsbOpen, "_tsbOpen");
            this._tsbOpen.Image = global::OrderEditor.Properties.Resources.OpenFile;
            this._tsbOpen.Name = "_tsbOpen";
            this._tsbOpen.Click += new System.EventHandler(this._tsbOpen_Click);
            // 
            // _tsbSave
            // 
            resources.ApplyResources(this._tsbSave, "_tsbSave");
            this._tsbSave.Image = global::OrderEditor.Properties.Resources.SaveFile;
            this._tsbSave.Name = "_tsbSave";
            this._tsbSave.Click += new System.EventHandler(this._tsbSave_Click);
            // 
            // _tsbSaveAs
            // 
            resources.ApplyResources(this._tsbSaveAs, "_tsbSaveAs");
            this._tsbSaveAs.Image = global::OrderEditor.Properties.Resources.SaveFile;
            this._tsbSaveAs.Name = "_tsbSaveAs";
            this._tsbSaveAs.Click += new System.EventHandler(this._tsbSaveAs_Click);
            // 
            // _tslblCurrentOrderFilePath
            // 
            resources.ApplyResources(this._tslblCurrentOrderFilePath, "_tslblCurrentOrderFilePath");
            this._tslblCurrentOrderFilePath.Name = "_tslblCurrentOrderFilePath";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _tbShippingTo
            // 
            resources.ApplyResources(this._tbShippingTo, "_tbShippingTo");
            this._tbShippingTo.Name = "_tbShippingTo";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _dtpShippingDate
            // 
            resources.ApplyResources(this._dtpShippingDate, "_dtpShippingDate");
            this._dtpShippingDate.Name = "_dtpShippingDate";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Ctl_OrderEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._dtpShippingDate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._tbShippingTo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "Ctl_OrderEditor";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dgvSubOrders)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Ctl_PigonRing _ctrPigeonRing;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton _tsbOpen;
        private System.Windows.Forms.ToolStripButton _tsbSave;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _tbShippingTo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker _dtpShippingDate;
        private System.Windows.Forms.DataGridView _dgvSubOrders;
        private System.Windows.Forms.Button _bnNewSubOrder;
        private System.Windows.Forms.ToolStripLabel _tslblCurrentOrderFilePath;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripButton _tsbSaveAs;
        private System.Windows.Forms.DataGridViewButtonColumn Operate;
        private System.Windows.Forms.DataGridViewTextBoxColumn SubOrders;

    }
}
