/*
 * Passes every editing command unchanged to the wrapped implementation and returns its response.
 * It sits between EditorRDComandoServicoDados and EditorRDComandoServicoDadosBD in the chain. It
 * also holds the cache handed in by the outer layer.
 */
using Dominio.EditorRD.Especificacao.Comandos;
using Dominio.EditorRD.Contratos.Dados;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral;

namespace Dominio.EditorRD.Servicos.Dados
{
    public class EditorRDComandoServicoDadosEventos : IEditorRDComandoServicoDados
    {

        /// <summary>
        /// The next link down; in the chain built by EditorRDComandoServicoDados, this is the BD
        /// layer.
        /// </summary>
        private IEditorRDComandoServicoDados _servico;
        private ICache _cache;

        public EditorRDComandoServicoDadosEventos(IEditorRDComandoServicoDados servico, ICache cache)
        {
            _servico = servico;
            _cache = cache;
        }

        public IRespostaComando GravarHistoricoRD(AdicionarHistoricoRDComando comando) => _servico.GravarHistoricoRD(comando);

        public IRespostaComando ExcluirRD(ExcluirRDComando comando) => _servico.ExcluirRD(comando);

        public IRespostaComando RecuperarRdOriginal(RecuperarRdOriginalComando comando) => _servico.RecuperarRdOriginal(comando);

        public IRespostaComando SalvarApontamento(ApontamentosComando comando) => _servico.SalvarApontamento(comando);

        public IRespostaComando SalvarConfiguracao(SalvarConfiguracaoComando comando) => _servico.SalvarConfiguracao(comando);

        public IRespostaComando HomologarRD(HomologarRDComando comando) => _servico.HomologarRD(comando);

        public IRespostaComando ReprovarRD(ReprovarRDComando comando) => _servico.ReprovarRD(comando);

        public IRespostaComando RecuperarRdOriginalAutomatica(RecuperarRdOriginalAutomaticaComando comando) => _servico.RecuperarRdOriginalAutomatica(comando);

        public IRespostaComando HomologarEmMassa(HomologarEmMassaComando comando) => _servico.HomologarEmMassa(comando);

        public IRespostaComando SalvarModeloRD(SalvarModeloRDComando comando) => _servico.SalvarModeloRD(comando);

        public IRespostaComando RemoverModeloRD(RemoverModeloRDComando comando) => _servico.RemoverModeloRD(comando);

        /// <summary>
        /// Disposes the wrapped service first, then clears the cache reference. No method is called
        /// on the cache itself, so disposing this layer does not end the cache's lifetime.
        /// </summary>
        public void Dispose()
        {
            _servico.Dispose();
            if (_cache != null)
                _cache = null;
        }
    }
}
