using System;
using System.Collections.Generic;
using System.Linq;
using Area.Comum.Util;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.Contratos.Dados;
using Dominio.VeiculosGenerico.Enumeradores;
using Dominio.VeiculosGenerico.Especificacao;
using Dominio.VeiculosGenerico.ObjetoValor;
using InfraEstrutura.Dapper;

namespace Dominio.VeiculosGenerico.Servicos.Dados
{
    public partial class VeiculosGenericoConsultaServicoDadosBD : IVeiculosGenericoConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Metros em um grau de latitude, para a caixa em torno do círculo da passagem.
        /// </summary>
        private const double MetrosPorGrauLatitude = 111320;

        #region Referências

        /// <summary>
        /// Referências e clientes dos tipos vinculados à operação, agrupados por tipo, cada um com a
        /// área do seu setor (ou o contorno do macrossetor quando não há setor).
        /// </summary>
        public Referencias CarregarReferenciasPorCodigoOperacao(int codigoOperacao)
        {
            // The type codes stay a query and are used inside Contains below, so they are not
            // loaded into a list first.
            var tiposReferencias = _servicoBD.CarregarTodos<OperacaoTipoReferencia>().AsQueryable()
                .Where(o => o.CodigoOperacoes == codigoOperacao)
                .Select(o => o.CodigoTipoReferencias);
            var tiposClientes = _servicoBD.CarregarTodos<OperacaoTipoCliente>().AsQueryable()
                .Where(o => o.CodigoOperacoes == codigoOperacao)
                .Select(o => o.CodigoTiposClientes);

            var referencias = MontarReferencias(_servicoBD.CarregarTodos<Referencia>().AsQueryable().Where(r => r.Apagado == "F" && tiposReferencias.Contains(r.CodigoTipoReferencia)));
            var clientes = MontarClientes(_servicoBD.CarregarTodos<Clientes>().AsQueryable().Where(c => c.Apagado == "F" && tiposClientes.Contains(c.CodigoClienteTipos)));
            // One area load covers referências and clientes together. The groups below hold these
            // same objects, so they see the filled areas.
            PreencherAreas(referencias.Concat(clientes).ToList());

            return new Referencias
            {
                Referencia = AgruparPorTipo(referencias),
                Cliente = AgruparPorTipo(clientes)
            };
        }

        /// <summary>
        /// Referências e clientes da empresa cuja descrição contém o valor, sem diferenciar
        /// maiúsculas.
        /// </summary>
        public IEnumerable<ReferenciaForma> ConsultaReferencias(string valor, int codigoEmpresa)
        {
            // Both sides are upper-cased to ignore case. A null or empty value matches every
            // non-deleted referência and cliente of the company.
            var termo = (valor ?? string.Empty).ToUpper();

            var referencias = MontarReferencias(_servicoBD.CarregarTodos<Referencia>().AsQueryable().Where(r => r.Apagado == "F" && r.CodigoEmpresa == codigoEmpresa && r.Descricao.ToUpper().Contains(termo)));
            var clientes = MontarClientes(_servicoBD.CarregarTodos<Clientes>().AsQueryable().Where(c => c.Apagado == "F" && c.CodigoEmpresa == codigoEmpresa && c.Descricao.ToUpper().Contains(termo)));

            var formas = referencias.Concat(clientes).OrderBy(f => f.Descricao).ToList();
            PreencherAreas(formas);
            return formas;
        }

        #endregion

        #region Setores

        /// <summary>
        /// Setores do usuário cuja descrição ou apelido contém o valor, com as áreas e coordenadas.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresComCoordenadas(string valor, int codigoUsuario)
        {
            // A null description or apelido counts as empty. An empty term matches every sector of
            // the user.
            var termo = (valor ?? string.Empty).ToUpper();
            var setores = CarregarSetoresUsuario(codigoUsuario)
                .Where(s => (s.Descricao ?? string.Empty).ToUpper().Contains(termo) || (s.Apelido ?? string.Empty).ToUpper().Contains(termo))
                .ToList();

            // One area query serves all the sectors; its results are then split by sector code.
            var areas = ConsultarAreasComCoordenadas(setores.Select(s => s.Codigo).Distinct().ToList());
            setores.ForEach(s => s.Areas = areas.Where(a => a.CodigoSetor == s.Codigo).ToList());

            return setores;
        }

