/*
 * Sends an HTTP POST to a URL and returns the reply, choosing a text or a binary exchange by the
 * runtime type of the payload. HttpWebResponse_Post_Object is the entry point. A string goes
 * through HttpWebResponse_Post_String, which encodes it and decodes the reply with the same
 * Encoding. A byte array goes through HttpWebResponse_Post_Binary, which returns the reply as raw
 * bytes. Both report failure by returning false with the exception message, log through
 * Program.g_HSLog, and close any error response through CloseErrorResponse; instances keep no
 * state, so Instance just hands out a new object.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.IO.Compression;

namespace MemberRiskClient
{
    class HttpConnect
    {
        public static HttpConnect Instance()
        {
            return new HttpConnect();
        }

        /// <summary>
        /// A payload that is neither a string nor a byte array, including null, matches no branch,
        /// so the call returns true with outdata null and an empty message.
        /// </summary>
        public bool HttpWebResponse_Post_Object(string url, object indata, Encoding encode, out object outdata, out string strErrMessage)
        {
            outdata = null;
            strErrMessage = string.Empty;

            bool ret = true;
            if (indata is string)
            {
                string aOut = string.Empty;
                ret = this.HttpWebResponse_Post_String(url, indata.ToString(), encode, out aOut, out strErrMessage);
                // The text reply is boxed into outdata, so the caller casts it back to string; the
                // binary branch likewise yields a byte array.
                outdata = aOut;
            }
            else if (indata is byte[])
            {
                outdata = null;
                byte[] aOutBytes = null;
                ret = this.HttpWebResponse_Post_Binary(url, indata as byte[], out aOutBytes, out strErrMessage);
                outdata = aOutBytes;
            }
            return ret;
        }

        private bool HttpWebResponse_Post_String(string url, string indata,Encoding encode, out string outdata, out string strErrMessage)
        {
            outdata = string.Empty;
            strErrMessage = string.Empty;

            bool ret = true;
            Stream requestStream = null;
            Stream responsestream = null;
            HttpWebResponse response = null;
            HttpWebRequest requset = null;
            try
            {
                // The body is encoded before the request is built, so ContentLength and the
                // charset in ContentType come from the same Encoding; with UTF8, BodyName is
                // "utf-8", giving "text/plain;charset=utf-8".
                byte[] bytesData = encode.GetBytes(indata);

                requset = (HttpWebRequest)WebRequest.Create(new Uri(url));
                // A null Proxy sends the request directly instead of through the system proxy.
                requset.Proxy = null;
                requset.AllowAutoRedirect = true;
                requset.Method = "POST";
                requset.ContentType = "text/plain;charset=" + encode.BodyName;
                requset.ContentLength = bytesData.Length;
                requset.Headers.Add("accept-encoding", "gzip,deflate");

                requestStream = requset.GetRequestStream();
                requestStream.Write(bytesData, 0, bytesData.Length);
                requestStream.Close();

                response = (HttpWebResponse)requset.GetResponse();
                responsestream = response.GetResponseStream();
                // ToLower makes the header check ignore case, and the GZipStream replaces
                // responsestream, so the finally block closes the wrapper together with the stream
                // under it.
                if (response.ContentEncoding.ToLower().Contains("gzip"))
                {
                    responsestream = new GZipStream(responsestream, CompressionMode.Decompress);
                }

                // The reply is decoded with the caller's Encoding, not a charset the server names;
                // disposing the reader closes the stream, which the finally block then closes
                // again.
                using (StreamReader reader = new StreamReader(responsestream, encode))
                {
                    outdata = reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                // outdata is set only after ReadToEnd completes, so on any exception it stays an
                // empty string.
                ret = false;
                strErrMessage = ex.Message;
                Program.g_HSLog.Write(ex);
                CloseErrorResponse(ex);
            }
            finally
            {
                // Each null check covers a failure before that object was obtained; a malformed
                // URL fails at new Uri and leaves all three null.
                if (requestStream != null)
                {
                    requestStream.Close();
                    requestStream.Dispose();
                }

                if (responsestream != null)
                {
                    responsestream.Close();
                    responsestream.Dispose();
                }

                if (response != null)
                {
                    response.Close();
                }
            }
            return ret;
        }

        private bool HttpWebResponse_Post_Binary(string url, byte[] indata, out byte[] outdata, out string strErrMessage)
        {
            outdata = null;
            strErrMessage = string.Empty;

            bool ret = true;
            Stream requestStream = null;
            Stream responsestream = null;
            HttpWebResponse response = null;
            HttpWebRequest requset = null;
            try
            {
                requset = (HttpWebRequest)WebRequest.Create(new Uri(url));
                requset.Proxy = null;
                requset.AllowAutoRedirect = true;
                requset.Method = "POST";
                requset.ContentType = "binary";
                requset.ContentLength = indata.Length;
                // With Expect100Continue off, the body is sent along with the headers instead of
                // waiting for a 100 Continue reply.
                requset.ServicePoint.Expect100Continue = false;

                requestStream = requset.GetRequestStream();
                requestStream.Write(indata, 0, indata.Length);
                requestStream.Close();

                response = (HttpWebResponse)requset.GetResponse();
                responsestream = response.GetResponseStream();
                // The binary reply is copied without any decompression; an empty body yields a
                // zero-length array, not null.
                outdata = this.CopyStream_ToByte(responsestream);

            }
            catch (Exception ex)
            {
                // outdata stays null here, so a false return always comes with no bytes.
                ret = false;
                strErrMessage = ex.Message;
                Program.g_HSLog.Write(ex);
                CloseErrorResponse(ex);
            }
            finally
            {
                if (requestStream != null)
                {
                    requestStream.Close();
                    requestStream.Dispose();
                }

                if (responsestream != null)
                {
                    responsestream.Close();
                    responsestream.Dispose();
                }

                if (response != null)
                {
                    response.Close();
                }
            }
            return ret;
        }

        /// <summary>
        /// An error status comes as a WebException that holds the server's response; it is
        /// closed, so its connection is freed for later requests.
        /// </summary>
        internal static void CloseErrorResponse(Exception ex)
        {
            WebException oWebEx = ex as WebException;
            // Any other exception, or a WebException that carries no response, needs nothing
            // closed and is ignored.
            if (oWebEx != null && oWebEx.Response != null)
            {
                oWebEx.Response.Close();
            }
        }

        /// <summary>
        /// Returns the rewound copy in ms, so it reads from the first byte.
        /// </summary>
        private MemoryStream CopyStream(Stream source)
        {
            MemoryStream ms = new MemoryStream();
            MemoryStream buffer_ms = new MemoryStream();
            int len = 1024;
            do
            {
                byte[] bytes = new byte[len];
                len = source.Read(bytes, 0, bytes.Length);
                buffer_ms.Write(bytes, 0, len);
            } while (len > 0);
            // The bytes are gathered in buffer_ms and then copied whole into ms.
            buffer_ms.WriteTo(ms);
            ms.Seek(0, SeekOrigin.Begin);
            return ms;
        }

        private byte[] CopyStream_ToByte(Stream source)
        {      
            byte[] ret = null;
            using(MemoryStream ms = new MemoryStream())
            {
                int len = 1024;

                // Read returns how many bytes it filled, and that count both limits the write and
                // sizes the next buffer; a 1500-byte body read as 1024 then 476 then 0 bytes stops
                // at the 0.
                do
                {
                    byte[] bytes = new byte[len];
                    len = source.Read(bytes, 0, bytes.Length);
                    ms.Write(bytes, 0, len);
                } while (len > 0);

                // ToArray copies only the bytes written, not the stream's spare capacity, so that
                // 1500-byte body gives exactly 1500 bytes.
                ret = ms.ToArray();
            }
            return ret;
        }
    }
}
