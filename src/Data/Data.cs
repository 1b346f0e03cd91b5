/*
 * Declares the data holders passed between the program's parts: price, trade, quote and session
 * records, a cache of trades and quotes, and state objects for charts, sessions, series, layers
 * and labels. Every member is a public field, and each class has a parameterless constructor, so
 * callers fill objects directly and nothing checks values on assignment. RecordCache is the only
 * type with behaviour: it can empty itself or drop records older than a cutoff from its lists.
 * Several classes start numeric fields at NaN, indices at -1 and times at DateTime.MinValue rather
 * than at zero, so readers must test against those starting values.
 */
using System;
using System.Collections.Generic;

namespace App.Data
{
    public sealed class PriceSample
    {
        public DateTime Time;
        public bool IsFinal;
        public double Volume;
        public int TradeCount;
        public double High;
        public double Open;
        public double Close;
        public PriceSample()
        {
        }
    }
    public sealed class TradeRecord
    {
        public DateTime Time;
        public double Price;
        public double Size;
        public int Direction;
        public bool IsAggressive;
        public TradeRecord()
        {
        }
    }

    public sealed class QuoteRecord
    {
        public DateTime Time;
        public double BidPrice;
        public double BidSize;
        public double AskPrice;
        public double AskSize;
        public double High;
        public double HighSize;
        public double Low;
        public double LowSize;
        public double Last;
        public double LastSize;
        public double VwapPrice;
        public double VwapSize;
        public double Range;
        public QuoteRecord()
        {
        }
    }
    /// <summary>
    /// Holds trades and quotes in two lists plus first and last record times. The lists are
    /// readonly only as references, so callers add to them directly. Nothing here updates the two
    /// time fields when records are added or removed.
    /// </summary>
    public sealed class RecordCache
    {
        /// <summary>
        /// Empties both lists and sets both times back to DateTime.MinValue, the value a new cache
        /// starts with, so a cleared cache matches a freshly built one.
        /// </summary>
        public void Clear()
        {
            Trades.Clear();
            Quotes.Clear();
            FirstRecordTime = DateTime.MinValue;
            LastRecordTime = DateTime.MinValue;
        }
        public void RemoveTradesBefore(DateTime cutoff)
        {
            // The predicate removes null entries as well as trades with Time strictly earlier than
            // cutoff, so a trade stamped exactly at cutoff stays. The Count check only skips the
            // call on an empty list, and FirstRecordTime is not moved forward.
            if (Trades.Count > 0) Trades.RemoveAll(trade => trade == null || trade.Time < cutoff);
        }
        public void RemoveQuotesBefore(DateTime cutoff)
        {
            // Same rule for quotes: nulls and quotes before the cutoff are removed, and those at
            // the cutoff stay.
            if (Quotes.Count > 0) Quotes.RemoveAll(quote => quote == null || quote.Time < cutoff);
        }
        /// <summary>
        /// These initial capacities only reserve space; the lists still grow past 4096 and 2048
        /// entries.
        /// </summary>
        public readonly List<TradeRecord> Trades = new List<TradeRecord>(4096);
        public readonly List<QuoteRecord> Quotes = new List<QuoteRecord>(2048);
        public DateTime FirstRecordTime;
        public DateTime LastRecordTime;
        public RecordCache()
        {
        }
    }
    public sealed class SessionRecord
    {
        public DateTime Time;
        public int Sequence;
        public double Price;
        public double Volume;
        public int Flags;
        public double Strength;
        public string Note;
        public SessionRecord()
        {
        }
    }
    internal sealed class LabelInfo
    {
        public DateTime Time;
        public string Title = string.Empty;
        public string Subtitle = string.Empty;
        public LineStyle Style = LineStyle.A;
        public string Tooltip = string.Empty;
        public LabelInfo()
        {
        }
    }
    /// <summary>
    /// Double fields start at NaN rather than 0, so a value never computed is distinguishable from
    /// a real zero, and arithmetic on it gives NaN instead of a plausible number.
    /// </summary>
    internal sealed class IndicatorValues
    {
        public DateTime Time;
        public double Macd = double.NaN;
        public bool IsValid;
        public double Signal = double.NaN;
        public bool IsRising;
        public double Histogram = double.NaN;
        public bool IsSignal;
        public double Upper = double.NaN;
        public int Period;
        public int Shift;
        public int Lookback;
        public double Middle = double.NaN;
        public bool IsHidden;
        public double Lower = double.NaN;
        public bool IsLocked;
        public IndicatorValues()
        {
        }
    }
    internal sealed class SessionState
    {
        /// <summary>
        /// Dedicated lock object; being readonly, every code path that locks this state locks the
        /// same instance.
        /// </summary>
        public readonly object SyncLock = new object();
        public readonly Dictionary<int, Position> Positions = new();
        public readonly List<Plot> PrimarySeries = new();
        public readonly List<Plot> SecondarySeries = new();
        public readonly Dictionary<global::B.I, Marker> MarkerByPlot = new();
        public readonly List<Marker> Markers = new();
        /// <summary>
        /// The array has three slots that start as null, so each Panel must be assigned before use.
        /// </summary>
        public readonly Panel[] Panels = new Panel[3];
        public int ZoomLevel = 1;
        public ChartSettings Settings = new() { egw = global::B.J.A };
        public int Revision;
        public int ActiveIndex;
        public SessionState()
        {
        }
    }
    internal sealed class ChartState
    {
        public global::B.W DefaultStyle;
        public DateTime LastUpdate = DateTime.MinValue;
        public readonly List<global::B.u> Quotes = new();
        public readonly SortedDictionary<DateTime, global::B.V> RecordsByTime = new();
        public readonly List<global::B.v> SessionRecords = new();
        /// <summary>
        /// The four index fields start at -1, which no list position can be, so a non-negative
        /// value shows one was assigned.
        /// </summary>
        public int FirstIndex = -1;
        public int LastIndex = -1;
        public int StartIndex = -1;
        public int EndIndex = -1;
        public string Symbol = string.Empty;
        public string Timeframe = string.Empty;
        public DateTime RangeStart = DateTime.MinValue;
        public DateTime RangeEnd = DateTime.MinValue;
        /// <summary>
        /// Min and max price start at NaN. A comparison such as x &lt; MinPrice is false against
        /// NaN, so range-finding code has to seed these from a first value rather than compare into
        /// them.
        /// </summary>
        public double MinPrice = double.NaN;
        public double MaxPrice = double.NaN;
        public global::B.W HeaderStyle;
        public DateTime LastTradeTime = DateTime.MinValue;
        public string Account = string.Empty;
        public DateTime ExpiryTime = DateTime.MinValue;
        public DateTime SettleTime = DateTime.MinValue;
        public string TitleText = anb.apq.Gq();
        public string Comment = string.Empty;
        public string Currency = anb.apq.Cd();
        public string Exchange = anb.apq.Gq();
        public string Venue = anb.apq.DO();
        public string Broker = anb.apq.ip();
        public string Portfolio = anb.apq.IY();
        public string Strategy = anb.apq.Iz();
        public global::B.W RowStyle;
        public global::B.W AlertStyle;
        public readonly List<LabelInfo> Labels = new();
        public readonly List<IndicatorValues> IndicatorSeries = new();
        public int Width;
        public int Height;
        public int LeftMargin;
        public int RightMargin;
        public int TopMargin;
        public int BottomMargin;
        public int MaxRows;
        public bool ShowGrid;
        public double Zoom;
        public int SelectedRow;
        public string FooterText = string.Empty;
        public string NoteText = string.Empty;
        public DateTime ModifiedTime = DateTime.MinValue;
        public int HoveredRow;
        public bool ShowVolume;
        public bool ShowLabels;
        public bool ShowTotals;
        public bool ShowScale;
        public bool ShowLegend;
        public bool ShowMarkers;
        public bool ShowHeader;
        public bool ShowFooter;
        public bool IsDirty;
        public int ActivePanel;
        public ChartState()
        {
        }
    }
    internal sealed class TimeframeInfo
    {
        /// <summary>
        /// The three labels are created once per instance, with text from calls made at
        /// construction, and are readonly, so the references cannot be replaced afterwards.
        /// </summary>
        public readonly TextLabel MinuteLabel = new(anb.apq.aGM());
        public readonly TextLabel HourLabel = new(anb.apq.aGm());
        public readonly TextLabel DayLabel = new(anb.apq.aGN());
        public int Index = -1;
        public DateTime StartTime = DateTime.MinValue;
        public TimeframeInfo()
        {
        }
    }
    internal sealed class SeriesState
    {
        public Position Position;
        /// <summary>
        /// Id, Order and Priority start at -1 while counts and totals start at 0, so a fresh
        /// SeriesState carries no valid identifier.
        /// </summary>
        public int Id = -1;
        public string Name = string.Empty;
        public DateTime CreatedAt = DateTime.MinValue;
        public DateTime UpdatedAt = DateTime.MinValue;
        public string Description = string.Empty;
        public int Count;
        public int Sequence;
        public double Total;
        public int Order = -1;
        public string Category = string.Empty;
        public bool IsOpen;
        public int Level;
        public string Tag = string.Empty;
        public double Peak;
        public DateTime ExpiresAt = DateTime.MinValue;
        public bool IsFrozen;
        public int Priority = -1;
        public string Source = string.Empty;
        public double MinValue;
        public double MaxValue;
        public SeriesState()
        {
        }
    }
    internal sealed class LayerState
    {
        public ChartFrame Frame;
        /// <summary>
        /// Layers are visible until a caller turns IsVisible off; ZOrder starts at 0, and Frame and
        /// Background keep their type defaults.
        /// </summary>
        public bool IsVisible = true;
        public int ZOrder;
        public FillStyle Background;
        public LayerState()
        {
        }
    }
}