        public IEnumerable<SetorArea> CarregarAreasSetor(int codigoSetor)
        {
            return ConsultarAreasComCoordenadas(new List<int> { codigoSetor });
        }

        public IEnumerable<MacroSetor> CarregarMacroSetores(int codigoEmpresa)
        {
            return _servicoBD.CarregarPorEspecificacoes(VeiculosGenericoEspecificacao.CarregarMacroSetoresEmpresa(codigoEmpresa)).OrderBy(m => m.Descricao).ToList();
        }

        public IEnumerable<MacroSetorCoordenada> CarregarCoordenadasMacroSetor(int codigoMacroSetor)
        {
            return _servicoBD.CarregarPorEspecificacoes(VeiculosGenericoEspecificacao.CarregarMacroSetorCoordenadas(codigoMacroSetor)).OrderBy(c => c.Codigo).ToList();
        }

        /// <summary>
        /// Descrição do setor em que o veículo está (a realização de setor ainda aberta mais recente);
        /// nulo quando não há nenhuma.
        /// </summary>
        public string CarregarSetorVeiculo(int codigoVeiculo)
        {
            // The cast to int? lets the nullable sector code join. A realização is open while
            // DataHoraFim is null; if several are open, the latest start wins.
            return (from sr in _servicoBD.CarregarTodos<SetorRealizado>().AsQueryable()
                    join s in _servicoBD.CarregarTodos<Setor>().AsQueryable() on sr.CodigoSetor equals (int?)s.Codigo
                    where sr.CodigoVeiculo == codigoVeiculo && sr.DataHoraFim == null
                    orderby sr.DataHoraInicio descending
                    select s.Descricao).FirstOrDefault();
        }

        #endregion

        #region Controle de passagem

