// Stand-in for AutoCAD's plot API (DatabaseServices plot settings, PlottingServices): the engine writes
// one PDF page per plotted window, sized by the window and the custom print scale, through iTextSharp.
// Nothing is drawn on the page: AutoCAD's renderer is not rebuilt here.
using System;
using System.IO;
using Autodesk.AutoCAD.PlottingServices;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum PlotType { Display, Extents, Limits, View, Window, Layout }

    public enum PlotRotation { Degrees000, Degrees090, Degrees180, Degrees270 }

    public class CustomScale
    {
        public CustomScale(double numerator, double denominator) { Numerator = numerator; Denominator = denominator; }
        public double Numerator { get; }
        public double Denominator { get; }
    }

    /// <summary>Only model space is plotted here.</summary>
    public class LayoutManager
    {
        public static LayoutManager Current { get; } = new LayoutManager();
        public string CurrentLayout => "Model";
        public ObjectId GetLayoutId(string name) => ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database.CurrentSpaceId;
    }

    public class PlotSettings : DBObject
    {
        public PlotSettings(bool modelType) { }
        internal string Device;
        internal Extents2d Window;
        internal PlotType Type;
        internal CustomScale Scale = new CustomScale(1, 1);
        internal PlotRotation Rotation;
    }

    public class PlotSettingsValidator
    {
        public static PlotSettingsValidator Current { get; } = new PlotSettingsValidator();
        /// <summary>
        /// The mediaName argument is ignored in this stub, unlike AutoCAD, where it sets the paper;
        /// here the page size comes only from the plot window and the custom scale.
        /// </summary>
        public void SetPlotConfigurationName(PlotSettings plotSet, string plotDeviceName, string mediaName) => plotSet.Device = plotDeviceName;
        public void SetPlotWindowArea(PlotSettings plotSet, Extents2d window) => plotSet.Window = window;
        public void SetPlotType(PlotSettings plotSet, PlotType plotType) => plotSet.Type = plotType;
        /// <summary>
        /// The flag is ignored in this stub, unlike AutoCAD, where it chooses between a standard
        /// scale and the custom print scale; here the custom scale always sizes the page.
        /// </summary>
        public void SetUseStandardScale(PlotSettings plotSet, bool useStandard) { }
        public void SetCustomPrintScale(PlotSettings plotSet, CustomScale scale) => plotSet.Scale = scale;
        public void SetPlotRotation(PlotSettings plotSet, PlotRotation rotationType) => plotSet.Rotation = rotationType;
    }
}

namespace Autodesk.AutoCAD.PlottingServices
{
    using Autodesk.AutoCAD.DatabaseServices;

    public class PlotInfo
    {
        public ObjectId Layout { get; set; }
        public PlotSettings OverrideSettings { get; set; }
        public PlotSettings ValidatedSettings { get; internal set; }
    }

    public class PlotInfoValidator
    {
        /// <summary>Only window plots to the PDF device are known here.</summary>
        public void Validate(PlotInfo info)
        {
            if (info.OverrideSettings.Type != PlotType.Window || !"DWG To PDF.pc3".Equals(info.OverrideSettings.Device, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("eInvalidPlotInfo");
            info.ValidatedSettings = info.OverrideSettings;
        }
    }

    public class PlotPageInfo { }

    public static class PlotFactory
    {
        public static PlotEngine CreatePublishEngine() => new PlotEngine();
    }

    public class PlotEngine : IDisposable
    {
        Document document;
        PdfWriter writer;

        public void BeginPlot(object plotProgressDialog, object parameters) { }

        public void BeginDocument(PlotInfo plotInfo, string documentName, object parameters, int copies, bool plotToFile, string fileName)
        {
            document = new Document();
            writer = PdfWriter.GetInstance(document, new FileStream(fileName, FileMode.Create));
        }

        /// <summary>The page is the window in drawing units times the custom scale, in mm; turned a quarter, its sides swap.</summary>
        public void BeginPage(PlotPageInfo pageInfo, PlotInfo plotInfo, bool lastPage, object parameters)
        {
            PlotSettings settings = plotInfo.ValidatedSettings;
            double mm = settings.Scale.Numerator / settings.Scale.Denominator * 72 / 25.4;
            float width = (float)((settings.Window.MaxPoint.X - settings.Window.MinPoint.X) * mm);
            float height = (float)((settings.Window.MaxPoint.Y - settings.Window.MinPoint.Y) * mm);
            bool turned = settings.Rotation == PlotRotation.Degrees090 || settings.Rotation == PlotRotation.Degrees270;
            document.SetPageSize(turned ? new Rectangle(height, width) : new Rectangle(width, height));
            if (document.IsOpen()) document.NewPage();
            else document.Open();
            writer.PageEmpty = false;
        }

        /// <summary>
        /// BeginGenerateGraphics and EndGenerateGraphics do nothing in this stub, while AutoCAD's
        /// engine renders the drawing onto the page between them, so each PDF page here stays
        /// blank.
        /// </summary>
        public void BeginGenerateGraphics(object parameters) { }
        public void EndGenerateGraphics(object parameters) { }
        public void EndPage(object parameters) { }
        public void EndDocument(object parameters) => document.Close();
        public void EndPlot(object parameters) { }
        public void Dispose() { }
    }
}
