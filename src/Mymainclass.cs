/*
 * Provides two AutoCAD commands. TK opens the frame-insertion form modelessly, and a static flag
 * makes a second TK do nothing while the flag is set. PLDY selects every entity on layer XL-打印框线
 * and orders them with PrintClass.实体排序. For each frame it reads the scale from the "print" Xrecord
 * in the frame's extension dictionary and collects three title texts inside the frame's vertices.
 * It then calls PlotWindow to write one PDF per frame, and PrintClass.MergePdf joins the PDFs in
 * the same order. Selectssget wraps the editor's selection modes and turns every non-OK result,
 * unknown mode or exception into null, which callers test before going on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.PlottingServices;
using Autodesk.AutoCAD.Runtime;
using Acad = Autodesk.AutoCAD.ApplicationServices.Application;

namespace RenmeRo
{
    public class Mymainclass
    {
        //插入图框窗体是否已打开
        public static bool PictureFrameForm = false;

        //当前文档
        public Document MyacDoc
        {
            // Read again on every access, so each call acts on whichever drawing is active at that
            // moment.
            get { return Acad.DocumentManager.MdiActiveDocument; }
        }

        /// <summary>
        /// 在命令行显示信息
        /// </summary>
        public void Caddisplay(string message)
        {
            // WriteMessage adds no line break, so callers put \n around their text to keep it on
            // its own line.
            MyacDoc.Editor.WriteMessage(message);
        }

        /// <summary>
        /// 打开文件对话框，返回所选文件的路径，取消则返回null
        /// </summary>
        public static string GetFilePath(string filter)
        {
            // Filter takes the WinForms "description|pattern" form, for example "PDF|*.pdf";
            // cancelling or closing the dialog gives null.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = filter;
            if (openFileDialog.ShowDialog() == DialogResult.OK) return openFileDialog.FileName;
            else return null;
        }

        /// <summary>
        /// 插入图框：窗体未打开时以非模态方式打开
        /// </summary>
        [CommandMethod("TK")]
        public void PictureFrame()
        {
            // The flag is static, so every instance and every drawing shares it; within this class
            // it is only ever set to true.
            if (!PictureFrameForm)
            {
                // Modeless, so the command ends at once while the form stays open beside the
                // drawing.
                Acad.ShowModelessDialog(new PictureFrameForm());
                PictureFrameForm = true;
            }
        }

        /// <summary>
        /// 批量打印：图层XL-打印框线上的图框按从左到右、从上到下的顺序打印为PDF，文件名取自图框内的图签文字，最后合并
        /// </summary>
        [CommandMethod("PLDY")]
        public void BatchPrint()
        {
            // Filters on layer name only, so every entity on XL-打印框线 reaches the loop below, whose
            // foreach casts each one to Polyline; the layer must hold polylines alone.
            TypedValue[] values = { new TypedValue((int)DxfCode.LayerName, "XL-打印框线") };
            // Null covers both an empty layer and a failed selection; in either case nothing is
            // printed.
            SelectionSet frames = Selectssget("SelectAll", null, values);
            if (frames == null)
            {
                Caddisplay("\n没有找到图框\n");
                return;
            }
            // A null path ends the command before the name prompt; below, the path is joined to
            // the file name with no separator added.
            string path = PrintClass.GetPath();
            if (path == null) return;
            // The template is passed to PrintClass.TextReplacestring with each frame's texts;
            // AllowSpaces keeps a template that contains spaces whole, and pressing Enter takes
            // the default.
            PromptStringOptions nameOptions = new PromptStringOptions("\n文件名格式");
            nameOptions.DefaultValue = "{子项号}_{图号}_{图名}";
            nameOptions.AllowSpaces = true;
            PromptResult nameResult = MyacDoc.Editor.GetString(nameOptions);
            if (nameResult.Status != PromptStatus.OK) return;

            // Holds the output paths in plot order, and MergePdf receives them in that order, so
            // the merged PDF follows the sort.
            ArrayList files = new ArrayList();
            // One transaction spans the loop because each frame, dictionary and Xrecord is read
            // through trans.GetObject and must stay open while it is used; nothing is changed, so
            // Commit only ends it.
            using (Transaction trans = MyacDoc.Database.TransactionManager.StartTransaction())
            {
                List<Entity> frameList = new List<Entity>();
                foreach (SelectedObject so in frames)
                {
                    frameList.Add(trans.GetObject(so.ObjectId, OpenMode.ForRead) as Entity);
                }
                // Counts printed frames only: if the second of three frames is skipped, the files
                // get numbers 1 and 2.
                int n = 0;
                foreach (Polyline frame in PrintClass.实体排序(PrintClass.排序类型.LRTB, frameList))
                {
                    //图框信息：图框大小，是否旋转，图框比例
                    DBDictionary xDic = frame.ExtensionDictionary.IsNull ? null : trans.GetObject(frame.ExtensionDictionary, OpenMode.ForRead) as DBDictionary;
                    // A frame with no extension dictionary, or with no "print" entry in it, is
                    // skipped with a message and takes no number.
                    if (xDic == null || !xDic.Contains("print"))
                    {
                        Caddisplay("\n图框没有打印信息，已跳过\n");
                        continue;
                    }
                    Xrecord frameInfo = trans.GetObject(xDic.GetAt("print"), OpenMode.ForRead) as Xrecord;
                    // The scale is the third value of the Xrecord, read as an integer; for
                    // example, 100 plots at 1:100. Fewer than three values, or text that is not an
                    // integer, throws here and ends the command.
                    int scale = int.Parse(frameInfo.Data.AsArray()[2].Value.ToString());
                    // The window is the axis-aligned box of the frame with Z dropped: a frame from
                    // (0,0) to (42000,29700) at scale 100 gives a 420 by 297 window on paper.
                    Extents3d extents = frame.GeometricExtents;
                    Extents2d window = new Extents2d(new Point2d(extents.MinPoint.X, extents.MinPoint.Y), new Point2d(extents.MaxPoint.X, extents.MaxPoint.Y));
                    // The returned media name both sets up the plot and fills a value in the file
                    // name.
                    string media = PrintClass.Getautochoosemedia(window, scale);
                    Point3dCollection corners = new Point3dCollection();
                    for (int i = 0; i < frame.NumberOfVertices; i++)
                    {
                        corners.Add(frame.GetPoint3dAt(i));
                    }
                    // The same PrintClass.PlotRotationflag is read here, in PlotWindow and before
                    // RotatePDF, so all three agree for a frame as long as nothing between them
                    // changes it.
                    string 子项 = PrintClass.GetTexts("XL-子项", corners, PrintClass.PlotRotationflag);
                    string 图名 = PrintClass.GetTexts("XL-图名", corners, PrintClass.PlotRotationflag);
                    string 图号 = PrintClass.GetTexts("XL-图号", corners, PrintClass.PlotRotationflag);
                    n++;
                    // The arguments are positional: the empty strings fill positions this command
                    // has no value for, and n and media fill two others.
                    string file = path + PrintClass.TextReplacestring(nameResult.StringResult, 子项, 图名, 图号, "", "", "", "", "", "", n.ToString(), media, "");
                    // The PDF must exist before it is rotated and before its path is listed for
                    // merging.
                    PlotWindow(window, scale, media, file);
                    if (PrintClass.PlotRotationflag)
                    {
                        PrintClass.RotatePDF(file, 90, file + ".tmp");
                    }
                    files.Add(file);
                }
                trans.Commit();
            }
            // Runs after the transaction ends; when every frame was skipped, the list it receives
            // is empty.
            PrintClass.MergePdf(files, path + "合并.pdf", false);
            Caddisplay("\n共打印" + files.Count + "张图纸\n");
        }

        /// <summary>
        /// 将模型空间的窗口范围按比例打印为PDF文件，竖向图框旋转90度
        /// </summary>
        void PlotWindow(Extents2d window, int scale, string media, string file)
        {
            PlotInfo plotInfo = new PlotInfo();
            plotInfo.Layout = LayoutManager.Current.GetLayoutId(LayoutManager.Current.CurrentLayout);
            // The true argument makes these model-space settings, which matches a window given in
            // model coordinates.
            PlotSettings plotSettings = new PlotSettings(true);
            PlotSettingsValidator validator = PlotSettingsValidator.Current;
            // The device and media are set first. The window area must be set before the plot type
            // becomes Window.
            validator.SetPlotConfigurationName(plotSettings, "DWG To PDF.pc3", media);
            validator.SetPlotWindowArea(plotSettings, window);
            validator.SetPlotType(plotSettings, PlotType.Window);
            // The custom scale 1:scale means one paper unit covers scale drawing units; with scale
            // 100, 1 mm on paper covers 100 drawing units.
            validator.SetUseStandardScale(plotSettings, false);
            validator.SetCustomPrintScale(plotSettings, new CustomScale(1, scale));
            validator.SetPlotRotation(plotSettings, PrintClass.PlotRotationflag ? PlotRotation.Degrees090 : PlotRotation.Degrees000);
            plotInfo.OverrideSettings = plotSettings;
            // Validate merges the overrides with the layout and must run before the engine
            // receives plotInfo.
            new PlotInfoValidator().Validate(plotInfo);

            // The engine calls nest in this order, with each Begin matched by its End; disposing
            // the engine at the end of the using block lets the next frame create a new one.
            using (PlotEngine plotEngine = PlotFactory.CreatePublishEngine())
            {
                plotEngine.BeginPlot(null, null);
                // One copy with plotToFile set to true, so the output goes to the named file.
                plotEngine.BeginDocument(plotInfo, MyacDoc.Name, null, 1, true, file);
                // True marks this as the last page, because each document holds one frame.
                plotEngine.BeginPage(new PlotPageInfo(), plotInfo, true, null);
                plotEngine.BeginGenerateGraphics(null);
                plotEngine.EndGenerateGraphics(null);
                plotEngine.EndPage(null);
                plotEngine.EndDocument(null);
                plotEngine.EndPlot(null);
            }
        }

        /// <summary>
        /// 动态选择图示并返回
        /// </summary>
        /// <param name="Selectstr">选择示意</param>
        /// <param name="ptCollection">点的矩阵</param>
        /// <param name="acTypValAr">类型矩阵</param>
        /// <returns></returns>
        public SelectionSet Selectssget(string Selectstr, Point3dCollection ptCollection, TypedValue[] acTypValAr)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            try
            {
                // With no codes given, the filter stays null and the selection takes every entity.
                SelectionFilter filter = null;
                if (acTypValAr != null)
                {
                    filter = new SelectionFilter(acTypValAr);
                }

                PromptSelectionResult selectionRes;
                // The mode is chosen by exact string; an unknown string returns null without
                // prompting.
                if (Selectstr == "GetSelection")
                {
                    selectionRes = ed.GetSelection(filter);
                }
                else if (Selectstr == "SelectAll")
                {
                    selectionRes = ed.SelectAll(filter);
                }
                else if (Selectstr == "SelectCrossingPolygon")
                {
                    selectionRes = ed.SelectCrossingPolygon(ptCollection, filter);
                }
                else if (Selectstr == "SelectFence")
                {
                    selectionRes = ed.SelectCrossingPolygon(ptCollection, filter);
                }
                else if (Selectstr == "SelectWindowPolygon")
                {
                    selectionRes = ed.SelectWindowPolygon(ptCollection, filter);
                }
                else if (Selectstr == "SelectCrossingWindow")
                {
                    // These two modes use the first two points as opposite corners; a null or
                    // shorter collection throws, which the catch below turns into null.
                    Point3d pt1 = ptCollection[0];
                    Point3d pt2 = ptCollection[1];
                    selectionRes = ed.SelectCrossingWindow(pt1, pt2, filter);
                }
                else if (Selectstr == "SelectWindow")
                {
                    Point3d pt1 = ptCollection[0];
                    Point3d pt2 = ptCollection[1];
                    selectionRes = ed.SelectWindow(pt1, pt2, filter);
                }
                else if (Selectstr == "SelectPrevious")
                {
                    selectionRes = ed.SelectPrevious();
                }
                else { return null; }

                // Cancel and an empty selection both give null, so callers cannot tell them apart.
                if (selectionRes.Status == PromptStatus.OK)
                {
                    return selectionRes.Value;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {

                // Any exception gives null, the same result as an empty selection.
                return null;
            }
        }
    }
}
