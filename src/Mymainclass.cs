using System;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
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
            get { return Acad.DocumentManager.MdiActiveDocument; }
        }

        /// <summary>
        /// 在命令行显示信息
        /// </summary>
        public void Caddisplay(string message)
        {
            MyacDoc.Editor.WriteMessage(message);
        }

        /// <summary>
        /// 打开文件对话框，返回所选文件的路径，取消则返回null
        /// </summary>
        public static string GetFilePath(string filter)
        {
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
            if (!PictureFrameForm)
            {
                Acad.ShowModelessDialog(new PictureFrameForm());
                PictureFrameForm = true;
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
                SelectionFilter filter = null;
                if (acTypValAr != null)
                {
                    filter = new SelectionFilter(acTypValAr);
                }

                PromptSelectionResult selectionRes;
                // Selection mode is chosen by name. Any other name returns null, and so does any
                // non-OK result or exception.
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
                    // The "SelectFence" branch calls the same method as the crossing polygon
                    // branch.
                    selectionRes = ed.SelectCrossingPolygon(ptCollection, filter);
                }
                else if (Selectstr == "SelectWindowPolygon")
                {
                    selectionRes = ed.SelectWindowPolygon(ptCollection, filter);
                }
                else if (Selectstr == "SelectCrossingWindow")
                {
                    // The window modes read only the first two points and need at least two in the
                    // collection.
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

                if (selectionRes.Status == PromptStatus.OK)
                {
                    SelectionSet selResultBuffer = selectionRes.Value;
                    return selResultBuffer;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {

                return null;
            }
        }
    }
}
