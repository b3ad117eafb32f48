/*
 * Carries requests to set the Sumarizado flag of login events identified by code, either one at a
 * time or as a batch whose list the matching handler walks in order.
 */
using InfraEstrutura.Geral;
using Contexto.Comum.Tipos;
using System.Collections.Generic;
namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class AlterarEventoLoginSumarizadoComando : Comando
    {
        public AlterarEventoLoginSumarizadoComando() { }

        public AlterarEventoLoginSumarizadoComando(int codigo, TiposLogicos sumarizado)
        {
            Codigo = codigo;
            Sumarizado = sumarizado;
        }

        public int Codigo { get; set; }

        public TiposLogicos Sumarizado { get; set; }
    }

    /// <summary>
    /// Batch wrapper whose list starts empty, so the parameterless constructor yields a batch with
    /// no items, which the handler accepts and still saves.
    /// </summary>
    public class AlterarEventosLoginSumarizadosComando : Comando
    {
        private List<AlterarEventoLoginSumarizadoComando> _comandos = new List<AlterarEventoLoginSumarizadoComando>();

        public List<AlterarEventoLoginSumarizadoComando> Comandos
        {
            get { return _comandos; }
            // The list can be replaced with null; the handler checks for that before looping.
            set { _comandos = value; }
        }

        public AlterarEventosLoginSumarizadosComando() { }

        public AlterarEventosLoginSumarizadosComando(int codigo, TiposLogicos sumarizado)
        {
            _comandos.Add(new AlterarEventoLoginSumarizadoComando(codigo, sumarizado));
        }

        public AlterarEventosLoginSumarizadosComando(AlterarEventoLoginSumarizadoComando comando)
        {
            _comandos.Add(comando);
        }
    }
}
