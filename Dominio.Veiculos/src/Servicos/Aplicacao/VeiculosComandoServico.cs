/*
 * Sends vehicle commands to a remote API and keeps alarm locks in a cache. Video, filter,
 * alarm-treatment and alarm-edit requests are wrapped in command objects and posted through the
 * generic client to routes under "Veiculos/Comando/". Every lock and unlock call is passed to a
 * VeiculosComandoServicoCache built over the injected ICache, so lock state lives only in that
 * cache. Dispose releases both the client and that helper.
 */
using InfraEstrutura.Geral;
using Dominio.Veiculos.Comandos;
using Dominio.Veiculos.Contratos.Aplicacao;
using Dominio.Veiculos.ObjetoValor;
using System;
using System.Collections.Generic;

namespace Dominio.Veiculos.Servicos.Aplicacao {
    
    [ActiveClassUnityAplicacao]
    public class VeiculosComandoServico : IVeiculosComandoServico {

        private readonly IClienteGenerico _client;
        private readonly ICache _cache;
        private readonly VeiculosComandoServicoCache _servicoCache;

        public VeiculosComandoServico(IClienteGenerico client, ICache cache) {
            _client = client;
            _cache = cache;
            // The helper wraps the same ICache instance passed in, so lock entries it writes are
            // visible to anything else holding that cache.
            _servicoCache = new VeiculosComandoServicoCache(cache);
        }

        /// <summary>
        /// Posts the command as given and returns the response object unchanged, without
        /// conversion.
        /// </summary>
        public object ManterVideo(VeiculoAlarmeVideoComando veiculoAlarmeVideo) => _client.PostObject<object, VeiculoAlarmeVideoComando>("Veiculos/Comando/ManterVideo", veiculoAlarmeVideo);

        public bool ManterFiltroUsuarioVeiculo(string Veiculos, string tiposAlarmesTelemetria, string Dispositivos, string Operacoes, DateTime dataHora, int qtdDiasAnteriores, string statusAlarme, string operacoesCores,  int zoomMarkers, int qtdMarkers, string zoomClicar, int QtdDeslize, int CodigoUsuario) {
            FiltroUsuarioVeiculoComando filtroUsuarioVeiculoComando = new FiltroUsuarioVeiculoComando(Veiculos, Dispositivos, tiposAlarmesTelemetria, Operacoes, dataHora, qtdDiasAnteriores, statusAlarme, operacoesCores, zoomMarkers, qtdMarkers, zoomClicar, QtdDeslize, CodigoUsuario);
            object result = _client.PostObject<object>("Veiculos/Comando/ManterFiltroUsuarioVeiculo", filtroUsuarioVeiculoComando);
            // Convert.ToBoolean accepts a boxed bool, a numeric value or a string such as "True",
            // and turns a null response into false.
            return Convert.ToBoolean(result);
        }

        public RespostaTratamentoAlarmeVeic TratarAlarmeVeiculo(List<int> codigosAlarmes, string status, int? codigoJustificativa, string observacao, int codigoUsuario) {
            TratarAlarmeComando tratarAlarmeComando = new TratarAlarmeComando(codigosAlarmes, status, codigoJustificativa, observacao, codigoUsuario);
            // Returns the typed response object as is, unlike the two bool-returning posts.
            return _client.PostObject<RespostaTratamentoAlarmeVeic, TratarAlarmeComando>("Veiculos/Comando/TratarAlarmesVeiculo", tratarAlarmeComando);
        }

        public bool EditarAlarmeVeiculo(List<int> codigosAlarmes, string status, int? codigoJustificativa, string observacao, int codigoUsuario) {
            EditarAlarmeComando editarAlarmeComando = new EditarAlarmeComando(codigosAlarmes, status, codigoJustificativa, observacao, codigoUsuario);
            // A direct unboxing cast: it needs the response to be a boxed bool, and a null or
            // non-bool response throws instead of yielding false.
            return (bool)_client.PostObject<object>("Veiculos/Comando/EditarAlarmesVeiculo", editarAlarmeComando);
        }

        public bool TravarAlarmeVeiculo(int codigoAlarme) {
           // Returns false when the alarm is already locked by anyone, and true when this call
           // took the lock.
           return _servicoCache.TravarAlarmeVeiculo(codigoAlarme);
        }

        public bool RemoverTravaAlarmeVeiculo(int codigoAlarme) {
            return _servicoCache.RemoverTravaAlarmeVeiculo(codigoAlarme);
        }

        public bool TravarAlarmeVeiculoUsuario(string connectionId, List<int> codigosAlarmes) {
            return _servicoCache.TravarAlarmeVeiculoUsuario(connectionId, codigosAlarmes );
        }

        public bool RemoverTravaAlarmeVeiculoUsuario(string connectionId, List<int> codigosAlarmes) {
            return _servicoCache.RemoverTravaAlarmeVeiculoUsuario(connectionId, codigosAlarmes);
        }

        public bool RemoverTravaAlarmeVeiculoUsuario(string connectionId) {
            // Releases every lock the connection still owns, for example when the connection
            // closes.
            return _servicoCache.RemoverTravaAlarmeVeiculoUsuario(connectionId);
        }

        public void Dispose() {
            _client.Dispose();
            _servicoCache.Dispose();
        }
    }
}
