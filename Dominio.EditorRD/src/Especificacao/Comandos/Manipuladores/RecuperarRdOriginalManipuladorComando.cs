/*
 * Restores a manual setor record (SetorManual) to its recovered state inside a serializable
 * transaction and logs the action. ExecutarComando loads the record, flags it for recovery, then
 * picks one of two paths. If the record is linked to a SetorRealizado whose insertion timestamp
 * differs from its own, its apontamentos are deleted, the realizado is reset and the manual record
 * itself is marked deleted. Otherwise RecuperarRdManual rolls the apontamentos back to the initial
 * recovery version and may regenerate the Controle code. Both paths end with the record updated, a
 * Recuperar history row added and Controle returned.
 */
using InfraEstrutura.Geral;
using Contexto.RD.DB;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using System.Linq;
using InfraEstrutura.Geral.Validacao;
using System.Transactions;
using InfraEstrutura.Geral.Dominio.Contexto;
using Dominio.Geral.Servicos;
using Dominio.Geral.Excecoes;
using Contexto.RD.Entidades;
using Contexto.RD.Tipos;
using System.Collections.Generic;
using System;

namespace Dominio.EditorRD.Especificacao.Comandos.Manipuladores
{
    [ActiveClassUnityCommandHandler]
    public partial class RecuperarRdOriginalManipuladorComando : ManipuladorComandoGenerico<RecuperarRdOriginalComando, ContextoRD>
        {
        #region Construtores

        /// <summary>
        /// Passes the transaction flag Sim and the Serializable isolation level to the base
        /// handler.
        /// </summary>
        public RecuperarRdOriginalManipuladorComando(IContextoComandoDominio<ContextoRD> contexto)
        :
          base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        #endregion

        #region Overrides

        public override IRespostaComando ExecutarComando (RecuperarRdOriginalComando comando)
            {
            // An unknown code leaves setorManual null, which falls through to the failure response
            // without writing anything.
            SetorManual setorManual = this.Repositorio.CarregarPorCodigo<SetorManual>(comando.CodigoSetorManual);

            if (setorManual != null)
                {
                setorManual.RecuperarRdOriginal = TiposLogicos.T;

                SetorRealizado setorRealizado = null;

                // With no linked code, setorRealizado stays null, which sends the record down the
                // manual recovery path.
                if (setorManual.CodigoSetorRealizado.HasValue)
                    setorRealizado = this.Repositorio.CarregarPorCodigo<SetorRealizado>(setorManual.CodigoSetorRealizado.Value);

                // Differing insertion timestamps choose the automatic path. Equal timestamps, or
                // no realizado, choose manual recovery, which receives the realizado even when it
                // is null.
                if (setorRealizado != null && setorRealizado.DataHoraInsercao != setorManual.DataHoraInsercao)
                    {
                    this.RecuperarRdAutomatica(setorManual);
                    // This branch runs only when CodigoSetorRealizado has a value, and
                    // SetarStatusRdAutomatica relies on that when it reads .Value.
                    this.SetarStatusRdAutomatica(setorManual);
                    setorManual.Apagado = TiposLogicos.T;
                    }
                else
                    this.RecuperarRdManual(setorManual, setorRealizado); //ATUALIZA SETOR REALIZADO

                // Persists whichever changes the chosen path made, such as RecuperarRdOriginal,
                // Apagado, DataExecucao or a new Controle.
                this.Repositorio.Atualizar<SetorManual>(setorManual);

                // The history row records who recovered the record and its current Homologado
                // state, stamped with local time.
                SetorManualHistorico setorManualHistorico = new SetorManualHistorico
                    {
                    CodigoSetorManual = setorManual.Codigo,
                    CodigoUsuario = comando.CodigoUsuario,
                    NomeUsuario = comando.NomeUsuario,
                    DataHora = DateTime.Now,
                    Homologado = setorManual.Homologado,
                    Tipo = TiposHistoricos.Recuperar
                    };

                this.Repositorio.Adicionar<SetorManualHistorico>(setorManualHistorico);

                // Controle may have just been regenerated by RecuperarRdManual.
                return new RespostaComandoGenerico<string>()
                    {
                    IsSucesso = true,
                    Mensagem = "OK",
                    Resposta = setorManual.Controle
                    };
                }
            else
                return new RespostaComandoGenerico<string>()
                    {
                    IsSucesso = false,
                    Mensagem = "Erro",
                    Resposta = "Não foi possível resucperar o Setor Manual!"
                    };
            }

        #endregion

