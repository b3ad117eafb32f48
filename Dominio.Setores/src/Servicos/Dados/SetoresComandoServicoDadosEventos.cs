/*
 * Wraps the bus-backed data service and adds event publishing for contestation changes. Each
 * command is first executed by the inner SetoresComandoServicoDadosBD. For the contestation save,
 * reply, edit, finish, reopen and approve commands, a successful response is turned into a
 * NovaContestacao package and sent as JSON through an MQ producer. Alarm, occurrence,
 * justification, company configuration, file, homologation, Pacmans edit and reprocessing commands
 * are forwarded without any message. The inner service and the producer are both created in the
 * constructor and owned by this instance, so Dispose releases them in turn.
 */
using Dominio.Setores.Contratos.Dados;
using Dominio.Setores.Especificacao.Comandos;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral.Dominio.Contexto;
using Contexto.Setores.DB;
using InfraEstrutura;
using InfraEstrutura.Geral;

using Dominio.Setores.ObjetoValor;
using InfraEstrutura.ActiveMQ;
using System.Collections.Generic;

namespace Dominio.Setores.Servicos.Dados
{
    [ActiveClassUnityDados]
    public sealed class SetoresComandoServicoDadosEventos : ISetoresComandoServicoDados
    {
        /// <summary>
        /// Built here rather than injected, so this decorator always wraps the bus-backed
        /// implementation and passes its own constructor arguments straight through.
        /// </summary>
        private readonly ISetoresComandoServicoDados _servicoComandoDados;
     
        /// <summary>
        /// Producer shared by all publishing methods for the lifetime of the instance; the null
        /// initializer is overwritten in the constructor.
        /// </summary>
        private readonly Produtor prod = null;

        public SetoresComandoServicoDadosEventos(IBarramentoComando barramentoComando, IConsultaEntidadesDominioServico<ContextoSetores> servicoBD)
        {
            _servicoComandoDados = new SetoresComandoServicoDadosBD(barramentoComando, servicoBD);
            prod = Produtor.CreateInstance(TipoMQ.PRODUTOR_MQ);
        }

        public InfraEstrutura.RespostaComando TratarAlarmes(TratarAlarmeComando comando)
        {
            return _servicoComandoDados.TratarAlarmes(comando);
        }

        public InfraEstrutura.RespostaComando EditarAlarmes(EditarAlarmeComando comando)
        {
            return _servicoComandoDados.EditarAlarmes(comando);
        }

        public InfraEstrutura.RespostaComando SalvarOcorrencia(SalvarOcorrenciaComando comando)
        {
            return _servicoComandoDados.SalvarOcorrencia(comando);
        }

        public InfraEstrutura.RespostaComando SalvarJustificativa(SalvarJustificativaComando comando)
        {
            return _servicoComandoDados.SalvarJustificativa(comando);
        }

        public InfraEstrutura.RespostaComando ExcluirJustificativa(ExcluirJustificativaComando comando)
        {
            return _servicoComandoDados.ExcluirJustificativa(comando);
        }

        public InfraEstrutura.RespostaComando SalvarEmpresaConfiguracao(SalvarEmpresaConfiguracaoComando comando)
        {
            return _servicoComandoDados.SalvarEmpresaConfiguracao(comando);
        }

        public InfraEstrutura.Geral.CQRS.Comando.RespostaComandoGenerico<string> ReprocessarSetores(ReprocessarSetorComando comando)
        {
            return _servicoComandoDados.ReprocessarSetores(comando);
        }

        public InfraEstrutura.RespostaComando SalvarArquivoContestacao(SalvarArquivoContestacaoComando comando)
        {
            return _servicoComandoDados.SalvarArquivoContestacao(comando);
        }

        public InfraEstrutura.RespostaComando SalvarArquivoJustificativa(SalvarArquivoJustificativaComando comando)
        {
            return _servicoComandoDados.SalvarArquivoJustificativa(comando);
        }        

        public InfraEstrutura.RespostaComando HomologarRD(HomologarRDComando comando)
        {
            return _servicoComandoDados.HomologarRD(comando);
        }

        public InfraEstrutura.RespostaComando SalvarEdicaoPacmans(SalvarEdicaoPacmansComando comando)
        {
            return _servicoComandoDados.SalvarEdicaoPacmans(comando);
        }

        /// <summary>
        /// Publishes only after the inner call reports Sucesso, so a failed save returns its
        /// response without any message. This is the only method that uses the new-contestation
        /// function; the other publishing methods send SETORES_ALERTA.
        /// </summary>
        public InfraEstrutura.RespostaComando SalvarContestacao(SalvarContestacaoComando comando)
        {
            var resposta = _servicoComandoDados.SalvarContestacao(comando);

            if (resposta.Sucesso)
            {
                // Relies on a successful response carrying a ContestacaoComando in Objeto; if it
                // holds another type the cast yields null and GetPacoteEvento fails on it.
                var contestacao = resposta.Objeto as ContestacaoComando;
                var pac = GetPacoteEvento(contestacao, comando.CodigoEmpresa); 

                // The message is sent only after the inner call has returned, so the stored change
                // precedes the event; an exception thrown here reaches the caller in place of the
                // response already obtained.
                prod.SendMessageFuncao(pac.ToJson(false,null,null), TiposFuncoesDBClient.SETORES_NOVA_CONTESTACAO);
            }
            return resposta;
        }