        /// <summary>
        /// Passagens dos veículos do usuário pelo círculo da consulta (e pela área, quando ela vem
        /// com um polígono) no período: uma por veículo, com os pontos dentro em ordem de data.
        /// </summary>
        public IEnumerable<Passagens> CarregarPassagens(ConsultaPassagem consultaPassagem)
        {
            var centro = new Posicao(consultaPassagem.Latitude, consultaPassagem.Longitude);
            // Raio is in metres and the deltas are in degrees. Raio 1113.2 gives a latitude delta
            // of 0.01°.
            var deltaLatitude = consultaPassagem.Raio / MetrosPorGrauLatitude;
            // A degree of longitude shrinks with cos(latitude). At 60° cos is 0.5, so 1113.2 m
            // gives 0.02°. The 0.01 floor keeps the divisor above zero near the poles.
            var deltaLongitude = consultaPassagem.Raio / (MetrosPorGrauLatitude * Math.Max(Math.Cos(consultaPassagem.Latitude * Math.PI / 180), 0.01));
            // Stored positions are compared as integer millionths of a degree. Floor and Ceiling
            // widen the box outward, so no point inside is lost: -23.51° becomes -23510000.
            var latitudeMinima = (int)Math.Floor((consultaPassagem.Latitude - deltaLatitude) * 1e6);
            var latitudeMaxima = (int)Math.Ceiling((consultaPassagem.Latitude + deltaLatitude) * 1e6);
            var longitudeMinima = (int)Math.Floor((consultaPassagem.Longitude - deltaLongitude) * 1e6);
            var longitudeMaxima = (int)Math.Ceiling((consultaPassagem.Longitude + deltaLongitude) * 1e6);
            var dataInicio = consultaPassagem.DataInicio;
            var dataFim = consultaPassagem.DataFim;
            var codigoUsuario = consultaPassagem.CodigoUsuario;

            var veiculosUsuario = _servicoBD.CarregarTodos<VeiculosUsuario>().AsQueryable()
                .Where(vu => vu.CodigoUsuario == codigoUsuario)
                .Select(vu => vu.CodigoVeiculo);

            // The box is only a coarse filter; the exact circle test runs in memory below. Both
            // ends of the period are inclusive. Points of vehicles missing from Veiculo are
            // dropped by the join.
            var pontos = (from rh in _servicoBD.CarregarTodos<RastreamentoHistorico>().AsQueryable()
                          join v in _servicoBD.CarregarTodos<Veiculo>().AsQueryable() on rh.CodigoVeiculo equals v.Codigo
                          where veiculosUsuario.Contains(rh.CodigoVeiculo)
                             && rh.DataHora >= dataInicio && rh.DataHora <= dataFim
                             && rh.Latitude >= latitudeMinima && rh.Latitude <= latitudeMaxima
                             && rh.Longitude >= longitudeMinima && rh.Longitude <= longitudeMaxima
                          select new
                          {
                              rh.Codigo,
                              rh.CodigoVeiculo,
                              rh.DataHora,
                              rh.DataHoraGMT,
                              rh.Latitude,
                              rh.Longitude,
                              rh.Velocidade,
                              rh.Parado,
                              v.Identificador,
                              v.Placa,
                              v.Descricao,
                              v.CodigoTipo
                          }).ToList();

            var poligono = consultaPassagem.Area != null ? consultaPassagem.Area.Coordenadas : null;

            var historicos = pontos.Select(p => new HistoricoPassagem
            {
                Codigo = p.Codigo,
                CodigoVeiculo = p.CodigoVeiculo,
                DataHora = p.DataHora,
                DataHoraGMT = p.DataHoraGMT,
                Latitude = p.Latitude,
                Longitude = p.Longitude,
                Velocidade = p.Velocidade,
                Parado = p.Parado == "T",
                Identificador = p.Identificador,
                Placa = p.Placa,
                Descricao = p.Descricao,
                TipoVeiculo = p.CodigoTipo
            })
            .Where(h =>
            {
                var posicao = h.Posicao();
                // The circle always decides. A polygon with fewer than 3 points is ignored, so
                // then only the circle applies.
                return IdentificaPontoForma.IsPointInCircle(consultaPassagem.Raio, centro, posicao)
                    && (poligono == null || poligono.Count < 3 || IdentificaPontoForma.IsPointInPolygon(poligono, posicao, false));
            });

            // Vehicles with no point inside do not appear. Each group keeps its points in date
            // order.
            return historicos
                .GroupBy(h => h.CodigoVeiculo)
                .Select(g => new Passagens { Veiculo = g.Key, Historico = g.OrderBy(h => h.DataHora).ToList() })
                .ToList();
        }

        /// <summary>
        /// Detalhes de uma passagem: o setor realizado pelo veículo no período (com o controle), as
        /// operações vinculadas ao veículo e o último motorista identificado até o fim do período.
        /// </summary>
        public DetalhesPassagem CarregarDetalhesPassagens(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            var veiculo = _servicoBD.CarregarPorCodigo<Veiculo>(codigoVeiculo);
            // Returns null when the vehicle code does not exist.
            if (veiculo == null)
                return null;

            // A realização overlaps the period when it starts by dataFim and is either open or
            // ends at or after dataInicio. Of those, the latest start wins.
            var setorRealizado = (from sr in _servicoBD.CarregarTodos<SetorRealizado>().AsQueryable()
                                  join s in _servicoBD.CarregarTodos<Setor>().AsQueryable() on sr.CodigoSetor equals (int?)s.Codigo
                                  where sr.CodigoVeiculo == codigoVeiculo && sr.DataHoraInicio <= dataFim && (sr.DataHoraFim == null || sr.DataHoraFim >= dataInicio)
                                  orderby sr.DataHoraInicio descending
                                  select new { s.Descricao, sr.Controle }).FirstOrDefault();

            return new DetalhesPassagem
            {
                CodigoEmpresa = veiculo.CodigoEmpresa,
                Setor = setorRealizado != null ? setorRealizado.Descricao : null,
                Controle = setorRealizado != null ? setorRealizado.Controle : null,
                Operacao = string.Join(", ", ConsultarOperacoesVinculadas(codigoVeiculo).Select(o => o.DescricaoOperacao)),
                Motorista = CarregarMotoristaAte(veiculo, dataFim)
            };
        }

