using System;
using System.IO;
using System.Net;
using System.Runtime.Remoting;
using System.Text;
using log4net;

namespace veldania.med.mdo.dao.nhin
{
    /// <summary>
    /// Wrapping implementation for WebResponse instances which allows them to be logged.
    /// </summary>
    public class ExposedWebResponse : WebResponse
    {
        #region Fields
        /// <summary>
        /// WebResponse instance on which to wrap.
        /// </summary>
        protected WebResponse _base;
        /// <summary>
        /// Logger for the response contents.
        /// </summary>
        protected ILog _logger;
        #endregion



        #region Methods
        /// <summary>
        /// Create instance with params.
        /// </summary>
        /// <param name="parent">WebResponse instance on which to wrap.  Not null.</param>
        /// <param name="logger">Not null.</param>
        public ExposedWebResponse(WebResponse parent, ILog logger)
        {
            // Neither argument is checked here; a null shows up only when a member first uses it.
            _base = parent;
            _logger = logger;
        }



        /// <summary>
        /// Get the stream from the underlying (wrapped) response instance (and close appropriately.)
        /// The stream returned will be a MemoryStream.
        /// </summary>
        /// <returns>Contents of the (wrapped) response stream like explained above.</returns>
        public override Stream GetResponseStream()
        {
            int bufSize = 1024;
            Stream wrappedSource = _base.GetResponseStream();
            string sourceString = null;
            char[] buffer = new char[bufSize]; //Load in 1k chunks
            StreamReader sr = new StreamReader(wrappedSource);
            // The body is re-encoded as UTF-8 whatever the source charset. StreamReader decodes as
            // UTF-8 unless a byte order mark says otherwise, and GetBytes writes no mark, so any
            // BOM in the source is dropped.
            UTF8Encoding utf = new UTF8Encoding();
            StringBuilder buf = new StringBuilder();

            int count = 0;
            // Read can return fewer than 1024 chars before the end, so only the first count are
            // appended. A return of 0 means end of stream, and an empty body gives an empty
            // stream.
            while ((count = sr.Read(buffer, 0, buffer.Length)) > 0)
            {
                buf.Append(buffer, 0, count);
            }

            //Close things up
            sr.Close();
            wrappedSource.Close();
            // Closing the wrapped response releases its connection. Callers only ever get the
            // in-memory copy below, so the wrapped stream is not needed after this point.
            _base.Close();  //Important!!!

            //Convert it all to a string
            sourceString = buf.ToString();
            //log it
            if (_logger.IsDebugEnabled)
            {
                // The whole body goes to the log as one message. The string is built either way,
                // because the returned stream needs it.
                _logger.Debug(sourceString);
            }

            //Now convert it back to a stream:
            MemoryStream ms = new MemoryStream(utf.GetBytes(sourceString));
            ms.Seek(0, SeekOrigin.Begin);
            return ms;
        }


        /// <summary>
        /// Close the WebResponse instance.
        /// </summary>
        public override void Close()
        {
            // Streams already returned by GetResponseStream are in-memory copies and stay readable
            // after this.
            _base.Close();
        }
        #endregion


        #region Properties
        /// <summary>
        /// Set/get the contentLength of the WebResponse instance.
        /// </summary>
        public override long ContentLength
        {
            get
            {
                // Reports the wrapped response's length, which can differ from the length of the
                // stream GetResponseStream returns once the body is decoded and re-encoded. For
                // example, a source starting with a 3-byte UTF-8 BOM yields a stream 3 bytes
                // shorter.
                return _base.ContentLength;
            }
            set
            {
                _base.ContentLength = value;
            }
        }


        /// <summary>
        /// Set/get the contentType of the WebResponse instance.
        /// </summary>
        public override string ContentType
        {
            get
            {
                return _base.ContentType;
            }
            set
            {
                _base.ContentType = value;
            }
        }


        /// <summary>
        /// Create an ObjRef on the WebResponse instance.
        /// </summary>
        /// <param name="requestedType">Passed through unmodified.</param>
        /// <returns>Return value from WebResponse instance.</returns>
        public override ObjRef CreateObjRef(Type requestedType)
        {
            return _base.CreateObjRef(requestedType);
        }


        /// <summary>
        /// Wrapped obect equals.
        /// </summary>
        /// <param name="obj">Passed unmodified to WebResponse instance.</param>
        /// <returns>Return value from WebResponse instance.</returns>
        public override bool Equals(object obj)
        {
            return _base.Equals(obj);
        }


        /// <summary>
        /// Wrapped object hashCode.
        /// </summary>
        /// <returns>Return value from WebResponse instance.</returns>
        public override int GetHashCode()
        {
            // Hash code follows the wrapped response, in line with Equals delegating to it.
            return _base.GetHashCode();
        }


        /// <summary>
        /// Wrapped object headers.
        /// </summary>
        /// <returns>Return value from WebResponse instance.</returns>
        public override WebHeaderCollection Headers
        {
            get
            {
                return _base.Headers;
            }
        }


        /// <summary>
        /// Wrapped object InitializeLifetimeService.
        /// </summary>
        /// <returns>Return value from WebResponse instance.</returns>
        public override object InitializeLifetimeService()
        {
            return _base.InitializeLifetimeService();
        }


        /// <summary>
        /// Wrapped object property.
        /// </summary>
        public override bool IsFromCache
        {
            get
            {
                return _base.IsFromCache;
            }
        }


        /// <summary>
        /// Wrapped object property.
        /// </summary>
        public override bool IsMutuallyAuthenticated
        {
            get
            {
                return _base.IsMutuallyAuthenticated;
            }
        }


        /// <summary>
        /// Wrapped object property.
        /// </summary>
        public override Uri ResponseUri
        {
            get
            {
                return _base.ResponseUri;
            }
        }


        /// <summary>
        /// Wrapped object ToString.
        /// </summary>
        /// <returns>Return value from WebResponse instance.</returns>
        public override string ToString()
        {
            return _base.ToString();
        }
        #endregion
    }
}
