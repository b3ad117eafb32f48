using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.Veiculos.Entidades;
using Dominio.Veiculos.Contratos.Dados;
using Dominio.Veiculos.ObjetoValor;

namespace Dominio.Veiculos.Servicos.Dados
{
    public partial class VeiculosConsultaServicoDadosBD : IVeiculosConsultaServicoDados, IDisposable
    {
        #region Grid de veículos

        /// <summary>
        /// Veículos não apagados com o dispositivo ativo e os grupos de controle; a posição vem de
        /// CarregarUltimosPeriodicos.
        /// </summary>
        public IEnumerable<VeiculoItemGrid> CarregarVeiculosParaGrid()
        {
            // A null code means no vehicle filter, so every vehicle that qualifies for the grid is
            // loaded.
            var veiculos = ConsultarVeiculosGrid(null);
            // Groups are loaded once for all vehicles and matched in memory, so there is no query
            // per vehicle.
            var grupos = ConsultarGruposControle();

            // Every vehicle gets its own list. A vehicle with no group gets an empty list, not
            // null.
            veiculos.ForEach(v => v.GrupoControle = grupos.Where(g => g.CodigoVeiculo == v.CodigoVeiculo).ToList());
            return veiculos;
        }

        /// <summary>
        /// Returns one entry per non-removed vehicle-device link. A vehicle with more than one such
        /// link can appear more than once, so callers match on CodigoDispositivo.
        /// </summary>
        public IEnumerable<VeiculoPeriodico> CarregarUltimosPeriodicos()
        {
            return ConsultarUltimosPeriodicos(null);
        }

        #endregion

        #region Métodos Privados

        private VeiculoItemGrid CarregarVeiculo(int codigoVeiculo)
        {
            // Null when the vehicle is deleted, does not exist, or has no non-removed link to a
            // non-deleted device.
            return ConsultarVeiculosGrid(codigoVeiculo).FirstOrDefault();
        }

        /// <summary>
        /// Último periódico do dispositivo ativo do veículo; nulo quando ele ainda não mandou posição.
        /// </summary>
        private VeiculoPeriodico CarregarUltimoPeriodicoVeiculo(int codigoVeiculo, int codigoDispositivo)
        {
            // Filtering by device skips the periodic of any other non-removed link of the same
            // vehicle. Only the device chosen for the grid item counts.
            return ConsultarUltimosPeriodicos(codigoVeiculo).FirstOrDefault(p => p.CodigoDispositivo == codigoDispositivo);
        }

        /// <summary>
        /// Um item por veículo não apagado, com o dispositivo não removido ativado por último.
        /// </summary>
        private List<VeiculoItemGrid> ConsultarVeiculosGrid(int? codigoVeiculo)
        {
            // "F" in Apagado marks rows that are not deleted. The same flag convention holds for
            // Removido.
            var veiculos = _servicoBD.CarregarTodos<Veiculo>().AsQueryable().Where(v => v.Apagado == "F");
            if (codigoVeiculo.HasValue)
            {
                // The value is copied to a local so the expression compares against a plain int.
                var codigo = codigoVeiculo.Value;
                veiculos = veiculos.Where(v => v.Codigo == codigo);
            }

            // These are inner joins. A vehicle with no non-removed link to a non-deleted device
            // never reaches the grid.
            var consulta = (from v in veiculos
                            join vd in _servicoBD.CarregarTodos<VeiculoDispositivo>().AsQueryable() on v.Codigo equals vd.CodigoVeiculo
                            join d in _servicoBD.CarregarTodos<Dispositivos>().AsQueryable() on vd.CodigoDispositivo equals d.Codigo
                            where vd.Removido == "F" && d.Apagado == "F"
                            select new
                            {
                                CodigoVeiculoDispositivo = vd.Codigo,
                                vd.DataHoraAtivacao,
                                v.Codigo,
                                v.Identificador,
                                v.Placa,
                                v.CodigoTipo,
                                v.Descricao,
                                v.CodigoEmpresa,
                                v.Reserva,
                                v.Manutencao,
                                CodigoDispositivo = d.Codigo,
                                d.NumeroSerie,
                                d.StatusIgnicao,
                                d.Conectado
                            }).ToList();

            // Grouping runs in memory after ToList. With several active links, the one with the
            // latest DataHoraAtivacao wins. Codigo and CodigoVeiculo both receive the vehicle
            // code.
            return consulta
                .GroupBy(x => x.Codigo)
                .Select(g => g.OrderByDescending(x => x.DataHoraAtivacao).First())
                .Select(x => new VeiculoItemGrid
                {
                    Codigo = x.Codigo,
                    CodigoVeiculo = x.Codigo,
                    CodigoVeiculoDispositivo = x.CodigoVeiculoDispositivo,
                    CodigoDispositivo = x.CodigoDispositivo,
                    Identificador = x.Identificador,
                    Placa = x.Placa,
                    TipoVeiculo = x.CodigoTipo,
                    Descricao = x.Descricao,
                    CodigoEmpresa = x.CodigoEmpresa,
                    NumeroSerie = x.NumeroSerie,
                    Reserva = x.Reserva,
                    Manutencao = x.Manutencao,
                    StatusIgnicao = x.StatusIgnicao,
                    Conectado = x.Conectado,
                    Motorista = string.Empty
                }).ToList();
        }

