/*
 * Replaces the name and driver list of an existing chat group with those of the group carried by
 * the command. The stored group is loaded with its drivers and every saved driver is removed. The
 * incoming drivers are then either attached to the loaded group's collection or added on their
 * own, and the name is copied before one final update and save. All of this runs in the base
 * handler's serializable transaction. On success the response carries the saved group with its
 * drivers ordered by name. Validation errors and other exceptions are logged and answered with a
 * failed response carrying a localized message.
 */
using System;
using System.Data.Entity.Validation;
using System.Linq;
using Contexto.ChatWeb.DB;
using Contexto.ChatWeb.Entidades;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Utils;
using Dominio.ChatWeb.Especificacao;
using Dominio.ChatWeb.Enumeradores;
using System.Transactions;

namespace Dominio.ChatWeb.Comandos.ManipuladorComandos
{
    [ActiveClassUnityCommandHandler]
    public class SalvarAlteracoesGrupoManipulacaoComando : ManipuladorComandoGenerico<SalvarAlteracoesGrupoComando, ContextoChatWeb>
    {
        public SalvarAlteracoesGrupoManipulacaoComando(IContextoComandoDominio<ContextoChatWeb> contexto) : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        public override IRespostaComando ExecutarComando(SalvarAlteracoesGrupoComando comando)
        {
            try
            {
                // Loads the stored group by the command's code together with its Motoristas
                // collection so that the collection can be edited in place; if no group matches,
                // FirstOrDefault yields null, the next line throws, and the general catch turns
                // that into a failed response.
                GrupoChat grupo = this.Repositorio.CarregarPorEspecificacoes(EspecificacaoChatWeb.CarregarGrupoPorCodigo(comando.Grupo.Codigo), g => g.Motoristas).FirstOrDefault();

                bool existeMotoristaSalvo = grupo.Motoristas != null && grupo.Motoristas.Any();

                if (existeMotoristaSalvo)
                    grupo.Motoristas.ToList().ForEach(m => this.Repositorio.Remover(m));

                if (comando.Grupo.Motoristas != null && comando.Grupo.Motoristas.Any())
                {
                    comando.Grupo.Motoristas.ToList().ForEach(m =>
                    {
                        // When saved drivers existed, each incoming driver has its key reset to 0
                        // and its Grupo reference cleared, then joins the loaded group's
                        // collection, so it is saved as a new child of that group at the final
                        // SaveChanges.
                        if (existeMotoristaSalvo)
                        {
                            m.Codigo = 0;
                            m.Grupo = null;
                            grupo.Motoristas.Add(m);
                        }
                        else
                        {
                            // Without saved drivers, each incoming driver is added directly and
                            // saved at once, one SaveChanges per driver, all inside the same
                            // transaction.
                            this.Repositorio.Adicionar(m);
                            this.Repositorio.SaveChanges();
                        }
                    });
                }

                grupo.Nome = comando.Grupo.Nome;

                this.Repositorio.Atualizar(grupo);
                this.Repositorio.SaveChanges();

                // Sorting by Nome happens after the save and only shapes the group that is
                // returned; it stores nothing.
                grupo.Motoristas = grupo.Motoristas.OrderBy(m => m.Nome).ToList();

                return new RespostaComandoGenerico<GrupoChat> { IsSucesso = true, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarAlteracaoGrupoSucesso), Resposta = grupo };
            }
            catch (DbEntityValidationException ex)
            {
                string erro = string.Empty;

                foreach (var eve in ex.EntityValidationErrors)
                {

                    erro = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConfiguracaoValidacaoEntityFalha), eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        erro += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarConfiguracaoValidacaoEntityPropriedadeFalha), ve.PropertyName, ve.ErrorMessage);
                    }
                }

                Logger.Error(new Exception(erro));

                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarAlteracaoGrupoErro) };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoChatWeb.SalvarAlteracaoGrupoErro) };
            }
        }
    }
}
