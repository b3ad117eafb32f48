/*
 * Defines single and batch commands for recording login events and summarized login events. The
 * single event holds URL, user and time, while the summarized form adds a code, user name, login
 * and logout times and a Sumarizado flag. Each batch class keeps a list that starts empty and is
 * seeded with one item by its non-default constructors, so further items are appended through
 * Comandos.
 */
using InfraEstrutura.Geral;
using System;
using Contexto.Comum.Tipos;
using System.Collections.Generic;
namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class SalvarEventoLoginComando : Comando
    {
        public SalvarEventoLoginComando() { }

        public SalvarEventoLoginComando(string url, int codigoUsuario, DateTime dataEvento)
        {
            Url = url;
            CodigoUsuario = codigoUsuario;
            DataEvento = dataEvento;
        }

        public string Url { get; set; }

        public int CodigoUsuario { get; set; }

        public DateTime DataEvento { get; set; }
    }

    /// <summary>
    /// Unlike its siblings, it does not derive from Comando; it serves as the item type of
    /// SalvarEventosLoginSumarizadosComando.
    /// </summary>
    public class SalvarEventoLoginSumarizadoComando 
    {
        public int Codigo { get; set; }

        public int CodigoUsuario { get; set; }

        public string NomeUsuario { get; set; }

        public string Url { get; set; }

        public DateTime DataEvento { get; set; }

        /// <summary>
        /// Login and Logout are non-nullable, so an instance built with the parameterless
        /// constructor holds DateTime.MinValue in both until they are set.
        /// </summary>
        public DateTime Login { get; set; }

        public DateTime Logout { get; set; }

        public TiposLogicos Sumarizado { get; set; }

        public SalvarEventoLoginSumarizadoComando() { }

        /// <summary>
        /// Sumarizado defaults to TiposLogicos.False when omitted here, but the batch constructor
        /// below always passes it explicitly.
        /// </summary>
        public SalvarEventoLoginSumarizadoComando(int codigo, int codigoUsuario, string nomeUsuario, string url, DateTime dataEvento, DateTime login, DateTime logout, TiposLogicos sumarizado = TiposLogicos.False)
        {
            Codigo = codigo;
            CodigoUsuario = codigoUsuario;
            NomeUsuario = nomeUsuario;
            Url = url;
            DataEvento = dataEvento;
            Login = login;
            Logout = logout;
            Sumarizado = sumarizado;
        }
    }

    public class SalvarEventosLoginComando : Comando
    {
        private List<SalvarEventoLoginComando> _comandos = new List<SalvarEventoLoginComando>();

        public List<SalvarEventoLoginComando> Comandos
        {
            get { return _comandos; }
            // The setter replaces the whole list, and null is accepted.
            set { _comandos = value; }
        }

        public SalvarEventosLoginComando() { }

        public SalvarEventosLoginComando(string url, int codigoUsuario, DateTime dataEvento)
        {
            _comandos.Add(new SalvarEventoLoginComando(url, codigoUsuario, dataEvento));
        }

        public SalvarEventosLoginComando(SalvarEventoLoginComando comando)
        {
            // Adds the given instance itself, null included.
            _comandos.Add(comando);
        }
    }

    public class SalvarEventosLoginSumarizadosComando : Comando
    {
        private List<SalvarEventoLoginSumarizadoComando> _comandos = new List<SalvarEventoLoginSumarizadoComando>();

        public List<SalvarEventoLoginSumarizadoComando> Comandos
        {
            get { return _comandos; }
            set { _comandos = value; }
        }

        public SalvarEventosLoginSumarizadosComando() { }

        public SalvarEventosLoginSumarizadosComando(int codigo, int codigoUsuario, string nomeUsuario, string url, DateTime dataEvento, DateTime login, DateTime logout, TiposLogicos sumarizado)
        {
            _comandos.Add(new SalvarEventoLoginSumarizadoComando(codigo, codigoUsuario, nomeUsuario, url, dataEvento, login, logout, sumarizado));
        }

        public SalvarEventosLoginSumarizadosComando(SalvarEventoLoginSumarizadoComando comando)
        {
            _comandos.Add(comando);
        }
    }
}
