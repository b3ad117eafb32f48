/*
 * Loads collection forms, vehicle tracking history, demands and tasks through `_servicoBD`,
 * selecting rows with specifications built by DemandaTarefaEspecificacao. The results are mapped
 * into value objects for callers. The public methods do not call each other. They share only the
 * `_servicoBD` field, which is declared elsewhere in the partial class. Some methods finish their
 * work in memory after loading: forms are joined to their group links and then get coordinates per
 * form, and demands are joined to the company's users and tagged with their active collaborators.
 */
using Contexto.DemandaTarefa.DB;
using InfraEstrutura.Geral.Dominio.Contexto;
using Contexto.DemandaTarefa.Entidades.TabelasVerticais;
using Dominio.DemandaTarefa.Contratos.Dados;
using System.Collections.Generic;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using Aplicacao.Geral;
using Dominio.DemandaTarefa.Especificacao;
using System;
using Contexto.DemandaTarefa.Entidades;
using Dominio.DemandaTarefa.ObjetoValor;
using System.Linq;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public sealed partial class DemandaTarefaConsultaServicoDadosBD : IDemandaTarefaConsultaServicoDados, IDisposable
    {
        #region Metodos Publicos

        /// <summary>
        /// Loads the links for the given codes and joins them to forms on CodigoForma = Codigo,
        /// keeping only forms whose Apagado is "F". Coordinates are then loaded separately for each
        /// resulting form. A form linked to two groups yields two FormaColeta entries, one per
        /// CodigoGrupo, and so costs two coordinate queries.
        /// </summary>
        public IEnumerable<FormaColeta> CarregarListaFormasPorEntidades(List<int> listaCodigos)
        {

            var listaRepositorios = _servicoBD.CarregarPorEspecificacoes(
                DemandaTarefaEspecificacao.CarregarVinculacoesPorListaCodigos(listaCodigos))
                .AsQueryable();
            
            // Every form is loaded here, and the join below is what narrows them to the linked
            // ones.
            var listaFormas = _servicoBD.CarregarTodos<Contexto.DemandaTarefa.Entidades.Forma>().AsQueryable();

            var lista = listaRepositorios.Join(
                listaFormas,
                v => v.CodigoForma,
                f => f.Codigo,
                (v, f) => new { v = v, f = f }
                ).Where(h => h.f.Apagado.Equals("F"));
          
            // The first ToList materializes the projected forms. The per-form coordinate query in
            // the next Select then runs over a finished list instead of inside the joined query.
            return lista.Select(forma => new FormaColeta
            {
                Apagado = forma.f.Apagado,
                Codigo = forma.f.Codigo,
                CodigoEmpresa = forma.f.CodigoEmpresa,
                CodigoGrupo = forma.v.CodigoGrupo,
                Descricao = forma.f.Descricao,
                Identificador = forma.f.Identificador
            })
            .ToList()
            .Select(forma =>
                {
                    // One query per form, keyed by forma.Codigo. The mapped coordinates replace
                    // whatever Coordenadas the projection left on the object.
                    var coordenadas = _servicoBD
                       .CarregarPorEspecificacoes
                       (DemandaTarefaEspecificacao.CarregarCoordenadasPorForma(forma.Codigo))
                       .ToList();

                    if (coordenadas != null)
                        forma.Coordenadas = coordenadas.MapearListaPara<FormaColetaCoordenada>().ToList();

                    return forma;

                })
            .ToList()
            ;
        }

        /// <summary>
        /// Loads the tracking rows of one vehicle for the search date. An optional count limits how
        /// many are kept, and the result is returned ordered by DataHora ascending.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoVeiculo(int codigoVeiculo, DateTime dataBusca, int? quantidade)
        {
            List<RastreamentoHistorico> listaSalvar = new List<RastreamentoHistorico>();

            IQueryable<RastreamentoHistorico> historico=
                _servicoBD.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarHistoricoData(codigoVeiculo, dataBusca))
                .AsQueryable();

            // Take runs before OrderBy. With quantidade = 10, the first ten rows in the
            // specification's order are kept, and only those ten are sorted. A null quantidade
            // keeps every row for the date.
            if (quantidade.HasValue)
                listaSalvar.AddRange(historico.Take(quantidade.Value));
            else
                listaSalvar.AddRange(historico);

            return listaSalvar.OrderBy(r => r.DataHora).ToList();

        }


        /// <summary>
        /// Maps the demands matching the group, company and form type straight through
        /// MapearListaPara, with no further filtering.
        /// </summary>
        public IEnumerable<DemandaEdicao> CarregarDemandasPorEntidade(int codigoGrupo, Enumeradores.TipoForma tipoForma, int codigoEmpresa)
        {
            var especificacao = DemandaTarefaEspecificacao.CarregarDemandasPorTipoForma(codigoGrupo, codigoEmpresa,tipoForma);
            var lista = _servicoBD.CarregarPorEspecificacoes(especificacao).AsEnumerable();
            return lista.MapearListaPara<DemandaEdicao>();
        }

        /// <summary>
        /// Same shape as the demand query, but for tasks mapped to TarefaOV.
        /// </summary>
        public IEnumerable<TarefaOV> CarregarTarefasPorEntidade(int codigoGrupo, Enumeradores.TipoForma tipoForma, int codigoEmpresa)
        {
            var especificacao = DemandaTarefaEspecificacao.CarregarTarefasPorTipoForma(codigoGrupo, codigoEmpresa, tipoForma);
            var lista = _servicoBD.CarregarPorEspecificacoes(especificacao).AsEnumerable();
            return lista.MapearListaPara<TarefaOV>();
        }

        /// <summary>
        /// Runs three queries: the demands with their appointments and photos, the company's users,
        /// and the collaborator actions of those demands. These are combined in memory into grid
        /// rows.
        /// </summary>
        public IEnumerable<GridDemanda> CarregarDemandasPorCodigo(List<int> listaCodigos, int codigoEmpresa)
        {
            // The include path ApontamentoDemandas → FotoDemandas loads the photos that
            // QuantidadeApontamentos counts further down.
            var listaDemandas = _servicoBD.CarregarPorEspecificacoes(
                DemandaTarefaEspecificacao.CarregarDemandasPorCodigo(listaCodigos),
                x=>x.ApontamentoDemandas.Select(z=>z.FotoDemandas));


            var listaUsuarios = _servicoBD.CarregarPorEspecificacoes(
                 DemandaTarefaEspecificacao.CarregarUsuariosPorEmpresa(codigoEmpresa));

            var listaColaboradores = _servicoBD.CarregarPorEspecificacoes(
                DemandaTarefaEspecificacao.CarregarColaboradoresDemandas(listaCodigos));


            // Collaborators are grouped by demand and registration number and only each one's latest
            // action per demand counts; a collaborator is listed as active only when that latest action is ENTROU,
            // so a later exit hides an earlier entry.
            var ativos = listaColaboradores
              .GroupBy(x => new { x.CodigoDemanda, x.MatriculaColaborador })
              .Select(x =>
                 x.OrderByDescending(y => y.DataHora)
                 .First())
              .Where(x => x.TipoAcao.Equals((int)Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores.TipoAcoesColadorador.ENTROU))
              .Select(item => new ColaboradoresRelatorioDemanda()
              {
                  Codigo=item.Codigo,
                  Nome=item.NomeColaborador,
                  DataHora=item.DataHora,
                  Matricula=item.MatriculaColaborador,
                  Tipo=(Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores.TipoAcoesColadorador)item.TipoAcao,
                  CodigoDemanda=item.CodigoDemanda
              }
              );
              

            // This is an inner join on CodigoResponsavel. A demand whose responsible user is not
            // among the company's users is left out of the result.
            var lista = (from d in listaDemandas
                         join u in listaUsuarios on d.CodigoResponsavel equals u.Codigo
                         select new GridDemanda()
                         {
                             // QuantidadeApontamentos sums photos across all appointments. Two
                             // appointments with 3 and 0 photos give 3, not 2.
                             Codigo = d.Codigo,
                             CodigoBairro = d.CodigoBairro,
                             CodigoFiscal = d.CodigoFiscal,
                             CodigoMacroSetor = d.CodigoMacroSetor,
                             CodigoRegiao = d.CodigoRegiao,
                             CodigoResponsavel = d.CodigoResponsavel,
                             CodigoSetor = d.CodigoSetor,
                             CodigoSubTipoServico = d.CodigoSubTipoServico,
                             CodigoTipoServico = d.CodigoTipoServico,
                             DataAbertura = d.DataAbertura,
                             DataFechamento = d.DataFechamento,
                             EmailSolicitante = d.EmailSolicitante,
                             Endereco = d.Endereco,
                             Latitude = d.Latitude,
                             Longitude = d.Longitude,
                             NomeSolicitante = d.NomeSolicitante,
                             Observacao = d.Observacao,
                             Origem = d.Origem,
                             Prioridade = d.Prioridade,
                             Status = d.NomeStatus,
                             TelefoneSolicitante = d.TelefoneSolicitante,
                             ResponsavelAbertura = u.Nome,
                             CodigoEmpresa=d.CodigoEmpresa,
                             QuantidadeApontamentos=d.ApontamentoDemandas.Sum(z=> z.FotoDemandas.Count)
                           }
                        ).ToList();

            // ativos is a deferred query, so it is evaluated again for each demand. Each active
            // collaborator becomes "Matricula - Nome", for example "123 - " followed by the name.
            // A demand with no active collaborator gets an empty list.
            lista.ForEach(demanda => demanda.Colaboradores = ativos.Where(x=>x.CodigoDemanda==demanda.Codigo).Select(x=>x.Matricula+" - "+x.Nome).ToList());

            // The list is already materialized, so callers receive rows whose Colaboradores are
            // fully set.
            return lista;
        }

        #endregion
    }
}