        /// <summary>
        /// Para cada usuário do tipo, os grupos de controle que ele controla (nome do usuário e
        /// descrições dos grupos separadas por vírgula).
        /// </summary>
        public PermissoesControlePassagem CarregarPermissoesControlePassagemTipoUsuario(int codigoTipoUsuario)
        {
            // Deleted users and deleted groups are left out. The type code goes in as a parameter.
            const string consultaSql = @"
                SELECT U.NOME NOMEUSUARIO, GC.DESCRICAO DESCRICAOGRUPOCONTROLE
                FROM USUARIOS U
                JOIN USUARIOS_GRUPOSCONTROLE UGC ON UGC.CODIGOUSUARIO = U.CODIGO
                JOIN GRUPOSCONTROLE GC ON GC.CODIGO = UGC.CODIGOGRUPOCONTROLE
                WHERE U.CODIGOTIPOUSUARIO = @codigoTipoUsuario AND U.APAGADO = 'F' AND GC.APAGADO = 'F'";

            var grupos = _repositoryDapper.GetList<UsuarioGrupoControlePassagem>(consultaSql, new { codigoTipoUsuario }).ToList();

            return new PermissoesControlePassagem
            {
                permissoes = grupos
                    .Where(g => !string.IsNullOrWhiteSpace(g.NomeUsuario))
                    .GroupBy(g => g.NomeUsuario)
                    .ToDictionary(g => g.Key, g => string.Join(", ", g.Select(x => x.DescricaoGrupoControle).Distinct()))
            };
        }

        #endregion

        #region Métodos privados

        private List<ReferenciaForma> MontarReferencias(IQueryable<Referencia> referencias)
        {
            // The left join keeps referências without an area. A referência whose type is deleted
            // is dropped by the filter on t.
            var consulta = (from r in referencias
                            join t in _servicoBD.CarregarTodos<ReferenciaTipo>().AsQueryable() on r.CodigoTipoReferencia equals t.Codigo
                            join a in _servicoBD.CarregarTodos<ReferenciaArea>().AsQueryable().Where(x => x.Apagado == "F") on r.Codigo equals a.CodigoReferencia into areas
                            from a in areas.DefaultIfEmpty()
                            where t.Apagado == "F"
                            select new
                            {
                                r.Codigo,
                                r.Descricao,
                                r.ChaveEstrangeira,
                                r.CodigoTipoReferencia,
                                Tipo = t.Descricao,
                                r.Contato,
                                r.Telefone,
                                r.Endereco,
                                r.Bairro,
                                r.Cidade,
                                r.Observacao,
                                r.Latitude,
                                r.Longitude,
                                r.Raio,
                                CodigoSetor = a != null ? a.CodigoSetor : null,
                                CodigoMacroSetor = a != null ? a.CodigoMacroSetor : null
                            }).ToList();

            // A referência with several areas gives one row per area. Only the first row per code
            // is kept, so its sector comes from whichever row comes first.
            return consulta.GroupBy(x => x.Codigo).Select(g => g.First()).Select(x => new ReferenciaForma
            {
                Codigo = x.Codigo,
                Descricao = x.Descricao,
                Identificador = x.ChaveEstrangeira,
                CodigoTipo = x.CodigoTipoReferencia,
                Tipo = x.Tipo,
                Contato = x.Contato,
                Telefone = x.Telefone,
                Endereco = x.Endereco,
                Bairro = x.Bairro,
                Cidade = x.Cidade,
                Observacao = x.Observacao,
                Latitude = x.Latitude,
                Longitude = x.Longitude,
                Raio = x.Raio,
                CodigoSetor = x.CodigoSetor,
                CodigoMacroSetor = x.CodigoMacroSetor,
                TipoReferencia = TipoReferencia.Referencia
            }).ToList();
        }