        private void RecuperarRdManual(SetorManual setorManual, SetorRealizado setorRealizado)
            {
            // Resets the record to the initial version; both queries below compare against this
            // value.
            setorManual.VersaoRecuperacao = (int)VersaoRecuperacao.Inicial;

            // Active apontamentos from later versions are soft-deleted, which discards edits made
            // after the initial version.
            List<SetorManualApontamento> apontamentos = this.Repositorio.CarregarTodos<SetorManualApontamento>().AsQueryable().Where(r => r.CodigoSetorManual == setorManual.Codigo
                                                                                                                                            && r.Apagado == TiposLogicos.F
                                                                                                                                            && r.VersaoRecuperacao > setorManual.VersaoRecuperacao).ToList();
            foreach (SetorManualApontamento apontamento in apontamentos)
                {
                apontamento.Apagado = TiposLogicos.T;
                this.Repositorio.Atualizar<SetorManualApontamento>(apontamento);
                }

            // Reloads the initial-version apontamentos whatever their Apagado flag, so ones
            // deleted earlier are picked up and undeleted below.
            apontamentos = this.Repositorio.CarregarTodos<SetorManualApontamento>().AsQueryable().Where(r => r.CodigoSetorManual == setorManual.Codigo && r.VersaoRecuperacao == setorManual.VersaoRecuperacao).ToList();

            // Only the first apontamento's DataExecucao is used. With no apontamentos, or a null
            // date, DataExecucao and Controle keep their current values.
            if (apontamentos.Any() && apontamentos.FirstOrDefault().DataExecucao.HasValue)
                {
                setorManual.DataExecucao = apontamentos.FirstOrDefault().DataExecucao.Value;

                IQueryable<SetorManual> sm = this.Repositorio.CarregarTodos<SetorManual>().AsQueryable();

                // Excludes this record so its own old Controle is not counted when choosing the
                // next sequence for the same vehicle and day.
                var controles = sm.Where(x => x.CodigoVeiculo == setorManual.CodigoVeiculo
                                              && x.DataExecucao == setorManual.DataExecucao
                                              && x.Codigo != setorManual.Codigo).Select(x => x.Controle).ToList();

                int seqRd = 1;

                if (controles.Any())
                    seqRd = controles.Max(x => int.Parse(x.Substring(7))) + 1;

                // D2 pads the sequence to at least two digits, so 8 becomes "M08".
                setorManual.Controle = string.Format("{0}M{1,2:D2}", setorManual.DataExecucao.ToString("yyMMdd"), seqRd);
                }

            foreach (SetorManualApontamento apontamento in apontamentos)
                {
                apontamento.Apagado = TiposLogicos.F;
                this.Repositorio.Atualizar<SetorManualApontamento>(apontamento);
                }

            // The realizado is marked as processed only when one was passed in.
            if (setorRealizado != null)
                {
                setorRealizado.Processado = ProcessadoFlagSetorRealizado.S.GetEnumDescription();
                this.Repositorio.Atualizar<SetorRealizado>(setorRealizado);
                }

            this.InserirSetorManualColeta(setorManual, apontamentos);
            }

        /// <summary>
        /// Soft-deletes every active apontamento of the record, of any version.
        /// </summary>
        private void RecuperarRdAutomatica(SetorManual setorManual)
            {
            List<SetorManualApontamento> apontamentos = this.Repositorio.CarregarTodos<SetorManualApontamento>().AsQueryable().Where(r => r.CodigoSetorManual == setorManual.Codigo
                                                                                                                                            && r.Apagado == TiposLogicos.F).ToList();
            foreach (SetorManualApontamento apontamento in apontamentos)
                {
                apontamento.Apagado = TiposLogicos.T;
                this.Repositorio.Atualizar<SetorManualApontamento>(apontamento);
                }
            }

        /// <summary>
        /// Reloads the linked realizado and stores the descriptions of status R and processed flag
        /// S.
        /// </summary>
        private void SetarStatusRdAutomatica(SetorManual setorManual)
            {
            SetorRealizado setorRealizado = this.Repositorio.CarregarPorCodigo<SetorRealizado>(setorManual.CodigoSetorRealizado.Value);

            if (setorRealizado != null)
                {
                setorRealizado.Status = StatusSetorRealizado.R.GetEnumDescription();
                setorRealizado.Processado = ProcessadoFlagSetorRealizado.S.GetEnumDescription();
                this.Repositorio.Atualizar<SetorRealizado>(setorRealizado);
                }
            }
        }
}
