/*
 * Tests RecordCache's pruning and clearing of its trade and quote lists. Records are built with
 * only the field each check needs, which is Time.
 */
using System;
using System.Linq;
using App.Data;
using Xunit;

namespace App.Tests
{
    public class RecordCacheTests
    {
        private static readonly DateTime Cutoff = new DateTime(2026, 12, 15, 9, 31, 0, DateTimeKind.Utc);

        [Fact]
        public void Remove_before_keeps_records_at_the_cutoff_and_drops_older_ones_and_nulls()
        {
            var cache = new RecordCache();
            // Records one minute before, exactly at and one minute after the cutoff, so both sides
            // of the boundary are checked.
            foreach (int minutes in new[] { -1, 0, 1 })
            {
                cache.Trades.Add(new TradeRecord { Time = Cutoff.AddMinutes(minutes) });
                cache.Quotes.Add(new QuoteRecord { Time = Cutoff.AddMinutes(minutes) });
            }
            // Null entries are added so the test can show that pruning removes them along with old
            // records.
            cache.Trades.Add(null!);
            cache.Quotes.Add(null!);

            cache.RemoveTradesBefore(Cutoff);
            cache.RemoveQuotesBefore(Cutoff);

            Assert.Equal(new[] { Cutoff, Cutoff.AddMinutes(1) }, cache.Trades.Select(t => t.Time));
            Assert.Equal(new[] { Cutoff, Cutoff.AddMinutes(1) }, cache.Quotes.Select(q => q.Time));
        }

        [Fact]
        public void Clear_empties_both_lists_and_resets_both_times()
        {
            // Both times are set away from their defaults, so the test can see that Clear puts
            // them back to DateTime.MinValue.
            var cache = new RecordCache { FirstRecordTime = Cutoff, LastRecordTime = Cutoff };
            cache.Trades.Add(new TradeRecord { Time = Cutoff });
            cache.Quotes.Add(new QuoteRecord { Time = Cutoff });

            cache.Clear();

            Assert.Empty(cache.Trades);
            Assert.Empty(cache.Quotes);
            Assert.Equal(DateTime.MinValue, cache.FirstRecordTime);
            Assert.Equal(DateTime.MinValue, cache.LastRecordTime);
        }
    }
}
