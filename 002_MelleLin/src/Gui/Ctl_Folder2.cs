/*
 * Stacks named folders vertically, each made of a header button followed by its content control,
 * and shows only the content of the checked header. AddFolder appends each pair, so child controls
 * sit at even (header) and odd (content) indexes. Clicking a header checks it and unchecks the
 * others, and OnLayout places the pairs from top to bottom. The open content gets all the height
 * the headers leave free, and closed contents get zero height.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MelleLin.ResourceManager;

namespace MelleLin.Gui
{
    public class Ctl_Folder2 : UserControl
    {
        public Ctl_Folder2()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
        }

        public void AddFolder(string name, Control contentControl)
        {
            Ctl_ImageTextButton bn = new Ctl_ImageTextButton();
            bn.Text = name;
            bn.Name = name;
            bn.Size = new Size(this.Width, 20);
            bn.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            bn.ImgNormal = ResMgr.GetImage("ButtonNormal.bmp");
            bn.ImgHover = ResMgr.GetImage("ButtonHover.bmp");
            bn.ImgDisabled = ResMgr.GetImage("ButtonNormal.bmp");
            bn.ImgPush = ResMgr.GetImage("ButtonNormal.bmp");
            bn.Click += new EventHandler(bn_Click);
            this.Controls.Add(bn);

            contentControl.Text = name;
            contentControl.Name = name;
            contentControl.Width = this.Width;
            contentControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.Controls.Add(contentControl);
            // After the first pair is added the count is 2, so the first folder starts open.
            if (this.Controls.Count == 2)
                bn.IsChecked = true;

            this.PerformLayout();
        }

        /// <summary>
        /// Checks the clicked header and unchecks every other child that is a Ctl_ImageButton, then
        /// re-lays out so the newly checked folder's content gets the space.
        /// </summary>
        void bn_Click(object sender, EventArgs e)
        {
            foreach (Control ctl in this.Controls)
                if (ctl is Ctl_ImageButton)
                    (ctl as Ctl_ImageButton).IsChecked = (ctl == sender);

            this.PerformLayout();
        }

        public void RemoveFolder(string name)
        {
            // Suspending layout keeps OnLayout from running between the two removals, when the
            // even/odd pairing would be off by one.
            this.SuspendLayout();
            this.Controls.RemoveByKey(name);    // the header button
            this.Controls.RemoveByKey(name);    // its content, which shares the name
            this.ResumeLayout(false);

            this.PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            int currentTop = 0;

            int totalBnHeight = 0;
            foreach (Control ctl in this.Controls)
                if (ctl is Ctl_ImageButton)
                    totalBnHeight += ctl.Height;

            // Walks the pairs: with 3 folders of 20-pixel headers in a 300-pixel control, the
            // checked content is 240 pixels high and the others are 0.
            for (int i = 0; i < this.Controls.Count - 1; i += 2)
            {
                Control bn = this.Controls[i];
                bn.Left = 0;
                bn.Top = (currentTop);
                bn.Width = this.Width;
                currentTop += bn.Height;

                Control content = this.Controls[i + 1];
                content.Left = 0;
                content.Top = (currentTop);
                content.Width = this.Width;
                content.Height = (bn as Ctl_ImageButton).IsChecked ? this.Height - totalBnHeight : 0;
                currentTop += content.Height;
            }
        }
    }
}
