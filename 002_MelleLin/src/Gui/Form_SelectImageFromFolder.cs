/*
 * Shows a dialog listing the image files in one folder (not subfolders) that match a wildcard
 * pattern, each as a 64x64 large-icon thumbnail. It preselects one image by file name and reports
 * the chosen file name through ImageSelected. OK and Cancel set DialogResult and close the dialog,
 * and a double-click in the list acts as OK. Item keys are bare file names, so callers pass and
 * receive names relative to the folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MelleLin.Gui
{
    public class Form_SelectImageFromFolder : Form_NEFormBase
    {
        #region Libraries
        private global::System.ComponentModel.IContainer components = null;
        #endregion // Libraries


        #region Controls
        private global::System.Windows.Forms.ListView _lvImages;
        private global::MelleLin.Gui.Ctl_Button _bnOK;
        private global::MelleLin.Gui.Ctl_Button _bnCancel;
        #endregion // Controls

        #region Overrides
        /// <summary>
        /// 释放所有正在使用的资源。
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            _lvImages = new System.Windows.Forms.ListView();
            _bnOK = new global::MelleLin.Gui.Ctl_Button();
            _bnCancel = new global::MelleLin.Gui.Ctl_Button();
            SuspendLayout();
            // 
            // _sysbnMinnimize
            // 
            _sysbnMinnimize.Location = new System.Drawing.Point(437, 1);
            // 
            // _sysbnMaximize
            // 
            _sysbnMaximize.Location = new System.Drawing.Point(457, 1);
            // 
            // _sysbnClose
            // 
            _sysbnClose.Location = new System.Drawing.Point(477, 1);
            // 
            // _lvImages
            // 
            _lvImages.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) | global::System.Windows.Forms.AnchorStyles.Left) | global::System.Windows.Forms.AnchorStyles.Right)));
            _lvImages.Location = new System.Drawing.Point(12, 37);
            _lvImages.MultiSelect = false;
            _lvImages.Name = "_lvImages";
            _lvImages.Size = new System.Drawing.Size(476, 295);
            _lvImages.TabIndex = 3;
            _lvImages.UseCompatibleStateImageBehavior = false;
            _lvImages.MouseDoubleClick += _lvImages_MouseDoubleClick;
            // 
            // _bnOK
            // 
            _bnOK.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            _bnOK.Location = new System.Drawing.Point(311, 338);
            _bnOK.Name = "_bnOK";
            _bnOK.Size = new System.Drawing.Size(80, 23);
            _bnOK.TabIndex = 4;
            _bnOK.Text = "确定";
            _bnOK.Click += _bnOK_Click;
            // 
            // _bnCancel
            // 
            _bnCancel.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            _bnCancel.Location = new System.Drawing.Point(397, 338);
            _bnCancel.Name = "_bnCancel";
            _bnCancel.Size = new System.Drawing.Size(80, 23);
            _bnCancel.TabIndex = 5;
            _bnCancel.Text = "取消";
            _bnCancel.Click += _bnCancel_Click;
            // 
            // Form_SelectImageFromFolder
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(500, 373);
            Controls.Add(_bnCancel);
            Controls.Add(_bnOK);
            Controls.Add(_lvImages);
            Name = "Form_SelectImageFromFolder";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "选择图片";
            Controls.SetChildIndex(_lvImages, 0);
            Controls.SetChildIndex(_bnOK, 0);
            Controls.SetChildIndex(_sysbnMinnimize, 0);
            Controls.SetChildIndex(_sysbnMaximize, 0);
            Controls.SetChildIndex(_sysbnClose, 0);
            Controls.SetChildIndex(_bnCancel, 0);
            ResumeLayout(false);
        }
        #endregion // Overrides




        #region Constructors

        public Form_SelectImageFromFolder(string imageFolder, string selectedImage, string filter)
        {
            InitializeComponent();

            // filter is a Directory.GetFiles wildcard pattern such as *.png; a missing folder
            // makes this throw out of the constructor.
            string[] images = Directory.GetFiles(imageFolder, filter, SearchOption.TopDirectoryOnly);
            _lvImages.LargeImageList = new ImageList();
            // ImageSize is set before any image is added; each image is then scaled to 64x64
            // without keeping its aspect ratio.
            _lvImages.LargeImageList.ImageSize = new Size(64, 64);

            for (int i = 0; i < images.Length; i++)
            {
                // A file that Image.FromFile cannot load makes the constructor throw. The list
                // keeps a copy, so the loaded image is disposed and its file let go.
                using (Image image = Image.FromFile(images[i]))
                    _lvImages.LargeImageList.Images.Add(new Bitmap(image));
            }


            for (int i = 0; i < images.Length; i++)
            {
                // The image index equals the position, which matches the thumbnail added at the
                // same index above. The text is empty so only the picture shows, and Name holds
                // the file name used as the lookup key.
                var item = new ListViewItem("", i);
                item.Name = Path.GetFileName(images[i]);
                _lvImages.Items.Add(item);
            }



            // ListView key lookup ignores case; if no item has this name, nothing is selected.
            if (_lvImages.Items.ContainsKey(selectedImage))
            {
                _lvImages.Items[selectedImage].Selected = true;
            }
        }
        #endregion // Constructors


        #region Properties
        public string ImageSelected
        {
            get
            {
                // Returns the selected file name whatever DialogResult is, or null when nothing is
                // selected.
                if (_lvImages.SelectedItems.Count > 0)
                    return _lvImages.SelectedItems[0].Name;
                else
                    return null;
            }
        }
        #endregion // Properties


        #region Event handlers
        private void _bnOK_Click(object sender, EventArgs e)
        {
            DialogResult = global::System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void _bnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void _lvImages_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // PerformClick runs _bnOK_Click, so a double-click closes the dialog with
            // DialogResult.OK.
            _bnOK.PerformClick();
        }
        #endregion // Event handlers
    }
}
