// Stands in for RemObjects SDK's Message: one call or answer. Its envelope is a JSON object with the
// library, interface and method names, the named values written through the Serializer and, in an
// answer the server could not give, the server's error; the subclass decides how the envelope is
// put into bytes.
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace RemObjects.SDK
{
    public abstract class Message : IMessage, IDisposable
    {
        #region Atributos

        private Serializer valores = new Serializer(new JObject());
        private byte[] conteudo;

        #endregion

        #region Propriedades

        public string LibraryName { get; private set; }

        public string InterfaceName { get; private set; }

        public string MessageName { get; private set; }

        /// <summary>
        /// The server's error when it could not answer the call; null in a request and in a good answer.
        /// </summary>
        public string ErrorMessage { get; private set; }

        public bool RecordStrictOrder
        {
            get { return valores.RecordStrictOrder; }
            set { valores.RecordStrictOrder = value; }
        }

        /// <summary>
        /// The bytes FinalizeMessage put together, which the channel sends.
        /// </summary>
        internal byte[] Conteudo
        {
            get { return conteudo; }
        }

        #endregion

        #region Montagem

        public void InitializeRequestMessage(IChannel aChannel, string aLibraryName, string aInterfaceName, string aMessageName)
        {
            Iniciar(aLibraryName, aInterfaceName, aMessageName);
        }

        /// <summary>
        /// Starts the answer to the call this message was read from; its values are written next.
        /// </summary>
        public void InitializeResponseMessage()
        {
            Iniciar(LibraryName, InterfaceName, MessageName + "Response");
        }

        /// <summary>
        /// Turns this message into the answer of a call the server could not carry out.
        /// </summary>
        public void InitializeErrorMessage(string erro)
        {
            Iniciar(LibraryName, InterfaceName, MessageName + "Response");
            ErrorMessage = erro;
        }

        private void Iniciar(string biblioteca, string nomeInterface, string metodo)
        {
            Clear();
            LibraryName = biblioteca;
            InterfaceName = nomeInterface;
            MessageName = metodo;
        }

        public void FinalizeMessage()
        {
            using (var fluxo = new MemoryStream())
            {
                WriteToStream(fluxo);
                conteudo = fluxo.ToArray();
            }
        }

        public void Clear()
        {
            valores = new Serializer(new JObject()) { RecordStrictOrder = valores.RecordStrictOrder };
            conteudo = null;
            ErrorMessage = null;
        }

        public void Dispose()
        {
            Clear();
        }

        #endregion

        #region Transporte

        public void WriteToStream(Stream destino)
        {
            var envelope = new JObject
            {
                ["Biblioteca"] = LibraryName,
                ["Interface"] = InterfaceName,
                ["Metodo"] = MessageName,
                ["Valores"] = valores.Registro
            };
            if (ErrorMessage != null)
                envelope["Erro"] = ErrorMessage;
            Codificar(envelope, destino);
        }

        public void ReadFromStream(Stream origem)
        {
            var envelope = Decodificar(origem);
            LibraryName = (string)envelope["Biblioteca"];
            InterfaceName = (string)envelope["Interface"];
            MessageName = (string)envelope["Metodo"];
            valores = new Serializer(envelope["Valores"] as JObject ?? new JObject()) { RecordStrictOrder = valores.RecordStrictOrder };
            ErrorMessage = (string)envelope["Erro"];
            conteudo = null;
        }

        protected abstract void Codificar(JObject envelope, Stream destino);

        protected abstract JObject Decodificar(Stream origem);

        #endregion

        #region Valores

        public void WriteInt32(string aName, int aValue) { valores.WriteInt32(aName, aValue); }
        public void WriteDouble(string aName, double aValue) { valores.WriteDouble(aName, aValue); }
        public void WriteBoolean(string aName, bool aValue) { valores.WriteBoolean(aName, aValue); }
        public void WriteDateTime(string aName, DateTime aValue) { valores.WriteDateTime(aName, aValue); }
        public void WriteGuid(string aName, Guid aValue) { valores.WriteGuid(aName, aValue); }
        public void WriteUtf8String(string aName, string aValue) { valores.WriteUtf8String(aName, aValue); }
        public void WriteWideString(string aName, string aValue) { valores.WriteWideString(aName, aValue); }
        public void WriteAnsiString(string aName, string aValue) { valores.WriteAnsiString(aName, aValue); }
        public void Write(string aName, object aValue, Type aType, StreamingFormat aFormat) { valores.Write(aName, aValue, aType, aFormat); }

        public int ReadInt32(string aName) { return valores.ReadInt32(aName); }
        public double ReadDouble(string aName) { return valores.ReadDouble(aName); }
        public bool ReadBoolean(string aName) { return valores.ReadBoolean(aName); }
        public DateTime ReadDateTime(string aName) { return valores.ReadDateTime(aName); }
        public Guid ReadGuid(string aName) { return valores.ReadGuid(aName); }
        public string ReadUtf8String(string aName) { return valores.ReadUtf8String(aName); }
        public string ReadWideString(string aName) { return valores.ReadWideString(aName); }
        public string ReadAnsiString(string aName) { return valores.ReadAnsiString(aName); }
        public object Read(string aName, Type aType, StreamingFormat aFormat) { return valores.Read(aName, aType, aFormat); }

        #endregion
    }
}
