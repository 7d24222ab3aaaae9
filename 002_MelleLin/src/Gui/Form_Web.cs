/*
 * Custom-framed form that hosts an embedded web control and exposes its address, a full reload,
 * its scroll bars and whether the minimize and maximize buttons are shown.
 */
using System;

namespace MelleLin.Gui
{
    public partial class Form_Web : Form_NEFormBase
    {
        public Form_Web()
        {
            InitializeComponent();
        }

        public void RefreshWeb()
        {
            // The Completely option asks the server again instead of relying on cached content.
            this._web.Refresh(System.Windows.Forms.WebBrowserRefreshOption.Completely);
        }

        public Uri URL
        {
            set { this._web.Url = value; }
            get { return this._web.Url; }
        }

        public bool SysBnMaxVisible
        {
            set { this._sysbnMaximize.Visible = value; }
        }

        public bool SysBnMinVisible
        {
            set { this._sysbnMinnimize.Visible = value; }
        }

        public bool WebScrollbarEnabled
        {
            get
            {
                return this._web.ScrollBarsEnabled;
            }
            set
            {
                this._web.ScrollBarsEnabled = value;
            }
        }
    }
}
