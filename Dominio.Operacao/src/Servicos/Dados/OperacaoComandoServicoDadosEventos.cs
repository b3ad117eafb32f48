using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Contexto.Operacao.Entidades;
using Dominio.Comum.Especificacao;
using Dominio.Operacao.Contratos.Dados;
using Dominio.Operacao.Especificacao.Comandos;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using Dalnolia.Infra.RabbitMQ.interfaces;

namespace Dominio.Operacao.Servicos.Dados
{
    /// <summary>
    /// Decorator over IOperacaoComandoServicoDados. Every call is forwarded first, and events go
    /// out only when the inner call returns a non-null result. If the inner call throws, nothing is
    /// published. If a send throws, the caller gets the exception even though the action was
    /// already stored.
    /// </summary>
    public class OperacaoComandoServicoDadosEventos : IOperacaoComandoServicoDados
    {
        readonly IOperacaoComandoServicoDados _servico;
        readonly IPublishRabbitMQ prod;
        readonly Produtor prodTerminal;
        readonly Produtor prodBusNet;

        protected readonly TimeSpan receiveTimeout = TimeSpan.FromSeconds(10);
        protected readonly AutoResetEvent semaphore = new AutoResetEvent(false);

        public OperacaoComandoServicoDadosEventos(IOperacaoComandoServicoDados servico,IConnectionRabbitMQ connection)
        {
            _servico = servico;

            prod = connection.CreatePublish(TipoMQ.TituloEventoOperacao.Descricao());

            prodTerminal = Produtor.CreateInstance(TipoMQ.calculoTerminaisDemanda);

            // Only the route-extension producer is created with ETipoFila.Separada.
            prodBusNet = Produtor.CreateInstance(TipoMQ.busNetCalcularExtensaoRota);
        }

        /// <summary>
        /// Implement IDisposable.
        /// Do not make this method virtual.
        /// A derived class should not be able to override this method.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SuppressFinalize to
            // take this object off the finalization queue 
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing equals false, the method has been called by the 
        /// runtime from inside the finalizer and you should not reference 
        /// other objects. Only unmanaged resources can be disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose managed resources.
                if (prod != null)
                    prod.Dispose();

                if (prodTerminal != null)
                    prodTerminal.Dispose();

                // The injected service is disposed together with this wrapper, so it must not be
                // shared with code that outlives it.
                if (_servico !=  null)
                    _servico.Dispose();

