// Stand-in for the trading platform's chart API (the host program, which can't be had here):
// only what DrawingMoveTracker calls, plus a chart that holds drawings whose points a caller sets.
using System;
using System.Collections.Generic;

namespace TradingPlatform.BusinessLayer.Chart
{
    public interface IChart
    {
        DrawingCollection Drawings { get; }
    }

    public sealed class ChartView : IChart
    {
        public DrawingCollection Drawings { get; } = new DrawingCollection();
    }

    public sealed class DrawingCollection
    {
        private readonly List<Drawing> items = new List<Drawing>();

        public Drawing Add()
        {
            var drawing = new Drawing();
            items.Add(drawing);
            return drawing;
        }

        /// <summary>The drawings that pass the filter; a null filter gives all.</summary>
        public Drawing[] GetAll(Predicate<Drawing>? filter) => filter == null ? items.ToArray() : items.FindAll(filter).ToArray();
    }

    public sealed class Drawing
    {
        private (DateTime Time, double Price)[] points = Array.Empty<(DateTime, double)>();

        /// <summary>Throws IndexOutOfRangeException for a point the drawing lacks.</summary>
        public (DateTime Time, double Price) GetPoint(int index) => points[index];

        /// <summary>Moves the drawing: its points are replaced, as a drag does.</summary>
        public void SetPoints(params (DateTime Time, double Price)[] newPoints) => points = newPoints;
    }
}
