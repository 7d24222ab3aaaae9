/*
 * A label that turns into an in-place TextBox when clicked and back into a label when editing
 * ends. The click places the box over the label's bounds in the same parent and hides the label.
 * Pressing Return or leaving the box copies the text back, disposes the box, raises OnEditEnd and
 * shows the label again. Hovering underlines the text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace MelleLin.Gui
{
    public class Ctl_EditableLabel :Label
    {
        public delegate void EditEndEventHandler(string textAfterEdit, string textBeforeEdit);
        public event EditEndEventHandler OnEditEnd;
        public delegate void EditBeginEventHandler(string textBeforeEdit);
        public event EditBeginEventHandler OnEditBegin;
        public Ctl_EditableLabel()
        {
            Cursor = Cursors.Hand;
        }
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            Font = new Font(Font.FontFamily, Font.Size, FontStyle.Underline);

            Invalidate();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving sets the style to Regular, so any bold or italic the font had before
            // hovering is dropped.
            Font = new Font(Font.FontFamily, Font.Size, FontStyle.Regular);

            Invalidate();
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            TextBox edit = new TextBox();
            edit.Text = Text;
            edit.Bounds = Bounds;
            edit.BorderStyle = BorderStyle.None;
            // The box is shifted 2 pixels right and widened to at least 20 pixels, so a short or
            // empty label still gives room to type.
            edit.Left += 2;
            if (edit.Width < 20) edit.Width = 20;

            edit.KeyDown += new KeyEventHandler(edit_KeyDown);
            edit.LostFocus += new EventHandler(edit_LostFocus);
            // The label must have a parent. The box is added as a sibling because a hidden label
            // would also hide its own children.
            Parent.Controls.Add(edit);
            Visible = false;
            edit.Focus();
            edit.SelectAll();
            if (OnEditBegin != null) OnEditBegin(edit.Text);
        }

        void edit_LostFocus(object sender, EventArgs e)
        {
            PerformSubmitEdit(sender as TextBox);
        }

        void edit_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox edit = sender as TextBox;

            if (e.KeyCode == Keys.Return)
            {
                PerformSubmitEdit(edit );
            }
        }
        /// <summary>
        /// The old text is read before it is overwritten, so OnEditEnd receives both the new and
        /// the previous value.
        /// </summary>
        private void PerformSubmitEdit(TextBox edit)
        {
            string txtBeforeEdit = Text;
            Text = edit.Text;

            edit.LostFocus -= edit_LostFocus;
            edit.Dispose();
            if (OnEditEnd != null) OnEditEnd(Text, txtBeforeEdit);
            Visible = true;
        }

    }
}
