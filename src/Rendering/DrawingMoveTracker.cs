/*
 * Watches chart drawings across calls and counts how often each one's anchor prices move by more
 * than half a tick. Track reads the first two anchor prices of every drawing and stores them on
 * first sight. On later calls it compares them with the stored prices, and when a move counts it
 * updates the counts, the largest move and the stored baseline. All state lives in a static
 * dictionary and counter behind one lock, so every chart passed to Track shares them, and the
 * query methods and Reset read or clear the same data. Errors from the chart or any drawing are
 * swallowed, so that drawing or call has no effect.
 */
using System;
using System.Collections.Generic;

namespace App.Rendering
{
    internal static class DrawingMoveTracker
    {
        /// <summary>Минимальное смещение (в тиках), которое считается перемещением рисунка.</summary>
        private const double MinMoveTicks = 0.5;
        /// <summary>
        /// Pruning is not attempted until more than this many drawings are tracked.
        /// </summary>
        private const int PruneThreshold = 100;

        /// <summary>
        /// Keyed by GetKey; entries persist across calls and charts until they are pruned or Reset
        /// is called.
        /// </summary>
        private static readonly Dictionary<string, TrackedState> Tracked = new();
        private static readonly object SyncRoot = new();
        /// <summary>
        /// Running total of counted moves across all drawings; pruning does not lower it, and only
        /// Reset clears it.
        /// </summary>
        private static int TotalMoves = 0;

        public static void Track(TradingPlatform.BusinessLayer.Chart.IChart chart, double tickSize)
        {
            // A non-positive tick size would make tick distances meaningless, so such calls do
            // nothing.
            if (chart == null || tickSize <= 0) return;
            try
            {
                var drawings = chart.Drawings;
                if (drawings == null) return;
                var all = drawings.GetAll(null);
                if (all == null) return;
                lock (SyncRoot)
                {
                    foreach (var drawing in all)
                    {
                        if (drawing == null) continue;
                        try
                        {
                            double firstPrice;
                            // A drawing whose first anchor can't be read is skipped. A missing
                            // second anchor falls back to the first price, so single-point
                            // drawings compare the same value twice.
                            try { firstPrice = drawing.GetPoint(0).Item2; }
                            catch { continue; }
                            double lastPrice = firstPrice;
                            try { lastPrice = drawing.GetPoint(1).Item2; } catch { }
                            string? key = GetKey(drawing);
                            if (string.IsNullOrEmpty(key)) continue;
                            // A first sighting only records the baseline and counts nothing.
                            if (!Tracked.TryGetValue(key, out var state))
                            {
                                Tracked[key] = new TrackedState
                                {
                                    FirstPrice = firstPrice,
                                    LastPrice = lastPrice,
                                    LastSeen = DateTime.UtcNow,
                                    MoveCount = 0,
                                    MaxMove = 0d
                                };
                                continue;
                            }
                            // Distances are in ticks against the stored prices, which are those
                            // of the last counted move, or of the first sighting. With tickSize
                            // 0.25, a shift of 0.25 is 1 tick and counts; a shift of 0.10 is 0.4
                            // tick and does not.
                            state.LastSeen = DateTime.UtcNow;
                            double firstMove = Math.Abs(firstPrice - state.FirstPrice) / tickSize;
                            double lastMove = Math.Abs(lastPrice - state.LastPrice) / tickSize;
                            double move = Math.Max(firstMove, lastMove);
                            // The threshold is strict, so a move of exactly 0.5 tick is ignored
                            // and the baseline stays. Small shifts therefore accumulate until
                            // together they exceed it.
                            if (move > MinMoveTicks)
                            {
                                state.MoveCount++;
                                if (move > state.MaxMove) state.MaxMove = move;
                                state.FirstPrice = firstPrice;
                                state.LastPrice = lastPrice;
                                TotalMoves++;
                            }
                            // TrackedState is a struct, so the changed copy must be written back
                            // or the update is lost.
                            Tracked[key] = state;
                        }
                        catch (Exception) { }
                    }
                    // Pruning runs only above 100 entries and drops those whose LastSeen is over
                    // 24 hours old. LastSeen is set each time a drawing is seen.
                    if (Tracked.Count > PruneThreshold)
                    {
                        var stale = new List<string>();
                        var cutoff = DateTime.UtcNow.AddHours(-24);
                        foreach (var kvp in Tracked)
                            if (kvp.Value.LastSeen < cutoff) stale.Add(kvp.Key);
                        foreach (var k in stale)
                            Tracked.Remove(k);
                    }
                }
            }
            catch (Exception) { }
        }

        private static string? GetKey(object? drawing)
        {
            try
            {
                // The key combines the type name with the drawing's hash code, so a drawing is
                // matched across calls only while its hash code stays the same.
                return drawing.GetType().Name + anb.apq.DE() + drawing.GetHashCode();
            }
            catch { return null; }
        }

        public static int GetTrackedCount() { lock (SyncRoot) return Tracked.Count; }

        public static int GetTotalMoves() { lock (SyncRoot) return TotalMoves; }

        public static (int MoveCount, double MaxMove, string DrawingKey) GetLargestMove()
        {
            lock (SyncRoot)
            {
                string key = anb.apq.G();
                int moveCount = 0;
                double maxMove = 0;
                foreach (var kvp in Tracked)
                {
                    // The strict comparison keeps the first entry found among equal maxima. If
                    // nothing ever moved, the result is zeros with the initial key.
                    if (kvp.Value.MaxMove > maxMove) { maxMove = kvp.Value.MaxMove; moveCount = kvp.Value.MoveCount; key = kvp.Key; }
                }
                return (moveCount, maxMove, key);
            }
        }

        public static void Reset()
        {
            lock (SyncRoot) { Tracked.Clear(); TotalMoves = 0; }
        }

        /// <summary>Возвращает цены якорей рисунков, которые хотя бы раз смещались.</summary>
        public static List<double> GetMovedPrices()
        {
            // Each drawing moved at least once contributes its latest first-anchor price. It also
            // contributes the second anchor price when that differs by more than 0.0001, so
            // single-point drawings give one value.
            var result = new List<double>();
            lock (SyncRoot)
            {
                foreach (var kvp in Tracked)
                {
                    // FirstPrice и LastPrice — цены двух якорей рисунка
                    if (kvp.Value.MoveCount > 0)
                    {
                        result.Add(kvp.Value.FirstPrice);
                        if (Math.Abs(kvp.Value.LastPrice - kvp.Value.FirstPrice) > 0.0001)
                        {
                            result.Add(kvp.Value.LastPrice);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Holds one drawing's baseline prices, its last sighting time, its counted moves and its
        /// largest move in ticks.
        /// </summary>
        private struct TrackedState
        {
            public double FirstPrice;
            public double LastPrice;
            public DateTime LastSeen;
            public int MoveCount;
            public double MaxMove;
        }
    }


}
