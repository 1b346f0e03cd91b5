/*
 * Checks ChartRenderer's layout and theming through the results it gives back: row rectangles,
 * column bounds, hit bounds, pixel colours, row counts, panel heights and price formats. Each test
 * paints into a fresh bitmap through the Draw helper, using a theme from NewTheme and rows from
 * NewRows. Several expected numbers are tied together: rows are 18 px tall, start at y 44 and are
 * inset 4 px on each side.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using App.Rendering;
using Xunit;

namespace App.Tests
{
    public class ChartRendererTests
    {
        /// <summary>
        /// Every font is the same object, so a check with Assert.Same proves that ApplyTheme left
        /// the font reference in place.
        /// </summary>
        private static ChartRenderer.ChartTheme NewTheme(int palette = 1)
        {
            var font = new Font(FontFamily.GenericSansSerif, 8f);
            var theme = new ChartRenderer.ChartTheme
            {
                HeaderFont = font, RowFont = font, TimeFont = font, PriceFont = font, CaptionFont = font,
                UpColor = Color.Green, DownColor = Color.Red
            };
            ChartRenderer.ApplyTheme(palette, theme);
            return theme;
        }

        private static List<ChartRenderer.ChartRow> NewRows(int count)
        {
            var rows = new List<ChartRenderer.ChartRow>();
            // Prices step by 0.25, which matches the tick Draw passes. AvgBuyPrice is NaN so a
            // missing value is painted too, and Direction cycles through -1, 0 and 1.
            for (int i = 0; i < count; i++)
                rows.Add(new ChartRenderer.ChartRow
                {
                    Time = new DateTime(2026, 12, 15, 9, 30, i, DateTimeKind.Utc), Price = 100 + i * 0.25, Volume = 10 + i,
                    BuyVolume = 6, SellVolume = 4, AvgBuyPrice = double.NaN, AvgSellPrice = 100, Direction = i % 3 - 1
                });
            return rows;
        }

        private static List<Rectangle> Draw(Bitmap bitmap, IList<ChartRenderer.ChartRow>? rows, ChartRenderer.ChartTheme theme,
            int firstRow = 0, int hoverRow = -1, int selectedRow = -1)
        {
            using var g = Graphics.FromImage(bitmap);
            // The null-forgiving operator lets a null list reach DrawRows on purpose. The tick is
            // always 0.25, the large value 12 and the caption "caption".
            return ChartRenderer.DrawRows(g, new Rectangle(0, 0, bitmap.Width, bitmap.Height), rows!, firstRow, hoverRow, selectedRow,
                0.25, 12, "caption", DateTime.Now, theme, null);
        }

        [Fact]
        public void DrawRows_returns_a_rectangle_for_each_visible_row()
        {
            using var bitmap = new Bitmap(330, 200);
            var rects = Draw(bitmap, NewRows(10), NewTheme());
            // A bitmap 330 px wide and 200 px high gives rows 322 px wide, since 330 − 2 × 4 =
            // 322. Seven rows fit, and row 6 starts at 44 + 6 × 18 = 152.
            Assert.Equal(7, rects.Count);
            Assert.Equal(new Rectangle(4, 44, 322, 18), rects[0]);
            Assert.Equal(new Rectangle(4, 44 + 6 * 18, 322, 18), rects[6]);
            // Fewer rows left after firstRow than fit.
            Assert.Equal(3, Draw(bitmap, NewRows(10), NewTheme(), firstRow: 7).Count);
        }

        [Fact]
        public void DrawRows_draws_no_rows_past_the_end_or_for_a_null_list()
        {
            using var bitmap = new Bitmap(330, 200);
            // With firstRow at the end of the list, nothing is left to paint.
            Assert.Empty(Draw(bitmap, NewRows(3), NewTheme(), firstRow: 3));
            Assert.Empty(Draw(bitmap, null, NewTheme()));
        }

        [Fact]
        public void DrawRows_adds_the_three_wide_columns_at_520_px()
        {
            var theme = NewTheme();
            // The same theme is reused, so ColumnBounds must be rebuilt on every draw: 4 columns
            // at 519 px and 7 at 520 px.
            using (var narrow = new Bitmap(519, 200)) Draw(narrow, NewRows(3), theme);
            Assert.Equal(4, theme.ColumnBounds.Length);
            using (var wide = new Bitmap(520, 200)) Draw(wide, NewRows(3), theme);
            Assert.Equal(7, theme.ColumnBounds.Length);
        }

        [Fact]
        public void DrawRows_clears_HitBounds_and_restores_the_graphics_settings()
        {
            var theme = NewTheme();
            theme.HitBounds = new Rectangle(1, 2, 3, 4);
            using var bitmap = new Bitmap(520, 200);
            using var g = Graphics.FromImage(bitmap);
            // Settings that differ from any DrawRows is likely to choose are set first, so the
            // checks below only pass if DrawRows puts them back.
            g.SmoothingMode = SmoothingMode.None;
            g.TextRenderingHint = TextRenderingHint.SingleBitPerPixel;
            ChartRenderer.DrawRows(g, new Rectangle(0, 0, 520, 200), NewRows(5), 0, 1, 2, 0.25, 12, null, DateTime.Now, theme, null);
            Assert.Equal(Rectangle.Empty, theme.HitBounds);
            Assert.Equal(SmoothingMode.None, g.SmoothingMode);
            Assert.Equal(TextRenderingHint.SingleBitPerPixel, g.TextRenderingHint);
        }

        [Fact]
        public void DrawRows_fills_a_selected_row_apart_from_a_hovered_and_a_plain_one()
        {
            using var bitmap = new Bitmap(330, 200);
            // Row 0 is selected, visible row 1 hovered, row 2 plain (even, so not striped).
            var rects = Draw(bitmap, NewRows(5), NewTheme(), hoverRow: 1, selectedRow: 0);
            // The pixel is sampled 6 px in and 1 px down, inside the row fill and away from its
            // left edge.
            Color Fill(int i) => bitmap.GetPixel(rects[i].X + 6, rects[i].Y + 1);
            Assert.NotEqual(Fill(0), Fill(1));
            Assert.NotEqual(Fill(0), Fill(2));
            Assert.NotEqual(Fill(1), Fill(2));
        }

        [Fact]
        public void ApplyTheme_sets_each_palette_background_and_keeps_fonts_and_up_down_colors()
        {
            var dark = NewTheme(1).BackgroundColor;
            var backgrounds = new HashSet<Color> { dark, NewTheme(2).BackgroundColor, NewTheme(3).BackgroundColor, NewTheme(4).BackgroundColor };
            // Palettes 1 to 4 each give a different background.
            Assert.Equal(4, backgrounds.Count);
            // Out-of-range palettes, 0 and 5, fall back to palette 1's background.
            Assert.Equal(dark, NewTheme(0).BackgroundColor);
            Assert.Equal(dark, NewTheme(5).BackgroundColor);

            var theme = NewTheme();
            Font font = theme.PriceFont;
            ChartRenderer.ApplyTheme(3, theme);
            Assert.Same(font, theme.PriceFont);
            Assert.Equal(Color.Green, theme.UpColor);
            Assert.Equal(Color.Red, theme.DownColor);
        }

        [Fact]
        public void Visible_row_count_and_panel_height_are_inverses()
        {
            Assert.Equal(7, ChartRenderer.GetVisibleRowCount(200));
            Assert.Equal(1, ChartRenderer.GetVisibleRowCount(0));
            // Seven rows end at 44 + 7 × 18 = 170, so a height of 190 leaves 20 px below the rows.
            // Feeding that height back into GetVisibleRowCount gives 7 again, and a height of 0
            // still reports one row.
            Assert.Equal(190, ChartRenderer.GetPanelHeight(7));
            Assert.Equal(7, ChartRenderer.GetVisibleRowCount(ChartRenderer.GetPanelHeight(7)));
        }

        [Fact]
        public void GetPriceFormat_picks_the_format_by_tick_size_threshold()
        {
            // The expected formats are compared as returned values only. A tick of 1 or more gives
            // aF, 0.1 to 0.25 gives ad, 0.01 gives sq, 0.001 gives aGw, and anything smaller, zero
            // or negative gives aGW.
            Assert.Equal(anb.apq.aF(), ChartRenderer.GetPriceFormat(1));
            Assert.Equal(anb.apq.ad(), ChartRenderer.GetPriceFormat(0.1));
            Assert.Equal(anb.apq.ad(), ChartRenderer.GetPriceFormat(0.25));
            Assert.Equal(anb.apq.sq(), ChartRenderer.GetPriceFormat(0.01));
            Assert.Equal(anb.apq.aGw(), ChartRenderer.GetPriceFormat(0.001));
            Assert.Equal(anb.apq.aGW(), ChartRenderer.GetPriceFormat(0.0009));
            Assert.Equal(anb.apq.aGW(), ChartRenderer.GetPriceFormat(0));
            Assert.Equal(anb.apq.aGW(), ChartRenderer.GetPriceFormat(-1));
        }
    }
}
