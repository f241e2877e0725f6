/*
 * Streams a file from a URL to disk in buffer-sized chunks, reporting percent progress and a
 * completion event through the Progress object passed in. It also offers two availability probes:
 * one opens the resource with WebClient and parses its Content-Length, the other sends an FTP NLST
 * listing request. Each method catches its exceptions, logs them and returns false instead of
 * throwing.
 */
namespace RadolanDownloadService
{
    using System;
    using System.IO;
    using System.Net;
    using Beldaza.Core.Framework;

    internal class Download
    {
        /// <summary>
        /// Buffer length used by StartDownload; a value below 1 is stored as 64.
        /// </summary>
        private int DownloadBufferSize
        {
            get => m_downloadBufferSize;
            set
            {
                int b = value;
                m_downloadBufferSize = b > UInt16.MaxValue ? UInt16.MaxValue : b;
                m_downloadBufferSize = b < 1 ? 64 : b;
            }
        }

        private int m_downloadBufferSize = UInt16.MaxValue;

        /// <summary>
        ///     Setzt die DownloadBufferSize
        /// </summary>
        public Download()
        {
            DownloadBufferSize = UInt16.MaxValue;
        }

        public bool StartDownload(string url, string savePath, ref Progress progress, WebProxy proxy)
        {
            // The text after the last '/' is the reported name, so a URL ending in '/' gives an
            // empty one.
            progress.CurrentFileName = url.Split('/')[url.Split('/').Length - 1];
            var buf = new byte[DownloadBufferSize];

            try
            {
                using (var wc = new WebClient())
                {
                    wc.Proxy = proxy;
                    using (Stream strm = wc.OpenRead(url))
                    {
                        using (FileStream fs = File.Create(savePath))
                        {
                            // This is the percent denominator; Convert.ToInt32 turns a missing
                            // header into 0 and throws on a non-numeric one.
                            int bAll = Convert.ToInt32(wc.ResponseHeaders["Content-Length"]);
                            int b;

                            while ((b = strm.Read(buf, 0, buf.Length)) != 0)
                            {
                                fs.Write(buf, 0, b);
                                // Percent is bytes written over bytes announced: with 200000
                                // announced, a first 65535-byte chunk gives 100.0 / 200000 * 65535
                                // ≈ 32.77.
                                progress.DownloadCurrentPercent = 100.0 / bAll * fs.Position;
                            }
                        }
                    }
                }
                // Reached only after every stream is closed, so 100 and the completion event
                // follow a fully written file; any failure skips both.
                progress.DownloadCurrentPercent = 100;
                progress.CALL_OnDownloadCompleted();
            }
            catch (Exception ex)
            {
                BeldazaLogManager.Current.GetLogger(typeof(Download)).LogError(ex);
                return false;
            }
            return true;
        }

        public static bool IsFileAvailable(string url, WebProxy proxy)
        {
            try
            {
                using (var wc = new WebClient())
                {
                    wc.Proxy = proxy;
                    using (wc.OpenRead(url))
                    {
                        // The parsed value is discarded. The check passes when the header is
                        // absent or numeric, and fails on connection errors or an unparsable
                        // value.
                        Convert.ToInt32(wc.ResponseHeaders["Content-Length"]);
                    }
                }
            }
            catch (Exception ex)
            {
                BeldazaLogManager.Current.GetLogger(typeof(Download)).LogError(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sleeps waitTimeBeforeRequest milliseconds, then requests a name listing of url.
        /// Receiving any response counts as available, and a timeout of 0 or less keeps the
        /// request's default.
        /// </summary>
        public static bool IsFileAvailable(string url, bool urlIsDirectory, WebProxy proxy, int timeout, int waitTimeBeforeRequest) // ftp spezifisch
        {
            try
            {
                if (waitTimeBeforeRequest > 0)
                {
                    System.Threading.Thread.Sleep(waitTimeBeforeRequest);
                }

                WebRequest request = WebRequest.Create(url);
                request.Proxy = proxy;

                if (timeout > 0)
                {
                    request.Timeout = timeout;
                }

                request.Method = "NLST";

                using (FtpWebResponse resp = (FtpWebResponse)request.GetResponse())
                {
                    resp.StatusCode.ToString();
                }
            }
            catch (WebException ex)
            {
                // WebException covers server errors, such as a missing path, and timeouts;
                // UriFormatException covers an unparsable url. Every handler logs the error and
                // returns false.
                BeldazaLogManager.Current.GetLogger(typeof(Download)).LogError(ex);
                return false;
            }
            catch (UriFormatException ex)
            {
                BeldazaLogManager.Current.GetLogger(typeof(Download)).LogError(ex);
                return false;
            }
            catch (Exception ex)
            {
                BeldazaLogManager.Current.GetLogger(typeof(Download)).LogError(ex);
                return false;
            }
            return true;
        }
    }
}
