/*
 * Wraps a TrackBar (1 to 30 by default) with a label showing the current number, and passes every
 * value change to ValueChanged subscribers as a plain int. Range and value go straight to the
 * TrackBar, so its rules apply. LineWidth and SelectedValue read and write the same value under
 * two names.
 */
using System;

namespace MelleLin.Gui
{
    public class Ctl_Trackbar : System.Windows.Forms.UserControl
    {
        #region Libraries
        private global::System.ComponentModel.IContainer components = null;

        private global::System.Windows.Forms.Label label1;
        /// <summary>
        /// Receives the new slider value; the parameter is called width but carries whatever value
        /// the slider holds.
        /// </summary>
        public delegate void ValueChangedEventHandler(int width);

        private global::System.Windows.Forms.TrackBar _tbarLineWidth;
        private global::System.Windows.Forms.Label _lblValue;
        #endregion Libraries


        #region Override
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
        #region Component Designer generated code

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ctl_Trackbar));
            label1 = new global::System.Windows.Forms.Label();
            _tbarLineWidth = new global::System.Windows.Forms.TrackBar();
            _lblValue = new global::System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(_tbarLineWidth)).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.Name = "label1";
            // 
            // _tbarLineWidth
            // 
            resources.ApplyResources(_tbarLineWidth, "_tbarLineWidth");
            _tbarLineWidth.Maximum = 30;
            _tbarLineWidth.Minimum = 1;
            _tbarLineWidth.Name = "_tbarLineWidth";
            _tbarLineWidth.TickStyle = global::System.Windows.Forms.TickStyle.TopLeft;
            _tbarLineWidth.Value = 1;
            _tbarLineWidth.ValueChanged += _tbarLineWidth_ValueChanged;
            // 
            // _lblValue
            // 
            resources.ApplyResources(_lblValue, "_lblValue");
            _lblValue.Name = "_lblValue";
            // 
            // Ctl_Trackbar
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_lblValue);
            Controls.Add(_tbarLineWidth);
            Controls.Add(label1);
            MinimumSize = new System.Drawing.Size(100, 34);
            Name = "Ctl_LineWidth";
            ((System.ComponentModel.ISupportInitialize)(_tbarLineWidth)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion

        #endregion Override


        #region Constructors
        public Ctl_Trackbar()
        {
            InitializeComponent();
        }
        #endregion // Constructors


        #region Events

        /// <summary>
        /// Raised from the TrackBar's ValueChanged, so it fires for changes made through LineWidth
        /// or SelectedValue as well as for dragging, but not when the value set equals the current
        /// one.
        /// </summary>
        public event ValueChangedEventHandler ValueChanged;
        #endregion

        #region Properties
        /// <summary>
        /// The caption before the slider; the number label beside it follows the value.
        /// </summary>
        public string ValueName
        {
            set
            {
                label1.Text = value;
            }

            get
            {
                return label1.Text;
            }
        }


        /// <summary>
        /// Forwarded to TrackBar.Minimum; keep it no greater than ValueMax so the range stays
        /// valid.
        /// </summary>
        public int ValueMin
        {
            set
            {
                _tbarLineWidth.Minimum = value;
            }
            get
            {
                return _tbarLineWidth.Minimum;
            }
        }


        public int ValueMax
        {
            get
            {
                return _tbarLineWidth.Maximum;
            }
            set
            {
                _tbarLineWidth.Maximum = value;
            }
        }


        /// <summary>
        /// Setting a value outside ValueMin..ValueMax makes the TrackBar throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int LineWidth
        {
            get
            {
                return _tbarLineWidth.Value;
            }
            set
            {
                _tbarLineWidth.Value = value;
            }
        }


        /// <summary>
        /// Same storage as LineWidth, with the same range rule.
        /// </summary>
        public int SelectedValue
        {
            get
            {
                return _tbarLineWidth.Value;
            }
            set
            {
                _tbarLineWidth.Value = value;
            }
        }
        #endregion // Properties

        private void _tbarLineWidth_ValueChanged(object sender, EventArgs e)
        {
            // The label updates before any subscriber runs, so handlers already see the new number
            // displayed.
            _lblValue.Text = _tbarLineWidth.Value.ToString();

            if (ValueChanged != null)
            {
                // Handlers run one by one in subscription order, each receiving the current value;
                // an exception in one handler stops the handlers after it.
                Delegate[] invkList = ValueChanged.GetInvocationList();
                foreach (ValueChangedEventHandler handler in invkList)
                {
                    handler(this._tbarLineWidth.Value);
                }
            }

        }
    }
}