        private List<ReferenciaForma> MontarClientes(IQueryable<Clientes> clientes)
        {
            // Same rules as MontarReferencias: clientes without an area stay, clientes of deleted
            // types are dropped.
            var consulta = (from c in clientes
                            join t in _servicoBD.CarregarTodos<ClienteTipo>().AsQueryable() on c.CodigoClienteTipos equals t.Codigo
                            join a in _servicoBD.CarregarTodos<ClienteArea>().AsQueryable().Where(x => x.Apagado == "F") on c.Codigo equals a.CodigoCliente into areas
                            from a in areas.DefaultIfEmpty()
                            where t.Apagado == "F"
                            select new
                            {
                                c.Codigo,
                                c.Descricao,
                                c.ChaveEstrangeira,
                                c.CodigoClienteTipos,
                                Tipo = t.Descricao,
                                c.Contato,
                                c.Telefone,
                                c.Endereco,
                                c.Bairro,
                                c.Cidade,
                                c.Observacao,
                                c.Latitude,
                                c.Longitude,
                                c.Raio,
                                CodigoSetor = a != null ? a.CodigoSetor : null,
                                CodigoMacroSetor = a != null ? a.CodigoMacroSetor : null
                            }).ToList();

            // Only the first row per cliente code is kept, so a cliente with several areas takes
            // the sector of the first row.
            return consulta.GroupBy(x => x.Codigo).Select(g => g.First()).Select(x => new ReferenciaForma
            {
                Codigo = x.Codigo,
                Descricao = x.Descricao,
                Identificador = x.ChaveEstrangeira,
                CodigoTipo = x.CodigoClienteTipos,
                Tipo = x.Tipo,
                Contato = x.Contato,
                Telefone = x.Telefone,
                Endereco = x.Endereco,
                Bairro = x.Bairro,
                Cidade = x.Cidade,
                Observacao = x.Observacao,
                Latitude = x.Latitude,
                Longitude = x.Longitude,
                Raio = x.Raio,
                CodigoSetor = x.CodigoSetor,
                CodigoMacroSetor = x.CodigoMacroSetor,
                TipoReferencia = TipoReferencia.Cliente
            }).ToList();
        }

        /// <summary>
        /// A área de cada forma: as áreas do setor, ou o contorno do macrossetor como uma única área
        /// com o código do macrossetor.
        /// </summary>
        private void PreencherAreas(List<ReferenciaForma> formas)
        {
            // A null code compares false with "> 0", so only formas with a positive sector code
            // load setor areas.
            var areas = ConsultarAreasComCoordenadas(formas.Where(f => f.CodigoSetor > 0).Select(f => f.CodigoSetor.Value).Distinct().ToList());

            // The macrossetor contour is used only when there is no positive sector code.
            var macroSetores = formas.Where(f => !(f.CodigoSetor > 0) && f.CodigoMacroSetor > 0).Select(f => f.CodigoMacroSetor.Value).Distinct().ToList();
            var coordenadasMacroSetores = macroSetores.Any()
                ? _servicoBD.CarregarTodos<MacroSetorCoordenada>().AsQueryable().Where(c => macroSetores.Contains(c.CodigoMacroSetor)).OrderBy(c => c.Codigo).ToList()
                : new List<MacroSetorCoordenada>();

            // A forma with neither a sector nor a macrossetor gets an empty list, never null.
            formas.ForEach(f =>
            {
                if (f.CodigoSetor > 0)
                    f.Area = areas.Where(a => a.CodigoSetor == f.CodigoSetor.Value).ToList();
                else if (f.CodigoMacroSetor > 0)
                    f.Area = new List<SetorArea>
                    {
                        new SetorArea
                        {
                            // The single area and its coordinates carry the macrossetor code, not
                            // an area code.
                            Codigo = f.CodigoMacroSetor.Value,
                            Coordenadas = coordenadasMacroSetores
                                .Where(c => c.CodigoMacroSetor == f.CodigoMacroSetor.Value)
                                .Select(c => new SetorAreaCoordenada { Codigo = c.Codigo, CodigoArea = c.CodigoMacroSetor, Latitude = c.Latitude, Longitude = c.Longitude })
                                .ToList()
                        }
                    };
                else
                    f.Area = new List<SetorArea>();
            });
        }

