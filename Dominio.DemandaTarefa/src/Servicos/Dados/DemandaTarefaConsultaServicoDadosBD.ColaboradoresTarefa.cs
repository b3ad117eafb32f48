/*
 * Reads task data through the shared _servicoBD by specification and reshapes it: a task's
 * collaborators are reduced to those whose latest action is an inclusion, and a collection form's
 * coordinates are loaded onto the form.
 */
using Aplicacao.Geral;
using Contexto.DemandaTarefa.Entidades;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.Especificacao;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public sealed partial class DemandaTarefaConsultaServicoDadosBD : IDemandaTarefaConsultaServicoDados
    {
        public IEnumerable<ColaboradoresRelatorioTarefa> CarregarColaboradoresTarefa(int codigoTarefa, int codigoEmpresa)
        {
            var tarefaColaboradores = _servicoBD.CarregarPorEspecificacoes<TarefaColaborador>(DemandaTarefaEspecificacao.CarregarColaboradoresTarefa(codigoTarefa));

            // Each registration number keeps only its newest record, and it counts only if that
            // record is an inclusion; for example, an inclusion at 10:00 followed by another
            // action at 11:00 leaves that collaborator out. The query is deferred, so it runs when
            // the caller enumerates it.
            return 
                 tarefaColaboradores.GroupBy(x => x.MatriculaColaborador)
                .Select(x => x.OrderByDescending(y => y.DataHora).First())
                .Where(x => x.TipoAcao == TarefaColaboradorTipoAcoes.Inclusao)
                .Select(item =>
                new ColaboradoresRelatorioTarefa
                {
                    Codigo = item.Codigo,
                    Nome = item.NomeColaborador,
                    DataHora = item.DataHora,
                    Matricula = item.MatriculaColaborador,
                    Tipo = (TipoAcoesColadorador)item.TipoAcao,
                });
        }

        void CarregarFormaColetaCoordenadas(FormaColeta forma)
        {

            var listaResult = _servicoBD.CarregarPorEspecificacoes<FormaCoordenada>(DemandaTarefaEspecificacao.CarregarCoordenadasPorForma(forma.Codigo)).ToList();

            if (listaResult != null)
            {
                // Overwrites the form's Coordenadas in place with the mapped list.
                forma.Coordenadas = listaResult.MapearListaPara<FormaColetaCoordenada>().ToList();
            }
        }
    }
}
