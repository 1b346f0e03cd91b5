/*
 * Tests DrawingMoveTracker by setting drawing points on a ChartView and calling Track again and
 * again. The first Track only records each drawing's anchor prices. Later calls count a move when
 * an anchor shifts by more than half a tick, then keep the new prices for the next comparison.
 */
using System;
using System.Linq;
using App.Rendering;
using TradingPlatform.BusinessLayer.Chart;
using Xunit;

namespace App.Tests
{
    // DrawingMoveTracker keeps static state, so all its tests stay in this one class and Reset first.
    public class DrawingMoveTrackerTests
    {
        /// <summary>
        /// Points differ only in price, so one fixed time serves for all of them.
        /// </summary>
        private static readonly DateTime At = new DateTime(2026, 12, 15, 9, 30, 0, DateTimeKind.Utc);

        /// <summary>
        /// xUnit makes a new instance for each test, so Reset runs before every test.
        /// </summary>
        public DrawingMoveTrackerTests() => DrawingMoveTracker.Reset();

        private static Drawing Add(ChartView chart, params double[] prices)
        {
            var drawing = chart.Drawings.Add();
            Move(drawing, prices);
            return drawing;
        }

        private static void Move(Drawing drawing, params double[] prices) => drawing.SetPoints(prices.Select(p => (At, p)).ToArray());

        [Fact]
        public void Track_counts_a_move_of_more_than_half_a_tick_from_the_stored_prices()
        {
            var chart = new ChartView();
            var line = Add(chart, 100, 110);
            DrawingMoveTracker.Track(chart, 0.25);
            Assert.Equal(1, DrawingMoveTracker.GetTrackedCount());
            Assert.Equal(0, DrawingMoveTracker.GetTotalMoves());

            // With a tick of 0.25, half a tick is 0.125. A shift of 0.10 counts no move, while the
            // shift of 0.25 below does.
            Move(line, 100.10, 110);
            DrawingMoveTracker.Track(chart, 0.25);
            Assert.Equal(0, DrawingMoveTracker.GetTotalMoves());

            Move(line, 100, 110.25);
            DrawingMoveTracker.Track(chart, 0.25);
            Assert.Equal(1, DrawingMoveTracker.GetTotalMoves());

            // Left in place after the move, it counts no more moves.
            DrawingMoveTracker.Track(chart, 0.25);
            Assert.Equal(1, DrawingMoveTracker.GetTotalMoves());
            Assert.Equal(new[] { 100d, 110.25d }, DrawingMoveTracker.GetMovedPrices());
        }

        [Fact]
        public void Track_does_nothing_for_a_null_chart_or_a_tick_of_zero_or_less()
        {
            var chart = new ChartView();
            Add(chart, 100);
            // Passing null! avoids the nullable warning, so a real null reaches Track.
            DrawingMoveTracker.Track(null!, 0.25);
            DrawingMoveTracker.Track(chart, 0);
            DrawingMoveTracker.Track(chart, -0.25);
            Assert.Equal(0, DrawingMoveTracker.GetTrackedCount());
        }

        [Fact]
        public void Track_skips_a_drawing_without_points_and_uses_a_single_point_for_both_anchors()
        {
            var chart = new ChartView();
            Add(chart);
            var level = Add(chart, 100);
            DrawingMoveTracker.Track(chart, 0.25);
            Assert.Equal(1, DrawingMoveTracker.GetTrackedCount());

            Move(level, 101);
            DrawingMoveTracker.Track(chart, 0.25);
            Assert.Equal(1, DrawingMoveTracker.GetTotalMoves());
            // Both anchors hold the same price, so it is listed once.
            Assert.Equal(new[] { 101d }, DrawingMoveTracker.GetMovedPrices());
        }

        [Fact]
        public void GetLargestMove_picks_the_largest_and_Reset_clears_all()
        {
            var chart = new ChartView();
            var small = Add(chart, 100);
            var large = Add(chart, 200);
            // The first Track records 100 and 200 with a tick of 1. Next, small moves 1 tick and
            // large moves 3, then large moves back 1 tick. That gives large 2 moves with a largest
            // move of 3, and 3 moves in total.
            DrawingMoveTracker.Track(chart, 1);
            Move(small, 101);
            Move(large, 203);
            DrawingMoveTracker.Track(chart, 1);
            Move(large, 202);
            DrawingMoveTracker.Track(chart, 1);

            var largest = DrawingMoveTracker.GetLargestMove();
            Assert.Equal(3d, largest.MaxMove);
            Assert.Equal(2, largest.MoveCount);
            // The key ends with the drawing's hash code, which ties it to one drawing object.
            Assert.EndsWith(large.GetHashCode().ToString(), largest.DrawingKey);

            DrawingMoveTracker.Reset();
            Assert.Equal(0, DrawingMoveTracker.GetTrackedCount());
            Assert.Equal(0, DrawingMoveTracker.GetTotalMoves());
            Assert.Empty(DrawingMoveTracker.GetMovedPrices());
        }
    }
}
