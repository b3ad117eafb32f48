/*
 * Data-layer contract for the vehicle commands. It receives the built command objects instead of
 * loose arguments. Treating and editing alarms return VeiculoAlarme sequences, not a result object
 * or a bool.
 */
using Contexto.Veiculos.Entidades;
using Dominio.Veiculos.Comandos;
using System;
using System.Collections.Generic;

namespace Dominio.Veiculos.Contratos.Dados
{
    public interface IVeiculosComandoServicoDados : IDisposable
    {
        bool ManterFiltroUsuarioVeiculo(FiltroUsuarioVeiculoComando filtroComando);

        IEnumerable<VeiculoAlarme> TratarAlarmeVeiculo(TratarAlarmeComando comando);

        IEnumerable<VeiculoAlarme> EditarAlarmeVeiculo(EditarAlarmeComando editarAlarme);

        void ManterVideo(VeiculoAlarmeVideoComando veiculoAlarmeVideo);
    }
}
