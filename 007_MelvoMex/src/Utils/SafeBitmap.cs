#region Using

using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

#endregion



namespace MelvoMex.Utils
{
    /// <summary>
    /// Holds a Bitmap together with a GDI handle made from it, and frees both in Dispose.
    /// </summary>
    public sealed class SafeBitmap
    {
        #region Фиксированные константы

        /// <summary>
        /// Максимальный размер изображения по оси X.
        /// </summary>
        public const int MAX_BITMAP_X_SIZE = 30000;

        /// <summary>
        /// Максимальный размер изображения по оси Y.
        /// </summary>
        public const int MAX_BITMAP_Y_SIZE = 30000;

        /// <summary>
        /// Размер изображения по умолчанию по оси X.
        /// </summary>
        public const int DEFAULT_BITMAP_X_SIZE = 1;

        /// <summary>
        /// Размер изображения по умолчанию по оси Y.
        /// </summary>
        public const int DEFAULT_BITMAP_Y_SIZE = 1;

        #endregion

        #region Приватные поля

        /// <summary>
        /// Картинка.
        /// </summary>
        private Bitmap m_bitmap;

        /// <summary>
        /// Дескриптор картинки.
        /// </summary>
        private IntPtr m_hBitmap = IntPtr.Zero;

        /// <summary>
        /// Идет ли создание картинки по умолчанию после ошибки.
        /// </summary>
        private bool m_inDefaultFallback;

        #endregion

        #region WinAPI

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор.
        /// </summary>
        public SafeBitmap()
        {
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="bitmap">Картинка.</param>
        public SafeBitmap(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        #endregion

        #region Приватные методы

        /// <summary>
        /// Обновляет дескриптор картинки.
        /// </summary>
        private void UpdateHBitmap()
        {
            // GetHbitmap creates a new GDI object each time; the previous handle is deleted
            // here, and Dispose frees the current one.
            if (m_hBitmap != IntPtr.Zero)
            {
                DeleteObject(m_hBitmap);
            }

            m_hBitmap = m_bitmap != null ? m_bitmap.GetHbitmap() : IntPtr.Zero;
        }

        #endregion

        #region Публичные методы

        /// <summary>
        /// Создает графический объект для картинки.
        /// </summary>
        /// <returns></returns>
        public Graphics MakeGraphics()
        {
            return m_bitmap != null ? Graphics.FromImage(Bitmap) : null;
        }

        /// <summary>
        /// Удаляет дескриптор картинки.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (m_bitmap != null)
                {
                    m_bitmap.Dispose();
                }

                // ToInt32 is used for the handle check; on a 64-bit process a handle beyond the
                // Int32 range would overflow.
                if (m_hBitmap.ToInt32() != 0)
                {
                    DeleteObject(m_hBitmap);
                }

                m_bitmap = null;
                m_hBitmap = IntPtr.Zero;
            }
            catch (System.Exception exception)
            {
                Trace.WriteLine(exception.ToString());
            }
        }

        /// <summary>
        /// Создает картинку в памяти заразр заданного цвета.
        /// </summary>
        public void CreateBitmap(Size size, Color color)
        {
            CreateBitmap(size, color, null);
        }

        /// <summary>
        /// Создает картинку в памяти заразр заданного цвета.
        /// </summary>
        public void CreateBitmap(Size size, Color color, Graphics graphics)
        {
            try
            {
                int sizeWidth = size.Width;
                int sizeHeigth = size.Height;

                // Sizes outside 1..30000 fall back to 1, so a 0x500 request yields a 1x500 bitmap.
                if (sizeWidth <= 0 || sizeWidth > MAX_BITMAP_X_SIZE)
                {
                    sizeWidth = DEFAULT_BITMAP_X_SIZE;
                }

                if (sizeHeigth <= 0 || sizeHeigth > MAX_BITMAP_Y_SIZE)
                {
                    sizeHeigth = DEFAULT_BITMAP_Y_SIZE;
                }

                Bitmap bitmap;
                // A bitmap of the same size is reused and only cleared, avoiding a new allocation.
                if (m_bitmap != null && m_bitmap.Size.Width == sizeWidth && m_bitmap.Size.Height == sizeHeigth)
                {
                    bitmap = m_bitmap;
                }
                else
                {
                    // With a Graphics given, the new bitmap takes its resolution from that
                    // Graphics.
                    bitmap = graphics != null
                        ? new Bitmap(sizeWidth, sizeHeigth, graphics)
                        : new Bitmap(sizeWidth, sizeHeigth);
                }

                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(color);
                }

                // The setter returns early for the same instance, so a reused bitmap is neither
                // disposed nor recoloured by transparency.
                Bitmap = bitmap;

                if (m_hBitmap != IntPtr.Zero)
                {
                    UpdateHBitmap();
                }
            }
            catch (Exception)
            {
                // On any failure a 1x1 transparent bitmap is made instead; if that fails too,
                // nothing more is tried.
                if (!m_inDefaultFallback)
                {
                    m_inDefaultFallback = true;
                    try
                    {
                        CreateDefaultBitmap(graphics);
                    }
                    finally
                    {
                        m_inDefaultFallback = false;
                    }
                }
            }
        }

