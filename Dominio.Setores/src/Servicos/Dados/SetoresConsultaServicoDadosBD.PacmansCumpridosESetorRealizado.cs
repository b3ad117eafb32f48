/*
 * Reads sector data for two queries: the fulfilled pacmans of one fulfilment sector joined with
 * their route points, and the realized sectors of a sector and execution date. Both go through
 * _servicoBD. The first builds a LINQ join over two loaded entity sets. The second loads realized
 * sectors by specification, then makes one extra query for the collection records of their manual
 * sectors and rebuilds each sector's SetoresColeta from them.
 */
namespace Dominio.Setores.Servicos.Dados
{
    #region Referências

    using Contexto.Setores.DB;
    using Dominio.Setores.Contratos.Dados;
    using Dominio.Setores.Especificacao;
    using Dominio.Setores.ObjetoValor;
    using Dominio.Setores.Servicos.Dados.Mapeamento;
    using InfraEstrutura.Geral.Dominio.Contexto;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    #endregion

    internal partial class SetoresConsultaServicoDadosBD : ISetoresConsultaServicoDados, IDisposable
    {
        /// <param name="codigoSetorCumprimento">Parâmetro codigoSetorCumprimento do tipo int.</param>
        /// <returns>Retorna dados do(s) todo(s) pacman(s) referentes ao setor de cumprimento buscado.</returns>
        public IEnumerable<Pacman> CarregarPacmansCumprimentoPorSetorCumprimento(int codigoSetorCumprimento)
        {
            // Both entity sets are loaded whole through CarregarTodos, and all filtering is left
            // to the query below.
            var setorCumprimentosPacman = _servicoBD.CarregarTodos<Contexto.Setores.Entidades.SetorCumprimentoPacman>().AsQueryable();
            var setorRotasPacman        = _servicoBD.CarregarTodos<Contexto.Setores.Entidades.SetorRotaPacman>().AsQueryable();

            // This is an inner join, so a fulfilment row without a matching route point is
            // dropped. A row is kept only when the route point is active ("T") and the fulfilment
            // is marked done ("T").
            var Pacmans =   from scp in setorCumprimentosPacman
                            join srp in setorRotasPacman on scp.CodigoPacman equals srp.Codigo
                            where scp.CodigoCumprimento == codigoSetorCumprimento && srp.Ativo.Equals("T") && scp.Cumprido.Equals("T")
                            select new Pacman
                            {
                                Cumprido = scp.Cumprido,
                                Latitude = srp.Latitude,
                                Longitude = srp.Longitude,
                                CodigoTrecho = srp.CodigoTrecho,
                                Sequencia = srp.Sequencia ?? 0,
                                OrdemCumprido = scp.OrdemCumprido ?? 0,
                                Tipo = srp.Tipo,
                                TransversalInicio = srp.TransversalInicio,
                                TransversalFim = srp.TransversalFim,
                                Rua = srp.Rua,
                                CodigoRota = srp.CodigoRota,
                                Codigo = srp.Codigo,
                                Trena = scp.Trena,
                                TrenaDelta = scp.TrenaDelta,
                                TrenaDeltaAbs = scp.TrenaDeltaAbs,
                                DataHora = scp.DataHora
                            };

            // The query is returned unevaluated and runs each time the caller enumerates it.
            return Pacmans;
        }

        public IEnumerable<Contexto.Setores.Entidades.SetorRealizado> CarregarSetorRealizado(int? codigoSetor, DateTime dtExecucao)
        {
            var setoresRealizados = _servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarSetoresRealizadosCodigo(codigoSetor, dtExecucao), s => s.SetoresColeta, s => s.Veiculo, s => s.SetoresManuais).ToList();
            // Gathers the codes of manual sectors whose Apagado is Falso across every realized
            // sector, so their collection records come back in a single query.
            var setoresManuaisColeta = _servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarSetoresManuaisColeta(setoresRealizados.SelectMany(x => x.SetoresManuais.Where(z => z.Apagado == Contexto.Setores.Tipos.TiposLogicos.Falso).Select(z => z.Codigo)).ToList())).ToList();

            setoresRealizados.ForEach(sr =>
            {
                // This finds the first entry with sr's code, which is sr itself unless codes
                // repeat.
                var setorRealizado = setoresRealizados.FirstOrDefault(x => x.Codigo == sr.Codigo);
                var setoresColeta = setoresManuaisColeta.Where(x => setorRealizado.SetoresManuais.Any(z => z.Codigo == x.CodigoSetorManual));
                // If some loaded record matches one of this sector's manual sectors by
                // CodigoSetorManual, the matches are converted with ParseToSetoresColeta.
                // Otherwise the eagerly loaded SetoresColeta is kept, copied into a new list.
                sr.SetoresColeta = (setoresColeta.Any() ? setoresColeta.Select(x => ParseToSetoresColeta(x, setorRealizado)) : sr.SetoresColeta).ToList();
            });

            return setoresRealizados;
        }
    }
}
