/*
 * Handles AlterarMobileRotaComando. It loads the SetorRota with the given code, checks that the
 * route's sector belongs to the command's company through its macro sector, and stores the mobile
 * flag as "T" or "F". The base class is configured with a transactional repository at serializable
 * isolation. A response object reports success, or reports failure with a not-found message when
 * the route is missing or belongs to another company.
 */
#region Imports

using Contexto.EditorRotas.DB;
using Contexto.EditorRotas.Entidades;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Transactions;

#endregion Imports

namespace Dominio.EditorRotas.Comandos.ManipuladorComandos
{
    /// <summary>
    /// Manipulador do Comando AlterarMobileRotaComando
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class AlterarMobileRotaManipulacaoComando : ManipuladorComandoGenerico<AlterarMobileRotaComando, ContextoEditorRotas>
    {
        #region Construtores

        /// <summary>
        /// Passes RepositorioTipoComandoTransacao.Sim and IsolationLevel.Serializable to the
        /// generic base, so the read, ownership check and update are requested under the strictest
        /// isolation level.
        /// </summary>
        public AlterarMobileRotaManipulacaoComando(IContextoComandoDominio<ContextoEditorRotas> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        #endregion Construtores

        #region Métodos Manipulacao

        /// <summary>
        /// Método responsável por executar o Comando e Receber o retoro do procedimento, criando uma resposta para ser adicionada na
        /// fila dos comandos e teremos um retorno sobre o que aconteceu no Comando.
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        public override IRespostaComando ExecutarComando(AlterarMobileRotaComando comando)
        {
            var rota = Repositorio.CarregarPorCodigo<SetorRota>(comando.CodigoRota);

            // The null check runs first, so PertenceEmpresa never receives a null route. A route
            // owned by another company is treated exactly like a missing one.
            if (rota != null && PertenceEmpresa(rota, comando.CodigoEmpresa))
            {
                // For example, Ativo true stores "T" and Ativo false stores "F".
                rota.RotaMobile = comando.Ativo ? "T" : "F";

                Repositorio.Atualizar(rota);
                Repositorio.SaveChanges();

                return new RespostaComandoGenerico<string>()
                {
                    IsSucesso = true,
                    Mensagem = "Salvo com sucesso!",
                };
            }

            // A missing route and a company mismatch both end here, so a caller cannot tell them
            // apart from the message.
            return new RespostaComandoGenerico<string>()
            {
                IsSucesso = false,
                Mensagem = "Rota informada não encontrada!",
            };
        }

        /// <summary>
        /// Resolves ownership through the sector: the route's CodigoSetor loads a Setor, and that
        /// Setor's MacroSetor holds the company code.
        /// </summary>
        private bool PertenceEmpresa(SetorRota rota, int codigoEmpresa)
        {
            var setor = Repositorio.CarregarPorCodigo<Setor>(rota.CodigoSetor);

            // A missing sector or macro sector gives false instead of an exception. For example, a
            // macro sector with CodigoEmpresa 5 and a command with company 7 also gives false.
            return setor != null && setor.MacroSetor != null && setor.MacroSetor.CodigoEmpresa == codigoEmpresa;
        }

        #endregion Métodos Manipulacao
    }
}
