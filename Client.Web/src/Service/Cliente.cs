using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RemObjects.SDK.Server;
using Contexto.Operacao.Entidades;
using Client.Web;
using Dominio.Operacao.ObjetoValor.Eventos;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;

namespace Client.Web.Service
{
    public class EventBridge : IEventosBus
    {
        private static EventBridge s_Instancia;
        public static EventBridge Instancia
        {
            get
            {
                if (s_Instancia == null)
                    s_Instancia = new EventBridge();
                return s_Instancia;
            }
        }

        //sincronizacao do estado dos listeners
        Object m_LockListeners = new Object();

        Dictionary<string, Listener> m_Listeners = new Dictionary<string, Listener>();

        //sincronizando fila de processamento das atualizações de eventos
        Object m_LockEventos = new Object();

        //timestamp do último evento da EventBridge
        DateTime m_UltimoEvento;

        private EventBridge() { }


        public DateTime UltimoEvento
        {
            get
            {
                // Guarded by the listeners lock rather than the event lock, so it can be read
                // while an event is being sent.
                lock (m_LockListeners)
                {
                    return m_UltimoEvento;
                }
            }
            set
            {
                lock (m_LockListeners)
                {
                    m_UltimoEvento = value;
                }
            }
        }

        public Listener RegistrarListener(string sessionID)
        {
            var l = new Listener(sessionID);
            lock (m_LockListeners)
            {
                // The indexer replaces any listener already stored for this session, so the old
                // object stops getting events.
                m_Listeners[sessionID] = l;
                // UltimaLeitura starts at now, so a new listener has a full five minutes before
                // LerListeners drops it as idle.
                l.UltimaLeitura = DateTime.Now;
            }
            return l;
        }

        public void RemoverListener(string sessionID)
        {
            lock (m_LockListeners)
            {
                m_Listeners.Remove(sessionID);
            }
        }


        public Listener Abrir(string sessionID)
        {
            var l = null as Listener;
            lock (m_LockListeners)
            {
                // Only a session ID not yet in the dictionary creates a listener; repeated calls
                // with the same ID return the existing one and keep its queued data.
                if (!m_Listeners.TryGetValue(sessionID, out l))
                {
                    Logger.Info(String.Format("Qtde de listeners - {0} / Novo sessionID registrado - {1}", m_Listeners.Count, sessionID));

                    // Calls RegistrarListener while m_LockListeners is held; it locks the same
                    // object again, which re-entrancy allows.
                    l = RegistrarListener(sessionID);
                    // A new listener starts with a reload request, so its first read tells the
                    // client to fetch the whole table list.
                    l.enviaRecarregarLinhasTabelas();
                }
            }
            return l;
        }

        public int ServidorDadosAtualizarListeners()
        {
            var qtde = 0;
            lock (m_LockListeners)
            {
                foreach (var l in m_Listeners.Values)
                {
                    // Only sets a flag on each listener; the count returned is the number of
                    // registered sessions, idle ones included, since nothing is pruned here.
                    l.ResetSinoticoTerminais = true;
                    qtde++;
                }
            }
            return qtde;            
        }

        private List<Listener> LerListeners()
        {
            var ativos = new List<Listener>();
            var inativos = new List<Listener>();
            lock (m_LockListeners)
            {
                foreach (var l in m_Listeners.Values)
                {
                    //Se o cliente atualizou a página (acessando a primeira vez e apontando para novo session id), a sessão anterior é "estragada" após a primeira tentativa de extração de atualizações.
                    //outra possibilidade é o login ser diferente e ele navegar entre as página (de setor para outras páginas, etc).
                    if (l.UltimaLeitura.AddMinutes(5) > DateTime.Now)
                        ativos.Add(l);  //ativos
                    else
                        inativos.Add(l);    //inativos
                }

                // Runs while m_LockListeners is already held; RemoverListener takes the same lock
                // again, which works because Monitor locks are re-entrant on one thread.
                foreach (var l in inativos)
                    RemoverListener(l.SessionID);
            }
            // Stamped on every broadcast, even when no listener is active.
            UltimoEvento = DateTime.Now;
            return ativos;
        }

        public void enviaAtualizacoesHistorico(PosicaoAtualizacao[] lista)
        {
            // The event lock keeps broadcasts in order: each event reaches every listener before
            // the next event starts.
            lock (m_LockEventos)
            {
                //Solicitar lista de listeners ativos - contém um objeto por cliente, com sua sessão, e a última vez que conversou (verificar se algum cliente está inativo a mais de x minutos para remover...)
                var ativos = LerListeners();
                //envia o evento para todos eles...
                foreach (var l in ativos)
                {
                    // Monitor.Pulse inside Notify needs the listener's own monitor to be held, so
                    // the enqueue and the pulse share this lock.
                    lock (l)
                    {
                        l.enviaAtualizacoesHistorico(lista);
                        // Pulse wakes only one thread waiting on this listener; one waiting reader
                        // per session is assumed.
                        l.Notify();
                    }
                }
            }
        }

