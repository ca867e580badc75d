/*
 * Logs the raw SOAP XML of messages at debug level through log4net. GetInitializer creates a
 * logger for the method's declaring type or the service type, and Initialize receives it.
 * ChainStream swaps the real stream for a memory buffer only when debug logging is enabled.
 * ProcessMessage then copies the buffer out to the real stream after serialization, and copies the
 * incoming stream into the buffer before deserialization. It logs the buffered text at each of
 * these points.
 */
using System;
using System.IO;
using log4net;
using System.Web.Services.Protocols;

namespace veldania.med.garrolor.xml {
	public class SoapLoggerExtension : SoapExtension {
		private ILog log;

		protected bool debugging;

		private Stream oldStream;
		private Stream newStream;

		public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute) {
			return LogManager.GetLogger(methodInfo.DeclaringType);
		}

		public override object GetInitializer(Type serviceType) {
			return LogManager.GetLogger(serviceType);
		}

		public override void Initialize(object initializer) {
			log = (ILog)initializer;
			// Read once, so ChainStream and ProcessMessage agree on whether the buffer exists.
			debugging = log.IsDebugEnabled;
		}

		public override Stream ChainStream(Stream stream) {
			if (debugging) {
				oldStream = stream;
				newStream = new MemoryStream();
				return newStream;
			} else {
				return stream;
			}
		}

		public override void ProcessMessage(SoapMessage message) {
			if (debugging) {
				switch (message.Stage) {

					case SoapMessageStage.BeforeSerialize:
						break;
					case SoapMessageStage.AfterSerialize:
						Log(message, "AfterSerialize");
						//write to the real stream
						CopyStream(newStream, oldStream);
						newStream.Position = 0;
						break;

					case SoapMessageStage.BeforeDeserialize:
						CopyStream(oldStream, newStream);
						Log(message, "BeforeDeserialize");
						break;

					case SoapMessageStage.AfterDeserialize:
						break;
				}
			}
		}

		public void Log(SoapMessage message, string stage) {
			// The buffer is rewound before reading and again after, so the next copy or
			// deserialization starts at its beginning.
			newStream.Position = 0;
			string str = (message is SoapServerMessage) ? "SoapRequest " : "SoapResponse ";
			str += stage + ";";

			StreamReader reader = new StreamReader(newStream);
			str += reader.ReadToEnd();
			newStream.Position = 0;
			log.Debug(str);
		}


		private void CopyStream(Stream fromStream, Stream toStream) {
			try {
				StreamReader sr = new StreamReader(fromStream);
				StreamWriter sw = new StreamWriter(toStream);
				// WriteLine appends a newline to the copied text. A failure is logged and not
				// rethrown, so processing continues with whatever was written.
				sw.WriteLine(sr.ReadToEnd());
				sw.Flush();
			} catch (Exception e) {
				string message = String.Format("CopyStream failed because: {0}", e.Message);
				log.Error(message, e);
			}
		}

	}
}
