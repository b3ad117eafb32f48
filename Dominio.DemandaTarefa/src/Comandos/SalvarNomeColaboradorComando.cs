/*
 * Command that carries a sequence of Colaborador values. If a lazy query is passed, it is only
 * evaluated when Colaboradores is enumerated.
 */
using System.Collections.Generic;
using InfraEstrutura.Geral;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;

namespace Dominio.DemandaTarefa.Comandos
{
    public class SalvarNomeColaboradorComando : Comando
    {
        public SalvarNomeColaboradorComando(IEnumerable<Colaborador> colaboradores)
        {
            this.Colaboradores = colaboradores;
        }

        public IEnumerable<Colaborador> Colaboradores { get; set; }
    }
}
