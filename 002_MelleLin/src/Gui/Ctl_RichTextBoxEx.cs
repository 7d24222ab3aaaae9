/*
 * RichTextBox that appends text with its own color, font and indent, pastes images through the
 * clipboard and accepts dropped text. AppendText styles only the newly appended run: it selects
 * that run, sets the selection formatting, then moves the caret to the end. InsertImage can be
 * called from any thread. Off the UI thread it re-posts itself with BeginInvoke, and on the UI
 * thread it pastes the image at the given position. Images records where each image was first
 * inserted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace MelleLin.Gui
{
    public class Ctl_RichTextBoxEx : RichTextBox
    {
        delegate void InsertImageHandler(Image img, int insertLocation);

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Keyed by image instance; inserting the same image again keeps its first location.
        /// </summary>
        public readonly Dictionary<Image, int> Images = new Dictionary<Image, int>();

        public Ctl_RichTextBoxEx()
        {
            InitializeComponent();
        }

        public Ctl_RichTextBoxEx(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///

            container.Add(this);

            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();

            this.AllowDrop = true;
        }
        #endregion


        /// <summary>
        /// The text is appended unstyled first. Then the range from the old length to the new end
        /// gets the indent, color and font, and the caret is collapsed at the end. An empty string
        /// or a lone line break is still appended but not styled. With 10 characters present and
        /// "abc" appended, characters 10 to 12 are restyled and the caret ends at 13.
        /// </summary>
        public void AppendText(string text, Color foreColor, Font font, int indent)
        {
            int index = this.Text.Length;   //追加前的长度：控件可能把 \r\n 存成一个字符，不能用 text.Length 倒推
            base.AppendText(text);

            if (text == null || text.Length == 0 || text == "\r\n" || text == "\r" || text == "\n") return;

            if (index < 0) return; //防止this.SelectionStart被赋于负值

            this.SelectionStart = index;
            this.SelectionLength = this.Text.Length - index;
            this.SelectionIndent = indent;
            this.SelectionColor = foreColor;
            this.SelectionFont = font;
            this.SelectionStart = this.Text.Length;
            this.SelectionLength = 0;
        }

        /// <summary>
        /// Uses SystemFonts.DefaultFont for the appended run.
        /// </summary>
        public void AppendText(string text, Color foreColor, int indent)
        {
            this.AppendText(text, foreColor, System.Drawing.SystemFonts.DefaultFont, indent);
        }

        /// <summary>
        /// insertLocation is a character index. The method uses the shared clipboard, and
        /// afterwards puts back any image it held; clipboard content that was not an image is not
        /// restored.
        /// </summary>
        public void InsertImage(Image img, int insertLocation)
        {
            if (!this.Images.ContainsKey(img))
                this.Images.Add(img, insertLocation);

            // Off the UI thread the call is queued to the control's thread and returns at once.
            // The queued call runs this method again, and the ContainsKey check keeps Images from
            // getting a second entry.
            if (this.InvokeRequired)
            {
                InsertImageHandler dlgt = new InsertImageHandler(InsertImage);

                this.BeginInvoke(dlgt, img, insertLocation);
            }
            else
            {
                Image backup = Clipboard.GetImage();//先保存剪贴板中原有的图象，以便操作完成后还原
                Clipboard.SetImage(img);//将要显示的图象保存至剪贴板中
                this.SelectionStart = insertLocation;
                this.SelectionLength = 0;
                bool bOldReadOnly = this.ReadOnly;//保存现有的ReadOnly属性，在操作完成后还原
                // Cleared so the paste can insert into a box that is read-only.
                this.ReadOnly = false;//将当前的ReadOnly属性设置为false

                this.Paste();//将图象粘贴至RichTextBox
                
                this.ReadOnly = bOldReadOnly;//还原ReadOnly属性
                if (backup != null) 
                    Clipboard.SetImage(backup);//还原剪切板内容
            }
        }

        /// <summary>
        /// After the normal paint, sets ForeColor to black and draws the whole Text in the caption
        /// font with a YellowGreen brush inside Bounds.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            ForeColor = Color.Black; e.Graphics.DrawString(Text, SystemFonts.CaptionFont, Brushes.YellowGreen, Bounds);
        }

        /// <summary>
        /// Offers a copy effect only for bitmap or string data and refuses anything else.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);

            if(drgevent.Data.GetDataPresent(typeof(Bitmap)) || drgevent.Data.GetDataPresent(typeof(string)))
            {
                drgevent.Effect = DragDropEffects.Copy;
            }
            else
            {
                drgevent.Effect = DragDropEffects.None;
            }
        }
        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
        }
        /// <summary>
        /// A dropped bitmap is not inserted and only shows a message. Dropped text replaces the
        /// selection and the caret moves past it, so with the caret at 5, dropping "abc" leaves it
        /// at 8.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);

            if (drgevent.Data.GetDataPresent(typeof(Bitmap)))
            {
                Image img = drgevent.Data.GetData(typeof(Bitmap)) as Image;

                if (img != null)
                {
                    Form_MessageBox.Show("暂时不支持图片拖入");
                }
            }
            else if (drgevent.Data.GetDataPresent(typeof(string)))
            {
                string text = drgevent.Data.GetData(typeof(string)) as string;

                if (text != null)
                {
                    int start = this.SelectionStart;
                    this.SelectedText = text;   //只替换选中部分，保留其余文字的颜色、字体、缩进和图片
                    this.SelectionStart = start + text.Length;
                }
            }
        }

    }
}