        /// <summary>
        /// Último periódico de cada vínculo veículo-dispositivo não removido. Codigo leva o código do
        /// veículo, como no grid, para que o periódico mapeado sobre o item não o troque.
        /// </summary>
        private List<VeiculoPeriodico> ConsultarUltimosPeriodicos(int? codigoVeiculo)
        {
            var veiculosDispositivos = _servicoBD.CarregarTodos<VeiculoDispositivo>().AsQueryable().Where(vd => vd.Removido == "F");
            if (codigoVeiculo.HasValue)
            {
                var codigo = codigoVeiculo.Value;
                veiculosDispositivos = veiculosDispositivos.Where(vd => vd.CodigoVeiculo == codigo);
            }

            // These are inner joins. A link with no periodic row, or whose CodigoUltimoPeriodico
            // has no matching RastreamentoPeriodico, yields nothing.
            var consulta = (from p in _servicoBD.CarregarTodos<VeiculoDispositivoPeriodico>().AsQueryable()
                            join vd in veiculosDispositivos on p.CodigoVeiculoDispositivo equals vd.Codigo
                            join r in _servicoBD.CarregarTodos<RastreamentoPeriodico>().AsQueryable() on p.CodigoUltimoPeriodico equals r.Codigo
                            join d in _servicoBD.CarregarTodos<Dispositivos>().AsQueryable() on vd.CodigoDispositivo equals d.Codigo
                            select new
                            {
                                CodigoVeiculoDispositivo = vd.Codigo,
                                vd.CodigoVeiculo,
                                vd.CodigoDispositivo,
                                r.DataHora,
                                r.Latitude,
                                r.Longitude,
                                r.Parado,
                                r.Velocidade,
                                r.Horimetro,
                                r.Hodometro1,
                                r.Hodometro2,
                                d.StatusIgnicao,
                                d.Conectado
                            }).ToList();

            return consulta.Select(x => new VeiculoPeriodico
            {
                Codigo = x.CodigoVeiculo,
                CodigoVeiculoDispositivo = x.CodigoVeiculoDispositivo,
                CodigoVeiculo = x.CodigoVeiculo,
                CodigoDispositivo = x.CodigoDispositivo,
                DataHora = x.DataHora,
                Latitude = x.Latitude,
                Longitude = x.Longitude,
                Parado = x.Parado,
                Velocidade = x.Velocidade,
                Horimetro = x.Horimetro,
                Hodometro1 = x.Hodometro1,
                Hodometro2 = x.Hodometro2,
                StatusIgnicao = x.StatusIgnicao,
                Conectado = x.Conectado
            }).ToList();
        }

        /// <summary>
        /// Deleted groups are dropped. Distinct runs in the query, so a vehicle linked twice to the
        /// same group gets it once.
        /// </summary>
        private List<GrupoControle> ConsultarGruposControle()
        {
            return (from gv in _servicoBD.CarregarTodos<GruposControleVeiculos>().AsQueryable()
                    join g in _servicoBD.CarregarTodos<GruposControle>().AsQueryable() on gv.CodigoGrupoControle equals g.Codigo
                    where g.Apagado == "F"
                    select new { gv.CodigoVeiculo, g.Codigo, g.Descricao })
                    .Distinct()
                    .ToList()
                    .Select(x => new GrupoControle { CodigoVeiculo = x.CodigoVeiculo, CodigoGrupoControle = x.Codigo, DescricaoGrupoControle = x.Descricao })
                    .ToList();
        }

        #endregion
    }
}
