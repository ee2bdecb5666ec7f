/*
 * Plain data holder for one text annotation: optional anchor and drawing points, text position,
 * text, colours, alignment, and a variance flag with its own text array. It has no behaviour.
 */
namespace Pelvitix.PellaRel.Application.Core.Controls
{
    public class Annotation
    {
        public Microsoft.Maui.Graphics.PointF? Point { get; set; }
        public Microsoft.Maui.Graphics.PointF? DrawPoint { get; set; }
        public AnnotationTextPosition Position { get; set; }
        public string Text { get; set; }
        public Microsoft.Maui.Graphics.Color TextColor { get; set; }
        public Microsoft.Maui.Graphics.Color BackgroundColor { get; set; }
        public Microsoft.Maui.Graphics.HorizontalAlignment TextAlignment { get; set; }
        public bool IsVariance { get; set; }
        public string[] VarienceTextArray { get; set; }
    }
}
