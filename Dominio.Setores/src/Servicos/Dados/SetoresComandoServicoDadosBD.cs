/*
 * Implements the setores command data contract by handing each command object to the injected
 * command bus and returning the bus's response unchanged, with no validation or transformation of
 * its own. Every method except ReprocessarSetores goes through EnviarComando and yields a
 * RespostaComando. ReprocessarSetores uses the generic send and narrows the result. The instance
 * owns both injected services and releases them in Dispose, which the events decorator in the same
 * folder reaches through its inner reference.
 */
using Contexto.Setores.DB;
using Dominio.Setores.Contratos.Dados;
using Dominio.Setores.Especificacao.Comandos;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.Setores.Servicos.Dados
{
    public sealed class SetoresComandoServicoDadosBD : ISetoresComandoServicoDados
    {
        /// <summary>
        /// Not readonly because Dispose sets it to null after disposing it, so a second Dispose
        /// call skips it.
        /// </summary>
        private IBarramentoComando _barramentoComando;
        /// <summary>
        /// Query service for the setores context; this instance takes ownership of it and disposes
        /// it in Dispose.
        /// </summary>
        private IConsultaEntidadesDominioServico<ContextoSetores> _servicoBD;

        /// <summary>
        /// Both dependencies are stored as given, without null checks, so a null bus makes every
        /// command method throw when it is called.
        /// </summary>
        public SetoresComandoServicoDadosBD(IBarramentoComando barramentoComando, IConsultaEntidadesDominioServico<ContextoSetores> servicoBD)
        {
            _barramentoComando = barramentoComando;
            _servicoBD = servicoBD;
        }

        /// <summary>
        /// Each command method below is a single pass-through: the bus decides which handler runs
        /// and what the response's Sucesso and Objeto carry.
        /// </summary>
        public InfraEstrutura.RespostaComando TratarAlarmes(TratarAlarmeComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public InfraEstrutura.RespostaComando EditarAlarmes(EditarAlarmeComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public InfraEstrutura.RespostaComando SalvarContestacao(SalvarContestacaoComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public InfraEstrutura.RespostaComando ResponderContestacao(ResponderContestacaoComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public InfraEstrutura.RespostaComando SalvarArquivoContestacao(SalvarArquivoContestacaoComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public InfraEstrutura.RespostaComando EditarContestacao(EditarContestacaoComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public InfraEstrutura.RespostaComando FinalizarContestacao(FinalizarContestacaoComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public InfraEstrutura.RespostaComando SalvarOcorrencia(SalvarOcorrenciaComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public InfraEstrutura.RespostaComando SalvarJustificativa(SalvarJustificativaComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public InfraEstrutura.RespostaComando ExcluirJustificativa(ExcluirJustificativaComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public InfraEstrutura.RespostaComando SalvarEmpresaConfiguracao(SalvarEmpresaConfiguracaoComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public InfraEstrutura.RespostaComando SalvarArquivoJustificativa(SalvarArquivoJustificativaComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public InfraEstrutura.RespostaComando ReabrirContestacao(ReabrirContestacaoComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public InfraEstrutura.RespostaComando HomologarRD(HomologarRDComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public InfraEstrutura.RespostaComando SalvarEdicaoPacmans(SalvarEdicaoPacmansComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public InfraEstrutura.RespostaComando AprovarContestacaoSetores(AprovarContestacaoSetoresComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public InfraEstrutura.Geral.CQRS.Comando.RespostaComandoGenerico<string> ReprocessarSetores(ReprocessarSetorComando comando)
        {
            var resposta = _barramentoComando.EnviarComandoGenerico(comando);
            
            // The as cast gives null rather than throwing when the bus returns a response that is
            // not RespostaComandoGenerico<string>, so callers must allow for a null result.
            return resposta as InfraEstrutura.Geral.CQRS.Comando.RespostaComandoGenerico<string>;
        }

        /// <summary>
        /// Each field is disposed at most once per non-null value, since both are set to null
        /// afterwards, so a repeated call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (_barramentoComando != null)
            {
                _barramentoComando.Dispose();
                _barramentoComando = null;
            }

            if (_servicoBD != null)
                _servicoBD.Dispose();

            _servicoBD = null;
        }
    }
}
