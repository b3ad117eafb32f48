/*
 * Turns a TiposErros value and optional exception text into a code and message.
 */
using System;
using InfraEstrutura;

namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta
{
    public class Erro
    {
        private Enumeradores.TiposErros _tipo;
        private string _exception;

        public Erro(Enumeradores.TiposErros tipo)
        {
            _tipo = tipo;
            _exception = null;
        }

        public Erro(Enumeradores.TiposErros tipo, string exception)
        {
            _tipo = tipo;
            _exception = exception;
        }

        /// <summary>
        /// The code is the enum value's hash code.
        /// </summary>
        public int Codigo
        {
            get { return _tipo.GetHashCode(); }
            set { var x = value; }
        }

        /// <summary>
        /// With exception text, the description is a format string receiving it as {0}; otherwise
        /// it is returned unchanged.
        /// </summary>
        public string Mensagem
        {
            get { return _exception != null ? String.Format(_tipo.Descricao(), _exception) : _tipo.Descricao(); }
            set { var x = value; }
        }
    }
}
