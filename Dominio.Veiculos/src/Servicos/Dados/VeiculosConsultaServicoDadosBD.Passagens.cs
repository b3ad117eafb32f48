using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Area.Comum.Util;
using Contexto.Veiculos.Entidades;
using Dominio.Veiculos.Contratos.Dados;
using Dominio.Veiculos.ObjetoValor;
using InfraEstrutura.Dapper;

namespace Dominio.Veiculos.Servicos.Dados
{
    public partial class VeiculosConsultaServicoDadosBD : IVeiculosConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Metros em um grau de latitude, para a caixa em torno do círculo da passagem.
        /// </summary>
        private const double MetrosPorGrauLatitude = 111320;

        #region Controle de passagem

        /// <summary>
        /// Passagens dos veículos do usuário pelo círculo da consulta no período: os pontos dentro da
        /// caixa do círculo vão em HistoricosPassagem e ConsultarHistoricoPassagemPorQpv2 os agrupa.
        /// </summary>
        public IEnumerable<Passagens> CarregarPassagens(ConsultaPassagem consultaPassagem)
        {
            var codigoUsuario = consultaPassagem.CodigoUsuario;
            // This is not executed here. It is used inside the history query below.
            var veiculosUsuario = _servicoBD.CarregarTodos<VeiculosUsuario>().AsQueryable()
                .Where(vu => vu.CodigoUsuario == codigoUsuario)
                .Select(vu => vu.CodigoVeiculo);

            // ConsultarHistoricoPassagemPorQpv2 reads the points from consultaPassagem, so this
            // assignment must come first.
            consultaPassagem.HistoricosPassagem = ConsultarPontosPassagem(consultaPassagem, _servicoBD.CarregarTodos<RastreamentoHistorico>().AsQueryable().Where(rh => veiculosUsuario.Contains(rh.CodigoVeiculo)));

            return ConsultarHistoricoPassagemPorQpv2(consultaPassagem);
        }

        /// <summary>
        /// Pontos do veículo dentro do círculo depois de date, até o fim do período, em ordem de data;
        /// sem os pontos do veículo já separados, eles são lidos do banco.
        /// </summary>
        public List<HistoricoPassagem> ConsultaPontosDepois(int codigoVeiculo, DateTime date, ConsultaPassagem consultaPassagem, ConcurrentBag<HistoricoPassagem> historicoDatabaseVeiculo)
        {
            // The lower bound is strict and DataFim is inclusive. Since ConsultaPontosAntes uses <
            // date, a point exactly at date is in neither list.
            return CarregarPontosVeiculoNoRaio(codigoVeiculo, consultaPassagem, historicoDatabaseVeiculo)
                .Where(h => h.DataHora > date && h.DataHora <= consultaPassagem.DataFim)
                .OrderBy(h => h.DataHora)
                .ToList();
        }

        /// <summary>
        /// Pontos do veículo dentro do círculo desde o início do período até antes de date.
        /// </summary>
        public List<HistoricoPassagem> ConsultaPontosAntes(int codigoVeiculo, DateTime date, ConsultaPassagem consultaPassagem, ConcurrentBag<HistoricoPassagem> historicoDatabaseVeiculo)
        {
            return CarregarPontosVeiculoNoRaio(codigoVeiculo, consultaPassagem, historicoDatabaseVeiculo)
                .Where(h => h.DataHora >= consultaPassagem.DataInicio && h.DataHora < date)
                .OrderBy(h => h.DataHora)
                .ToList();
        }

