/*
 * Mirrors the single and batch pair used for changing the login-event flag, but its handler writes
 * the Sumarizado value to EventoLoginSumarizado records rather than EventoLogin ones.
 */
using InfraEstrutura.Geral;
using Contexto.Comum.Tipos;
using System.Collections.Generic;
namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class AlterarEventoLoginSumParaContabilizadosComando : Comando
    {
        public AlterarEventoLoginSumParaContabilizadosComando() { }

        public AlterarEventoLoginSumParaContabilizadosComando(int codigo, TiposLogicos sumarizado)
        {
            Codigo = codigo;
            Sumarizado = sumarizado;
        }

        public int Codigo { get; set; }

        public TiposLogicos Sumarizado { get; set; }
    }

    /// <summary>
    /// Every constructor except the parameterless one seeds the list with exactly one item; further
    /// items are appended through Comandos.
    /// </summary>
    public class AlterarEventosLoginSumParaContabilizadosComando : Comando
    {
        private List<AlterarEventoLoginSumParaContabilizadosComando> _comandos = new List<AlterarEventoLoginSumParaContabilizadosComando>();

        public List<AlterarEventoLoginSumParaContabilizadosComando> Comandos
        {
            get { return _comandos; }
            // A null or empty list makes the handler skip the updates but still save and report
            // success.
            set { _comandos = value; }
        }

        public AlterarEventosLoginSumParaContabilizadosComando() { }

        public AlterarEventosLoginSumParaContabilizadosComando(int codigo, TiposLogicos sumarizado)
        {
            _comandos.Add(new AlterarEventoLoginSumParaContabilizadosComando(codigo, sumarizado));
        }

        public AlterarEventosLoginSumParaContabilizadosComando(AlterarEventoLoginSumParaContabilizadosComando comando)
        {
            _comandos.Add(comando);
        }
    }
}