        //função questionável. Penso.logo enviar as atualizações com os objetos no servidor me parece mais correto (do que Primeiro recarregar as linhas do terminal objeto/datastore)
        public void enviaAtualizacoesTabelasLinhas(FcvOP[] Lista)
        {
            lock (m_LockEventos)
            {
                //Solicitar lista de listeners ativos - contém um objeto por cliente, com sua sessão, e a última vez que conversou (verificar se algum cliente está inativo a mais de x minutos para remover...)
                var ativos = LerListeners();
                //envia o evento para todos eles...
                foreach (var l in ativos)
                {
                    lock (l)
                    {
                        l.enviaAtualizacoesTabelasLinhas(Lista);
                        l.Notify();
                    }
                }
            }
        }

        public void enviaAtualizacoesAlarmes(VeiculoAlarme[] listaAlarmes)
        {
            lock (m_LockEventos)
            {
                //Solicitar lista de listeners ativos - contém um objeto por cliente, com sua sessão, e a última vez que conversou (verificar se algum cliente está inativo a mais de x minutos para remover...)
                var ativos = LerListeners();
                //envia o evento para todos eles...
                foreach (var l in ativos)
                {
                    lock (l)
                    {
                        l.enviaAtualizacoesAlarmes(listaAlarmes);
                        l.Notify();
                    }
                }
            }
        }

        public void enviaAddLinhaTabela(FcvOP novaLinhaTabela)
        {
            lock (m_LockEventos)
            {
                //Solicitar lista de listeners ativos - contém um objeto por cliente, com sua sessão, e a última vez que conversou (verificar se algum cliente está inativo a mais de x minutos para remover...)
                var ativos = LerListeners();
                //envia o evento para todos eles...
                foreach (var l in ativos)
                {
                    lock (l)
                    {
                        l.enviaAddLinhaTabela(novaLinhaTabela);
                        l.Notify();
                    }
                }
            }
        }

        public void enviaRemoverLinhaTabela(int codigo)
        {
            lock (m_LockEventos)
            {
                //Solicitar lista de listeners ativos - contém um objeto por cliente, com sua sessão, e a última vez que conversou (verificar se algum cliente está inativo a mais de x minutos para remover...)
                var ativos = LerListeners();
                //envia o evento para todos eles...
                foreach (var l in ativos)
                {
                    lock (l)
                    {
                        l.enviaRemoverLinhaTabela(codigo);
                        l.Notify();
                    }
                }
            }
        }

        public void enviaRecarregarLinhasTabelas()
        {
            lock (m_LockEventos)
            {
                //Solicitar lista de listeners ativos - contém um objeto por cliente, com sua sessão, e a última vez que conversou (verificar se algum cliente está inativo a mais de x minutos para remover...)
                var ativos = LerListeners();
                //envia o evento para todos eles...
                foreach (var l in ativos)
                {
                    lock (l)
                    {
                        l.enviaRecarregarLinhasTabelas();
                        l.Notify();
                    }
                }
            }
        }