        public InfraEstrutura.RespostaComando ResponderContestacao(ResponderContestacaoComando comando)
        {
            var resposta = _servicoComandoDados.ResponderContestacao(comando);

            if (resposta.Sucesso)
            {
                var contestacao = resposta.Objeto as ContestacaoComando;
                var pac = GetPacoteEvento(contestacao, comando.CodigoEmpresa); 

                prod.SendMessageFuncao(pac.ToJson(false,null,null), TiposFuncoesDBClient.SETORES_ALERTA);
            }
            return resposta;
        }

        public InfraEstrutura.RespostaComando EditarContestacao(EditarContestacaoComando comando)
        {
            var resposta = _servicoComandoDados.EditarContestacao(comando);

            if (resposta.Sucesso)
            {
                var contestacao = resposta.Objeto as ContestacaoComando;     
                var pac = GetPacoteEvento(contestacao, comando.CodigoEmpresa);            

                prod.SendMessageFuncao(pac.ToJson(false,null,null), TiposFuncoesDBClient.SETORES_ALERTA);
            }
            return resposta;
        }

        public InfraEstrutura.RespostaComando FinalizarContestacao(FinalizarContestacaoComando comando)
        {
            var resposta = _servicoComandoDados.FinalizarContestacao(comando);

            if (resposta.Sucesso)
            {
                var contestacao = resposta.Objeto as ContestacaoComando;    
                var pac = GetPacoteEvento(contestacao, comando.CodigoEmpresa);             

                prod.SendMessageFuncao(pac.ToJson(false,null,null), TiposFuncoesDBClient.SETORES_ALERTA);
            }
            return resposta;
        }

        /// <summary>
        /// Maps the saved contestation and its setor into the event payload. Pacmans becomes true
        /// only when the stored value equals TiposLogicos.Sim, so any other value maps to false.
        /// Responsavel uses a null-conditional, so a contestation without a responsible person
        /// yields a null name instead of throwing. The company code comes from the command, not
        /// from the contestation.
        /// </summary>
        private Pacote<NovaContestacao>  GetPacoteEvento(ContestacaoComando cont, int codigoEmpresa)
        {
            return new Pacote<NovaContestacao>
                    {
                        Mensagem = new NovaContestacao{
                            CodigoSetor = cont.Contestacao.CodigoSetor,
                            DataExecucao = cont.Contestacao.DataColeta,
                            StatusContestacao = cont.Contestacao.StatusContestacao,
                            Pacmans = cont.Contestacao.Pacmans == Contexto.Setores.Tipos.TiposLogicos.Sim,
                            DescricaoSetor = cont.Setor.Descricao,
                            CodigoEmpresa = codigoEmpresa,
                            Responsavel = cont.Contestacao.Responsavel?.Nome
                        }
                    };
        }

        /// <summary>
        /// Disposing the inner service also disposes the bus and query service passed to the
        /// constructor; the producer is released last.
        /// </summary>
        public void Dispose()
        {
            if (_servicoComandoDados != null)            
                _servicoComandoDados.Dispose();
            
            if(prod != null)
                prod.Dispose();
        }

        public InfraEstrutura.RespostaComando ReabrirContestacao(ReabrirContestacaoComando comando)
        {
            var resposta = _servicoComandoDados.ReabrirContestacao(comando);

            if(resposta.Sucesso)
            {
                var contestacao = resposta.Objeto as ContestacaoComando;

                var pac = GetPacoteEvento(contestacao, comando.CodigoEmpresa);   

                prod.SendMessageFuncao(pac.ToJson(false,null,null), TiposFuncoesDBClient.SETORES_ALERTA);
            }

            return resposta;
        }

        /// <summary>
        /// Approval can affect several contestations, so the successful response carries a list and
        /// one alert is sent per item, in list order; an empty list sends nothing.
        /// </summary>
        public InfraEstrutura.RespostaComando AprovarContestacaoSetores(AprovarContestacaoSetoresComando comando)
        {
            var resposta = _servicoComandoDados.AprovarContestacaoSetores(comando);

            if(resposta.Sucesso)
            {
                // Expects Objeto to be a List<ContestacaoComando>; any other type makes lista null
                // and the foreach throws.
                var lista = resposta.Objeto as List<ContestacaoComando>;    

                foreach(var item in lista)
                {
                    var pac = GetPacoteEvento(item, comando.CodigoEmpresa); 
                    
                    prod.SendMessageFuncao(pac.ToJson(false,null,null), TiposFuncoesDBClient.SETORES_ALERTA);
                }
                
            }
            return resposta;
        }
    }
}
