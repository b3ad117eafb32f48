/*
 * Sends exclusion-list commands on the data side. The public class only forwards to a
 * ListaExclusaoComandoServicoDadosBD that it creates, which passes each command to the command
 * bus. Any exception is logged and turned into a RespostaComando with Sucesso false and the
 * exception message, so callers receive a response object rather than an exception. Dispose runs
 * down the same chain and disposes the bus.
 */
using Dominio.ListaExclusao.Contratos.Dados;
using Dominio.ListaExclusao.Especificacao.Comandos;
using InfraEstrutura;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;

namespace Dominio.ListaExclusao.Servicos.Dados
{
    [ActiveClassUnityDados]
    public class ListaExclusaoComandoServicoDados : IListaExclusaoComandoServicoDados
    {
        private ListaExclusaoComandoServicoDadosBD _servico;
        public ListaExclusaoComandoServicoDados(IBarramentoComando barramentoComando)
        {
            // Creates its own BD instance around the injected bus, so disposing this class also
            // disposes that bus.
            _servico = new ListaExclusaoComandoServicoDadosBD(barramentoComando);
        }

        public RespostaComando SalvarListaExclusao(SalvarListaExclusaoComando comando)
        {
            return _servico.SalvarListaExclusao(comando);
        }

        public RespostaComando ExcluirItem(ExcluirItemListaExclusaoComando comando)
        {
            return _servico.ExcluirItem(comando);
        }
        public void Dispose()
        {
            _servico.Dispose();
        }
    }
    public class ListaExclusaoComandoServicoDadosBD : IListaExclusaoComandoServicoDados
    {
        private IBarramentoComando _barramentoComando;
        public ListaExclusaoComandoServicoDadosBD(IBarramentoComando barramentoComando)
        {
            _barramentoComando = barramentoComando;
        }

        public RespostaComando SalvarListaExclusao(SalvarListaExclusaoComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando<SalvarListaExclusaoComando>(comando);
            }
            catch (Exception e)
            {
                // Failures come back in the response rather than as exceptions, so callers must
                // check Sucesso.
                Logger.Error(e);
                return new RespostaComando() { Sucesso = false, MensagemErro = e.Message };
            }
        }

        public RespostaComando ExcluirItem(ExcluirItemListaExclusaoComando comando)
        {
            try
            {
                return _barramentoComando.EnviarComando<ExcluirItemListaExclusaoComando>(comando);
            }
            catch (Exception e)
            {
                // Converts exceptions into a failed response in the same way as
                // SalvarListaExclusao.
                Logger.Error(e);
                return new RespostaComando() { Sucesso = false, MensagemErro = e.Message };
            }
        }

        public void Dispose()
        {
            _barramentoComando.Dispose();
        }
    }
}
