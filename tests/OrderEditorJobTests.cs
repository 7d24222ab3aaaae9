/*
 * Drives the order editor's forms and controls under Mono on X and checks what they produce.
 * Dialogs watches for modal forms with a WinForms timer and answers each with the next queued
 * action. Pointer moves and clicks the real X pointer through xdotool so that clicks pass through
 * the display. Reflection helpers read private fields and call private handlers. The tests cover
 * the ring item dialogs, number counting per id type, editing items on the paper, page-by-page
 * printing, order files read through the binder, and the editor's sub-order list and save checks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;
using System.Windows.Forms;
using OrderEditor;
using Xunit;

// Mono's WinForms runs one X connection for all threads: these tests' modal loops, run beside the
// server's window thread, made the server tests miss replies. The test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the queued actions on the modal dialogs as they show, in turn; closes any other one.
// Seen holds each dialog's type name, or a message box's text. The order editor's and the client
// library's dialog tests share it.
sealed class Dialogs : IDisposable
{
	/// <summary>
	/// A WinForms timer ticks on the UI thread, so it still fires inside a modal dialog's loop and
	/// can reach that dialog.
	/// </summary>
	readonly Timer _timer = new Timer { Interval = 100 };
	/// <summary>
	/// Forms already answered, so a dialog that stays open is not handled twice.
	/// </summary>
	readonly List<Form> _met = new List<Form>();
	/// <summary>
	/// Actions in the order the dialogs are expected to appear; once the queue is empty, each
	/// further dialog is closed.
	/// </summary>
	readonly Queue<Action<Form>> _next = new Queue<Action<Form>>();
	public readonly List<string> Seen = new List<string>();

	public Dialogs(params Action<Form>[] next)
	{
		foreach (var a in next) _next.Enqueue(a);
		_timer.Tick += (s, e) =>
		{
			// Picks the first open, visible, modal form not yet met; on a tick with none, the
			// timer waits for the next tick.
			Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible && !_met.Contains(x));
			if (f == null) return;
			_met.Add(f);
			// A form whose type has a non-public msgbox_text field is recorded by that text, and
			// any other by its type name.
			FieldInfo msg = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			Seen.Add(msg != null ? (string)msg.GetValue(f) : f.GetType().Name);
			Action<Form> act = _next.Count > 0 ? _next.Dequeue() : (x => x.Close());
			// after this tick, so that a dialog the action opens is answered as well
			f.BeginInvoke(act, f);
		};
		_timer.Start();
	}

	/// <summary>
	/// Only the timer is disposed; forms that are still open stay as they are.
	/// </summary>
	public void Dispose() { _timer.Dispose(); }
}

// The X pointer, moved and pressed through xdotool as a user's mouse: Mono handles the events
// as they come from the display, in whatever loop runs then.
static class Pointer
{
	public static void Do(string args)
	{
		// Waits for xdotool to exit so the pointer has moved or clicked before the caller goes on.
		using (var p = System.Diagnostics.Process.Start("xdotool", args)) p.WaitForExit();
	}
	/// <summary>
	/// Moves to the control's centre, converted to screen coordinates.
	/// </summary>
	public static void To(Control c) { Point p = c.PointToScreen(new Point(c.Width / 2, c.Height / 2)); Do("mousemove " + p.X + " " + p.Y); }
	public static void Click(Control c) { To(c); Do("click 1"); }
	// handles what comes meanwhile, from the display and from other threads
	public static void Settle(int ms) { for (int i = 0; i < ms / 50; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); } }
}

// The order editor's jobs behind its licence check, driven on the real controls and dialogs.
// Handlers that open modal dialogs run as the UI runs them; Dialogs answers those dialogs.
public class OrderEditorJobTests
{
	/// <summary>
	/// Instance members of any visibility, so the forms' private fields and handlers can be
	/// reached.
	/// </summary>
	const BindingFlags BF = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
	const string APPR = "APPR (Aluminium with Plastic Pigeon Ring)";

	static T Get<T>(object o, string field) { return (T)o.GetType().GetField(field, BF).GetValue(o); }
	static void Call(object o, string method, params object[] args) { o.GetType().GetMethod(method, BF).Invoke(o, args); }
	static void Mouse(Control c, string what, Point p)
	{
		// Calls Control's protected OnMouseDown, OnMouseMove or OnMouseUp directly, with one
		// left-button event at p, without going through the display.
		typeof(Control).GetMethod("On" + what, BF).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
	}
	static Point Mid(Rectangle r) { return new Point(r.X + r.Width / 2, r.Y + r.Height / 2); }
	/// <summary>
	/// PerformClick runs the button's click handler without going through the pointer.
	/// </summary>
	static void Click(object o, string button) { Get<Button>(o, button).PerformClick(); }

	static Ctl_PigonRing ShowRing(Form host, SubOrder sub)
	{
		// The ring fills a 720 by 680 host that is already shown when the sub-order is set.
		var ring = new Ctl_PigonRing { Dock = DockStyle.Fill };
		host.Size = new Size(720, 680);
		host.Controls.Add(ring);
		host.Show();
		ring.SetData(sub);
		return ring;
	}

	[Fact]
	public void RingGetsModelNoteTextNumberAndImageThroughItsDialogs()
	{
		// A fixed folder name, so the file dialog can be sent into the folder first and then to
		// the file inside it.
		string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ring-image")).FullName;
		string png = Path.Combine(dir, "ring.png");
		using (var bmp = new Bitmap(40, 30)) bmp.Save(png);
		var sub = new SubOrder();
		using (var host = new Form())
		{
			Ctl_PigonRing ring = ShowRing(host, sub);
			// The paper stays hidden while no ring model is chosen, and it is asserted visible
			// once one is.
			Assert.False(Get<Ctl_Paper>(ring, "_prPaper").Visible);
			// Four answers, in the order the handlers below open their dialogs: a content click on
			// the model grid's first row, then the text form, the number form and the file dialog.
			using (var dialogs = new Dialogs(
				f => Get<DataGridView>(f, "_view").GetType().GetMethod("OnCellContentClick", BF)
					.Invoke(Get<DataGridView>(f, "_view"), new object[] { new DataGridViewCellEventArgs(1, 0) }),
				f => { Get<TextBox>(f, "_tbText").Text = "LUCKY"; Click(f, "_bnOK"); },
				f =>
				{
					Get<TextBox>(f, "_tbPrefix").Text = "CN-";
					Get<TextBox>(f, "_tbNumBegin").Text = "0098";
					// 0098 to 0321 counts 321 - 98 + 1 = 224 numbers, as asserted below.
					Get<TextBox>(f, "_tbNumEnd").Text = "0321";
					Click(f, "_bnOK");
				},
				f =>
				{
					// The file name box is the one plain ComboBox with an editable drop-down;
					// derived combo types in the dialog are excluded by the exact type test.
					ComboBox name = f.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
					// into the folder first: Mono's dialog may start in its virtual Desktop, where a full path is not opened
					foreach (string text in new[] { dir, png })
					{
						// Mono's file view makes its thumbnails on a thread that waits on this one, and a
						// change of folder meanwhile deadlocks: let it finish first
						Pointer.Settle(500);
						name.Text = text;
						f.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
					}
				}))
			{
				// Each handler opens its dialog and returns once the queued action has closed it,
				// so the calls run in the same order as the answers.
				Call(ring, "_bnModal_Click", null, EventArgs.Empty);
				Get<TextBox>(ring, "_tbNote").Text = "two per bird";
				Call(ring, "_tsbAddText_Click", null, EventArgs.Empty);
				Call(ring, "_tsbAddNumber_Click", null, EventArgs.Empty);
				Call(ring, "_tsbAddImage_Click", null, EventArgs.Empty);
				Assert.Equal(new[] { "FormModals", "FormText", "FormNum", "DialogForm" }, dialogs.Seen);
			}
			Assert.Equal(APPR, sub._modal);
			Assert.Same(FormModals.GetModalImage(APPR), Get<PictureBox>(ring, "_pbModal").Image);
			Assert.True(Get<Ctl_Paper>(ring, "_prPaper").Visible);
			Assert.Equal("two per bird", sub._note);
			Assert.Equal(new[] { AttributeType.Text, AttributeType.Number, AttributeType.Image }, sub._objects.Select(o => o.Type).ToArray());
			Assert.Equal(new Size(40, 30), ((ImageAttribute)sub._objects[2]).Image.Size);
			Assert.Equal(224, PigeonIDHelper.CalcCount(sub.NumberObject.NumBegin, sub.NumberObject.NumEnd, sub.NumberObject.IDType));
			// The name joins the model, the text and the number range with commas.
			Assert.Equal(APPR + ", LUCKY, 0098...0321", sub.Name);
		}
	}

	/// <summary>
	/// In the A_Z case AY to BC runs AY, AZ, BA, BB, BC, which makes 5. In the 0_9_A_Z case Z is
	/// followed by 10, so 0Y, 0Z, 10, 11 makes 4.
	/// </summary>
	[Theory]
	[InlineData(0, "0098", "0321", PigeonIDType.IDTYPE_0_9, 224)]
	[InlineData(1, "AY", "BC", PigeonIDType.IDTYPE_A_Z, 5)]
	[InlineData(2, "0Y", "11", PigeonIDType.IDTYPE_0_9_A_Z, 4)]
	public void FormNumCountsEachIdTypeAndStaysOpenOnAReversedRange(int style, string begin, string end, PigeonIDType type, int count)
	{
		NumberAttribute attr = null;
		string[] lines = null;
		string kept = null;
		DialogResult result;
		using (var form = new FormNum())
		using (var dialogs = new Dialogs(f =>
		{
			// The style index chooses the id type the generated attribute must carry.
			Get<ComboBox>(f, "_cbbNumStyle").SelectedIndex = style;
			Get<TextBox>(f, "_tbPrefix").Text = "N";
			Get<TextBox>(f, "_tbNumBegin").Text = begin;
			Get<TextBox>(f, "_tbNumEnd").Text = end;
			// The numbers and the attribute are read from the valid range before it is reversed.
			Click(f, "_bnGenNumbers");
			lines = Get<TextBox>(f, "_tbNumbers").Lines;
			attr = ((FormNum)f).NumberAttribute;
			// Swapping begin and end reverses the range, so OK must show the message box instead
			// of closing the dialog.
			Get<TextBox>(f, "_tbNumBegin").Text = end;
			Get<TextBox>(f, "_tbNumEnd").Text = begin;
			Pointer.Click(Get<Button>(f, "_bnOK"));
		}, m =>
		{
			// Closes the message box; the FormNum must stay open with the reversed values still in
			// it.
			m.Close();
			// a second later, still open with what was typed: the range is put right and accepted
			var later = new Timer { Interval = 1000, Enabled = true };
			later.Tick += (s, e) =>
			{
				later.Dispose();
				// Records the begin text still shown, which is expected to be the reversed value
				// typed before.
				kept = Get<TextBox>(form, "_tbNumBegin").Text;
				Get<TextBox>(form, "_tbNumBegin").Text = begin;
				Get<TextBox>(form, "_tbNumEnd").Text = end;
				Pointer.Click(Get<Button>(form, "_bnOK"));
			};
		}))
		{
			// Blocks in the modal loop while the two queued actions and the later timer answer the
			// dialog.
			result = form.ShowDialog();
			Assert.Equal(new[] { "FormNum", "End Number should be BIGGER than Begin Number!" }, dialogs.Seen);
		}
		Assert.Equal(DialogResult.OK, result);
		Assert.Equal(end, kept);
		Assert.Equal(type, attr.IDType);
		Assert.Equal(count, PigeonIDHelper.CalcCount(attr.NumBegin, attr.NumEnd, attr.IDType));
		// One line per number, prefix included, from the first number to the last.
		Assert.Equal(count, lines.Length);
		Assert.Equal("N" + begin, lines[0]);
		Assert.Equal("N" + end, lines[count - 1]);
	}

	[Fact]
	public void FormTextIsNotAcceptedEmpty()
	{
		bool emptyEnabled = true;
		DialogResult afterEmpty = DialogResult.OK, result;
		using (var form = new FormText())
		{
			using (new Dialogs(f =>
			{
				// OK is expected to be disabled while the text is empty.
				emptyEnabled = Get<Button>(f, "_bnOK").Enabled;
				Pointer.Click(Get<Button>(f, "_bnOK"));
				// Six rounds of 50 ms let the click on the disabled button be handled before
				// DialogResult is read.
				Pointer.Settle(300);
				// None here means the click left the dialog open.
				afterEmpty = f.DialogResult;
				Get<TextBox>(f, "_tbText").Text = "LUCKY";
				Pointer.Click(Get<Button>(f, "_bnOK"));
			}))
			{
				result = form.ShowDialog();
			}
			Assert.False(emptyEnabled);
			Assert.Equal(DialogResult.None, afterEmpty);
			Assert.Equal(DialogResult.OK, result);
			Assert.Equal("LUCKY", form.TextAttribute.Text);
		}
	}

	[Fact]
	public void PaperMovesResizesRotatesColoursAndRemovesItems()
	{
		var text = new TextAttribute { Text = "LUCKY", Font = new Font(FontFamily.GenericSansSerif, 100), Color = Color.Black, Bounds = new Rectangle(20, 20, 200, 80) };
		var num = new NumberAttribute { NumBegin = "01", NumEnd = "09", Font = text.Font, Color = Color.Black, Bounds = new Rectangle(300, 20, 200, 80) };
		var sub = new SubOrder(APPR, null, Color.White, new List<BaseAttribute> { text, num });
		using (var host = new Form())
		{
			Ctl_PigonRing ring = ShowRing(host, sub);
			Ctl_Paper paper = Get<Ctl_Paper>(ring, "_prPaper");
			// Dragging the move tag by (30, 10) shifts the bounds from (20, 20) to (50, 30) with
			// the size unchanged, and it selects the text.
			Point p = Mid(text.BoundsOfMoveTag);
			Mouse(paper, "MouseDown", p);
			Mouse(paper, "MouseMove", p + new Size(30, 10));
			Mouse(paper, "MouseUp", p + new Size(30, 10));
			Assert.Equal(new Rectangle(50, 30, 200, 80), text.Bounds);
			Assert.Equal(new[] { text }, paper.SelectedObjects);

			// Dragging the size tag by (40, 20) grows 200 by 80 to 240 by 100 and keeps the
			// top-left corner.
			p = Mid(text.BoundsOfDragSize);
			Mouse(paper, "MouseDown", p);
			Mouse(paper, "MouseMove", p + new Size(40, 20));
			Mouse(paper, "MouseUp", p + new Size(40, 20));
			Assert.Equal(new Rectangle(50, 30, 240, 100), text.Bounds);

			// Red goes only to the selected item, so the number stays black.
			Get<ToolStripMenuItem>(ring, "_tsmiRED").PerformClick();
			Assert.Equal(Color.Red, text.Color);
			Assert.Equal(Color.Black, num.Color);

			// A press on the rotate tag turns the number 90 degrees and clears the selection, so
			// the next colour goes to the background.
			Mouse(paper, "MouseDown", Mid(num.BoundsOfRotate));
			Assert.Equal(90, num.RotateAngle);
			Assert.Empty(paper.SelectedObjects);
			Get<ToolStripMenuItem>(ring, "_tsmiGreen").PerformClick();
			Assert.Equal(Color.Green, sub._bgColor);

			using (var bmp = new Bitmap(paper.Width, paper.Height))
			{
				paper.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
				// The bottom-right corner shows the green background, and row 80 within the text's
				// span of x 50 to 289 holds a red pixel.
				Assert.Equal(Color.Green.ToArgb(), bmp.GetPixel(paper.Width - 3, paper.Height - 3).ToArgb());
				Assert.Contains(Enumerable.Range(50, 240), x => bmp.GetPixel(x, 80).ToArgb() == Color.Red.ToArgb());
			}

			// A press on the remove tag deletes the number, which leaves only the text.
			Mouse(paper, "MouseDown", Mid(num.BoundsOfRemove));
			Assert.Equal(new BaseAttribute[] { text }, sub._objects);
		}
	}

	[Fact]
	public void EditTagReopensTextInFormTextAndKeepsTheFontBoxStyle()
	{
		var text = new TextAttribute { Text = "LUCKY", Font = new Font(FontFamily.GenericSansSerif, 100), Color = Color.Blue, Bounds = new Rectangle(20, 0, 200, 70), RotateAngle = 90 };
		var sub = new SubOrder(APPR, null, Color.White, new List<BaseAttribute> { text });
		string shown = null;
		bool enabled = false;
		using (var host = new Form())
		{
			Ctl_PigonRing ring = ShowRing(host, sub);
			using (new Dialogs(f =>
			{
				shown = Get<TextBox>(f, "_tbText").Text;
				enabled = Get<Button>(f, "_bnOK").Enabled;
				Get<CheckBox>(Get<Ctl_Fontbox>(f, "_fontBox"), "_cbBold").Checked = true;
				Get<TextBox>(f, "_tbText").Text = "FAST";
				Click(f, "_bnOK");
			}))
			{
				// A press on the edit tag opens FormText filled with the item's text, and the
				// dialog is answered before the MouseDown call returns.
				Mouse(Get<Ctl_Paper>(ring, "_prPaper"), "MouseDown", Mid(text.BoundsOfEdit));
			}
		}
		Assert.Equal("LUCKY", shown);
		Assert.True(enabled);
		var edited = (TextAttribute)sub._objects.Single();
		Assert.Equal("FAST", edited.Text);
		Assert.True(edited.Font.Bold);
		Assert.Equal(100, edited.Font.Size);
		Assert.Equal(Color.Blue.ToArgb(), edited.Color.ToArgb());
		// Only the text and bold change; size, colour, bounds and rotation come back as they were.
		Assert.Equal(new Rectangle(20, 0, 200, 70), edited.Bounds);
		Assert.Equal(90, edited.RotateAngle);
	}

	[Fact]
	public void FontBoxHandsOnAnAssignedFontOnceAsItIs()
	{
		var font = new Font(FontFamily.GenericSerif, 36, FontStyle.Bold | FontStyle.Italic);
		using (var form = new FormText())
		{
			Ctl_Fontbox box = Get<Ctl_Fontbox>(form, "_fontBox");
			var handed = new List<Font>();
			box.OnFontChange += f => handed.Add(f);
			// Assigning the attribute hands a font to the box once. The test expects size 8.25
			// with the assigned style and family, and the same instance in SelectedFont.
			form.TextAttribute = new TextAttribute { Text = "LUCKY", Font = font, Color = Color.Blue, Bounds = new Rectangle(20, 0, 200, 70) };
			Assert.Single(handed);
			Assert.Equal(8.25f, handed[0].Size);
			Assert.Equal(font.Style, handed[0].Style);
			Assert.Equal(font.FontFamily, handed[0].FontFamily);
			Assert.Same(handed[0], box.SelectedFont);
		}
	}

	// Records the numbers as the print pages paint them.
	class PaintedNumber : NumberAttribute
	{
		public readonly List<string> Painted = new List<string>();
		/// <summary>
		/// Records the prefix and the current number each time the number is painted.
		/// </summary>
		public override void PaintObject(Graphics g) { Painted.Add(NumPrefix + NumCurrentForPaint); base.PaintObject(g); }
	}

	// Mono's PrintDocument.Print refuses to start without an installed printer (also with a
	// PreviewPrintController), so this runs the ring's print handlers as a print controller does,
	// each page onto an A4 image; it gives the number of tags on each page.
	static List<int> Print(Ctl_PigonRing ring, PaintedNumber num, PrintDocument doc)
	{
		// Raises BeginPrint once, then PrintPage until HasMorePages is false or ten pages are
		// done, so a run that never ends still stops.
		var pages = new List<int>();
		Call(ring, "doc_BeginPrint", doc, new PrintEventArgs());
		PrintPageEventArgs e;
		do
		{
			// 827 by 1169 is A4 in hundredths of an inch, the unit of the page bounds; a 50 margin
			// on each side leaves 727 by 1069.
			using (var page = new Bitmap(827, 1169))
			using (Graphics g = Graphics.FromImage(page))
			{
				e = new PrintPageEventArgs(g, new Rectangle(50, 50, 727, 1069), new Rectangle(0, 0, 827, 1169), null);
				Call(ring, "doc_PrintPage", doc, e);
				// The tags painted on this page are the total so far minus those counted on
				// earlier pages.
				pages.Add(num.Painted.Count - pages.Sum());
			}
		} while (e.HasMorePages && pages.Count < 10);
		return pages;
	}

	// endFormat "000": the end typed without its leading zero, as 321 for 0098...0321
	[Theory]
	[InlineData(APPR, 98, 224, new[] { 100, 100, 24 })]
	[InlineData("iComRing (i-COM Band)", 1, 200, new[] { 100, 100 })]
	[InlineData(APPR, 1, 101, new[] { 100, 1 })]
	[InlineData(APPR, 98, 224, new[] { 100, 100, 24 }, "000")]
	public void PrintPagesHoldEveryTagOfTheRange(string model, int first, int count, int[] perPage, string endFormat = "0000")
	{
		// The end is first + count - 1, for example 98 + 224 - 1 = 321, written as 0321 or as 321
		// under endFormat 000.
		var num = new PaintedNumber { NumPrefix = "CN-", NumBegin = first.ToString("0000"), NumEnd = (first + count - 1).ToString(endFormat), Font = SystemFonts.DefaultFont, Color = Color.Black, Bounds = new Rectangle(0, 0, 300, 70) };
		var sub = new SubOrder(model, null, Color.White, new List<BaseAttribute> { num });
		var ring = new Ctl_PigonRing();
		ring.SetData(sub);
		// The count runs on a task with a 10-second limit, so a count that never ends fails the
		// test instead of blocking it.
		var counted = Task.Run(() => PigeonIDHelper.CalcCount(num.NumBegin, num.NumEnd, num.IDType));
		Assert.True(counted.Wait(10000));
		Assert.Equal(count, counted.Result);
		// With a null document every page prints; 224 tags at 100 per page fill 100, 100 and 24.
		Assert.Equal(perPage, Print(ring, num, null));
		// Every number of the range is painted once, in order, in four-digit form even when the
		// end was typed shorter.
		Assert.Equal(Enumerable.Range(first, count).Select(i => "CN-" + i.ToString("0000")), num.Painted);
	}

	[Fact]
	public void PrintOfChosenPagesHoldsTheirTagsAlone()
	{
		var num = new PaintedNumber { NumPrefix = "CN-", NumBegin = "0001", NumEnd = "0250", Font = SystemFonts.DefaultFont, Color = Color.Black, Bounds = new Rectangle(0, 0, 300, 70) };
		var ring = new Ctl_PigonRing();
		ring.SetData(new SubOrder(APPR, null, Color.White, new List<BaseAttribute> { num }));
		var doc = new PrintDocument();
		// Printing only page 2 of 250 tags gives one page that holds tags 101 to 200.
		doc.PrinterSettings.PrintRange = PrintRange.SomePages;
		doc.PrinterSettings.FromPage = 2;
		doc.PrinterSettings.ToPage = 2;
		Assert.Equal(new[] { 100 }, Print(ring, num, doc));
		Assert.Equal(Enumerable.Range(101, 100).Select(i => "CN-" + i.ToString("0000")), num.Painted);
	}

	[Fact]
	public void OrderFileReadsBackEqualAndEditorWithoutKeyLeavesItUnopened()
	{
		var image = new ImageAttribute { Image = new Bitmap(20, 10), Bounds = new Rectangle(200, 0, 100, 50) };
		var order = new Order { ShippingTo = "12 Long Road, Pigeon Town, Far Province", ShippingDate = new DateTime(2030, 5, 1), PigeonRingDatas = new List<SubOrder>
		{
			new SubOrder(APPR, "note", Color.Yellow, new List<BaseAttribute>
			{
				new TextAttribute { Text = "LUCKY", Font = new Font(FontFamily.GenericSansSerif, 100, FontStyle.Bold), Color = Color.Red, Bounds = new Rectangle(1, 2, 3, 4), RotateAngle = 90 },
				new NumberAttribute { NumPrefix = "CN-", NumBegin = "0A", NumEnd = "1Z", IDType = PigeonIDType.IDTYPE_0_9_A_Z, Font = SystemFonts.DefaultFont },
				image,
			}),
			new SubOrder(),
		}};
		string path = Path.Combine(Path.GetTempPath(), "editor-test.order");
		// Written with a plain BinaryFormatter and read back through OrderBinder, which must
		// accept every type an order holds.
		using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write)) new BinaryFormatter().Serialize(fs, order);
		Order back;
		// through the editor's binder: every file it saves opens; a file of another kind does not
		using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read)) back = new BinaryFormatter { Binder = new OrderBinder() }.Deserialize(fs) as Order;
		var other = new MemoryStream();
		new BinaryFormatter().Serialize(other, new System.Collections.ArrayList { "LUCKY" });
		other.Position = 0;
		// A stream holding another type is refused with a SerializationException.
		Assert.Throws<SerializationException>(() => new BinaryFormatter { Binder = new OrderBinder() }.Deserialize(other));

		// Serialising both orders and comparing the bytes checks the whole object graph in one
		// step.
		Func<object, byte[]> bytes = o => { var m = new MemoryStream(); new BinaryFormatter().Serialize(m, o); return m.ToArray(); };
		Assert.Equal(bytes(order), bytes(back));
		Assert.Equal(order.PigeonRingDatas.Select(s => s.Name), back.PigeonRingDatas.Select(s => s.Name));
		Assert.Equal(new Size(20, 10), ((ImageAttribute)back.PigeonRingDatas[0]._objects[2]).Image.Size);

		using (var editor = new Ctl_OrderEditor())
		{
			// After this load, the test expects the grid to stay empty and the address to stay
			// unset.
			editor.LoadOrderFile(path);
			Assert.Empty(Get<DataGridView>(editor, "_dgvSubOrders").Rows.Cast<DataGridViewRow>());
			Assert.NotEqual(order.ShippingTo, Get<TextBox>(editor, "_tbShippingTo").Text);
		}
		File.Delete(path);
	}

	[Fact]
	public void EditorShowsTheNewSubOrderAloneNamesSubOrdersDeletesOnYesAndSaveAsStopsAtTheCheck()
	{
		// not disposed: Mono's grid, disposed after the ring, would still hand the disposed ring a selection
		var host = new Form();
		var editor = new Ctl_OrderEditor { Dock = DockStyle.Fill };
		host.Controls.Add(editor);
		host.Show();
		DataGridView grid = Get<DataGridView>(editor, "_dgvSubOrders");
		Ctl_PigonRing ring = Get<Ctl_PigonRing>(editor, "_ctrPigeonRing");
		// The ring stays hidden until a sub-order is selected.
		Assert.False(ring.Visible);
		// After two new sub-orders the second row is selected, and the ring shows that row's own
		// sub-order object.
		Click(editor, "_bnNewSubOrder");
		Click(editor, "_bnNewSubOrder");
		var sub = (SubOrder)grid.Rows[1].Tag;
		Assert.Equal(new[] { grid.Rows[1] }, grid.SelectedRows.Cast<DataGridViewRow>());
		Assert.True(ring.Visible);
		Assert.Same(sub, Get<SubOrder>(ring, "_data"));
		sub._modal = APPR;
		sub._objects.Add(new TextAttribute { Text = "LUCKY" });
		// The timer tick refreshes the names in the grid's second column from the sub-orders.
		Call(editor, "timer1_Tick", null, EventArgs.Empty);
		Assert.Equal(APPR + ", LUCKY", grid.Rows[1].Cells[1].Value);
		Assert.False(editor.Visible);

		using (var dialogs = new Dialogs(f => f.Controls.OfType<Button>().Single(b => b.Text == "Yes").PerformClick()))
		{
			// A content click on the first row's first column asks to delete; the queued Yes
			// removes that row and leaves the second sub-order.
			grid.GetType().GetMethod("OnCellContentClick", BF).Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
			Assert.Same(sub, grid.Rows.Cast<DataGridViewRow>().Single().Tag);

			DateTimePicker date = Get<DateTimePicker>(editor, "_dtpShippingDate");
			TextBox to = Get<TextBox>(editor, "_tbShippingTo");
			ToolStripButton saveAs = Get<ToolStripButton>(editor, "_tsbSaveAs");
			to.Text = "12 Long Road, Pigeon Town, Far Province";
			// The first save has the address but the default date and gives the date error. The
			// second has the date but a short address. The third passes both checks and shows no
			// dialog.
			saveAs.PerformClick();
			date.Value = DateTime.Now.AddDays(3);
			to.Text = "12 Long Road";
			saveAs.PerformClick();
			to.Text = "12 Long Road, Pigeon Town, Far Province";
			saveAs.PerformClick();
			Assert.Equal(new[] { Res.DeleteOrderQuestion, Res.ShippingDataError, Res.ShippingToError }, dialogs.Seen);
		}
		// No file path is recorded after the last save.
		Assert.True(string.IsNullOrEmpty(Get<ToolStripLabel>(editor, "_tslblCurrentOrderFilePath").Text));
		host.Hide();
	}
}
