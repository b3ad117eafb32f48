/*
 * Sets or clears the Reprovado flag ("T"/"F") on a report record inside a serializable
 * transaction. For automatic origin the code refers to a SetorRealizado. When that record's Status
 * is "A", the linked SetorManual found through EspecificacaoEditorRD gets the same flag. For any
 * other origin the code refers to a SetorManual directly. Changes are saved explicitly, and any
 * exception becomes a response with IsSucesso false carrying the exception message.
 */
using Contexto.RD;
using Contexto.RD.Entidades;
using Contexto.RD.DB;
using Dominio.Geral.Excecoes;
using Dominio.Geral.Servicos;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral.Validacao;
using System;
using System.Linq;
using System.Transactions;
using Dominio.EditorRD.Enumeradores;
using InfraEstrutura.Geral.Excecoes;

namespace Dominio.EditorRD.Especificacao.Comandos.Manipuladores
{
    [ActiveClassUnityCommandHandler]
    public class ReprovarRDManipulacaoComando : ManipuladorComandoGenerico<ReprovarRDComando, ContextoRD>
        {
        #region Construtores

        public ReprovarRDManipulacaoComando(IContextoComandoDominio<ContextoRD> contexto)
        :
          base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        #endregion

        #region Overrides

        public override IRespostaComando ExecutarComando(ReprovarRDComando comando)
            {

            try
                {
                if (comando.Origem == TipoOrigem.Automatica)
                    {
                    // comando.Codigo is read as a SetorRealizado code here and as a SetorManual
                    // code in the other branch.
                    SetorRealizado setorRealizado = this.Repositorio.CarregarPorCodigo<SetorRealizado>(comando.Codigo);

                    setorRealizado.Reprovado = comando.Reprovado ? "T" : "F";
                    this.Repositorio.Atualizar(setorRealizado);

                    // Only status "A" copies the flag to the manual record; FirstOrDefault takes
                    // the first match of the specification.
                    if (setorRealizado.Status.Equals("A"))
                        {
                        SetorManual setorManual = this.Repositorio.CarregarPorEspecificacoes<SetorManual>(EspecificacaoEditorRD.CarregarSetorManualPorRealizado(setorRealizado.Codigo)).FirstOrDefault();

                        setorManual.Reprovado = comando.Reprovado ? "T" : "F";
                        this.Repositorio.Atualizar(setorManual);
                        }

                    }
                else
                    {
                    SetorManual setorManual = this.Repositorio.CarregarPorCodigo<SetorManual>(comando.Codigo);

                    if (setorManual != null)
                        {
                        setorManual.Reprovado = comando.Reprovado ? "T" : "F";

                        this.Repositorio.Atualizar(setorManual);
                        }
                    else
                        throw new Exception("Não foi encontrada a RD Alterada para reprovar, por favor atualize a sua página!");
                    }

                // Persists the updates from either branch before the success response.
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
                // Any failure, including the not-found case, returns IsSucesso false with the
                // exception message instead of propagating.
                return new RespostaComandoGenerico<string>()
                    {
                    IsSucesso = false,
                    Mensagem = "OK",
                    Resposta = exception.Message
                    };
                }
            }

        #endregion

        }
}
