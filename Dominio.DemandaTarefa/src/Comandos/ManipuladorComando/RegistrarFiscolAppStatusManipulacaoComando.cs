/*
 * Records one status report from a FiscolApp device. The command's Status values are copied into a
 * new FiscolAppStatus tied to the session code, which is added through a repository built over the
 * injected context and saved at once. Any exception is logged and returned as a failure response,
 * so callers check Sucesso rather than catching exceptions.
 */
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Entidades.FiscolApp;
using Dominio.DemandaTarefa.ComandosHandlers.Comandos;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral.Repositorios;
using System;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class RegistrarFiscolAppStatusManipulacaoComando : InfraEstrutura.Geral.IManipuladorComando<RegistrarFiscolAppStatusComando>
    {
        /// <summary>
        /// Context supplied through the constructor. Each call to Executar builds its repository on
        /// it and Dispose releases it, so it must not be used after the handler is disposed.
        /// </summary>
        private IContextoComandoDominio<ContextoDemandaTarefa> _contexto;

        public RegistrarFiscolAppStatusManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoDemandaTarefa> contexto)
        {
            _contexto = contexto;
        }

        public object Executar(RegistrarFiscolAppStatusComando comando)
        {
            try
            {
                var entity = new FiscolAppStatus()
                {
                    CodigoSessao = comando.CodigoSessao,
                    DataHora = comando.Status.DataHora,
                    GPS = comando.Status.GPS ? 1 : 0,
                    GSM = comando.Status.GSM ? 1 : 0,
                    Descricao = comando.Status.Descricao,
                    VersaoApp = comando.Status.VersaoApp
                };

                var repositorio = new RepositorioComandoDominio<FiscolAppStatus, ContextoDemandaTarefa>(_contexto);
                repositorio.Adicionar(entity);
                repositorio.SaveChanges();

                // Objeto carries the entity that was just added and saved.
                return new RespostaComando() { Objeto = entity, MensagemSucesso = "Status do dispositivo registrado com sucesso", Sucesso = true };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComando() { Sucesso = false, MensagemErro = "Erro ao salvar o status do dispositivo, consulte o Elmah" };
            }
        }

        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }

        public InfraEstrutura.Geral.IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
            if (_contexto != null)
                _contexto.Dispose();
        }
    }
}
