/*
 * Paints a scrollable table of trade rows with System.Drawing and sets the colours it uses.
 * ApplyTheme fills a ChartTheme's palette colours, but the caller must also supply fonts and the
 * up and down colours before DrawRows runs. DrawRows lays out columns from the panel width and
 * measured text, then draws the header, each visible row and a footer counter. Each row shows its
 * time, direction mark, price, optional buy/sell columns and a volume bar, followed by a scroll
 * thumb when rows overflow. It writes the caption column rectangles back into the theme and
 * returns the row rectangles, which a caller can use with GetVisibleRowCount and GetPanelHeight to
 * map mouse positions and size the panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;

namespace App.Rendering
{
    internal static class ChartRenderer
    {
        internal const int DefaultWidth = 330;
        /// <summary>
        /// Vertical layout constants shared by the two size helpers and DrawRows; the helpers and
        /// the drawing agree only because they all read these values.
        /// </summary>
        internal const int HeaderHeight = 26;
        internal const int RowHeight = 18;
        internal const int MinRowHeight = 18;
        internal const int BottomGap = 20;

        // Палитры таблицы
        internal static void ApplyTheme(int palette, ChartTheme theme)
        {
            // Palettes 2, 3 and 4 pick fixed colour sets, and any other number, including 0, 1 and
            // negatives, falls to the default set. Only seven colours are set here, so UpColor,
            // DownColor and all fonts keep whatever the theme already held.
            switch (palette)
            {
                case 2: // Light
                    theme.BackgroundColor = Color.FromArgb(250, 251, 253); theme.StripeColor = Color.FromArgb(10, 0, 20, 60);
                    theme.TextColor = Color.FromArgb(22, 27, 32); theme.MutedTextColor = Color.FromArgb(62, 73, 84); theme.DimTextColor = Color.FromArgb(104, 114, 124);
                    theme.AccentColor = Color.FromArgb(0, 119, 99); theme.GridColor = Color.FromArgb(150, 160, 172);
                    break;
                case 3: // Graphite
                    theme.BackgroundColor = Color.FromArgb(30, 37, 48); theme.StripeColor = Color.FromArgb(10, 255, 255, 255);
                    theme.TextColor = Color.FromArgb(226, 232, 240); theme.MutedTextColor = Color.FromArgb(160, 174, 192); theme.DimTextColor = Color.FromArgb(120, 134, 152);
                    theme.AccentColor = Color.FromArgb(129, 161, 255); theme.GridColor = Color.FromArgb(90, 104, 124);
                    break;
                case 4: // Terminal
                    theme.BackgroundColor = Color.FromArgb(4, 6, 8); theme.StripeColor = Color.FromArgb(12, 255, 200, 90);
                    theme.TextColor = Color.FromArgb(236, 236, 228); theme.MutedTextColor = Color.FromArgb(176, 176, 166); theme.DimTextColor = Color.FromArgb(120, 120, 112);
                    theme.AccentColor = Color.FromArgb(255, 176, 0); theme.GridColor = Color.FromArgb(70, 70, 64);
                    break;
                default: // Dark
                    theme.BackgroundColor = Color.FromArgb(20, 26, 34); theme.StripeColor = Color.FromArgb(9, 255, 255, 255);
                    theme.TextColor = Color.FromArgb(222, 230, 240); theme.MutedTextColor = Color.FromArgb(150, 168, 186); theme.DimTextColor = Color.FromArgb(130, 140, 152);
                    theme.AccentColor = Color.FromArgb(120, 200, 235); theme.GridColor = Color.FromArgb(112, 132, 152);
                    break;
            }
        }

        /// <summary>
        /// Counts the rows that fit below the header, the column-caption row and the bottom gap,
        /// with a minimum of one. Example: height 200 gives (200 - 26 - 18 - 20) / 18 = 136 / 18 =
        /// 7 by integer division.
        /// </summary>
        internal static int GetVisibleRowCount(int height) => Math.Max(1, (height - HeaderHeight - RowHeight - BottomGap) / RowHeight);
        /// <summary>
        /// Inverse of the row count: 7 rows give 26 + 18 + 126 + 20 = 190, and
        /// GetVisibleRowCount(190) returns 7 again. Zero or negative rows are treated as one.
        /// </summary>
        internal static int GetPanelHeight(int rows) => HeaderHeight + RowHeight + Math.Max(1, rows) * RowHeight + BottomGap;

        /// <summary>
        /// Отрисовка таблицы сделок: заголовок, строки с временем, направлением, ценой,
        /// дельтой покупок/продаж и полосой объёма, итог и полоса прокрутки.
        /// Возвращает прямоугольники отрисованных строк.
        /// </summary>
        internal static List<Rectangle> DrawRows(Graphics g, Rectangle bounds, IList<ChartRow> rows,
            int firstRow, int hoverRow, int selectedRow, double tickSize, int largeVolume, string? caption, DateTime now, ChartTheme theme,
            Action<Graphics, Rectangle>? paintBackground)
        {
            // visible is the number of rows actually drawn. Capacity limits it, and it shrinks
            // near the end of the list, e.g. capacity 7, total 50 and firstRow 46 give min(7, 4) =
            // 4; it is zero when firstRow is at or past the end.
            int total = rows != null ? rows.Count : 0;
            int capacity = GetVisibleRowCount(bounds.Height);
            int visible = Math.Max(0, Math.Min(capacity, total - firstRow));
            var rowRects = new List<Rectangle>(visible);

            // A supplied callback replaces the plain background fill entirely, so it must cover
            // bounds itself.
            if (paintBackground != null) paintBackground(g, bounds);
            else
            {
                using var backgroundBrush = new SolidBrush(theme.BackgroundColor);
                g.FillRectangle(backgroundBrush, bounds);
            }

            CultureInfo inv = CultureInfo.InvariantCulture;
            int left = bounds.X, top = bounds.Y, width = bounds.Width;

            // Smoothing and the text hint belong to the caller's Graphics, so they are saved here
            // and restored at the end. Smoothing is also switched on and restored around each
            // volume bar.
            var oldSmoothing = g.SmoothingMode;
            var oldHint = g.TextRenderingHint;
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            {
                using var textBrush = new SolidBrush(theme.TextColor);
                using var mutedBrush = new SolidBrush(theme.MutedTextColor);
                using var dimBrush = new SolidBrush(theme.DimTextColor);
                using var upBrush = new SolidBrush(theme.UpColor);
                using var downBrush = new SolidBrush(theme.DownColor);
                using var gridPen = new Pen(Color.FromArgb(80, theme.GridColor), 1f);

                int textLeft = left + 10, textRight = bounds.Right - 10;
                g.DrawString(anb.apq.aGn(), theme.HeaderFont, textBrush, textLeft, top + 6);
                // The measured width of the header title places the optional caption just to its
                // right.
                float titleWidth = g.MeasureString(anb.apq.aGn(), theme.HeaderFont).Width;
                if (!string.IsNullOrEmpty(caption)) g.DrawString(caption, theme.RowFont, dimBrush, textLeft + titleWidth + 2f, top + 7.5f);

                // HitBounds is cleared on every draw and is not set again below.
                theme.HitBounds = Rectangle.Empty;
                int headerY = top + HeaderHeight, timeX = textLeft + 4, sideX = left + 112, priceX = left + 194, volumeX = textRight - 4;
                // If a sample time string in TimeFont plus a 14 px gap runs past the direction
                // column's default x, the direction and price columns shift right by the overlap.
                // The columns derived later from priceX move with them, so wide fonts don't
                // overprint the time.
                int shift = timeX + (int)Math.Ceiling(g.MeasureString(anb.apq.aGO(), theme.TimeFont).Width) + 14 - sideX;
                if (shift > 0) { sideX += shift; priceX += shift; }

                int barReserve = 52;
                // At 520 px or more the table adds delta, average buy and average sell price
                // columns, and the volume bar then starts after the last of them instead of after
                // the price column.
                bool wide = width >= 520;
                int deltaX = priceX + 54, buyPriceX = deltaX + 52, sellPriceX = buyPriceX + 48;
                // barRight leaves 52 px plus 6 px before volumeX for the right-aligned volume
                // text.
                int barLeft = (wide ? sellPriceX : priceX) + 16, barRight = volumeX - barReserve - 6;

                g.DrawString(anb.apq.aGo(), theme.CaptionFont, dimBrush, timeX, headerY + 3);
                g.DrawString(anb.apq.aGP(), theme.CaptionFont, dimBrush, sideX - 6, headerY + 3);
                DrawRightAligned(g, anb.apq.aGp(), theme.CaptionFont, dimBrush, priceX, headerY + 3);
                if (wide)
                {
                    DrawRightAligned(g, anb.apq.aGQ(), theme.CaptionFont, dimBrush, deltaX, headerY + 3);
                    DrawRightAligned(g, anb.apq.aGq(), theme.CaptionFont, dimBrush, buyPriceX, headerY + 3);
                    DrawRightAligned(g, anb.apq.aGR(), theme.CaptionFont, dimBrush, sellPriceX, headerY + 3);
                }
                DrawRightAligned(g, anb.apq.aGr(), theme.CaptionFont, dimBrush, volumeX, headerY + 3);

                // Column rectangles sit on the caption row and are stored in the theme in a fixed
                // order: time, direction, price and volume. When the table is wide, delta, buy
                // price and sell price follow.
                var columns = new List<Rectangle>
                {
                    new Rectangle(timeX - 4, headerY, sideX - 12 - timeX, RowHeight),
                    new Rectangle(sideX - 10, headerY, 36, RowHeight),
                    new Rectangle(priceX - 46, headerY, 50, RowHeight),
                    new Rectangle(volumeX - 40, headerY, 44, RowHeight)
                };
                if (wide)
                {
                    columns.Add(new Rectangle(deltaX - 30, headerY, 34, RowHeight));
                    columns.Add(new Rectangle(buyPriceX - 40, headerY, 44, RowHeight));
                    columns.Add(new Rectangle(sellPriceX - 36, headerY, 40, RowHeight));
                }
                theme.ColumnBounds = columns.ToArray();

                g.DrawLine(gridPen, left + 6, headerY + RowHeight - 1, bounds.Right - 6, headerY + RowHeight - 1);

                double maxVolume = 0;
                // The maximum is taken over all rows, not only the visible ones, so bar lengths
                // stay the same while scrolling.
                for (int i = 0; i < total; i++) { if (rows![i].Volume > maxVolume) maxVolume = rows[i].Volume; }
                string priceFormat = GetPriceFormat(tickSize);
                int rowsTop = headerY + RowHeight;

                // With nothing to show, a message is centred in the first row slot.
                if (visible == 0)
                {
                    SizeF emptySize = g.MeasureString(anb.apq.aGS(), theme.RowFont);
                    g.DrawString(anb.apq.aGS(), theme.RowFont, dimBrush, left + (width - emptySize.Width) / 2f, rowsTop + (RowHeight - emptySize.Height) / 2f);
                }

                for (int i = 0; i < visible; i++)
                {
                    int index = firstRow + i;
                    ChartRow row = rows![index];
                    var rowRect = new Rectangle(left + 4, rowsTop + i * RowHeight, width - 8, RowHeight);
                    SolidBrush sideBrush = row.Direction > 0 ? upBrush : row.Direction < 0 ? downBrush : dimBrush;
                    Color sideColor = row.Direction > 0 ? theme.UpColor : row.Direction < 0 ? theme.DownColor : theme.DimTextColor;

                    // Selection is matched against the absolute row index and hover against the
                    // position within the visible rows. Selection takes priority over hover, and
                    // hover over the odd-row stripe.
                    if (index == selectedRow)
                    {
                        using var selectedBrush = new SolidBrush(Color.FromArgb(60, theme.AccentColor));
                        g.FillRectangle(selectedBrush, rowRect);
                    }
                    else if (i == hoverRow)
                    {
                        using var hoverBrush = new SolidBrush(Color.FromArgb(28, theme.AccentColor));
                        g.FillRectangle(hoverBrush, rowRect);
                    }
                    else if ((i & 1) == 1)
                    {
                        using var stripeBrush = new SolidBrush(theme.StripeColor);
                        g.FillRectangle(stripeBrush, rowRect);
                    }
                    // A 3 px strip at the row's left edge shows the direction colour.
                    g.FillRectangle(sideBrush, rowRect.X, rowRect.Y + 2, 3, 14);

                    DateTime localTime = row.Time.ToLocalTime();
                    // A day change is detected against the preceding row in the list even when
                    // that row is scrolled out of view. The dotted separator is drawn only between
                    // two visible rows.
                    bool newDay = index > 0 && rows[index - 1].Time.ToLocalTime().Date != localTime.Date;
                    if (newDay && i > 0)
                    {
                        using var dayPen = new Pen(Color.FromArgb(130, theme.AccentColor), 1f) { DashStyle = DashStyle.Dot };
                        g.DrawLine(dayPen, rowRect.X + 6, rowRect.Y, rowRect.Right, rowRect.Y);
                    }

                    float textY = rowRect.Y + (RowHeight - theme.TimeFont.Height) / 2f + 0.5f;
                    bool today = localTime.Date == now.Date;
                    // Rows from today, and rows after the first visible one that continue the same
                    // day, use the short time format. The first visible row and each row starting
                    // a new day use the longer format with its date part upper-cased, unless they
                    // are dated today.
                    if (today || i > 0 && !newDay)
                        g.DrawString(localTime.ToString(anb.apq.aGs(), inv), theme.TimeFont, today ? mutedBrush : dimBrush, timeX, textY);
                    else
                        g.DrawString(localTime.ToString(anb.apq.aGT(), inv).ToUpperInvariant() + anb.apq.dF() + localTime.ToString(anb.apq.ei(), inv),
                            theme.TimeFont, dimBrush, timeX, textY);

                    // The arrow is centred on sideX + 2 using the width of the up-arrow glyph,
                    // whatever the direction.
                    SizeF arrowSize = g.MeasureString(anb.apq.OS(), theme.PriceFont);
                    g.DrawString(row.Direction > 0 ? anb.apq.OS() : row.Direction < 0 ? anb.apq.MX() : anb.apq.aGt(),
                        theme.PriceFont, sideBrush, sideX + 2 - arrowSize.Width / 2f, textY);
                    DrawRightAligned(g, row.Price.ToString(priceFormat, inv), theme.PriceFont, textBrush, priceX, textY);

                    if (wide)
                    {
                        double sideTotal = row.BuyVolume + row.SellVolume;
                        if (sideTotal > 0)
                        {
                            // Delta is the buy share minus the sell share in percent, e.g. buy 30
                            // and sell 10 give (30 - 10) * 100 / 40 = 50. Positive values get
                            // their own prefix and colour, and rows with no buy or sell volume
                            // show a placeholder.
                            double delta = (row.BuyVolume - row.SellVolume) * 100d / sideTotal;
                            DrawRightAligned(g, (delta > 0 ? anb.apq.Fr() : anb.apq.G()) + Math.Round(delta).ToString(inv), theme.TimeFont,
                                delta > 0 ? upBrush : delta < 0 ? downBrush : mutedBrush, deltaX, textY);
                        }
                        else DrawRightAligned(g, anb.apq.aGt(), theme.TimeFont, dimBrush, deltaX, textY);
                        // NaN average prices are drawn as a dimmed placeholder; other values are
                        // rounded to whole numbers before formatting.
                        DrawRightAligned(g, double.IsNaN(row.AvgBuyPrice) ? anb.apq.aGt() : Math.Round(row.AvgBuyPrice).ToString(inv) + anb.apq.mi(),
                            theme.TimeFont, double.IsNaN(row.AvgBuyPrice) ? dimBrush : mutedBrush, buyPriceX, textY);
                        DrawRightAligned(g, double.IsNaN(row.AvgSellPrice) ? anb.apq.aGt() : Math.Round(row.AvgSellPrice).ToString(inv) + anb.apq.mi(),
                            theme.TimeFont, double.IsNaN(row.AvgSellPrice) ? dimBrush : mutedBrush, sellPriceX, textY);
                    }

                    // A row counts as large at twice the threshold or more, e.g. largeVolume 100
                    // needs volume 200, and a zero or negative largeVolume turns this off. Large
                    // rows get an opaque bar and the price font for their volume text.
                    bool large = largeVolume > 0 && row.Volume >= largeVolume * 2d;
                    // Bars are skipped when no row has positive volume or when the bar span is
                    // under 24 px.
                    if (maxVolume > 0 && !(barRight - barLeft < 24))
                    {
                        float barMid = rowRect.Y + 9f, barHeight = 6f, radius = 1.5f;
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        using (var trackBrush = new SolidBrush(Color.FromArgb(16, theme.TextColor)))
                        using (var track = CreateRoundedRect(new RectangleF(barLeft, barMid - barHeight / 2f, barRight - barLeft, barHeight), radius))
                        {
                            g.FillPath(trackBrush, track);
                        }
                        // Bar width scales with volume against the maximum and never drops below 3
                        // px: span 200, volume 50 and maximum 200 give 50 px.
                        float barWidth = Math.Max(3f, (float)((barRight - barLeft) * Math.Min(1d, row.Volume / maxVolume)));
                        int alpha = large ? 255 : 205;
                        double split = row.BuyVolume + row.SellVolume;
                        using (var bar = CreateRoundedRect(new RectangleF(barLeft, barMid - barHeight / 2f, barWidth, barHeight), radius))
                        {
                            // When both sides have volume, the bar is split. The clip is narrowed
                            // to the rounded shape, the buy part is filled in the up colour from
                            // the left and the rest in the down colour, then the previous clip is
                            // restored. Example: a 50 px bar with buy 30 and sell 10 gets a 37.5
                            // px buy part.
                            if (split > 0 && row.BuyVolume > 0 && row.SellVolume > 0)
                            {
                                float buyWidth = (float)(barWidth * row.BuyVolume / split);
                                using Region oldClip = g.Clip;
                                g.SetClip(bar, CombineMode.Intersect);
                                using (var buyBrush = new SolidBrush(Color.FromArgb(alpha, theme.UpColor)))
                                {
                                    g.FillRectangle(buyBrush, barLeft, barMid - barHeight / 2f, buyWidth, barHeight);
                                }
                                using (var sellBrush = new SolidBrush(Color.FromArgb(alpha, theme.DownColor)))
                                {
                                    g.FillRectangle(sellBrush, barLeft + buyWidth, barMid - barHeight / 2f, barWidth - buyWidth, barHeight);
                                }
                                // The background-coloured divider is drawn only when both parts
                                // are wider than 2 px.
                                if (buyWidth > 2f && barWidth - buyWidth > 2f)
                                {
                                    using var separatorPen = new Pen(theme.BackgroundColor, 1f);
                                    g.DrawLine(separatorPen, barLeft + buyWidth, barMid - barHeight / 2f, barLeft + buyWidth, barMid + barHeight / 2f);
                                }
                                g.Clip = oldClip;
                            }
                            else
                            {
                                // One-sided volume fills the whole bar with the row's direction
                                // colour.
                                using var fillBrush = new SolidBrush(Color.FromArgb(alpha, sideColor));
                                g.FillPath(fillBrush, bar);
                            }
                        }
                        g.SmoothingMode = oldSmoothing;
                    }

                    DrawRightAligned(g, Math.Round(row.Volume).ToString(anb.apq.aGU(), inv), large ? theme.PriceFont : theme.TimeFont,
                        large ? textBrush : mutedBrush, volumeX, textY);
                    // Rectangles are added in visible order, so entry i of the result is row
                    // firstRow + i.
                    rowRects.Add(rowRect);
                }

                // The footer sits below at least one row slot, so the empty-state message keeps
                // its space.
                int footerY = rowsTop + Math.Max(1, visible) * RowHeight;
                g.DrawLine(gridPen, left + 6, footerY, bounds.Right - 6, footerY);
                if (total > 0) g.DrawString(anb.apq.aGu(), theme.CaptionFont, dimBrush, textLeft, footerY + 5);
                if (total > 0)
                {
                    // When not all rows fit, the counter shows the visible range and the total,
                    // e.g. firstRow 10, visible 7 and total 50 give 11, 17 and 50. Otherwise it
                    // shows the total with a suffix that differs for exactly one row.
                    string counter = total > capacity
                        ? (firstRow + 1).ToString() + anb.apq.aGt() + (firstRow + visible).ToString() + anb.apq.aGv() + total.ToString(anb.apq.aGU(), inv)
                        : total.ToString(anb.apq.aGU(), inv) + (total == 1 ? anb.apq.aGV() : anb.apq.mt());
                    DrawRightAligned(g, counter, theme.CaptionFont, dimBrush, textRight, footerY + 5);
                }

                if (total > capacity)
                {
                    float trackTop = rowsTop + 2;
                    float trackHeight = visible * RowHeight - 4;
                    // The thumb is proportional to the visible share with a 14 px floor, and its
                    // offset follows firstRow over the scrollable range. Example: visible 7 and
                    // total 50 give a 122 px track and a thumb of about 17.1 px, and firstRow 43
                    // puts the thumb at the bottom.
                    float thumbHeight = Math.Max(14f, trackHeight * visible / total);
                    float thumbTop = trackTop + (trackHeight - thumbHeight) * firstRow / Math.Max(1, total - visible);
                    using (var trackBrush = new SolidBrush(Color.FromArgb(30, theme.TextColor)))
                    {
                        g.FillRectangle(trackBrush, bounds.Right - 5, trackTop, 2f, trackHeight);
                    }
                    using (var thumbBrush = new SolidBrush(Color.FromArgb(160, theme.AccentColor)))
                    {
                        g.FillRectangle(thumbBrush, bounds.Right - 5, thumbTop, 2f, thumbHeight);
                    }
                }
            }
            g.SmoothingMode = oldSmoothing;
            g.TextRenderingHint = oldHint;
            return rowRects;
        }

        /// <summary>
        /// Picks a price format from the tick size using thresholds 1, 0.1, 0.01 and 0.001. A tick
        /// of 0.25 takes the second branch and 0.005 the fourth, while anything below 0.001,
        /// including zero or negative, takes the last.
        /// </summary>
        internal static string GetPriceFormat(double tickSize) =>
            tickSize >= 1d ? anb.apq.aF()
            : tickSize >= 0.1 ? anb.apq.ad()
            : tickSize >= 0.01 ? anb.apq.sq()
            : tickSize >= 0.001 ? anb.apq.aGw()
            : anb.apq.aGW();

        /// <summary>
        /// GenericTypographic is used for both measuring and drawing, so the text's right edge
        /// lands at right without the default padding.
        /// </summary>
        private static void DrawRightAligned(Graphics g, string text, Font font, Brush brush, float right, float y)
        {
            SizeF size = g.MeasureString(text, font, PointF.Empty, StringFormat.GenericTypographic);
            g.DrawString(text, font, brush, right - size.Width, y, StringFormat.GenericTypographic);
        }

        /// <summary>
        /// Builds a closed rounded rectangle from four quarter arcs, clockwise from the top-left
        /// corner. Each corner spans twice the radius, which for the 1.5 radius used above equals
        /// the 3 px minimum bar width.
        /// </summary>
        private static GraphicsPath CreateRoundedRect(RectangleF rect, float radius)
        {
            var path = new GraphicsPath();
            float diameter = radius * 2f;
            path.AddArc(rect.X, rect.Y, diameter, diameter, 180f, 90f);
            path.AddArc(rect.Right - diameter, rect.Y, diameter, diameter, 270f, 90f);
            path.AddArc(rect.Right - diameter, rect.Bottom - diameter, diameter, diameter, 0f, 90f);
            path.AddArc(rect.X, rect.Bottom - diameter, diameter, diameter, 90f, 90f);
            path.CloseFigure();
            return path;
        }

        internal static readonly string[] Headers = { anb.apq.aGX(), anb.apq.aGx(), anb.apq.aGY(), anb.apq.aGy(), anb.apq.aGZ() };

        /// <summary>
        /// Fonts and the up and down colours come from the caller, and the other colours from
        /// ApplyTheme; DrawRows writes HitBounds and ColumnBounds as output.
        /// </summary>
        internal sealed class ChartTheme
        {
            public Font HeaderFont;
            public Font RowFont;
            public Font TimeFont;
            public Font PriceFont;
            public Font CaptionFont;
            public Color BackgroundColor;
            public Color StripeColor;
            public Color TextColor;
            public Color MutedTextColor;
            public Color DimTextColor;
            public Color AccentColor;
            public Color GridColor;
            public Color UpColor;
            public Color DownColor;
            public Rectangle HitBounds;
            public Rectangle[] ColumnBounds = new Rectangle[0];
        }

        /// <summary>
        /// The sign of Direction picks the brush and arrow: positive uses the up colour, negative
        /// the down colour and zero the dim text colour. NaN in either average price means no value
        /// to show.
        /// </summary>
        internal struct ChartRow
        {
            public DateTime Time;
            public double Price;
            public double Volume;
            public double BuyVolume;
            public double SellVolume;
            public double AvgBuyPrice;
            public double AvgSellPrice;
            public int Direction;
        }
    }
}
