/*
 * Small working replacement for the WriteableBitmapEx calls the Kline plug-in makes (no package
 * serves that library here): BitmapFactory.New and the drawing extensions, written from their
 * callers. Each call writes premultiplied BGRA pixels into the bitmap's back buffer, clipped to
 * the bitmap, and marks the bitmap changed.
 */
namespace System.Windows.Media.Imaging
{
    public static class BitmapFactory
    {
        public static WriteableBitmap New(int pixelWidth, int pixelHeight)
        {
            return new WriteableBitmap(Math.Max(pixelWidth, 1), Math.Max(pixelHeight, 1), 96, 96, PixelFormats.Pbgra32, null);
        }
    }

    public static unsafe class WriteableBitmapExtensions
    {
        /// <summary>Makes every pixel transparent.</summary>
        public static void Clear(this WriteableBitmap bmp)
        {
            Paint(bmp, () => new Span<int>((void*)bmp.BackBuffer, bmp.BackBufferStride / 4 * bmp.PixelHeight).Clear());
        }

        public static void DrawLine(this WriteableBitmap bmp, int x1, int y1, int x2, int y2, Color color)
        {
            DrawLineDDA(bmp, x1, y1, x2, y2, color);
        }

        /// <summary>Steps along the longer axis one pixel at a time, both ends included.</summary>
        public static void DrawLineDDA(this WriteableBitmap bmp, int x1, int y1, int x2, int y2, Color color)
        {
            int pixel = ToPixel(color);
            int steps = Math.Max(Math.Abs(x2 - x1), Math.Abs(y2 - y1));
            Paint(bmp, () =>
            {
                for (int i = 0; i <= steps; i++)
                {
                    double t = steps == 0 ? 0 : (double)i / steps;
                    SetPixel(bmp, (int)Math.Round(x1 + (x2 - x1) * t), (int)Math.Round(y1 + (y2 - y1) * t), pixel);
                }
            });
        }

        /// <summary>Outlines the rectangle between the two corners, both included.</summary>
        public static void DrawRectangle(this WriteableBitmap bmp, int x1, int y1, int x2, int y2, Color color)
        {
            DrawLineDDA(bmp, x1, y1, x2, y1, color);
            DrawLineDDA(bmp, x1, y2, x2, y2, color);
            DrawLineDDA(bmp, x1, y1, x1, y2, color);
            DrawLineDDA(bmp, x2, y1, x2, y2, color);
        }

        /// <summary>Fills the rectangle between the two corners, both included.</summary>
        public static void FillRectangle(this WriteableBitmap bmp, int x1, int y1, int x2, int y2, Color color)
        {
            int pixel = ToPixel(color);
            Paint(bmp, () =>
            {
                for (int y = Math.Min(y1, y2); y <= Math.Max(y1, y2); y++)
                {
                    for (int x = Math.Min(x1, x2); x <= Math.Max(x1, x2); x++)
                    {
                        SetPixel(bmp, x, y, pixel);
                    }
                }
            });
        }

        /// <summary>Outlines the ellipse with centre (xc, yc) and radii xr and yr.</summary>
        public static void DrawEllipseCentered(this WriteableBitmap bmp, int xc, int yc, int xr, int yr, Color color)
        {
            int pixel = ToPixel(color);
            int points = 4 * (Math.Abs(xr) + Math.Abs(yr)) + 8;
            Paint(bmp, () =>
            {
                for (int i = 0; i < points; i++)
                {
                    double angle = 2 * Math.PI * i / points;
                    SetPixel(bmp, (int)Math.Round(xc + xr * Math.Cos(angle)), (int)Math.Round(yc + yr * Math.Sin(angle)), pixel);
                }
            });
        }

        private static void Paint(WriteableBitmap bmp, Action draw)
        {
            bmp.Lock();
            try
            {
                draw();
            }
            finally
            {
                bmp.AddDirtyRect(new Int32Rect(0, 0, bmp.PixelWidth, bmp.PixelHeight));
                bmp.Unlock();
            }
        }

        private static void SetPixel(WriteableBitmap bmp, int x, int y, int pixel)
        {
            if (x >= 0 && y >= 0 && x < bmp.PixelWidth && y < bmp.PixelHeight)
            {
                *((int*)bmp.BackBuffer + y * (bmp.BackBufferStride / 4) + x) = pixel;
            }
        }

        private static int ToPixel(Color color)
        {
            int a = color.A;
            return (a << 24) | (color.R * a / 255 << 16) | (color.G * a / 255 << 8) | (color.B * a / 255);
        }
    }
}