        private static List<TiposReferencias> AgruparPorTipo(List<ReferenciaForma> formas)
        {
            // Groups are keyed by code and description together. Groups and their items are both
            // ordered by description.
            return formas
                .GroupBy(f => new { f.CodigoTipo, f.Tipo })
                .Select(g => new TiposReferencias { Codigo = g.Key.CodigoTipo, Descricao = g.Key.Tipo, Referencias = g.OrderBy(f => f.Descricao).ToList() })
                .OrderBy(t => t.Descricao)
                .ToList();
        }

        /// <summary>
        /// Áreas dos setores com as coordenadas em ordem, em cópias sem as navegações de volta
        /// (área do setor, área da coordenada), para irem inteiras ao cliente.
        /// </summary>
        private List<SetorArea> ConsultarAreasComCoordenadas(List<int> codigosSetores)
        {
            // A null or empty list returns an empty result without querying.
            if (codigosSetores == null || codigosSetores.Count == 0)
                return new List<SetorArea>();

            // A null Coordenadas becomes an empty list. Coordinates are ordered by code.
            return _servicoBD.CarregarPorEspecificacoes(VeiculosGenericoEspecificacao.CarregarAreasPorSetores(codigosSetores), a => a.Coordenadas)
                .Select(a => new SetorArea
                {
                    Codigo = a.Codigo,
                    CodigoSetor = a.CodigoSetor,
                    Descricao = a.Descricao,
                    Minerado = a.Minerado,
                    Latitude = a.Latitude,
                    Longitude = a.Longitude,
                    Coordenadas = (a.Coordenadas ?? new List<SetorAreaCoordenada>())
                        .OrderBy(c => c.Codigo)
                        .Select(c => new SetorAreaCoordenada { Codigo = c.Codigo, CodigoArea = c.CodigoArea, Latitude = c.Latitude, Longitude = c.Longitude })
                        .ToList()
                }).ToList();
        }

        /// <summary>
        /// Crachá da última sessão com motorista do veículo até a data, como "matrícula - nome"
        /// quando o motorista é achado na empresa do veículo.
        /// </summary>
        private string CarregarMotoristaAte(Veiculo veiculo, DateTime dataFim)
        {
            // The query takes only the latest non-empty crachá at or before dataFim.
            const string consultaSql = @"
                SELECT FIRST 1 MOTORISTA FROM ESTATISTICOS_AVLS
                WHERE CODIGOVEICULO = @codigoVeiculo AND DATAHORA <= @dataFim AND MOTORISTA <> ''
                ORDER BY DATAHORA DESC";

            var cracha = _repositoryDapper.GetOne<string>(consultaSql, new { codigoVeiculo = veiculo.Codigo, dataFim });
            // A blank or null crachá is returned as it is, without a motorista lookup.
            if (string.IsNullOrWhiteSpace(cracha))
                return cracha;

            var motorista = _servicoComum.CarregarMotoristaPorCracha(veiculo.CodigoEmpresa, cracha);
            // When no motorista with this crachá is found in the vehicle's company, the raw crachá
            // is returned.
            return motorista != null ? motorista.Matricula + " - " + motorista.Nome : cracha;
        }

        /// <summary>
        /// Linha da consulta de permissões de controle de passagem.
        /// </summary>
        private sealed class UsuarioGrupoControlePassagem
        {
            /// <summary>
            /// These names match the query's column aliases, case aside, so the Dapper rows fill
            /// these properties.
            /// </summary>
            public string NomeUsuario { get; set; }
            public string DescricaoGrupoControle { get; set; }
        }

        #endregion
    }
}
