// Stands in for PascalABC.NET's GraphABC module: one window that shows an off-screen picture, drawn with System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace GraphABC
{
    /// <summary>
    /// Holds one bitmap that every drawing call paints into while holding sync, and a form that
    /// __InitModule__ runs on its own thread and that copies the bitmap onto itself when it paints;
    /// __InitModule__ returns only once the form is shown. Until then window is null, and calls
    /// that would reach the form skip it. Each drawing call refreshes the window through Invoke
    /// unless LockDrawing has been called; after that, only Redraw shows changes. Closing the
    /// window ends the process.
    /// </summary>
    public enum BrushStyleType { bsSolid, bsClear }

    public static class GraphABC
    {
        public static Color clMoneyGreen = Color.FromArgb(192, 220, 192), clRed = Color.Red, clGreen = Color.Green, clBlack = Color.Black;
        static readonly object sync = new object(); // the game thread draws while the window paints
        static Bitmap picture = new Bitmap(640, 480);
        static Form window;
        static bool locked;
        static Color penColor = Color.Black, brushColor = Color.White, fontColor = Color.Black;
        static BrushStyleType brushStyle = BrushStyleType.bsSolid;
        static string fontName = "Arial";
        static float fontSize = 10;

        public static void __InitModule__()
        {
            var shown = new ManualResetEvent(false);
            new Thread(() =>
            {
                window = new Form { Text = "GraphABC.NET", ClientSize = picture.Size };
                window.Paint += (s, e) => { lock (sync) e.Graphics.DrawImage(picture, 0, 0); };
                window.Shown += (s, e) => shown.Set();
                window.FormClosed += (s, e) => Environment.Exit(0);
                Application.Run(window);
            }).Start();
            shown.WaitOne();
        }

        static void Draw(Action<Graphics> paint)
        {
            lock (sync)
                using (var g = Graphics.FromImage(picture)) paint(g);
            if (!locked) Redraw();
        }

        public static void SetWindowSize(int w, int h)
        {
            lock (sync) picture = new Bitmap(w, h);
            if (window != null) window.Invoke((MethodInvoker)(() => window.ClientSize = picture.Size));
        }

        public static void SetWindowPos(int x, int y)
        {
            if (window != null) window.Invoke((MethodInvoker)(() => window.Location = new Point(x, y)));
        }

        public static void LockDrawing()
        {
            locked = true;
        }

        public static void Redraw()
        {
            if (window != null) window.Invoke((MethodInvoker)window.Refresh);
        }

        public static void ClearWindow(Color c)
        {
            Draw(g => g.Clear(c));
        }

        public static void FloodFill(int x, int y, Color c)
        {
            lock (sync)
            {
                int w = picture.Width;
                var data = picture.LockBits(new Rectangle(Point.Empty, picture.Size), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                var pixels = new int[w * picture.Height];
                Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                int old = pixels[y * w + x], fill = c.ToArgb();
                var todo = new Stack<int>();
                if (old != fill) todo.Push(y * w + x);
                while (todo.Count > 0)
                {
                    int p = todo.Pop();
                    if (pixels[p] != old) continue;
                    pixels[p] = fill;
                    if (p % w > 0) todo.Push(p - 1);
                    if (p % w < w - 1) todo.Push(p + 1);
                    if (p >= w) todo.Push(p - w);
                    if (p + w < pixels.Length) todo.Push(p + w);
                }
                Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
                picture.UnlockBits(data);
            }
            if (!locked) Redraw();
        }

        public static void SetFontSize(int size)
        {
            fontSize = size;
        }

        public static void SetFontName(string name)
        {
            fontName = name;
        }

        public static void SetFontColor(Color c)
        {
            fontColor = c;
        }

        public static void SetBrushStyle(BrushStyleType style)
        {
            brushStyle = style;
        }

        public static void SetBrushColor(Color c)
        {
            brushColor = c;
        }

        public static void SetPenColor(Color c)
        {
            penColor = c;
        }

        public static void TextOut(int x, int y, string s)
        {
            Draw(g =>
            {
                using (var font = new Font(fontName, fontSize))
                {
                    if (brushStyle == BrushStyleType.bsSolid)
                        using (var brush = new SolidBrush(brushColor)) g.FillRectangle(brush, new RectangleF(new PointF(x, y), g.MeasureString(s, font)));
                    using (var brush = new SolidBrush(fontColor)) g.DrawString(s, font, brush, x, y);
                }
            });
        }

        static void Figure(Action<Graphics, Brush> fill, Action<Graphics, Pen> outline)
        {
            Draw(g =>
            {
                if (brushStyle == BrushStyleType.bsSolid)
                    using (var brush = new SolidBrush(brushColor)) fill(g, brush);
                using (var pen = new Pen(penColor)) outline(g, pen);
            });
        }

        public static void Rectangle(int x1, int y1, int x2, int y2)
        {
            var r = new Rectangle(x1, y1, x2 - x1 - 1, y2 - y1 - 1);
            Figure((g, b) => g.FillRectangle(b, r), (g, p) => g.DrawRectangle(p, r));
        }

        public static void Circle(int x, int y, int r)
        {
            var box = new Rectangle(x - r, y - r, 2 * r, 2 * r);
            Figure((g, b) => g.FillEllipse(b, box), (g, p) => g.DrawEllipse(p, box));
        }
    }
}
