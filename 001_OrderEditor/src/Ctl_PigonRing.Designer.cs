using OrderEditor.Properties;
namespace OrderEditor
{
    partial class Ctl_PigonRing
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ctl_PigonRing));
            this._tsPRDesigner = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this._tsbAddText = new System.Windows.Forms.ToolStripButton();
            this._tsbAddImage = new System.Windows.Forms.ToolStripButton();
            this._tsbAddNumber = new System.Windows.Forms.ToolStripButton();
            this._tsddbColor = new System.Windows.Forms.ToolStripDropDownButton();
            this._tsmiRED = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiYellow = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiGreen = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiBlack = new System.Windows.Forms.ToolStripMenuItem();
            this._tsmiWhite = new System.Windows.Forms.ToolStripMenuItem();
            this._tsbPrint = new System.Windows.Forms.ToolStripButton();
            this._pbModal = new System.Windows.Forms.PictureBox();
            this._bnModal = new System.Windows.Forms.Button();
            this._lblNote = new System.Windows.Forms.Label();
            this._tbNote = new System.Windows.Forms.TextBox();
            this._lblSubOrderName = new System.Windows.Forms.Label();
            this._prPaper = new OrderEditor.Ctl_Paper();
            this._tsPRDesigner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbModal)).BeginInit();
            this.SuspendLayout();
            // 
            // _tsPRDesigner
            // 
            resources.ApplyResources(this._tsPRDesigner, "_tsPRDesigner");
            this._tsPRDesigner.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._tsPRDesigner.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this._tsbAddText,
            this._tsbAddImage,
            this._tsbAddNumber,
            this._tsddbColor,
            this._tsbPrint});
            this._tsPRDesigner.Name = "_tsPRDesigner";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
            // 
            // _tsbAddText
            // 
            this._tsbAddText.Name = "_tsbAddText";
            resources.ApplyResources(this._tsbAddText, "_tsbAddText");
            this._tsbAddText.Click += new System.EventHandler(this._tsbAddText_Click);
            // 
            // _tsbAddImage
            // 
            this._tsbAddImage.Name = "_tsbAddImage";
            resources.ApplyResources(this._tsbAddImage, "_tsbAddImage");
            this._tsbAddImage.Click += new System.EventHandler(this._tsbAddImage_Click);
            // 
            // _tsbAddNumber
            // 
            this._tsbAddNumber.Name = "_tsbAddNumber";
            resources.ApplyResources(this._tsbAddNumber, "_tsbAddNumber");
            this._tsbAddNumber.Click += new System.EventHandler(this._tsbAddNumber_Click);
            // 
            // _tsddbColor
            // 
            this._tsddbColor.BackColor = System.Drawing.SystemColors.Control;
            this._tsddbColor.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsmiRED,
            this._tsmiYellow,
            this._tsmiGreen,
            this._tsmiBlack,
            this._tsmiWhite});
            this._tsddbColor.Name = "_tsddbColor";
            resources.ApplyResources(this._tsddbColor, "_tsddbColor");
            // 
            // _tsmiRED
            // 
            this._tsmiRED.BackColor = System.Drawing.Color.Red;
            this._tsmiRED.ForeColor = System.Drawing.Color.Black;
            this._tsmiRED.Name = "_tsmiRED";
            resources.ApplyResources(this._tsmiRED, "_tsmiRED");
            this._tsmiRED.Click += new System.EventHandler(this._tsmiColor_Click);
            // 
            // _tsmiYellow
            // 
            this._tsmiYellow.BackColor = System.Drawing.Color.Yellow;
            this._tsmiYellow.Name = "_tsmiYellow";
            resources.ApplyResources(this._tsmiYellow, "_tsmiYellow");
            this._tsmiYellow.Click += new System.EventHandler(this._tsmiColor_Click);
            // 
            // _tsmiGreen
            // 
            this._tsmiGreen.BackColor = System.Drawing.Color.Green;
            this._tsmiGreen.Name = "_tsmiGreen";
            resources.ApplyResources(this._tsmiGreen, "_tsmiGreen");
            this._tsmiGreen.Click += new System.EventHandler(this._tsmiColor_Click);
            // 
            // _tsmiBlack
            // 
            this._tsmiBlack.BackColor = System.Drawing.Color.Black;
            this._tsmiBlack.ForeColor = System.Drawing.Color.White;
            this._tsmiBlack.Name = "_tsmiBlack";
            resources.ApplyResources(this._tsmiBlack, "_tsmiBlack");
            this._tsmiBlack.Click += new System.EventHandler(this._tsmiColor_Click);
            // 
            // _tsmiWhite
            // 
            this._tsmiWhite.BackColor = System.Drawing.Color.White;
            this._tsmiWhite.Name = "_tsmiWhite";
            resources.ApplyResources(this._tsmiWhite, "_tsmiWhite");
            this._tsmiWhite.Click += new System.EventHandler(this._tsmiColor_Click);
            // 
            // _tsbPrint
            // 
            this._tsbPrint.Name = "_tsbPrint";
            resources.ApplyResources(this._tsbPrint, "_tsbPrint");
            this._tsbPrint.Click += new System.EventHandler(this._tsbPrint_Click);
            // 
            // _pbModal
            // 
            resources.ApplyResources(this._pbModal, "_pbModal");
            this._pbModal.BackColor = System.Drawing.Color.Black;
            this._pbModal.Name = "_pbModal";
            this._pbModal.TabStop = false;
            // 
            // _bnModal
            // 
            resources.ApplyResources(this._bnModal, "_bnModal");
            this._bnModal.Name = "_bnModal";
            this._bnModal.UseVisualStyleBackColor = true;
            this._bnModal.Click += new System.EventHandler(this._bnModal_Click);
            // 
            // _lblNote
            // 
            resources.ApplyResources(this._lblNote, "_lblNote");
            this._lblNote.Name = "_lblNote";
            // 
            // _tbNote
            // 
            resources.ApplyResources(this._tbNote, "_tbNote");
            this._tbNote.Name = "_tbNote";
            this._tbNote.TextChanged += new System.EventHandler(this._tbNote_TextChanged);
            // 
            // _lblSubOrderName
            // 
            resources.ApplyResources(this._lblSubOrderName, "_lblSubOrderName");
            this._lblSubOrderName.Name = "_lblSubOrderName";
            // 
            // _prPaper
            // 
            resources.ApplyResources(this._prPaper, "_prPaper");
            this._prPaper.BackColor = System.Drawing.Color.White;
            this._prPaper.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._prPaper.Name = "_prPaper";
            this._prPaper.MouseMove += new System.Windows.Forms.MouseEventHandler(this._prPaper_MouseMove);
            this._prPaper.MouseDown += new System.Windows.Forms.MouseEventHandler(this._prPaper_MouseDown);
            this._prPaper.MouseUp += new System.Windows.Forms.MouseEventHandler(this._prPaper_MouseUp);
            // 
            // Ctl_PigonRing
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._lblSubOrderName);
            this.Controls.Add(this._tbNote);
            this.Controls.Add(this._lblNote);
            this.Controls.Add(this._bnModal);
            this.Controls.Add(this._pbModal);
            this.Controls.Add(this._tsPRDesigner);
            this.Controls.Add(this._prPaper);
            this.Name = "Ctl_PigonRing";
            this._tsPRDesigner.ResumeLayout(false);
            this._tsPRDesigner.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbModal)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Ctl_Paper _prPaper;
        private System.Windows.Forms.ToolStrip _tsPRDesigner;
        private System.Windows.Forms.ToolStripButton _tsbAddText;
        private System.Windows.Forms.ToolStripButton _tsbAddImage;
        private System.Windows.Forms.ToolStripButton _tsbAddNumber;
        private System.Windows.Forms.ToolStripDropDownButton _tsddbColor;
        private System.Windows.Forms.ToolStripMenuItem _tsmiRED;
        private System.Windows.Forms.ToolStripMenuItem _tsmiYellow;
        private System.Windows.Forms.ToolStripMenuItem _tsmiGreen;
        private System.Windows.Forms.ToolStripMenuItem _tsmiBlack;
        private System.Windows.Forms.PictureBox _pbModal;
        private System.Windows.Forms.Button _bnModal;
        private System.Windows.Forms.Label _lblNote;
        private System.Windows.Forms.TextBox _tbNote;
        private System.Windows.Forms.ToolStripButton _tsbPrint;
        private System.Windows.Forms.Label _lblSubOrderName;
        private System.Windows.Forms.ToolStripMenuItem _tsmiWhite;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
    }
}
