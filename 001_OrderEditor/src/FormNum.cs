/*
 * Edits a NumberAttribute: an ID prefix, begin and end IDs, an ID style, a color, a font and a
 * placement rectangle. The property setter loads an attribute into the controls, and the getter
 * builds a new one from them. The preview label shows prefix plus begin ID in the chosen color and
 * font. Key filtering limits typed characters to the chosen style and keeps the end ID no longer
 * than the begin ID. OK closes the dialog only when the begin ID is not bigger than the end ID.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace OrderEditor {
	public partial class FormNum : Form {
		public NumberAttribute NumberAttribute {
			get {
				NumberAttribute numberAttribute = new NumberAttribute();

				numberAttribute.NumPrefix = this._tbPrefix.Text;
				numberAttribute.NumBegin = this._tbNumBegin.Text;
				numberAttribute.NumEnd = this._tbNumEnd.Text;

				// If the combo text matches none of the three styles, IDType is left as the new
				// attribute sets it.
				if (this._cbbNumStyle.Text == "0...9") {
					numberAttribute.IDType = PigeonIDType.IDTYPE_0_9;
				} else if (this._cbbNumStyle.Text == "A...Z") {
					numberAttribute.IDType = PigeonIDType.IDTYPE_A_Z;
				} else if (this._cbbNumStyle.Text == "0...9A...Z") {
					numberAttribute.IDType = PigeonIDType.IDTYPE_0_9_A_Z;
				}

				numberAttribute.Color = this._lblPreview.ForeColor;
				// The preview shows the font at size 20, so only family and style are kept and the
				// size is set to 100.
				numberAttribute.Font = new Font(this._lblPreview.Font.FontFamily, 100, this._lblPreview.Font.Style);
				// The casts truncate the decimal spinner values to whole numbers.
				numberAttribute.Bounds = new Rectangle((int)this._nudLeft.Value, (int)this._nudTop.Value, (int)this._nudWidth.Value, (int)this._nudHeight.Value);

				return numberAttribute;
			}
			set {
				// The style goes first because changing the combo selection clears both ID boxes,
				// so begin and end must be set after it.
				if (value.IDType == PigeonIDType.IDTYPE_0_9) {
					this._cbbNumStyle.Text = "0...9";
				} else if (value.IDType == PigeonIDType.IDTYPE_A_Z) {
					this._cbbNumStyle.Text = "A...Z";
				} else if (value.IDType == PigeonIDType.IDTYPE_0_9_A_Z) {
					this._cbbNumStyle.Text = "0...9A...Z";
				}
				this._tbPrefix.Text = value.NumPrefix;
				this._tbNumBegin.Text = value.NumBegin;
				this._tbNumEnd.Text = value.NumEnd;
                this._lblPreview.Font = new Font(value.Font.FontFamily, 20, value.Font.Style);
                this.ctl_Fontbox1.SelectedFont = this._lblPreview.Font;
				this._lblPreview.ForeColor = value.Color;
				this._nudLeft.Value = value.Bounds.Left;
				this._nudTop.Value = value.Bounds.Top;
				this._nudWidth.Value = value.Bounds.Width;
				this._nudHeight.Value = value.Bounds.Height;
			}
		}


		public FormNum() {
			InitializeComponent();

			// Gives the combo a style text the getter, GenNumbers and key filter can match; the
			// clear it triggers is harmless on empty boxes.
			this._cbbNumStyle.SelectedIndex = 0;
		}

		private void _bnColor_Click(object sender, EventArgs e) {
			ColorDialog clrDlg = new ColorDialog();
			clrDlg.Color = this._lblPreview.ForeColor;
			if (clrDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				this._lblPreview.ForeColor = clrDlg.Color;
			}
		}

		private void _bnGenNumbers_Click(object sender, EventArgs e) {
			this._tbNumbers.Lines = GenNumbers().ToArray();

			// The count is read back from the box's Lines after assignment.
			this._lblNumCount.Text = "Number Count : " + this._tbNumbers.Lines.Length.ToString();
		}

		private void _tbNumbers_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
			if (e.Control && e.KeyCode == Keys.A) {
				this._tbNumbers.SelectAll();
			}
		}

		private List<string> GenNumbers() {
			List<string> numbers = new List<string>();
			string numBegin = this._tbNumBegin.Text, numEnd = this._tbNumEnd.Text;//记录开始结束两个数据
			string num = numBegin;
			// On unequal lengths the user is told and an empty list comes back, so the box is
			// emptied and the count reads 0.
			if (numBegin.Length != numEnd.Length) {
				MessageBox.Show("Begin Number and End Number have no same length, please CHECK and TRY again!");
				return numbers;
			}

			// Stays 0...9 when the combo text matches no style.
			PigeonIDType numType = PigeonIDType.IDTYPE_0_9;
            if (this._cbbNumStyle.Text == "0...9") {
                numType = PigeonIDType.IDTYPE_0_9;
            } else if (this._cbbNumStyle.Text == "A...Z") {
                numType = PigeonIDType.IDTYPE_A_Z;
            } else if (this._cbbNumStyle.Text == "0...9A...Z") {
                numType = PigeonIDType.IDTYPE_0_9_A_Z;
            }

			// The begin ID is always listed, so equal begin and end give one entry.
			numbers.Add(this._tbPrefix.Text + num);

			// IncreaseOne is repeated until the value equals the end text exactly, and each step's
			// value, the end included, is listed with the prefix.
			while (num != numEnd) {
				num = PigeonIDHelper.IncreaseOne(num, numType);
				numbers.Add(this._tbPrefix.Text + num);
			}

			return numbers;
		}

		private void _tbPrefix_TextChanged(object sender, EventArgs e) {
			// The end ID is not part of the preview.
			this._lblPreview.Text = this._tbPrefix.Text + this._tbNumBegin.Text;
		}

		private void _tbNumBegin_TextChanged(object sender, EventArgs e) {
			this._lblPreview.Text = this._tbPrefix.Text + this._tbNumBegin.Text;
		}

		private void _cbbNumStyle_SelectedIndexChanged(object sender, EventArgs e) {
			// Clears IDs typed under the previous style's character set.
			this._tbNumBegin.Clear();
			this._tbNumEnd.Clear();
		}

		/// <summary>
		/// 根据numstyle筛选键盘输入
		/// </summary>
		private void _tbNumBeginOrNumEnd_KeyPress(object sender, KeyPressEventArgs e) {
			// Control characters such as Backspace always pass; CharacterCasing.Upper upper-cases
			// accepted letters.
			if (this._cbbNumStyle.Text == "0...9") {
				if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar)) {
					e.Handled = true;
					MessageBox.Show(this, "Only 0...9 supported!");
				}
			} else if (this._cbbNumStyle.Text == "A...Z") {
				if (!char.IsLetter(e.KeyChar) && !char.IsControl(e.KeyChar)) {
					e.Handled = true;
					MessageBox.Show(this, "Only A...Z supported!");
				}
			} else if ((this._cbbNumStyle.Text == "0...9A...Z") && (!char.IsLetterOrDigit(e.KeyChar) && !char.IsControl(e.KeyChar))) {
				e.Handled = true;
				MessageBox.Show(this, "Only 0...9A...Z supported!");
			}

			// Example: begin "0100" and end "0199" already match in length, so another printable
			// key in the end box is rejected unless text is selected for it to replace.
			if (sender == this._tbNumEnd && this._tbNumEnd.TextLength >= this._tbNumBegin.TextLength // end no smaller than begin
				&& string.IsNullOrEmpty(this._tbNumEnd.SelectedText) // if is not select text, because select text may be deleted by the pressed key
				&& !char.IsControl(e.KeyChar)) {
				e.Handled = true;
				MessageBox.Show(this, "End Number should be SAME LENGTH as Begin Number!");
			}
		}

		private void _bnOK_Click(object sender, EventArgs e) {
			if (PigeonIDHelper.IsBigger(this._tbNumBegin.Text, this._tbNumEnd.Text)) {
				MessageBox.Show(this, "End Number should be BIGGER than Begin Number!");
				return;
			} else {
				// Setting DialogResult closes the modal dialog with OK.
				this.DialogResult = DialogResult.OK;
			}
		}

		private void _tbPrefix_ForeColorChanged(object sender, EventArgs e) {
			// White text gets a black background so the prefix stays readable.
			if (this._tbPrefix.ForeColor == Color.White) {
				this._tbPrefix.BackColor = Color.Black;
			} else {
				this._tbPrefix.BackColor = Color.White;
			}
		}

		private void ctl_Fontbox1_OnFontChange(Font font) {
			// Only the preview's font changes here, always at size 20; its color is kept.
			this._lblPreview.Font = new Font(font.FontFamily, 20, font.Style);
		}


	}
}
