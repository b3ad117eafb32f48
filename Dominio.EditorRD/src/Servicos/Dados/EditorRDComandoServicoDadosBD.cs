/*
 * Sends each editing command unchanged on the command bus and returns the bus response as is, with
 * no checks or exception handling of its own. It is the innermost link of the chain built by
 * EditorRDComandoServicoDados, reached through EditorRDComandoServicoDadosEventos. The query
 * service is held so that Dispose can release it together with the bus.
 */
using Contexto.RD.DB;
using Dominio.EditorRD.Especificacao.Comandos;
using Dominio.EditorRD.Contratos.Dados;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;

namespace Dominio.EditorRD.Servicos.Dados
{
    public class EditorRDComandoServicoDadosBD : IEditorRDComandoServicoDados
    {
        private IBarramentoComando _barramentoComando;
        private readonly IConsultaEntidadesDominioServico<ContextoRD> _servicoBD;

        public EditorRDComandoServicoDadosBD(IBarramentoComando barramentoComando, IConsultaEntidadesDominioServico<ContextoRD> servicoBD)
        {
            _barramentoComando = barramentoComando;
            _servicoBD = servicoBD;
        }

        /// <summary>
        /// Every command type goes through the same generic send. Exceptions from the bus propagate
        /// to the outer layer, which logs them and returns a failed response.
        /// </summary>
        public IRespostaComando GravarHistoricoRD(AdicionarHistoricoRDComando comando) => _barramentoComando.EnviarComandoGenerico(comando);

        public IRespostaComando ExcluirRD(ExcluirRDComando comando) => _barramentoComando.EnviarComandoGenerico(comando);

        public IRespostaComando RecuperarRdOriginal(RecuperarRdOriginalComando comando) => _barramentoComando.EnviarComandoGenerico(comando);

        public IRespostaComando SalvarApontamento(ApontamentosComando comando) => _barramentoComando.EnviarComandoGenerico(comando);

        public IRespostaComando SalvarConfiguracao(SalvarConfiguracaoComando comando) => _barramentoComando.EnviarComandoGenerico(comando);

        public IRespostaComando HomologarRD(HomologarRDComando comando) => _barramentoComando.EnviarComandoGenerico(comando);

        public IRespostaComando ReprovarRD(ReprovarRDComando comando) => _barramentoComando.EnviarComandoGenerico(comando);

        public IRespostaComando RecuperarRdOriginalAutomatica(RecuperarRdOriginalAutomaticaComando comando) => _barramentoComando.EnviarComandoGenerico(comando);

        public IRespostaComando HomologarEmMassa(HomologarEmMassaComando comando) => _barramentoComando.EnviarComandoGenerico(comando);

        public IRespostaComando SalvarModeloRD(SalvarModeloRDComando comando) => _barramentoComando.EnviarComandoGenerico(comando);

        public IRespostaComando RemoverModeloRD(RemoverModeloRDComando comando) => _barramentoComando.EnviarComandoGenerico(comando);

        /// <summary>
        /// Both fields are cast to IDisposable, so the injected instances must implement it or the
        /// cast throws InvalidCastException. Fields that are null are skipped.
        /// </summary>
        public void Dispose()
        {
            if (_barramentoComando != null)
                ((IDisposable)_barramentoComando).Dispose();

            if (_servicoBD != null)
                ((IDisposable)_servicoBD).Dispose();
        }
    }
}
