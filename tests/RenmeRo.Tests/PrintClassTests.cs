/*
 * Unit tests for the static helpers of PrintClass and for Mymainclass.Selectssget. They cover
 * choosing a sheet from a window, building file names from a template, PDF rotation, PDF merging,
 * ordering of texts and selection modes. Small one-page PDFs are written with iTextSharp as
 * inputs.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using belrotor;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;

namespace RenmeRo.Tests
{
    public class PrintClassTests : HostSession
    {
        /// <summary>
        /// The window runs from the origin to the sheet size times the scale, so sizes are given in
        /// millimetres.
        /// </summary>
        static string Media(double width, double height, int scale = 1)
            => PrintClass.Getautochoosemedia(new Extents2d(new Point2d(0, 0), new Point2d(width * scale, height * scale)), scale);

        static string Pdf(Rectangle page)
        {
            string file = Path.Combine(TempFolder(), "page.pdf");
            var document = new Document(page);
            PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(file, FileMode.Create));
            document.Open();
            writer.PageEmpty = false;
            document.Close();
            return file;
        }

        [Fact]
        public void MediaTurnsPortraitAndPicksTheFirstBandThatHoldsTheSheet()
        {
            // A sheet of 297 by 420 at scale 100 is upright A3. The static PlotRotationflag is set
            // by each call, so each flag check must follow its own Media call.
            Assert.Equal("A3", Media(297, 420, 100));
            Assert.True(PrintClass.PlotRotationflag);
            // A2's long side is 594, and 594 × 2.5 = 1485, so this sheet gives the +1.5 band. The
            // 1634 sheet gives +1.75, and the 3000 square is expected to give A0+1.
            Assert.Equal("A2+1.5", Media(1485, 420));
            Assert.False(PrintClass.PlotRotationflag);
            Assert.Equal("A2+1.75", Media(1634, 420));
            Assert.Equal("A0+1", Media(3000, 3000));
        }

        [Fact]
        public void NameKeepsPlaceholdersOfEmptyTextsAndText14ReplacesEveryUnderscore()
        {
            // Arguments fill the placeholders in order: S1 is the first and 3 the tenth. The empty
            // 图名 leaves its placeholder in place, and .pdf is appended.
            Assert.Equal("S1_{图名}_3.pdf", PrintClass.TextReplacestring("{子项号}_{图名}_{数字变量}", "S1", "", "", "", "", "", "", "", "", "3", "", ""));
            // The last argument replaces every underscore, the one inside S_1 as well as the
            // separator. A3 is the eleventh argument.
            Assert.Equal("S-1-A3.pdf", PrintClass.TextReplacestring("{子项号}_{图纸尺寸}", "S_1", "", "", "", "", "", "", "", "", "", "A3", "-"));
        }

        [Fact]
        public void RotatePdfAddsToTheRotationThePageHasAndReplacesTheFile()
        {
            // PageSize.A4.Rotate() gives a page with rotation 90, so adding 180 should give 270.
            // The stale .tmp file must be overwritten and then removed.
            string file = Pdf(PageSize.A4.Rotate());
            File.WriteAllText(file + ".tmp", "left by an interrupted run");
            PrintClass.RotatePDF(file, 180, file + ".tmp");
            Assert.Equal(270, new PdfReader(file).GetPageRotation(1));
            Assert.StartsWith("%PDF", File.ReadAllText(file));
            Assert.False(File.Exists(file + ".tmp"));
        }

        [Fact]
        public void MergeCopiesExistingPagesListsMissingFilesAndCanDeleteInputs()
        {
            // The missing file is skipped and named in a NoFileForm, and the true flag deletes the
            // inputs that were merged. A file that is not a PDF must throw an IOException or a
            // type derived from it.
            string first = Pdf(PageSize.A4), second = Pdf(PageSize.A3), missing = first + ".missing.pdf", merged = first + ".merged.pdf";
            PrintClass.MergePdf(new ArrayList { first, missing, second }, merged, true);
            Assert.Equal(2, new PdfReader(merged).NumberOfPages);
            Assert.False(File.Exists(first) || File.Exists(second));
            NoFileForm noFileForm = Application.OpenForms.OfType<NoFileForm>().Single();
            Assert.Equal(new object[] { missing }, noFileForm.ListBox.Items.Cast<object>());
            Assert.ThrowsAny<IOException>(() => PrintClass.MergePdf(new ArrayList { TempFile("not a pdf") }, merged, false));
        }

        [Fact]
        public void SortOrdersRowsOrColumnsFromEitherEnd()
        {
            var texts = new List<Entity>();
            // C (0,0) and D (10,0) form the bottom row and A, B the top row. LRTB reads rows from
            // the top down and LRBT from the bottom up. TBLR reads columns left to right from the
            // top, and BTLR from the bottom.
            foreach (var (name, x, y) in new[] { ("C", 0, 0), ("D", 10, 0), ("A", 0, 10), ("B", 10, 10) })
                texts.Add(new DBText { TextString = name, Position = new Point3d(x, y, 0) });
            string Sort(PrintClass.排序类型 order) => string.Concat(PrintClass.实体排序(order, texts).Select(t => ((DBText)t).TextString));
            Assert.Equal("ABCD", Sort(PrintClass.排序类型.LRTB));
            Assert.Equal("CDAB", Sort(PrintClass.排序类型.LRBT));
            Assert.Equal("ACBD", Sort(PrintClass.排序类型.TBLR));
            Assert.Equal("CADB", Sort(PrintClass.排序类型.BTLR));
        }

        [Fact]
        public void SelectssgetChoosesTheModeByName()
        {
            // Two texts, A at (0,0) and B at (10,10), lie on XL-图名, and C lies on layer 0 at
            // (5,5).
            Autodesk.AutoCAD.ApplicationServices.Host.Open(TempFile("TEXT XL-图名 0 0 A\nTEXT XL-图名 10 10 B\nTEXT 0 5 5 C\n"));
            var mymainclass = new Mymainclass();
            TypedValue[] layer = { new TypedValue((int)DxfCode.LayerName, "XL-图名") };
            var window = new Point3dCollection { new Point3d(-1, -1, 0), new Point3d(6, 6, 0) };
            // The window from (-1,-1) to (6,6) holds A and C, and with the layer filter only A is
            // left. A window far from every text and an unknown mode name both give null.
            Assert.Equal(2, mymainclass.Selectssget("SelectAll", null, layer).Count);
            Assert.Equal(2, mymainclass.Selectssget("SelectWindow", window, null).Count);
            Assert.Single(mymainclass.Selectssget("SelectWindowPolygon", window, layer));
            Assert.Single(mymainclass.Selectssget("SelectPrevious", null, null));
            Assert.Null(mymainclass.Selectssget("SelectCrossingWindow", new Point3dCollection { new Point3d(20, 20, 0), new Point3d(30, 30, 0) }, null));
            Assert.Null(mymainclass.Selectssget("SelectNothing", window, layer));
        }
    }
}
