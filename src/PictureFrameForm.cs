/*
 * Draws paper frames into the active AutoCAD drawing from a small settings dialog. The sheet radio
 * buttons and the lengthening list set the landscape paper size in fields, and PoperDisply copies
 * it into the read-only size boxes, swapped for portrait. The insert button reads those boxes back
 * with the scale and, for each picked point, draws an outer frame, tags it with an xrecord, draws
 * an inner frame and, if asked, places a title block. Title block definitions come from a DWG
 * whose path is kept in a per-user registry value and imported when the check box is ticked.
 */
using System;
using System.Windows.Forms;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

using DotNetARX;
using RenmeRo;
using System.IO;
using Microsoft.Win32;

namespace RenmeRo
{
    public partial class PictureFrameForm : Form
    {
        /// <summary>
        /// Also picks the title block angle (3π/2 when true, 0 otherwise), and its text form
        /// "True"/"False" is stored in each frame's xrecord.
        /// </summary>
        bool Rotate = false;//false代表横向，true代表纵向
        /// <summary>
        /// Angle in radians handed to the title block insertion; set anew for every picked point.
        /// </summary>
        double Rotatenum = 0;
        bool RBUTTONDOWN = true;
        /// <summary>
        /// Both sizes always hold the landscape sheet, X being the long side; orientation is only
        /// applied when PoperDisply writes the text boxes.
        /// </summary>
        double PoperSizeX;
        double PoperSizeY;
        /// <summary>
        /// Margin, in paper units, on the three edges without the 25 binding margin; it is
        /// multiplied by the scale when drawing.
        /// </summary>
        double spaced;
        private const int WM_RBUTTONDOWN = 516;
        /// <summary>
        /// The defaults below must agree with each other: A0 selected, 1189 × 841 shown, margin 10,
        /// landscape and scale 1:100.
        /// </summary>
        public PictureFrameForm()
        {
            InitializeComponent();

            //默认A0
            PoperAddComboBox.SelectedIndex = PoperAddComboBox.Items.IndexOf("A0");
            // Setting Checked in code does not raise the Click handler, so the A0 sizes and margin
            // are assigned by hand here.
            A0RadioButton.Checked = true;
            PoperSizeX = 1189;
            PoperSizeY = 841;
            spaced = 10;
            PoperSizeTextX.Text = Convert.ToString(PoperSizeX);
            PoperSizeTextY.Text = Convert.ToString(PoperSizeY);
            // This likewise skips RotateOnClick; Rotate already starts false, so the display stays
            // landscape.
            HorizontalRadioButton.Checked = true;
            // The scale is written as text, so the box may hold values that are not in its list.
            ProportionComboBox.Text = 100.ToString();
            try
            {
                // The saved title block file path is read from the registry; if the key is missing
                // the default "" leaves the box empty, and so does a failed read.
                FileTextBox.Text=Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Autodesk\\AutoCAD\\R19.1\\ACAD-D001:804\\Applications\\RenmeRo", "InsertDrawingFile", "").ToString();
            }
            catch(Exception ex)

            {
                FileTextBox.Text ="";
            }
            
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();

            // FormClosed clears the same flag, and Close raises FormClosed, so the flag ends up
            // false either way.
            Mymainclass.PictureFrameForm = false;
        }

