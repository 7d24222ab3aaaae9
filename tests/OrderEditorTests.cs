/*
 * Checks two order-editor behaviours: a number range set on FormNum comes back through its
 * NumberAttribute property and can be counted by PigeonIDHelper.CalcCount, and ResMgr.GetMusic
 * gives a fully readable stream on every call.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using OrderEditor;
using Xunit;

public class OrderEditorTests
{
    [Fact]
    public void NumberRangeChosenInFormNumIsCountedAsDigits()
    {
        using (FormNum form = new FormNum())
        {
            NumberAttribute chosen = new NumberAttribute();
            chosen.IDType = PigeonIDType.IDTYPE_0_9;
            chosen.NumBegin = "0098";
            chosen.NumEnd = "0102";
            chosen.Font = SystemFonts.DefaultFont;
            form.NumberAttribute = chosen;

            NumberAttribute attr = form.NumberAttribute;
            Assert.Equal(PigeonIDType.IDTYPE_0_9, attr.IDType);
            // The range 0098 to 0102 is counted inclusively as 98, 99, 100, 101 and 102, so the
            // result is five; the leading zeros do not add to it.
            Assert.Equal(5, PigeonIDHelper.CalcCount(attr.NumBegin, attr.NumEnd, attr.IDType));
        }
    }

    [Fact]
    public void MusicAskedForTwiceIsReadWholeEachTime()
    {
        string dir = Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Resources", "Music")).FullName;
        File.WriteAllBytes(Path.Combine(dir, "order-editor-tune.wav"), new byte[] { 1, 2, 3, 4 });
        try
        {
            Assert.Equal(4, ResMgr.GetMusic("order-editor-tune.wav").Read(new byte[8], 0, 8));
            // The second call must again return all four bytes, so a stream left at its end by the
            // first read would fail here.
            Assert.Equal(4, ResMgr.GetMusic("order-editor-tune.wav").Read(new byte[8], 0, 8));
        }
        finally
        {
            File.Delete(Path.Combine(dir, "order-editor-tune.wav"));
        }
    }
}
