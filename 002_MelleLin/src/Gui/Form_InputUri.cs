/*
 * Modal prompt for a resource path. The user types the path or picks a local file, and OK or Enter
 * stores the text in InputString and closes with DialogResult.OK. Cancel clears InputString and
 * closes with DialogResult.Cancel, so the caller reads InputString after ShowDialog returns.
 */
using System;
using System.Windows.Forms;


namespace MelleLin.Gui
{
    public partial class Form_InputUri : Form_NEFormBase
    {
        #region --- 构 造 函 数 ---

        public Form_InputUri()
        {         
            InitializeComponent();
            // Centering follows InitializeComponent, so the designer's ClientSize is already
            // applied.
            CenterToScreen();
        }
        
        #endregion

        private void _bnOK_Click(object sender, EventArgs e)
        {
            InputString = _tbInput.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _bnCancel_Click(object sender, EventArgs e)
        {
            // After Cancel, InputString is empty rather than whatever was typed.
            InputString = "";
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void _bnBrowseLocal_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = LocalBrowseFileFilterString;
            // The dialog starts in the application's Download folder only when that folder exists;
            // otherwise it keeps its default folder.
            string downloadfolder = Application.StartupPath + "\\Download\\";
            if(System.IO.Directory.Exists(downloadfolder))
                dialog.InitialDirectory = downloadfolder;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                _tbInput.Text = dialog.FileName;
                // Picking a file confirms at once by reusing the OK handler, which copies the path
                // and closes the form.
                _bnOK.PerformClick();
            }
            dialog.Dispose();
        }

        private void _tbInput_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Enter in the text box submits the same way as clicking OK.
            if(e.KeyCode == Keys.Return || e.KeyCode == Keys.Enter)
                _bnOK.PerformClick();
        }

        private void _bnBrowseNet_Click(object sender, EventArgs e)
        {
            
        }
    }
}
