/*
 * Draws a semi-transparent pause sign in the middle of the plot area, but only while a model run
 * is paused. The constructor subscribes to ModelRunEvent and builds the image once. Each event
 * sets the paused flag from the event's message and asks the plot to redraw, so Render runs again.
 * Render draws the base image only while the flag is set.
 */
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Properties;
using OxyPlot;
using OxyPlot.Annotations;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Norvetor.ModelCreator.Chart
{
    internal class OxyPlotPauseImageAnnotation : ImageAnnotation
    {
        private readonly IEventRegistry eventRegistry;
        private bool isPaused;

        public OxyPlotPauseImageAnnotation(IEventRegistry eventRegistry)
        {
            this.eventRegistry = eventRegistry;
            SubscribeToEvents();
            CreateImage();
        }

        private void ModelRunEventHandler(ModelRunEvent e)
        {
            isPaused = false;
            // Only the pause caption, compared case-insensitively, sets the flag; any other
            // message clears it.
            if (Strings.RunModelPauseCaption.Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                isPaused = true;
            }

            // Before the annotation is added to a plot, PlotModel is null, so only the flag
            // changes; false redraws without updating the data.
            PlotModel?.InvalidatePlot(false);
        }

        private void SubscribeToEvents()
        {
            eventRegistry.RegisterEventConsumer<ModelRunEvent>(ModelRunEventHandler);
        }

        public override void Render(IRenderContext rc)
        {
            if (isPaused)
            {
                base.Render(rc);
            }
        }

        private static OxyImage GetOxyImageFromPng()
        {
            // The resource bitmap is re-encoded as PNG bytes because OxyImage is built from an
            // encoded image stream.
            using var bitmap = new Bitmap(Resources.PauseSign);
            using Stream stream = new MemoryStream();
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            // Rewinds to the start, since Save leaves the position at the end and OxyImage would
            // read nothing.
            stream.Position = 0;
            return new OxyImage(stream);
        }

        private void CreateImage()
        {
            Opacity = 0.6;
            ImageSource = GetOxyImageFromPng();
            Interpolate = false;
            // Both coordinates at 0.5 with centre alignment put the image's middle at the plot
            // area's centre, and its width is 20% of the plot area.
            X = new PlotLength(0.5, PlotLengthUnit.RelativeToPlotArea);
            Y = new PlotLength(0.5, PlotLengthUnit.RelativeToPlotArea);
            Width = new PlotLength(0.2, PlotLengthUnit.RelativeToPlotArea);
            HorizontalAlignment = OxyPlot.HorizontalAlignment.Center;
            VerticalAlignment = OxyPlot.VerticalAlignment.Middle;
        }
    }
}
