/*
 * Loads exclusion-list data from the Operacao database context. The public class builds a BD
 * loader, wraps it in a cache decorator, sends every query through the decorator and turns any
 * exception into a logged null. The BD loader reads FCV projects eagerly with their lines, links,
 * exclusions and terminals, then loads all terminal coordinates in one batched pass and attaches
 * each terminal's sorted coordinates.
 */
using Contexto.Operacao.DB;
using Contexto.Operacao.Entidades;
using Dominio.ListaExclusao.Contratos.Dados;
using Dominio.ListaExclusao.Especificacao;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.ListaExclusao.Servicos.Dados
{
    [ActiveClassUnityDados]
    public class ListaExclusaoConsultaServicoDados : IListaExclusaoConsultaServicoDados
    {
        private IConsultaEntidadesDominioServico<ContextoOperacao> _servicoBD;
        private ICache _cache;
        private ListaExclusaoConsultaServicoDadosBD _ServicoListaExclusaoBD;
        private ListaExclusaoConsultaServicoDadosCache _ServicoListaExclusaoCache;

        public ListaExclusaoConsultaServicoDados(IConsultaEntidadesDominioServico<ContextoOperacao> servicoBD, ICache cache)
        {
            _servicoBD = servicoBD;
            _cache = cache;
            _ServicoListaExclusaoBD = new ListaExclusaoConsultaServicoDadosBD(_servicoBD);
            _ServicoListaExclusaoCache = new ListaExclusaoConsultaServicoDadosCache(_ServicoListaExclusaoBD, _cache);
            
        }
        /// <summary>
        /// Disposes the shared query service directly; the BD loader and the decorator are not
        /// disposed here, and their Dispose methods would reach the same service.
        /// </summary>
        public void Dispose()
        {
            _servicoBD.Dispose();
            _cache = null;
            
        }

        /// <summary>
        /// The BD path returns a list, possibly empty, so null from here means an exception was
        /// logged.
        /// </summary>
        public IEnumerable<Projeto> CarregarProjetosFCV(int codigoEmpresa)
        {
            try
            {
                return _ServicoListaExclusaoCache.CarregarProjetosFCV(codigoEmpresa);               
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public IEnumerable<ProjetoLinha> CarregarProjetoLinhaEnlaceComListaExclusaoEntidades(int codigoProjetoFCV)
        {
            try
            {
                // Returns null on any exception, the same as CarregarProjetosFCV.
                return _ServicoListaExclusaoCache.CarregarProjetoLinhaEnlaceComListaExclusaoEntidades(codigoProjetoFCV);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }
    }

    public class ListaExclusaoConsultaServicoDadosBD : IListaExclusaoConsultaServicoDados
    {
        private IConsultaEntidadesDominioServico<ContextoOperacao> _servicoBD;

        public ListaExclusaoConsultaServicoDadosBD(IConsultaEntidadesDominioServico<ContextoOperacao> servicoBD)
        {
            _servicoBD = servicoBD;
        }
        public void Dispose()
        {
            _servicoBD.Dispose();
        }

        public IEnumerable<Projeto> CarregarProjetosFCV(int codigoEmpresa)
        {
            var espCarFCV = ListaExclusaoEspecificacao.CarregarFCVs(codigoEmpresa);
            // Filters by company and the Apagado flag and eagerly includes lines, terminals, each
            // line's links and each link's exclusions; ToList materializes the graph so the later
            // loops run in memory.
            var listaFCV = _servicoBD.CarregarPorEspecificacoes<Projeto>(espCarFCV,
                        t => t.ProjetosLinhas,
                        t => t.ProjetosTerminais,
                        t => t.ProjetosLinhas.Select(e => e.ProjetoEnlaces),
                        t => t.ProjetosLinhas.Select(e => e.ProjetoEnlaces.Select(a => a.ProjetoEnlacesExclusoes)))
                        .ToList();

            // Gathers the group codes of every terminal across all projects, as strings, and loads
            // their coordinates in one pass instead of one query per terminal.
            var terms = CarregarCoordenadas((listaFCV.SelectMany(pp => pp.ProjetosTerminais.Select(c => c.CodigoGrupoEntidade))).ToList());

            listaFCV.AsParallel().ForAll(p =>
            {
                if (p.ProjetosTerminais != null && p.ProjetosTerminais.Count > 0)
                {
                    // Each terminal gets its own new list, filtered from terms, which is only read
                    // here. For example, group code "12" receives every loaded coordinate whose
                    // CodigoGrupoEntidade is 12, ordered by Sequencia. A non-numeric code makes
                    // Convert.ToInt32 throw.
                    p.ProjetosTerminais.AsParallel().ForAll(t => t.Coordenadas = terms.Where(tt => tt.CodigoGrupoEntidade == Convert.ToInt32(t.CodigoGrupoEntidade))
                        .OrderBy(c => c.Sequencia).ToList());
                } 
          });

            return listaFCV;
        }

        public List<TerminalCoordenadas> CarregarCoordenadas(List<string> codigosGrupoEntidade)
        {
            // Codes are parsed to int and deduplicated before counting, so ["5", "5", "7"] becomes
            // two codes.
            var listCodigos = codigosGrupoEntidade.Select(c => Convert.ToInt32(c)).Distinct().ToList();
            // Up to 700 distinct codes go in one query; 701 or more take the batched path.
            if (listCodigos.Count <= 700)
            {
                return _servicoBD.CarregarPorEspecificacoes<TerminalCoordenadas>(
               ListaExclusaoEspecificacao.CarregarCoordenadas(listCodigos)).ToList();
            }
            else
            {
                var retorno = new List<TerminalCoordenadas>();

                // The batches from Partition(500) run under PLINQ, but the lock covers the query
                // as well as AddRange, so one batch reads at a time; the order of the combined
                // list isn't fixed.
                listCodigos.Partition(500).AsParallel().ForAll(l =>
                    {
                        lock (retorno)
                        {
                            retorno.AddRange(_servicoBD.CarregarPorEspecificacoes<TerminalCoordenadas>(
                           ListaExclusaoEspecificacao.CarregarCoordenadas(l)).ToList());
                        }
                    }
                );

                return retorno;
            }
        }

        public List<TerminalCoordenadas> CarregarCoordenadas(string codigoGrupoEntidade)
        {
            // int.Parse throws on a null or non-numeric code.
            var espCarCoordenada = ListaExclusaoEspecificacao.CarregarCoordenadas(int.Parse(codigoGrupoEntidade));
            return _servicoBD.CarregarPorEspecificacoes<TerminalCoordenadas>(espCarCoordenada).ToList();
        }

        public IEnumerable<ProjetoLinha> CarregarProjetoLinhaEnlaceComListaExclusaoEntidades(int codigoProjetoFCV)
        {
            var espCarProjetoLinha = ListaExclusaoEspecificacao.CarregarProjetoLinhaEnlaceComListaExclusaoEntidades(codigoProjetoFCV);
            // Includes each line's links and each link's exclusions; terminals and coordinates
            // aren't requested on this path.
            return _servicoBD.CarregarPorEspecificacoes<ProjetoLinha>(espCarProjetoLinha,
                        t => t.ProjetoEnlaces, t => t.ProjetoEnlaces.Select(e => e.ProjetoEnlacesExclusoes));

        }

    }

    /// <summary>
    /// Forwards both queries and Dispose unchanged to the wrapped service, so its results match the
    /// BD loader's.
    /// </summary>
    public class ListaExclusaoConsultaServicoDadosCache : IListaExclusaoConsultaServicoDados
    {
        private readonly ICache _cache;
        private readonly IListaExclusaoConsultaServicoDados _servico;

        public ListaExclusaoConsultaServicoDadosCache(IListaExclusaoConsultaServicoDados servico, ICache cache)
        {
            _servico = servico;
            _cache = cache;
        }

        public void Dispose() {
            _servico.Dispose();
        }

        public IEnumerable<Projeto> CarregarProjetosFCV(int codigoEmpresa) {
            return _servico.CarregarProjetosFCV(codigoEmpresa);
        }

        public IEnumerable<ProjetoLinha> CarregarProjetoLinhaEnlaceComListaExclusaoEntidades(int codigoProjetoFCV) {
            return _servico.CarregarProjetoLinhaEnlaceComListaExclusaoEntidades(codigoProjetoFCV);
        }
    }
}
