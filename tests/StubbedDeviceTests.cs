/*
 * Runs library jobs that reach outside the process: audio recording and playback, camera capture
 * and drawing, MAC address lookup, shortcut writing, the base forms and a web-service search
 * client. Devices are pointed at prepared input and output through environment variables and
 * files. Each test builds its input in a temp file with a unique name, sets the variables before
 * using the device, and polls with WaitFor until the expected data appears. It then deletes its
 * files in finally. The search test joins the server collection so that its in-process HTTP
 * listener does not run beside the school server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MelleLin.Gui;
using MelleLin.Misc;
using Xunit;

namespace Tests
{
    /// <summary>The library's device, shell and web-service jobs, run on the stand-ins under stubs/.</summary>
    public class StubbedDeviceTests
    {
        static string TempPath(string name)
        {
            // The GUID makes each path unique, so repeated or parallel runs do not collide; name
            // goes after the GUID, so it acts as the extension, and an empty name gives a bare
            // path that the shortcut test uses as a folder.
            return Path.Combine(Path.GetTempPath(), "StubbedDeviceTests_" + Guid.NewGuid().ToString("N") + name);
        }

        static void WaitFor(Func<bool> done)
        {
            // WaitFor gives up silently after ten seconds instead of failing; the assertions after
            // each call are what report a timeout.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
                Thread.Sleep(50);
        }

        [Fact]
        public void RecordedSoundSavesAndPlaysBackTheSameSamples()
        {
            // 16-bit mono PCM, 750 samples = 1500 bytes: five of the 300-byte lots AudioDevice hands on.
            byte[] samples = new byte[1500];
            // Each sample is a sine value scaled to at most ±8000, stored as two bytes in the
            // machine's byte order at offset i × 2.
            for (int i = 0; i < samples.Length / 2; i++)
                BitConverter.GetBytes((short)(8000 * Math.Sin(i * 0.05))).CopyTo(samples, i * 2);
            string source = TempPath(".wav"), saved = TempPath(".pcm"), played = TempPath(".out");
            using (BinaryWriter w = new BinaryWriter(File.Create(source)))
            {
                // This is a standard 44-byte WAV header. The RIFF size is 36 plus the data length.
                // A 16-byte fmt chunk follows: PCM format 1, one channel, 8000 Hz, a byte rate of
                // 16000 (8000 × 2 bytes), block align 2 and 16 bits per sample. The data chunk
                // comes last.
                w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + samples.Length); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
                w.Write(Encoding.ASCII.GetBytes("data")); w.Write(samples.Length); w.Write(samples);
            }
            // The audio device reads its input from AUDIODLL_SOURCE and writes what it plays to
            // AUDIODLL_OUTPUT, so both are set before the recorder starts.
            Environment.SetEnvironmentVariable("AUDIODLL_SOURCE", source);
            Environment.SetEnvironmentVariable("AUDIODLL_OUTPUT", played);
            try
            {
                AudioRecorder recorder = new AudioRecorder();
                recorder.StartRecord();
                // Recording runs in the background; waiting until the stream holds all 1500 bytes
                // before StopRecord keeps the saved file from being cut short.
                WaitFor(() => recorder.AudioStream.Length >= samples.Length);
                recorder.StopRecord();
                recorder.SaveToFile(saved);
                // The saved file is compared with the bare samples and not with the WAV file, so
                // SaveToFile is expected to write raw PCM without a header.
                Assert.Equal(samples, File.ReadAllBytes(saved));

                AudioPlayer player = new AudioPlayer(saved);
                player.StartPlay();
                WaitFor(() => File.Exists(played) && new FileInfo(played).Length >= samples.Length);
                // The pause lets a last write to the output file finish after its length has
                // reached 1500 bytes, before StopPlay and the byte-for-byte comparison.
                Thread.Sleep(200);
                player.StopPlay();
                Assert.Equal(samples, File.ReadAllBytes(played));
            }
            finally
            {
                foreach (string f in new[] { source, saved, played })
                    File.Delete(f);
            }
        }

        [Fact]
        public void CameraFramesRaiseOnVideoAndOneIsDrawnOnAWindow()
        {
            // The stand-in camera's picture: left half orange-red, right half blue.
            Color left = Color.FromArgb(200, 60, 40), right = Color.FromArgb(40, 80, 200);
            string picture = TempPath(".ppm");
            using (BinaryWriter w = new BinaryWriter(File.Create(picture)))
            {
                // Binary PPM header: width 160, height 120 and maximum value 255, followed by 3
                // bytes per pixel, row by row.
                w.Write(Encoding.ASCII.GetBytes("P6\n160 120\n255\n"));
                for (int y = 0; y < 120; y++)
                    for (int x = 0; x < 160; x++)
                    {
                        // Columns 0 to 79 get the left colour and columns 80 to 159 get the right
                        // one, matching the sample points at x 20 and x 140 below.
                        Color c = x < 80 ? left : right;
                        w.Write(new byte[] { c.R, c.G, c.B });
                    }
            }
            Environment.SetEnvironmentVariable("VIDEODLL_SOURCE", picture);
            List<byte[]> frames = new List<byte[]>();
            // Frames arrive on another thread, so the list is locked here and again wherever the
            // frames are counted.
            VideoDevice2.VideoEventHandler onVideo = data => { lock (frames) frames.Add(data); };
            using (Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(40, 40), ClientSize = new Size(240, 180) })
            using (Panel screen = new Panel { Location = new Point(40, 30), Size = new Size(160, 120), BackColor = Color.White })
            {
                form.Controls.Add(screen);
                form.Show();
                // Pumping messages lets the form and panel create and paint their windows before
                // capture and drawing use them.
                Application.DoEvents();
                VideoDevice2.OnVideo += onVideo;
                try
                {
                    VideoDevice2.StartCaptureVideo(IntPtr.Zero);
                    Assert.True(VideoDevice2.S_isCapturing);
                    WaitFor(() => { lock (frames) return frames.Count >= 3; });
                    VideoDevice2.StopCaptureVideo();
                }
                finally
                {
                    // OnVideo is static, so the handler is removed in finally; a leftover handler
                    // would keep collecting frames during later tests.
                    VideoDevice2.OnVideo -= onVideo;
                    File.Delete(picture);
                }
                Assert.True(frames.Count >= 3);
                // YUYV packs two pixels into four bytes, so each pixel takes two bytes: 160 × 120
                // × 2 = 38400.
                Assert.Equal(160 * 120 * 2, frames[0].Length); // YUYV, VideoEncode 1
                Application.DoEvents();
                Thread.Sleep(300);
                Application.DoEvents();

                // The newest frame is drawn onto the panel's handle; the screen grab then reads
                // the pixels that were really shown, so the colours pass through the YUYV
                // conversion and are compared with a tolerance.
                VideoDevice2.DrawVideo(screen.Handle, frames[frames.Count - 1]);
                Thread.Sleep(200);
                using (Bitmap shot = new Bitmap(160, 120))
                {
                    using (Graphics g = Graphics.FromImage(shot))
                        g.CopyFromScreen(screen.PointToScreen(Point.Empty), Point.Empty, shot.Size);
                    AssertNear(left, shot.GetPixel(20, 60));
                    AssertNear(right, shot.GetPixel(140, 60));
                }
                // Playing on: 2000 more frames (77 MB of frame data) leave the process about its size.
                long before = Process.GetCurrentProcess().WorkingSet64;
                for (int i = 0; i < 2000; i++)
                    VideoDevice2.DrawVideo(screen.Handle, frames[frames.Count - 1]);
                // 30 << 20 is 30 MiB; the working set may grow by less than that, although the
                // frame data drawn adds up to far more.
                Assert.True(Process.GetCurrentProcess().WorkingSet64 - before < 30 << 20);
                form.Close();
            }
        }

        static void AssertNear(Color expected, Color actual)
        {
            // Each colour channel may differ by at most 11 from the expected value.
            Assert.True(Math.Abs(expected.R - actual.R) < 12 && Math.Abs(expected.G - actual.G) < 12 && Math.Abs(expected.B - actual.B) < 12,
                "expected about " + expected + ", saw " + actual);
        }

        [Fact]
        public void MacAddressComesFromThisMachinesAdapters()
        {
            // The expected set holds the 12-hex-digit physical addresses of the non-loopback
            // adapters, leaving out empty and all-zero ones.
            List<string> adapters = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => n.GetPhysicalAddress().ToString()).Where(a => a.Length == 12 && a != "000000000000").ToList();
            string mac = NetworkHelper.GetMacAddress();
            Assert.NotEqual("", mac);
            // The result is read as adapter addresses joined by colons: each part must belong to a
            // real adapter, and the last adapter in the list must come at the end.
            Assert.All(mac.Split(':'), a => Assert.Contains(a, adapters));
            Assert.EndsWith(adapters.Last(), mac);
        }

        [Fact]
        public void CreateShortCutWritesTheShortcutWithItsTarget()
        {
            string folder = TempPath("");
            try
            {
                // The folder does not exist yet, so CreateShortCut must create it; the checks then
                // look for the target path and the description in the shortcut's text.
                MiscFunc.CreateShortCut(folder, "School.desktop", "School client", "/opt/school/Client.exe");
                string shortcut = Path.Combine(folder, "School.desktop");
                Assert.True(File.Exists(shortcut));
                string text = File.ReadAllText(shortcut);
                Assert.Contains("/opt/school/Client.exe", text);
                Assert.Contains("School client", text);
            }
            finally
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void BaseFormsOpenAndClose()
        {
            using (Form_NEFormBase ne = new Form_NEFormBase())
            {
                ne.Show();
                Application.DoEvents();
                ne.Close();
            }
            using (Form_FormBase form = new Form_FormBase { StartPosition = FormStartPosition.Manual, Location = new Point(100, 100), Size = new Size(400, 300) })
            {
                form.Show();
                Application.DoEvents();
                // Pointer onto the title bar, then a double click there maximises the form.
                Size screen = Screen.PrimaryScreen.Bounds.Size;
                // MOUSEEVENTF_ABSOLUTE coordinates run from 0 to 65535 across the screen, so pixel
                // (150, 110) is scaled by 65536 / width and 65536 / height, and the +1 keeps
                // integer rounding from landing one pixel short. With the form at (100, 100), this
                // is the point (50, 10) on its title bar.
                Form_FormBase.mouse_event(Form_FormBase.MouseEvents.MOUSEEVENTF_MOVE | Form_FormBase.MouseEvents.MOUSEEVENTF_ABSOLUTE,
                    150 * 65536 / screen.Width + 1, 110 * 65536 / screen.Height + 1, 0, UIntPtr.Zero);
                // OnMouseDoubleClick is not public, so reflection calls it with a left double
                // click at (50, 10) in form coordinates, the same spot the pointer was moved to.
                typeof(Form_FormBase).GetMethod("OnMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 50, 10, 0) });
                // A maximised form is expected to fill the first screen's working area, not its
                // full bounds.
                Assert.Equal(Screen.AllScreens[0].WorkingArea.Size, form.Size);
                form.Close();
            }
        }
    }

    /// <summary>The search service stand-in is an HTTP server in this process: it runs in the
    /// server's collection, after the school server has started, never beside it.</summary>
    [Collection("Server")]
    public class SearchServiceTests
    {
        [Fact]
        public void SearchServiceAnswersSearchSuggestionAndCachedPage()
        {
            using (Stubs.SearchService endpoint = new Stubs.SearchService())
            {
                GoogleSearchService service = new GoogleSearchService();
                // Setting Url points every call of the client at the local endpoint.
                service.Url = endpoint.Url;

                GoogleSearchResult result = service.doGoogleSearch("key", "teacher every", 0, 10, false, "", false, "", "utf-8", "utf-8");
                Assert.Equal(2, result.estimatedTotalResultsCount);
                // The URLs are sorted before the comparison, so the order in which the results
                // come back does not matter.
                Assert.Equal(new[] { "http://school.local/courses.html", "http://school.local/teachers.html" }, result.resultElements.Select(e => e.URL).OrderBy(u => u).ToArray());
                Assert.Contains("Teachers", result.resultElements.Select(e => e.title));
                // A query with no match may give a null array, so it is replaced by an empty one
                // before the check.
                Assert.Empty(service.doGoogleSearch("key", "teacher week", 0, 10, false, "", false, "", "utf-8", "utf-8").resultElements ?? new GoogleSearchResultElement[0]);

                Assert.Equal("homework timetable", service.doSpellingSuggestion("key", "homwork timetabel"));

                byte[] page = service.doGetCachedPage("key", "http://school.local/timetable.html");
                // The cached page comes back as bytes and must equal the endpoint's page text once
                // decoded as UTF-8.
                Assert.Equal(endpoint.Pages["http://school.local/timetable.html"], Encoding.UTF8.GetString(page));
            }
        }
    }
}