                if (prodBusNet != null)
                    prodBusNet.Dispose();

            }
        }

        /// <summary>
        /// Use C# destructor syntax for finalization code.
        /// This destructor will run only if the Dispose method
        /// does not get called.
        /// It gives your base class the opportunity to finalize.
        /// Do not provide destructors in types derived from this class.
        /// </summary>
        ~OperacaoComandoServicoDadosEventos()
        {
            // With disposing false, nothing is released by this class.
            Dispose(false);

        }

        public VeiculoAlarme TratarAlarme(TratarAlarmeComando comando)
        {
            var retorno = _servico.TratarAlarme(comando);
            
            if (retorno != null)
                prod.SendMessage(string.Format("{0},{1},{2}", comando.CodigoLinha,comando.Codigo,comando.Status), TipoEventoOperacao.HistoricoAlarmeEvent);

            return retorno;
        }

        /// <summary>
        /// Pass-through that publishes no event. The same holds for every other method here that
        /// only returns the inner result.
        /// </summary>
        public bool AlterarTerminaisQuebraPlanejamento(List<TerminalQuebraPlanejamentoComando> comandos)
        {
            return _servico.AlterarTerminaisQuebraPlanejamento(comandos);
        }

        public bool AlterarTerminaisAdiantadoAtrasado(TerminalAdiantadoOuAtrasadoComando comando)
        {
            return _servico.AlterarTerminaisAdiantadoAtrasado(comando);
        }

        public bool IncluirBI(IncluirBIComando incluir)
        {
            return _servico.IncluirBI(incluir);
        }

        public VeiculoAlarme TratarAlarmeComboio(TratarAlarmesComboioComando comando)
        {
            var retorno = _servico.TratarAlarmeComboio(comando);
            
            if (retorno != null)
                prod.SendMessage(comando.CodigoLinha.ToString(), TipoEventoOperacao.HistoricoAlarmeComboioEvent);

            return retorno;
        }

        public VeiculosAlarmesEditadosDE EditarAlarme(EditarAlarmeComando comando)
        {
            VeiculosAlarmesEditadosDE retorno = _servico.EditarAlarme(comando);

            // A single edit publishes the convoy history event with only the line code, not
            // HistoricoAlarmeEvent.
            if (retorno != null)
                prod.SendMessage(comando.CodigoLinha.ToString(), TipoEventoOperacao.HistoricoAlarmeComboioEvent);

            return retorno;
        }

        public bool SalvarEstruturaOriginalTerminais(List<CorrecaoTerminalComando> comandos)
        {
            return _servico.SalvarEstruturaOriginalTerminais(comandos);
        }

        public bool ReverterEstruturaOriginalTerminais(List<ReverterCorrecaoTerminalComando> reversao)
        {
            return _servico.ReverterEstruturaOriginalTerminais(reversao);
        }

        public VeiculoAlarme EditarAlarmeComboio(EditarAlarmeComboioComando comandoEditarComboio)
        {
            var retorno = _servico.EditarAlarmeComboio(comandoEditarComboio);
            
            if (retorno != null)
                prod.SendMessage(comandoEditarComboio.CodigoLinha.ToString(), TipoEventoOperacao.HistoricoAlarmeComboioEvent);

            return retorno;
        }

        public List<VeiculoAlarme> TratarGrupoAlarmes(List<TratarAlarmeComando> comandos)
        {
            var retorno = _servico.TratarGrupoAlarmes(comandos);
            
            if (retorno != null)
                prod.SendMessage(comandos.FirstOrDefault().CodigoLinha.ToString(), TipoEventoOperacao.HistoricoAlarmeComboioEvent);

            return retorno;
        }

        public List<VeiculosAlarmesEditadosDE> EditarGrupoAlarmes(List<EditarAlarmeComando> comandos)
        {
            List<VeiculosAlarmesEditadosDE> retorno = _servico.EditarGrupoAlarmes(comandos);

            if (retorno != null)
                prod.SendMessage(comandos.FirstOrDefault().CodigoLinha.ToString(), TipoEventoOperacao.HistoricoAlarmeComboioEvent);

            return retorno;
        }

        public bool AlterarTerminaisAdiantadoAtrasadoGrupoAlarmes(List<TerminalAdiantadoOuAtrasadoComando> comandos)
        {
            return _servico.AlterarTerminaisAdiantadoAtrasadoGrupoAlarmes(comandos);
        }

        public LinhaTabela FinalizarFCV(FinalizarFCVComando comando)
        {
            var retorno = _servico.FinalizarFCV(comando);

            if (retorno != null)
            {
                // Order in this block: the trip sheet event goes out first, then the cached
                // terminals for this trip sheet and execution date are removed, then route
                // extensions are recalculated from the actual end time.
                prod.SendMessage(comando.CodigoFCV.ToString(), TipoEventoOperacao.FCVEvent);
                // DataExecucao must have a value here. Otherwise .Value throws after FCVEvent has
                // already been sent, and the cache removal and route-extension messages are never
                // sent.
                string cacheKey = GerarChaveCache.GetKeyTerminaisFCV(comando.CodigoFCV, retorno.DataExecucao.Value);

                //Remover terminais para recalcular em memória
                prodTerminal.SendMessage(new
                {
                    adicionar = false,
                    keyParan = cacheKey,
                    data = DateTime.Now,
                    parans = comando.CodigoFCV,
                    opr = "REMOVER"
                }.ToJson());
                
                //Recalcular extensões
                prodBusNet.SendMessage(new
                {
                    codigoFCV = comando.CodigoFCV,
                    dataHoraFimRealizado = retorno.DataHoraFimRealizado
                }.ToJson());
            }
            
            return retorno;
        }

        public bool ManterFiltroUsuario(FiltroUsuarioComando filtroComando)
        {
            return _servico.ManterFiltroUsuario(filtroComando);
        }

        public RespostaComando SalvarFormaReferencia(SalvarFormaReferenciaComando comando)
        {
            return _servico.SalvarFormaReferencia(comando);
        }

        public bool AprovarFCV(AprovarFCVComando comando)
        {
            return _servico.AprovarFCV(comando);
        }

        public RespostaComando SalvarEdicaoFCV(SalvarEdicaoFCVComando comando)
        {
            return _servico.SalvarEdicaoFCV(comando);
        }
    }
}