        /// <summary>
        /// Keeps asking for points and inserts one complete frame at each until the prompt returns
        /// anything other than OK.
        /// </summary>
        private void InsertFrameButton_Click(object sender, EventArgs e)
        {
            //监测右键按下
            Autodesk.AutoCAD.ApplicationServices.Core.Application.PreTranslateMessage += Application_PreTranslateMessage;

            // Minimized so the user can pick in the drawing; the finally block restores it even if
            // parsing or drawing throws.
            this.WindowState = FormWindowState.Minimized;
            try
            {
            //创建图层
            CreateLayers();

            // Holds the outer frame's id until the xrecord is attached, then is overwritten with
            // the inner frame's id.
            Autodesk.AutoCAD.DatabaseServices.ObjectId id = ObjectId.Null;
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            //获取当前空间
            Autodesk.AutoCAD.DatabaseServices.ObjectId SpaceId = db.CurrentSpaceId;

            PromptPointOptions insetPtop = new PromptPointOptions("\n请选择插入点");
            // The first point is asked for before the loop and each later one at its end, so
            // cancelling the first prompt inserts nothing.
            PromptPointResult insetPtor = ed.GetPoint(insetPtop);

            //插入图框
            while (insetPtor.Status == PromptStatus.OK)
            {   
                if (insetPtor.Status == PromptStatus.OK)
                {
                    Autodesk.AutoCAD.Geometry.Point3d insetPt = insetPtor.Value;
                    double x= insetPtor.Value.X;
                    double y = insetPtor.Value.Y;
                    

                    //图框的两个点
                    Autodesk.AutoCAD.Geometry.Point2d frameStarPt = new Autodesk.AutoCAD.Geometry.Point2d(x,y);
                    // The picked point is the lower-right corner and the frame grows left and up.
                    // For A0 landscape at 1:100 the opposite corner is (x - 118900, y + 84100).
                    // Empty scale text makes int.Parse throw here.
                    Autodesk.AutoCAD.Geometry.Point2d frameEndPt = new Autodesk.AutoCAD.Geometry.Point2d(x- int.Parse(PoperSizeTextX.Text) * int.Parse(ProportionComboBox.Text), y + int.Parse(PoperSizeTextY.Text) * int.Parse(ProportionComboBox.Text));
                    //内框的两个点
                    Autodesk.AutoCAD.Geometry.Point2d starPt;
                    Autodesk.AutoCAD.Geometry.Point2d endPt;
                    
                    //计算偏转角度时需要移动
                    if (this.Rotate)
                    {
                        // Portrait: the title block is turned 3π/2 and anchored at the inner
                        // lower-left corner, x - (W - spaced) × scale, so it sits along the right
                        // edge after turning.
                        Rotatenum = Math.PI * 3 / 2;
                        // Both orientations start the inner frame at the lower-right, inset by the
                        // margin; for A0 at 1:100 that is (x - 1000, y + 1000).
                        starPt = new Autodesk.AutoCAD.Geometry.Point2d(x - this.spaced * int.Parse(ProportionComboBox.Text), y + this.spaced * int.Parse(ProportionComboBox.Text));
                        // Portrait: the 25 margin goes on the top edge (Y) instead of the left,
                        // matching the title block turned by 3π/2. For A3 portrait at 1:100 the
                        // top inner edge is at y + (420 - 25) * 100 = y + 39500.
                        endPt = new Autodesk.AutoCAD.Geometry.Point2d(x - (int.Parse(PoperSizeTextX.Text) - this.spaced) * int.Parse(ProportionComboBox.Text), y + (int.Parse(PoperSizeTextY.Text) - 25) * int.Parse(ProportionComboBox.Text));

                        //图签的插入点
                        insetPt = new Autodesk.AutoCAD.Geometry.Point3d(x - (int.Parse(PoperSizeTextX.Text) - this.spaced) * int.Parse(ProportionComboBox.Text),
                            y + this.spaced * int.Parse(ProportionComboBox.Text), 0);

                    }
                    else
                    {
                        // Landscape: no rotation, and the title block anchor is the inner
                        // lower-right corner, the same point as starPt.
                        Rotatenum = 0;
                        starPt = new Autodesk.AutoCAD.Geometry.Point2d(x - this.spaced * int.Parse(ProportionComboBox.Text), y + this.spaced * int.Parse(ProportionComboBox.Text));
                        // Landscape: 25 units of paper margin on the left edge, spaced on the
                        // other three. For A0 at 1:100 the inner left edge is at x - (1189 - 25) *
                        // 100 = x - 116400.
                        endPt = new Autodesk.AutoCAD.Geometry.Point2d(x - (int.Parse(PoperSizeTextX.Text) -25) * int.Parse(ProportionComboBox.Text), y + (int.Parse(PoperSizeTextY.Text) - this.spaced) * int.Parse(ProportionComboBox.Text));
                        //图签的插入点
                        insetPt = new Autodesk.AutoCAD.Geometry.Point3d(x - this.spaced * int.Parse(ProportionComboBox.Text),
                             y + this.spaced * int.Parse(ProportionComboBox.Text), 0);

                        
                    }
                    //锁定文档
                    using (Autodesk.AutoCAD.ApplicationServices.DocumentLock docLock =
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
                    {

                    //插入绘制图框线
                    using (Transaction acTrans1 = db.TransactionManager.StartTransaction())
                    {
                        //创建图层
                        LayerTools.SetLayerColor(db, "XL-打印框线", 14, "打印框线图层，标识纸张范围的框线标识");//设置边界线图层为红色
                        //图层置为当前图层
                        LayerTools.SetCurrentLayer(db, "XL-打印框线");
                        
                        // The print-frame layer is made current before this rectangle is built, so
                        // the outer frame is the only entity drawn on it in this step.
                        Polyline pLine = new Polyline();
                        PolylineTools.CreateRectangle(pLine, frameStarPt, frameEndPt);
                        id = Tools.AddToCurrentSpace(db, pLine);
                        Polyline polyline = acTrans1.GetObject(id, OpenMode.ForWrite) as Polyline;
                        acTrans1.Commit();
                    }


                    //拓展字典记录图框信息
                    Xrecord frameInfo = new Xrecord();
                    // Three text values, in order: the size option such as "A0+0.5", the
                    // orientation flag, and the scale text such as "100".
                    frameInfo.Data = new ResultBuffer(
                        new TypedValue((int)DxfCode.Text, PoperAddComboBox.Text),//图框长度
                        new TypedValue((int)DxfCode.Text, Convert.ToString(Rotate)),//是否旋转
                        new TypedValue((int)DxfCode.Text, ProportionComboBox.Text)//图框比例
                        );

                    // Must run before id is reassigned below, because here it still names the
                    // outer frame, which receives the "print" record.
                    AddExtDict(id, "print", frameInfo);


                    using (Transaction acTrans1 = db.TransactionManager.StartTransaction())
                    {
                        //打印边框图层
                        LayerTools.SetLayerColor(db, "PUB_TITLE", 4);

                        //图层置为当前图层
                        LayerTools.SetCurrentLayer(db, "PUB_TITLE");
                        Polyline pLine=new Polyline();
                        // The inner frame goes on the title layer, which is made current just
                        // above; the scale is passed as its fourth argument.
                        PolylineTools.CreateRectangle(pLine, starPt, endPt, double.Parse(ProportionComboBox.Text));
                        id = Tools.AddToCurrentSpace(db, pLine);
                        Polyline polyline = acTrans1.GetObject(id, OpenMode.ForWrite) as Polyline;


                        //插入图框块
                        if (InsertCheckBox.Checked)
                        {
                            // The block name is the base sheet, e.g. "A2+1.5" gives "A2", so a
                            // lengthened sheet reuses the base sheet's title block.
                            string[] list = this.PoperAddComboBox.Text.Split('+');
                            string s = list[0];
                            // Scaling the block uniformly by the drawing scale makes it match the
                            // frame; a block with this name must already be in the drawing, which
                            // the check box import provides.
                            BlockTools.InsertBlockReference(SpaceId, "PUB_TITLE", s, insetPt, new Scale3d(int.Parse(ProportionComboBox.Text)),Rotatenum);
                        }
                        acTrans1.Commit();
                    }
                    }
                }
                // Asks again; pressing Esc ends the loop and runs the finally block.
                insetPtor = ed.GetPoint(insetPtop);
            }
            }
            finally
            {
            //取消监测右键按下
            Autodesk.AutoCAD.ApplicationServices.Core.Application.PreTranslateMessage -= Application_PreTranslateMessage;

            // Runs after the loop ends or after any exception, so the message handler never stays
            // attached.
            this.WindowState = FormWindowState.Normal;
            }
            

        }

        private void Application_PreTranslateMessage(object sender, Autodesk.AutoCAD.ApplicationServices.PreTranslateMessageEventArgs e)
        {
            if(e.Message.message == WM_RBUTTONDOWN)
            {
                RBUTTONDOWN = false;
            }
        }

        /// <summary>
        /// Shared by all five sheet buttons: it rebuilds the lengthening list for the checked sheet
        /// and resets the base sizes and margin.
        /// </summary>
        private void PoperONClick(object sender, EventArgs e)
        {
            if (A0RadioButton.Checked)
            { 
                // Clearing first keeps options from the previous sheet out of the list.
                PoperAddComboBox.Items.Clear();
                PoperSizeX = 1189;
                PoperSizeY = 841;
                PoperAddComboBox.Items.Add("A0");
                PoperAddComboBox.Items.Add("A0+0.125");
                PoperAddComboBox.Items.Add("A0+0.25");
                PoperAddComboBox.Items.Add("A0+0.375");
                PoperAddComboBox.Items.Add("A0+0.5");
                PoperAddComboBox.Items.Add("A0+0.625");
                PoperAddComboBox.Items.Add("A0+0.75");
                PoperAddComboBox.Items.Add("A0+0.875");
                PoperAddComboBox.Items.Add("A0+1");
                // Selecting the base item raises SelectedIndexChanged, which recomputes the sizes
                // and display; the call after it repeats that display update.
                PoperAddComboBox.SelectedIndex = PoperAddComboBox.Items.IndexOf("A0");
                PoperDisply(Rotate);
                // spaced is not used by the display, so setting it after PoperDisply is harmless;
                // it matters only when the next frame is inserted.
                spaced = 10;
            }
            else if (A1RadioButton.Checked)
            { 
                PoperAddComboBox.Items.Clear();
                PoperSizeX = 841;
                PoperSizeY = 594;
                PoperAddComboBox.Items.Add("A1");
                PoperAddComboBox.Items.Add("A1+0.25");
                PoperAddComboBox.Items.Add("A1+0.5");
                PoperAddComboBox.Items.Add("A1+0.75");
                PoperAddComboBox.Items.Add("A1+1");
                PoperAddComboBox.Items.Add("A1+1.25");
                PoperAddComboBox.Items.Add("A1+1.5");
                PoperAddComboBox.SelectedIndex = PoperAddComboBox.Items.IndexOf("A1");
                PoperDisply(Rotate);
                spaced = 10;
            }
            else if (A2RadioButton.Checked)
            { 
                PoperAddComboBox.Items.Clear();
                PoperSizeX = 594;
                PoperSizeY = 420;
                PoperAddComboBox.Items.Add("A2");
                PoperAddComboBox.Items.Add("A2+0.25");
                PoperAddComboBox.Items.Add("A2+0.5");
                PoperAddComboBox.Items.Add("A2+0.75");
                PoperAddComboBox.Items.Add("A2+1");
                PoperAddComboBox.Items.Add("A2+1.25");
                PoperAddComboBox.Items.Add("A2+1.5");
                PoperAddComboBox.Items.Add("A2+1.75");
                PoperAddComboBox.Items.Add("A2+2");
                PoperAddComboBox.Items.Add("A2+2.25");
                PoperAddComboBox.Items.Add("A2+2.5");
                PoperAddComboBox.SelectedIndex = PoperAddComboBox.Items.IndexOf("A2");
                PoperDisply(Rotate);
                spaced = 10;
            }
            else if (A3RadioButton.Checked)
            { 
                PoperAddComboBox.Items.Clear();
                PoperSizeX = 420;
                PoperSizeY = 297;
                PoperAddComboBox.Items.Add("A3");
                PoperAddComboBox.Items.Add("A3+0.5");
                PoperAddComboBox.Items.Add("A3+1");
                PoperAddComboBox.Items.Add("A3+1.5");
                PoperAddComboBox.Items.Add("A3+2");
                PoperAddComboBox.Items.Add("A3+2.5");
                PoperAddComboBox.Items.Add("A3+3");
                PoperAddComboBox.Items.Add("A3+3.5");
                PoperAddComboBox.SelectedIndex = PoperAddComboBox.Items.IndexOf("A3");
                PoperDisply(Rotate);
                // A3 and A4 get a 5 unit margin, the larger sheets 10.
                spaced = 5;
            }
            else if (A4RadioButton.Checked)
            { 
                PoperAddComboBox.Items.Clear();
                PoperSizeX = 297;
                PoperSizeY = 210;
                PoperAddComboBox.Items.Add("A4");
                PoperAddComboBox.Items.Add("A4+0.5");
                PoperAddComboBox.Items.Add("A4+1");
                PoperAddComboBox.SelectedIndex = PoperAddComboBox.Items.IndexOf("A4");
                PoperDisply(Rotate);
                spaced = 5;
            }
            
            
        }

        /// <summary>
        /// Shared by both orientation buttons; only Rotate and the displayed sizes change, the
        /// stored landscape sizes stay as they are.
        /// </summary>
        private void RotateOnClick(object sender, EventArgs e)
        {
            if (VerticalRadioButton.Checked)
            {
                Rotate = true;
            }
            else if (HorizontalRadioButton.Checked)
            {
                Rotate = false;
            }
            PoperDisply(Rotate);
        }

        /// <summary>
        /// 显示纸张尺寸
        /// </summary>
        /// <param name="Rotate"></param>
        private void PoperDisply(bool Rotate)
        {
            // Portrait swaps the sides: for A4 the length box shows 210 and the width box shows
            // 297.
            if (Rotate)
            {
                PoperSizeTextX.Text = Convert.ToString(PoperSizeY);
                PoperSizeTextY.Text = Convert.ToString(PoperSizeX);
            }
            else
            {
                PoperSizeTextX.Text = Convert.ToString(PoperSizeX);
                PoperSizeTextY.Text = Convert.ToString(PoperSizeY);
            }
        }

        /// <summary>
        /// Keeps only digits and Backspace, so typed scales are whole numbers for
        /// int.Parse. Pasted text is not filtered.
        /// </summary>
        private void ProportionComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar != (char)Keys.Back) && (e.KeyChar < '0' || e.KeyChar > '9'))
                e.Handled = true;
        }

        /// <summary>
        /// Splits an option such as "A1+0.25" into the sheet name and the fraction by which the
        /// long side is lengthened.
        /// </summary>
        private void PoperAddComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string[] splits = PoperAddComboBox.Text.Split('+');
            string s = splits[0];
            double extension;
            try
            {
                // A bare name such as "A0" has no second part, so splits[1] throws and the catch
                // uses 0, leaving the sheet at its base size.
                extension = Convert.ToDouble(splits[1]);
            }
            catch (Exception ex)
            {
                extension = 0; // 如果异常则返回0
            }
            // An item outside these cases keeps the previous sizes.
            switch(s)
            {
                case "A0":
                    PoperSizeX = 1189;
                    PoperSizeY = 841;
                    // Only the long side grows. A0+0.5 gives 1189 × 1.5 = 1783.5, which rounds to
                    // 1784 under the default to-even rounding. Rounding keeps the text integral,
                    // which insertion needs for int.Parse.
                    PoperSizeX=Math.Round(PoperSizeX*(1+extension),0);
                    break;
                case "A1":
                    PoperSizeX = 841;
                    PoperSizeY = 594;
                    // A1+0.25 gives 841 × 1.25 = 1051.25, which rounds to 1051.
                    PoperSizeX = Math.Round(PoperSizeX * (1 + extension), 0);
                    break;
                case "A2":
                    PoperSizeX = 594;
                    PoperSizeY = 420;
                    PoperSizeX = Math.Round(PoperSizeX * (1 + extension), 0);
                    break;
                case "A3":
                    PoperSizeX = 420;
                    PoperSizeY = 297;
                    PoperSizeX = Math.Round(PoperSizeX * (1 + extension), 0);
                    break;
                case "A4":
                    PoperSizeX = 297;
                    PoperSizeY = 210;
                    PoperSizeX = Math.Round(PoperSizeX * (1 + extension), 0);
                    break;
            }
            PoperDisply(Rotate);
            
        }

        private void PictureFrameForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs for every way of closing, including the window's own close box.
            Mymainclass.PictureFrameForm = false;
        }

        private void OpenFileButton_Click(object sender, EventArgs e)
        {
            // File.Exists is false for an empty or missing path, so a cancelled dialog leaves both
            // the text box and the registry unchanged.
            string filePath = Mymainclass.GetFilePath("CAD文件|*.dwg;*.DWG");
            //打开文件对话框选择文件
            if (File.Exists(filePath))
            {
                FileTextBox.Text = filePath;
                // Written under the same key and value name that the constructor reads, so the
                // choice is restored the next time the form opens.
                Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Autodesk\\AutoCAD\\R19.1\\ACAD-D001:804\\Applications\\RenmeRo", "InsertDrawingFile", filePath);
            }
        }

        /// <summary>
        /// The import runs only at the moment the box becomes checked and uses the path shown at
        /// that moment; unchecking does nothing, and a later path change needs a fresh check.
        /// </summary>
        private void InsertCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if(InsertCheckBox.Checked)
            {
                string sourceFile = FileTextBox.Text;
                Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
                // The lock is released by hand after the transaction commits.
                Autodesk.AutoCAD.ApplicationServices.DocumentLock docLock =
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument();
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    BlockTools.ImportBlocksFromDwg(db, sourceFile);
                    tr.Commit();
                }
                docLock.Dispose();
            }
        }

        /// <summary>
        /// 绘制图签数据图层
        /// </summary>
        public void CreateLayers()
        {
            // Applies colors and descriptions to three data layers under a document lock, then
            // releases the lock.
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database acCurDb = doc.Database;
            //锁定文档
            Autodesk.AutoCAD.ApplicationServices.DocumentLock docLock =
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument();
            LayerTools.SetLayerColor(acCurDb, "XL-子项", 60, "子项号图层，用来存放图签的子项号");
            LayerTools.SetLayerColor(acCurDb, "XL-图名", 3, "图名图层，用来存放图签的图名");
            LayerTools.SetLayerColor(acCurDb, "XL-图号", 3, "图别图层，用来存放图签的图别号");
            docLock.Dispose();
        }

        /// <summary>
        /// 新建记录到拓展字典中
        /// </summary>
        /// <param name="id">存放字典的对象ID</param>
        /// <param name="regAppName">图框信息记录的名称为"print"</param>
        /// <param name="xRec">记录的图框信息包括：图框大小，是否旋转，图框比例（字符串）</param>
        public void AddExtDict(ObjectId id,string regAppName,Xrecord xRec)
        {
            // Uses its own transaction, so the xrecord is committed apart from the frame's
            // transaction; id must already be in the database.
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            using(Transaction t=db.TransactionManager.StartTransaction())
            {
                DBObject obj=t.GetObject(id, OpenMode.ForRead);
                // The object is opened for read, so an existing dictionary is reused and a new one
                // is made only when none exists.
                if (obj.ExtensionDictionary.IsNull)
                    {
                        // The object is open for read: it is upgraded to write only while the
                        // dictionary is created.
                        obj.UpgradeOpen();
                        //为实体创建一个空的拓展字典
                        obj.CreateExtensionDictionary();
                        obj.DowngradeOpen();
                    }
                //获取拓展字典
                DBDictionary xDic= (DBDictionary)t.GetObject(obj.ExtensionDictionary, OpenMode.ForWrite);

                // SetAt replaces any entry already stored under the same name, so calling it again
                // on one object keeps only the latest record.
                xDic.SetAt(regAppName, xRec);//将实体写入拓展字典
                // xRec must be a new object that is not yet in the database, because the
                // transaction now takes it over as newly created.
                t.AddNewlyCreatedDBObject(xRec, true);
                t.Commit();
            }
        }

    }
}
