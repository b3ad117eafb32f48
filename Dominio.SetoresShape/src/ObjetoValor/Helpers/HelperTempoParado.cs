/*
 * Keeps per-company stopped-time settings in memory and turns a vehicle's stopped duration into a
 * colour label. SetarConfiguracoesVeiculosParados adds or replaces the entry for a company code.
 * Both query methods look that entry up and give a neutral answer (white, or false) when nothing
 * was stored for the company. A vehicle type listed as ignored short-circuits both queries.
 * VeiculoItemGrid reads this singleton from CorTempoParado and IgnorarTempoParado, so settings
 * must be stored before grid rows are read for colours and exclusions to apply.
 */
using Dominio.SetoresShape.ObjetoValor.Eventos;
using InfraEstrutura;
using System;
using System.Collections.Generic;

namespace Dominio.SetoresShape.ObjetoValor.Helpers
{
    /// <summary>
    /// Process-wide singleton holding stopped-time settings per company code. The Instance
    /// getter is locked, and reads and writes of the dictionary are locked on the dictionary.
    /// </summary>
    public class HelperTempoParado
    {
        #region Atributos

        /// <summary>
        /// Keyed by company code. It is created once in the constructor and never reassigned, which
        /// lets it double as the lock object.
        /// </summary>
        private Dictionary<int, TempoParado> _tiposVeiculosIgnorados;

        #endregion

        #region Propriedades

        private static HelperTempoParado instance = null;
        // Locker (Mutex)
        private static Object _lock = new Object();

        public static HelperTempoParado Instance
        {
            get
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new HelperTempoParado();
                    return instance;
                }
            }
        }

        #endregion

        #region Construtores

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        private HelperTempoParado()
        {
            this._tiposVeiculosIgnorados = new Dictionary<int, TempoParado>();
        }

        #endregion

        #region Metodos Publicos

        /// <summary>
        /// A second call for the same company overwrites the first, so the last call wins. The
        /// settings object is kept by reference, not copied.
        /// </summary>
        public void SetarConfiguracoesVeiculosParados(TempoParado tempoParado, int codigoEmpresa)
        {
            lock (this._tiposVeiculosIgnorados)
            {
                if (this._tiposVeiculosIgnorados.ContainsKey(codigoEmpresa))
                    _tiposVeiculosIgnorados[codigoEmpresa] = tempoParado;
                else
                    _tiposVeiculosIgnorados.Add(codigoEmpresa, tempoParado);
            }
        }

        public string GetColorTempoParado(TimeSpan? tempoVerificacao, int codigoEmpresa, int codigoTipoVeiculo)
        {
            TempoParado tempoParado;
            bool encontrado;
            // The lock covers only the lookup; the settings object found is read after the lock is
            // released.
            lock (this._tiposVeiculosIgnorados)
                encontrado = this._tiposVeiculosIgnorados.TryGetValue(codigoEmpresa, out tempoParado);
            if (encontrado)
            {
                if (tempoParado.TiposVeiculosIgnorados != null && tempoParado.TiposVeiculosIgnorados.Count > 0)
                {
                    // Any listed entry whose Codigo equals the vehicle type yields white, however
                    // long the vehicle has been stopped.
                    if (tempoParado.TiposVeiculosIgnorados.Exists(r => r.Codigo.Equals(codigoTipoVeiculo)))
                        return CorEvento.Branco.Descricao();
                }
                
                if (tempoVerificacao != null)
                {
                    // A duration of one day or more is red whatever the thresholds; for example, 1
                    // day 0 h 5 min gives red.
                    if (tempoVerificacao.Value.Days < 1)//Tempo em dias
                    {
                        // Drops the zero day part, the seconds and any smaller units, so 2 h 30
                        // min 45 s is compared as 02:30.
                        TimeSpan tempo = new TimeSpan(tempoVerificacao.Value.Hours, tempoVerificacao.Value.Minutes, 0);
                        // With both thresholds set, the result is yellow from Apartir up to but
                        // excluding Acima and red from Acima on. For example, with 01:00 and
                        // 03:00, 02:15 is yellow, 03:00 is red, and 00:40 falls through to white.
                        if (tempoParado.TempoVeiculoParadoApartir != null && tempoParado.TempoVeiculoParadoAcima != null)
                        {
                            if (tempo >= tempoParado.TempoVeiculoParadoApartir && tempo < tempoParado.TempoVeiculoParadoAcima)
                                return CorEvento.Amarelo.Descricao();
                            else if (tempo >= tempoParado.TempoVeiculoParadoAcima)
                                return CorEvento.Vermelho.Descricao();
                        }
                        else if (tempoParado.TempoVeiculoParadoApartir != null && tempo >= tempoParado.TempoVeiculoParadoApartir)
                        {
                            // Only the lower threshold is set, so there is yellow but never red.
                            return CorEvento.Amarelo.Descricao();
                        }
                        else if (tempoParado.TempoVeiculoParadoAcima != null && tempo >= tempoParado.TempoVeiculoParadoAcima)
                        {
                            // Only the upper threshold is set, so there is red but never yellow.
                            return CorEvento.Vermelho.Descricao();
                        }
                    }
                    else
                        return CorEvento.Vermelho.Descricao();
                }
                // Reached for a null duration, or for a sub-day duration below every threshold
                // that is set.
                return CorEvento.Branco.Descricao();
            }
            return CorEvento.Branco.Descricao();
        }

        /// <summary>
        /// Uses the same ignored-type test as GetColorTempoParado, returning false when the company
        /// has no entry or its list is null or empty.
        /// </summary>
        public bool VerificarTipoVeiculoIgnorarTempoParado(int codigoEmpresa, int codigoTipoVeiculo)
        {
            TempoParado tempoParado;
            bool encontrado;
            lock (this._tiposVeiculosIgnorados)
                encontrado = this._tiposVeiculosIgnorados.TryGetValue(codigoEmpresa, out tempoParado);
            if (encontrado)
            {
                if (tempoParado.TiposVeiculosIgnorados != null && tempoParado.TiposVeiculosIgnorados.Count > 0)
                {
                    if (tempoParado.TiposVeiculosIgnorados.Exists(r => r.Codigo.Equals(codigoTipoVeiculo)))
                        return true;
                }
            }
            return false;
        }

        #endregion
    }
}
