/*
 * Helpers for turning AutoCAD drawing areas into PDF files: choose a paper-size name from a window
 * extent, build a file name from a placeholder template, collect text on one layer inside a
 * polygon for use in that name, ask for an output folder, rotate a PDF's first page, merge PDFs
 * and sort entities by position. The only shared state is the static PlotRotationflag, which
 * Getautochoosemedia resets and then sets when it swaps the extent's sides. GetTexts takes a
 * parameter of the same name that hides the field, so it uses only the value a caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Data;
using System.Management;
using System.Windows.Forms;
using System.IO;
using System.Drawing;//屏幕截图
using Acad = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using belrotor;
using iTextSharp;
using iTextSharp.text.pdf;
using System.Runtime.InteropServices;

namespace RenmeRo
{
    public static  class PrintClass
    {
        /// <summary>
        /// Win32 SetFocus from user32, which moves keyboard focus to the window with the given
        /// handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetFocus")]
        public extern static int SetFocus(IntPtr hWnd);
        //单个打印纸张类型
        public static bool PlotRotationflag = false;
        /// <summary>
        /// Converts the extent to millimetres by dividing each side by Proportions, flooring, then
        /// subtracting 2. It returns the first band name whose width and height limits fit. For
        /// example, an extent of 5940 by 4200 with Proportions 10 gives 592 by 418: height 418 lies
        /// in (297, 420] and width 592 ≤ 594, so the result is "A2".
        /// </summary>
        public static string Getautochoosemedia(Autodesk.AutoCAD.DatabaseServices.Extents2d myextend2d, int Proportions)
        {
            // Reset on every call so that a rotation chosen for an earlier extent does not carry
            // over.
            PlotRotationflag = false;     // 窗口范围
            Point2d min = myextend2d.MinPoint;
            Point2d max = myextend2d.MaxPoint;
            // 水平和垂直方向上的尺寸
            double width = Math.Floor((max.X - min.X)/ Proportions)-2;
            double height = Math.Floor((max.Y - min.Y) / Proportions) - 2;//mm
            Mymainclass mymainclass= new Mymainclass();
            
            // Forces width ≥ height so the table below only needs landscape limits; the flag
            // records that the sides were swapped.
            if (width < height)//横向大于纵向
            {
                // Swaps without a temporary: for 200 by 280, mmidle is 480, height becomes 480−280
                // = 200 and width becomes 480−200 = 280.
                double mmidle = width + height;
                height = mmidle - height;
                width = mmidle - height;
                PlotRotationflag = true;
            }

            string A="A4";
                // The bands are tested in order and the first match wins, so each family's widths
                // must rise within its height range. Heights above 841, or A0-range heights with
                // widths above 2230, fall through to the final else.
                if ((width <= 297 && height <= 210))
                {
                    A = "A4";
                }
                else if ((width <= 445 && height <= 210))
                {
                    A = "A4+0.5";
                }
                else if (width <= 594 && height <= 210)
                {
                    A = "A4+1";
                }
                else if (width <= 420 && (height > 210 && height <= 297))
                {
                    A = "A3";
                }
                else if (width <= 630 && (height > 210 && height <= 297))
                {
                    A = "A3+0.5";
                }
                else if (width <= 841 && (height > 210 && height <= 297))
                {
                    A = "A3+1";
                }
                else if (width <= 1051 && (height > 210 && height <= 297))
                {
                    A = "A3+1.5";
                }
                else if (width <= 1261 && (height > 210 && height <= 297))
                {
                    A = "A3+2";
                }
                else if (width <= 1471 && (height > 210 && height <= 297))
                {
                    A = "A3+2.5";
                }
                else if (width <= 1682 && (height > 210 && height <= 297))
                {
                    A = "A3+3";
                }
                else if (width <= 1892 && (height > 210 && height <= 297))
                {
                    A = "A3+3.5";
                }
                else if (width <= 594 && (height > 297 && height <= 420))
                {
                    A = "A2";
                }
                else if (width <= 743 && (height > 297 && height <= 420))
                {
                    A = "A2+0.25";
                }
                else if (width <= 891 && (height > 297 && height <= 420))
                {
                    A = "A2+0.5";
                }
                else if (width <= 1041 && (height > 297 && height <= 420))
                {
                    A = "A2+0.75";
                }
                else if (width <= 1189 && (height > 297 && height <= 420))
                {
                    A = "A2+1";
                }
                else if (width <= 1338 && (height > 297 && height <= 420))
                {
                    A = "A2+1.25";
                }
                else if (width <= 1486 && (height > 297 && height <= 420))
                {
                    A = "A2+1.5";
                }
                else if (width <= 1635 && (height > 297 && height <= 420))
                {
                    A = "A2+1.75";
                }
                else if (width <= 1783 && (height > 297 && height <= 420))
                {
                    A = "A2+2";
                }
                else if (width <= 1932 && (height > 297 && height <= 420))
                {
                    A = "A2+2.25";
                }
                else if (width <= 2080 && (height > 297 && height <= 420))
                {
                    A = "A2+2.5";
                }
                else if (width <= 841 && (height > 420 && height <= 594))
                {
                    A = "A1";
                }
                else if (width <= 1051 && (height > 420 && height <= 594))
                {
                    A = "A1+0.25";
                }
                else if (width <= 1261 && (height > 420 && height <= 594))
                {
                    A = "A1+0.5";
                }
                else if (width <= 1471 && (height > 420 && height <= 594))
                {
                    A = "A1+0.75";
                }
                else if (width <= 1682 && (height > 420 && height <= 594))
                {
                    A = "A1+1";
                }
                else if (width <= 1892 && (height > 420 && height <= 594))
                {
                    A = "A1+1.25";
                }
                else if (width <= 2102 && (height > 420 && height <= 594))
                {
                    A = "A1+1.5";
                }
                else if (width <= 1189 && (height > 594 && height <= 841))
                {
                    A = "A0";
                }
                else if (width <= 1338 && (height > 594 && height <= 841))
                {
                    A = "A0+0.125";
                }
                else if (width <= 1486 && (height > 594 && height <= 841))
                {
                    A = "A0+0.25";
                }
                else if (width <= 1635 && (height > 594 && height <= 841))
                {
                    A = "A0+0.375";
                }
                else if (width <= 1783 && (height > 594 && height <= 841))
                {
                    A = "A0+0.5";
                }
                else if (width <= 1932 && (height > 594 && height <= 841))
                {
                    A = "A0+0.625";
                }
                else if (width <= 2080 && (height > 594 && height <= 841))
                {
                    A = "A0+0.75";
                }
                else if (width <= 2230 && (height > 594 && height <= 841))
                {
                    A = "A0+0.875";
                }
                else
                {
                    A = "A0+1";
                }
            // Reports the chosen name, followed by a newline, through mymainclass before it is
            // returned.
            mymainclass.Caddisplay("选择图纸" + A +'\n');
            return A;
        }
        /// <summary>
        /// Fills a file-name template by replacing each placeholder with its argument. An empty
        /// argument leaves its placeholder text unchanged. A null argument passes the != "" test,
        /// and String.Replace with a null value removes every occurrence of the placeholder.
        /// Example: "{图号}_{图名}" with Text3 "S-01", Text2 "Plan" and Text14 "-" gives
        /// "S-01-Plan.pdf".
        /// </summary>
        public static string TextReplacestring(string PrintNameText,string Text1, string Text2, string Text3, string Text4, string Text5, string Text6, string Text7,string Text8,string Text9,string Text12,string Text13, string Text14)
        {

            //文字转换
            if (Text1 != "")
            {
                PrintNameText = PrintNameText.Replace("{子项号}", Text1);
            }
            if (Text2 != "")
            {
                PrintNameText = PrintNameText.Replace("{图名}", Text2);
            }
            if (Text3 != "")
            {
                PrintNameText = PrintNameText.Replace("{图号}", Text3);
            }
            if (Text4 != "")
            {
                PrintNameText = PrintNameText.Replace("{字段A}", Text4);
            }
            if (Text5 != "")
            {
                PrintNameText = PrintNameText.Replace("{字段B}", Text5);
            }
            if (Text6 != "")
            {
                PrintNameText = PrintNameText.Replace("{字段C}", Text6);
            }
            if (Text7 != "")
            {
                PrintNameText = PrintNameText.Replace("{图别}", Text7);
            }
            if (Text8 != "")
            {
                PrintNameText = PrintNameText.Replace("{字段D}", Text8);
            }
            if (Text9 != "")
            {
                PrintNameText = PrintNameText.Replace("{字段E}", Text9);
            }
            if (Text12 != "")
            {
                PrintNameText = PrintNameText.Replace("{数字变量}", Text12);
            }
            if (Text13 != "")
            {
                PrintNameText = PrintNameText.Replace("{图纸尺寸}", Text13);
            }
            if (Text14 != "")
            {
                // Runs after all placeholder replacements, so underscores brought in by earlier
                // values are replaced too.
                PrintNameText = PrintNameText.Replace("_", Text14);
            }
            // Appended unconditionally, even if the template already ends in ".pdf".
            PrintNameText = PrintNameText + ".pdf";
            return PrintNameText;
        }
        /// <summary>
        /// Selects entities on layername through the polygon, sorts them by position and
        /// concatenates the text of the recognised kinds, with no separator. The result stays null
        /// when the selection is null or none of the selected entities is a recognised text kind.
        /// C# string concatenation treats the starting null as empty, so the first += just yields
        /// that text.
        /// </summary>
        public static string GetTexts(string layername, Point3dCollection ptCollection, bool PlotRotationflag)
        {
            //根据图层名和范围获取文字信息用于文件命名
            string result = null;
            Mymainclass mymainclass=new Mymainclass();
            Autodesk.AutoCAD.DatabaseServices.Database db = mymainclass.MyacDoc.Database;
            //各种文字对象
            Autodesk.AutoCAD.DatabaseServices.TypedValue[] values = new Autodesk.AutoCAD.DatabaseServices.TypedValue[1];
            // Group code LayerName restricts the selection to entities on that layer.
            values[0] = new Autodesk.AutoCAD.DatabaseServices.TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.LayerName, layername);

            // A null selection skips straight to the final return, giving null.
            SelectionSet selectionSet = mymainclass.Selectssget("SelectCrossingPolygon", ptCollection, values);//默认模式，只选中指定图层
            if(selectionSet!=null)
                {
                // The entities stay open in this transaction while their extents and AcadObject
                // are read in the sort and the loop below.
                List<Autodesk.AutoCAD.DatabaseServices.Entity> entityList= new List<Autodesk.AutoCAD.DatabaseServices.Entity>();
                using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
                {
                    Autodesk.AutoCAD.DatabaseServices.Entity entity;
                    foreach(SelectedObject so in selectionSet) {    
                        entity = tr.GetObject(so.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Entity;
                        entityList.Add(entity);
                    }
                if (PlotRotationflag)
                {
                    // Rotated frames are read in descending order of each entity's minimum X.
                    // OrderByDescending is deferred, so the extents are read during the foreach
                    // while the transaction is still open.
                    var ss = entityList.OrderByDescending(n => n.GeometricExtents.MinPoint.X);
                    foreach (Autodesk.AutoCAD.DatabaseServices.Entity s in ss) { 
                        // The COM wrapper's EntityName selects the branch. For "TDbText" the Text
                        // property is read late-bound, and names outside the three listed add
                        // nothing.
                        dynamic acadObj = s.AcadObject;
                        if (acadObj.EntityName == "TDbText")
                        {
                            result += acadObj.Text;
                        }
                        else if (acadObj.EntityName == "AcDbMText")
                        {
                            // A nested transaction reopens the same ObjectId as MText; its Text
                            // property gives the content without the inline formatting codes that
                            // Contents would keep.
                            using (Autodesk.AutoCAD.DatabaseServices.Transaction trans = db.TransactionManager.StartTransaction())
                            {
                                Autodesk.AutoCAD.DatabaseServices.MText  MTextTemp1 = trans.GetObject(s.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.MText;
                                result+= MTextTemp1.Text;
                            }
                        }
                        else if (acadObj.EntityName == "AcDbText")//为什么内部要这样分开获取，因为不知道哪个属性是对的，从里面全部遍历获取
                        {
                            // DBText is read through TextString inside its own nested transaction,
                            // in the same way.
                            using (Autodesk.AutoCAD.DatabaseServices.Transaction trans = db.TransactionManager.StartTransaction())
                            {
                                Autodesk.AutoCAD.DatabaseServices.DBText DBTextTemp1 = trans.GetObject(s.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.DBText;
                                result += DBTextTemp1.TextString;
                            }
                        }
                        else
                        {
                        }
                    }
                    // Returning from inside the using disposes the transaction without a Commit,
                    // which only aborts it; the entities were opened ForRead, so nothing is lost.
                    return result;
                }
                else
                { 
                    // Without rotation, entities with a higher minimum Y come first, so stacked
                    // lines are joined top to bottom.
                    var ss = entityList.OrderByDescending(n => n.GeometricExtents.MinPoint.Y);//Y大的在上面
                    foreach (Autodesk.AutoCAD.DatabaseServices.Entity s in ss) { 
                        dynamic acadObj = s.AcadObject;
                        if (acadObj.EntityName == "TDbText")
                        {
                            result += acadObj.Text;
                        }
                        else if (acadObj.EntityName == "AcDbMText")
                        {
                            using (Autodesk.AutoCAD.DatabaseServices.Transaction trans = db.TransactionManager.StartTransaction())
                            {
                                Autodesk.AutoCAD.DatabaseServices.MText MTextTemp2 = trans.GetObject(s.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.MText;
                                result += MTextTemp2.Text;
                            }
                        }
                        else if (acadObj.EntityName == "AcDbText")//为什么内部要这样分开获取，因为不知道哪个属性是对的，从里面全部遍历获取
                        {
                            using (Autodesk.AutoCAD.DatabaseServices.Transaction trans = db.TransactionManager.StartTransaction())
                            {
                                Autodesk.AutoCAD.DatabaseServices.DBText DBTextTemp2 = trans.GetObject(s.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.DBText;
                                result += DBTextTemp2.TextString;
                            }
                        }
                        else
                        {
                        }
                    }
                    return result;
                }
                }
            }
            // Reached only when the selection was null.
            return result;
        }

        /// <summary>
        /// Returns the chosen folder with a trailing backslash, so a file name can be appended
        /// directly, or null on cancel. "D:\Out" becomes "D:\Out\", while a drive root such as
        /// "D:\" (length 3) already ends in a backslash and is left as it is.
        /// </summary>
        public static string GetPath()
        {//返回文件夹
            var fbd = new FolderBrowserDialog();
            fbd.Description = "选择所有文件存放目录";
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                var path = fbd.SelectedPath;
                if (path.Length > 3) path += @"\";//路径是驱动器则不加斜杠，文件夹则加
                return path;
            }
            else return null;
        }
        /// <summary>
        /// Sets the Rotate entry of page 1 only, writing the stamped copy to outputFile and then
        /// moving it over inputFile. An existing rotation is added to the requested one and reduced
        /// modulo 360: existing 90 plus desired 270 gives 0. Without an existing entry, desiredRot
        /// is stored as given.
        /// </summary>
        public static void RotatePDF(string inputFile, int desiredRot, string outputFile)
        {
            // FileMode.Create creates the temporary output file or empties it, so a leftover file at
            // outputFile holds only the stamped PDF.
            using (FileStream outputFileStream = new FileStream(outputFile, FileMode.Create))
            {
                // The reader holds inputFile open until reader.Close, which is why the delete has
                // to wait until after the using block.
                var reader = new iTextSharp.text.pdf.PdfReader(inputFile);
                var stamper = new iTextSharp.text.pdf.PdfStamper(reader, outputFileStream);
                var dictionary = reader.GetPageN(1);
                iTextSharp.text.pdf.PdfNumber rotationNumber = dictionary.GetAsNumber(iTextSharp.text.pdf.PdfName.Rotate);
                if (rotationNumber != null)
                {
                    desiredRot += rotationNumber.IntValue;
                    desiredRot %= 360;
                }
                // Put replaces any existing Rotate value in the page dictionary, and the stamper
                // writes out the changed dictionary.
                dictionary.Put(iTextSharp.text.pdf.PdfName.Rotate, new iTextSharp.text.pdf.PdfNumber(desiredRot));
                // Closing the stamper writes the output PDF; this must happen before the stream is
                // disposed at the end of the using.
                stamper.Close();
                reader.Close();
            }
            // The original is deleted first because FileInfo.MoveTo throws if the destination
            // already exists.
            File.Delete(inputFile);//删除原来的文件翻转文件名
            FileInfo fileinfo1 = new FileInfo(outputFile);
            fileinfo1.MoveTo(inputFile);
        }
        #region test
        /// <summary>
        /// Copies every page of each existing input file, in list order, into OutFile, which is
        /// overwritten. Inputs that are not found are listed in a modeless dialog. When
        /// DeleteInFiles is true, each input is deleted after it has been copied. An input that
        /// cannot be read, or no page at all, ends the merge with its error.
        /// </summary>
        public static void MergePdf(ArrayList InFiles, String OutFile, bool DeleteInFiles)//合并输出
        {
            // Created before the try so that the missing files collected so far are still
            // available in the catch block.
            NoFileForm noFileForm= new NoFileForm();
            try
            {
                using (FileStream fs = new FileStream(OutFile, System.IO.FileMode.Create))
                using (iTextSharp.text.Document doc = new iTextSharp.text.Document())
                using (PdfCopy pdf = new PdfCopy(doc, fs))
                {
                    // The Document must be opened before PdfCopy can add pages.
                    doc.Open();
                    iTextSharp.text.pdf.PdfReader reader = null;
                    PdfImportedPage page = null;
                    foreach (string InFile in InFiles)
                    {
                        if (File.Exists(InFile))
                        {
                            reader = new iTextSharp.text.pdf.PdfReader(InFile);
                            // iTextSharp page numbers start at 1, so page i+1 is imported for i
                            // from 0.
                            for (int i = 0; i < reader.NumberOfPages; i++)
                            {//循环将PDF文件的页写入到输出流中
                                page = pdf.GetImportedPage(reader, i + 1);
                                pdf.AddPage(page);
                            }
                            // FreeReader writes out what remains from this reader before it is
                            // closed; closing first would leave its imported pages unwritten.
                            pdf.FreeReader(reader);
                            reader.Close();
                            if (DeleteInFiles)
                            {
                                // Deleted only after reader.Close, when the file is no longer held
                                // open.
                                File.Delete(InFile);
                            }
                        }
                        else
                        {
                            noFileForm.ListBox.Items.Add(InFile);
                        }
                    }
                    if (noFileForm.ListBox.Items.Count!=0)
                    {
                        // Modeless, so AutoCAD stays usable while the list of missing files is
                        // shown.
                        Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(noFileForm);
                    }
                }
            }
            catch
            {
                if (noFileForm.ListBox.Items.Count != 0)
                {
                    Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(noFileForm);
                }
                // A bare throw rethrows the original exception with its stack trace, after the
                // missing-file list has been shown.
                throw;
            }
        }
        #endregion

        #region test

        /// <summary>
        /// Names the four orders 实体排序 supports; each member's comment gives its primary key, then
        /// its secondary key.
        /// </summary>
        public enum 排序类型
        {
            LRTB,//从大到小Y，从小到大X
            LRBT,//从小到大Y，从小到大X
            TBLR,//从小到大X，从大到小Y
            BTLR//从小到大X，从小到大Y
        }
        /// <summary>
        /// Sorts by the integer part of each entity's minimum X and Y. Because of the cast, Y
        /// values 100.2 and 100.9 both become 100 and tie, so the entities are then ordered by X.
        /// The cast truncates toward zero, so −0.5 and 0.5 both become 0. Any value outside the
        /// four members returns null. The result is deferred, so the entities must still be
        /// readable when it is enumerated.
        /// </summary>
        public static IOrderedEnumerable<Autodesk.AutoCAD.DatabaseServices.Entity> 实体排序(排序类型 排序类型,List<Autodesk.AutoCAD.DatabaseServices.Entity> entityList)//真正计算图框有用的数据
        {
            IOrderedEnumerable<Autodesk.AutoCAD.DatabaseServices.Entity> ss = null;
            if (排序类型 == 排序类型.LRTB)
            {//从大到小Y，从小到大X
                ss= entityList.OrderByDescending(x=>(int)x.GeometricExtents.MinPoint.Y).ThenBy(x => (int)x.GeometricExtents.MinPoint.X);
            }
            else if (排序类型 == 排序类型.LRBT)
            {//从小到大Y，从小到大X
                ss = entityList.OrderBy(x => (int)x.GeometricExtents.MinPoint.Y).ThenBy(x => (int)x.GeometricExtents.MinPoint.X);
            }
            else if (排序类型 == 排序类型.TBLR)
            {//从小到大X，从大到小Y
                ss = entityList.OrderBy(x => (int)x.GeometricExtents.MinPoint.X).ThenByDescending(x => (int)x.GeometricExtents.MinPoint.Y);
            }
            else if (排序类型 == 排序类型.BTLR)
            {//从小到大X，从小到大Y
                ss = entityList.OrderBy(x => (int)x.GeometricExtents.MinPoint.X).ThenBy(x => (int)x.GeometricExtents.MinPoint.Y);
            }
            return ss;
        }
        #endregion
    }
}
