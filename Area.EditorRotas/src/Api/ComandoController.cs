using Dominio.EditorRotas.Comandos;
using InfraEstrutura;
using Dominio.EditorRotas.Contratos.Dados;
using System.Web.Http;

namespace Area.EditorRotas.Controllers.Api
{
    /// <summary>
    /// Web API front for the command service. Each action forwards the bound command and returns
    /// the service's RespostaComando as it comes back, with no checks of its own.
    /// </summary>
    public class ComandoController : ApiController
    {
        private readonly IEditorRotasComandoServicoDados _servico;

        /// <summary>
        /// The service arrives only through this constructor, so the dependency resolver must
        /// supply IEditorRotasComandoServicoDados. There is no parameterless constructor to fall
        /// back on.
        /// </summary>
        public ComandoController(IEditorRotasComandoServicoDados servico)
        {
            // Web API builds a new controller for each request, so this reference lives only for
            // that request.
            _servico = servico;
        }

        /// <summary>
        /// Atualiza SetorRota
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        [HttpPost, ActionName("SalvarSetorRota")]
        public RespostaComando SalvarSetorRota(SalvarSetorRotaComando comando)
        {
            // Every action here is POST and is told apart only by its ActionName, so the route
            // template must include the action segment. Renaming a method leaves its URL
            // unchanged, but changing an ActionName moves the endpoint clients call.
            return _servico.SalvarSetorRota(comando);
        }

        /// <summary>
        /// Cria rota completa
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        [HttpPost, ActionName("CriarRotaCompleta")]
        public RespostaComando CriarRotaCompleta(CriarRotaCompletaComando comando)
        {
            // An empty or unreadable body binds the command as null, and it reaches the service
            // unchanged.
            return _servico.CriarRotaCompleta(comando);
        }

        /// <summary>
        /// Valida Descrição da Rota
        /// </summary>
        /// <param name="rotaSetor"></param>
        /// <returns></returns>
        [HttpPost, ActionName("ValidarDescricaoRota")]
        public RespostaComando ValidarDescricaoRota(Dominio.EditorRotas.ObjetoValor.RotaSetor rotaSetor)
        {
            // RotaSetor is bound from the request body as a complex type. The same shape feeds
            // both description validations, and each answers with a RespostaComando rather than a
            // plain boolean.
            return _servico.ValidarDescricaoRota(rotaSetor);
        }

        /// <summary>
        /// Valida Descrição Setor
        /// </summary>
        /// <param name="rotaSetor"></param>
        /// <returns></returns>
        [HttpPost, ActionName("ValidarDescricaoSetor")]
        public RespostaComando ValidarDescricaoSetor(Dominio.EditorRotas.ObjetoValor.RotaSetor rotaSetor)
        {
            return _servico.ValidarDescricaoSetor(rotaSetor);
        }

        /// <summary>
        /// Salvar inconformidades
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        [HttpPost, ActionName("SalvarInconformidades")]
        public RespostaComando SalvarInconformidades(SalvarInconformidadeComando comando)
        {
            return _servico.SalvarInconformidades(comando);
        }

        /// <summary>
        /// Excluir Setor/Rota
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        [HttpPost, ActionName("ExcluirSetorRota")]
        public RespostaComando ExcluirSetorRota(ExcluirSetorRotaComando comando)
        {
            return _servico.ExcluirSetorRota(comando);
        }

        /// <summary>
        /// Ativar Setor/Rota
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        [HttpPost, ActionName("AtivarSetorRota")]
        public RespostaComando AtivarSetorRota(AtivarSetorRotaComando comando)
        {
            return _servico.AtivarSetorRota(comando);
        }

        /// <summary>
        /// Salvar Configurações
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        [HttpPost, ActionName("SalvarConfiguracoes")]
        public RespostaComando SalvarConfiguracoes(SalvarConfiguracoesComando comando)
        {
            return _servico.SalvarConfiguracoes(comando);
        }

        /// <summary>
        /// Renomear Rota
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        [HttpPost, ActionName("RenomearRota")]
        public RespostaComando RenomearRota(RenomearRotaComando comando)
        {
            return _servico.RenomearRota(comando);
        }

        /// <summary>
        /// Duplicar Rota
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        [HttpPost, ActionName("DuplicarRota")]
        public RespostaComando DuplicarRota(DuplicarRotaComando comando)
        {
            return _servico.DuplicarRota(comando);
        }

        /// <summary>
        /// Avança para a próxima etapa do editor de rotas
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        [HttpPost, ActionName("AvancarEtapa")]
        public RespostaComando AvancarEtapa(AvancarEtapaComando comando)
        {
            return _servico.AvancarEtapa(comando);
        }

        /// <summary>
        /// Salvar Etapa1
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        [HttpPost, ActionName("SalvarEtapa1")]
        public RespostaComando SalvarEtapa1(SalvarEtapa1Comando comando)
        {
            return _servico.SalvarEtapa1(comando);
        }

        /// <summary>
        /// Clonar Rota
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        [HttpPost, ActionName("ClonarRota")]
        public RespostaComando ClonarRota(ClonarRotaComando comando)
        {
            return _servico.ClonarRota(comando);
        }

        /// <summary>
        /// Salvar Pacmans
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        [HttpPost, ActionName("SalvarPacmans")]
        public RespostaComando SalvarPacmans(SalvarPacmansRotaComando comando)
        {
            return _servico.SalvarPacmans(comando);
        }

        /// <summary>
        /// Salvar SetorRotaHorario
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        [HttpPost, ActionName("SalvarSetorRotaHorario")]
        public RespostaComando SalvarSetorRotaHorario(SalvarSetorRotaHorarioComando comando)
        {
            return _servico.SalvarSetorRotaHorario(comando);
        }

        /// <summary>
        /// Salvar agenda da rota
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        [HttpPost, ActionName("SalvarAgendaRota")]
        public RespostaComando SalvarAgendaRota(SalvarAgendaRotaComando comando)
        {
            return _servico.SalvarAgendaRota(comando);
        }

        /// <summary>
        /// Alterar dados da Rota a partir do mobile
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        [HttpPost, ActionName("AlterarRotaMobile")]
        public RespostaComando AlterarRotaMobile(AlterarMobileRotaComando comando)
        {
            return _servico.AlterarRotaMobile(comando);
        }
    }
}