        public void enviaFinalizarAlarme(VeiculoAlarme alarme)
        {
            lock (m_LockEventos)
            {
                //Solicitar lista de listeners ativos - contém um objeto por cliente, com sua sessão, e a última vez que conversou (verificar se algum cliente está inativo a mais de x minutos para remover...)
                var ativos = LerListeners();
                //envia o evento para todos eles...
                foreach (var l in ativos)
                {
                    lock (l)
                    {
                        l.enviaFinalizarAlarme(alarme);
                        l.Notify();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Per-session queue of pending updates; the base class gives the Wait/Notify used to wake a
    /// thread waiting on this listener.
    /// </summary>
    public class Listener : Lock
    {
        public string SessionID { get; set; }

        public DateTime UltimaLeitura { get; set; }

        public Boolean ResetSinoticoTerminais { get; set; }

        public List<PosicaoAtualizacao> AtualizacoesHistorico { get; private set; }

        //função questionável. Penso.logo enviar as atualizações com os objetos no servidor me parece mais correto (do que Primeiro recarregar as linhas do terminal objeto/datastore)
        public List<FcvOP> AtualizacoesTabelasLinhas { get; private set; }

        public List<VeiculoAlarme> AtualizacoesAlarmes { get; private set; }

        public List<FcvOP> AddLinhaTabela { get; private set; }

        public List<Int32> RemoverLinhaTabela { get; private set; }

        public Boolean RecarregarLinhasTabelas { get; private set; }

        public List<VeiculoAlarme> FinalizarAlarmes { get; private set; }

        /// <summary>
        /// Set by every enqueue and cleared only by Limpar, so it means "something queued since the
        /// last clear".
        /// </summary>
        public Boolean ContemDados { get; private set; }

        public Listener(string sessionID)
        {
            SessionID = sessionID;
            ResetSinoticoTerminais = false;
            AtualizacoesHistorico = new List<PosicaoAtualizacao>();
            AtualizacoesTabelasLinhas = new List<FcvOP>();
            AtualizacoesAlarmes = new List<VeiculoAlarme>();
            AddLinhaTabela = new List<FcvOP>();
            RemoverLinhaTabela = new List<Int32>();
            RecarregarLinhasTabelas = false;
            FinalizarAlarmes = new List<VeiculoAlarme>();
        }

        /// <summary>
        /// Each list is cleared under its own lock, the same one its enqueue method takes, so a
        /// clear never overlaps an AddRange on that list.
        /// </summary>
        public void Limpar()
        {
            //evita crash: synchronizes both readings (from Add and to Add)
            lock (AtualizacoesHistorico)
            {
                AtualizacoesHistorico.Clear();
            }

            lock (AtualizacoesTabelasLinhas)
            {
                AtualizacoesTabelasLinhas.Clear();
            }

            lock (AtualizacoesAlarmes)
            {
                AtualizacoesAlarmes.Clear();
            }

            lock (AddLinhaTabela)
            {
                AddLinhaTabela.Clear();
            }

            lock (RemoverLinhaTabela)
            {
                RemoverLinhaTabela.Clear();
            }

            lock (FinalizarAlarmes)
            {
                FinalizarAlarmes.Clear();
            }

            // The reload flag and ContemDados are plain fields reset outside any lock.
            RecarregarLinhasTabelas = false;

            ContemDados = false;
        }
        
        public void enviaAtualizacoesHistorico(PosicaoAtualizacao[] lista)
        {
            lock (AtualizacoesHistorico)
            {
                // AddRange throws on a null array, and the broadcast loop in EventBridge would
                // then stop before the remaining listeners.
                AtualizacoesHistorico.AddRange(lista);
            }
            ContemDados = true;
        }

        //função questionável. Penso.logo enviar as atualizações com os objetos no servidor me parece mais correto (do que Primeiro recarregar as linhas do terminal objeto/datastore)
        public void enviaAtualizacoesTabelasLinhas(FcvOP[] Lista)
        {
            lock (AtualizacoesTabelasLinhas)
            {
                AtualizacoesTabelasLinhas.AddRange(Lista);
            }
            ContemDados = true;
        }

        public void enviaAtualizacoesAlarmes(VeiculoAlarme[] listaAlarmes)
        {
            lock (AtualizacoesAlarmes)
            {
                AtualizacoesAlarmes.AddRange(listaAlarmes);
            }
            ContemDados = true;
        }

        public void enviaAddLinhaTabela(FcvOP novaLinhaTabela)
        {
            lock (AddLinhaTabela)
            {
                AddLinhaTabela.Add(novaLinhaTabela);
            }
            ContemDados = true;
        }

        public void enviaRemoverLinhaTabela(int codigo)
        {
            lock (RemoverLinhaTabela)
            {
                RemoverLinhaTabela.Add(codigo);
            }
            ContemDados = true;
        }

        public void enviaRecarregarLinhasTabelas()
        {
            RecarregarLinhasTabelas = true;
            ContemDados = true;
        }

        public void enviaFinalizarAlarme(VeiculoAlarme alarme)
        {
            lock (FinalizarAlarmes)
            {
                FinalizarAlarmes.Add(alarme);
            }
            ContemDados = true;
        }
    }

    #region mecanismo de wait/notify para multiplos threads escutando o evento
    /// <summary>
    /// Monitor.Wait and Pulse on this object throw SynchronizationLockException unless the caller
    /// holds lock(this).
    /// </summary>
    public class Lock
    {
        public void Wait()
        {
            // -1 is Timeout.Infinite: wait until pulsed.
            Wait(-1);
        }
        public void Wait(int timeout)
        {
            // Wait releases the monitor while blocked and takes it back before returning.
            System.Threading.Monitor.Wait(this, timeout);
        }

        public void Notify()
        {
            System.Threading.Monitor.Pulse(this);
        }

        public void NotifyAll()
        {
            System.Threading.Monitor.PulseAll(this);
        }
    }
    #endregion
}
