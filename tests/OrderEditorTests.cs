using System.Drawing;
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
            Assert.Equal(5, PigeonIDHelper.CalcCount(attr.NumBegin, attr.NumEnd, attr.IDType));
        }
    }
}
