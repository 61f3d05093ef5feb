/*
 * Checks the PLDY batch print from start to end. Two frames are inserted through the TK dialog,
 * the folder dialog is answered ahead of time, and PLDY is run with a file name template. The test
 * then reads back the file names, each PDF's page size and rotation, and the merged file's page
 * count. A second test runs PLDY on an empty drawing.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Xunit;
using Host = Autodesk.AutoCAD.ApplicationServices.Host;

namespace RenmeRo.Tests
{
    public class BatchPrintTests : HostSession
    {
        /// <summary>
        /// Each line is one text in the stub drawing format: kind, layer, x, y, content. The first
        /// four lie inside the A2 frame placed at 0,0, which reaches left and up from its point.
        /// The last four lie inside the portrait A3 frame at 100000,50000, which spans 70300 to
        /// 100000 in x.
        /// </summary>
        const string Drawing = "TEXT XL-子项 -5000 3000 S1\nTEXT XL-图号 -5000 2000 01\nMTEXT XL-图名 -5000 4000 平面\nTEXT XL-图名 -5000 3500 图\n"
            + "TEXT XL-子项 95000 53000 S2\nTEXT XL-图号 95000 52000 02\nTEXT XL-图名 96000 54000 立面\nTEXT XL-图名 94000 54000 图\n";

        /// <summary>
        /// Turns PDF points into whole millimetres at 72 points to 25.4 mm, so 1190.55 points gives
        /// 420.
        /// </summary>
        static double Mm(float points) => Math.Round(points * 25.4 / 72);

        [Fact]
        public void PldyPlotsEachFrameToAPdfNamedFromItsTextsThenMergesThem()
        {
            Host.Open(TempFile(Drawing));
            Form form = Dialog();
            Control<RadioButton>(form, "A2RadioButton").PerformClick();
            Type(Control<Button>(form, "InsertFrameButton").PerformClick, "0,0", "");
            Control<RadioButton>(form, "A3RadioButton").PerformClick();
            Control<RadioButton>(form, "VerticalRadioButton").PerformClick();
            Type(Control<Button>(form, "InsertFrameButton").PerformClick, "100000,50000", "");
            string folder = TempFolder();
            Answer(dialog => ChooseFolder(dialog, folder));

            string output = Command("PLDY", "{数字变量}_{图纸尺寸}_{子项号}_{图号}_{图名}");

            Assert.Contains("选择图纸A3", output);
            Assert.Contains("共打印2张图纸", output);
            Assert.Equal(new[] { "1_A3_S2_02_立面图.pdf", "2_A2_S1_01_平面图.pdf", "合并.pdf" },
                Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
            var portrait = new PdfReader(Path.Combine(folder, "1_A3_S2_02_立面图.pdf"));
            // The portrait A3 sheet is expected as a 420 by 297 mm page that carries a rotation of
            // 90.
            Assert.Equal(new[] { 420.0, 297.0, 90 }, new[] { Mm(portrait.GetPageSize(1).Width), Mm(portrait.GetPageSize(1).Height), portrait.GetPageRotation(1) });
            var landscape = new PdfReader(Path.Combine(folder, "2_A2_S1_01_平面图.pdf"));
            Assert.Equal(new[] { 594.0, 420.0, 0 }, new[] { Mm(landscape.GetPageSize(1).Width), Mm(landscape.GetPageSize(1).Height), landscape.GetPageRotation(1) });
            Assert.Equal(2, new PdfReader(Path.Combine(folder, "合并.pdf")).NumberOfPages);
        }

        [Fact]
        public void PldyWithoutFramesOnlySaysSo()
        {
            // The HostSession constructor has just opened an empty drawing, so it has no frames.
            string output = Command("PLDY");
            Assert.Contains("没有找到图框", output);
            Assert.DoesNotContain("共打印", output);
        }
    }
}