        /// <summary>
        /// Linha e operação da tabela em que o veículo rodou no período (sem tabela, a operação em
        /// aberto do veículo) e o último motorista identificado no período, como "matrícula - nome".
        /// </summary>
        public DetalhesPassagem CarregarDetalhesPassagem(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            // An unknown vehicle returns null before any other query.
            var veiculo = _servicoBD.CarregarPorCodigo<Veiculo>(codigoVeiculo);
            if (veiculo == null)
                return null;

            // This picks table links that overlap the period: started by dataFim and open or ended
            // no earlier than dataInicio. The one started last wins.
            var tabela = (from ltv in _servicoBD.CarregarTodos<LinhaTabelaVeiculo>().AsQueryable()
                          join lt in _servicoBD.CarregarTodos<LinhaTabela>().AsQueryable() on ltv.CodigoLinhaTabela equals lt.Codigo
                          where ltv.CodigoVeiculo == codigoVeiculo && ltv.DataHoraInicio <= dataFim && (ltv.DataHoraFim == null || ltv.DataHoraFim >= dataInicio)
                          orderby ltv.DataHoraInicio descending
                          select new { lt.IdentificadorLinha, lt.DescricaoLinha, lt.CodigoOperacao }).FirstOrDefault();

            // A table without an operation also falls back to the open operation.
            var codigoOperacao = tabela != null ? tabela.CodigoOperacao : null;
            // DataFim null or "" marks an open operation. The highest Codigo is taken as the most
            // recent.
            if (!codigoOperacao.HasValue)
                codigoOperacao = _servicoBD.CarregarTodos<VeiculoOperacaoRealizada>().AsQueryable()
                    .Where(o => o.CodigoVeiculo == codigoVeiculo && (o.DataFim == null || o.DataFim == ""))
                    .OrderByDescending(o => o.Codigo)
                    .Select(o => (int?)o.CodigoOperacao)
                    .FirstOrDefault();

            var operacao = codigoOperacao.HasValue
                ? _servicoBD.CarregarTodos<Operacoes>().AsQueryable().Where(o => o.Codigo == codigoOperacao.Value).Select(o => o.Descricao).FirstOrDefault()
                : null;

            // BETWEEN includes both ends. Rows with an empty MOTORISTA are skipped, and FIRST 1
            // with DESC returns the latest.
            const string consultaMotorista = @"
                SELECT FIRST 1 MOTORISTA FROM ESTATISTICOS_AVLS
                WHERE CODIGOVEICULO = @CodigoVeiculo AND DATAHORA BETWEEN @DataInicio AND @DataFim AND MOTORISTA <> ''
                ORDER BY DATAHORA DESC";

            var cracha = _repositoryDapper.GetOne<string>(consultaMotorista, new { CodigoVeiculo = codigoVeiculo, DataInicio = dataInicio, DataFim = dataFim });
            // When the badge matches no driver, the raw badge is shown instead of "matrícula -
            // nome".
            var motorista = string.IsNullOrWhiteSpace(cracha) ? null : _servicoComum.CarregarMotoristaPorCracha(veiculo.CodigoEmpresa, cracha);

            return new DetalhesPassagem
            {
                Linha = tabela != null ? tabela.IdentificadorLinha + " - " + tabela.DescricaoLinha : null,
                Operacao = operacao,
                Motorista = motorista != null ? motorista.Matricula + " - " + motorista.Nome : cracha
            };
        }

        /// <summary>
        /// Para cada usuário não apagado do tipo, os grupos de controle que ele controla (descrições
        /// separadas por vírgula).
        /// </summary>
        public PermissoesControlePassagem CarregarPermissoesControlePassagemTipoUsuario(int codigoTipoUsuario)
        {
            // These are inner joins. Users without a non-deleted group are absent from the result.
            var grupos = (from u in _servicoBD.CarregarTodos<Usuario>().AsQueryable()
                          join ug in _servicoBD.CarregarTodos<UsuarioGrupoControle>().AsQueryable() on u.Codigo equals ug.CodigoUsuario
                          join g in _servicoBD.CarregarTodos<GruposControle>().AsQueryable() on ug.CodigoGrupoControle equals g.Codigo
                          where u.CodigoTipoUsuario == codigoTipoUsuario && u.Apagado == "F" && g.Apagado == "F"
                          select new { u.Nome, g.Descricao }).ToList();

            // Blank names are dropped because a null key would make ToDictionary throw. Users
            // sharing a name merge into one entry, and descriptions are de-duplicated.
            return new PermissoesControlePassagem
            {
                permissoes = grupos
                    .Where(g => !string.IsNullOrWhiteSpace(g.Nome))
                    .GroupBy(g => g.Nome)
                    .ToDictionary(g => g.Key, g => string.Join(",", g.Select(x => x.Descricao).Distinct()))
            };
        }

        /// <summary>
        /// Para cada veículo de codigos (códigos separados por vírgula), a linha da tabela em que ele
        /// entrou por último, sem pontos nem relacionamentos.
        /// </summary>
        public IEnumerable<LinhaDE> CarregarLinhaVeiculo(string codigos)
        {
            // Null or empty input gives an empty list, while a non-numeric entry throws
            // FormatException. For example, "3, 7,,9" becomes [3, 7, 9].
            var codigosVeiculos = (codigos ?? string.Empty).Split(',')
                .Select(c => c.Trim()).Where(c => c.Length > 0).Select(int.Parse).ToList();

            // Returning early skips a query whose Contains would match nothing.
            if (!codigosVeiculos.Any())
                return new List<LinhaDE>();

            // The cast lets the int key join the nullable CodigoLinha. Tables with no line drop
            // out.
            var consulta = (from ltv in _servicoBD.CarregarTodos<LinhaTabelaVeiculo>().AsQueryable()
                            join lt in _servicoBD.CarregarTodos<LinhaTabela>().AsQueryable() on ltv.CodigoLinhaTabela equals lt.Codigo
                            join l in _servicoBD.CarregarTodos<Linha>().AsQueryable() on lt.CodigoLinha equals (int?)l.Codigo
                            where codigosVeiculos.Contains(ltv.CodigoVeiculo)
                            select new { ltv.CodigoVeiculo, ltv.DataHoraInicio, l.Codigo, l.Identificador, l.Descricao }).ToList();

            // Grouping runs in memory and keeps the latest DataHoraInicio per vehicle. Vehicles
            // without a table link are absent.
            return consulta
                .GroupBy(x => x.CodigoVeiculo)
                .Select(g => g.OrderByDescending(x => x.DataHoraInicio).First())
                .Select(x => new LinhaDE { CodigoVeiculo = x.CodigoVeiculo, Codigo = x.Codigo, Identificador = x.Identificador, Descricao = x.Descricao })
                .ToList();
        }

