using Contexto.RD.DB;
using Contexto.RD.Entidades;
using InfraEstrutura.Geral.CQRS;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.EditorRD.Especificacao.Comandos.Manipuladores
{
    public partial class RecuperarRdOriginalManipuladorComando : ManipuladorComandoGenerico<RecuperarRdOriginalComando, ContextoRD>
    {
        /// <summary>
        /// Troca os períodos de coleta da RD pelos que saem dos apontamentos recuperados.
        /// </summary>
        private void InserirSetorManualColeta(SetorManual setorManual, List<SetorManualApontamento> apontamentos)
        {
            // Each recovered apontamento becomes a pair of its time and its collection status. The
            // periods are built from the statuses that start collection, and Substituir swaps them
            // into the manual RD.
            var statusIniciaColeta = PeriodosColeta.CarregarStatusIniciaColeta(this.Repositorio);
            var pares = apontamentos.Select(a => Tuple.Create(a.DataHoraApontamento, PeriodosColeta.Status(a.ValorValidoStatus, a.MacroStatusCampo)));
            var periodos = PeriodosColeta.Calcular(pares, statusIniciaColeta);

            PeriodosColeta.Substituir(this.Repositorio, setorManual, periodos);
        }
    }
}
