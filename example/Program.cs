/*
 * Command-line driver that plays the host around the plug-in code, picking one of three modes from
 * the first argument. "tape" reads chart rows from a CSV file, builds a theme, has ChartRenderer
 * paint them into a bitmap, prints layout figures and saves the bitmap as PNG. "drawings" feeds a
 * ChartView, one line at a time, to DrawingMoveTracker and prints its running counts. "trim" loads
 * trade and quote records into a RecordCache, drops those before a cutoff and prints what is left.
 * Each mode returns 0, and bad arguments print usage and return 2.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using App.Data;
using App.Rendering;
using TradingPlatform.BusinessLayer.Chart;

// Plays the host's part: hands the plug-in a Graphics to paint into, or a chart whose drawings it tracks.
CultureInfo inv = CultureInfo.InvariantCulture;
// RoundtripKind keeps the kind a timestamp states, so a time ending in Z parses as UTC rather than
// being shifted to local time.
DateTime ParseTime(string text) => DateTime.Parse(text, inv, DateTimeStyles.RoundtripKind);
// An empty field becomes NaN instead of throwing, so a blank CSV column such as a missing average
// price still parses.
double ParseNumber(string text) => text.Length == 0 ? double.NaN : double.Parse(text, inv);
// All three modes use this, so blank or whitespace-only lines are skipped everywhere.
IEnumerable<string> Lines(string path) => File.ReadLines(path).Where(line => line.Trim().Length > 0);

// A missing mode or too few arguments falls through to the usage text.
switch (args.Length > 0 ? args[0] : "")
{
    case "tape" when args.Length >= 3:
    {
        var options = new Dictionary<string, string>();
        // Options after the output path come in name/value pairs with their dashes stripped, so
        // "--width 640" becomes key "width". A trailing name with no value is dropped by the i + 1
        // bound, and a repeated name keeps its last value.
        for (int i = 3; i + 1 < args.Length; i += 2) options[args[i].TrimStart('-')] = args[i + 1];
        // A value that is not an integer makes int.Parse throw, which ends the program.
        int Option(string name, int fallback) => options.TryGetValue(name, out var value) ? int.Parse(value, inv) : fallback;

        // Skip(1) drops the header line. Fields are time, price, volume, buy volume, sell volume,
        // average buy, average sell and direction, and a line with fewer than eight fields throws.
        var rows = Lines(args[1]).Skip(1).Select(line =>
        {
            string[] f = line.Split(',');
            return new ChartRenderer.ChartRow
            {
                Time = ParseTime(f[0]), Price = ParseNumber(f[1]), Volume = ParseNumber(f[2]),
                BuyVolume = ParseNumber(f[3]), SellVolume = ParseNumber(f[4]),
                AvgBuyPrice = ParseNumber(f[5]), AvgSellPrice = ParseNumber(f[6]), Direction = int.Parse(f[7], inv)
            };
        }).ToList();

        var theme = new ChartRenderer.ChartTheme
        {
            HeaderFont = new Font("DejaVu Sans", 10f, FontStyle.Bold), RowFont = new Font("DejaVu Sans", 8f),
            TimeFont = new Font("DejaVu Sans", 8f), PriceFont = new Font("DejaVu Sans", 8f, FontStyle.Bold),
            CaptionFont = new Font("DejaVu Sans", 7f), UpColor = Color.FromArgb(38, 166, 91), DownColor = Color.FromArgb(234, 57, 67)
        };
        // The fonts and up/down colours set above are kept, because ApplyTheme only sets the
        // palette's other colours; the tests show palettes outside 1–4 fall back to palette 1.
        ChartRenderer.ApplyTheme(Option("palette", 0), theme);

        // By default the height fits every row; for seven rows GetPanelHeight gives 190.
        int width = Option("width", ChartRenderer.DefaultWidth), height = Option("height", ChartRenderer.GetPanelHeight(rows.Count));
        double tick = options.TryGetValue("tick", out var tickText) ? double.Parse(tickText, inv) : 0.01;
        using var bitmap = new Bitmap(width, height);
        using (var g = Graphics.FromImage(bitmap))
        {
            // A hover or selected index of -1 marks no row, and the caption is null when not
            // given. The list returned holds one rectangle per row actually painted.
            var drawn = ChartRenderer.DrawRows(g, new Rectangle(0, 0, width, height), rows, Option("first", 0), Option("hover", -1),
                Option("selected", -1), tick, Option("large", 0), options.GetValueOrDefault("caption"), DateTime.Now, theme, null);
            Console.WriteLine($"rows drawn: {drawn.Count}, visible rows: {ChartRenderer.GetVisibleRowCount(height)}, " +
                $"price format: {ChartRenderer.GetPriceFormat(tick)}, columns: {theme.ColumnBounds.Length}");
        }
        bitmap.Save(args[2], ImageFormat.Png);
        return 0;
    }
    case "drawings" when args.Length >= 3:
    {
        double tick = double.Parse(args[2], inv);
        var chart = new ChartView();
        var byName = new Dictionary<string, Drawing>();
        // Each line is one snapshot of named drawings, written as name=price,price. A name seen
        // before reuses its drawing, so its points can move between lines, and a bare name clears
        // its points. Every point gets the current UTC time, so only the prices vary.
        foreach (string line in Lines(args[1]))
        {
            foreach (string item in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = item.Split('=');
                if (!byName.TryGetValue(parts[0], out var drawing)) byName[parts[0]] = drawing = chart.Drawings.Add();
                drawing.SetPoints(parts.Length < 2 ? Array.Empty<(DateTime, double)>()
                    : parts[1].Split(',').Select(price => (DateTime.UtcNow, double.Parse(price, inv))).ToArray());
            }
            // The tracker's state is static, so counts add up across lines.
            DrawingMoveTracker.Track(chart, tick);
            var largest = DrawingMoveTracker.GetLargestMove();
            Console.WriteLine($"tracked: {DrawingMoveTracker.GetTrackedCount()}, moves: {DrawingMoveTracker.GetTotalMoves()}, " +
                $"largest: {largest.MaxMove.ToString(inv)} ticks ({largest.MoveCount} moves)");
        }
        Console.WriteLine("moved prices: " + string.Join(" ", DrawingMoveTracker.GetMovedPrices().Select(price => price.ToString(inv))));
        return 0;
    }
    case "trim" when args.Length >= 3:
    {
        // Lines are tagged "trade" or "quote", other tags are skipped, and there is no header line
        // to skip.
        var cache = new RecordCache();
        foreach (string line in Lines(args[1]))
        {
            string[] f = line.Split(',');
            if (f[0] == "trade")
                cache.Trades.Add(new TradeRecord { Time = ParseTime(f[1]), Price = ParseNumber(f[2]), Size = ParseNumber(f[3]), Direction = int.Parse(f[4], inv) });
            else if (f[0] == "quote")
                cache.Quotes.Add(new QuoteRecord { Time = ParseTime(f[1]), BidPrice = ParseNumber(f[2]), AskPrice = ParseNumber(f[3]) });
        }
        // Both lists are cut at the same time; the tests show records exactly at the cutoff are
        // kept.
        cache.RemoveTradesBefore(ParseTime(args[2]));
        cache.RemoveQuotesBefore(ParseTime(args[2]));
        Console.WriteLine($"trades kept: {cache.Trades.Count} ({string.Join(" ", cache.Trades.Select(t => t.Time.ToString("o", inv)))})");
        Console.WriteLine($"quotes kept: {cache.Quotes.Count} ({string.Join(" ", cache.Quotes.Select(q => q.Time.ToString("o", inv)))})");
        return 0;
    }
    default:
        Console.Error.WriteLine("usage: tape ROWS.csv OUT.png [--palette N] [--width W] [--height H] [--first F] [--hover H] [--selected S] [--tick T] [--large V] [--caption TEXT]");
        Console.Error.WriteLine("       drawings LOOKS.txt TICK");
        Console.Error.WriteLine("       trim RECORDS.csv CUTOFF");
        return 2;
}
