/*
 * Holds the process-wide list of connected installer sessions and fans events out to them.
 * Sessions join through the InstaladorTerminaisSignal constructor and leave by connection id. Both
 * broadcast methods copy the list under _lockInstaladores and send outside the lock, so a send
 * cannot block adds or removes. AtualizarGuid renames matching sessions so that later
 * RemoverInstalador lookups find them under the new id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InfraEstrutura;
using Dominio.Terminais.Enumeradores;
using Dominio.Terminais.ObjetoValor;

namespace Dominio.Terminais.Eventos
{
    public class TerminaisInstaladorObserver
    {
        #region Singleton
        private static TerminaisInstaladorObserver _instance;
        /// <summary>
        /// Guarded by _lockInstaladores; broadcasts enumerate a copy taken under the lock.
        /// </summary>
        private static List<InstaladorTerminaisSignal> _instaladoresConectados;
        private static readonly object _lockInstaladores = new object();
        #endregion

        #region Métodos

        public TerminaisInstaladorObserver() { }

        /// <summary>
        /// Creates the instance and the static list on the first call. The list exists only after
        /// this runs, so the observer must be reached through Instance().
        /// </summary>
        public static TerminaisInstaladorObserver Instance()
        {
            _instance = _instance == null ? new TerminaisInstaladorObserver() : _instance;
            _instaladoresConectados = _instaladoresConectados == null ? new List<InstaladorTerminaisSignal>() : _instaladoresConectados;

            return _instance;
        }

        public void AdicionarInstalador(InstaladorTerminaisSignal instalador)
        {
            lock (_lockInstaladores)
                _instaladoresConectados.Add(instalador);
        }

        public void RemoverInstalador(string guid)
        {
            lock (_lockInstaladores)
            {
                // Removes only the first match. With no match, inst is null, List.Remove(null)
                // returns false, and the list is unchanged.
                var inst = _instaladoresConectados.FirstOrDefault(x => x.ConnectionID == guid);
                _instaladoresConectados.Remove(inst);
            }
        }

        public void EnviarEventoInstalador(int codigoDispositivo, int codigoDispositivoInstalado, bool sucesso, string msgSucesso, string msgErro)
        {
            List<InstaladorTerminaisSignal> instaladores;
            lock (_lockInstaladores)
                instaladores = _instaladoresConectados.ToList();
            instaladores.ForEach(x =>
            {
                // Each session gets its own packet. Mensagem is msgSucesso when sucesso is true
                // and msgErro otherwise, so sucesso=false with msgErro "falha" sends "falha".
                x.EnviarMensagem(new PacoteEvento<EventoInstalador>(TipoEvento.Instalador, new EventoInstalador
                {
                    CodigoDispositivo = codigoDispositivo,
                    CodigoDispositivoInstalado = codigoDispositivoInstalado,
                    Mensagem = (sucesso == true ? msgSucesso : msgErro),
                    Sucesso = sucesso
                }));
            });
        }

        public void EnviarEventoPainelStatus(int CodigoPainel, int Status, DateTime data, int CodigoDispositivo)
        {
            List<InstaladorTerminaisSignal> instaladores;
            lock (_lockInstaladores)
                instaladores = _instaladoresConectados.ToList();
            instaladores.ForEach(x =>
            {
                // Uses the same snapshot-then-send pattern as EnviarEventoInstalador, copying the
                // panel status fields into each packet.
                x.EnviarMensagem(new PacoteEvento<EventoPaineis>(TipoEvento.Paineis, new EventoPaineis
                {
                    CodigoPainel = CodigoPainel,
                    DataAtualizacao = data,
                    Status = Status,
                    CodigoDispositivo = CodigoDispositivo
                }));
            });
        }

        public void AtualizarGuid(string connectionId, string newGuid)
        {
            try
            {
                List<InstaladorTerminaisSignal> inst;
                lock (_lockInstaladores)
                    inst = _instaladoresConectados.Where(x => x.ConnectionID == connectionId).ToList();

                if (inst != null)
                {
                    inst.ForEach(x => { 
                        x.ConnectionID = newGuid;
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.Info("Erro ao remover painel");
                Logger.Error(ex);
            }
        }
        #endregion
    }
}