        /// <summary>
        /// Создает полностью прозрачную картинку в памяти.
        /// </summary>
        /// <param name="size">Размер картинки</param>
        public void CreateTransparentBitmap(Size size)
        {
            CreateBitmap(size, Color.Transparent);
        }

        /// <summary>
        /// Создает полностью прозрачную картинку в памяти.
        /// </summary>
        /// <param name="size">Размер картинки</param>
        /// <param name="graphics">Графика, определяющая свойства картинки</param>
        public void CreateTransparentBitmap(Size size, Graphics graphics)
        {
            CreateBitmap(size, Color.Transparent, graphics);
        }

        /// <summary>
        /// Создает полностью прозрачную картинку в памяти по умолчанию.
        /// </summary>
        public void CreateDefaultBitmap()
        {
            CreateDefaultBitmap(null);
        }

        /// <summary>
        /// Создает полностью прозрачную картинку в памяти по умолчанию.
        /// </summary>
        /// <param name="graphics">Графика, определяющая свойства картинки</param>
        public void CreateDefaultBitmap(Graphics graphics)
        {
            if (graphics == null)
            {
                CreateBitmap(new Size(DEFAULT_BITMAP_X_SIZE, DEFAULT_BITMAP_Y_SIZE), Color.Transparent);
            }
            else
            {
                CreateBitmap(new Size(DEFAULT_BITMAP_X_SIZE, DEFAULT_BITMAP_Y_SIZE), Color.Transparent, graphics);
            }
        }

        /// <summary>
        /// Делает цвет заданного пиксела картинки прозрачным.
        /// </summary>
        /// <param name="xPixel">Координата X.</param>
        /// <param name="yPixel">Координата Y.</param>
        public void MakeTransparent(int xPixel, int yPixel)
        {
            if (m_bitmap != null)
            {
                // The colour of the given pixel becomes transparent across the whole image, not
                // just that pixel; GetPixel throws outside the bitmap.
                m_bitmap.MakeTransparent(m_bitmap.GetPixel(xPixel, yPixel));
            }

            // The handle is rebuilt after the pixel change so it reflects the new transparency,
            // even when no bitmap is set.
            UpdateHBitmap();
        }

        /// <summary>
        /// Сравнивает размер битмапа по указанным ширине и высоте.
        /// </summary>
        /// <param name="width">Ширина</param>
        /// <param name="height">Высота</param>
        /// <returns>true, если битмап существует и ширина и высота его соответсвуют заданным.</returns>
        public bool IsSameSize(int width, int height)
        {
            if (m_bitmap == null)
            {
                return false;
            }

            return m_bitmap.Width == width && m_bitmap.Height == height;
        }

        #endregion

        #region Публичные поля

        /// <summary>
        /// Картинка.
        /// </summary>
        public Bitmap Bitmap
        {
            set
            {
                if (m_bitmap != null && m_bitmap.Equals(value))
                {
                    return;
                }

                // Dispose frees the previous bitmap and handle, so the caller must not keep using
                // an instance it handed over earlier.
                Dispose();
                m_bitmap = value;

                if (IsTransparentBackground && m_bitmap != null)
                {
                    // With transparent background on, the colour of the top-left pixel is made
                    // transparent everywhere.
                    m_bitmap.MakeTransparent(m_bitmap.GetPixel(0, 0));
                }
            }

            get
            {
                return m_bitmap;
            }            
        }

        /// <summary>
        /// Есть ли поддержка прозрачности у картинки.
        /// </summary>
        public bool IsTransparentBackground { get; set; }

        /// <summary>
        /// Дескриптор картинки.
        /// </summary>
        public int Hbitmap
        {
            get
            {
                if (m_bitmap == null)
                {
                    return 0;
                }

                // The handle is created lazily on first read and cached until Dispose or
                // MakeTransparent.
                if (m_hBitmap.ToInt32() == 0)
                {
                    UpdateHBitmap();
                }

                return m_hBitmap.ToInt32();
            }
        }

        #endregion
    }
}
