/*
 * Creates or updates a SetorManualConfiguracao from a ConfiguracaoRD. It then fills that same
 * ConfiguracaoRD with display data read from Macros, Operacoes and MacroArvore and returns it as
 * the response. A positive Codigo means update; any other value creates a new row. Unlike the
 * other RD handlers shown, this one passes transaction option Nao to the base.
 */
using Contexto.RD.DB;
using Contexto.RD.Entidades;
using Dominio.EditorRD.ObjetoValor;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Transactions;

namespace Dominio.EditorRD.Especificacao.Comandos.Manipuladores
{
    [ActiveClassUnityCommandHandler]
    public class SalvarConfiguracaoManipulacaoComando :
        ManipuladorComandoGenerico<SalvarConfiguracaoComando, ContextoRD>
    {
        public SalvarConfiguracaoManipulacaoComando(IContextoComandoDominio<ContextoRD> contexto) : base(contexto,
            RepositorioTipoComandoTransacao.Nao, IsolationLevel.Serializable)
        {
        }

        public override IRespostaComando ExecutarComando(SalvarConfiguracaoComando comando)
        {
            // Update path: the five editable fields are copied onto the loaded row, which is
            // passed to Atualizar. The command's Codigo is left as it was.
            if (comando.Configuracao.Codigo > 0)
            {
                var config = Repositorio.CarregarPorCodigo<SetorManualConfiguracao>(comando.Configuracao.Codigo);
                config.CodigoMacro = comando.Configuracao.CodigoMacro;
                config.CodigoOperacao = comando.Configuracao.CodigoOperacao;
                config.MacroArvoreRegional = comando.Configuracao.MacroArvoreRegional;
                config.MacroArvoreServico = comando.Configuracao.MacroArvoreServico;
                config.MacroArvoreSetor = comando.Configuracao.MacroArvoreSetor;
                Repositorio.Atualizar(config);
            }
            else
            {
                var config = new SetorManualConfiguracao
                {
                    CodigoMacro = comando.Configuracao.CodigoMacro,
                    CodigoOperacao = comando.Configuracao.CodigoOperacao,
                    MacroArvoreRegional = comando.Configuracao.MacroArvoreRegional,
                    MacroArvoreServico = comando.Configuracao.MacroArvoreServico,
                    MacroArvoreSetor = comando.Configuracao.MacroArvoreSetor
                };
                Repositorio.Adicionar(config);
                // SaveChanges runs before config.Codigo is read, so the key the new row received
                // can be copied back. For example, a command sent with Codigo 0 comes back with
                // that key, and saving the same object again takes the update path.
                Repositorio.SaveChanges();
                comando.Configuracao.Codigo = config.Codigo;
            }

            // The macro and operation codes are always looked up. Their description, activation
            // date and status are copied onto the returned object.
            var macro = Repositorio.CarregarPorCodigo<Macros>(comando.Configuracao.CodigoMacro);
            comando.Configuracao.DataMacro = macro.DataHoraAtivacao;
            comando.Configuracao.Macro = macro.Descricao;
            comando.Configuracao.StatusMacro = macro.Status;

            var operacao = Repositorio.CarregarPorCodigo<Operacoes>(comando.Configuracao.CodigoOperacao);
            comando.Configuracao.Operacao = operacao.Descricao;

            // The three tree levels are optional. A null code leaves the matching Regional, Setor
            // or Servico text untouched; a value loads that MacroArvore node and copies its
            // Descricao.
            if (comando.Configuracao.MacroArvoreRegional != null)
            {
                var regional = Repositorio.CarregarPorCodigo<MacroArvore>(
                    comando.Configuracao.MacroArvoreRegional.Value);
                comando.Configuracao.Regional = regional.Descricao;
            }

            if (comando.Configuracao.MacroArvoreSetor != null)
            {
                var setor = Repositorio.CarregarPorCodigo<MacroArvore>(comando.Configuracao.MacroArvoreSetor.Value);
                comando.Configuracao.Setor = setor.Descricao;
            }

            if (comando.Configuracao.MacroArvoreServico != null)
            {
                var servico = Repositorio.CarregarPorCodigo<MacroArvore>(comando.Configuracao.MacroArvoreServico.Value);
                comando.Configuracao.Servico = servico.Descricao;
            }


            return new RespostaComandoGenerico<ConfiguracaoRD>
            {
                IsSucesso = true,
                Resposta = comando.Configuracao
            };
        }
    }
}
