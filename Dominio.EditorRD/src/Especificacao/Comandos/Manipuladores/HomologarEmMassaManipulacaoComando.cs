using Contexto.RD.DB;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Transactions;

namespace Dominio.EditorRD.Especificacao.Comandos.Manipuladores
{
    [ActiveClassUnityCommandHandler]
    public class HomologarEmMassaManipulacaoComando : ManipuladorComandoGenerico<HomologarEmMassaComando, ContextoRD>
        {
        #region Construtores

        public HomologarEmMassaManipulacaoComando(IContextoComandoDominio<ContextoRD> contexto)
        :
          base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Every RD is approved with homologado true, through the same routine as the single
        /// command and inside one serializable transaction.
        /// </summary>
        public override IRespostaComando ExecutarComando(HomologarEmMassaComando comando)
            {
            try
                {
                // SaveChanges runs once, after the whole loop. An exception on any RD skips it,
                // and the response carries that exception's message.
                comando.Rds.ForEach(rd => HomologarRDManipulacaoComando.Homologar(this.Repositorio, rd.Codigo, rd.TipoOrigem, true));
                this.Repositorio.SaveChanges();

                return new RespostaComandoGenerico<string>()
                    {
                    IsSucesso = true,
                    Mensagem = "OK",
                    Resposta = "RDs homologadas com sucesso!"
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

        }
}
