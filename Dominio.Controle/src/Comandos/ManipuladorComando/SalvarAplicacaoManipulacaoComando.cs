/*
 * Creates a ConfiguracaoApp from the command's company code, identifier and description and adds
 * it through the repository. It returns whatever Adicionar returns as a successful response. The
 * handler checks for no existing application before adding, and it passes
 * RepositorioTipoComandoTransacao.Nao to the base.
 */
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.CQRS;
using Dominio.Controle.ObjetoValor;
using Contexto.Controle.Entidades;
using InfraEstrutura.Geral;
using Contexto.Controle.Entidades.TebelasConfiguracao;

namespace Dominio.Controle.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class SalvarAplicacaoManipulacaoComando : ManipuladorComandoGenerico<SalvarAplicacaoComando, Contexto.Controle.DB.ContextoControle>
    {
        public SalvarAplicacaoManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<Contexto.Controle.DB.ContextoControle> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.Nao)
        {   }

        public override IRespostaComando ExecutarComando(SalvarAplicacaoComando comando)
        {
            // comando.Identificador is stored as NomeAplicativo; no scripts, tables or links are
            // created here.
            var aplicacao = new ConfiguracaoApp()
            {
                CodigoEmpresa       = comando.CodigoEmpresa,
                NomeAplicativo      = comando.Identificador,
                Descricao           = comando.Descricao
            };

            var configuracao = this.Repositorio.Adicionar(aplicacao);

            // The response carries no Mensagem, unlike the other handlers' responses.
            return new RespostaComandoGenerico<ConfiguracaoApp>() { IsSucesso = true, Resposta = configuracao };
        }
    }
}