        #endregion

        #region Métodos Privados

        private List<HistoricoPassagem> CarregarPontosVeiculoNoRaio(int codigoVeiculo, ConsultaPassagem consultaPassagem, ConcurrentBag<HistoricoPassagem> historicoDatabaseVeiculo)
        {
            // A supplied bag replaces the database read, and null entries in it are skipped. The
            // bag may hold other vehicles, hence the vehicle filter below.
            var pontos = historicoDatabaseVeiculo != null
                ? historicoDatabaseVeiculo.Where(h => h != null).ToList()
                : ConsultarPontosPassagem(consultaPassagem, _servicoBD.CarregarTodos<RastreamentoHistorico>().AsQueryable().Where(rh => rh.CodigoVeiculo == codigoVeiculo));

            var centro = new Posicao(consultaPassagem.Latitude, consultaPassagem.Longitude);
            // The box filter is coarse, so this is the exact circle test. Points without DataHora
            // are dropped.
            return pontos.Where(h => h.CodigoVeiculo == codigoVeiculo && h.DataHora.HasValue && IdentificaPontoForma.IsPointInCircle(consultaPassagem.Raio, centro, h.Posicao())).ToList();
        }

        /// <summary>
        /// Pontos do histórico no período dentro da caixa que contém o círculo da consulta (em
        /// milionésimos de grau, como gravados), com os dados do veículo.
        /// </summary>
        private List<HistoricoPassagem> ConsultarPontosPassagem(ConsultaPassagem consultaPassagem, IQueryable<RastreamentoHistorico> historicos)
        {
            // Half the box size in degrees: 500 m / 111320 ≈ 0.00449°. Longitude degrees shrink by
            // cos(latitude); at -23.5°, cos ≈ 0.917, giving ≈ 0.0049°. The 0.01 floor keeps the
            // division finite near the poles, where cos reaches 0.
            var deltaLatitude = consultaPassagem.Raio / MetrosPorGrauLatitude;
            var deltaLongitude = consultaPassagem.Raio / (MetrosPorGrauLatitude * Math.Max(Math.Cos(consultaPassagem.Latitude * Math.PI / 180), 0.01));
            // Floor on the minimum and Ceiling on the maximum only widen the box, so rounding
            // never cuts into the circle. For example, -23.55° × 1e6 = -23550000.
            var latitudeMinima = (int)Math.Floor((consultaPassagem.Latitude - deltaLatitude) * 1e6);
            var latitudeMaxima = (int)Math.Ceiling((consultaPassagem.Latitude + deltaLatitude) * 1e6);
            var longitudeMinima = (int)Math.Floor((consultaPassagem.Longitude - deltaLongitude) * 1e6);
            var longitudeMaxima = (int)Math.Ceiling((consultaPassagem.Longitude + deltaLongitude) * 1e6);
            var dataInicio = consultaPassagem.DataInicio;
            var dataFim = consultaPassagem.DataFim;

            var pontos = (from rh in historicos
                          join v in _servicoBD.CarregarTodos<Veiculo>().AsQueryable() on rh.CodigoVeiculo equals v.Codigo
                          where rh.DataHora >= dataInicio && rh.DataHora <= dataFim
                             && rh.Latitude >= latitudeMinima && rh.Latitude <= latitudeMaxima
                             && rh.Longitude >= longitudeMinima && rh.Longitude <= longitudeMaxima
                          select new
                          {
                              rh.Codigo,
                              rh.CodigoVeiculo,
                              rh.DataHora,
                              rh.Latitude,
                              rh.Longitude,
                              rh.Velocidade,
                              rh.Parado,
                              v.Identificador,
                              v.Placa,
                              v.Descricao,
                              v.CodigoTipo
                          }).ToList();

            // Parado becomes true only for "T". Any other value is false.
            return pontos.Select(p => new HistoricoPassagem
            {
                Codigo = p.Codigo,
                CodigoVeiculo = p.CodigoVeiculo,
                DataHora = p.DataHora,
                Latitude = p.Latitude,
                Longitude = p.Longitude,
                Velocidade = p.Velocidade,
                Parado = p.Parado == "T",
                Identificador = p.Identificador,
                Placa = p.Placa,
                Descricao = p.Descricao,
                TipoVeiculo = p.CodigoTipo
            }).ToList();
        }

        #endregion
    }
}
