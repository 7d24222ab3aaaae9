/*
 * Product model picker. It shows a static name-to-picture table as a grid of image and name rows,
 * and records the row the user clicks. The same table backs GetModalImage, so other code can look
 * up a picture by model name without opening the form. The table is built once and shared by all
 * instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OrderEditor.Properties;

namespace OrderEditor
{
    public class FormModals : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView _view;
        private System.Windows.Forms.DataGridViewImageColumn ColImage;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColName;

        /// <summary>
        /// Stays null until a row is clicked. Callers read it after the form closes to learn the
        /// choice.
        /// </summary>
        public string ModalName;

        public Bitmap ModalImage;

        /// <summary>
        /// Shared cache behind Modals. It is null until the first access.
        /// </summary>
        static Dictionary<string, Bitmap> s_modals;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormModals));
            this._view = new System.Windows.Forms.DataGridView();
            this.ColImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.ColName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this._view)).BeginInit();
            this.SuspendLayout();
            // 
            // _view
            // 
            this._view.AccessibleDescription = null;
            this._view.AccessibleName = null;
            this._view.AllowUserToAddRows = false;
            this._view.AllowUserToDeleteRows = false;
            resources.ApplyResources(this._view, "_view");
            this._view.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._view.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._view.BackgroundImage = null;
            this._view.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._view.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColImage,
            this.ColName});
            this._view.Font = null;
            this._view.MultiSelect = false;
            this._view.Name = "_view";
            this._view.ReadOnly = true;
            this._view.RowHeadersVisible = false;
            this._view.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._view.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._view.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._view_CellContentClick);
            // 
            // ColImage
            // 
            this.ColImage.FillWeight = 200F;
            resources.ApplyResources(this.ColImage, "ColImage");
            this.ColImage.Name = "ColImage";
            this.ColImage.ReadOnly = true;
            // 
            // ColName
            // 
            this.ColName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ColName, "ColName");
            this.ColName.Name = "ColName";
            this.ColName.ReadOnly = true;
            this.ColName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // FormModals
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.ControlBox = false;
            this.Controls.Add(this._view);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.Name = "FormModals";
            ((System.ComponentModel.ISupportInitialize)(this._view)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The keys are both the grid's display text and the lookup keys for GetModalImage. A name
        /// passed in must match a key exactly.
        /// </summary>
        static Dictionary<string, Bitmap> Modals
        {
            get
            {
                if (s_modals == null)
                {
                    s_modals = new Dictionary<string, Bitmap>();
                    s_modals.Add("APPR (Aluminium with Plastic Pigeon Ring)", Resources._1);
                    s_modals.Add("APPR-C (Aluminium with Plastic Pigeon Ring with CROWN)", Resources._2);
                    s_modals.Add("APPR-HC (Aluminium with Plastic Pigeon Ring with CROWN)", Resources._3);
                    s_modals.Add("iComRing (i-COM Band)", Resources._4);
                    s_modals.Add("ABR-S (Aluminium Bird Foot Ring)", Resources._5);
                    s_modals.Add("ABR (Aluminium Bird Ring", Resources._6);
                    s_modals.Add("PPPR-M (Plastic Foot Ring)", Resources._7M);
                    s_modals.Add("PPPR (Plastic Foot Ring)", Resources._7);
                    s_modals.Add("PBR (Plastic Foot Ring)", Resources._8);
                    s_modals.Add("PPR-O (Plastic Foot Ring)", Resources._9);
                    s_modals.Add("RR (Rubber Ring)", Resources._10);
                    s_modals.Add("ACR (Aluminium Colorful Ring)", Resources._11);
                    s_modals.Add("PPE (Plastic Pigeon Egg)", Resources._12);
                    s_modals.Add("PPP (Plastic Pigeon Perch)", Resources._13);
                }
                return s_modals;
            }
        }

        /// <summary>
        /// Returns null for a null or empty name, and also for any name not in the table, because
        /// TryGetValue leaves the out value as null. For example, "RR (Rubber Ring)" returns
        /// Resources._10.
        /// </summary>
        public static Bitmap GetModalImage(string modalName)
        {
            if(string.IsNullOrEmpty(modalName))
            {
                return null;
            }
            Bitmap bitmap = null;
            Modals.TryGetValue(modalName, out bitmap);
            return bitmap;
        }

        public FormModals()
        {
            InitializeComponent();

            foreach (var kvp in Modals)
            {
                // The value order, image then name, matches the column order ColImage then ColName
                // set in InitializeComponent.
                _view.Rows.Add(kvp.Value, kvp.Key);
            }
        }

        private void _view_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Rejects the header row (index -1). CellContentClick fires only for clicks on a
            // cell's image or text.
            if (e.RowIndex >= 0 && e.RowIndex < _view.Rows.Count)
            {
                // Cell 1 holds the name and cell 0 the picture, as the constructor adds them.
                this.ModalName = _view.Rows[e.RowIndex].Cells[1].Value.ToString();
                this.ModalImage = _view.Rows[e.RowIndex].Cells[0].Value as Bitmap;
                // No DialogResult is set before Close, so a ShowDialog caller gets Cancel and
                // should test ModalName to tell whether a model was picked.
                Close();
            }
        }
    }
}
