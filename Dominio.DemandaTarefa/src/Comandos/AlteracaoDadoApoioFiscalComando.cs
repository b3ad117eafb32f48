using System.Collections.Generic;
using InfraEstrutura.Geral;
using Dominio.DemandaTarefa.ObjetoValor;

namespace Dominio.DemandaTarefa.Comandos
{
    /// <summary>
    /// Carries the list of FiscalDadoApoioHash items to change, as received by the constructor.
    /// </summary>
    public class AlteracaoDadoApoioFiscalComando : Comando
    {
        public AlteracaoDadoApoioFiscalComando(List<FiscalDadoApoioHash> lista)
        {
            this.lista = lista;
        }

        public List<FiscalDadoApoioHash> lista { get; set; }

    }
}
