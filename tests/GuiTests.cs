/*
 * Tests the program's custom WinForms controls and forms as they run under Mono. Most tests reach
 * protected or private handlers and fields through reflection (Call, Get) and feed them synthetic
 * clicks, so no real input is needed. Others drive the real pointer and keyboard through Pointer,
 * wait with Settle, and read screen pixels; these need a visible desktop and an unobscured window.
 * Around ShowDialog, Dialogs hands the shown dialog to a callback that answers it, so the modal
 * call can return.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelleLin.Gui;
using MelleLin.ResourceManager;
using Xunit;

// WinForms under Mono runs one message loop per thread; forms of parallel test classes trip over each other

public class GuiTests
{
	// ResMgr looks beside the program (Application.StartupPath); under the test host that is the host's folder
	static GuiTests()
	{
		// Runs once before any test here. It builds the private static field names _imagePath and
		// _musicPath and points them at Resources/Image and Resources/Music under the test
		// assembly's base directory, ending each with the directory separator.
		foreach (string kind in new[] { "Image", "Music" })
			typeof(ResMgr).GetField("_" + kind.ToLower() + "Path", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", kind) + Path.DirectorySeparatorChar);
	}

	static object Call(object o, Type t, string name, params object[] args)
	{
		// Looks the method up on the given type t, not on o's runtime type, so a handler declared
		// on a base class (such as Ctl_ImageButton's OnMouseClick) can be named. GetMethod by name
		// alone throws AmbiguousMatchException if the name is overloaded.
		return t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
	}
	/// <summary>
	/// A single left click at (x, y) with no wheel movement.
	/// </summary>
	static MouseEventArgs Left(int x, int y) { return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0); }
	/// <summary>
	/// Searches only fields declared on o's runtime type. Private fields of its base classes are
	/// not found this way.
	/// </summary>
	static T Get<T>(object o, string name) { return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o); }

	[Fact]
	public void Art_is_found_and_the_folder_opens_and_toggles_on_click()
	{
		Assert.NotNull(ResMgr.GetImage("SideBarExtent1.bmp"));
		Assert.NotNull(ResMgr.GetMusic("msgbox.wav"));
		byte[] wav = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "Music", "msgbox.wav"));
		// Reading twice and comparing with the file shows that every call returns a stream from
		// the start, not one already used up.
		for (int i = 0; i < 2; i++)    // each caller gets the whole sound
			using (var got = new MemoryStream()) { ResMgr.GetMusic("msgbox.wav").CopyTo(got); Assert.Equal(wav, got.ToArray()); }
		var folder = new Ctl_Folder { Size = new Size(160, 40) };
		var host = new Form();
		host.Controls.Add(folder);
		host.Show();
		folder.AddFatherList(false, "语文", "第一课", "第二课", "第三课");
		folder.AddFatherList(false, "数学", "第一课");
		string clicked = null; bool outspread = true;
		folder.FatherClick += (f, o) => { clicked = f; outspread = o; };
		// Paints once before clicking, so whatever layout painting sets is in place when clicks
		// are hit-tested.
		folder.DrawToBitmap(new Bitmap(160, 40), new Rectangle(0, 0, 160, 40));
		// With both fathers folded and 24-pixel rows, y = 30 falls in the second row, the second
		// father. It opens, so outspread is true; the next click folds it.
		Call(folder, typeof(Ctl_Folder), "OnMouseClick", Left(5, 30));
		Assert.Equal("数学", clicked);
		Assert.True(outspread);
		Call(folder, typeof(Ctl_Folder), "OnMouseClick", Left(5, 30));
		Assert.False(outspread);
		// scrolled down by one row, screen row 2 shows content row 3: the first father's second child
		folder.SelectChild("语文", "");
		folder.DrawToBitmap(new Bitmap(160, 40), new Rectangle(0, 0, 160, 40));
		folder.AutoScrollPosition = new Point(0, 24);
		// WinForms takes a positive scroll position when set and reports it as negative when read.
		Assert.Equal(-24, folder.AutoScrollPosition.Y);
		string child = null;
		folder.ChildClick += (f, c) => child = c;
		// y = 30 plus the 24 scrolled gives content y = 54, the third 24-pixel row: the first
		// father, its first child, then its second child.
		Call(folder, typeof(Ctl_Folder), "OnMouseClick", Left(5, 30));
		Assert.Equal("第二课", child);
		host.Dispose();
	}

	[Fact]
	public void A_picked_seed_colour_rethemes_and_is_reported()
	{
		var form = new Form_NEFormBase();
		Color reported = Color.Empty;
		Colors.ColorSettingChangedEventHandler h = c => reported = c;
		Colors.OnColorSettingChanged += h;
		try
		{
			// The private handler is called directly. The static event must report the exact seed,
			// and the focused border becomes the seed plus 10 on each channel: 20, 120, 40 gives
			// 30, 130, 50.
			Call(form, typeof(Form_NEFormBase), "form_ColorSelected", Color.FromArgb(20, 120, 40));
			Assert.Equal(Color.FromArgb(20, 120, 40), reported);
			Assert.Equal(Color.FromArgb(30, 130, 50), Colors.FormBorder_Focused);
			Assert.True(Colors.FormClientBG_Top.GetBrightness() > Colors.FormBorder_Focused.GetBrightness());
		}
		finally { Colors.OnColorSettingChanged -= h; form.Dispose(); }
	}

	[Fact]
	public void The_colour_box_offers_a_table_to_pick_from()
	{
		var box = new Form_Colorbox();
		var ctl = (Ctl_Colorbox)box.Controls[0];
		Assert.NotNull(ctl.ImgColorTable);
		Call(ctl, typeof(Ctl_Colorbox), "OnMouseClick", Left(5, 30));
		// Clicking at (5, 30) in the table must pick a strong red: red above 200, blue below 60.
		Assert.True(box.SelectedColor.R > 200 && box.SelectedColor.B < 60);
	}

	[Fact]
	public void Image_button_PerformClick_raises_Click()
	{
		var form = new Form();
		var bn = new Ctl_ImageButton();
		form.Controls.Add(bn);
		int clicks = 0;
		bn.Click += (s, e) => clicks++;
		bn.PerformClick();
		// PerformClick raises Click exactly once.
		Assert.Equal(1, clicks);
		form.Dispose();
	}

	[Fact]
	public void Editable_label_ends_its_edit_on_Return()
	{
		var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(20, 20) };
		var label = new Ctl_EditableLabel { Text = "旧名" };
		form.Controls.Add(label);
		form.Show();
		string after = null, before = null;
		int ends = 0;
		label.OnEditEnd += (a, b) => { after = a; before = b; ends++; };
		Pointer.Settle(300);
		// A real click starts the edit, which adds a TextBox as the form's second control. Return
		// then ends it.
		Pointer.Click(label);
		Pointer.Settle(300);
		var edit = (TextBox)form.Controls[1];
		edit.Text = "新名";
		Pointer.Do("key Return");
		Pointer.Settle(300);
		// The edit ends once, reporting the new text and then the old, and the text box is
		// disposed.
		Assert.Equal(1, ends);
		Assert.Equal("新名", after);
		Assert.Equal("旧名", before);
		Assert.True(edit.IsDisposed);
		form.Dispose();
	}

	[Fact]
	public void Text_dropped_into_the_rich_text_box_keeps_the_colours_around_it()
	{
		using (var form = new Form())
		{
			var r = new Ctl_RichTextBoxEx();
			form.Controls.Add(r);
			form.Show();
			r.AppendText("红字", Color.Red, 0);
			r.Select(1, 0);
			// The caret sits between the two characters. The dropped data uses the format
			// "System.String" (DataFormats.StringFormat) and goes in at the caret.
			Call(r, typeof(Ctl_RichTextBoxEx), "OnDragDrop", new DragEventArgs(new DataObject(typeof(string).FullName, "拖"), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
			Assert.Equal("红拖字", r.Text);
			// The caret moves past the inserted character, and that character takes the
			// surrounding red.
			Assert.Equal(2, r.SelectionStart);
			r.Select(2, 1);
			Assert.Equal(Color.Red.ToArgb(), r.SelectionColor.ToArgb());
		}
	}

	[Fact]
	public void Splitter_collapses_and_restores_the_second_control()
	{
		var form = new Form { ClientSize = new Size(300, 100) };
		var c1 = new Panel { Bounds = new Rectangle(0, 0, 100, 100) };
		var c2 = new Panel { Bounds = new Rectangle(106, 0, 194, 100) };
		var sp = new Ctl_Splitter { Bounds = new Rectangle(100, 0, 6, 100), C1 = c1, C2 = c2 };
		sp.NeedHidenControl = c2;
		form.Controls.AddRange(new Control[] { c1, sp, c2 });
		form.Show();
		Call(sp, typeof(Ctl_Splitter), "OnMouseClick", Left(2, 50));
		// The client area is 300 wide. Clicking collapses c2 to width 0 at x = 300, the 6-pixel
		// splitter moves to 294, and c1 widens to end there.
		Assert.Equal(new[] { 294, 294, 300, 0 }, new[] { c1.Right, sp.Left, c2.Left, c2.Width });
		Call(sp, typeof(Ctl_Splitter), "OnMouseClick", Left(2, 50));
		// A second click restores every original bound.
		Assert.Equal(new[] { 100, 100, 106, 194 }, new[] { c1.Right, sp.Left, c2.Left, c2.Width });
		form.Dispose();
	}

	[Fact]
	public void Folder2_adds_and_removes_folders()
	{
		var f = new Ctl_Folder2 { Size = new Size(150, 200) };
		f.AddFolder("好友", new ListBox());
		f.AddFolder("同学", new ListBox());
		f.RemoveFolder("好友");
		Assert.Equal(2, f.Controls.Count);
		// After one folder is removed, the two remaining controls both carry the other folder's
		// name, so each folder adds two controls under its name. The layout afterwards must not
		// throw.
		Assert.Equal(2, f.Controls.Find("同学", false).Length);
		f.PerformLayout();
	}

	[Fact]
	public void Trackbar_keeps_its_caption_and_reports_the_value()
	{
		var form = new Form_Trackbar("字号：", 1, 30);
		var tb = (Ctl_Trackbar)form.Controls[0];
		int got = 0;
		form.ValueSelected += v => got = v;
		// Setting SelectedValue raises ValueSelected straight away with that value.
		form.SelectedValue = 12;
		Assert.Equal(12, got);
		Assert.Equal("字号：", tb.ValueName);
		// The caption given to the form reaches its trackbar. A trackbar made on its own has a
		// default caption of its own.
		Assert.Equal("粗细：", new Ctl_Trackbar().ValueName);
	}

	[Fact]
	public void Progress_bar_paints_with_an_empty_range()
	{
		var pb = new Ctl_ProgressBar { Size = new Size(100, 20), ValueImage = new Bitmap(8, 8) };
		// Painting with the default range and a value image must raise nothing.
		pb.DrawToBitmap(new Bitmap(100, 20), new Rectangle(0, 0, 100, 20));
	}

	[Fact]
	public void Capture_selects_an_area_dragged_up_and_left()
	{
		var f = new Form_CaptureScreen();
		Call(f, typeof(Form_CaptureScreen), "Form_CaptureScreen_MouseDown", f, Left(100, 100));
		Call(f, typeof(Form_CaptureScreen), "Form_CaptureScreen_MouseMove", f, Left(50, 40));
		// Pressing at (100, 100) and moving to (50, 40) gives a rectangle normalised to its
		// top-left corner: (50, 40), 50 wide and 60 tall.
		Assert.Equal(new Rectangle(50, 40, 50, 60), f.SelectedBounds);
		f.Dispose();
	}

	[Fact]
	public void Capture_closed_with_Enter_before_a_selection_gives_no_area()
	{
		var f = new Form_CaptureScreen();
		// The callback focuses the capture window and presses Return. The dialog closes with OK,
		// but with no selection SelectedArea is null.
		using (new Dialogs(d => Pointer.Do("search --name Form_CaptureScreen windowfocus --sync key Return")))
			Assert.Equal(DialogResult.OK, f.ShowDialog());
		Assert.Null(f.SelectedArea);
		f.Dispose();
	}

	[Fact]
	public void Download_reports_only_a_finished_file()
	{
		string src = Path.GetTempFileName(), dst = src + ".down";
		File.WriteAllText(src, "内容");
		string done = null, failed = "none";
		// With auto-install off and the context cleared, the download's completion runs on a pool
		// thread instead of being posted to a form's queue. AutoInstall is set back after the
		// loop.
		WindowsFormsSynchronizationContext.AutoInstall = false;    // completion comes on a pool thread, not a form's queue
		System.Threading.SynchronizationContext.SetSynchronizationContext(null);
		Form_DownloadFile.Show(new Uri(src).AbsoluteUri, dst, f => done = f);
		Form_DownloadFile.Show(new Uri(src + ".missing").AbsoluteUri, dst + "2", f => failed = f);
		// Pumps events for at most 600 × 50 ms, 30 s. It keeps going for at least 40 rounds, 2 s,
		// even once the good download is done, so the missing file has time to report.
		for (int i = 0; i < 600 && (done == null || i < 40); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
		WindowsFormsSynchronizationContext.AutoInstall = true;
		Assert.Equal(dst, done);
		Assert.Equal("内容", File.ReadAllText(dst));
		// The failed download never calls back, so failed keeps its starting value.
		Assert.Equal("none", failed);
	}

	[Fact]
	public void Font_box_reports_the_picked_font_when_it_loses_focus()
	{
		var f = new Form_Fontbox();
		Font got = null;
		f.FontSelected += x => got = x;
		f.Show();
		var box = (Ctl_Fontbox)f.Controls[0];
		// The exact bounds that the form's resources give the preview box.
		Assert.Equal(new Rectangle(38, 53, 86, 35), Get<PictureBox>(box, "_picFontShow").Bounds);    // layout from the resx
		var family = Get<ComboBox>(box, "_cbbFontType");
		family.SelectedIndex = family.Items.Count - 1;
		Get<CheckBox>(box, "_cbBold").Checked = true;
		Get<NumericUpDown>(box, "_nudFontSize").Value = 14;
		// Losing activation reports the chosen family, bold and size as one Font, then disposes
		// the form.
		Call(f, typeof(Form_Fontbox), "OnDeactivate", EventArgs.Empty);
		Assert.Equal(new object[] { family.Text, true, 14f }, new object[] { got.FontFamily.Name, got.Bold, got.Size });
		Assert.True(f.IsDisposed);
	}

	[Fact]
	public void Image_folder_dialog_preselects_and_a_double_click_picks()
	{
		string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
		foreach (string n in new[] { "a.png", "b.png", "c.png" })
			using (var b = new Bitmap(8, 8)) b.Save(Path.Combine(dir, n), System.Drawing.Imaging.ImageFormat.Png);
		// Three images are written to a fresh temporary folder, and the dialog opens with b.png
		// preselected.
		var f = new Form_SelectImageFromFolder(dir, "b.png", "*.png");
		string pre = null;
		using (new Dialogs(d =>
		{
			pre = f.ImageSelected;
			var lv = Get<ListView>(f, "_lvImages");
			lv.Items["c.png"].Selected = true;
			// Inside the open dialog: the preselection is read, c.png is selected, and the
			// double-click handler closes the dialog with OK.
			Call(f, typeof(Form_SelectImageFromFolder), "_lvImages_MouseDoubleClick", lv, Left(1, 1));
		}))
			Assert.Equal(DialogResult.OK, f.ShowDialog());
		Assert.Equal("b.png", pre);
		Assert.Equal("c.png", f.ImageSelected);
	}

	[Fact]
	public void Clicked_picture_opens_zoomed_and_closes_on_click()
	{
		var pb = new PictureBoxWithZoomInForm { Image = new Bitmap(60, 40) };
		Image shown = null;
		Form zoom = null;
		using (new Dialogs(z => { zoom = z; shown = Get<PictureBox>(z, "_pbImage").Image; Call(z, typeof(Form_ZoomIn), "_pbImage_Click", z, EventArgs.Empty); }))
			Call(pb, typeof(PictureBoxWithZoomInForm), "OnMouseClick", Left(5, 5));
		// The zoom form shows the same Image object, not a copy. Clicking the zoomed picture hides
		// that form.
		Assert.Same(pb.Image, shown);
		Assert.False(zoom.Visible);
	}

	[Fact]
	public void Uri_box_gives_back_the_entered_uri()
	{
		var f = new Form_InputUri();
		// Fills the private text box and clicks OK. The dialog returns OK, and InputString holds
		// the text.
		using (new Dialogs(d => { Get<TextBox>(f, "_tbInput").Text = "http://127.0.0.1/a.doc"; Get<Ctl_Button>(f, "_bnOK").PerformClick(); }))
			Assert.Equal(DialogResult.OK, f.ShowDialog());
		Assert.Equal("http://127.0.0.1/a.doc", f.InputString);
	}

	[Fact]
	public void Message_box_answers_its_button_and_the_wait_box_cancels_on_escape()
	{
		// Pressing the dialog's No button makes Show return DialogResult.No.
		using (new Dialogs(d => Get<Ctl_Button>(d, "m_bnYesNo_No").PerformClick()))
			Assert.Equal(DialogResult.No, Form_MessageBox.Show("要保存修改吗？", "提示", MessageBoxButtons.YesNo));
		var w = new Form_Wait(null, "正在连接服务器……", 1);
		// Mono raises no PreviewKeyDown, so the key goes straight to the form's handler
		using (new Dialogs(d => Call(d, typeof(Form_Wait), "Form_Wait_PreviewKeyDown", d, new PreviewKeyDownEventArgs(Keys.Escape))))
			Assert.Equal(DialogResult.Cancel, w.ShowDialog());
	}

	[Fact]
	public void Button_list_keeps_one_checked_and_tabs_share_the_width()
	{
		var l = new Ctl_ImageTextButtonList { Size = new Size(150, 80), ItemCheckMode = ImageTxtButtonListItemCheckMode.Single };
		foreach (string k in new[] { "语文", "数学", "英语" })
			l.Add(k, k + "课", null);
		string clicked = null;
		l.ClickRichButton += (b, e) => clicked = b.Name;
		// In Single mode, clicking a second button unchecks the first. Only the last clicked stays
		// checked, and it is the one reported.
		Call(l.Find("数学"), typeof(Ctl_ImageButton), "OnMouseClick", Left(2, 2));
		Call(l.Find("英语"), typeof(Ctl_ImageButton), "OnMouseClick", Left(2, 2));
		Assert.Equal("英语", clicked);
		Assert.Equal(new[] { "英语" }, l.CheckedButtons.Select(b => b.Name));
		Assert.Equal(46, l.Find("英语").Top);
		// emptied and refilled, the list lets its old buttons go
		var old = l.Find("语文");
		// Clear disposes the old buttons, so after one Add the list holds only the new one.
		l.Clear();
		l.Add("物理", "物理课", null);
		Assert.True(old.IsDisposed);
		Assert.Equal(new[] { "物理" }, l.Controls.Cast<Control>().Select(c => c.Name));
		var tab = new Ctl_TabCtl { Size = new Size(200, 30) };
		tab.AddButton("a", new Bitmap(4, 4), new Bitmap(4, 4), new Bitmap(4, 4));
		tab.AddButton("b", new Bitmap(4, 4), new Bitmap(4, 4), new Bitmap(4, 4));
		tab.DrawToBitmap(new Bitmap(200, 30), new Rectangle(0, 0, 200, 30));
		// After a paint, two tabs in 200 pixels share the width: the second starts at x = 100 and
		// is 100 wide.
		Assert.Equal(new Rectangle(100, 0, 100, 30), Get<List<Ctl_TabCtl.TabButton>>(tab, "_buttons")[1].Bounds);
	}

	[Fact]
	public void A_tab_is_drawn_hovered_under_the_pointer_and_pushed_while_pressed()
	{
		Image normal = new Bitmap(4, 4), hover = new Bitmap(4, 4), pushed = new Bitmap(4, 4);
		var tab = new Ctl_TabCtl { Size = new Size(200, 30) };
		tab.AddButton("a", normal, hover, pushed);
		Ctl_TabCtl.TabButton button = Get<List<Ctl_TabCtl.TabButton>>(tab, "_buttons")[0];
		var drawn = new List<string>();
		// Each paint records which of the three images the button would draw, matched by
		// reference.
		tab.Paint += (s, e) => drawn.Add(new[] { "normal", "hover", "pushed" }[Array.IndexOf(new[] { normal, hover, pushed }, button.GetImageForDrawing())]);
		using (var host = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(20, 20) })
		{
			host.Controls.Add(tab);
			host.Show();
			// Starts with the pointer away from the window, so the first image drawn is the normal
			// one.
			Pointer.Do("mousemove 0 0");
			Pointer.Settle(300);
			Pointer.To(tab);
			Pointer.Settle(300);
			Pointer.Do("mousedown 1");
			Pointer.Settle(300);
			Pointer.Do("mouseup 1");
			Pointer.Settle(300);
			Pointer.Do("mousemove 0 0");
			Pointer.Settle(300);
		}
		// each change of image, in turn
		Assert.Equal(new[] { "normal", "hover", "pushed", "hover", "normal" }, drawn.Where((image, i) => i == 0 || image != drawn[i - 1]));
	}

	static int ScreenArgb(Point p)
	{
		// Copies one screen pixel. The form must really be on screen and not covered.
		using (var b = new Bitmap(1, 1))
		{
			using (var g = Graphics.FromImage(b)) g.CopyFromScreen(p, Point.Empty, new Size(1, 1));
			return b.GetPixel(0, 0).ToArgb();
		}
	}

	[Fact]
	public void Base_form_shows_its_frame_and_title_buttons_and_raises_Paint()
	{
		using (var form = new Form_FormBase { StartPosition = FormStartPosition.Manual, Location = new Point(40, 40), Size = new Size(300, 200) })
		{
			int paints = 0;
			form.Paint += (s, e) => paints++;
			form.Show();
			Pointer.Settle(300);
			form.Refresh();
			Assert.True(paints > 0);
			// The exact colours of the outer frame's corner and of the close button's edge.
			Assert.Equal(Color.FromArgb(133, 150, 202).ToArgb(), ScreenArgb(form.PointToScreen(new Point(0, 0))));                  // outer frame line
			Assert.Equal(Color.FromArgb(128, 144, 168).ToArgb(), ScreenArgb(form.PointToScreen(new Point(form.Width - 23, 6))));    // close button's edge
		}
	}

	[Fact]
	public void Base_form_lights_its_close_button_under_the_pointer_after_a_whole_window_frame_paint()
	{
		var errors = new List<Exception>();
		System.Threading.ThreadExceptionEventHandler h = (s, e) => errors.Add(e.Exception);
		// Exceptions raised in the form's handlers on the message loop go to ThreadException, not
		// to the test. They are collected so the test can assert there were none.
		Application.ThreadException += h;
		try
		{
			using (var form = new Form_FormBase { StartPosition = FormStartPosition.Manual, Location = new Point(40, 40), Size = new Size(300, 200) })
			{
				form.Show();
				Pointer.Settle(300);
				// the non-client paint of the whole window (wParam 1), as Windows sends it
				Call(form, typeof(Form_FormBase), "WndProc", Message.Create(form.Handle, Form_FormBase.WM_NCPAINT, (IntPtr)1, IntPtr.Zero));
				Point close = form.PointToScreen(new Point(form.Width - 15, 14));
				Pointer.Do("mousemove " + close.X + " " + close.Y);
				Pointer.Settle(300);
				Color lit = Color.FromArgb(ScreenArgb(form.PointToScreen(new Point(form.Width - 15, 10))));
				Pointer.Do("mousemove 0 0");
				Assert.Empty(errors);
				Assert.True(lit.R > 200 && lit.G < 150, lit.ToString());    // the red of the hovered close button
			}
		}
		finally { Application.ThreadException -= h; }
	}

	[Fact]
	public void The_colour_button_shows_its_tooltip_under_the_pointer()
	{
		using (var form = new Form_NEFormBase { StartPosition = FormStartPosition.Manual, Location = new Point(20, 20) })
		{
			Control button = Get<Control>(form, "_sysbnColorSetting");
			// The colour-setting button is made visible before showing, then hovered for a second
			// so the tooltip has time to appear.
			button.Visible = true;
			form.Show();
			Pointer.Settle(300);
			Pointer.To(button);
			Pointer.Settle(1000);
			// Reads the ToolTip's private window field tooltip_window, as Mono names it, to check
			// that the tip is visible and shows the button's text.
			var tip = (Control)typeof(ToolTip).GetField("tooltip_window", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form.Tooltip);
			Assert.True(tip.Visible);
			Assert.Equal("修改窗口颜色", tip.Text);
			Pointer.Do("mousemove 0 0");
		}
	}
}
