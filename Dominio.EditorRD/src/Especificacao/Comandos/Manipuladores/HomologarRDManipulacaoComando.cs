using Contexto.RD.DB;
using Contexto.RD.Entidades;
using Contexto.RD.Tipos;
using Dominio.EditorRD.Enumeradores;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Linq;
using System.Transactions;

namespace Dominio.EditorRD.Especificacao.Comandos.Manipuladores
{
    [ActiveClassUnityCommandHandler]
    public class HomologarRDManipulacaoComando : ManipuladorComandoGenerico<HomologarRDComando, ContextoRD>
        {
        #region Construtores

        public HomologarRDManipulacaoComando(IContextoComandoDominio<ContextoRD> contexto)
        :
          base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Homologado false undoes the approval. An automatic RD goes back to Pendente, and a
        /// manual one goes back to Nao.
        /// </summary>
        public override IRespostaComando ExecutarComando(HomologarRDComando comando)
            {
            try
                {
                Homologar(this.Repositorio, comando.Codigo, comando.Origem, comando.Homologado);
                this.Repositorio.SaveChanges();

                return new RespostaComandoGenerico<string>()
                    {
                    IsSucesso = true,
                    Mensagem = "OK",
                    Resposta = "RD alterada com sucesso!"
                    };
                }
            catch (Exception exception)
                {
                return new RespostaComandoGenerico<string>()
                    {
                    IsSucesso = false,
                    Mensagem = "OK",
                    Resposta = exception.Message
                    };
                }
            }

        #endregion

        /// <summary>
        /// A RD automática guarda a homologação no status do setor realizado; a alterada (status A), na RD manual
        /// ligada a ele, como a reprovação. A manual guarda no seu próprio campo.
        /// </summary>
        internal static void Homologar(RepositorioComandoDominioGenerico<ContextoRD> repositorio, int codigo, TipoOrigem origem, bool homologado)
            {
            // For automatic origin, codigo is the setor realizado code. For any other origin, it
            // is the manual RD code.
            if (origem == TipoOrigem.Automatica)
                {
                SetorRealizado setorRealizado = repositorio.CarregarPorCodigo<SetorRealizado>(codigo);

                // With status "A" the flag is written to the linked manual RD, and the realizado
                // keeps status "A".
                if (setorRealizado.Status.Equals("A"))
                    {
                    // First throws when no manual RD is linked, and the caller returns that
                    // exception's message.
                    SetorManual setorManual = repositorio.CarregarPorEspecificacoes<SetorManual>(EspecificacaoEditorRD.CarregarSetorManualPorRealizado(setorRealizado.Codigo)).First();

                    setorManual.Homologado = homologado ? TiposLogicos.Sim : TiposLogicos.Nao;
                    repositorio.Atualizar(setorManual);
                    }
                else
                    {
                    // The stored status is the enum's description text, not its numeric value.
                    setorRealizado.Status = (homologado ? StatusSetorRealizado.Homologado : StatusSetorRealizado.Pendente).GetEnumDescription();
                    repositorio.Atualizar(setorRealizado);
                    }
                }
            else
                {
                SetorManual setorManual = repositorio.CarregarPorCodigo<SetorManual>(codigo);

                // A missing manual RD aborts the command with a message asking the user to refresh
                // the page.
                if (setorManual == null)
                    throw new Exception("Não foi encontrada a RD para homologar, por favor atualize a sua página!");

                setorManual.Homologado = homologado ? TiposLogicos.Sim : TiposLogicos.Nao;
                repositorio.Atualizar(setorManual);
                }
            }
        }
}
