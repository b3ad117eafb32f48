/*
 * Read-side data access for demands, tasks, their records (apontamentos), photos, users and
 * company logos, all going through _servicoBD. Most methods get a specification from
 * DemandaTarefaEspecificacao and pass it to _servicoBD.CarregarPorEspecificacoes, sometimes with
 * include paths for related collections, then materialize or map the rows. The two report loaders
 * split id lists longer than 50 into blocks, query the blocks in parallel and merge them into one
 * list under a lock. The shape-aware task-record loader falls back to its id-only overload when
 * the sector has no linked shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aplicacao.Geral;
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Entidades.TabelasVerticais;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.Especificacao;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using Dominio.Geral.Especificacoes;
using InfraEstrutura;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public sealed partial class DemandaTarefaConsultaServicoDadosBD : IDemandaTarefaConsultaServicoDados
    {
        #region IDemandaTarefaConsultaServicoDados

        /// <summary>
        /// Returns the company's demands in the given neighbourhood, mapped from Demanda entities
        /// to DemandaEdicao through MapearListaPara.
        /// </summary>
        public IEnumerable<DemandaEdicao> CarregarDemandasPorBairro(int codigoBairro, int codigoEmpresa)
        {
            IEspecificacao<Demanda> especificacao = DemandaTarefaEspecificacao.CarregarDemandasPorBairro(codigoBairro, codigoEmpresa);
            var retorno = _servicoBD.CarregarPorEspecificacoes(especificacao).AsEnumerable();

            return retorno.MapearListaPara<DemandaEdicao>();
        }

        public IEnumerable<Tarefa> CarregarTarefasPorBairro(int codigoBairro)
        {
            IEspecificacao<Tarefa> especificacao = DemandaTarefaEspecificacao.CarregarTarefasPorBairro(codigoBairro);
            // The include on ApontamentoTarefas loads each task with its records, and ToList runs
            // the query before returning.
            return _servicoBD.CarregarPorEspecificacoes(especificacao, t => t.ApontamentoTarefas).ToList();
        }

        public IEnumerable<Tarefa> CarregarTarefasPorBairros(List<int> codigosBairro, int codigoRegiao)
        {
            IEspecificacao<Tarefa> especificacao = DemandaTarefaEspecificacao.CarregarTarefasPorBairros(codigosBairro, codigoRegiao);
            // Same as the single-neighbourhood query, but the specification also takes the region
            // code.
            return _servicoBD.CarregarPorEspecificacoes(especificacao, t => t.ApontamentoTarefas).ToList();
        }

        /// <summary>
        /// Loads demands for a report along with their collaborators, their records and each
        /// record's photos.
        /// </summary>
        public IEnumerable<Demanda> CarregarRelatorioDemandas(List<int> listaDemandas)
        {
            List<Demanda> listaResult = new List<Demanda>();

            // Criando queries em blocos para quantidade de demandas acima de 50 items                             
            if (listaDemandas.Count > 50)
            {
                // List<T>.AddRange is not thread-safe, so this object serializes writes to
                // listaResult. The query call also sits inside the lock, so in practice only
                // building the specification runs concurrently.
                Object sync = new Object();

                // ForAll runs the blocks on several threads, so the merged list follows completion
                // order, not the order of the input ids.
                listaDemandas.Partition(50).AsParallel().ForAll(itens =>
                {
                    IEspecificacao<Demanda> especificacao = DemandaTarefaEspecificacao.CarregarRelatorioDemandas(itens);

                    lock (sync)
                    {
                        listaResult.AddRange(_servicoBD.CarregarPorEspecificacoes(especificacao, t => t.ColaboradoresDemanda, t => t.ApontamentoDemandas.Select(x => x.FotoDemandas)).ToList());
                    }
                });
            }
            else
            {
                // Lists of 50 ids or fewer, including an empty list, use a single query with the
                // same includes as the block path.
                IEspecificacao<Demanda> especificacao = DemandaTarefaEspecificacao.CarregarRelatorioDemandas(listaDemandas);
                listaResult.AddRange(_servicoBD.CarregarPorEspecificacoes(especificacao, t => t.ColaboradoresDemanda, t => t.ApontamentoDemandas.Select(x => x.FotoDemandas)).ToList());
            }

            return listaResult;
        }

        public IEnumerable<RelatorioDemandaExcel> CarregarRelatorioDemandasExcel(int codigoEmpresa, List<int> listaDemandas)
        {
            // Loads demands without includes, because the Excel rows only need scalar fields. The
            // company's users are loaded separately for the join below.
            var demandas = _servicoBD.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarRelatorioDemandas(listaDemandas)).AsEnumerable();
            var usuarios = _servicoBD.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarUsuariosPorEmpresa(codigoEmpresa)).AsEnumerable();

            // An inner join on the responsible code against the user code. A demand whose
            // responsible is not among the company's users is dropped, and a code that matches two
            // users gives two rows. ResponsavelAbertura holds the matched user's name.
            List<RelatorioDemandaExcel> result = demandas
                .Join
                (
                    usuarios,
                    d => d.CodigoResponsavel,
                    u => u.Codigo,
                    (d, u) => new RelatorioDemandaExcel
                    {
                        CodigoDemanda = d.Codigo,
                        CodigoFiscal = d.CodigoFiscal,
                        CodigoMacroSetor = d.CodigoMacroSetor,
                        CodigoBairro = d.CodigoBairro,
                        CodigoRegiao = d.CodigoRegiao,
                        CodigoSetor = d.CodigoSetor,
                        CodigoSubTipoServico = d.CodigoSubTipoServico,
                        CodigoTipoServico = d.CodigoTipoServico,
                        DataAbertura = d.DataAbertura,
                        Origem = d.Origem,
                        ResponsavelAbertura = u.Nome,
                        DataFechamento = d.DataFechamento,
                        Prioridade = d.Prioridade,
                        Status = d.NomeStatus,
                        NomeSolicitante = d.NomeSolicitante,
                        EmailSolicitante = d.EmailSolicitante,
                        TelefoneSolicitante = d.TelefoneSolicitante,
                        Endereco = d.Endereco,
                    }).ToList();

            return result;
        }

        public Usuario CarregarUsuarioPorCodigo(int codigoUsuario)
        {
            // Both branches return whatever CarregarPorCodigo produced.
            var retorno = _servicoBD.CarregarPorCodigo<Usuario>(codigoUsuario);

            if (retorno != null)
                return retorno;

            return null;
        }

        public IEnumerable<Fiscal> CarregarUsuarioPorEmpresa(int codigoEmpresa)
        {
            var especificacao = DemandaTarefaEspecificacao.CarregarUsuariosPorEmpresaETipoFiscal(codigoEmpresa);

            // A null specification gives an empty list and no query is made.
            if (especificacao == null)
                return new List<Fiscal>();

            var listaResult = _servicoBD.CarregarPorEspecificacoes(especificacao).ToList();

            // Each user becomes a Fiscal with Codigo fixed at 0, the user's code in CodigoGrupo
            // and the name in Descricao. For example, user 12 named "Ana" becomes {Codigo 0,
            // CodigoGrupo 12, Descricao "Ana"}. The projection is deferred but runs over the
            // already materialized list.
            var fiscais = listaResult.Select(x => new Fiscal
            {
                Codigo = 0,
                CodigoGrupo = x.Codigo,
                Descricao = x.Nome
            });

            if (fiscais != null)
                return fiscais;

            return new List<Fiscal>();
        }

        public LogotipoEmpresa CarregarLogotipoEmpresa(int codigoEmpresa)
        {
            // Loads every logo and filters in memory, returning the first one for the company, or
            // null if it has none.
            var retorno = _servicoBD.CarregarTodos<LogotipoEmpresa>();
            return retorno.AsQueryable().FirstOrDefault(r => r.CodigoEmpresa == codigoEmpresa);
        }

        public IEnumerable<DemandaApontamentoFoto> CarregarFotosDemanda(int codigoDemanda, int codigoEmpresa)
        {
            IEspecificacao<DemandaApontamento> especificacao = DemandaTarefaEspecificacao.CarregarFotoDemandaPorCodigo(codigoDemanda, codigoEmpresa);

            // Each record contributes its list of photos, loaded through the FotoDemandas include.
            var retorno = _servicoBD.CarregarPorEspecificacoes(especificacao, apontamento => apontamento.FotoDemandas)
               .Select(x => x.FotoDemandas.ToList());

            // The demand is loaded so its service type and subtype can be copied onto every photo,
            // because those values are not on the photo rows.
            var demanda = _servicoBD.CarregarPorCodigo<Demanda>(codigoDemanda);

            List<DemandaApontamentoFoto> fotos = new List<DemandaApontamentoFoto>();
            foreach (var item in retorno)
            {
                // Sets the codes on the loaded photo instances themselves, not on copies.
                item.ForEach(x => { x.CodigoSubTipoServico = demanda.CodigoSubTipoServico; x.CodigoTipoServico = demanda.CodigoTipoServico; });
                fotos.AddRange(item.ToList());
            }

            // Sorts the photos of all records by Data ascending. OrderBy is stable, so photos with
            // equal dates keep their record order.
            return fotos.OrderBy(x => x.Data);
        }
        
        /// <summary>
        /// Works like CarregarRelatorioDemandas but for tasks, with blocks of 50 ids queried in
        /// parallel and merged under a lock. It includes collaborators, records and record photos.
        /// </summary>
        public IEnumerable<Tarefa> RelatorioTarefa(List<int> listaTarefas)
        {
            List<Tarefa> listaResult = new List<Tarefa>();

            // Criando queries em blocos para quantidade de tarefas acima de 50 items                             
            if (listaTarefas.Count > 50)
            {
                Object sync = new Object();

                // Blocks finish in any order, so the result order does not follow listaTarefas.
                listaTarefas.Partition(50).AsParallel().ForAll(itens =>
                {
                    IEspecificacao<Tarefa> especificacao = DemandaTarefaEspecificacao.CarregarRelatorioTarefas(itens);

                    lock (sync)
                    {
                        listaResult.AddRange(_servicoBD.CarregarPorEspecificacoes(especificacao, t => t.ColaboradoresTarefa, t => t.ApontamentoTarefas.Select(x => x.FotoTarefas)).ToList());
                    }
                });
            }
            else
            {
                IEspecificacao<Tarefa> especificacao = DemandaTarefaEspecificacao.CarregarRelatorioTarefas(listaTarefas);
                listaResult.AddRange(_servicoBD.CarregarPorEspecificacoes(especificacao, t => t.ColaboradoresTarefa, t => t.ApontamentoTarefas.Select(x => x.FotoTarefas)).ToList());
            }

            return listaResult;
        }

        #endregion

        #region IDemandaTarefaAppServicoDados

        public TarefaApontamentos CarregarApontamentosTarefa(int codigoTarefa, int codigoSetor)
        {
            IEspecificacao<TabelaVerticalRepositorioForma> especificacao =  DemandaTarefaEspecificacao.CarregarVinculacaoForma(codigoSetor);
            // The first shape linked to the sector is used. With no link, retorno is null and only
            // the task's records are returned, without a shape.
            var retorno = _servicoBD.CarregarPorEspecificacoes(especificacao).AsEnumerable().FirstOrDefault();

            if (retorno == null)
                return new TarefaApontamentos { Apontamentos = CarregarApontamentosTarefa(codigoTarefa) };

            // The shape is loaded by the code stored on the sector link.
            var forma = _servicoBD.CarregarPorCodigo<Forma>(retorno.CodigoForma);

            // Coordinates are loaded separately and assigned before mapping, so the FormaColeta
            // copy carries them.
            forma.Coordenadas = _servicoBD.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarCoordenadasPorForma(forma.Codigo)).ToList();

            TarefaApontamentos result = new TarefaApontamentos
            {
                Forma = forma.MapearPara<FormaColeta>()
            };

            // Repeats the query of the id-only overload below, returning records with their
            // FotoTarefas loaded.
            IEspecificacao<TarefaApontamento> especificacao1 = DemandaTarefaEspecificacao.CarregarApontamentosTarefa(codigoTarefa);

            result.Apontamentos = _servicoBD.CarregarPorEspecificacoes(especificacao1, e => e.FotoTarefas).ToList();

            return result;
        }

        /// <summary>
        /// Returns a task's records with their photos. It is also used on its own when the sector
        /// has no shape linked.
        /// </summary>
        public List<TarefaApontamento> CarregarApontamentosTarefa(int codigoTarefa)
        {
            IEspecificacao<TarefaApontamento> especificacao1 = DemandaTarefaEspecificacao.CarregarApontamentosTarefa(codigoTarefa);
            return _servicoBD.CarregarPorEspecificacoes(especificacao1, e => e.FotoTarefas).ToList();
        }

        #endregion
    }
}
