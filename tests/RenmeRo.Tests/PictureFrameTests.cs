/*
 * Tests the TK frame dialog through its named controls. The dialog opens only once, works out the
 * paper size from the sheet, extension and orientation, and inserts a border and an inner frame at
 * each typed point until an empty line. It also sets up the layers it uses. Further tests cover an
 * empty first point, a failed insert, importing and placing title blocks, and keeping the browsed
 * title block file for the next dialog.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace RenmeRo.Tests
{
    public class PictureFrameTests : HostSession
    {
        /// <summary>
        /// A stub drawing file that holds only the block definitions A0 to A4, used as the title
        /// block source.
        /// </summary>
        const string TitleBlocks = "BLOCK A0\nBLOCK A1\nBLOCK A2\nBLOCK A3\nBLOCK A4\n";

        [Fact]
        public void TkOpensTheDialogOnlyOnce()
        {
            Form form = Dialog();
            Assert.Equal("插入图框", form.Text);
            // A second TK shows no second dialog. After the dialog is closed, TK opens it again.
            Dialog();
            Assert.Single(Application.OpenForms.OfType<PictureFrameForm>());
            Control<Button>(form, "CloseButton").PerformClick();
            Assert.Equal("插入图框", Dialog().Text);
        }

        [Fact]
        public void PaperSizeFollowsSizeExtensionAndOrientation()
        {
            Form form = Dialog();
            Control<RadioButton>(form, "A3RadioButton").PerformClick();
            // A3 is 297 by 420 mm. The +1 extension adds one long side, 420 + 420 = 840, and
            // vertical puts the short side in X.
            Control<ComboBox>(form, "PoperAddComboBox").SelectedItem = "A3+1";
            Control<RadioButton>(form, "VerticalRadioButton").PerformClick();
            Assert.Equal("297", Control<TextBox>(form, "PoperSizeTextX").Text);
            Assert.Equal("840", Control<TextBox>(form, "PoperSizeTextY").Text);
        }

        [Fact]
        public void InsertDrawsABorderAndInnerFramePerPointUntilCancelled()
        {
            Form form = Dialog();
            Control<RadioButton>(form, "A3RadioButton").PerformClick();
            // Two points, then an empty line that ends the prompt loop.
            Type(Control<Button>(form, "InsertFrameButton").PerformClick, "0,0", "100000,0", "");
            string[] list = Command("LIST").Split('\n');
            // A3 landscape at scale 100 is 42000 by 29700 units, drawn left and up from the picked
            // point. The inner frame is inset 2500 on the left and 500 on the other sides, with
            // width 100.
            Assert.Equal(new[]
            {
                "AcDbPolyline layer XL-打印框线 points (0,0) (-42000,0) (-42000,29700) (0,29700) closed width 0 print [A3, False, 100]",
                "AcDbPolyline layer PUB_TITLE points (-500,500) (-39500,500) (-39500,29200) (-500,29200) closed width 100",
                "AcDbPolyline layer XL-打印框线 points (100000,0) (58000,0) (58000,29700) (100000,29700) closed width 0 print [A3, False, 100]",
                "AcDbPolyline layer PUB_TITLE points (99500,500) (60500,500) (60500,29200) (99500,29200) closed width 100",
            }, list.Where(l => l.StartsWith("AcDb")));
            Assert.Contains("LAYER XL-打印框线 colour 14 打印框线图层，标识纸张范围的框线标识", list);
            // The trailing space is the empty description written after the colour.
            Assert.Contains("LAYER PUB_TITLE colour 4 ", list);
            Assert.Equal(3, list.Count(l => l.StartsWith("LAYER XL-子项 colour 60") || l.StartsWith("LAYER XL-图名 colour 3") || l.StartsWith("LAYER XL-图号 colour 3")));
        }

        [Fact]
        public void AnEmptyFirstPointDrawsNothing()
        {
            Form form = Dialog();
            Type(Control<Button>(form, "InsertFrameButton").PerformClick, "");
            Assert.DoesNotContain("AcDb", Command("LIST"));
        }

        [Fact]
        public void AFailedInsertStillRestoresTheDialog()
        {
            Form form = Dialog();
            // An empty proportion makes the click throw FormatException, which PerformClick passes
            // on. The dialog's window state is still expected back at Normal.
            Control<ComboBox>(form, "ProportionComboBox").Text = "";
            Assert.Throws<FormatException>(() => Type(Control<Button>(form, "InsertFrameButton").PerformClick, "0,0"));
            Assert.Equal(FormWindowState.Normal, form.WindowState);
        }

        [Fact]
        public void TickingTitleBlockImportsItsBlocksAndInsertsOnePerFrameTurnedWhenPortrait()
        {
            Form form = Dialog();
            Control<TextBox>(form, "FileTextBox").Text = TempFile(TitleBlocks);
            Control<CheckBox>(form, "InsertCheckBox").Checked = true;
            Assert.Contains("BLOCK A4", Command("LIST"));
            // The first frame is placed at 0,0 with the first extension. Its expected block A0
            // sits 1000 units in and 1000 up from the picked lower right corner.
            Control<ComboBox>(form, "PoperAddComboBox").SelectedIndex = 0;
            Type(Control<Button>(form, "InsertFrameButton").PerformClick, "0,0", "");
            Control<RadioButton>(form, "A2RadioButton").PerformClick();
            Control<ComboBox>(form, "PoperAddComboBox").SelectedItem = "A2+0.75";
            Control<RadioButton>(form, "VerticalRadioButton").PerformClick();
            Type(Control<Button>(form, "InsertFrameButton").PerformClick, "0,100000", "");
            // The portrait A2 frame is 42000 units wide, so its left edge from 0,100000 is at
            // -42000. The block sits 1000 in from there and 1000 up, turned by 3π/2.
            Assert.Equal(new[]
            {
                "AcDbBlockReference layer PUB_TITLE block A0 at (-1000,1000) scale 100 rotation 0",
                "AcDbBlockReference layer PUB_TITLE block A2 at (-41000,101000) scale 100 rotation " + (Math.PI * 3 / 2).ToString(CultureInfo.InvariantCulture),
            }, Command("LIST").Split('\n').Where(l => l.StartsWith("AcDbBlockReference")));
        }

        [Fact]
        public void BrowsedTitleBlockFileIsRememberedByTheNextDialog()
        {
            string file = TempFile(TitleBlocks);
            // The value under the plug-in's registry key is removed first, so the dialog starts
            // with an empty file box.
            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Autodesk\AutoCAD\R19.1\ACAD-D001:804\Applications\RenmeRo").DeleteValue("InsertDrawingFile", false);
            Form form = Dialog();
            Assert.Equal("", Control<TextBox>(form, "FileTextBox").Text);
            // Once the open file dialog shows after the click below, this fills its editable path
            // box and accepts it.
            Answer(dialog =>
            {
                Descendants(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                ((Button)dialog.AcceptButton).PerformClick();
            });
            Control<Button>(form, "OpenFileButton").PerformClick();
            Assert.Equal(file, Control<TextBox>(form, "FileTextBox").Text);
            form.Close();
            Assert.Equal(file, Control<TextBox>(Dialog(), "FileTextBox").Text);
        }
    }
}
