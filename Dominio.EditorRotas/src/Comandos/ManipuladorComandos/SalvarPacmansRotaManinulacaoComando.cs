/*
 * Updates the stored pacmans of a route from the list sent in the command, and mirrors each one's
 * Ativo flag onto the route's trechos. For a temporary route it first resolves the code stored in
 * CodigoNovaRota, then copies Ativo, Latitude, Longitude and Raio. For a permanent route it copies
 * only Ativo. Pacmans and trechos are both ordered by Sequencia and paired by index. All changes
 * are written by one SaveChanges, and any exception is logged and turned into a failure response.
 */
using System;
using Dominio.EditorRotas.ObjetoValor;
using Contexto.EditorRotas.Entidades;
using Contexto.EditorRotas.DB;
using System.Transactions;
using InfraEstrutura.Geral;
using InfraEstrutura.Utils;
using Dominio.EditorRotas.Enumeradores;
using System.Data.Entity.Validation;
using InfraEstrutura;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using Dominio.EditorRotas.Especificacao;
using System.Linq;

namespace Dominio.EditorRotas.Comandos.ManipuladorComandos
{
    [ActiveClassUnityCommandHandler]
    public class SalvarPacmansRotaManinulacaoComando : ManipuladorComandoGenerico<SalvarPacmansRotaComando, ContextoEditorRotas>
    {
        //Nos construtores são injetados contexto, provedores, gerenciadores e serviços de domínio
        public SalvarPacmansRotaManinulacaoComando(IContextoComandoDominio<ContextoEditorRotas> contexto) : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable) { }

        public override IRespostaComando ExecutarComando(SalvarPacmansRotaComando comando)
        {
            try
            {
                // Materialised once so every lookup in the loops below searches the same in-memory
                // list.
                var pacmansMapa = comando.Pacmans.ToList();
                var codigoRota = comando.CodigoRota;

                if (comando.RotaTemp)
                    codigoRota = Repositorio.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetorRotaTempPorCodigo(comando.CodigoRota)).Single().CodigoNovaRota.Value;

                // Ordering by Sequencia matters because position i in this list is paired with
                // position i in the trecho list loaded next.
                var pacmansRota = Repositorio.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarPacmansRota(codigoRota)).OrderBy(x => x.Sequencia).ToList();

                if (comando.RotaTemp)
                {
                    // Trechos are still loaded by the command's temp code, while the pacmans above
                    // came from CodigoNovaRota. Types "d" and "dn" are dropped in any letter case
                    // before ordering, so only the remaining trechos line up by index with the
                    // pacmans.
                    var rotasTrecho = Repositorio.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarRotaTrechoTemp(comando.CodigoRota)).Where(x => x.Tipo.ToLower() != "d" && x.Tipo.ToLower() != "dn").OrderBy(x => x.Sequencia).ToList();

                    for (int i = 0; i < pacmansRota.Count; i++)
                    {
                        // SingleOrDefault throws if the command repeats a Codigo. A pacman missing
                        // from the command keeps its stored values, and its paired trecho is
                        // skipped too, because i still advances.
                        var pacmanAux = pacmansMapa.SingleOrDefault(x => x.Codigo == pacmansRota[i].Codigo);

                        if (pacmanAux == null)
                            continue;

                        // Only this temporary-route branch copies position and radius; the other
                        // branch changes Ativo alone.
                        pacmansRota[i].Ativo = pacmanAux.Ativo;
                        pacmansRota[i].Latitude = pacmanAux.Latitude;
                        pacmansRota[i].Longitude = pacmanAux.Longitude;
                        pacmansRota[i].Raio = pacmanAux.Raio;

                        Repositorio.Atualizar(pacmansRota[i]);

                        // When there are fewer trechos than pacmans, the extra pacmans are still
                        // updated but touch no trecho. For example, 5 pacmans and 3 trechos update
                        // trechos 0 to 2 only.
                        if (rotasTrecho.Count > i)
                        {
                            rotasTrecho[i].PacmanAtivo = pacmanAux.Ativo;
                            Repositorio.Atualizar(rotasTrecho[i]);
                        }
                    }
                }
                else
                {
                    var rotasTrecho = Repositorio.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetorRotaTrecho(codigoRota)).Where(x => x.Tipo.ToLower() != "d" && x.Tipo.ToLower() != "dn").OrderBy(x => x.Sequencia).ToList();

                    for (int i = 0; i < pacmansRota.Count; i++)
                    {
                        var pacmanAux = pacmansMapa.Where(x => x.Codigo == pacmansRota[i].Codigo).SingleOrDefault();
                        if (pacmanAux == null)
                            continue;

                        pacmansRota[i].Ativo = pacmanAux.Ativo;
                        Repositorio.Atualizar(pacmansRota[i]);

                        if (rotasTrecho.Count > i)
                        {
                            rotasTrecho[i].PacmanAtivo = pacmanAux.Ativo;
                            Repositorio.Atualizar(rotasTrecho[i]);
                        }
                    }
                }

                // Persists the updates of whichever branch ran in a single call. Entity validation
                // failures raise DbEntityValidationException here.
                Repositorio.SaveChanges();

                return new RespostaComandoGenerico<string>()
                {
                    IsSucesso = true,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.PacmansSalvoComSucesso)
                };
            }
            catch (DbEntityValidationException ex)
            {
                string mensagemRetorno = string.Empty;
                foreach (DbEntityValidationResult erros in ex.EntityValidationErrors)
                {
                    mensagemRetorno = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.SalvarSetorRotaValidacaoEntityFalha), erros.Entry.Entity.GetType().Name, erros.Entry.State);
                    foreach (DbValidationError erro in erros.ValidationErrors)
                    {
                        mensagemRetorno += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.SalvarSetorRotaValidacaoEntityPropriedadeFalha), erro.PropertyName, erro.ErrorMessage);
                    }
                }
                // The detailed text is only logged; the caller always receives the generic
                // SalvarSetorRotaFalha message.
                Logger.Error(new Exception(mensagemRetorno));

                return new RespostaComandoGenerico<string>()
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.SalvarSetorRotaFalha)
                };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComandoGenerico<string>()
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.SalvarSetorRotaFalha)
                };
            }
        }
    }
}
